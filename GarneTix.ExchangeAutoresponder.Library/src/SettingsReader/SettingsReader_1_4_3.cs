/*
 * Reads a settings document into a Settings object: top-level "options" elements set the
 * skip-trigger-autoreply flag, and each child element of a top-level "rules" element becomes one
 * Rule. For each rule, Proceed dispatches on child node names. ParseRequirement builds the
 * conditions and exceptions. The other sections fill the autoreply subject, body, sender,
 * recipients and Reply-To header, the flood protection, and a time schedule that can hold several
 * named custom items. Most attributes are read without presence checks and throw when missing. The
 * autoreply sender is read through Attribute, which turns a missing attribute into an empty
 * string.
 */
using GarneTix.ExchangeAutoresponder.Library.AutoReply;
using GarneTix.ExchangeAutoresponder.Library.Req;
using GarneTix.ExchangeAutoresponder.Library.TimeScheduler;
using GarneTix.ExchangeAutoresponder.Library.Utils;
using NLog;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;

namespace GarneTix.ExchangeAutoresponder.Library.SettingsReader
{
    /// <summary>
    /// Its only field is the logger, so one instance can parse several documents.
    /// </summary>
    public class SettingsReader_1_4_3 : ISettingsReader
    {
        Logger log = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// doc must have a root element. settings is changed in place, and calling again with the
        /// same settings appends the rules a second time.
        /// </summary>
        public void Proceed(XmlDocument doc, Settings settings)
        {

            // The root element is walked, past any XML declaration or comment placed before it.
            XmlNode rootNode = doc.DocumentElement;

            foreach (XmlNode child in rootNode.ChildNodes)
            {
                // options and rules may come in any order and more than once; a later
                // skip-trigger-autoreply element overwrites an earlier one.
                if (child.Name == "options")
                {
                    foreach (XmlNode grandChild in child.ChildNodes)
                    {
                        if (grandChild.Name == "skip-trigger-autoreply")
                        {
                            string isActive = grandChild.Attributes["enable"].InnerText;
                            // Only the exact text "yes" enables the option, so "Yes" disables it,
                            // whereas protection and time flags ignore case.
                            bool active = isActive == "yes";
                            settings.SkipTriggerAutoreply = active;
                        }
                    }
                }
                else if (child.Name == "rules")
                {
                    // OfType<XmlElement> skips comments and whitespace, so every element under
                    // rules becomes a rule regardless of its tag name.
                    foreach (XmlNode rule in child.ChildNodes.OfType<XmlElement>())
                    {
                        Rule cRule = new Rule();
                        cRule.Name = rule.Attributes["name"].InnerText;
                        // active is true only for the exact, case-sensitive "yes".
                        cRule.Active = rule.Attributes["active"].InnerText == "yes";
                        foreach (XmlNode partNode in rule.ChildNodes)
                        {
                            // Unknown child names are ignored. A repeated section overwrites
                            // earlier values, except that custom items from each time node
                            // accumulate.
                            if (partNode.Name == "conditions")
                            {
                                cRule.Conditions.Items = this.ParseRequirement(partNode);
                                // Conditions default to ALL unless type is exactly "any";
                                // exceptions default to ANY unless type is exactly "all".
                                cRule.Conditions.MatchType = partNode.Attributes["type"].InnerText == "any" ? RequirementsMatchType.ANY : RequirementsMatchType.ALL;
                            }
                            else if (partNode.Name == "exceptions")
                            {
                                cRule.Exceptions.Items = this.ParseRequirement(partNode);
                                cRule.Exceptions.MatchType = partNode.Attributes["type"].InnerText == "all" ? RequirementsMatchType.ALL : RequirementsMatchType.ANY;
                            }
                            else if (partNode.Name == "autoreply")
                            {
                                cRule.AutoreplyDesc.Content.Subject = partNode.Attributes["subject"].InnerText;
                                // InnerText joins all descendant text, so any text placed inside
                                // the sender or headers children would also become part of the
                                // body.
                                cRule.Template.Content = partNode.InnerText;
                                cRule.Template.Id = cRule.Id;

                                // use-reply-to is optional; when it is absent, Recipients.Type
                                // keeps the value Rule gave it. A sender child processed
                                // afterwards replaces this choice, because it sets Recipients.Type
                                // from original-type.
                                XmlAttribute rt = partNode.Attributes["use-reply-to"];
                                if (rt != null)
                                {
                                    string val = rt.InnerText;
                                    bool yes = val.Equals("yes", StringComparison.InvariantCultureIgnoreCase);
                                    cRule.AutoreplyDesc.Recipients.Type = yes ? RecipientsType.REPLY_TO_ADDRESS : RecipientsType.ORIGINAL_SENDER;
                                }

                                foreach (XmlNode innerRule in partNode.ChildNodes)
                                {
                                    // The sender tag is matched ignoring case, unlike every other
                                    // name here. Its attributes go through Attribute, so a missing
                                    // one reaches the address and the FromString helpers as an
                                    // empty string.
                                    if (string.Equals(innerRule.Name, "sender", StringComparison.OrdinalIgnoreCase))
                                    {
                                        string sType = this.Attribute(innerRule, "type");
                                        string sCustom = this.Attribute(innerRule, "custom");
                                        string sOrigType = this.Attribute(innerRule, "original-type");

                                        cRule.AutoreplyDesc.Sender.Address = sCustom;
                                        cRule.AutoreplyDesc.Sender.Type = SenderTypeExt.FromString(sType);
                                        cRule.AutoreplyDesc.Recipients.Type = RecipientsTypeExt.FromString(sOrigType);
                                    }
                                    else if (innerRule.Name == "headers")
                                    {
                                        // Only the first header named exactly "Reply-To"
                                        // (case-sensitive) is used, and it turns on a custom
                                        // Reply-To. Headers before it must still carry name and
                                        // value; headers after it are not read.
                                        foreach (XmlNode header in innerRule.ChildNodes)
                                        {
                                            string name = header.Attributes["name"].InnerText;
                                            string value = header.Attributes["value"].InnerText;
                                            if (name.Equals("Reply-To"))
                                            {
                                                cRule.AutoreplyDesc.ReplyTo.Enabled = true;
                                                cRule.AutoreplyDesc.ReplyTo.Type = ReplyToHeaderType.CUSTOM;
                                                cRule.AutoreplyDesc.ReplyTo.Address = value;
                                                break;
                                            }
                                        }
                                    }
                                }

                            }
                            else if (partNode.Name == "protection")
                            {
                                string isActive = partNode.Attributes["active"].InnerText;
                                string max = partNode.Attributes["max"].InnerText;
                                string interval = partNode.Attributes["interval"].InnerText;
                                string per = partNode.Attributes["per"].InnerText;
                                bool active = isActive.Equals("yes", StringComparison.InvariantCultureIgnoreCase);
                                // max and interval must be integer text within Int32 range: "10"
                                // gives 10, while "10m" or "" makes int.Parse throw.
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

                                // All six attributes are required and parsed whatever the type is,
                                // even when the dates or times go unused.
                                string type = partNode.Attributes["type"].InnerText;
                                string dateFrom = partNode.Attributes["date-from"].InnerText;
                                string dateTo = partNode.Attributes["date-to"].InnerText;
                                string allDay = partNode.Attributes["all-day"].InnerText;
                                string timeFrom = partNode.Attributes["time-from"].InnerText;
                                string timeTo = partNode.Attributes["time-to"].InnerText;

                                TimeScheduleType ttype = TimeScheduleTypeExt.FromString(type);
                                DateTime dtFrom = DateTimeUtils.Parse(dateFrom, "yyyy-MM-dd");
                                DateTime dtTo = DateTimeUtils.Parse(dateTo, "yyyy-MM-dd");
                                bool isAllDay = allDay.Equals("yes", StringComparison.InvariantCultureIgnoreCase);
                                DateTime tmFrom = DateTimeUtils.Parse(timeFrom, "HH:mm");
                                DateTime tmTo = DateTimeUtils.Parse(timeTo, "HH:mm");

                                // Only "custom" children become items, and each one needs all ten
                                // attributes. A time node without such children adds nothing to
                                // CustomItems.
                                foreach (XmlNode customNode in partNode.ChildNodes)
                                {
                                    if (customNode.Name != "custom")
                                    {
                                        continue;
                                    }
                                    string uname = customNode.Attributes["name"].InnerText;
                                    string utype = customNode.Attributes["type"].InnerText;
                                    string udaily = customNode.Attributes["daily"].InnerText;
                                    string uweekly = customNode.Attributes["weekly"].InnerText;
                                    string uallDay = customNode.Attributes["all-day"].InnerText;
                                    string utimeFrom = customNode.Attributes["time-from"].InnerText;
                                    string utimeTo = customNode.Attributes["time-to"].InnerText;

                                    string udateRange = customNode.Attributes["date-range"].InnerText;
                                    string udateFrom = customNode.Attributes["date-from"].InnerText;
                                    string udateTo = customNode.Attributes["date-to"].InnerText;

                                    TimeScheduleCustomType uttype = TimeScheduleCustomTypeExt.FromString(utype);
                                    // Both daily and weekly patterns are parsed and stored on
                                    // every item, whichever type it has.
                                    WeekDays udailyPattern = WeekDaysExt.FromString(udaily);
                                    WeekDays uweeklyPattern = WeekDaysExt.FromString(uweekly);
                                    
                                    bool uisAllDay = uallDay.Equals("yes", StringComparison.InvariantCultureIgnoreCase);
                                    DateTime utmFrom = DateTimeUtils.Parse(utimeFrom, "HH:mm");
                                    DateTime utmTo = DateTimeUtils.Parse(utimeTo, "HH:mm");
                                    
                                    bool uisDateRange = udateRange.Equals("yes", StringComparison.InvariantCultureIgnoreCase);
                                    DateTime udDateFrom = DateTimeUtils.Parse(udateFrom, "yyyy-MM-dd");
                                    DateTime udDateTo = DateTimeUtils.Parse(udateTo, "yyyy-MM-dd");

                                    TimeScheduleCustomItem tc = new TimeScheduleCustomItem();
                                    tc.Name = uname;
                                    tc.Type = uttype;
                                    tc.DailyPattern = udailyPattern;
                                    tc.WeeklyPattern = uweeklyPattern;
                                    tc.TimeAllDayEnabled = uisAllDay;
                                    tc.TimeRangeFrom = utmFrom;
                                    tc.TimeRangeTo = utmTo;
                                    tc.DateRangeEnabled = uisDateRange;
                                    tc.DateRangeFrom = udDateFrom;
                                    tc.DateRangeTo = udDateTo;

                                    // Items are appended, never replaced, so two time nodes in one
                                    // rule leave the items of both in the list.
                                    cRule.Time.CustomItems.Add(tc);
                                }

                                // A repeated time node overwrites these rule-level values, while
                                // its custom items add to the earlier ones.
                                cRule.Time.Type = ttype;
                                cRule.Time.DateRangeFrom = dtFrom;
                                cRule.Time.DateRangeTo = dtTo;
                                cRule.Time.AllDayEnabled = isAllDay;
                                cRule.Time.TimeRangeFrom = tmFrom;
                                cRule.Time.TimeRangeTo = tmTo;

                            }
                        }
                        settings.Rules.Items.Add(cRule);
                    }
                }
            }
        }

        /// <summary>
        /// Builds the requirements of a conditions or exceptions node in document order.
        /// Unrecognised children are skipped, so a node without sender, recipient, subject or
        /// all-messages children yields an empty list. Match types come from
        /// ValueMatchTypeExt.FromStringXml.
        /// </summary>
        private List<IRequirement> ParseRequirement(XmlNode child) {
            List<IRequirement> list = new List<IRequirement>();
            foreach (XmlNode grandChild in child.ChildNodes) {
                if (grandChild.Name == "sender") {
                    string addr = grandChild.Attributes["email"].InnerText;
                    string typeString = grandChild.Attributes["type"].InnerText;
                    ValueMatchType vt = ValueMatchTypeExt.FromStringXml(typeString);
                    list.Add(new SenderRequirement(addr, vt));
                }
                else if (grandChild.Name == "recipient") {
                    // Recipient entries need four attributes: email, type, search and match.
                    string addr = grandChild.Attributes["email"].InnerText;
                    string typeString = grandChild.Attributes["type"].InnerText;
                    string searchString = grandChild.Attributes["search"].InnerText;
                    string matchString = grandChild.Attributes["match"].InnerText;
                    ValueMatchType vt = ValueMatchTypeExt.FromStringXml(typeString);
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
                    ValueMatchType vt = ValueMatchTypeExt.FromStringXml(typeString);
                    list.Add(new SubjectRequirement(val, vt));
                }
                else if (grandChild.Name == "all-messages") {
                    list.Add(new AllMessagesRequirement());
                }
            }
            return list;
        }

        /// <summary>
        /// Returns the attribute's text, or an empty string when node is null or the attribute is
        /// absent. Callers can therefore read optional attributes without their own null check.
        /// </summary>
        private string Attribute(XmlNode node, string input)
        {
            if (node == null)
            {
                return string.Empty;
            }

            XmlAttribute attr = node.Attributes[input];
            if (attr == null)
            {
                return string.Empty;
            }
            return attr.InnerText;
        }

    }
}
