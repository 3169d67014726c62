/*
 * Describes when a rule is active: a schedule type, a date range, an optional time-of-day range,
 * and a list of custom entries. A new instance is continuous and all-day, with every date and time
 * set to the moment of construction.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace GarneTix.ExchangeAutoresponder.Library
{
    public class TimeSchedulerDesc
    {
        public TimeScheduler.TimeScheduleType Type { get; set; }
        public DateTime DateRangeFrom { get; set; }
        public DateTime DateRangeTo { get; set; }
        public bool AllDayEnabled { get; set; }
        public DateTime TimeRangeFrom { get; set; }
        public DateTime TimeRangeTo { get; set; }

        /// <summary>
        /// Hidden from property grids and from designer code serialization; the list is edited and
        /// saved through other paths, such as SettingsWriter.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public List<TimeScheduler.TimeScheduleCustomItem> CustomItems { get; set; }
        
        public TimeSchedulerDesc()
        {
            Type = TimeScheduler.TimeScheduleType.Continuous;
            
            // Initialised so code iterating CustomItems, such as SettingsWriter, gets an empty
            // list instead of null.
            CustomItems = new List<TimeScheduler.TimeScheduleCustomItem>();

            DateRangeFrom = DateTime.Now;
            DateRangeTo = DateTime.Now;
            AllDayEnabled = true;
            TimeRangeFrom = DateTime.Now;
            TimeRangeTo = DateTime.Now;
        }
    }
}
