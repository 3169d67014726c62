/*
 * Holds the reply's From choice; Type starts as MESSAGE_RECIPIENT and Address stays null until
 * set.
 */
using System;

namespace GarneTix.ExchangeAutoresponder.Library.AutoReply
{
    public class SenderDesc
    {
        public string Address { get; set; }
        public SenderType Type { get; set; }
        public SenderDesc()
        {
            this.Type = SenderType.MESSAGE_RECIPIENT;
        }
    }
}
