/*
 * Exercises SettingsChecker directly, without the transport agent. Checker builds one from a
 * parsed message and a context whose IEnvContext is a fixed clock. Check wraps the given rules, in
 * order, in fresh Settings and returns the rule that CheckSettings picks, or null. After a check,
 * the checker also reports the recipients the chosen rule matched through MatchedRecipientCount
 * and GetFirstMatchedRecipientEmail, so these are always read from a checker that has run exactly
 * one check. The tests cover rule order and activity, all/any logic for conditions and exceptions,
 * global exclusions, recipient counting, and the date-range and custom time schedules.
 */
using System;
using GarneTix.ExchangeAutoresponder.Library;
using GarneTix.ExchangeAutoresponder.Library.Req;
using GarneTix.ExchangeAutoresponder.Library.TimeScheduler;
using GarneTix.LibraryCommon;
using Xunit;

namespace GarneTix.Tests
{
    public class CheckerTests
    {
        /// <summary>
        /// Two To recipients and one Cc recipient, all in one domain, and a subject ending in a
        /// number for the regex test.
        /// </summary>
        private const string Mail = "From: Alice <alice@example.org>\nTo: bob@corp.example, carol@corp.example\nCc: dave@corp.example\nSubject: Invoice 42";

        // Monday 2026-12-14, 10:00
        private static readonly DateTime Monday10 = new DateTime(2026, 12, 14, 10, 0, 0);

        /// <summary>
        /// When now is omitted, the clock is fixed at Monday10, so schedule results do not depend
        /// on the real time.
        /// </summary>
        private static SettingsChecker Checker(string headers = Mail, DateTime? now = null)
        {
            var context = new ContextAdapter();
            context.Add(typeof(IEnvContext), new FixedTimeEnvContext { Now = now ?? Monday10 });
            return new SettingsChecker(context) { EmailMessage = TestData.Message(headers) };
        }

        private static Rule Check(SettingsChecker checker, params Rule[] rules)
        {
            var settings = new Settings();
            settings.Rules.Items.AddRange(rules);
            return checker.CheckSettings(settings);
        }

        [Fact]
        public void FirstActiveMatchingRuleIsPicked()
        {
            // The inactive rule is skipped even though it matches everything, and the exact-sender
            // rule fails. The wildcard rule matches despite the upper-case domain, so the
            // comparison ignores case. Being first to match, it wins over the trailing
            // all-messages rule.
            var inactive = TestData.Rule(new AllMessagesRequirement());
            inactive.Active = false;
            var other = TestData.Rule(new SenderRequirement("mallory@example.org", ValueMatchType.EXACT));
            var match = TestData.Rule(new SenderRequirement("*@EXAMPLE.org", ValueMatchType.WILDCARDS));
            Assert.Same(match, Check(Checker(), inactive, other, match, TestData.Rule(new AllMessagesRequirement())));
            // A rule with no conditions matches nothing.
            Assert.Null(Check(Checker(), TestData.Rule()));
        }

        [Fact]
        public void ConditionsMatchAllOrAny()
        {
            // The regex matches the subject, but the message has no attachment. So the default ALL
            // fails and ANY succeeds.
            var all = TestData.Rule(new SubjectRequirement("Invoice \\d+", ValueMatchType.REGEX), new HasAttachmentRequirement());
            Assert.Null(Check(Checker(), all));
            all.Conditions.MatchType = RequirementsMatchType.ANY;
            Assert.Same(all, Check(Checker(), all));
            // The exact subject differs only in case, yet the rule matches under the default ALL,
            // because EXACT ignores case and the message has no attachment.
            Assert.NotNull(Check(Checker(), TestData.Rule(new SubjectRequirement("invoice 42", ValueMatchType.EXACT), new HasNotAttachmentRequirement())));
        }

        [Fact]
        public void ExceptionsStopTheRule()
        {
            // Under the default exception logic the sender exception alone drops the rule. Under
            // ALL the attachment exception fails, so the rule stands.
            var rule = TestData.Rule(new AllMessagesRequirement());
            rule.Exceptions.Items.Add(new SenderRequirement("alice@example.org", ValueMatchType.EXACT));
            rule.Exceptions.Items.Add(new HasAttachmentRequirement());
            Assert.Null(Check(Checker(), rule));
            rule.Exceptions.MatchType = RequirementsMatchType.ALL;
            Assert.Same(rule, Check(Checker(), rule));
        }

        [Fact]
        public void GlobalExclusionsComeFirst()
        {
            // Exclusions is a semicolon-separated list of sender patterns, checked before any
            // rule, with or without a trailing semicolon. Only the wildcard entry matches this
            // sender.
            var settings = new Settings { Exclusions = "bob@x.example;*@example.org;" };
            settings.Rules.Items.Add(TestData.Rule(new AllMessagesRequirement()));
            Assert.Null(Checker().CheckSettings(settings));
            settings.Exclusions = "bob@x.example;";
            Assert.NotNull(Checker().CheckSettings(settings));
            settings.Exclusions = "*@example.org";
            Assert.Null(Checker().CheckSettings(settings));
        }

        [Fact]
        public void RecipientConditionsCountMatchedRecipients()
        {
            var checker = Checker();
            // Both To recipients match, so the count is 2, and the first matched recipient follows
            // header order.
            Assert.NotNull(Check(checker, TestData.Rule(new RecipientRequirement { Address = "*@corp.example", SearchInType = RecipientSearchInType.To })));
            Assert.Equal(2, checker.MatchedRecipientCount);
            Assert.Equal("bob@corp.example", checker.GetFirstMatchedRecipientEmail);

            checker = Checker();
            // Searching only Cc under ALL, the single Cc recipient is enough for a match.
            Assert.NotNull(Check(checker, TestData.Rule(new RecipientRequirement { Address = "*@corp.example", SearchInType = RecipientSearchInType.Cc, AllOrAnyMatchType = AllOrAnyType.ALL })));
            Assert.Equal("dave@corp.example", checker.GetFirstMatchedRecipientEmail);

            // Under ALL, every recipient searched must match the exact address. The other
            // recipients do not, so no rule is picked.
            Assert.Null(Check(Checker(), TestData.Rule(new RecipientRequirement { Address = "bob@corp.example", ValueMatchType = ValueMatchType.EXACT, AllOrAnyMatchType = AllOrAnyType.ALL })));
            // An address in both To and Cc counts once, as a To recipient.
            checker = Checker("From: a@example.org\nTo: bob@corp.example\nCc: BOB@corp.example\nSubject: x");
            // After the duplicate is merged, the one To recipient matches under ALL, giving a
            // count of 1.
            Assert.NotNull(Check(checker, TestData.Rule(new RecipientRequirement { Address = "bob@corp.example", SearchInType = RecipientSearchInType.To, AllOrAnyMatchType = AllOrAnyType.ALL })));
            Assert.Equal(1, checker.MatchedRecipientCount);

            // Recipients that an exception, an earlier rule or condition matched still count for
            // this rule's conditions, and only these name the matched recipients.
            checker = Checker();
            // This rule's recipient condition matches, but the attachment condition fails, so the
            // checker moves on to the next rule.
            var earlier = TestData.Rule(new RecipientRequirement { Address = "carol@corp.example" }, new HasAttachmentRequirement());
            // The exceptions need both the recipient and an attachment. There is no attachment, so
            // the exceptions fail and the rule is picked. The ALL condition matches the two To
            // recipients, hence a count of 2.
            var rule = TestData.Rule(new RecipientRequirement { Address = "bob@corp.example" }, new RecipientRequirement { Address = "*@corp.example", SearchInType = RecipientSearchInType.To, AllOrAnyMatchType = AllOrAnyType.ALL });
            rule.Exceptions.Items.AddRange(new IRequirement[] { new RecipientRequirement { Address = "bob@corp.example" }, new HasAttachmentRequirement() });
            rule.Exceptions.MatchType = RequirementsMatchType.ALL;
            Assert.Same(rule, Check(checker, earlier, rule));
            Assert.Equal(2, checker.MatchedRecipientCount);
            Assert.Equal("bob@corp.example", checker.GetFirstMatchedRecipientEmail);
        }

        /// <summary>
        /// Builds an always-matching rule, so the schedule alone decides the result.
        /// </summary>
        private static Rule Scheduled(TimeScheduleType type, params TimeScheduleCustomItem[] items)
        {
            var rule = TestData.Rule(new AllMessagesRequirement());
            rule.Time.Type = type;
            rule.Time.CustomItems.AddRange(items);
            return rule;
        }

        [Fact]
        public void DateRangeScheduleHoldsDatesAndTimes()
        {
            // The range covers both end dates in full: 10:00 on the first day and 23:00 on the
            // last day both match, and midnight after the last day does not.
            var rule = Scheduled(TimeScheduleType.DateRange);
            rule.Time.DateRangeFrom = new DateTime(2026, 12, 14);
            rule.Time.DateRangeTo = new DateTime(2026, 12, 20);
            Assert.NotNull(Check(Checker(), rule));
            Assert.NotNull(Check(Checker(now: new DateTime(2026, 12, 20, 23, 0, 0)), rule));
            Assert.Null(Check(Checker(now: new DateTime(2026, 12, 21, 0, 0, 0)), rule));
            // Only the time of day in TimeRangeFrom and TimeRangeTo is used. An 11:00–12:00 window
            // excludes 10:00 and includes 11:30 on the last day.
            rule.Time.AllDayEnabled = false;
            rule.Time.TimeRangeFrom = new DateTime(1, 1, 1, 11, 0, 0);
            rule.Time.TimeRangeTo = new DateTime(1, 1, 1, 12, 0, 0);
            Assert.Null(Check(Checker(), rule));
            Assert.NotNull(Check(Checker(now: new DateTime(2026, 12, 20, 11, 30, 0)), rule));
        }

        [Fact]
        public void CustomItemsMatchTheirDaysAndTimes()
        {
            // At Monday 10:00 the weekly item needs Tuesday and the daily window is 9:00–9:30, so
            // neither matches. Tuesday 10:00 matches the weekly item, and Monday 9:15 matches the
            // daily item.
            var weekly = new TimeScheduleCustomItem { Type = TimeScheduleCustomType.Weekly, WeeklyPattern = WeekDays.Tuesday, TimeAllDayEnabled = true };
            var daily = new TimeScheduleCustomItem { Type = TimeScheduleCustomType.Daily, DailyPattern = WeekDays.Monday | WeekDays.Sunday, TimeRangeFrom = new DateTime(1, 1, 1, 9, 0, 0), TimeRangeTo = new DateTime(1, 1, 1, 9, 30, 0) };
            Assert.Null(Check(Checker(), Scheduled(TimeScheduleType.Custom, weekly, daily)));
            Assert.NotNull(Check(Checker(now: Monday10.AddDays(1)), Scheduled(TimeScheduleType.Custom, weekly, daily)));
            Assert.NotNull(Check(Checker(now: Monday10.AddMinutes(-45)), Scheduled(TimeScheduleType.Custom, weekly, daily)));
            // The continuous item covers only the two days after Monday, so it matches on Tuesday
            // but not on Monday.
            var continuous = new TimeScheduleCustomItem { Type = TimeScheduleCustomType.Continuous, TimeAllDayEnabled = true, DateRangeEnabled = true, DateRangeFrom = Monday10.AddDays(1), DateRangeTo = Monday10.AddDays(2) };
            Assert.Null(Check(Checker(), Scheduled(TimeScheduleType.Custom, continuous)));
            Assert.NotNull(Check(Checker(now: Monday10.AddDays(1)), Scheduled(TimeScheduleType.Custom, continuous)));
            // A custom schedule with no items never matches.
            Assert.Null(Check(Checker(), Scheduled(TimeScheduleType.Custom)));
        }
    }
}
