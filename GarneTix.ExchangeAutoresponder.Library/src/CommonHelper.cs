/*
 * Compares two long values with the relational operator chosen by type and returns the result of
 * that one comparison.
 */
using System;

namespace GarneTix.ExchangeAutoresponder.Library
{
    public class CommonHelper
    {
        public static bool CheckCmp(long x, long y, ComparisonType type)
        {
            switch (type)
            {
                case ComparisonType.EQ:
                    return x == y;
                case ComparisonType.GE:
                    return x >= y;
                case ComparisonType.GT:
                    return x > y;
                case ComparisonType.LE:
                    return x <= y;
                case ComparisonType.LT:
                    return x < y;
                case ComparisonType.NE:
                    return x != y;
            }

            // Reached only when type is none of the six listed members, for example an integer
            // cast to ComparisonType outside its defined values; the method then throws a plain
            // Exception instead of returning false.
            throw new Exception("[internal error] comparison type out of scope");
        }
    }
}
