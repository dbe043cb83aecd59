using System;
using System.Linq;
using Evsano.API.Entities;
using Evsano.API.Enums;
using Evsano.API.SurveyEngine;
using Evsano.Resources;
using Torrira.SurveyEngine.BLL.Context;
using System.Globalization;

namespace Torrira.SurveyEngine.BLL.Recalls
{
	/// <summary>
	/// Represent a DateTime value
	/// </summary>
	class DateTimeRecalledValue : IRecalledValue
	{
		/// <summary>
		/// The date value exposed as DateTime
		/// </summary>
		public DateTime Date { get; private set; }

		/// <summary>
		/// The original string value (useful as DateTime.ToString() do not give the same result as the original value)
		/// </summary>
		public string StringValue { get; private set; }

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="value"></param>
		public DateTimeRecalledValue(DateTime value, string _stringValue)
		{
			Date = value;
			StringValue = _stringValue;
		}

		public DateTimeRecalledValue(DateTime value)
		{
			Date = value;
			StringValue = value.ToShortDateString() + " " + value.ToShortTimeString();
		}

		/// <summary>
		/// Evaluate a recall property translating the property name and parameters received from language parser to property / object
		/// </summary>
		/// <param name="property">Property name that has been received</param>
		/// <param name="parameters">Property parameters (0 or 1 expected : the format string for DateTimeField.ToString(string format) function)</param>
		/// <returns>An object representing the recalled value</returns>
		public object EvaluateProperty(RecallMode mode, string property, params string[] parameters)
		{
			switch (property.ToLowerInvariant())
			{
				case "code":
					return ToString(RecallMode.Code);
				case "text":
					return ToString(RecallMode.Text);
				case "year":
					return Date.Year;
				case "month":
					return new MonthRecalledValue(Date.Month);
				case "day":
					return Date.Day;
				case "hour":
					return Date.Hour;
				case "minute":
					return Date.Minute;
				case "second":
					return Date.Second;
				case "value":
					return StringValue;
				case "dateformat":
					// Unlike DateRecalledValue, this formats with the current culture.
					return Date.ToString(parameters.FirstOrDefault()); // Date format is received in parameter
				default:
					throw new InvalidRecallProperty("Date", property);
			}
		}

		public override string ToString()
		{
			return ToString(RecallMode.Code);
		}

		public string ToString(RecallMode mode)
		{
			if (mode == RecallMode.Text)
				return Date.ToString("F");

			// Code form is whole seconds since 31 December 1979; long avoids overflow since the
			// count passes int range after about 68 years.
			return (((long)Math.Floor((Date - new DateTime(1979, 12, 31)).TotalSeconds))).ToString(); // Number of seconds since 31 December 1979
		}

		/// <summary>
		/// No time-of-day check is made here, so a date-only value also parses as a date-time at
		/// midnight.
		/// </summary>
		public static bool TryParse(string value, string format, out DateTimeRecalledValue date)
		{
			if (value.Contains('/') || value.Contains('-') || value.Contains('.') ||
				!(format.Contains('/') || format.Contains('-') || format.Contains('.')))
			{
				DateTime result;
				if (DateTime.TryParseExact(value, format, CultureInfo.InvariantCulture, DateTimeStyles.None, out result) ||
					DateTime.TryParse(value, CultureInfo.InvariantCulture, DateTimeStyles.None, out result) ||
					//Respect current culture for eg: dd/mm but "/" is not present
					DateTime.TryParse(value, CultureInfo.CurrentCulture, DateTimeStyles.None, out result))
				{
					date = new DateTimeRecalledValue(result, value);
					return true;
				}
			}
			date = null;
			return false;
		}
	}
}
