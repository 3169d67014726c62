/*
 * Repeat modes of a custom time item: continuous, daily or weekly.
 */
namespace GarneTix.ExchangeAutoresponder.Library.TimeScheduler
{
    public enum TimeScheduleCustomType
    {
        Continuous,
        Daily,
        Weekly
    }
}
