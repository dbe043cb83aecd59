/*
 * Renders a right-aligned text input with decimal input mode and data attributes that
 * autoNumeric.js reads for formatting. It also simulates numeric answers between MinValue and
 * MaxValue, rounded to the configured decimals.
 */
using Evsano.API;
using Evsano.API.Entities;
using Evsano.API.SurveySimulator;
using System.Collections.Generic;
using System.Linq;
using System.Web.UI;
using Evsano.Framework.Extensions;
using System.Globalization;
using System;

namespace MelviVio.Web.Controls.Standard
{
	public class NumericAnswer : BaseTextControl
	{
		protected override void RenderAttributes(HtmlTextWriter htmlWriter, IVariable variable)
		{
			base.RenderAttributes(htmlWriter, variable);
			htmlWriter.AddAttribute(HtmlTextWriterAttribute.Type, "text");
			RenderAttributeWithValue(htmlWriter, "inputmode", "decimal");
			htmlWriter.AddStyleAttribute(HtmlTextWriterStyle.TextAlign, "right");
			RenderNumberFormatAttribute(htmlWriter);
		}

		private void RenderNumberFormatAttribute(HtmlTextWriter htmlWriter)
		{
			// The decimal count defaults to 0 and is capped at 9, e.g. 12 becomes 9.
			var nrOfDecimals = Math.Min(Provider.GetSetting<int?>("NumberOfDecimals") ?? 0, 9);
			var minValue = Provider.GetSetting<string>("MinValue");
			var maxValue = Provider.GetSetting<string>("MaxValue");

			var autoFormatting = Provider.GetSetting<bool?>("AutoFormatting") ?? true;

			// AutoFormatting defaults to true; when off, no group separator is sent and padding is
			// "false".
			string thousandsSeparator = autoFormatting ? Culture.NumberFormat.NumberGroupSeparator : string.Empty;
			string decimalSeparator = Culture.NumberFormat.NumberDecimalSeparator;
			string padding = autoFormatting ? "true" : "false";

			htmlWriter.AddAttribute("data-a-sep", thousandsSeparator);
			htmlWriter.AddAttribute("data-a-dec", decimalSeparator);
			// The alternative decimal key is the other of dot and comma, e.g. "," for a culture
			// that uses ".".
			htmlWriter.AddAttribute("data-alt-dec", decimalSeparator == "." ? "," : ".");
			htmlWriter.AddAttribute("data-a-pad", padding);
			htmlWriter.AddAttribute("data-m-dec", nrOfDecimals.ToString());
		}

		public override Answer GetSimulatedAnswer(IVariable variable, IEnumerable<ChoiceProbability> choiceProbabilities)
		{
			var random = GetSimulationRandom(variable);

			var minValue = (Provider as ISettingProvider)?.GetSetting<string>("MinValue");
			var maxValue = (Provider as ISettingProvider)?.GetSetting<string>("MaxValue");

			// Bounds are parsed with the invariant culture. A missing min is 1, a missing max is
			// int.MaxValue, and a max below the min becomes min+1, e.g. min 10 and max 5 give 10
			// to 11.
			if(!decimal.TryParse(minValue, NumberStyles.Float, CultureInfo.InvariantCulture, out var minDecimalValue))
			{
				minDecimalValue = 1;
			}
			if (!decimal.TryParse(maxValue, NumberStyles.Float, CultureInfo.InvariantCulture, out var maxDecimalValue))
			{
				maxDecimalValue = int.MaxValue;
			}
			if (maxDecimalValue < minDecimalValue)
			{
				maxDecimalValue = minDecimalValue + 1;
			}

			var randomValue = random.NextDecimal(minDecimalValue, maxDecimalValue);
			var nrOfDecimals = (Provider as ISettingProvider)?.GetSetting<int?>("NumberOfDecimals") ?? 0;

			// The value is rounded to NumberOfDecimals places (default 0) and written with the
			// invariant culture, so the decimal separator is always a dot.
			randomValue = Math.Round(randomValue, nrOfDecimals);

			return CreateSimulatedAnswer(variable, randomValue.ToString(CultureInfo.InvariantCulture), null);
		}

		public override IEnumerable<string> GetJavascriptPrerequisites()
		{
			// autoNumeric.js is appended to the base scripts as a bare file name.
			var result = base.GetJavascriptPrerequisites().ToList();
			result.Add("autoNumeric.js");
			return result;
		}
	}
}
