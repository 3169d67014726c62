/*
 * Parses text with a fixed format using the invariant culture, then with the current culture's
 * general rules, and returns the current time if both fail.
 */
using System;
using System.Globalization;

namespace GarneTix.ExchangeAutoresponder.Library.Utils
{
    public class DateTimeUtils
    {
        public static DateTime Parse(string input, string format)
        {
            var result = DateTime.Now;
            try
            {
                // A time-only format such as HH:mm fills in today's date.
                if (!DateTime.TryParseExact(input, format, CultureInfo.InvariantCulture, DateTimeStyles.None, out result))
                {
                    if (!DateTime.TryParse(input, out result))
                    {
                        return DateTime.Now;
                    }
                }
            }
            catch (Exception)
            {
            }
            return result;
        }
    }
}
