/*
 * Parses a 10-character string as yyyy-MM-dd and any other string as yyyy-MM-dd HH:mm:ss; null
 * gives today at midnight.
 */
using System;

namespace Sage.SCDTSCommonLib
{
    public static class StringExtension
    {
        public static DateTime ToDateTime(this string s)
        {
            return s == null ? DateTime.Today : s.Length == 10 ? DateTime.ParseExact(s, "yyyy-MM-dd", null)
                : DateTime.ParseExact(s, "yyyy-MM-dd HH:mm:ss", null);
        }
    }
}
