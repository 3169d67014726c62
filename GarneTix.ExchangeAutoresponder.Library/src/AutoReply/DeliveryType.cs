/*
 * Lists the delivery modes and maps each to and from its settings keyword: each, custom or
 * dont-send.
 */
using System;

namespace GarneTix.ExchangeAutoresponder.Library.AutoReply
{
    public enum DeliveryType
    {
        SEND_FROM_EACH,
        SEND_FROM_CUSTOM,
        DO_NOT_SEND,
    }

    public static class DeliveryTypeExt
    {
        /// <summary>
        /// SEND_FROM_EACH and any value outside the enum both map to each.
        /// </summary>
        public static string ToString(DeliveryType input)
        {
            switch (input)
            {
                case DeliveryType.DO_NOT_SEND: return "dont-send";
                case DeliveryType.SEND_FROM_CUSTOM: return "custom";
                default: return "each";
            }
        }
        /// <summary>
        /// Matching ignores case, and a null input simply fails every check; anything unrecognised,
        /// including an empty string, yields SEND_FROM_EACH, not DO_NOT_SEND.
        /// </summary>
        public static DeliveryType FromString(string input)
        {
            if (string.Equals(DeliveryTypeExt.ToString(DeliveryType.DO_NOT_SEND), input, StringComparison.OrdinalIgnoreCase)) return DeliveryType.DO_NOT_SEND;
            if (string.Equals(DeliveryTypeExt.ToString(DeliveryType.SEND_FROM_CUSTOM), input, StringComparison.OrdinalIgnoreCase)) return DeliveryType.SEND_FROM_CUSTOM;
            if (string.Equals(DeliveryTypeExt.ToString(DeliveryType.SEND_FROM_EACH), input, StringComparison.OrdinalIgnoreCase)) return DeliveryType.SEND_FROM_EACH;
            return DeliveryType.SEND_FROM_EACH;
        }
    }
}
