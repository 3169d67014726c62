/*
 * Defines whether and how a Reply-To header is set on the reply, and maps the header choice to and
 * from its keyword, custom or sender.
 */
using System;

namespace GarneTix.ExchangeAutoresponder.Library.AutoReply
{
    public enum ReplyToHeaderType
    {
        CUSTOM,
        SENDER_ADDRESS
    }
    public static class ReplyToHeaderTypeExt
    {
        public static string ToString(ReplyToHeaderType input)
        {
            switch (input)
            {
                case ReplyToHeaderType.CUSTOM: return "custom";
                case ReplyToHeaderType.SENDER_ADDRESS: return "sender";
            }
            return "sender";
        }
        /// <summary>
        /// Only the exact, case-sensitive text custom gives CUSTOM; input must not be null, and
        /// anything else gives SENDER_ADDRESS.
        /// </summary>
        public static ReplyToHeaderType FromString(string input)
        {
            if (input.Equals(ReplyToHeaderTypeExt.ToString(ReplyToHeaderType.CUSTOM))) return ReplyToHeaderType.CUSTOM;
            return ReplyToHeaderType.SENDER_ADDRESS;
        }
    }
    public class ReplyToHeaderDesc
    {
        public bool Enabled { get; set; }
        public ReplyToHeaderType Type { get; set; }
        public string Address { get; set; }
        /// <summary>
        /// The header starts disabled and tied to the sender address, with Address left null.
        /// </summary>
        public ReplyToHeaderDesc()
        {
            this.Enabled = false;
            this.Type = ReplyToHeaderType.SENDER_ADDRESS;
        }
    }
}
