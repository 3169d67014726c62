/*
 * Holds one user-defined entry of a custom time schedule and maps the entry's type to and from the
 * lowercase strings used in Settings.xml.
 */
using System;

namespace GarneTix.ExchangeAutoresponder.Library.TimeScheduler
{
    public static class TimeScheduleCustomTypeExt
    {
        /// <summary>
        /// Every value other than Daily or Weekly, including Continuous, is written as
        /// "continuous".
        /// </summary>
        public static string ToString(TimeScheduleCustomType input)
        {
            switch (input)
            {
                case TimeScheduleCustomType.Daily: return "daily";
                case TimeScheduleCustomType.Weekly: return "weekly";
                default: return "continuous";
            }
        }
        /// <summary>
        /// Compares case-insensitively against ToString's own output, so the two stay consistent.
        /// Unknown text falls back to Continuous. Null input throws a NullReferenceException.
        /// </summary>
        public static TimeScheduleCustomType FromString(string input)
        {
            if (input.Equals(ToString(TimeScheduleCustomType.Daily), StringComparison.InvariantCultureIgnoreCase))
                return TimeScheduleCustomType.Daily;
            if (input.Equals(ToString(TimeScheduleCustomType.Weekly), StringComparison.InvariantCultureIgnoreCase))
                return TimeScheduleCustomType.Weekly;
            return TimeScheduleCustomType.Continuous;
        }
    }
    [Serializable]
    public class TimeScheduleCustomItem
    {
        public string Name { get; set; }

        public TimeScheduleCustomType Type { get; set; }

        /// <summary>
        /// Which of the two patterns applies is decided by Type; both are kept and written
        /// regardless.
        /// </summary>
        public WeekDays DailyPattern { get; set; }
        public WeekDays WeeklyPattern { get; set; }
        public bool DateRangeEnabled { get; set; }
        public DateTime DateRangeFrom { get; set; }
        public DateTime DateRangeTo { get; set; }
        public bool TimeAllDayEnabled { get; set; }
        /// <summary>
        /// Only the time of day of these values is persisted (HH:mm); their date parts are not
        /// written.
        /// </summary>
        public DateTime TimeRangeFrom { get; set; }
        public DateTime TimeRangeTo { get; set; }
    }
}
