/*
 * Two static string helpers turn null or empty input into an empty string; Quote also doubles
 * every single quote for use inside single-quoted literals.
 */
using System;

namespace BeaconRCM
{
    public class Global
    {
        public static string EmptyNull(string s)
        {
            if (string.IsNullOrEmpty(s))
                return "";
            else return s;
        }
        public static string Quote(string s)
        {
            if (string.IsNullOrEmpty(s))
                return "";
            return s.Replace("'", "''");
        }
    }
}
