/*
 * Holds who receives the reply; Type starts as ORIGINAL_SENDER, the enum's zero value.
 */
using System;

namespace GarneTix.ExchangeAutoresponder.Library.AutoReply
{
    public class RecipientsDesc
    {
        public RecipientsType Type { get; set; }
    }
}
