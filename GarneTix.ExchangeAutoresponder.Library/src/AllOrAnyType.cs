/*
 * Two-way choice between requiring every match or any one match.
 */
namespace GarneTix.ExchangeAutoresponder.Library
{
    public enum AllOrAnyType { ALL, ANY }
}
