/*
 * Converts text to dates and booleans for TypeDescriptor-based conversion. CustomDateConverter
 * accepts any date pattern of the current UI culture or of DateTimeAnswerConverter, and returns a
 * normalized date string. CustomBooleanConverter maps yes/no, true/false and 1/0 text to a bool.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.Linq;

using Evsano.API.SurveyEngine;
using Evsano.Framework.Configuration;

namespace Evsano.Utilities
{
	public class CustomDateConverter : TypeConverter
	{
		/// <summary>
		/// The list is rebuilt on every call, so a change of CurrentUICulture takes effect at once.
		/// Culture patterns come first, then the answer-converter formats.
		/// </summary>
		private string[] GetDateFormats()
		{
			var defaultFormats = CultureInfo.CurrentUICulture.DateTimeFormat.GetAllDateTimePatterns().ToList();
			var anwerConverterFormats = DateTimeAnswerConverter.GetAllDatetimeAnwerFormats().ToList();

			defaultFormats.AddRange(anwerConverterFormats);
			return defaultFormats.ToArray();
		}

		public override bool IsValid(ITypeDescriptorContext context, object value)
		{
			// Null counts as valid. A non-string value makes this cast throw InvalidCastException.
			string sValue = value != null ? (string)value : null;

			//first check standard dateTime format
			bool isValid = sValue == null ||
					DateTime.TryParseExact(sValue, GetDateFormats(), CultureInfo.InvariantCulture, DateTimeStyles.None, out DateTime dtValue);

			return isValid;
		}

		public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
		{
			string sValue = value != null ? (string)value : null;

			if (sValue != null && DateTime.TryParseExact(sValue, GetDateFormats(), CultureInfo.InvariantCulture, DateTimeStyles.None, out DateTime dtValue))
			{
				if (ConfigManager.ApplicationConfig.GetBoolean("ForcePanelAttributeDateFormatToyymmdd", false))
				{
					return dtValue.ToString("yyyyMMdd");
				}
				else
				{
					// Without the setting, a value is rewritten as month/day/four-digit year only
					// when it is not MinValue and falls exactly at midnight. A parsed value that
					// carries a time is returned as the caller's original string.
					return (dtValue != DateTime.MinValue && dtValue.TimeOfDay == new TimeSpan(0, 0, 0)) ? dtValue.ToString("MM/dd/yyyy") : value;
				}
			}

			// Null input and unparsable text both give null.
			return null;
		}
	}

	public class CustomBooleanConverter : TypeConverter
	{
		private string sValue = string.Empty;

		public override bool IsValid(ITypeDescriptorContext context, object value)
		{
			sValue = value != null ? ((string)value).ToLower() : null;

			// The comparison is made on the lowercased text, so "YES" and "No" pass, but text with
			// surrounding spaces does not.
			return sValue != null && (sValue == "true" || sValue == "false" || sValue == "yes" || sValue == "no" || sValue == "1" || sValue == "0");
		}

		public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
		{
			sValue = value != null ? ((string)value).ToLower() : null;

			return sValue != null && (sValue == "true" || sValue == "yes" || sValue == "1");
		}
	}
}
