using System;

namespace GarneTix.LibraryCommon
{
    /// <summary>
    /// A Guid written as 22 characters of URL-safe base64, so it can name files and folders.
    /// </summary>
    public struct ShortGuid
    {
        private readonly string value;

        private ShortGuid(Guid guid)
        {
            value = Convert.ToBase64String(guid.ToByteArray()).Replace('/', '_').Replace('+', '-').Substring(0, 22);
        }

        public static ShortGuid NewGuid()
        {
            return new ShortGuid(Guid.NewGuid());
        }

        public override string ToString()
        {
            return value;
        }
    }
}
