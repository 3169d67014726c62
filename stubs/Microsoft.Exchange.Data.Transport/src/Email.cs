// Stand-in for Microsoft.Exchange.Data.Transport.Email (Exchange's message model), built on MimeKit.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using MimeDocument = Microsoft.Exchange.Data.Mime.MimeDocument;
using MimePart = Microsoft.Exchange.Data.Mime.MimePart;
using MimeKit;

namespace Microsoft.Exchange.Data.Transport.Email
{
    public enum BodyFormat { Text, Html }

    public class EmailRecipient
    {
        public EmailRecipient(string displayName, string smtpAddress)
        {
            DisplayName = displayName;
            SmtpAddress = smtpAddress;
        }

        public string DisplayName { get; private set; }
        public string SmtpAddress { get; private set; }
    }

    /// <summary>
    /// The mailboxes of one address header (To, Cc, Reply-To); adding writes the header.
    /// </summary>
    public class EmailRecipientCollection : IEnumerable<EmailRecipient>
    {
        private readonly InternetAddressList list;

        internal EmailRecipientCollection(InternetAddressList list)
        {
            this.list = list;
        }

        public void Add(EmailRecipient recipient)
        {
            list.Add(new MailboxAddress(recipient.DisplayName, recipient.SmtpAddress));
        }

        public IEnumerator<EmailRecipient> GetEnumerator()
        {
            return list.Mailboxes.Select(m => new EmailRecipient(m.Name, m.Address)).GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    public class EmailMessage
    {
        private readonly MimeMessage message;

        public EmailMessage(MimeMessage message)
        {
            this.message = message;
            MimeDocument = new MimeDocument(message);
        }

        /// <summary>
        /// A new message with an empty body of the given format and charset.
        /// </summary>
        public static EmailMessage Create(BodyFormat format, bool createAlternative, string charset)
        {
            var body = new TextPart(format == BodyFormat.Html ? "html" : "plain");
            body.ContentType.Charset = charset;
            return new EmailMessage(new MimeMessage { Body = body });
        }

        public static EmailMessage Load(Stream stream)
        {
            return new EmailMessage(MimeMessage.Load(stream));
        }

        public MimeMessage MimeMessage
        {
            get { return message; }
        }

        public MimeDocument MimeDocument { get; private set; }

        public MimePart RootPart
        {
            get { return MimeDocument.RootPart; }
        }

        /// <summary>
        /// The first From mailbox; a message with none gives an empty address.
        /// </summary>
        public EmailRecipient From
        {
            get { return First(message.From.Mailboxes.FirstOrDefault()); }
            set
            {
                message.From.Clear();
                message.From.Add(new MailboxAddress(value.DisplayName, value.SmtpAddress));
            }
        }

        /// <summary>
        /// The Sender header, or From when there is none.
        /// </summary>
        public EmailRecipient Sender
        {
            get { return message.Sender != null ? First(message.Sender) : From; }
        }

        public EmailRecipientCollection To
        {
            get { return new EmailRecipientCollection(message.To); }
        }

        public EmailRecipientCollection Cc
        {
            get { return new EmailRecipientCollection(message.Cc); }
        }

        public EmailRecipientCollection ReplyTo
        {
            get { return new EmailRecipientCollection(message.ReplyTo); }
        }

        public string Subject
        {
            get { return message.Subject ?? string.Empty; }
            set { message.Subject = value; }
        }

        public string MessageId
        {
            get { return message.MessageId; }
        }

        /// <summary>
        /// Gives a new list of MimeKit entities on each call, so adding or removing items leaves
        /// the message unchanged, unlike Exchange's attachment collection, which edits the message.
        /// </summary>
        public IList<MimeEntity> Attachments
        {
            get { return message.Attachments.ToList(); }
        }

        /// <summary>
        /// Delivery and read reports (multipart/report) are system messages.
        /// </summary>
        public bool IsSystemMessage
        {
            get { return message.Body is MultipartReport; }
        }

        /// <summary>
        /// Reports are REPORT.IPM.Note.DR, calendar messages (Content-Class) IPM.Schedule.Meeting.Request,
        /// every other message IPM.Note.
        /// </summary>
        public string MapiMessageClass
        {
            get
            {
                if (IsSystemMessage) return "REPORT.IPM.Note.DR";
                var contentClass = (message.Body == null ? null : message.Body.Headers["Content-Class"]) ?? string.Empty;
                if (contentClass.IndexOf("calendarmessage", StringComparison.OrdinalIgnoreCase) >= 0) return "IPM.Schedule.Meeting.Request";
                return "IPM.Note";
            }
        }

        public bool IsInterpersonalMessage
        {
            get { return MapiMessageClass.StartsWith("IPM.", StringComparison.Ordinal); }
        }

        /// <summary>
        /// Fixed false here for every message, unlike Exchange, which reports true for
        /// opaque-signed or encrypted messages.
        /// </summary>
        public bool IsOpaqueMessage
        {
            get { return false; }
        }

        public DateTime Expires
        {
            get { return DateTime.MaxValue; }
        }

        public MessageImportance Importance
        {
            get { return message.Importance; }
        }

        /// <summary>
        /// Fixed "None" here even for signed or encrypted MIME, unlike Exchange, which reports the
        /// message's actual security.
        /// </summary>
        public string MessageSecurityType
        {
            get { return "None"; }
        }

        public MessagePriority Priority
        {
            get { return message.Priority; }
        }

        public string Sensitivity
        {
            get { return message.Headers["Sensitivity"] ?? "Normal"; }
        }

        private static EmailRecipient First(MailboxAddress mailbox)
        {
            return mailbox == null ? new EmailRecipient(null, string.Empty) : new EmailRecipient(mailbox.Name, mailbox.Address);
        }
    }
}
