/*
 * Describes one autoresponder rule: its identity and active flag, reply settings, the conditions
 * and exceptions tested against a message, a protection limit, a time schedule and a template. The
 * constructor gives every part a fresh instance, so a new rule can have its nested members read
 * without null checks.
 */
using GarneTix.ExchangeAutoresponder.Library.AutoReply;
using GarneTix.ExchangeAutoresponder.Library.Req;
using GarneTix.ExchangeAutoresponder.Library.TimeScheduler;
using GarneTix.LibraryCommon;

namespace GarneTix.ExchangeAutoresponder.Library
{
    public class Rule
    {
        public string Id { get; set; }
        public bool Active { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }

        public AutoReplyDesc AutoreplyDesc { get; set; }
        public Requirements Conditions { get; set; }
        public Requirements Exceptions { get; set; }
        public ProtectionDesc Protection { get; set; }
        public TimeSchedulerDesc Time { get; set; }
        public TemplateDesc Template { get; set; }
        
        public Rule()
        {
            Name = "Sample Rule Name";
            // Each rule gets a new short GUID as its id, and its template takes the same id.
            Id = ShortGuid.NewGuid().ToString();
            Description = "";
            Active = true;

            AutoreplyDesc = new AutoReplyDesc();
            Conditions = new Requirements();
            // Conditions default to needing all of them to match, and exceptions to skipping the
            // rule when any one matches; SettingsChecker reads these MatchType values.
            Conditions.MatchType = RequirementsMatchType.ALL;
            Exceptions = new Requirements();
            Exceptions.MatchType = RequirementsMatchType.ANY;
            Protection = new ProtectionDesc();
            Time = new TimeSchedulerDesc();
            Template = new TemplateDesc();
            Template.Id = Id;
        }
    }
}
