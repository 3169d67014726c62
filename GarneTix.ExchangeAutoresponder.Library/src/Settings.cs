/*
 * Holds the global autoresponder settings: the rule list, a semicolon-separated list of sender
 * patterns that no rule applies to, a semicolon-separated header list, and a flag for skipping
 * triggered auto-replies that defaults to true.
 */
using System;

namespace GarneTix.ExchangeAutoresponder.Library
{
    public class Settings
    {
        RuleCollection rules = new RuleCollection();

        public RuleCollection Rules
        {
            get { return rules; }
            set { rules = value; }
        }

        bool triggerAutoreplySkip = true;

        public bool SkipTriggerAutoreply
        {
            get { return triggerAutoreplySkip; }
            set { triggerAutoreplySkip = value; }
        }

        public string Exclusions { get; set; }
        /// <summary>
        /// semi-comma separated list of headers
        /// </summary>
        public string ExclusionsHeaders { get; set; } 
 
        public Settings()
        {
            this.Exclusions = string.Empty;
            // Entries end with a semicolon; by default one header name and value pair is listed.
            this.ExclusionsHeaders = "X-MS-Exchange-Organization-Recipient-P2-Type:Bcc;";
        }

        /// <summary>
        /// Copies the other instance's values, but Rules is assigned by reference, so later changes
        /// to that collection show in both objects.
        /// </summary>
        public void Set(Settings oth)
        {
            this.Rules = oth.Rules;
            this.Exclusions = oth.Exclusions;
            this.ExclusionsHeaders = oth.ExclusionsHeaders;
            this.SkipTriggerAutoreply = oth.SkipTriggerAutoreply;
        }     
    }
}
