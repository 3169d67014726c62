/*
 * Wraps a replaceable list of Rule objects that starts out empty.
 */
using System.Collections.Generic;

namespace GarneTix.ExchangeAutoresponder.Library
{
    public class RuleCollection
    {
        public List<Rule> Items
        {
            get
            {
                return items;
            }
            set
            {
                // Stores the caller's list reference as given, so null is kept too.
                items = value;
            }
        }
        List<Rule> items = new List<Rule>();
    }
}
