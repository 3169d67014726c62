/*
 * Units for time intervals, from minute up to month.
 */
namespace GarneTix.ExchangeAutoresponder.Library
{
    public enum IntervalUnitType
    {
        MINUTE,
        HOUR,
        DAY,
        WEEK,
        MONTH,
    }
}
