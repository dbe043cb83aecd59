/*
 * Holds the colours and font settings used to style inline question HTML, with defaults set in the
 * initializers. The JSON constructor overrides only TextFont, TextFontSize and TextFontVariant,
 * and only when all three keys are present with non-null values. Otherwise every default stays.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace Torrira.EmailManagement.Business
{
    public class EmailTheme
    {
        public string PrimaryColor { get; set; } = "#293462";
        public string SecondaryColor { get; set; } = "#FF7703";
        public string TextFont { get; set; } = "Open Sans";
        public string TextFontSize { get; set; } = "18";
        public string TextFontVariant { get; set; } = "regular";
        public string TextColor { get; set; } = "#555555";
        public string BorderColor { get; set; } = "#DBDBDB";
        public string ChoiceBackgroundColor { get; set; } = "#F0EFEF";
        public EmailTheme() { }
        public EmailTheme(string settingsJSON) 
        { 
            // A null settings string is turned into an empty one, and any input that yields no
            // dictionary returns with the defaults intact.
            var obj = JsonConvert.DeserializeObject<Dictionary<string, object>>(settingsJSON ?? string.Empty);
            if (obj == null) return;
            obj.TryGetValue("TextFont", out var fntFamily);
            obj.TryGetValue("TextFontSize", out var fntSize);
            obj.TryGetValue("TextFontVariant", out var fntVariant);
            if (fntFamily != null  && fntSize != null && fntVariant != null )
            {
                TextFont = fntFamily.ToString();
                TextFontSize = fntSize.ToString();
                TextFontVariant = fntVariant.ToString();
            }
        }
        public string GetFont()
        {
            // With the defaults this gives "font-family:Open Sans;font-size:18px;".
            // TextFontVariant is not included.
            return $"font-family:{TextFont};font-size:{TextFontSize}px;";
        }
    }
}
