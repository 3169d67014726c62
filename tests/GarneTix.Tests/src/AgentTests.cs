/*
 * Runs the transport agent end to end on MimeKit messages wrapped as Exchange mail items, and
 * checks the replies it submits. Each test calls TestData.Reset and saves its rules through
 * TestData.Save before building items, because the outcome depends on state kept under
 * TestData.Dir, such as the licence key file. Item builds a message from raw header text. Replies
 * runs the agent once and collects the MIME messages it submitted, so each call is a separate
 * pass. The tests cover reply addressing and content, messages that must get no reply, loop
 * protection against a movable clock, and the licence check.
 */
using System.IO;
using System.Linq;
using GarneTix.ExchangeAutoresponder.Library;
using GarneTix.ExchangeAutoresponder.Library.AutoReply;
using GarneTix.ExchangeAutoresponder.Library.Req;
using Microsoft.Exchange.Data.Transport;
using MimeKit;
using Xunit;

namespace GarneTix.Tests
{
    public class AgentTests
    {
        /// <summary>
        /// Default headers: a named sender, one To recipient and a Reply-To with two addresses.
        /// This lets a test tell replies sent to the From address apart from replies sent to the
        /// Reply-To addresses.
        /// </summary>
        private const string Mail = "From: Alice <alice@example.org>\nTo: bob@corp.example\nReply-To: a1@example.org, a2@example.org\nSubject: Invoice";

        /// <summary>
        /// Each call parses the headers afresh, so items never share message state.
        /// </summary>
        private static MailItem Item(string headers = Mail)
        {
            return new MailItem(TestData.Message(headers));
        }

        /// <summary>
        /// Each call runs the agent again, so calling it twice on one item gives two independent
        /// passes.
        /// </summary>
        private static MimeMessage[] Replies(MailItem item)
        {
            return TestData.RunAgent(item).Submitted.Select(m => m.MimeMessage).ToArray();
        }

        [Fact]
        public void MatchingMessageGetsAnHtmlReply()
        {
            TestData.Reset();
            var rule = TestData.Rule(new SubjectRequirement("Invoice", ValueMatchType.EXACT));
            // The placeholder is replaced by the original subject, so "Invoice" becomes "Away:
            // Invoice", as the assertion below checks.
            rule.AutoreplyDesc.Content.Subject = "Away: ${original subject}";
            rule.AutoreplyDesc.ReplyTo.Enabled = true;
            rule.Template.Content = "<b>Back soon</b>";
            TestData.Save(rule);
            var item = Item();

            var reply = Replies(item).Single();

            // From comes from the custom sender that TestData.Rule sets by default. To is the
            // original From address, not its Reply-To, because the recipients type is left at its
            // default.
            Assert.Equal("desk@corp.example", reply.From.Mailboxes.Single().Address);
            Assert.Equal("alice@example.org", reply.To.Mailboxes.Single().Address);
            Assert.Equal("Away: Invoice", reply.Subject);
            // Reply-To is enabled with its default type, which puts the reply's own sender address
            // in the header.
            Assert.Equal("desk@corp.example", reply.ReplyTo.Mailboxes.Single().Address);
            Assert.Equal("auto-reply", reply.Headers[DEFS.ZENVIVO_HEADER_NAME]);
            Assert.Equal("text/html", reply.Body.ContentType.MimeType);
            // The template is wrapped in html and body tags and followed by a paragraph that
            // carries the footer text checked next.
            Assert.StartsWith("<html><body><b>Back soon</b><p", reply.HtmlBody);
            Assert.Contains("Auto reply message sent with", reply.HtmlBody);
            // The agent stamps the incoming message with the trigger header set to yes.
            // MessagesThatMustNotBeAnswered shows that a message carrying this header gets no
            // reply by default.
            Assert.Equal("yes", item.Message.MimeMessage.Headers[DEFS.ZENVIVO_HEADER_TRIGGER_NAME]);
            // The reply itself passes through the agent again and is not answered.
            Assert.Empty(Replies(new MailItem(TestData.RunAgent(Item()).Submitted.Single())));
        }

        [Fact]
        public void SenderRecipientsAndReplyToFollowTheRule()
        {
            TestData.Reset();
            var rule = TestData.Rule(new RecipientRequirement { Address = "*@corp.example" });
            // MESSAGE_RECIPIENT sends from the matched recipient. REPLY_TO_ADDRESS sends to every
            // Reply-To address, in header order. A CUSTOM Reply-To keeps its display name.
            rule.AutoreplyDesc.Sender.Type = SenderType.MESSAGE_RECIPIENT;
            rule.AutoreplyDesc.Recipients.Type = RecipientsType.REPLY_TO_ADDRESS;
            rule.AutoreplyDesc.ReplyTo.Enabled = true;
            rule.AutoreplyDesc.ReplyTo.Type = ReplyToHeaderType.CUSTOM;
            rule.AutoreplyDesc.ReplyTo.Address = "Help <help@corp.example>";
            TestData.Save(rule);

            var reply = Replies(Item()).Single();
            Assert.Equal("bob@corp.example", reply.From.Mailboxes.Single().Address);
            Assert.Equal(new[] { "a1@example.org", "a2@example.org" }, reply.To.Mailboxes.Select(m => m.Address));
            Assert.Equal("Help", reply.ReplyTo.Mailboxes.Single().Name);

            // Both the To and the Cc recipient match the wildcard. Under the default delivery this
            // gets no reply; SEND_FROM_CUSTOM then gives exactly one reply, sent from the custom
            // address.
            const string two = "From: alice@example.org\nTo: bob@corp.example\nCc: carol@corp.example\nSubject: x";
            Assert.Empty(Replies(Item(two)));
            rule.AutoreplyDesc.Delivery.Type = DeliveryType.SEND_FROM_CUSTOM;
            rule.AutoreplyDesc.Delivery.Address = "team@corp.example";
            TestData.Save(rule);
            Assert.Equal("team@corp.example", Replies(Item(two)).Single().From.Mailboxes.Single().Address);
            // No recipient matches the rule's domain pattern, so no rule applies and nothing is
            // sent.
            Assert.Empty(Replies(Item("From: alice@example.org\nTo: x@other.example\nSubject: x")));
        }

        [Fact]
        public void MessagesThatMustNotBeAnswered()
        {
            TestData.Reset();
            // Save returns the Settings it wrote, and the later part of the test changes and
            // rewrites that object.
            var settings = TestData.Save(TestData.Rule(new AllMessagesRequirement()));
            // Each of these headers alone stops any reply: the auto-reply type marker, the trigger
            // header, a bcc recipient type and a calendar content class. A From with no domain
            // stops it too.
            Assert.Empty(Replies(Item(Mail + "\nX-ZENVIVO-Exchange-Message-Type: Auto-Reply")));
            Assert.Empty(Replies(Item(Mail + "\nX-ZENVIVO-Autoreply-Trigger: yes")));
            Assert.Empty(Replies(Item(Mail + "\nX-MS-Exchange-Organization-Recipient-P2-Type: bcc")));
            Assert.Empty(Replies(Item(Mail + "\nContent-Class: urn:content-classes:calendarmessage")));
            Assert.Empty(Replies(Item("From: alice\nTo: bob@corp.example\nSubject: x")));

            // With SkipTriggerAutoreply off, the trigger header no longer blocks a reply.
            // ExclusionsHeaders takes name:value pairs, and a message carrying a listed pair gets
            // no reply.
            settings.SkipTriggerAutoreply = false;
            settings.ExclusionsHeaders = "X-Spam:yes";
            new SettingsWriter(DEFS.APP_VERSION, settings).Proceed();
            Assert.Single(Replies(Item(Mail + "\nX-ZENVIVO-Autoreply-Trigger: yes")));
            Assert.Empty(Replies(Item(Mail + "\nX-Spam: yes")));
        }

        [Fact]
        public void LoopProtectionRefusesRepliesPastMax()
        {
            // Reset returns the environment whose Now property is the agent's clock, so the test
            // can move time forward.
            var env = TestData.Reset();
            var rule = TestData.Rule(new AllMessagesRequirement());
            // At most one reply per one-hour window. The second reply is refused, and once 61
            // minutes have passed the window no longer holds the first reply.
            rule.Protection = new ProtectionDesc { Active = true, Max = 1, Interval = 1, Per = IntervalUnitType.HOUR };
            TestData.Save(rule);
            Assert.Single(Replies(Item()));
            Assert.Empty(Replies(Item()));
            env.Now = env.Now.AddMinutes(61);
            Assert.Single(Replies(Item()));
        }

        [Fact]
        public void InvalidLicenceKeyStopsAllReplies()
        {
            TestData.Reset();
            TestData.Save(TestData.Rule(new AllMessagesRequirement()));
            // Any key file content that is not a valid key stops every reply. Deleting the file
            // returns to the no-key state, which LicenseTests shows reads as DEMO, and replies
            // resume.
            File.WriteAllText(Path.Combine(TestData.Dir, "license.key"), "not a key");
            Assert.Empty(Replies(Item()));
            File.Delete(Path.Combine(TestData.Dir, "license.key"));
            Assert.Single(Replies(Item()));
        }
    }
}
