/*
 * Bit flags for week days, Sunday as bit 0 to Saturday as bit 6; Monday|Friday is 2+32=34.
 */
using System;

namespace GarneTix.ExchangeAutoresponder.Library.TimeScheduler
{
    [Flags]
    public enum WeekDays: int
    {
        None = 0,
        Sunday = 1 << 0,
        Monday = 1 << 1,
        Tuesday = 1 << 2,
        Wednesday = 1 << 3,
        Thursday = 1 << 4,
        Friday = 1 << 5,
        Saturday = 1 << 6
    }
}
