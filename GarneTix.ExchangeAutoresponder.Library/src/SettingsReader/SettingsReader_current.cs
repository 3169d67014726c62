using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Xml;
using NLog;
using System.IO;
using GarneTix.ExchangeAutoresponder.Library.AutoReply;
using GarneTix.ExchangeAutoresponder.Library.Req;
using GarneTix.ExchangeAutoresponder.Library.TimeScheduler;
using GarneTix.ExchangeAutoresponder.Library.Utils;

namespace GarneTix.ExchangeAutoresponder.Library.SettingsReader
{
    /// <summary>
    /// Reads the current settings XML layout; template files are looked up under the directory
    /// passed to the constructor.
    /// </summary>
    internal class SettingsReader_current : ISettingsReader
    {
        private Logger log = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// The path is the folder holding the "Templates" subfolder, not the XML file.
        /// </summary>
        public SettingsReader_current(string path)
        {
            this.DirectoryPath = path;
        }

        public string DirectoryPath { get; private set; }

        /// <summary>
        /// Takes the root element of the document as appNode, past any XML declaration or comment
        /// placed before it. Unknown top-level elements are ignored.
        /// </summary>
        public void Proceed(XmlDocument doc, Settings settings)
        {
            var appNode = doc.DocumentElement;
            foreach (XmlNode child in appNode.ChildNodes)
            {
                // Options are optional; elements not listed below are skipped and leave their
                // settings at their existing values.
                if (child.Name == "options")
                {
                    foreach (var elem in child.ChildNodes)
                    {
                        var node = (XmlNode)elem;
                        switch (node.Name)
                        {
                            case "skip-trigger-autoreply":
                                {
                                    var input = Attribute(node, "enable");
                                    // Only the exact lowercase "yes" enables; a missing attribute
                                    // reads as empty and disables.
                                    settings.SkipTriggerAutoreply = input == "yes";
                                    break;
                                }
                            case "exclusions":
                                {
                                    settings.Exclusions = node.InnerText;
                                    break;
                                }
                            case "exclusions-headers":
                                {
                                    settings.ExclusionsHeaders = node.InnerText;
                                    break;
                                }
                        }
                    }
                    continue;
                }
                if (child.Name == "rules")
                {
                    // Every element under rules is taken as a rule; comments and other nodes are
                    // passed over.
                    foreach (var elem in child.ChildNodes.OfType<XmlElement>())
                    {
                        var node = (XmlNode)elem;
                        var rule = new Rule();
                        // The name, active, description and id attributes are required: a missing
                        // one throws a NullReferenceException and stops loading all later rules.
                        rule.Name = node.Attributes["name"].InnerText;
                        // Case-sensitive here, while the protection and time flags accept any case
                        // of "yes".
                        rule.Active = node.Attributes["active"].InnerText == "yes";
                        rule.Description = node.Attributes["description"].InnerText;
                        rule.Id = node.Attributes["id"].InnerText;
                        foreach (var child2 in node.ChildNodes)
                        {
                            if (child2 is XmlNode)
                            {
                                var node2 = (XmlNode)child2;
                                // Child names are compared lowercased here, but every nested
                                // element below is matched case-sensitively.
                                switch (node2.Name.ToLower())
                                {
                                    case "conditions":
                                        {
                                            // A missing type attribute on conditions throws. Any
                                            // value other than "any" makes conditions require all
                                            // items.
                                            rule.Conditions.Items = ParseRequirement(node2);
                                            rule.Conditions.MatchType = node2.Attributes["type"].InnerText == "any" ? RequirementsMatchType.ANY : RequirementsMatchType.ALL;
                                            break;
                                        }
                                    case "exceptions":
                                        {
                                            rule.Exceptions.Items = ParseRequirement(node2);
                                            // Defaults are reversed from conditions: exceptions
                                            // apply on any match unless type is exactly "all".
                                            rule.Exceptions.MatchType = node2.Attributes["type"].InnerText == "all" ? RequirementsMatchType.ALL : RequirementsMatchType.ANY;
                                            break;
                                        }
                                    case "autoreply":
                                        {
                                            // A later element of the same name replaces the
                                            // earlier one; only the last autoreply, template,
                                            // protection or time element counts.
                                            rule.AutoreplyDesc = ParseAutoReply(node2);
                                            break;
                                        }
                                    case "template":
                                        {
                                            rule.Template = ParseTemplate(node2);
                                            break;
                                        }
                                    case "protection":
                                        {
                                            // All four attributes are required; int.Parse throws
                                            // on empty or non-numeric max or interval, and on
                                            // values beyond int range.
                                            var active = node2.Attributes["active"].InnerText;
                                            var max = node2.Attributes["max"].InnerText;
                                            var interval = node2.Attributes["interval"].InnerText;
                                            var per = node2.Attributes["per"].InnerText;
                                            var pActive = active.Equals("yes", StringComparison.InvariantCultureIgnoreCase);
                                            // Example: max="5" interval="1" per="hour" reads as at
                                            // most 5 within 1 hour, if per parses to HOUR.
                                            var pMax = int.Parse(max);
                                            var pInterval = int.Parse(interval);
                                            var pPer = IntervalUnitTypeExt.FromString(per);
                                            rule.Protection.Active = pActive;
                                            rule.Protection.Max = pMax;
                                            rule.Protection.Interval = pInterval;
                                            rule.Protection.Per = pPer;
                                            break;
                                        }
                                    case "time":
                                        {
                                            // All six attributes must exist even when the type
                                            // does not use them, since any missing one throws.
                                            var sType = node2.Attributes["type"].InnerText;
                                            var sDateFrom = node2.Attributes["date-from"].InnerText;
                                            var sDateTo = node2.Attributes["date-to"].InnerText;
                                            var sAllDay = node2.Attributes["all-day"].InnerText;
                                            var sTimeFrom = node2.Attributes["time-from"].InnerText;
                                            var sTimeTo = node2.Attributes["time-to"].InnerText;
                                            var type = TimeScheduleTypeExt.FromString(sType);
                                            // Dates are read as yyyy-MM-dd, e.g. "2020-03-01"; an
                                            // unparsable value becomes the current time, not an
                                            // error.
                                            var dateFrom = DateTimeUtils.Parse(sDateFrom, "yyyy-MM-dd");
                                            var dateTo = DateTimeUtils.Parse(sDateTo, "yyyy-MM-dd");
                                            var allDay = sAllDay.Equals("yes", StringComparison.InvariantCultureIgnoreCase);
                                            // Times are read as HH:mm with today's date; only the
                                            // time part is meaningful.
                                            var timeFrom = DateTimeUtils.Parse(sTimeFrom, "HH:mm");
                                            var timeTo = DateTimeUtils.Parse(sTimeTo, "HH:mm");
                                            // Only custom elements are read; every listed
                                            // attribute must be present on each.
                                            foreach (XmlNode child2_1 in node2.ChildNodes)
                                            {
                                                if (child2_1.Name != "custom") continue;
                                                var sName = child2_1.Attributes["name"].InnerText;
                                                var sTypeCustom = child2_1.Attributes["type"].InnerText;
                                                var sDaily = child2_1.Attributes["daily"].InnerText;
                                                var sWeekly = child2_1.Attributes["weekly"].InnerText;
                                                var sTimeAllDay = child2_1.Attributes["all-day"].InnerText;
                                                var sTimeRangeFrom = child2_1.Attributes["time-from"].InnerText;
                                                var sTimeRangeTo = child2_1.Attributes["time-to"].InnerText;
                                                var sDateRange = child2_1.Attributes["date-range"].InnerText;
                                                var sDateFrom_ = child2_1.Attributes["date-from"].InnerText;
                                                var sDateTo_ = child2_1.Attributes["date-to"].InnerText;
                                                var pTypeCustom = TimeScheduleCustomTypeExt.FromString(sTypeCustom);
                                                var pDaily = WeekDaysExt.FromString(sDaily);
                                                var pWeekly = WeekDaysExt.FromString(sWeekly);
                                                var pTimeAllDay = sTimeAllDay.Equals("yes", StringComparison.InvariantCultureIgnoreCase);
                                                var pTimeRangeFrom = DateTimeUtils.Parse(sTimeRangeFrom, "HH:mm");
                                                var pTimeRangeTo = DateTimeUtils.Parse(sTimeRangeTo, "HH:mm");
                                                var pDateRange = sDateRange.Equals("yes", StringComparison.InvariantCultureIgnoreCase);
                                                var pDateFrom = DateTimeUtils.Parse(sDateFrom_, "yyyy-MM-dd");
                                                var pDateTo = DateTimeUtils.Parse(sDateTo_, "yyyy-MM-dd");
                                                var item = new TimeScheduler.TimeScheduleCustomItem();
                                                item.Name = sName;
                                                item.Type = pTypeCustom;
                                                item.DailyPattern = pDaily;
                                                item.WeeklyPattern = pWeekly;
                                                item.TimeAllDayEnabled = pTimeAllDay;
                                                item.TimeRangeFrom = pTimeRangeFrom;
                                                item.TimeRangeTo = pTimeRangeTo;
                                                item.DateRangeEnabled = pDateRange;
                                                item.DateRangeFrom = pDateFrom;
                                                item.DateRangeTo = pDateTo;
                                                // Items are appended, so a second time element adds
                                                // to the items of the first instead of replacing
                                                // them.
                                                rule.Time.CustomItems.Add(item);
                                            }
                                            // The schedule fields are set after the custom items,
                                            // but all were parsed first, so a throw leaves them
                                            // untouched.
                                            rule.Time.Type = type;
                                            rule.Time.DateRangeFrom = dateFrom;
                                            rule.Time.DateRangeTo = dateTo;
                                            rule.Time.AllDayEnabled = allDay;
                                            rule.Time.TimeRangeFrom = timeFrom;
                                            rule.Time.TimeRangeTo = timeTo;
                                            break;
                                        }
                                }
                            }
                        }
                        // The rule is added only once fully parsed; a throw above leaves earlier
                        // rules added and drops this and later ones.
                        settings.Rules.Items.Add(rule);
                    }
                    continue;
                }
            }
        }

        /// <summary>
        /// Builds the reply description; unknown child elements are skipped and keep the
        /// AutoReplyDesc defaults.
        /// </summary>
        private AutoReplyDesc ParseAutoReply(XmlNode input)
        {
            var desc = new AutoReplyDesc();
            foreach (var child in input.ChildNodes)
            {
                var node = (XmlNode)child;
                switch (node.Name)
                {
                    case "sender":
                        // Missing attributes come back as empty strings, so these lookups never
                        // throw.
                        desc.Sender.Address = this.Attribute(node, "address");
                        desc.Sender.Type = SenderTypeExt.FromString(this.Attribute(node, "type"));
                        break;
                    case "recipients":
                        // Parsed inline with the same case-sensitive rule as
                        // RecipientsTypeExt.FromString.
                        desc.Recipients.Type = this.Attribute(node, "type") == "reply-to-address" ? RecipientsType.REPLY_TO_ADDRESS : RecipientsType.ORIGINAL_SENDER;
                        break;
                    case "replyto":
                        desc.ReplyTo.Enabled = this.Attribute(node, "enabled") == "yes";
                        var attType = this.Attribute(node, "type");
                        var attAddress = this.Attribute(node, "address");
                        // Only the exact lowercase "custom" selects CUSTOM; anything else,
                        // including empty, means the sender address.
                        var type = attType=="custom" ? ReplyToHeaderType.CUSTOM : ReplyToHeaderType.SENDER_ADDRESS;
                        var address = attAddress;
                        desc.ReplyTo.Type = type;
                        desc.ReplyTo.Address = address;
                        break;
                    case "delivery":
                        {
                            desc.Delivery.Address = this.Attribute(node, "address");
                            // With no delivery element the DO_NOT_SEND default stays; an element
                            // with a missing type becomes SEND_FROM_EACH.
                            desc.Delivery.Type = DeliveryTypeExt.FromString(this.Attribute(node, "type"));
                            break;
                        }
                    case "content":
                        {
                            desc.Content = ParseContent(node);
                            break;
                        }
                }
            }
            return desc;
        }
        /// <summary>
        /// Only subject is read; with no subject element the default "RE: ${original subject}"
        /// stays, while a subject with no value attribute sets it to empty.
        /// </summary>
        private ContentDesc ParseContent(XmlNode input)
        {
            var desc = new ContentDesc();
            foreach (var child in input.ChildNodes)
            {
                var node = (XmlNode)child;
                switch (node.Name)
                {
                   case "subject":                            
                            desc.Subject = this.Attribute(node, "value");
                            break;
                }
            }
            return desc;
        }

        /// <summary>
        /// Returns empty for a null node or a missing attribute, letting callers treat absent and
        /// empty alike.
        /// </summary>
        private string Attribute(XmlNode node, string input)
        {
            if (node == null) return string.Empty;
            var node2 = node.Attributes[input];
            if (node2 == null) return string.Empty;
            return node2.InnerText;
        }

        /// <summary>
        /// Content stays empty when the Templates folder or the file is absent; no error is raised.
        /// </summary>
        private TemplateDesc ParseTemplate(XmlNode node)
        {
            var desc = new TemplateDesc();
            if (node == null) return desc;
            // A missing id attribute yields empty, replacing the generated id and looking for
            // ".html".
            var id = this.Attribute(node, "id");
            desc.Id = id;
            var dir = Path.Combine(this.DirectoryPath, "Templates");
            if (!Directory.Exists(dir)) return desc;
            // Example: id "abc" reads Templates\abc.html under DirectoryPath. The id is used
            // unchanged as part of the path.
            var templatePath = Path.Combine(dir, string.Format("{0}.html", id));
            if (!File.Exists(templatePath)) return desc;
            desc.Content = File.ReadAllText(templatePath, Encoding.UTF8);
            return desc;
        }

        /// <summary>
        /// Unknown elements are skipped; an empty element gives an empty list. The attributes of
        /// known elements are required and throw if missing.
        /// </summary>
        private List<IRequirement> ParseRequirement(XmlNode child)
        {
            var items = new List<IRequirement>();
            foreach (var child2 in child.ChildNodes)
            {
                var node2 = (XmlNode)child2;
                if (node2.Name == "sender")
                {
                    var address = node2.Attributes["email"].InnerText;
                    var _vMatchType = node2.Attributes["type"].InnerText;
                    var vMatchType = ValueMatchTypeExt.FromStringXml(_vMatchType);
                    var item = new SenderRequirement(address, vMatchType);
                    items.Add(item);
                }
                else if (node2.Name == "recipient")
                {
                    var address = node2.Attributes["email"].InnerText;
                    var _vMatchType = node2.Attributes["type"].InnerText;
                    var searchType = node2.Attributes["search"].InnerText;
                    var allOrAllMatchType = node2.Attributes["match"].InnerText;
                    var vMatchType = ValueMatchTypeExt.FromStringXml(_vMatchType);
                    var sIn = RecipientSearchInTypeExt.FromString(searchType);
                    var allOrAny = AllOrAnyTypeExt.FromString(allOrAllMatchType);
                    var item = new RecipientRequirement();
                    item.Address = address;
                    item.ValueMatchType = vMatchType;
                    item.SearchInType = sIn;
                    item.AllOrAnyMatchType = allOrAny;
                    items.Add(item);
                }
                else if (node2.Name == "subject")
                {
                    var value = node2.Attributes["value"].InnerText;
                    var _vMatchType = node2.Attributes["type"].InnerText;
                    var vMatchType = ValueMatchTypeExt.FromStringXml(_vMatchType);
                    var item = new SubjectRequirement(value, vMatchType);
                    items.Add(item);
                }
                else if (node2.Name == "all-messages")
                {
                    var item = new AllMessagesRequirement();
                    items.Add(item);
                }
                else if (node2.Name == "has-attachment")
                {
                    var item = new HasAttachmentRequirement();
                    items.Add(item);
                }
                else if (node2.Name == "has-not-attachment")
                {
                    var item = new HasNotAttachmentRequirement();
                    items.Add(item);
                }
            }
            return items;
        }
    }
}
