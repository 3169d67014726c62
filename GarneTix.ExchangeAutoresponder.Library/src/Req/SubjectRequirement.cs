/*
 * Matches on the subject text with a given match mode; the parameterless constructor leaves
 * Subject null and MatchType as REGEX.
 */
namespace GarneTix.ExchangeAutoresponder.Library.Req
{
    public class SubjectRequirement : IRequirement
    {
        public string Subject { get; set; }
        public ValueMatchType MatchType { get; set; }
        public SubjectRequirement() { }
        public SubjectRequirement(string subject, ValueMatchType matchType)
        {
            this.Subject = subject;
            this.MatchType = matchType;
        }
    }
}
