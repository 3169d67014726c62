/*
 * Pairs one message recipient with the header slot, To or CC, that it is counted under.
 */
using Microsoft.Exchange.Data.Transport.Email;

namespace GarneTix.ExchangeAutoresponder.Library
{
    public class RecipientDesc
    {
        public RecipientType RecipientType { get; set; }
        public EmailRecipient EmailRecipient { get; set; }
    }
}
