/*
 * Reads a settings document's rule list into a Settings object, appending one Rule for each
 * element found under each top-level "rules" element; every other top-level element is skipped.
 * For each rule, Proceed dispatches on the names of its child nodes. These fill the conditions,
 * exceptions, autoreply sender, subject and body, flood protection and one custom time-schedule
 * item. ParseRequirement is shared by the conditions and exceptions branches. Attributes are read
 * without presence checks, so a missing required attribute stops parsing with an exception. Rules
 * appended before that point stay in settings.Rules.Items.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using GarneTix.ExchangeAutoresponder.Library.AutoReply;
using GarneTix.ExchangeAutoresponder.Library.Req;
using GarneTix.ExchangeAutoresponder.Library.TimeScheduler;
using GarneTix.ExchangeAutoresponder.Library.Utils;
namespace GarneTix.ExchangeAutoresponder.Library.SettingsReader
{
    /// <summary>
    /// Holds no fields, so one instance can be reused for several documents.
    /// </summary>
    public class SettingsReader_1_0 : ISettingsReader
    {
        /// <summary>
        /// Fills the passed settings in place and only ever appends rules, so two calls with the
        /// same settings add the rules twice. doc must have a root element, because DocumentElement
        /// is dereferenced directly.
        /// </summary>
        public void Proceed(XmlDocument doc, Settings settings)
        {

            XmlNode rootNode = doc.DocumentElement;

            foreach (XmlNode child in rootNode.ChildNodes)
            {
                // Only "rules" elements contribute; if there are several, their rules are appended
                // in document order.
                if (child.Name != "rules"){
                    continue;
                }
                
                    // OfType<XmlElement> drops comments, whitespace and text, so every remaining
                    // element becomes a rule whatever its tag name.
                    foreach (XmlNode rule in child.ChildNodes.OfType<XmlElement>())
                    {
                        Rule cRule = new Rule();
                        // Both name and active are required; active is true only for the exact,
                        // case-sensitive text "yes", so "Yes" or "true" leaves the rule inactive.
                        cRule.Name = rule.Attributes["name"].InnerText;
                        cRule.Active = rule.Attributes["active"].InnerText == "yes";
                        // Child names are matched exactly and unknown ones are ignored. A repeated
                        // section overwrites the earlier values, except "time", which appends one
                        // more custom item each time it appears.
                        foreach (XmlNode partNode in rule.ChildNodes)
                        {
                            if (partNode.Name == "conditions")
                            {
                                cRule.Conditions.Items = this.ParseRequirement(partNode);
                                // Conditions default to ALL: only type="any" gives ANY, and any
                                // other value, including an empty string, gives ALL. Exceptions
                                // below use the opposite default.
                                cRule.Conditions.MatchType = partNode.Attributes["type"].InnerText == "any" ? RequirementsMatchType.ANY : RequirementsMatchType.ALL;
                            }
                            else if (partNode.Name == "exceptions")
                            {
                                cRule.Exceptions.Items = this.ParseRequirement(partNode);
                                cRule.Exceptions.MatchType = partNode.Attributes["type"].InnerText == "all" ? RequirementsMatchType.ALL : RequirementsMatchType.ANY;
                            }
                            else if (partNode.Name == "autoreply")
                            {
                                // In this layout the sender is always CUSTOM, with the from
                                // attribute as its address. InnerText joins all descendant text,
                                // so text inside child elements also ends up in the template body.
                                cRule.AutoreplyDesc.Sender.Type = SenderType.CUSTOM;
                                cRule.AutoreplyDesc.Sender.Address = partNode.Attributes["from"].InnerText;
                                cRule.AutoreplyDesc.Content.Subject = partNode.Attributes["subject"].InnerText;
                                cRule.Template.Content = partNode.InnerText;
                                cRule.Template.Id = cRule.Id;
                            }
                            else if (partNode.Name == "protection")
                            {
                                string isActive = partNode.Attributes["active"].InnerText;
                                string max = partNode.Attributes["max"].InnerText;
                                string interval = partNode.Attributes["interval"].InnerText;
                                string per = partNode.Attributes["per"].InnerText;
                                // Protection's flag compares "yes" ignoring case, unlike the
                                // rule-level flag.
                                bool active = isActive.Equals("yes", StringComparison.InvariantCultureIgnoreCase);
                                // max and interval must be integer text within Int32 range: "5"
                                // gives 5, but "5.0" or "" makes int.Parse throw.
                                int imax = int.Parse(max);
                                int iinterval = int.Parse(interval);
                                IntervalUnitType iper = IntervalUnitTypeExt.FromString(per);
                                cRule.Protection.Active = active;
                                cRule.Protection.Max = imax;
                                cRule.Protection.Interval = iinterval;
                                cRule.Protection.Per = iper;
                            }
                            else if (partNode.Name == "time")
                            {

                                // All eight attributes are required even when a flag is "no",
                                // because every value is read and parsed regardless.
                                string enable = partNode.Attributes["day-enabled"].InnerText;
                                string dateFrom = partNode.Attributes["day-from"].InnerText;
                                string dateTo = partNode.Attributes["day-to"].InnerText;
                                string timeEnable = partNode.Attributes["time-enabled"].InnerText;
                                string timeFrom = partNode.Attributes["time-from"].InnerText;
                                string timeTo = partNode.Attributes["time-to"].InnerText;
                                string pattern = partNode.Attributes["pattern"].InnerText;
                                string enablePattern = partNode.Attributes["enable-pattern"].InnerText;

                                bool isEnableDateRange = enable.Equals("yes", StringComparison.InvariantCultureIgnoreCase);
                                DateTime dtFrom = DateTimeUtils.Parse(dateFrom, "yyyy-MM-dd");
                                DateTime dtTo = DateTimeUtils.Parse(dateTo, "yyyy-MM-dd");

                                bool isEnableTimeRange = timeEnable.Equals("yes", StringComparison.InvariantCultureIgnoreCase);
                                DateTime tmFrom = DateTimeUtils.Parse(timeFrom, "HH:mm");
                                DateTime tmTo = DateTimeUtils.Parse(timeTo, "HH:mm");

                                bool isEnablePattern = enablePattern.Equals("yes", StringComparison.InvariantCultureIgnoreCase);

                                // Weekdays are found by case-sensitive substring search, so any
                                // separator works. For example, "monday,friday" yields
                                // Monday|Friday, while "Monday" matches nothing and leaves None.
                                WeekDays weekDays = WeekDays.None;
                                if (pattern.IndexOf("monday") != -1)
                                {
                                    weekDays |= WeekDays.Monday;
                                }
                                if (pattern.IndexOf("tuesday") != -1)
                                {
                                    weekDays |= WeekDays.Tuesday;
                                }
                                if (pattern.IndexOf("wednesday") != -1)
                                {
                                    weekDays |= WeekDays.Wednesday;
                                }
                                if (pattern.IndexOf("thursday") != -1)
                                {
                                    weekDays |= WeekDays.Thursday;
                                }
                                if (pattern.IndexOf("friday") != -1)
                                {
                                    weekDays |= WeekDays.Friday;
                                }
                                if (pattern.IndexOf("saturday") != -1)
                                {
                                    weekDays |= WeekDays.Saturday;
                                }
                                if (pattern.IndexOf("sunday") != -1)
                                {
                                    weekDays |= WeekDays.Sunday;
                                }

                                cRule.Time.DateRangeFrom = dtFrom;
                                cRule.Time.DateRangeTo = dtTo;
                                cRule.Time.AllDayEnabled = isEnableTimeRange;
                                cRule.Time.TimeRangeFrom = tmFrom;
                                cRule.Time.TimeRangeTo = tmTo;

                                // The schedule is forced to Custom, and one item named "Custom
                                // Date Time" is added per time node. enable-pattern chooses
                                // Weekly, which uses weekDays, or Continuous; in the Continuous
                                // case weekDays is still stored. DateRangeEnabled is kept only on
                                // the item.
                                cRule.Time.Type = TimeScheduleType.Custom;
                                TimeScheduleCustomItem tc = new TimeScheduleCustomItem();
                                tc.Name = "Custom Date Time";
                                tc.DateRangeEnabled = isEnableDateRange;
                                tc.DateRangeFrom = dtFrom;
                                tc.DateRangeTo = dtTo;
                                tc.TimeAllDayEnabled = isEnableTimeRange;
                                tc.TimeRangeFrom = tmFrom;
                                tc.TimeRangeTo = tmTo;
                                tc.Type = isEnablePattern ? TimeScheduleCustomType.Weekly : TimeScheduleCustomType.Continuous;
                                tc.WeeklyPattern = weekDays;

                                cRule.Time.CustomItems.Add(tc);
                            }
                        }
                        // The rule is appended even when none of the known sections appeared.
                        settings.Rules.Items.Add(cRule);
                    }
                
            }
        }

        /// <summary>
        /// Builds the requirements of a conditions or exceptions node in document order. Children
        /// with other names are skipped, so a node without sender, recipient or subject children
        /// yields an empty list. The match type is WILDCARDS only for "wildcards" in any letter
        /// case; every other value gives EXACT.
        /// </summary>
        private List<IRequirement> ParseRequirement(XmlNode child) {
            List<IRequirement> list = new List<IRequirement>();
            foreach (XmlNode grandChild in child.ChildNodes) {
                if (grandChild.Name == "sender") {
                    string addr = grandChild.Attributes["email"].InnerText;
                    string typeString = grandChild.Attributes["type"].InnerText;
                    ValueMatchType vt = typeString.Equals("wildcards", StringComparison.InvariantCultureIgnoreCase) ? ValueMatchType.WILDCARDS : ValueMatchType.EXACT;
                    list.Add(new SenderRequirement(addr, vt));
                }
                else if (grandChild.Name == "recipient") {
                    string addr = grandChild.Attributes["email"].InnerText;
                    string typeString = grandChild.Attributes["type"].InnerText;
                    // Recipient entries need four attributes, while sender and subject entries
                    // need two.
                    string searchString = grandChild.Attributes["search"].InnerText;
                    string matchString = grandChild.Attributes["match"].InnerText;
                    ValueMatchType vt = typeString.Equals("wildcards", StringComparison.InvariantCultureIgnoreCase) ? ValueMatchType.WILDCARDS : ValueMatchType.EXACT;
                    RecipientSearchInType si = RecipientSearchInTypeExt.FromString(searchString);
                    RecipientRequirement rr = new RecipientRequirement();
                    rr.Address = addr;
                    rr.ValueMatchType = vt;
                    rr.SearchInType = si;
                    rr.AllOrAnyMatchType = AllOrAnyTypeExt.FromString(matchString);
                    list.Add(rr);
                }
                else if (grandChild.Name == "subject") {
                    string val = grandChild.Attributes["value"].InnerText;
                    string typeString = grandChild.Attributes["type"].InnerText;
                    ValueMatchType vt = typeString.Equals("wildcards", StringComparison.InvariantCultureIgnoreCase) ? ValueMatchType.WILDCARDS : ValueMatchType.EXACT;
                    list.Add(new SubjectRequirement(val, vt));
                }
            }
            return list;
        }
    }
}
