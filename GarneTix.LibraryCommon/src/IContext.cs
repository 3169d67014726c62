using System;

namespace GarneTix.LibraryCommon
{
    /// <summary>
    /// Service locator shared by all layers: one object per type.
    /// </summary>
    public interface IContext
    {
        /// <summary>
        /// The object added for the type, or null for a type never added.
        /// </summary>
        object Get(Type type);
    }
}
