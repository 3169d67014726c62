/*
 * Marks a recipient as being on the To or the Cc line.
 */
namespace GarneTix.ExchangeAutoresponder.Library
{
    public enum RecipientType { TO, CC }
}
