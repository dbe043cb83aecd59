/*
 * String helpers: ToFirstCharLower lowers only the first character, so "UserName" becomes
 * "userName". Truncate cuts a string to at most maxLength characters.
 */
using System;
using System.Security.Cryptography;

namespace CommandCenter.WebAPI
{
    public static class String_Extensions
    {
        public static string ToFirstCharLower(this string theString)
        {

            var tempString = theString;
            if (theString.Length > 0)
            {

                if (theString.Length > 1)
                {
                    tempString = char.ToLowerInvariant(theString[0]) + theString.Substring(1);
                }
                else
                {
                    // A one-character string goes through the culture-sensitive ToLower, while
                    // longer strings use ToLowerInvariant. An empty string is returned unchanged.
                    tempString = theString.ToLower();
                }

            }

            return tempString;
        }


        public static string Truncate(this string value, int maxLength)
        {
            // Null, empty and whitespace-only values come back unchanged, and "Hello" with 3 gives
            // "Hel".
            if (string.IsNullOrWhiteSpace(value)) return value;

            if (value.Length > maxLength) return value.Substring(0, maxLength);
            else return value;
        }
    }
}
