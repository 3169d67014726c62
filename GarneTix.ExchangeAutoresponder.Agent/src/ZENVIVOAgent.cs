/*
 * Exchange routing agent that decides, for each submitted message, whether to send an automatic
 * HTML reply, and submits that reply through the SMTP server. The handler runs a chain of early
 * returns: the agent's own replies, already-triggered messages when configured, global exclusion
 * headers, non-email or system messages, a present but invalid license, a bad envelope sender, no
 * matching rule, and the loop-protection counter. If the message passes, it picks the reply's
 * sender and recipients, builds and submits the reply, and then stamps the original with a trigger
 * header. Settings, license and counter come from the shared context, and any exception is logged
 * and swallowed.
 */
using System;
using System.Collections.Generic;
using System.Text;

using Microsoft.Exchange.Data.Transport;
using Microsoft.Exchange.Data.Transport.Email;
using Microsoft.Exchange.Data.Transport.Routing;

using NLog;

using GarneTix.ExchangeAutoresponder.Library;
using GarneTix.LibraryCommon;

using GarneTix.ExchangeAutoresponder.Library.SettingsReader;
using GarneTix.ExchangeAutoresponder.Library.AutoReply;
using Microsoft.Exchange.Data.Mime;

namespace GarneTix.ExchangeAutoresponder.Agent
{
    public class ZENVIVOAgent : RoutingAgent
    {
        private SmtpServer server = null;
        private Logger log = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// Keeps the server for submitting replies later and subscribes the handler to the
        /// submitted-message event only.
        /// </summary>
        public ZENVIVOAgent(SmtpServer server)
        {
            this.server = server;

            OnSubmittedMessage += new SubmittedMessageEventHandler(ZENVIVOAgent_OnSubmittedMessage);
        }

        private void ZENVIVOAgent_OnSubmittedMessage(SubmittedMessageEventSource source, QueuedMessageEventArgs e)
        {
            try
            {
                // Settings, the license processor, the environment context and the counter are all
                // resolved from this context by type.
                IContext context = GarneTix.ExchangeAutoresponder.Agent.Context.Instance;

                MailItem mailItem = e.MailItem;

                log.Info("-------------------------------------------------------------------------------------");
                log.Info("processing message: {0}", mailItem.Message.MessageId);
                log.Info("subject: {0}", mailItem.Message.Subject);

                HeaderList headerList = mailItem.Message.MimeDocument.RootPart.Headers;

                // A message whose first header of this name has the agent's own value, ignoring
                // case, is a reply this agent built in SendAutoReply, so it is never answered.
                Header[] autoreplyMessage = headerList.FindAll(DEFS.ZENVIVO_HEADER_NAME);

                if (autoreplyMessage != null && autoreplyMessage.Length >= 1)
                {
                    Header header = autoreplyMessage[0];

                    if (string.Compare(header.Value, DEFS.ZENVIVO_HEADER_VALUE, true) == 0)
                    {
                        log.Info("internal auto reply message, skipping processing");
                        return;
                    }
                }

                SettingsReader settingReader = (SettingsReader)context.Get(typeof(SettingsReader));
                Settings settings = settingReader.Settings;


                // With SkipTriggerAutoreply on, a message that already carries the trigger header
                // appended at the end of this handler is not answered a second time.
                if (settings.SkipTriggerAutoreply)
                {
                    Header[] autoreplyTrigger = headerList.FindAll(DEFS.ZENVIVO_HEADER_TRIGGER_NAME);

                    if (autoreplyTrigger != null && autoreplyTrigger.Length >= 1)
                    {
                        Header header = autoreplyTrigger[0];

                        if (string.Compare(header.Value, DEFS.ZENVIVO_HEADER_TRIGGER_VALUE, true) == 0)
                        {
                            log.Info("this message was already a trigger for autoreply, skipping processing");
                            return;
                        }
                    }
                }


                // ExclusionsHeaders is a ';'-separated list of Name:Value pairs. For
                // "X-A:1;;X-B:2" the empty piece is dropped, which leaves two entries. Trim only
                // removes outer whitespace, so spaces inside an entry stay part of the name or
                // value.
                string[] exclusions = settings.ExclusionsHeaders.Trim().Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);

                int len = exclusions.Length;

                if (len > 0)
                {
                    log.Info("checking global exclusions headers: {0}", len);

                    foreach (string exclusionHeader in exclusions)
                    {
                        // An entry with no colon, or with more than one (such as a value that
                        // itself holds ':'), does not split into exactly two pieces and is
                        // ignored.
                        string[] headerPieces = exclusionHeader.Split(new char[] { ':' });

                        if (headerPieces.Length != 2)
                            continue;

                        string header = headerPieces[0];
                        string value = headerPieces[1];


                        Header[] headers = headerList.FindAll(header);

                        if (headers != null && headers.Length >= 1)
                        {
                            foreach (Header hdr in headers)
                            {
                                // Any header of that name whose value matches ignoring case stops
                                // processing, even when earlier headers of the same name did not
                                // match.
                                if (string.Equals(hdr.Value, value, StringComparison.InvariantCultureIgnoreCase))
                                {
                                    log.Info("found exclusion header '{0}', skipping processing", exclusionHeader);

                                    return;
                                }
                            }
                        }
                    }
                }


                // Diagnostic logging of headers, properties and message fields follows. Nothing in
                // it changes the decision except the Reply-To list built further down.
                foreach (Header header in headerList)
                {
                    // Ends the header listing at the first null entry instead of skipping it.
                    if (header == null)
                        break;

                    log.Info("{0}:{1}", header.Name, header.Value);
                }

                foreach (KeyValuePair<string, object> pair in mailItem.Properties)
                {
                    log.Info("prop: {0}={1}", pair.Key, pair.Value.ToString());
                }

                StringBuilder sb = new StringBuilder();

                log.Info("system message: {0}", mailItem.Message.IsSystemMessage);
                log.Info("interpersonal message: {0}", mailItem.Message.IsInterpersonalMessage);
                log.Info("opaque message: {0}", mailItem.Message.IsOpaqueMessage);

                log.Info("envelope from address: {0} ({1})", mailItem.FromAddress.ToString(), mailItem.FromAddress.Length);

                log.Info("envelope recipients collection: {0} [{1}]", sb.ToString().TrimEnd(new char[] { ',' }), mailItem.Recipients.Count);

                log.Info("inbound delivery method: {0}", mailItem.InboundDeliveryMethod.ToString());
                log.Info("expires: {0}", mailItem.Message.Expires.ToString());
                log.Info("importance: {0}", mailItem.Message.Importance.ToString());
                log.Info("security type: {0}", mailItem.Message.MessageSecurityType.ToString());
                log.Info("priority: {0}", mailItem.Message.Priority.ToString());
                log.Info("sensitivity: {0}", mailItem.Message.Sensitivity.ToString());
                log.Info("message class: {0}", mailItem.Message.MapiMessageClass);
                log.Info("mime message content type: {0}", mailItem.Message.MimeDocument.RootPart.ContentType);

                log.Info("smtp message sender: {0}", mailItem.Message.Sender.SmtpAddress);

                log.Info("attachments count: {0}", mailItem.Message.Attachments.Count);

                sb = new StringBuilder();

                foreach (EmailRecipient rcp in mailItem.Message.To)
                {
                    sb.AppendFormat("{0},", rcp.SmtpAddress);
                }

                log.Info("smtp message TO recipient(s): {0}", sb.ToString().TrimEnd(new char[] { ',' }));


                sb = new StringBuilder();

                foreach (EmailRecipient rcp in mailItem.Message.Cc)
                {
                    sb.AppendFormat("{0},", rcp.SmtpAddress);
                }

                log.Info("smtp message CC recipient(s): {0}", sb.ToString().TrimEnd(new char[] { ',' }));

                sb = new StringBuilder();

                // The Reply-To addresses are joined with commas and kept, because they may become
                // the reply's recipients. Two addresses give "a@x,b@y".
                foreach (EmailRecipient rcp in mailItem.Message.ReplyTo)
                {
                    sb.AppendFormat("{0},", rcp.SmtpAddress);
                }

                string replyToHeader = sb.ToString().TrimEnd(new char[] { ',' });

                log.Info("smtp message reply-to: {0}", replyToHeader);


                // Only plain email is answered. The class must equal IPM.Note exactly and
                // case-sensitively, so a derived class such as IPM.Note.X is skipped.
                if (!mailItem.Message.MapiMessageClass.Equals("IPM.Note", StringComparison.Ordinal))
                {
                    log.Info("message is not IPM.Note type (email), skipping");
                    return;
                }

                if (mailItem.Message.IsSystemMessage)
                {
                    log.Info("this is system message, skipping");
                    return;
                }


                LicenseProcessor licenseProcessor = (LicenseProcessor)context.Get(typeof(LicenseProcessor));
                LicenseDesc licenseDesc = licenseProcessor.LicenseDesc;

                // A missing license does not block replies, since it is later treated as DEMO.
                // Only a license that is present but invalid stops processing.
                if (licenseDesc.IsPresent && !licenseDesc.IsValid)
                {
                    log.Info("license is not valid. auto reply message will not be send");

                    return;
                }


                SettingsChecker checker = new SettingsChecker(context);

                RoutingAddress fromAddress = mailItem.FromAddress;

                // Besides invalid addresses, any envelope sender of length 2 or less is rejected.
                if (!fromAddress.IsValid || fromAddress.Length <= 2)
                {
                    log.Info("from address not valid: {0}", fromAddress.ToString());
                    return;
                }


                // The checker needs the message before CheckSettings runs. That call returns a
                // matching rule or null, and MatchedRecipientCount and
                // GetFirstMatchedRecipientEmail are read from the same checker afterwards.
                checker.EmailMessage = mailItem.Message;

                log.Info("subject: {0}", mailItem.Message.Subject);

                Rule matchedRule = checker.CheckSettings(settings);

                if (matchedRule == null)
                {
                    log.Info("conditions do not match, skipping sending an autoreply");
                    return;
                }

                AutoReplyDesc desc = matchedRule.AutoreplyDesc;

                // By default the reply goes to the header From address, not the envelope sender
                // checked above. With REPLY_TO_ADDRESS and a non-empty Reply-To list, the
                // comma-joined list replaces it, and SendAutoReply splits it again.
                string senderRecipient = mailItem.Message.From.SmtpAddress;

                log.Info("use reply-to address {0}", desc.Recipients.Type == RecipientsType.REPLY_TO_ADDRESS ? "enabled" : "not enabled");

                if (desc.Recipients.Type == RecipientsType.REPLY_TO_ADDRESS)
                {
                    if (string.IsNullOrEmpty(replyToHeader.Trim()))
                    {
                        log.Info("reply-to header is empty, using from message address");
                    }
                    else
                    {
                        senderRecipient = replyToHeader;
                        log.Info("using reply-to address instead of from: {0}", senderRecipient);
                    }
                }


                // The placeholder is replaced with the incoming subject. A rule subject "Re:
                // ${original subject}" with subject "Hello" gives "Re: Hello".
                string mailSubject = desc.Content.Subject.Replace("${original subject}", mailItem.Message.Subject);

                string mailSender = null;

                // mailSender is only assigned by the CUSTOM branch and by the MESSAGE_RECIPIENT
                // branches that continue. For any other case it stays null.
                switch (desc.Sender.Type)
                {
                    case SenderType.CUSTOM:

                        mailSender = desc.Sender.Address;
                        log.Info("auto reply sender address: {0}", mailSender);

                        break;

                    case SenderType.MESSAGE_RECIPIENT:

                        // When several recipients match, the delivery option decides. DO_NOT_SEND
                        // and SEND_FROM_EACH return without sending, and SEND_FROM_CUSTOM uses a fixed address.
                        if (checker.MatchedRecipientCount > 1)
                        {
                            log.Info("matched multiple recipients: {0}", checker.MatchedRecipientCount);

                            switch (desc.Delivery.Type)
                            {
                                case DeliveryType.DO_NOT_SEND:

                                    log.Info("option 'do not send when multiple recipients' is selected, skipping sending autoreply");

                                    return;

                                case DeliveryType.SEND_FROM_CUSTOM:

                                    mailSender = desc.Delivery.Address;
                                    log.Info("using custom sender: {0}", mailSender);

                                    break;

                                case DeliveryType.SEND_FROM_EACH:

                                    log.Info("send from each not implemented, skipping sending autoreply");

                                    return;
                            }
                        }
                        else if (checker.MatchedRecipientCount == 1)
                        {
                            // With exactly one matched recipient, the reply is sent from that
                            // recipient's address.
                            mailSender = checker.GetFirstMatchedRecipientEmail;
                            log.Info("autoreply sender email address: {0}", mailSender);
                        }
                        else
                        {
                            log.Info("no autoreply email recipients, skipping sending autoreply");
                            return;
                        }

                        break;
                }


                // When protection is active, the counter decides. Because the counter is keyed per
                // sender and recipient pair, each pair is limited separately.
                if (!matchedRule.Protection.Active)
                {
                    log.Info("loop protection disabled");
                }
                else
                {
                    bool allowToSend = checkProtection(context, matchedRule.Protection, mailSender, senderRecipient);

                    if (!allowToSend)
                    {
                        log.Info("autoreply will not be send");

                        return;
                    }
                }


                // A missing license counts as DEMO, which makes SendAutoReply add the footer.
                LicenseType licenseType = licenseDesc.IsPresent ? licenseDesc.Type : LicenseType.DEMO;

                SendAutoReply(mailSender, senderRecipient, mailSubject, matchedRule.Template, licenseType, matchedRule.AutoreplyDesc.ReplyTo);

                log.Info("message triggered an autoreply: {0}:{1}", DEFS.ZENVIVO_HEADER_TRIGGER_NAME, DEFS.ZENVIVO_HEADER_TRIGGER_VALUE);

                // The trigger header is added to the original only after the reply has been
                // submitted, so a later pass with SkipTriggerAutoreply on returns early.
                TextHeader triggerHeader = new TextHeader(DEFS.ZENVIVO_HEADER_TRIGGER_NAME, DEFS.ZENVIVO_HEADER_TRIGGER_VALUE);

                headerList.AppendChild(triggerHeader);
            }
            catch (Exception ex)
            {
                // Any failure is only logged, so the handler returns normally. Because appending
                // the trigger header is the last step, a failure before it leaves the original
                // unmarked.
                log.Error(ex);
            }
        }

        /// <summary>
        /// Returns true when a reply may be sent, and false once the pair already had Max replies
        /// within Interval units of Per (the counter's earlier count GE Max). The time comes from the
        /// environment context.
        /// </summary>
        private bool checkProtection(IContext context, ProtectionDesc protection, string sender, string recipient)
        {
            IEnvContext envContext = (IEnvContext)context.Get(typeof(IEnvContext));
            VariablesInTimeCounter counter = (VariablesInTimeCounter)context.Get(typeof(VariablesInTimeCounter));


            // Keys have the form "sender-recipient", for example "help@x-a@y". The recipient may
            // be a comma-joined Reply-To list, and a different list gives a different key.
            string key = string.Format("{0}-{1}", sender, recipient);

            IntervalUnitType intervalType = protection.Per;
            int interval = protection.Interval;
            int max = protection.Max;

            bool exceeded = counter.Check(key, max, ComparisonType.GE, interval, intervalType, envContext.DateTimeNow);

            if (exceeded)
            {
                log.Info("loop protection exceeded ({0} per {1} {2})", max, interval, intervalType);

                return false;
            }
            else
            {
                return true;
            }
        }

        /// <summary>
        /// Builds the reply as an HTML message in UTF-8 and submits it through the server passed to
        /// the agent's constructor. The recipients string may hold several comma-separated
        /// addresses.
        /// </summary>
        private void SendAutoReply(string sender, string recipients, string subject, GarneTix.ExchangeAutoresponder.Library.AutoReply.TemplateDesc template, LicenseType licenseType, GarneTix.ExchangeAutoresponder.Library.AutoReply.ReplyToHeaderDesc replyTo)
        {
            EmailMessage emailMessage = EmailMessage.Create(BodyFormat.Html, false, "UTF-8");

            log.Info("autoreply from: {0}", sender);

            emailMessage.From = GarneTix.ExchangeAutoresponder.Library.Utils.InternetAddressUtils.ParseEmailRecipient(sender);

            // Splitting "a@x,,b@y" gives an empty middle entry, which is skipped. Every other
            // entry becomes a To recipient with no display name, and no spaces are trimmed.
            string[] recips = recipients.Split(new char[] { ',' });

            foreach (string recip in recips)
            {
                if (string.IsNullOrEmpty(recip))
                    continue;

                log.Info("autoreply to: {0}", recip);

                emailMessage.To.Add(new EmailRecipient(null, recip));
            }

            log.Info("autoreply subject: {0}", subject);

            emailMessage.Subject = subject;


            log.Info("autoreply header {0}:{1}", DEFS.ZENVIVO_HEADER_NAME, DEFS.ZENVIVO_HEADER_VALUE);

            // This header marks the message as the agent's own. When the reply is submitted and
            // passes through the handler, the check at its start sees the header and skips it.
            emailMessage.MimeDocument.RootPart.Headers.AppendChild(new TextHeader(DEFS.ZENVIVO_HEADER_NAME, DEFS.ZENVIVO_HEADER_VALUE));


            if (replyTo.Enabled)
            {
                // SENDER_ADDRESS reuses the reply's own sender. Any other type uses the
                // configured address.
                string replyToHeaderValue = replyTo.Type == GarneTix.ExchangeAutoresponder.Library.AutoReply.ReplyToHeaderType.SENDER_ADDRESS ? sender : replyTo.Address;

                log.Info("autoreply header {0}:{1}", "Reply-To", replyToHeaderValue);

                // The Reply-To value goes through the same parser as the From address, so it is
                // parsed the same way.
                emailMessage.ReplyTo.Add(GarneTix.ExchangeAutoresponder.Library.Utils.InternetAddressUtils.ParseEmailRecipient(replyToHeaderValue));
            }


            string body = template.Content;

            log.Info("autoreply body length: {0}", body.Length);

            // The footer is added for DEMO and FREEWARE licenses and for any type not listed.
            // FULL, FULL_EXPIRATION, TRIAL and BETA leave it out.
            bool useEmbeddedAds = true;

            switch (licenseType)
            {
                case LicenseType.DEMO:
                    break;

                case LicenseType.FULL:
                case LicenseType.FULL_EXPIRATION:
                case LicenseType.TRIAL:
                case LicenseType.BETA:
                    useEmbeddedAds = false;
                    break;

                case LicenseType.FREEWARE:
                    break;
            }

            // The footer is appended inside the rule's body, before the whole body is wrapped in
            // html and body tags.
            if (useEmbeddedAds)
            {
                body += "<p style='font-family:Arial;font-size:11px;color:gray;font-style:italic;'>Auto reply message sent with <a href='http://www.vendor.example/products/autoresponder/'>ZENVIVO Exchange Autoresponder</a>.</p>";
            }


            string bodyHtml = string.Format("<html><body>{0}</body></html>", body);
            // The HTML is encoded as UTF-8 bytes to match the charset given at creation and is
            // written as quoted-printable. With SourceTakeOwnership the message takes over the
            // memory stream.
            byte[] bodyData = Encoding.UTF8.GetBytes(bodyHtml);

            emailMessage.RootPart.SetContentStream(ContentTransferEncoding.QuotedPrintable, new System.IO.MemoryStream(bodyData), CachingMode.SourceTakeOwnership);


            log.Info("sending an autoreply...");

            // The submitted reply goes back through transport, where its marker header makes this
            // agent skip it.
            server.SubmitMessage(emailMessage);
        }

        /// <summary>
        /// Returns false at the first character with code 128 or above. An empty string returns
        /// true.
        /// </summary>
        public static bool IsStringArgumentAscii(string value)
        {
            for (int i = 0; i < value.Length; i++)
            {
                if (value[i] >= 128)
                {
                    return false;
                }
            }
            return true;
        }
    }
}
