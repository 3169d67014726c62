/*
 * Lists the two sender choices and maps them to and from the keywords custom and original.
 */
using System;

namespace GarneTix.ExchangeAutoresponder.Library.AutoReply
{
    public enum SenderType
    {
        CUSTOM,
        MESSAGE_RECIPIENT
    }
    public static class SenderTypeExt
    {
        public static string ToString(SenderType input)
        {
            switch (input)
            {
                case SenderType.CUSTOM: return "custom";
                case SenderType.MESSAGE_RECIPIENT: return "original";
            }
            return "original";
        }
        /// <summary>
        /// Comparison ignores case and tolerates null; any text other than custom or original,
        /// including empty, falls back to MESSAGE_RECIPIENT.
        /// </summary>
        public static SenderType FromString(string input)
        {
            if (string.Equals(SenderTypeExt.ToString(SenderType.CUSTOM), input, StringComparison.OrdinalIgnoreCase)) return SenderType.CUSTOM;
            if (string.Equals(SenderTypeExt.ToString(SenderType.MESSAGE_RECIPIENT), input, StringComparison.OrdinalIgnoreCase)) return SenderType.MESSAGE_RECIPIENT;
            return SenderType.MESSAGE_RECIPIENT;
        }
    }
}
