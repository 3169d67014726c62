/*
 * Counts events per key within a sliding time window. Each key keeps a queue of past call times
 * held for the life of the instance. Check discards times older than the window, compares how many
 * remain with the limit, and then records the current call. The comparison therefore counts only
 * earlier events, not the one being checked.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using NLog;

namespace GarneTix.ExchangeAutoresponder.Library
{
    public class VariablesInTimeCounter
    {
        private Dictionary<string, Queue<DateTime>> map = new Dictionary<string, Queue<DateTime>>();
        private Logger log = LogManager.GetCurrentClassLogger();

        public VariablesInTimeCounter()
        {
        }
        
        public bool Check(string variable, int value, ComparisonType cmp, int interval, IntervalUnitType unit, DateTime currentTime)
        {
            log.Info("checking values: {0}, {1}, {2}, {3}, {4}, {5}", variable, value, cmp.ToString(), unit.ToString(), currentTime.ToString(), interval);

            // This new queue is stored only when the key is absent; otherwise the existing queue
            // replaces it below.
            var que = new Queue<DateTime>();

            if (false == map.ContainsKey(variable))
            {
                log.Info("variable not exists in map");
                map.Add(variable, que);
            }

            que = map[variable];

            if (que.Count == 0)
            {
                log.Info("que is empty");
            }

            // Window length in minutes; a month counts as 30 days, and any unlisted unit falls
            // back to one day. Example: interval 2 with HOUR gives 2 × 60 = 120 minutes.
            int minutes = 1440;
            switch (unit)
            {
                case IntervalUnitType.MINUTE: minutes = 1; break;
                case IntervalUnitType.DAY: minutes = 1440; break;
                case IntervalUnitType.HOUR: minutes = 60; break;
                case IntervalUnitType.WEEK: minutes = 10080; break;
                case IntervalUnitType.MONTH: minutes = 43200; break;
            }
            minutes *= interval;

            while (que.Count > 0)
            {
                var firstTime = que.Peek();
                log.Info("lastTime: {0}", firstTime.ToString());

                // Integer division truncates, so an entry 119.9 minutes old counts as 119 and
                // stays inside a 120-minute window.
                long diffMinutes = (currentTime.Ticks - firstTime.Ticks) / TimeSpan.TicksPerMinute;
                log.Info("diff minutes: {0}", diffMinutes);

                // Times are enqueued in call order, so the scan stops at the first entry still
                // inside the window; this relies on currentTime not going backwards between calls.
                if (diffMinutes >= minutes)
                {
                    log.Info("diff greater or equal per minutes");
                    que.Dequeue();
                }
                else
                {
                    break;
                }
            }

            log.Info("comparing: {0}, {1}, {2}", que.Count, value, cmp.ToString());
            // Example: limit 3 and two remaining entries compares 2 against 3 using cmp; what the
            // comparison means is defined by CommonHelper.CheckCmp.
            var isPassed = CommonHelper.CheckCmp(que.Count, value, cmp);

            log.Info(isPassed);

            // The call is recorded whether or not it passed, so rejected attempts also fill the
            // window.
            que.Enqueue(currentTime);

            return isPassed;
        }

    }
}
