/*
 * Settings for a rule's protection limit: an on/off flag, a maximum count, and an interval length
 * with its unit; new instances default to active, with a maximum of 1 per 1 day.
 */
namespace GarneTix.ExchangeAutoresponder.Library
{
    public class ProtectionDesc
    {
        public bool Active { get; set; }
        public int Max { get; set; }
        public int Interval { get; set; }
        public IntervalUnitType Per { get; set; }

        public ProtectionDesc()
        {
            Active = true;
            Max = 1;
            Interval = 1;
            Per = IntervalUnitType.DAY;
        }
    }
}
