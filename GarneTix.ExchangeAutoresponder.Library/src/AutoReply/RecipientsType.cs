/*
 * Lists who a reply goes to and maps each choice to and from its settings keyword.
 */
using System;

namespace GarneTix.ExchangeAutoresponder.Library.AutoReply
{
    public enum RecipientsType
    {
        ORIGINAL_SENDER, 
        REPLY_TO_ADDRESS
    }

    public static class RecipientsTypeExt
    {
        public static string ToString(RecipientsType input)
        {
            switch (input)
            {
                case RecipientsType.ORIGINAL_SENDER: return "original-sender";
                case RecipientsType.REPLY_TO_ADDRESS: return "reply-to-address";
            }
            return "original-sender";
        }
        /// <summary>
        /// Comparison is exact and case-sensitive, and input must not be null; any text other than
        /// reply-to-address gives ORIGINAL_SENDER.
        /// </summary>
        public static RecipientsType FromString(string input)
        {
            if (input.Equals(RecipientsTypeExt.ToString(RecipientsType.REPLY_TO_ADDRESS))) return RecipientsType.REPLY_TO_ADDRESS;
            return RecipientsType.ORIGINAL_SENDER;
        }
    }
}
