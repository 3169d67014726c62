/*
 * Turns an XML settings document into a Settings object. Under the root, options sets the skip
 * flag and the exclusion text, and each element under rules becomes a Rule built from its
 * conditions, exceptions, autoreply, template, protection and time parts, then appended to
 * settings.Rules.Items. Each helper starts from a new description object and overwrites only what
 * the XML supplies. Attributes read through the Attribute helper may be absent and read as empty
 * text; attributes indexed directly are required, since a missing one yields null and InnerText
 * then throws. Template bodies come from HTML files under DirectoryPath.
 */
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
    /// Holds only the base folder, and every call to Proceed parses afresh, so one instance can
    /// serve many documents.
    /// </summary>
    internal class SettingsReader_current : ISettingsReader
    {
        private Logger log = LogManager.GetCurrentClassLogger();

        public SettingsReader_current(string path)
        {
            this.DirectoryPath = path;
        }

        /// <summary>
        /// Base folder whose Templates subfolder holds one &lt;id&gt;.html file per template; only
        /// ParseTemplate reads it.
        /// </summary>
        public string DirectoryPath { get; private set; }

        /// <summary>
        /// Takes the root element of the document as appNode, past any XML declaration or comment
        /// placed before it. Unknown top-level elements are ignored.
        /// </summary>
        public void Proceed(XmlDocument doc, Settings settings)
        {
            // The document must have a root element; for an empty document DocumentElement is
            // null.
            var appNode = doc.DocumentElement;
            // Rules are added to whatever settings.Rules.Items already holds, so parsing two
            // documents into one Settings keeps the rules of both.
            foreach (XmlNode child in appNode.ChildNodes)
            {
                // Names here are matched case-sensitively; with several options elements, later
                // values overwrite earlier ones.
                if (child.Name == "options")
                {
                    foreach (XmlNode node in child.ChildNodes)
                    {
                        switch (node.Name)
                        {
                            case "skip-trigger-autoreply":
                                {
                                    // The helper gives empty text for a missing enable attribute,
                                    // so only an exact lowercase yes turns the flag on.
                                    var input = Attribute(node, "enable");
                                    settings.SkipTriggerAutoreply = input == "yes";
                                    break;
                                }
                            case "exclusions":
                                {
                                    // InnerText joins the text of all descendants, stored as one
                                    // raw string without splitting.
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
                    foreach (var node in child.ChildNodes.OfType<XmlElement>())
                    {
                        // A fresh Rule per element, filled part by part and added only once every
                        // part has parsed.
                        var rule = new Rule();
                        // These four attributes are required; if one is missing, Proceed throws
                        // before this rule is added, while rules already added stay in settings.
                        rule.Name = node.Attributes["name"].InnerText;
                        // Only the exact lowercase yes makes a rule active; Yes or YES leave it
                        // inactive.
                        rule.Active = node.Attributes["active"].InnerText == "yes";
                        rule.Description = node.Attributes["description"].InnerText;
                        rule.Id = node.Attributes["id"].InnerText;
                        foreach (XmlNode partNode in node.ChildNodes)
                        {
                            // Part names are lowercased, so Conditions and CONDITIONS work here,
                            // unlike the case-sensitive top-level and options names; unknown parts
                            // are skipped.
                            switch (partNode.Name.ToLower())
                            {
                                case "conditions":
                                    {
                                        // The parsed list replaces the rule's existing list rather
                                        // than adding to it.
                                        rule.Conditions.Items = ParseRequirement(partNode);
                                        // Conditions default to ALL: only an exact any switches to
                                        // ANY, so type="ANY" still gives ALL. The type attribute
                                        // is required.
                                        rule.Conditions.MatchType = partNode.Attributes["type"].InnerText == "any" ? RequirementsMatchType.ANY : RequirementsMatchType.ALL;
                                        break;
                                    }
                                case "exceptions":
                                    {
                                        rule.Exceptions.Items = ParseRequirement(partNode);
                                        // Exceptions default the other way, to ANY: only an exact
                                        // all switches to ALL.
                                        rule.Exceptions.MatchType = partNode.Attributes["type"].InnerText == "all" ? RequirementsMatchType.ALL : RequirementsMatchType.ANY;
                                        break;
                                    }
                                case "autoreply":
                                    {
                                        // A whole new description replaces the rule's; subparts
                                        // absent from the XML keep the AutoReplyDesc defaults.
                                        rule.AutoreplyDesc = ParseAutoReply(partNode);
                                        break;
                                    }
                                case "template":
                                    {
                                        rule.Template = ParseTemplate(partNode);
                                        break;
                                    }
                                case "protection":
                                    {
                                        // All four protection attributes are required, even when
                                        // active is no.
                                        var active = partNode.Attributes["active"].InnerText;
                                        var max = partNode.Attributes["max"].InnerText;
                                        var interval = partNode.Attributes["interval"].InnerText;
                                        var per = partNode.Attributes["per"].InnerText;
                                        // Here yes is matched ignoring case, unlike the rule's
                                        // active attribute.
                                        var pActive = active.Equals("yes", StringComparison.InvariantCultureIgnoreCase);
                                        // int.Parse uses the current culture and throws on
                                        // non-numeric text or on values beyond the int range, so
                                        // max="10" gives 10 but max="ten" ends Proceed.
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
                                        // Six schedule attributes are required whatever the type.
                                        var sType = partNode.Attributes["type"].InnerText;
                                        var sDateFrom = partNode.Attributes["date-from"].InnerText;
                                        var sDateTo = partNode.Attributes["date-to"].InnerText;
                                        var sAllDay = partNode.Attributes["all-day"].InnerText;
                                        var sTimeFrom = partNode.Attributes["time-from"].InnerText;
                                        var sTimeTo = partNode.Attributes["time-to"].InnerText;
                                        var type = TimeScheduleTypeExt.FromString(sType);
                                        // Unparseable dates do not fail: DateTimeUtils falls back
                                        // to current-culture parsing and then to the current time.
                                        var dateFrom = DateTimeUtils.Parse(sDateFrom, "yyyy-MM-dd");
                                        var dateTo = DateTimeUtils.Parse(sDateTo, "yyyy-MM-dd");
                                        var allDay = sAllDay.Equals("yes", StringComparison.InvariantCultureIgnoreCase);
                                        // Times parsed with HH:mm carry today's date, so 08:30
                                        // becomes today at 08:30.
                                        var timeFrom = DateTimeUtils.Parse(sTimeFrom, "HH:mm");
                                        var timeTo = DateTimeUtils.Parse(sTimeTo, "HH:mm");
                                        // Only custom children are read; each needs all ten of its
                                        // attributes, and text or comment nodes are skipped by the
                                        // name check.
                                        foreach (XmlNode customNode in partNode.ChildNodes)
                                        {
                                            if (customNode.Name != "custom") continue;
                                            var sName = customNode.Attributes["name"].InnerText;
                                            var sTypeCustom = customNode.Attributes["type"].InnerText;
                                            var sDaily = customNode.Attributes["daily"].InnerText;
                                            var sWeekly = customNode.Attributes["weekly"].InnerText;
                                            var sTimeAllDay = customNode.Attributes["all-day"].InnerText;
                                            var sTimeRangeFrom = customNode.Attributes["time-from"].InnerText;
                                            var sTimeRangeTo = customNode.Attributes["time-to"].InnerText;
                                            var sDateRange = customNode.Attributes["date-range"].InnerText;
                                            var sCustomDateFrom = customNode.Attributes["date-from"].InnerText;
                                            var sCustomDateTo = customNode.Attributes["date-to"].InnerText;
                                            var pTypeCustom = TimeScheduleCustomTypeExt.FromString(sTypeCustom);
                                            // Daily and weekly patterns both go through
                                            // WeekDaysExt.FromString.
                                            var pDaily = WeekDaysExt.FromString(sDaily);
                                            var pWeekly = WeekDaysExt.FromString(sWeekly);
                                            // all-day and date-range accept yes in any case.
                                            var pTimeAllDay = sTimeAllDay.Equals("yes", StringComparison.InvariantCultureIgnoreCase);
                                            var pTimeRangeFrom = DateTimeUtils.Parse(sTimeRangeFrom, "HH:mm");
                                            var pTimeRangeTo = DateTimeUtils.Parse(sTimeRangeTo, "HH:mm");
                                            var pDateRange = sDateRange.Equals("yes", StringComparison.InvariantCultureIgnoreCase);
                                            var pDateFrom = DateTimeUtils.Parse(sCustomDateFrom, "yyyy-MM-dd");
                                            var pDateTo = DateTimeUtils.Parse(sCustomDateTo, "yyyy-MM-dd");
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
                                            // Custom items are appended, so two time elements in
                                            // one rule accumulate items, while the scalar fields
                                            // below keep only the last element's values.
                                            rule.Time.CustomItems.Add(item);
                                        }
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
                        settings.Rules.Items.Add(rule);
                    }
                    continue;
                }
            }
        }

        /// <summary>
        /// Starts from the AutoReplyDesc defaults and overwrites the part named by each child
        /// element; names are case-sensitive, unknown ones are ignored, and for a repeated element
        /// the last occurrence wins.
        /// </summary>
        private AutoReplyDesc ParseAutoReply(XmlNode input)
        {
            var desc = new AutoReplyDesc();
            foreach (XmlNode node in input.ChildNodes)
            {
                switch (node.Name)
                {
                    case "sender":
                        // Every attribute here goes through the helper, so a missing address
                        // becomes empty text instead of the null that SenderDesc starts with.
                        desc.Sender.Address = this.Attribute(node, "address");
                        // A missing or unknown type becomes MESSAGE_RECIPIENT.
                        desc.Sender.Type = SenderTypeExt.FromString(this.Attribute(node, "type"));
                        break;
                    case "recipients":
                        // Only an exact, case-sensitive reply-to-address selects REPLY_TO_ADDRESS;
                        // any other value, or none, gives ORIGINAL_SENDER.
                        desc.Recipients.Type = this.Attribute(node, "type") == "reply-to-address" ? RecipientsType.REPLY_TO_ADDRESS : RecipientsType.ORIGINAL_SENDER;
                        break;
                    case "replyto":
                        // enabled must be exactly yes, and type must be exactly custom to choose
                        // CUSTOM.
                        desc.ReplyTo.Enabled = this.Attribute(node, "enabled") == "yes";
                        var attType = this.Attribute(node, "type");
                        var attAddress = this.Attribute(node, "address");
                        desc.ReplyTo.Type = attType=="custom" ? ReplyToHeaderType.CUSTOM : ReplyToHeaderType.SENDER_ADDRESS;
                        desc.ReplyTo.Address = attAddress;
                        break;
                    case "delivery":
                        {
                            desc.Delivery.Address = this.Attribute(node, "address");
                            // A delivery element without a type attribute yields SEND_FROM_EACH,
                            // whereas no delivery element at all keeps the DO_NOT_SEND default.
                            desc.Delivery.Type = DeliveryTypeExt.FromString(this.Attribute(node, "type"));
                            break;
                        }
                    case "content":
                        {
                            // Without a subject child the RE: default subject remains; a subject
                            // with no value attribute sets empty text.
                            desc.Content = ParseContent(node);
                            break;
                        }
                }
            }
            return desc;
        }
        /// <summary>
        /// Builds a ContentDesc from the subject child, matched case-sensitively by name; other
        /// children are ignored.
        /// </summary>
        private ContentDesc ParseContent(XmlNode input)
        {
            var desc = new ContentDesc();
            foreach (XmlNode node in input.ChildNodes)
            {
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
        /// Gives empty text for a null node or a missing attribute, so callers can compare the
        /// result directly.
        /// </summary>
        private string Attribute(XmlNode node, string input)
        {
            if (node == null) return string.Empty;
            // node.Attributes is null for non-element nodes, so only elements should be passed
            // here; every caller passes nodes already matched by element name.
            var attr = node.Attributes[input];
            if (attr == null) return string.Empty;
            return attr.InnerText;
        }

        /// <summary>
        /// Sets Id from the id attribute, replacing the generated ShortGuid even when the attribute
        /// is missing and Id becomes empty; Content is loaded only when the Templates folder and
        /// the file both exist, and otherwise stays empty.
        /// </summary>
        private TemplateDesc ParseTemplate(XmlNode node)
        {
            var desc = new TemplateDesc();
            if (node == null) return desc;
            var id = this.Attribute(node, "id");
            desc.Id = id;
            var dir = Path.Combine(this.DirectoryPath, "Templates");
            if (!Directory.Exists(dir)) return desc;
            // For id abc the file is DirectoryPath/Templates/abc.html; a missing id looks for a
            // file named .html.
            var templatePath = Path.Combine(dir, string.Format("{0}.html", id));
            if (!File.Exists(templatePath)) return desc;
            // Reads the whole file as UTF-8; read errors such as a locked file propagate to the
            // caller.
            desc.Content = File.ReadAllText(templatePath, Encoding.UTF8);
            return desc;
        }

        /// <summary>
        /// Maps each recognised child element to one requirement, keeping document order; names are
        /// case-sensitive, other nodes are skipped, and an element with no such children gives an
        /// empty list.
        /// </summary>
        private List<IRequirement> ParseRequirement(XmlNode child)
        {
            var items = new List<IRequirement>();
            foreach (XmlNode node in child.ChildNodes)
            {
                if (node.Name == "sender")
                {
                    // email and type are required; a missing one throws.
                    var address = node.Attributes["email"].InnerText;
                    var sMatchType = node.Attributes["type"].InnerText;
                    var vMatchType = ValueMatchTypeExt.FromStringXml(sMatchType);
                    items.Add(new SenderRequirement(address, vMatchType));
                }
                else if (node.Name == "recipient")
                {
                    var address = node.Attributes["email"].InnerText;
                    var sMatchType = node.Attributes["type"].InnerText;
                    // Recipient entries also require search and match.
                    var searchType = node.Attributes["search"].InnerText;
                    var allOrAnyMatchType = node.Attributes["match"].InnerText;
                    var vMatchType = ValueMatchTypeExt.FromStringXml(sMatchType);
                    var sIn = RecipientSearchInTypeExt.FromString(searchType);
                    var allOrAny = AllOrAnyTypeExt.FromString(allOrAnyMatchType);
                    // All four properties are overwritten, so the constructor defaults never
                    // survive parsing from XML.
                    var item = new RecipientRequirement();
                    item.Address = address;
                    item.ValueMatchType = vMatchType;
                    item.SearchInType = sIn;
                    item.AllOrAnyMatchType = allOrAny;
                    items.Add(item);
                }
                else if (node.Name == "subject")
                {
                    var value = node.Attributes["value"].InnerText;
                    var sMatchType = node.Attributes["type"].InnerText;
                    var vMatchType = ValueMatchTypeExt.FromStringXml(sMatchType);
                    items.Add(new SubjectRequirement(value, vMatchType));
                }
                else if (node.Name == "all-messages")
                {
                    // These three kinds carry no data; any attributes on them are ignored.
                    items.Add(new AllMessagesRequirement());
                }
                else if (node.Name == "has-attachment")
                {
                    items.Add(new HasAttachmentRequirement());
                }
                else if (node.Name == "has-not-attachment")
                {
                    items.Add(new HasNotAttachmentRequirement());
                }
            }
            return items;
        }
    }
}
