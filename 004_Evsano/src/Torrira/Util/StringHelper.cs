/*
 * Static text helpers: word-boundary truncation, splitting into fixed-size pieces, removing markup
 * tags, and cutting a string to a byte budget in a given encoding.
 */
using System;
using System.Text.RegularExpressions;
using System.Text;
using System.Collections.Generic;

namespace Torrira.Util
{
    public class StringHelper
    {
        /// <summary>
        /// Uses "..." as the marker appended after the cut.
        /// </summary>
        public static string TruncateAtWord(string input, int length)
        {
            return TruncateAtWord(input, length, "...");
        }

  
        /// <summary>
        /// Yields pieces of at most maxLength characters, lazily. For example, "abcdefg" with 3
        /// gives "abc", "def", "g". An empty string yields nothing.
        /// </summary>
        public static IEnumerable<string> SplitInParts(string str, int maxLength)
        {
            int index = 0;
            while (index < str.Length)
            {
                yield return str.Substring(index, Math.Min(maxLength, str.Length - index));
                index += maxLength;
            }
        }
        public static string TruncateAtWord(string input, int length, string truncatedSymbol)
        {
            if (input == null || input.Length < length)
                return input;
            // Searches backwards from position length for a space. For "hello big world" with
            // length 10, the space at index 9 is found, giving "hello big...". If there is no
            // space, or it is at index 0, the text is cut at length. The marker is added on top,
            // so the result can be longer than length.
            int iNextSpace = input.LastIndexOf(" ", length);
            return string.Format("{0}{1}", input.Substring(0, (iNextSpace > 0) ? iNextSpace : length).Trim(), truncatedSymbol);
        }

        public static string StripHtmlTags(string input)
        {
            if (string.IsNullOrWhiteSpace(input))
            {
                return string.Empty;
            }

            // The lazy match removes everything from '<' to the nearest '>', across newlines. Null
            // or whitespace-only input gives an empty string.
            return Regex.Replace(input, @"<(.|\n)*?>", string.Empty);
        }


        /// <summary>
        /// Keeps the longest prefix whose encoded size fits maxLength. Characters are counted one
        /// at a time.
        /// </summary>
        public static string Substring(string input, System.Text.Encoding encoding, int maxLength)
        {
            if (input == null)
            {
                return null;
            }

            var inputStringBuilder = new StringBuilder();
            var inputArray = input.ToCharArray();

            for (int byteCount = 0, index = 0; index < inputArray.Length && byteCount < maxLength; index++)
            {
                byteCount += encoding.GetByteCount(inputArray, index, 1);

                // Once a character pushes the count past maxLength, it is skipped and the loop
                // ends, so no later, smaller character is added. In UTF-8 with maxLength 2, "aé"
                // gives "a", because 1 + 2 bytes exceeds the limit.
                if (byteCount <= maxLength)
                {
                    inputStringBuilder.Append(inputArray[index]);
                }
            }

            return inputStringBuilder.ToString();
        }
    }
}
