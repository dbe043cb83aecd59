using System.Globalization;

namespace TelvoTia
{
    /// <summary>Formats the figures of the Analyze pages (counts, sizes, rates) as their panels show them.</summary>
    public static class AnalyzeUIHelper
    {
        /// <summary>
        /// The value with thousands separators and at most two decimals in the user's culture ("1,234", "1.5"),
        /// followed by "%" for a percentage; no value shows as an empty text.
        /// </summary>
        public static string FormatValueForDisplay(double? value, bool isPercentage)
        {
            if (!value.HasValue)
                return string.Empty;
            string text = value.Value.ToString("#,0.##", CultureInfo.CurrentCulture);
            return isPercentage ? text + "%" : text;
        }
    }
}
