/*
 * Supplies a string comparer that ignores letter case by lowercasing both operands with the
 * current culture before comparing, testing equality or hashing. As a result, strings that differ
 * only in case sort, match and hash the same.
 */
using System;

namespace Windows4FendaToFileRepair.Helper
{
    public static class GABizHelperIgnoreCase
    {
        /// <summary>
        /// StringComparer<string>忽略大小写
        /// </summary>
        public class IgnoreCase : StringComparer
        {
            public override int Compare(string x, string y)
            {
                return x.ToLower().CompareTo(y.ToLower());
            }

            public override bool Equals(string x, string y)
            {
                return x.ToLower() == y.ToLower();
            }

            public override int GetHashCode(string obj)
            {
                return obj.ToLower().GetHashCode();
            }
        }
    }
}
