/*
 * Converts the settings enums to and from their lowercase text forms and maps license type names
 * to LicenseType. None of the parsers throw on unknown text; each returns a fixed default instead,
 * so a mistyped stored value quietly becomes that default. Each ToString falls back to the same
 * default text for values outside the listed members. A null input to any FromString throws
 * NullReferenceException from the first method call on it.
 */
using System;

namespace GarneTix.ExchangeAutoresponder.Library
{
    public static class AllOrAnyTypeExt
    {
        /// <summary>
        /// This is a static method taking the enum, not an override, so it is called as
        /// AllOrAnyTypeExt.ToString(value); any value other than ALL and ANY gives "all".
        /// </summary>
        public static string ToString(AllOrAnyType value)
        {
            switch (value)
            {
                case AllOrAnyType.ALL:
                    return "all";
                case AllOrAnyType.ANY:
                    return "any";
            }
            return "all";
        }

        /// <summary>
        /// Only text equal to "all", ignoring case, gives ALL, so "ALL" also gives ALL, while
        /// "any", empty text or any misspelling gives ANY.
        /// </summary>
        public static AllOrAnyType FromString(string input)
        {
            if (input.Equals(AllOrAnyTypeExt.ToString(AllOrAnyType.ALL), StringComparison.InvariantCultureIgnoreCase))
                return AllOrAnyType.ALL;

            return AllOrAnyType.ANY;
        }
    }

    public static class RecipientSearchInTypeExt
    {
        /// <summary>
        /// Lowercases the input and matches the exact comma-separated forms listed, with no spaces
        /// allowed. Each form that names bcc maps as written, so "to,bcc" gives ToCc and "bcc"
        /// gives Cc. A reordered form such as "cc,to" is not listed and falls to the ToCc default.
        /// </summary>
        public static RecipientSearchInType FromString(string input)
        {
            string val = input.ToLower();
            switch(val)
            {
                case "to":
                    return RecipientSearchInType.To;
                case "to,cc":
                    return RecipientSearchInType.ToCc;
                case "to,bcc":
                    return RecipientSearchInType.ToCc;
                case "cc":
                    return RecipientSearchInType.Cc;
                case "cc,bcc":
                    return RecipientSearchInType.Cc;
                case "bcc":
                    return RecipientSearchInType.Cc;
                case "to,cc,bcc":
                    return RecipientSearchInType.ToCc;
            }

            return RecipientSearchInType.ToCc;
        }

        /// <summary>
        /// Inverse of FromString for the three values it returns; any other value prints as
        /// "to,cc", which parses back to ToCc.
        /// </summary>
        public static string ToString(RecipientSearchInType recipientMatchType)
        {
            switch (recipientMatchType)
            {
                case RecipientSearchInType.To:
                    return "to";
                case RecipientSearchInType.ToCc:
                    return "to,cc";
                case RecipientSearchInType.Cc:
                    return "cc";
            }

            return "to,cc";
        }
    }

    public static class IntervalUnitTypeExt
    {
        /// <summary>
        /// Unknown values print as "day", matching the DAY default in FromString.
        /// </summary>
        public static string ToString(IntervalUnitType input)
        {
            switch(input)
            {
                case IntervalUnitType.MINUTE:
                    return "minute";
                case IntervalUnitType.HOUR:
                    return "hour";
                case IntervalUnitType.DAY:
                    return "day";
                case IntervalUnitType.WEEK:
                    return "week";
                case IntervalUnitType.MONTH:
                    return "month";
            }

            return "day";
        }

        /// <summary>
        /// Compares case-insensitively against the ToString forms, so "Hour" gives HOUR, while
        /// "day", "days" or empty text all end at the DAY default.
        /// </summary>
        public static IntervalUnitType FromString(string input)
        {
            if(input.Equals(IntervalUnitTypeExt.ToString(IntervalUnitType.HOUR), StringComparison.InvariantCultureIgnoreCase))
            {
                return IntervalUnitType.HOUR;
            }
            else if(input.Equals(IntervalUnitTypeExt.ToString(IntervalUnitType.MINUTE), StringComparison.InvariantCultureIgnoreCase))
            {
                return IntervalUnitType.MINUTE;
            }
            else if(input.Equals(IntervalUnitTypeExt.ToString(IntervalUnitType.MONTH), StringComparison.InvariantCultureIgnoreCase))
            {
                return IntervalUnitType.MONTH;
            }
            else if (input.Equals(IntervalUnitTypeExt.ToString(IntervalUnitType.WEEK), StringComparison.InvariantCultureIgnoreCase))
            {
                return IntervalUnitType.WEEK;
            }
            
            return IntervalUnitType.DAY;
        }
    }

    public class LicenseTypeExt
    {
        /// <summary>
        /// Unlike the other parsers, these Equals calls are ordinal and case-sensitive, so "full"
        /// or "Full " with a trailing space gives DEMO. Because Equals needs the whole string,
        /// "Full E" and "Full" cannot be confused whatever order they are tested in.
        /// </summary>
        public static LicenseType FromString(string input)
        {
            if (input.Equals("Freeware"))
                return LicenseType.FREEWARE;

            if (input.Equals("Full E"))
                return LicenseType.FULL_EXPIRATION;

            if (input.Equals("Full"))
                return LicenseType.FULL;

            if (input.Equals("Trial"))
                return LicenseType.TRIAL;

            if (input.Equals("Beta"))
                return LicenseType.BETA;

            return LicenseType.DEMO;
        }
    }
}
