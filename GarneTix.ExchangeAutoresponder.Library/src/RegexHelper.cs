/*
 * Matches a whole input string against a user pattern, ignoring case, either as a wildcard pattern
 * or as a raw regular expression.
 */
using System;
using System.Text.RegularExpressions;

namespace GarneTix.ExchangeAutoresponder.Library
{
    public class RegexHelper
    {
        public static bool MatchWithWildcards(string input, string pattern)
        {
            // Escapes the pattern, then turns * into .* and ? into a single character, anchored at
            // both ends; for example, "a*b" matches "aXYb" but not "aXYbc".
            pattern = "^" + Regex.Escape(pattern).Replace("\\*", ".*").Replace("\\?", ".") + "$";
            return Regex.IsMatch(input, pattern, RegexOptions.IgnoreCase | RegexOptions.Singleline);
        }

        public static bool MatchWithRegex(string input, string pattern)
        {
            // The pattern is inserted unescaped, so text that is not a valid regular expression
            // makes IsMatch throw ArgumentException.
            pattern = string.Format("^{0}$", pattern);
            return Regex.IsMatch(input, pattern, RegexOptions.IgnoreCase | RegexOptions.Singleline);
        }
    }
}
