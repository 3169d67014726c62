/*
 * A condition with no data, created for has-attachment elements.
 */
namespace GarneTix.ExchangeAutoresponder.Library.Req
{
    public class HasAttachmentRequirement : IRequirement
    {     
        public HasAttachmentRequirement() {}
    }
}
