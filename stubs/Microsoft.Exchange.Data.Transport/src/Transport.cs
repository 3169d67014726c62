// Stand-in for Microsoft.Exchange.Data.Transport and .Routing (Exchange's transport agent API).
using System.Collections.Generic;
using System.Linq;
using Microsoft.Exchange.Data.Transport.Email;

namespace Microsoft.Exchange.Data.Transport
{
    public enum DeliveryMethod { Unknown, Smtp, Mailbox, File }

    /// <summary>
    /// An envelope address: valid when it is local@domain with both parts present.
    /// </summary>
    public struct RoutingAddress
    {
        private readonly string address;

        public RoutingAddress(string address)
        {
            this.address = address ?? string.Empty;
        }

        public bool IsValid
        {
            get
            {
                var parts = (address ?? string.Empty).Split('@');
                return parts.Length == 2 && parts[0].Length > 0 && parts[1].Length > 0 && address.IndexOf(' ') < 0;
            }
        }

        public int Length
        {
            get { return (address ?? string.Empty).Length; }
        }

        public override string ToString()
        {
            return address ?? string.Empty;
        }
    }

    /// <summary>
    /// A message in transport: its content and envelope.
    /// </summary>
    public class MailItem
    {
        /// <summary>
        /// The envelope takes its sender from Return-Path, else Sender, else From, and its
        /// recipients from To, Cc and Bcc.
        /// </summary>
        public MailItem(EmailMessage message)
        {
            Message = message;
            var mime = message.MimeMessage;
            var returnPath = (mime.Headers[MimeKit.HeaderId.ReturnPath] ?? string.Empty).Trim().Trim('<', '>');
            FromAddress = new RoutingAddress(returnPath.Length > 0 ? returnPath : message.Sender.SmtpAddress);
            Recipients = mime.To.Mailboxes.Concat(mime.Cc.Mailboxes).Concat(mime.Bcc.Mailboxes).Select(m => new RoutingAddress(m.Address)).ToList();
            Properties = new Dictionary<string, object>();
            InboundDeliveryMethod = DeliveryMethod.File;
        }

        public EmailMessage Message { get; private set; }
        public RoutingAddress FromAddress { get; private set; }
        public IList<RoutingAddress> Recipients { get; private set; }
        public IDictionary<string, object> Properties { get; private set; }
        public DeliveryMethod InboundDeliveryMethod { get; private set; }
    }

    /// <summary>
    /// The server an agent submits new messages to; it keeps them, in order, for the host.
    /// </summary>
    public class SmtpServer
    {
        public SmtpServer()
        {
            Submitted = new List<EmailMessage>();
        }

        public List<EmailMessage> Submitted { get; private set; }

        public void SubmitMessage(EmailMessage message)
        {
            Submitted.Add(message);
        }
    }

    public class QueuedMessageEventArgs : System.EventArgs
    {
        public QueuedMessageEventArgs(MailItem mailItem)
        {
            MailItem = mailItem;
        }

        public MailItem MailItem { get; private set; }
    }
}

namespace Microsoft.Exchange.Data.Transport.Routing
{
    public class SubmittedMessageEventSource { }

    public delegate void SubmittedMessageEventHandler(SubmittedMessageEventSource source, QueuedMessageEventArgs e);

    public abstract class RoutingAgent
    {
        public event SubmittedMessageEventHandler OnSubmittedMessage;

        /// <summary>
        /// What the transport service does when it accepts a message.
        /// </summary>
        public void RaiseSubmittedMessage(MailItem mailItem)
        {
            if (OnSubmittedMessage != null)
                OnSubmittedMessage(new SubmittedMessageEventSource(), new QueuedMessageEventArgs(mailItem));
        }
    }

    public abstract class RoutingAgentFactory
    {
        public abstract RoutingAgent CreateAgent(SmtpServer server);
    }
}
