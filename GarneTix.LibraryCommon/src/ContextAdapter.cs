/*
 * Keeps one object per Type in a dictionary: Add stores or overwrites the entry, and Get returns
 * the stored object, or null when the type was never added.
 */
using System;
using System.Collections.Generic;

namespace GarneTix.LibraryCommon
{
    public class ContextAdapter : IContext
    {
        private readonly Dictionary<Type, object> items = new Dictionary<Type, object>();

        /// <summary>
        /// Adding a type again replaces the earlier object.
        /// </summary>
        public void Add(Type type, object item)
        {
            items[type] = item;
        }

        public object Get(Type type)
        {
            object item;
            items.TryGetValue(type, out item);
            return item;
        }
    }
}
