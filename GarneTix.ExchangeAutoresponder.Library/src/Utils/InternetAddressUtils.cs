/*
 * Splits text like Name <box> into a display name and an inner address; without a bracketed,
 * non-empty address, the whole input becomes the address, with a null display name.
 */
using System;
using Microsoft.Exchange.Data.Transport.Email;

namespace GarneTix.ExchangeAutoresponder.Library.Utils
{
    public class InternetAddressUtils
    {
        public static EmailRecipient ParseEmailRecipient(string input)
        {
            var address = new EmailRecipient(null, input);
            if (string.IsNullOrEmpty(input)) return address;
            var start = input.IndexOf("<");
            if (start == -1) return address;
            var end = input.IndexOf(">", start);
            if (end == -1) return address;
            var display = input.Substring(0, start).Trim();
            start = start + 1;
            // end becomes the length between the brackets: for A <b>, start 2 and end 4 give start
            // 3 and length 1, so b.
            end = end - start;
            var innerAddress = input.Substring(start, end).Trim();
            if (string.IsNullOrEmpty(innerAddress)) return address;
            address = new EmailRecipient(display, innerAddress);
            return address;
        }        
    }
}
