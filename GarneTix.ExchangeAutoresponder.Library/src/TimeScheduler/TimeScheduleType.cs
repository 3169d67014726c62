/*
 * Overall schedule modes of a rule: continuous, date range or custom.
 */
namespace GarneTix.ExchangeAutoresponder.Library.TimeScheduler
{
    public enum TimeScheduleType
    {
        Continuous,
        DateRange,
        Custom,
    }
}
