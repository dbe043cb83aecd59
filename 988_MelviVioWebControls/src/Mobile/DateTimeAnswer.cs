/*
 * Renders a date, time, date-time or month question, driven by the provider's Type, DateFormat,
 * TimeFormat, MinValue, MaxValue and DisabledDates settings. RenderControl picks the path. Type
 * "Month" gives a select of twelve months. Other types go through the base text control, with a
 * calendar icon for DateTime, Date and Time. RenderAttributes adds the HTML type plus data
 * attributes carrying the formats and bounds. Format settings fall back to defaults, and the same
 * formats parse bound settings and, when appointments are enabled, wrap the posted answer in a
 * DateSystemAnswer.
 */
using Evsano.API;
using Evsano.API.Entities;
using Evsano.API.SurveyEngine;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Web.UI;

namespace MelviVio.Web.Controls.Mobile
{
	internal class DateTimeAnswer : BaseTextControl
	{
		/// <summary>
		/// Parses a bound setting with the current Type and formats; DateTime.MinValue comes back
		/// when parsing fails, which callers test to tell a real date from a keyword such as
		/// TodayValue.
		/// </summary>
		private DateTime TryParseDate(string value)
		{
			string type = Provider.GetSetting<string>("Type");
			string dateFormat = this.GetDateFormat();
			string timeFormat = this.GetTimeFormat();

			return DateTimeAnswerConverter.TryParseDate(value, type, dateFormat, timeFormat, DateTime.MinValue);
		}

		/// <summary>
		/// Builds the format used to re-emit a parsed max bound; with both format settings unset,
		/// DateTime gives "yy-MM-dd hh:mm". Any other type yields an empty string, and the caller
		/// then keeps the raw setting.
		/// </summary>
		private string GetDateTimeFormat()
		{
			switch (Provider.GetSetting<string>("Type"))
			{
				case "DateTime":
					return GetDateFormat() + " " + GetTimeFormat();
				case "Date":
					return GetDateFormat();
				case "Time":
					return GetTimeFormat();
			}
			return string.Empty;
		}

		private string GetDateFormat()
		{
			string dateFormat = Provider.GetSetting<string>("DateFormat");
			if (String.IsNullOrWhiteSpace(dateFormat))
			{
				// A missing or whitespace setting falls back to this two-digit-year date format.
				dateFormat = "yy-MM-dd";
			}
			return dateFormat;
		}

		private string GetTimeFormat()
		{
			string timeFormat = Provider.GetSetting<string>("TimeFormat");
			if (String.IsNullOrWhiteSpace(timeFormat))
			{
				timeFormat = "hh:mm";
			}
			return timeFormat;
		}

		protected override void RenderAttributes(HtmlTextWriter htmlWriter, IVariable variable)
		{
			base.RenderAttributes(htmlWriter, variable);

			RenderMinMaxAttributes(htmlWriter);
			string type = Provider.GetSetting<string>("Type");
			string htmlType = string.Empty;
			switch (type)
			{
				case "DateTime":
					htmlType = "datetime";
					break;
				case "Date":
					htmlType = "date";
					break;
				case "Time":
					htmlType = "time";
					break;
				// Month and any unrecognised type map to a number input.
				default:
					htmlType = "number";
					break;
			}

			htmlWriter.AddAttribute(HtmlTextWriterAttribute.Type, htmlType);
			htmlWriter.AddAttribute("data-datetype", type.ToLowerInvariant());
			if (type.Contains("Date"))
			{
				// The pattern is lowercased with each "yy" pair collapsed: "yy-MM-dd" becomes
				// "y-mm-dd", and "dd/MM/yyyy" becomes "dd/mm/yy".
				htmlWriter.AddAttribute("data-dateformat", GetDateFormat().Replace("yy", "y").ToLowerInvariant());
			}

			if (type.Contains("Time"))
			{
				htmlWriter.AddAttribute("data-timeformat", GetTimeFormat());
			}

			var disabled = Provider.GetSetting<string>("DisabledDates");
			if (!string.IsNullOrEmpty(disabled))
			{
				htmlWriter.AddAttribute("data-disabled-dates", disabled);
			}

			var minValue = Provider.GetSetting<string>("MinValue");
			if (!string.IsNullOrEmpty(minValue))
			{
				// A min that parses is passed through unchanged; otherwise only the keyword
				// TodayValue is emitted, as "0", and any other unparsable text is dropped.
				DateTime? minDate = TryParseDate(minValue);
				if (minDate != DateTime.MinValue)
				{
					htmlWriter.AddAttribute("data-minvalue", minValue);
				}
				else
				{
					if (minValue.Equals("TodayValue"))
					{
						htmlWriter.AddAttribute("data-minvalue", "0");
					}
				}
			}

			var maxValue = Provider.GetSetting<string>("MaxValue");
			if (!string.IsNullOrEmpty(maxValue))
			{
				DateTime? maxDate = TryParseDate(maxValue);
				if (maxDate != DateTime.MinValue)
				{
					// A parsed max is rewritten with the combined format and invariant culture
					// before it is emitted; when that format is empty the raw setting is kept.
					string dateTimeFormat = GetDateTimeFormat();
					if (!string.IsNullOrEmpty(dateTimeFormat))
					{
						maxValue = maxDate.Value.ToString(dateTimeFormat, CultureInfo.InvariantCulture);
					}
					htmlWriter.AddAttribute("data-maxvalue", maxValue);
				}
				else
				{
					if (maxValue.Equals("TodayValue"))
					{
						htmlWriter.AddAttribute("data-maxvalue", "0");
					}
				}
			}
		}

		public override void RenderControl(HtmlTextWriter htmlWriter)
		{
			string type = Provider.GetSetting<string>("Type");
			// Month bypasses the text input entirely; the calendar icon follows the input only for
			// the three date/time types.
			if (type == "Month")
			{
				RenderMonthControl(htmlWriter);
			}
			else
			{
				base.RenderControl(htmlWriter);
				if (type == "DateTime" || type == "Date" || type == "Time")
				{
					RenderFontCalendarIcon(htmlWriter);
				}
			}
		}

		private void RenderFontCalendarIcon(HtmlTextWriter htmlWriter)
		{
			htmlWriter.AddAttribute(HtmlTextWriterAttribute.Class, "calendarIcon");
			htmlWriter.RenderBeginTag(HtmlTextWriterTag.Div);
			htmlWriter.AddAttribute(HtmlTextWriterAttribute.Class, BaseControl.ConcatCssClasses("fa", "fa-calendar"));
			htmlWriter.RenderBeginTag(HtmlTextWriterTag.I);
			htmlWriter.RenderEndTag();
			htmlWriter.RenderEndTag();
		}

		/// <summary>
		/// Renders a select with an empty first option and twelve options valued "01" to "12",
		/// labelled with month names from the control's Culture. A stored "3" or "03" parses to 3
		/// and selects the third option; an empty or unparsable value leaves currentMonth at 0, so
		/// none is selected.
		/// </summary>
		private void RenderMonthControl(HtmlTextWriter htmlWriter)
		{
			IVariable variable = GetFirstVariable();
			string value = GetFirstMentionValue(variable);
			var currentMonth = 0;
			int.TryParse(value, out currentMonth);

			string controlName = GetValidControlName(GetFirstVariable());
			htmlWriter.AddAttribute(HtmlTextWriterAttribute.Name, controlName);
			htmlWriter.AddAttribute(HtmlTextWriterAttribute.Id, controlName);
			htmlWriter.RenderBeginTag(HtmlTextWriterTag.Select);
			htmlWriter.RenderBeginTag(HtmlTextWriterTag.Option);
			htmlWriter.Write(GetThemeText("DropdownEmptyAnswer"));
			htmlWriter.RenderEndTag();
			for (var i = 0; i < 12; ++i)
			{
				if (i + 1 == currentMonth)
				{
					htmlWriter.AddAttribute(HtmlTextWriterAttribute.Selected, "true");
				}
				htmlWriter.AddAttribute(HtmlTextWriterAttribute.Value, (i + 1).ToString("00"));
				htmlWriter.RenderBeginTag(HtmlTextWriterTag.Option);
				htmlWriter.Write(Culture.DateTimeFormat.MonthNames[i]);
				htmlWriter.RenderEndTag();
			}
			htmlWriter.RenderEndTag();
		}

		/// <summary>
		/// Emits min or max as "0" only when the matching setting is exactly TodayValue; dated
		/// bounds reach the client through data-minvalue and data-maxvalue instead.
		/// </summary>
		protected virtual void RenderMinMaxAttributes(HtmlTextWriter htmlWriter)
		{
			RenderDateBoundAttribute(htmlWriter, "MinValue", "min", DateTime.MinValue);
			RenderDateBoundAttribute(htmlWriter, "MaxValue", "max", DateTime.MaxValue);
		}

		private void RenderDateBoundAttribute(HtmlTextWriter htmlWriter, string type, string attribute, DateTime defaultValue)
		{
			var value = Provider.GetSetting<string>(type);
			if (!string.IsNullOrEmpty(value) && value.Equals("TodayValue"))
			{
				htmlWriter.AddAttribute(attribute, "0");
			}
		}

		public override IEnumerable<string> GetJavascriptPrerequisites()
		{
			yield return $"{this.ScriptsBaseDirectory}Text.js";
			yield return $"{this.ScriptsBaseDirectory}DateTime.js";
			yield return $"moment-with-locales.min.js";
		}

		protected override Answer GetAnswerFromForm(IVariable variable)
		{
			Answer answer = base.GetAnswerFromForm(variable);
			// With SetRespondentAppointment on, the base answer is wrapped in a DateSystemAnswer
			// carrying the same type and formats used for rendering; otherwise the base answer is
			// returned as is.
			bool applyRespondentAppointment = Provider.GetSetting<bool>("SetRespondentAppointment");
			if (applyRespondentAppointment)
			{
				string type = Provider.GetSetting<string>("Type");
				string dateFormat = GetDateFormat();
				string timeFormat = GetTimeFormat();

				answer = new DateSystemAnswer(answer: answer, dateType: type, dateFormat: dateFormat, timeFormat: timeFormat);
			}
			return answer;
		}
	}
}
