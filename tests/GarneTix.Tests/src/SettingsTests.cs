/*
 * Tests saving settings with SettingsWriter and reading them back with SettingsReader, aliased as
 * Reader. The reader loads Settings.xml from a directory, and rule templates are stored as
 * Templates/<rule id>.html. The first test writes one rule using each kind of condition,
 * exception, reply option, protection setting and custom schedule item, compares the result field
 * by field, then edits the file by hand to check that an XML declaration and comments are skipped.
 * The other tests check that templates of removed rules are deleted, and that two older file
 * layouts, one without a version and one tagged 1.4.3, are read into the current model.
 */
using System;
using System.IO;
using System.Linq;
using GarneTix.ExchangeAutoresponder.Library;
using GarneTix.ExchangeAutoresponder.Library.AutoReply;
using GarneTix.ExchangeAutoresponder.Library.Req;
using GarneTix.ExchangeAutoresponder.Library.TimeScheduler;
using Xunit;
using Reader = GarneTix.ExchangeAutoresponder.Library.SettingsReader.SettingsReader;

namespace GarneTix.Tests
{
    public class SettingsTests
    {
        [Fact]
        public void WrittenSettingsAreReadBackWhole()
        {
            TestData.Reset();
            // The four conditions are kept in this order, and the assertions below index them by
            // position.
            var rule = TestData.Rule(new SenderRequirement("*@example.org", ValueMatchType.WILDCARDS),
                new RecipientRequirement { Address = "bob@corp.example", ValueMatchType = ValueMatchType.EXACT, SearchInType = RecipientSearchInType.Cc, AllOrAnyMatchType = AllOrAnyType.ALL },
                new SubjectRequirement("Invoice.*", ValueMatchType.REGEX), new AllMessagesRequirement());
            rule.Name = "Holiday";
            rule.Description = "away";
            rule.Active = false;
            rule.Conditions.MatchType = RequirementsMatchType.ANY;
            rule.Exceptions.Items.AddRange(new IRequirement[] { new HasAttachmentRequirement(), new HasNotAttachmentRequirement() });
            rule.Exceptions.MatchType = RequirementsMatchType.ALL;
            var reply = rule.AutoreplyDesc;
            reply.Recipients.Type = RecipientsType.REPLY_TO_ADDRESS;
            reply.ReplyTo.Enabled = true;
            reply.ReplyTo.Type = ReplyToHeaderType.CUSTOM;
            reply.ReplyTo.Address = "help@corp.example";
            reply.Delivery.Type = DeliveryType.SEND_FROM_CUSTOM;
            reply.Delivery.Address = "all@corp.example";
            reply.Content.Subject = "Away: ${original subject}";
            rule.Template.Content = "<b>Away</b> ü";
            rule.Protection = new ProtectionDesc { Active = true, Max = 3, Interval = 2, Per = IntervalUnitType.HOUR };
            rule.Time.Type = TimeScheduleType.Custom;
            rule.Time.CustomItems.Add(new TimeScheduleCustomItem { Name = "week", Type = TimeScheduleCustomType.Weekly, WeeklyPattern = WeekDays.Monday | WeekDays.Friday,
                DateRangeEnabled = true, DateRangeFrom = new DateTime(2026, 1, 2), DateRangeTo = new DateTime(2026, 3, 4), TimeRangeFrom = new DateTime(1, 1, 1, 8, 30, 0), TimeRangeTo = new DateTime(1, 1, 1, 17, 0, 0) });
            // Save writes the rule. The global options are set afterwards and saved again with
            // SettingsWriter, whose output replaces the file, as the read below shows.
            var settings = TestData.Save(rule);
            settings.Exclusions = "spam@x.example;";
            settings.ExclusionsHeaders = "X-A:b;";
            settings.SkipTriggerAutoreply = false;
            new SettingsWriter(DEFS.APP_VERSION, settings).Proceed();

            // A new Reader loads from disk, so nothing carries over from the objects written
            // above.
            var read = new Reader(TestData.Dir).Settings;

            Assert.Equal("spam@x.example;", read.Exclusions);
            Assert.Equal("X-A:b;", read.ExclusionsHeaders);
            Assert.False(read.SkipTriggerAutoreply);
            var r = read.Rules.Items.Single();
            // The Id round-trips, so the reader keeps stored ids rather than creating new ones.
            Assert.Equal(new object[] { rule.Id, "Holiday", "away", false }, new object[] { r.Id, r.Name, r.Description, r.Active });
            Assert.Equal(RequirementsMatchType.ANY, r.Conditions.MatchType);
            Assert.Equal(RequirementsMatchType.ALL, r.Exceptions.MatchType);
            Assert.Equal("*@example.org", ((SenderRequirement)r.Conditions.Items[0]).Address);
            var rr = (RecipientRequirement)r.Conditions.Items[1];
            Assert.Equal(new object[] { "bob@corp.example", ValueMatchType.EXACT, RecipientSearchInType.Cc, AllOrAnyType.ALL }, new object[] { rr.Address, rr.ValueMatchType, rr.SearchInType, rr.AllOrAnyMatchType });
            Assert.Equal(ValueMatchType.REGEX, ((SubjectRequirement)r.Conditions.Items[2]).MatchType);
            Assert.IsType<AllMessagesRequirement>(r.Conditions.Items[3]);
            Assert.IsType<HasNotAttachmentRequirement>(r.Exceptions.Items[1]);
            var a = r.AutoreplyDesc;
            // The sender type and address were not set in this test; they come from the
            // TestData.Rule defaults and still round-trip.
            Assert.Equal(new object[] { SenderType.CUSTOM, "desk@corp.example", RecipientsType.REPLY_TO_ADDRESS, true, ReplyToHeaderType.CUSTOM, "help@corp.example", DeliveryType.SEND_FROM_CUSTOM, "all@corp.example", "Away: ${original subject}" },
                new object[] { a.Sender.Type, a.Sender.Address, a.Recipients.Type, a.ReplyTo.Enabled, a.ReplyTo.Type, a.ReplyTo.Address, a.Delivery.Type, a.Delivery.Address, a.Content.Subject });
            // The non-ASCII character survives the write and read of the template file.
            Assert.Equal("<b>Away</b> ü", r.Template.Content);
            Assert.Equal(new object[] { true, 3, 2, IntervalUnitType.HOUR }, new object[] { r.Protection.Active, r.Protection.Max, r.Protection.Interval, r.Protection.Per });
            var item = r.Time.CustomItems.Single();
            Assert.Equal(TimeScheduleType.Custom, r.Time.Type);
            // The time is compared as HH:mm because only the time of day is meaningful.
            Assert.Equal(new object[] { "week", TimeScheduleCustomType.Weekly, WeekDays.Monday | WeekDays.Friday, true, new DateTime(2026, 3, 4), "08:30" },
                new object[] { item.Name, item.Type, item.WeeklyPattern, item.DateRangeEnabled, item.DateRangeTo, item.TimeRangeFrom.ToString("HH:mm") });

            // A hand-edited file: an XML declaration and comments before the root and among the rules.
            var file = Path.Combine(TestData.Dir, "Settings.xml");
            // Replace inserts the comment only if the written file holds a literal <rules> tag.
            File.WriteAllText(file, "<?xml version=\"1.0\" encoding=\"utf-8\"?>\n<!-- edited -->\n" + File.ReadAllText(file).Replace("<rules>", "<rules><!-- note -->"));
            read = new Reader(TestData.Dir).Settings;
            Assert.Equal(new object[] { "spam@x.example;", "Holiday" }, new object[] { read.Exclusions, read.Rules.Items.Single().Name });
        }

        [Fact]
        public void RemovedRulesLoseTheirTemplates()
        {
            TestData.Reset();
            // The second save lists only the first rule, so the other rule's template file is
            // deleted and only the first rule's template remains.
            var first = TestData.Rule();
            TestData.Save(first, TestData.Rule());
            TestData.Save(first);
            Assert.Equal(new[] { first.Id + ".html" }, Directory.GetFiles(Path.Combine(TestData.Dir, "Templates")).Select(Path.GetFileName));
        }

        private static Settings ReadFile(string xml)
        {
            // A fresh unique directory keeps these reads apart from TestData.Dir and from each
            // other.
            var dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            File.WriteAllText(Path.Combine(dir, "Settings.xml"), xml);
            return new Reader(dir).Settings;
        }

        [Fact]
        public void Version10FileIsReadIntoRules()
        {
            // Old layout: no version attribute, yes/no flags, match types in mixed case, the reply
            // body as the text of the autoreply element, and the from attribute as a custom
            // sender. A time element with dates and a weekday pattern becomes one Weekly custom
            // item, and one with everything disabled becomes a Continuous item.
            var settings = ReadFile(@"<?xml version='1.0' encoding='utf-8'?>
<mshex-autoresponder><rules><!-- hand note -->
<rule name='Old' active='yes'>
 <conditions type='any'><sender email='*@a.example' type='Wildcards'/><subject value='Hi' type='exact'/><recipient email='b@c.example' type='regex' search='to' match='all'/></conditions>
 <exceptions type='all'><subject value='x' type='wildcards'/></exceptions>
 <autoreply from='desk@corp.example' subject='RE: ${original subject}'>Thanks</autoreply>
 <protection active='no' max='2' interval='3' per='week'/>
 <time day-enabled='yes' day-from='2026-01-01' day-to='2026-02-01' time-enabled='yes' time-from='08:00' time-to='10:00' pattern='monday,friday' enable-pattern='yes'/>
</rule>
<rule name='Dates' active='no'><time day-enabled='no' day-from='' day-to='' time-enabled='no' time-from='' time-to='' pattern='' enable-pattern='no'/></rule>
</rules></mshex-autoresponder>");
            var rule = settings.Rules.Items[0];
            // The template takes the rule's Id, which is how a rule finds its Templates file.
            Assert.Equal(new object[] { "Old", true, RequirementsMatchType.ANY, RequirementsMatchType.ALL, SenderType.CUSTOM, "desk@corp.example", "Thanks", rule.Id },
                new object[] { rule.Name, rule.Active, rule.Conditions.MatchType, rule.Exceptions.MatchType, rule.AutoreplyDesc.Sender.Type, rule.AutoreplyDesc.Sender.Address, rule.Template.Content, rule.Template.Id });
            Assert.Equal(ValueMatchType.WILDCARDS, ((SenderRequirement)rule.Conditions.Items[0]).MatchType);
            Assert.Equal(ValueMatchType.EXACT, ((RecipientRequirement)rule.Conditions.Items[2]).ValueMatchType);
            Assert.Equal(new object[] { false, 2, 3, IntervalUnitType.WEEK }, new object[] { rule.Protection.Active, rule.Protection.Max, rule.Protection.Interval, rule.Protection.Per });
            var item = rule.Time.CustomItems.Single();
            Assert.Equal(new object[] { TimeScheduleType.Custom, TimeScheduleCustomType.Weekly, WeekDays.Monday | WeekDays.Friday, true, new DateTime(2026, 2, 1) },
                new object[] { rule.Time.Type, item.Type, item.WeeklyPattern, item.DateRangeEnabled, item.DateRangeTo });
            Assert.Equal(TimeScheduleCustomType.Continuous, settings.Rules.Items[1].Time.CustomItems.Single().Type);
        }

        [Fact]
        public void Version143FileIsReadIntoRules()
        {
            // 1.4.3 layout: use-reply-to becomes the REPLY_TO_ADDRESS recipients type, and a
            // Reply-To entry under headers becomes a CUSTOM Reply-To. A daterange time element
            // keeps its custom children.
            var settings = ReadFile(@"<?xml version='1.0' encoding='utf-8'?>
<mshex-autoresponder v='1.4.3'><options><skip-trigger-autoreply enable='no'/></options><rules><!-- hand note -->
<rule name='Mid' active='yes'>
 <conditions type='all'><all-messages/></conditions>
 <autoreply subject='Re' use-reply-to='yes'>Body<headers><header name='Reply-To' value='help@corp.example'/></headers></autoreply>
 <time type='daterange' date-from='2026-01-01' date-to='2026-01-31' all-day='no' time-from='09:00' time-to='17:00'><custom name='c' type='daily' daily='tuesday' weekly='' all-day='yes' time-from='' time-to='' date-range='no' date-from='' date-to=''/></time>
</rule>
<rule name='Sender' active='yes'><autoreply subject='' use-reply-to='no'><sender type='custom' custom='me@corp.example' original-type='reply-to-address'/></autoreply></rule>
</rules></mshex-autoresponder>");
            Assert.False(settings.SkipTriggerAutoreply);
            var rule = settings.Rules.Items[0];
            Assert.IsType<AllMessagesRequirement>(rule.Conditions.Items.Single());
            Assert.Equal(RecipientsType.REPLY_TO_ADDRESS, rule.AutoreplyDesc.Recipients.Type);
            Assert.Equal(new object[] { true, ReplyToHeaderType.CUSTOM, "help@corp.example" }, new object[] { rule.AutoreplyDesc.ReplyTo.Enabled, rule.AutoreplyDesc.ReplyTo.Type, rule.AutoreplyDesc.ReplyTo.Address });
            Assert.Equal(new object[] { TimeScheduleType.DateRange, false, "17:00", TimeScheduleCustomType.Daily, WeekDays.Tuesday },
                new object[] { rule.Time.Type, rule.Time.AllDayEnabled, rule.Time.TimeRangeTo.ToString("HH:mm"), rule.Time.CustomItems[0].Type, rule.Time.CustomItems[0].DailyPattern });
            // A sender element's original-type of reply-to-address sets the recipients type even
            // when use-reply-to is no.
            var sender = settings.Rules.Items[1].AutoreplyDesc;
            Assert.Equal(new object[] { SenderType.CUSTOM, "me@corp.example", RecipientsType.REPLY_TO_ADDRESS }, new object[] { sender.Sender.Type, sender.Sender.Address, sender.Recipients.Type });
        }
    }
}
