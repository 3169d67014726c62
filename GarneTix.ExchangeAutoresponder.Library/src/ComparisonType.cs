/*
 * Enumerates six comparison kinds, named by their two-letter codes.
 */
namespace GarneTix.ExchangeAutoresponder.Library
{
    public enum ComparisonType { EQ, NE, GT, GE, LT, LE }
}
