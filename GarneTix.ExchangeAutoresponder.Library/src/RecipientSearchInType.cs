/*
 * Which recipient headers to search: To only, To and Cc, or Cc only.
 */
namespace GarneTix.ExchangeAutoresponder.Library
{
    public enum RecipientSearchInType
    {
        To,
        ToCc,
        Cc,
    }
}
