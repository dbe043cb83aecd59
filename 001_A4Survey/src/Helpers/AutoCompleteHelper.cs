/*
 * Converts between a sequence of integer ids and one comma-separated string, so the two methods
 * round-trip lists such as 3,7,12; a null sequence gives an empty string.
 */
using System;
using System.Collections.Generic;

namespace A4Survey.Helpers
{
    public static class AutoCompleteHelper
    {
        public static String ToString(IEnumerable<int> values)
        {
            if (values == null)
                return String.Empty;

            return String.Join(",", values);
        }

        public static IEnumerable<int> FromString(String value)
        {
            if (!String.IsNullOrEmpty(value))
            {
                String[] valuesString = value.Split(',');
                foreach (var valueString in valuesString)
                {
                    int id;

                    // Pieces that do not parse, including the empty piece in "1,,2", are skipped
                    // silently, and ids are produced lazily as the caller enumerates.
                    if (int.TryParse(valueString, out id))
                        yield return id;
                }
            }
        }
    }
}
