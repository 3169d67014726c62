/*
 * The license kinds the program distinguishes, from demo to beta.
 */
namespace GarneTix.ExchangeAutoresponder.Library
{
    public enum LicenseType
    {
        DEMO,
        FREEWARE,
        FULL_EXPIRATION,
        FULL,
        TRIAL,
        BETA,
    }
}
