/*
 * A condition with no data, created for has-not-attachment elements.
 */
namespace GarneTix.ExchangeAutoresponder.Library.Req
{
    public class HasNotAttachmentRequirement : IRequirement
    {     
        public HasNotAttachmentRequirement() {}
    }
}
