/*
 * Says how a reply is delivered and from which address; by default nothing is sent and Address is
 * empty.
 */
using System;

namespace GarneTix.ExchangeAutoresponder.Library.AutoReply
{
    public class DeliveryDesc
    {
        public DeliveryType Type { get; set; }
        public string Address { get; set; }
        public DeliveryDesc()
        {
            this.Type = DeliveryType.DO_NOT_SEND;
            this.Address = string.Empty;
        }
    }
}
