/*
 * Groups the sender, recipients, Reply-To, delivery and content settings of one auto-reply.
 */
namespace GarneTix.ExchangeAutoresponder.Library.AutoReply
{
    public class AutoReplyDesc
    {
        public SenderDesc Sender { get; set; }
        public RecipientsDesc Recipients { get; set; }
        public ReplyToHeaderDesc ReplyTo { get; set; }
        public DeliveryDesc Delivery { get; set; }
        public ContentDesc Content { get; set; }
        /// <summary>
        /// Each part starts as a new object with its own defaults, so none is null after
        /// construction.
        /// </summary>
        public AutoReplyDesc()
        {
            this.Sender = new SenderDesc();
            this.Recipients = new RecipientsDesc();
            this.ReplyTo = new ReplyToHeaderDesc();
            this.Delivery = new DeliveryDesc();
            this.Content = new ContentDesc();
        }
    }
}
