/*
 * Picks the first rule in a Settings object that applies to one email message. CheckSettings
 * builds a de-duplicated list of To and Cc recipients and returns null at once if the sender
 * matches a global exclusion. It then walks the rules in order and skips inactive ones, those with
 * no conditions, those whose exceptions match and those outside their schedule, returning the
 * first whose conditions match. Recipient checks record which addresses matched, readable
 * afterwards through MatchedRecipientCount and GetFirstMatchedRecipientEmail. EmailMessage must be
 * set before CheckSettings is called.
 */
using GarneTix.ExchangeAutoresponder.Library.Req;
using GarneTix.ExchangeAutoresponder.Library.TimeScheduler;
using GarneTix.LibraryCommon;
using Microsoft.Exchange.Data.Transport.Email;
using NLog;
using System;
using System.Collections.Generic;
using System.Linq;

namespace GarneTix.ExchangeAutoresponder.Library
{
    public class SettingsChecker
    {
        NLog.Logger log = NLog.LogManager.GetCurrentClassLogger();

        /// <summary>
        /// Service lookup from which checkTime obtains the IEnvContext that supplies the current
        /// time.
        /// </summary>
        IContext context = null;

        /// <summary>
        /// De-duplicated To and Cc recipients filled by PreprocessEmailMessage; each address
        /// appears once, and To replaces Cc when an address is in both.
        /// </summary>
        List<RecipientDesc> EmailRecipients { get; set; }
        /// <summary>
        /// Distinct addresses that matched recipient requirements. Exception checks also add to it,
        /// but those entries are cleared before a rule's conditions run.
        /// </summary>
        List<string> MatchedRecipients { get; set; }

        public EmailMessage EmailMessage { get; set; }
        
        public SettingsChecker(IContext context)
        {
            this.context = context;
            EmailRecipients = new List<RecipientDesc>();
            MatchedRecipients = new List<string>();
        }

        /// <summary>
        /// Returns null when the sender is excluded or no rule applies, and otherwise the first
        /// applicable rule.
        /// </summary>
        public Rule CheckSettings(Settings settings)
        {
            //remove cc | bcc duplicate recipients
            //if recipient twice (CC and BCC), always see it as CC
            PreprocessEmailMessage();

            // The sender is tested against each semicolon-separated exclusion with wildcard
            // matching, ignoring case, so "a*" excludes every sender address starting with a. A
            // null Exclusions string throws here.
            string[] globExclusions = settings.Exclusions.Trim().Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
            int length = globExclusions.Length;
            if (length <= 0)
            {
                log.Info("no global exclusions to check");
            }
            else
            {
                log.Info("checking global exclusions: {0}", length);
                foreach (string ex in globExclusions)
                {
                    if (this.MatchWithValueType(EmailMessage.From.SmtpAddress, ex.Trim(), ValueMatchType.WILDCARDS))
                    {
                        log.Info("exclusion matched, skipping");
                        return null;
                    }
                }
            }
            
            // Rules are tried in collection order and the first one that passes is returned, so
            // later rules are never considered for that message.
            foreach (Rule rule in settings.Rules.Items)
            {
                if (!rule.Active)
                {
                    log.Info("rule '{0}' not active, skipping", rule.Name);
                    continue;
                }

                // A rule with no conditions never applies, even when it also has no exceptions.
                if (rule.Conditions.Items.Count <= 0)
                {
                    log.Info("there is no conditions, skipping");
                    continue; //no conditions
                }
              
                log.Info("checking exceptions ({0})", rule.Exceptions.Items.Count);

                // Every exception is evaluated even after one has matched, so all of their log
                // lines and recipient matches are produced.
                int matchException = 0;
                foreach (IRequirement ir in rule.Exceptions.Items)
                {
                    if(CheckRequirement(ir))
                        matchException++;
                }

                // Under ALL, every exception must match to skip the rule, for example 2 of 2.
                // Under ANY, one match is enough. An empty exception list under ALL gives 0 == 0
                // and skips the rule, while under ANY it never skips.
                switch(rule.Exceptions.MatchType)
                {
                    case RequirementsMatchType.ALL:
                        if(matchException == rule.Exceptions.Items.Count)
                        {
                            log.Info("exceptions match all ({0})", matchException);
                            continue; //no apply rule
                        }
                        break;

                    case RequirementsMatchType.ANY:
                        if(matchException > 0)
                        {
                            log.Info("exceptions match any ({0})", matchException);
                            continue;//no apply rule
                        }
                        break;
                }

                //no exceptions matched
                #region Check time scheduler
                if(!checkTime(rule.Time))
                {
                    continue;
                }
                #endregion
                // Reached only when the exceptions did not skip the rule and the schedule allows
                // the current time.
                log.Info("checking conditions ({0})", rule.Conditions.Items.Count);

                // Only this rule's conditions name the matched recipients.
                MatchedRecipients.Clear();
                
                // Conditions use the same counting as exceptions, but the list is known to be
                // non-empty here, so ALL needs every condition, for example 3 of 3, and ANY needs
                // at least one.
                int conditionsMatch = 0;
                foreach(IRequirement ir in rule.Conditions.Items)
                {
                    if (CheckRequirement(ir))
                        conditionsMatch++;
                }

                switch(rule.Conditions.MatchType)
                {
                    case RequirementsMatchType.ALL:
                        if (conditionsMatch == rule.Conditions.Items.Count)
                        {
                            log.Info("conditions match all ({0})", conditionsMatch);
                            return rule;
                        }
                       
                        break;
                  
                    case RequirementsMatchType.ANY:
                        if (conditionsMatch > 0)
                        {
                            log.Info("conditions match any ({0})", conditionsMatch);
                            return rule;
                        }
                        break;
                }
            }

            return null;
        }

        /// <summary>
        /// Continuous schedules always allow. DateRange checks a single range. Any other type is
        /// treated as a custom schedule, which allows the current time if any of its items matches,
        /// so an empty item list never allows.
        /// </summary>
        private bool checkTime(TimeSchedulerDesc desc)
        {
            log.Info("checking time");

            IEnvContext ec = (IEnvContext)context.Get(typeof(IEnvContext));

            /// 1. Continuous
            /// 2. Date Range
            /// 3. Custom

            if(desc.Type == TimeScheduleType.Continuous)
            {
                log.Info("date range not enabled, continous");
                return true;
            }
            else if(desc.Type == TimeScheduleType.DateRange)
            {
                return CheckDateTimeInRange(ec.DateTimeNow, true, desc.DateRangeFrom, desc.DateRangeTo, desc.AllDayEnabled, desc.TimeRangeFrom, desc.TimeRangeTo);
            }
            else
            {
                bool match = false;

                // Each item is checked on its own and the loop returns at the first match. An item
                // of an unlisted type leaves match false, because a true value would already have
                // returned.
                foreach(TimeScheduleCustomItem custom in desc.CustomItems)
                {
                    /// custom item check

                    switch(custom.Type)
                    {
                        case TimeScheduleCustomType.Continuous:
                            //check date and time range
                            match = CheckDateTimeInRange(ec.DateTimeNow, custom.DateRangeEnabled, custom.DateRangeFrom, custom.DateRangeTo, custom.TimeAllDayEnabled, custom.TimeRangeFrom, custom.TimeRangeTo);
                            break;

                        // Daily and Weekly items first need today's weekday to be in their
                        // pattern, then apply the same date and time range check as Continuous
                        // items.
                        case TimeScheduleCustomType.Daily:
                            if (!custom.DailyPattern.In(ec.DateTimeNow.DayOfWeek))
                            {
                                match = false;
                                break;
                            }                            

                            //otherwise, currently day in daily pattern, check date to match
                            match = CheckDateTimeInRange(ec.DateTimeNow, custom.DateRangeEnabled, custom.DateRangeFrom, custom.DateRangeTo, custom.TimeAllDayEnabled, custom.TimeRangeFrom, custom.TimeRangeTo);

                            break;

                        case TimeScheduleCustomType.Weekly:
                            //check week day match and time
                            if(!custom.WeeklyPattern.In(ec.DateTimeNow.DayOfWeek))
                            {
                                match = false;
                                break;
                            }
                            
                            // weekly pattern in, check date range
                            match = CheckDateTimeInRange(ec.DateTimeNow, custom.DateRangeEnabled, custom.DateRangeFrom, custom.DateRangeTo, custom.TimeAllDayEnabled, custom.TimeRangeFrom, custom.TimeRangeTo);

                            break;
                    }

                    if(match)
                    {
                        return true;
                    }
                }

                return false;
            }
        }

        /// <summary>
        /// With dateRange on, the allowed span runs from dateFrom to dateTo inclusive, and when
        /// allDay is off, timeFrom goes on the first day and timeTo on the last, making one
        /// continuous span, not a daily window. For example, Monday 09:00 to Wednesday 17:00 allows
        /// Tuesday at 20:00. With dateRange off, allDay allows any time; otherwise the time window
        /// is placed on today's date.
        /// </summary>
        private bool CheckDateTimeInRange(DateTime now, bool dateRange, DateTime dateFrom, DateTime dateTo, bool allDay, DateTime timeFrom, DateTime timeTo)
        {
            if(dateRange)
            {
                /// check date range first
                string dates = string.Format("from '{0}' to '{1}'", dateFrom.ToShortDateString(), dateTo.ToShortDateString());
                if(!allDay)
                {
                    /// merge date and time
                    dateFrom = new DateTime(dateFrom.Year, dateFrom.Month, dateFrom.Day, timeFrom.Hour, timeFrom.Minute, 0);
                    dateTo = new DateTime(dateTo.Year, dateTo.Month, dateTo.Day, timeTo.Hour, timeTo.Minute, 0);

                    dates = string.Format("from '{0}' to '{1}'", dateFrom.ToString("yyyy/MM/dd HH:mm"), dateTo.ToString("yyyy/MM/dd HH:mm"));
                }
                else
                {
                    /// all day: the range holds the whole of its last day
                    dateTo = dateTo.Date.AddDays(1).AddTicks(-1);
                }

                
                /// check now
                if (now.CompareTo(dateFrom) < 0 || now.CompareTo(dateTo) > 0)
                {
                    log.Info("not in date range, {0}", dates);
                    return false;
                }
                else //in range
                {
                    log.Info("in date range, {0}", dates);
                    return true;
                }
            }
            else
            {
                /// only check the time if dates match or not enabled
                if(allDay)
                {
                    /// pass through
                    return true;
                }
                else
                {
                    /// compare time range, merge current date with time range
                    timeFrom = new DateTime(now.Year, now.Month, now.Day, timeFrom.Hour, timeFrom.Minute, 0);
                    timeTo = new DateTime(now.Year, now.Month, now.Day, timeTo.Hour, timeTo.Minute, 0);


                    if(now.CompareTo(timeFrom) < 0 || now.CompareTo(timeTo) > 0)
                    {
                        return false; /// not in time range
                    }

                    /// in time range

                    return true;
                }                
            }
            
        }

        /// <summary>
        /// Dispatches on the requirement's runtime type. Sender, subject and recipient requirements
        /// go through MatchWithValueType, attachment requirements count EmailMessage.Attachments,
        /// and any type not listed returns false.
        /// </summary>
        private bool CheckRequirement(IRequirement requirement)
        {
            if (requirement is AllMessagesRequirement)
            {
                log.Info("all messages requirement match");
                return true;
            }
           
            if(requirement is SenderRequirement)
            {
                log.Info("sender requirement matching");

                SenderRequirement sr = (SenderRequirement)requirement;
                EmailRecipient sender = EmailMessage.From;

                if(MatchWithValueType(sender.SmtpAddress, sr.Address, sr.MatchType))
                {
                    return true;
                }
            }
            else if(requirement is RecipientRequirement)
            {
                log.Info("recipient requirement");

                RecipientRequirement rr = (RecipientRequirement)requirement;

                // total counts only recipients in the searched slots, and match counts those that
                // also fit the address pattern. Under ALL, searching Cc on a message with no Cc
                // recipients gives 0 == 0 and passes; under ANY it fails.
                int match = 0, total = 0;

                /// RecepientDesc need recipientType per email - merge cc and bcc duplicates checking bcc first
                /// then cc and to
                foreach(RecipientDesc ri in this.EmailRecipients)
                {
                    /// check recipient type in rr.RecipientSearchType
                    /// only check email where type is present

                    bool searchInResult = false;
                    // A TO recipient counts for To and ToCc searches, a CC recipient for Cc and
                    // ToCc searches, and other recipients are skipped without being counted.
                    switch(ri.RecipientType)
                    {
                        case RecipientType.TO:
                            if (rr.SearchInType == RecipientSearchInType.To || rr.SearchInType == RecipientSearchInType.ToCc)
                            {
                                searchInResult = true;
                            }
                            break;

                        case RecipientType.CC:
                            if (rr.SearchInType == RecipientSearchInType.Cc || rr.SearchInType == RecipientSearchInType.ToCc)
                            {
                                searchInResult = true;
                            }
                            break;
                    }

                    if (!searchInResult)
                        continue;//next ri, not this type checking

                    total++;
                    log.Info("recipient from '{0}'", ri.RecipientType.ToString());

                    if (MatchWithValueType(ri.EmailRecipient.SmtpAddress, rr.Address, rr.ValueMatchType))
                    {
                        //add to match count; the matched list takes each address once
                        match++;
                        if (!MatchedRecipients.Contains(ri.EmailRecipient.SmtpAddress))
                        {
                            MatchedRecipients.Add(ri.EmailRecipient.SmtpAddress);
                        }
                    }
                }

                switch(rr.AllOrAnyMatchType)
                {
                    case AllOrAnyType.ALL:
                        return match == total;

                    case AllOrAnyType.ANY:
                    default:
                        return match > 0;
                }
                
            }
            else if(requirement is SubjectRequirement)
            {
                log.Info("subject requirement");

                SubjectRequirement sr = (SubjectRequirement)requirement;
                string subject = EmailMessage.Subject;

                if (MatchWithValueType(subject, sr.Subject, sr.MatchType))
                {
                    return true;
                }
            }
            else if(requirement is HasAttachmentRequirement)
            {
                log.Info("has attachment requirement");
                int attCount = EmailMessage.Attachments.Count;
                log.Info("message has {0} attachments", attCount);
                return attCount > 0;
            }
            else if (requirement is HasNotAttachmentRequirement)
            {
                log.Info("has not attachment requirement");
                int attCount = EmailMessage.Attachments.Count;
                log.Info("message has {0} attachments", attCount);
                return attCount == 0;
            }
            
            return false;
        }

        /// <summary>
        /// REGEX and WILDCARDS go through RegexHelper, which anchors the pattern to the whole
        /// input. EXACT and any unlisted match type compare whole strings, ignoring case with the
        /// invariant culture.
        /// </summary>
        private bool MatchWithValueType(string input, string pattern, ValueMatchType valueMatchType)
        {
            switch(valueMatchType)
            {
                case ValueMatchType.REGEX:
                    log.Info("trying to match '{0}' with '{1}' using regex", input, pattern);
                    if (RegexHelper.MatchWithRegex(input, pattern))
                    {
                        log.Info("match");
                        return true;
                    }
                    break;

                case ValueMatchType.WILDCARDS:
                    log.Info("trying to match '{0}' with '{1}' using wildcards", input, pattern);
                    if (RegexHelper.MatchWithWildcards(input, pattern))
                    {
                        log.Info("match");
                        return true;
                    }
                    break;

                case ValueMatchType.EXACT:
                default:
                    log.Info("trying to match '{0}' with '{1}' with exact pattern", input, pattern);
                    if (input.Equals(pattern, StringComparison.InvariantCultureIgnoreCase))
                    {
                        log.Info("match");
                        return true;
                    }
                    break;
            }
            
            log.Info("not match");
            return false;
        }

        /// <summary>
        /// Cc recipients are added before To, so an address in both ends up as TO, because
        /// AddToEmailRecipientsList overwrites the type of an existing entry. Bcc recipients are
        /// not read, so recipient requirements only ever see To and Cc addresses.
        /// </summary>
        private void PreprocessEmailMessage()
        {
            /// first, add cc

            foreach(EmailRecipient cc in EmailMessage.Cc)
            {
                RecipientDesc rd = new RecipientDesc();
                rd.RecipientType = RecipientType.CC;
                rd.EmailRecipient = cc;

                AddToEmailRecipientsList(rd);
            }

            /// second, add to
            foreach (EmailRecipient to in EmailMessage.To)
            {
                RecipientDesc rd = new RecipientDesc();
                rd.RecipientType = RecipientType.TO;
                rd.EmailRecipient = to;

                AddToEmailRecipientsList(rd);
            }
        }

        /// <summary>
        /// Read after CheckSettings: it counts the distinct addresses matched by recipient
        /// requirements of the last rule whose conditions were evaluated, which is the returned
        /// rule when one is returned.
        /// </summary>
        public int MatchedRecipientCount
        {
            get { return MatchedRecipients.Count; }
        }

        /// <summary>
        /// Gives the earliest recorded match, following the order in which requirements ran and the
        /// Cc-then-To order of EmailRecipients, or null when none matched.
        /// </summary>
        public string GetFirstMatchedRecipientEmail
        {
            get 
            {
                if(MatchedRecipients == null || MatchedRecipients.Count == 0)
                {
                    return null;
                }

                return MatchedRecipients[0];
            }
        }

        /// <summary>
        /// Addresses that differ only in case count as one entry; the newer type replaces the older
        /// one, and the entry keeps its original position in the list.
        /// </summary>
        private void AddToEmailRecipientsList(RecipientDesc desc)
        {
            foreach(RecipientDesc rd in EmailRecipients)
            {
                if(string.Equals(rd.EmailRecipient.SmtpAddress, desc.EmailRecipient.SmtpAddress, StringComparison.InvariantCultureIgnoreCase))
                {
                    //update recipient type, this to will override cc
                    rd.RecipientType = desc.RecipientType;
                    //do not add
                    return;
                }
            }

            //not match, add
            EmailRecipients.Add(desc);
        }
    }
}
