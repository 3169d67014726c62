/*
 * How a value is compared: regular expression, wildcards or exact text.
 */
namespace GarneTix.ExchangeAutoresponder.Library
{
    public enum ValueMatchType
    {
        REGEX, WILDCARDS, EXACT
    }
}
