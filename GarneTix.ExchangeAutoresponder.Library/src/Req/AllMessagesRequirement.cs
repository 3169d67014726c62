/*
 * A condition with no data; the parser creates it for all-messages elements.
 */
namespace GarneTix.ExchangeAutoresponder.Library.Req
{
    public class AllMessagesRequirement : IRequirement
    {     
        public AllMessagesRequirement() {}
    }
}
