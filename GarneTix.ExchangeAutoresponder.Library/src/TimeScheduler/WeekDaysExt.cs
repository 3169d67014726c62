/*
 * Converts a WeekDays flag set to and from the comma-separated day list used in Settings.xml, and
 * tests whether a given DayOfWeek is in the set.
 */
using System;
using System.Linq;
using System.Text;

namespace GarneTix.ExchangeAutoresponder.Library.TimeScheduler
{
    public static class WeekDaysExt
    {
        /// <summary>
        /// Days are emitted in Sunday-to-Saturday order and the trailing comma is trimmed. Example:
        /// Friday|Monday gives "monday,friday"; None gives an empty string.
        /// </summary>
        public static string ToString(WeekDays days)
        {
            StringBuilder sb = new StringBuilder();

            if ((days & WeekDays.Sunday) == WeekDays.Sunday)
            {
                sb.Append("sunday,");
            }
            if ((days & WeekDays.Monday) == WeekDays.Monday)
            {
                sb.Append("monday,");
            }
            if ((days & WeekDays.Tuesday) == WeekDays.Tuesday)
            {
                sb.Append("tuesday,");
            }
            if ((days & WeekDays.Wednesday) == WeekDays.Wednesday)
            {
                sb.Append("wednesday,");
            }
            if ((days & WeekDays.Thursday) == WeekDays.Thursday)
            {
                sb.Append("thursday,");
            }
            if ((days & WeekDays.Friday) == WeekDays.Friday)
            {
                sb.Append("friday,");
            }
            if ((days & WeekDays.Saturday) == WeekDays.Saturday)
            {
                sb.Append("saturday,");
            }

            return sb.ToString().TrimEnd(',');
        }
        /// <summary>
        /// Each day is found by substring search, so order and separators do not matter and "friday
        /// monday" parses the same as "monday,friday". The search is case-sensitive, so "Monday"
        /// sets no flag. Empty input gives None, and null throws.
        /// </summary>
        public static WeekDays FromString(string input)
        {
            WeekDays days = WeekDays.None;

            if (input.IndexOf("monday") != -1)
            {
                days |= WeekDays.Monday;
            }
            if (input.IndexOf("tuesday") != -1)
            {
                days |= WeekDays.Tuesday;
            }
            if (input.IndexOf("wednesday") != -1)
            {
                days |= WeekDays.Wednesday;
            }
            if (input.IndexOf("thursday") != -1)
            {
                days |= WeekDays.Thursday;
            }
            if (input.IndexOf("friday") != -1)
            {
                days |= WeekDays.Friday;
            }
            if (input.IndexOf("saturday") != -1)
            {
                days |= WeekDays.Saturday;
            }
            if (input.IndexOf("sunday") != -1)
            {
                days |= WeekDays.Sunday;
            }

            return days;
        }
        /// <summary>
        /// An extension method. Monday has no case of its own and is handled by the default branch,
        /// the only DayOfWeek value left. Example: (Monday|Friday).In(DayOfWeek.Friday) is true.
        /// </summary>
        public static bool In(this WeekDays lhs, DayOfWeek rhs)
        {
            switch (rhs)
            {
                case DayOfWeek.Sunday: return (lhs & WeekDays.Sunday) == WeekDays.Sunday;
                case DayOfWeek.Tuesday: return (lhs & WeekDays.Tuesday) == WeekDays.Tuesday;
                case DayOfWeek.Wednesday: return (lhs & WeekDays.Wednesday) == WeekDays.Wednesday;
                case DayOfWeek.Thursday: return (lhs & WeekDays.Thursday) == WeekDays.Thursday;
                case DayOfWeek.Friday: return (lhs & WeekDays.Friday) == WeekDays.Friday;
                case DayOfWeek.Saturday: return (lhs & WeekDays.Saturday) == WeekDays.Saturday;
                default: return (lhs & WeekDays.Monday) == WeekDays.Monday;
            }
        }
    }
}
