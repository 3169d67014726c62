/*
 * Matches on the sender address with a given match mode; the parameterless constructor leaves
 * Address null and MatchType as REGEX, the zero value.
 */
namespace GarneTix.ExchangeAutoresponder.Library.Req
{
    public class SenderRequirement : IRequirement
    {
        public string Address { get; set; }
        public ValueMatchType MatchType { get; set; }
        public SenderRequirement() { }
        public SenderRequirement(string address, ValueMatchType type)
        {
            this.Address = address;
            this.MatchType = type;
        }
    }
}
