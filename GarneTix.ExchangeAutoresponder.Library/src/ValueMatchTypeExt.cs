/*
 * Maps ValueMatchType to a display label for the UI and to a lowercase token for Settings.xml, and
 * parses that token back.
 */
using System;

namespace GarneTix.ExchangeAutoresponder.Library
{
    public static class ValueMatchTypeExt
    {
        public static string ToStringUI(ValueMatchType type)
        {
            switch (type)
            {
                case ValueMatchType.EXACT: return "Exact match";
                case ValueMatchType.REGEX: return "Regular expression";
                case ValueMatchType.WILDCARDS: return "Wildcards";
            }
            // Reached only for a value outside the three named members, for example an integer
            // cast to ValueMatchType.
            throw new NotImplementedException("ValueMatchTypeExt.ToStringUI");
        }
        public static string ToStringXml(ValueMatchType type)
        {
            switch (type)
            {
                case ValueMatchType.EXACT: return "exact";
                case ValueMatchType.REGEX: return "regex";
                case ValueMatchType.WILDCARDS: return "wildcards";
            }
            throw new NotImplementedException("ValueMatchTypeExt.ToStringXml");
        }
        public static ValueMatchType FromStringXml(string input)
        {
            // Lower-casing makes "Regex" and "REGEX" parse like "regex". Null input throws here.
            input = input.ToLower();

            if (input == "exact")
                return ValueMatchType.EXACT;
            if (input == "regex")
                return ValueMatchType.REGEX;
            if (input == "wildcards")
                return ValueMatchType.WILDCARDS;
            // Unknown tokens fall back to EXACT, so reading tolerates bad input while writing
            // through ToStringXml throws.
            return ValueMatchType.EXACT;
        }
    }
}
