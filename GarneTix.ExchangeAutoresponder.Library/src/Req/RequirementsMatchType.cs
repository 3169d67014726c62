/*
 * Says whether all listed requirements must match or any one.
 */
namespace GarneTix.ExchangeAutoresponder.Library.Req
{
    public enum RequirementsMatchType { ALL, ANY }
}
