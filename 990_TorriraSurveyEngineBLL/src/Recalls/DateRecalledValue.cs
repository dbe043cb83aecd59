using System;
using System.Globalization;
using System.Linq;
using Evsano.API.Entities;
using Evsano.API.Enums;
using Evsano.API.SurveyEngine;

namespace Torrira.SurveyEngine.BLL.Recalls
{
	/// <summary>
	/// Represent a DateTime value
	/// </summary>
	class DateRecalledValue : IRecalledValue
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
		/// <param name="_value"></param>
		public DateRecalledValue(DateTime _value, string _stringValue)
		{
			Date = _value;
			StringValue = _stringValue;
		}

		public DateRecalledValue(DateTime _value)
		{
			Date = _value;
			StringValue = _value.ToShortDateString();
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
				case "value":
					return StringValue;
				case "dateformat":
					return Date.ToString(parameters.FirstOrDefault(), CultureInfo.InvariantCulture); // Date format is received in parameter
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
				return Date.ToLongDateString();

			// Code form is whole days since 31 December 1979, so 1 January 1980 gives 1 and
			// earlier dates are negative.
			return (((int)Math.Floor((Date - new DateTime(1979, 12, 31)).TotalDays))).ToString(); // Number of days since 31 December 1979
		}

		public static bool TryParse(string value, string format, out DateRecalledValue date)
		{
			// Parsing is tried only when the value has a date separator or the format has none;
			// otherwise the value is rejected up front.
			if (value.Contains('/') || value.Contains('-') || value.Contains('.') ||
				!(format.Contains('/') || format.Contains('-') || format.Contains('.')))
			{
				DateTime result;
				// Tries the exact format first, then invariant parsing, then current-culture
				// parsing.
				if (DateTime.TryParseExact(value, format, CultureInfo.InvariantCulture, DateTimeStyles.NoCurrentDateDefault, out result) ||
					DateTime.TryParse(value, CultureInfo.InvariantCulture, DateTimeStyles.NoCurrentDateDefault, out result) ||
					//Respect current culture for eg: dd/mm but "/" is not present
					DateTime.TryParse(value, CultureInfo.CurrentCulture, DateTimeStyles.NoCurrentDateDefault, out result))
				{
					// Values that carry a time of day, or only a time with no date, are rejected
					// so they can be handled as date-time or time instead.
					if (result.Date != DateTime.MinValue.Date &&
						result.Hour == 0 && result.Minute == 0 && result.Second == 0 && result.Millisecond == 0)
					{
						date = new DateRecalledValue(result, value);
						return true;
					}
				}
			}
			date = null;
			return false;
		}
	}
}
