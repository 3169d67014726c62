/*
 * Matches on a recipient address; by default it uses wildcards, searches To and Cc, and uses ANY
 * as its all-or-any mode.
 */
namespace GarneTix.ExchangeAutoresponder.Library.Req
{
    public class RecipientRequirement : IRequirement
    {
        public string Address { get; set; }
        public ValueMatchType ValueMatchType { get; set; }
        public RecipientSearchInType SearchInType { get; set; }
        public AllOrAnyType AllOrAnyMatchType { get; set; }
        public RecipientRequirement() { this.ValueMatchType = ValueMatchType.WILDCARDS; SearchInType = RecipientSearchInType.ToCc; AllOrAnyMatchType = AllOrAnyType.ANY;
        }
    }
}
