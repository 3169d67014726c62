/*
 * Serializes a Settings object to Settings.xml in the application directory and writes one HTML
 * template file per rule beside it. Proceed first empties the Templates folder. It then builds the
 * XML tree: a versioned root, global options, and one rule element per rule holding conditions,
 * exceptions, autoreply, template reference, protection and time schedule. Each rule's template
 * file is written while its element is built, and Settings.xml is saved last, so the templates are
 * on disk before the file that references them. Booleans are written as "yes"/"no" and enums
 * through the matching *Ext.ToString helpers, which the version-specific readers parse back.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml;

namespace GarneTix.ExchangeAutoresponder.Library
{
    public class SettingsWriter
    {
        private Settings settings = null;
        private Version version = null;

        /// <summary>
        /// Both arguments are stored as given and dereferenced in Proceed, so neither may be null.
        /// </summary>
        public SettingsWriter(Version version, Settings settings)
        {
            this.settings = settings;
            this.version = version;
        }

        public void Proceed()
        {
            // Clearing the folder first keeps templates of deleted rules from lingering; every
            // remaining rule's template is rewritten below.
            RemoveTemplates();
            
            var doc = new XmlDocument();
            var rootElem = doc.CreateElement("mshex-autoresponder");
            // ToString(3) needs a version with at least a build number. new Version(1, 5, 0) gives
            // "1.5.0", while new Version(1, 5) would throw ArgumentException. SettingsReader uses
            // this value to choose a parser.
            rootElem.SetAttribute("v", version.ToString(3));

            var optionsElem = doc.CreateElement("options");
            rootElem.AppendChild(optionsElem);

            var skipTriggerAutoreplyElem = doc.CreateElement("skip-trigger-autoreply");
            optionsElem.AppendChild(skipTriggerAutoreplyElem);
            skipTriggerAutoreplyElem.SetAttribute("enable", settings.SkipTriggerAutoreply ? "yes" : "no");

            var exclusionsElem = doc.CreateElement("exclusions");
            optionsElem.AppendChild(exclusionsElem);
            // XmlDocument escapes markup characters in the text when saving, so the stored text
            // returns unchanged on load.
            exclusionsElem.InnerText = settings.Exclusions;

            var exclusionsHeadersElem = doc.CreateElement("exclusions-headers");
            optionsElem.AppendChild(exclusionsHeadersElem);
            exclusionsHeadersElem.InnerText = settings.ExclusionsHeaders;
            
            var rulesElem = doc.CreateElement("rules");
            foreach (var rule in settings.Rules.Items)
            {
                // Rule
                var ruleElem = doc.CreateElement("rule");
                ruleElem.SetAttribute("active", rule.Active ? "yes" : "no");
                ruleElem.SetAttribute("name", rule.Name);
                ruleElem.SetAttribute("description", rule.Description);
                ruleElem.SetAttribute("id", rule.Id);

                // Conditions
                var conditionsElem = doc.CreateElement("conditions");
                foreach (var condition in rule.Conditions.Items)
                {
                    // MakeXmlElement returns null for requirement types it does not map, and such
                    // requirements are left out of the saved file.
                    var conditionElem = MakeXmlElement(doc, condition);
                    if (conditionElem == null)
                        continue;
                    conditionsElem.AppendChild(conditionElem);
                }
                // Only ALL is written as "all"; every other match type is stored as "any".
                conditionsElem.SetAttribute("type", rule.Conditions.MatchType == Req.RequirementsMatchType.ALL ? "all" : "any");
                ruleElem.AppendChild(conditionsElem);

                // Exceptions
                var requirementsElem = doc.CreateElement("exceptions");
                foreach (var requirement in rule.Exceptions.Items)
                {
                    var requirementElem = MakeXmlElement(doc, requirement);
                    if (requirementElem == null)
                        continue;
                    requirementsElem.AppendChild(requirementElem);
                }
                requirementsElem.SetAttribute("type", rule.Exceptions.MatchType == Req.RequirementsMatchType.ALL ? "all" : "any");
                ruleElem.AppendChild(requirementsElem);

                // Autoreply
                var autoreplyElem = doc.CreateElement("autoreply");
                ruleElem.AppendChild(autoreplyElem);

                var senderElem = doc.CreateElement("sender");
                autoreplyElem.AppendChild(senderElem);
                senderElem.SetAttribute("type", AutoReply.SenderTypeExt.ToString(rule.AutoreplyDesc.Sender.Type));
                senderElem.SetAttribute("address", rule.AutoreplyDesc.Sender.Address);

                var recipientsElem = doc.CreateElement("recipients");
                autoreplyElem.AppendChild(recipientsElem);
                recipientsElem.SetAttribute("type", AutoReply.RecipientsTypeExt.ToString(rule.AutoreplyDesc.Recipients.Type));

                var replyToElem = doc.CreateElement("replyto");
                autoreplyElem.AppendChild(replyToElem);
                replyToElem.SetAttribute("enabled", rule.AutoreplyDesc.ReplyTo.Enabled ? "yes" : "no");
                replyToElem.SetAttribute("type", AutoReply.ReplyToHeaderTypeExt.ToString(rule.AutoreplyDesc.ReplyTo.Type));
                replyToElem.SetAttribute("address", rule.AutoreplyDesc.ReplyTo.Address);

                var deliveryElem = doc.CreateElement("delivery");
                autoreplyElem.AppendChild(deliveryElem);
                deliveryElem.SetAttribute("type", AutoReply.DeliveryTypeExt.ToString(rule.AutoreplyDesc.Delivery.Type));
                deliveryElem.SetAttribute("address", rule.AutoreplyDesc.Delivery.Address);

                var contentXml = doc.CreateElement("content");
                autoreplyElem.AppendChild(contentXml);
                // The content element currently receives only a subject child.
                var contentNodes = CreateContentNodes(doc, rule.AutoreplyDesc.Content);
                contentNodes.ForEach(x => contentXml.AppendChild(x));

                // Template
                var templateElem = doc.CreateElement("template");
                ruleElem.AppendChild(templateElem);
                // The id also names the file Templates/{id}.html written on the next line. Rules
                // sharing an id overwrite each other's file, and the last rule written wins.
                templateElem.SetAttribute("id", rule.Template.Id);

                WriteTemplate(rule.Template);

                // Protection
                var protectionElem = doc.CreateElement("protection");
                protectionElem.SetAttribute("active", rule.Protection.Active ? "yes" : "no");
                protectionElem.SetAttribute("max", rule.Protection.Max.ToString());
                protectionElem.SetAttribute("interval", rule.Protection.Interval.ToString());
                protectionElem.SetAttribute("per", IntervalUnitTypeExt.ToString(rule.Protection.Per));
                ruleElem.AppendChild(protectionElem);

                // Time
                var timeElem = doc.CreateElement("time");
                var type = TimeScheduler.TimeScheduleTypeExt.ToString(rule.Time.Type);
                timeElem.SetAttribute("type", type);
                // Dates keep only year-month-day and times only hours and minutes, so seconds and
                // the other date or time parts are dropped on save.
                timeElem.SetAttribute("date-from", rule.Time.DateRangeFrom.ToString("yyyy-MM-dd"));
                timeElem.SetAttribute("date-to", rule.Time.DateRangeTo.ToString("yyyy-MM-dd"));
                timeElem.SetAttribute("all-day", rule.Time.AllDayEnabled ? "yes" : "no");
                timeElem.SetAttribute("time-from", rule.Time.TimeRangeFrom.ToString("HH:mm"));
                timeElem.SetAttribute("time-to", rule.Time.TimeRangeTo.ToString("HH:mm"));
                // Each custom item becomes its own child of the time element. An empty list leaves
                // the element with attributes only.
                foreach (var customItem in rule.Time.CustomItems)
                {
                    var customElem = doc.CreateElement("custom");
                    customElem.SetAttribute("name", customItem.Name);
                    var customTypeStr = TimeScheduler.TimeScheduleCustomTypeExt.ToString(customItem.Type);
                    customElem.SetAttribute("type", customTypeStr);
                    // Both patterns use the same comma-list form from WeekDaysExt, for example
                    // "monday,friday".
                    customElem.SetAttribute("daily", TimeScheduler.WeekDaysExt.ToString(customItem.DailyPattern));
                    customElem.SetAttribute("weekly", TimeScheduler.WeekDaysExt.ToString(customItem.WeeklyPattern));
                    customElem.SetAttribute("all-day", customItem.TimeAllDayEnabled ? "yes" : "no");
                    customElem.SetAttribute("time-from", customItem.TimeRangeFrom.ToString("HH:mm"));
                    customElem.SetAttribute("time-to", customItem.TimeRangeTo.ToString("HH:mm"));
                    customElem.SetAttribute("date-range", customItem.DateRangeEnabled ? "yes" : "no");
                    customElem.SetAttribute("date-from", customItem.DateRangeFrom.ToString("yyyy-MM-dd"));
                    customElem.SetAttribute("date-to", customItem.DateRangeTo.ToString("yyyy-MM-dd"));
                    timeElem.AppendChild(customElem);
                }
                ruleElem.AppendChild(timeElem);

                rulesElem.AppendChild(ruleElem);
            }
            rootElem.AppendChild(rulesElem);

            // The root is attached only after all children are built, because an XmlDocument may
            // hold one document element.
            doc.AppendChild(rootElem);

            var dirpath = DEFS.GetApplicationDirectoryPath();
            if (!Directory.Exists(dirpath))
            {
                Directory.CreateDirectory(dirpath);
            }
            var filepath = Path.Combine(dirpath, "Settings.xml");
            // Save replaces any existing Settings.xml.
            doc.Save(filepath);
        }

        /// <summary>
        /// Returns the child elements for an autoreply's content element; the list holds a single
        /// subject element carrying the subject as its value attribute.
        /// </summary>
        private List<XmlElement> CreateContentNodes(XmlDocument doc, AutoReply.ContentDesc content)
        {
            List<XmlElement> result = new List<XmlElement>();

            {
                var node = doc.CreateElement("subject");
                node.SetAttribute("value", content.Subject);
                result.Add(node);
            }
            
            return result;
        }

        /// <summary>
        /// Deletes every file directly inside Templates but leaves subfolders. It returns quietly
        /// when either folder is missing, since there is then nothing to remove.
        /// </summary>
        private void RemoveTemplates()
        {
            var applicationDirPath = DEFS.GetApplicationDirectoryPath();
            if (!Directory.Exists(applicationDirPath))
                return;

            var templatesDirPath = Path.Combine(applicationDirPath, "Templates");
            if (!Directory.Exists(templatesDirPath))
                return;
            
            Array.ForEach(Directory.GetFiles(templatesDirPath), x => File.Delete(x));
        }

        /// <summary>
        /// Creates the application and Templates folders when needed, then writes the template
        /// content to {Id}.html. FileMode.Create truncates an existing file. Encoding.UTF8 makes
        /// StreamWriter start the file with a UTF-8 byte-order mark.
        /// </summary>
        private void WriteTemplate(AutoReply.TemplateDesc template)
        {
            var applicationDirPath = DEFS.GetApplicationDirectoryPath();
            if (!Directory.Exists(applicationDirPath))
            {
                Directory.CreateDirectory(applicationDirPath);
            }
            var templatesDirPath = Path.Combine(applicationDirPath, "Templates");
            if (!Directory.Exists(templatesDirPath))
            {
                Directory.CreateDirectory(templatesDirPath);
            }

            var filepath = Path.Combine(templatesDirPath, string.Format("{0}.html", template.Id));

            using (var streamWriter = new StreamWriter(File.Open(filepath, FileMode.Create), Encoding.UTF8))
            {
                streamWriter.Write(template.Content);
            }
        }

        /// <summary>
        /// Maps a requirement to its XML element by runtime type. Sender and subject requirements
        /// carry their value and match type. A recipient requirement adds where to search and
        /// whether all or any recipients must match. all-messages, has-attachment and
        /// has-not-attachment have no attributes. Any other type gives null.
        /// ValueMatchTypeExt.ToStringXml throws for a match type outside its three known values,
        /// which aborts the whole save.
        /// </summary>
        private XmlElement MakeXmlElement(XmlDocument doc, Req.IRequirement requirement)
        {
            XmlElement newElem = null;

            if (requirement is Req.SenderRequirement)
            {
                newElem = doc.CreateElement("sender");

                var senderRequirement = (Req.SenderRequirement)requirement;
                newElem.SetAttribute("email", senderRequirement.Address);
                newElem.SetAttribute("type", ValueMatchTypeExt.ToStringXml(senderRequirement.MatchType));
            }
            else if (requirement is Req.RecipientRequirement)
            {
                newElem = doc.CreateElement("recipient");

                var recipientRequirement = (Req.RecipientRequirement)requirement;
                newElem.SetAttribute("email", recipientRequirement.Address);
                newElem.SetAttribute("type", ValueMatchTypeExt.ToStringXml(recipientRequirement.ValueMatchType));
                newElem.SetAttribute("search", RecipientSearchInTypeExt.ToString(recipientRequirement.SearchInType));
                newElem.SetAttribute("match", AllOrAnyTypeExt.ToString(recipientRequirement.AllOrAnyMatchType));
            }
            else if (requirement is Req.SubjectRequirement)
            {
                newElem = doc.CreateElement("subject");

                var subjectRequirement = (Req.SubjectRequirement)requirement;
                newElem.SetAttribute("value", subjectRequirement.Subject);
                newElem.SetAttribute("type", ValueMatchTypeExt.ToStringXml(subjectRequirement.MatchType));
            }
            else if (requirement is Req.AllMessagesRequirement)
            {
                newElem = doc.CreateElement("all-messages");
            }
            else if (requirement is Req.HasAttachmentRequirement)
            {
                newElem = doc.CreateElement("has-attachment");
            }
            else if (requirement is Req.HasNotAttachmentRequirement)
            {
                newElem = doc.CreateElement("has-not-attachment");
            }

            return newElem;
        }
    }
}
