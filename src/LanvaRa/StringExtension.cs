/*
 * Two thin wrappers: URL escaping through Uri.EscapeDataString, and string.Format called as an
 * extension on the format string.
 */
using System;

namespace LanvaRa
{
    public static class StringExtension
    {
        public static string EscapeUrl(string text)
        {
            return Uri.EscapeDataString(text);
        }

        public static string Fmt(this string format, params object[] args)
        {
            return string.Format(format, args);
        }
    }
}
