/*
 * Maps a rule's schedule type to and from the lowercase strings stored in Settings.xml.
 */
using System;

namespace GarneTix.ExchangeAutoresponder.Library.TimeScheduler
{
    public class TimeScheduleTypeExt
    {
        /// <summary>
        /// Matching ignores case and is checked against ToString's output, so "DateRange" reads as
        /// DateRange. Anything unrecognised becomes Continuous, and null throws.
        /// </summary>
        public static TimeScheduleType FromString(string input)
        {
            if (input.Equals(ToString(TimeScheduleType.Custom), StringComparison.InvariantCultureIgnoreCase))
                return TimeScheduleType.Custom;
            if (input.Equals(ToString(TimeScheduleType.DateRange), StringComparison.InvariantCultureIgnoreCase))
                return TimeScheduleType.DateRange;
            return TimeScheduleType.Continuous;
        }
        public static string ToString(TimeScheduleType input)
        {
            switch (input)
            {
                case TimeScheduleType.DateRange: return "daterange";
                case TimeScheduleType.Custom: return "custom";
                default: return "continuous";
            }
        }
    }
}
