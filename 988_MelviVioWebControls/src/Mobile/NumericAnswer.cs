/*
 * Renders a text input set up for numeric entry. Its data attributes give the separators and
 * number of decimals to the client formatting script, and autoNumeric.js is added to the base
 * scripts for that. The first mention is converted to the respondent's language before it is
 * shown.
 */
using Evsano.API;
using Evsano.API.Entities;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.UI;

namespace MelviVio.Web.Controls.Mobile
{
    public class NumericAnswer : BaseTextControl
    {

        protected override void RenderAttributes(HtmlTextWriter htmlWriter, IVariable variable)
        {
            base.RenderAttributes(htmlWriter, variable);
            // The input is a text field with inputmode "decimal", and MinValue and MaxValue go out
            // as min and max when set.
            htmlWriter.AddAttribute(HtmlTextWriterAttribute.Type, "text");
            RenderAttributeWithValue(htmlWriter, "inputmode", "decimal");
            RenderAttributeWithValue(htmlWriter, "min", Provider.GetSetting<string>("MinValue"));
            RenderAttributeWithValue(htmlWriter, "max", Provider.GetSetting<string>("MaxValue"));

            RenderNumberFormatAttribute(htmlWriter);
        }

        private void RenderNumberFormatAttribute(HtmlTextWriter htmlWriter)
        {
            // Unset means 0 decimals, and the count is capped at 9. For example, 12 becomes 9.
            int numberOfDecimals = Math.Min(Provider.GetSetting<int?>("NumberOfDecimals") ?? 0, 9);

            // AutoFormatting defaults to true. When it is false, there is no group separator and
            // no padding.
            bool autoFormat = Provider.GetSetting<bool?>("AutoFormatting") ?? true;

            var groupSeparator = autoFormat ? Culture.NumberFormat.NumberGroupSeparator : string.Empty;
            var decimalSeparator = Culture.NumberFormat.NumberDecimalSeparator;
            var autoPad = autoFormat ? "true" : "false";

            htmlWriter.AddAttribute("data-a-sep", groupSeparator);
            htmlWriter.AddAttribute("data-a-dec", decimalSeparator);
            // The other of "." and "," is sent as the alternative decimal separator. A "," culture
            // gets ".", and a "." culture gets ",".
            htmlWriter.AddAttribute("data-alt-dec", decimalSeparator == "." ? "," : ".");
            htmlWriter.AddAttribute("data-a-pad", autoPad);
            htmlWriter.AddAttribute("data-m-dec", numberOfDecimals.ToString());
        }

        protected override string GetFirstMentionValue(IVariable variable)
        {
            // Change mention value from en,US to language of respondent
            return ConvertNumericToUserLanguage(base.GetFirstMentionValue(variable));
        }

        public override IEnumerable<string> GetJavascriptPrerequisites()
        {
            var jsFiles = base.GetJavascriptPrerequisites().ToList();

            jsFiles.Add("autoNumeric.js");

            return jsFiles;
        }
    }
}
