/*
 * Wraps a time of day as a recalled value with both a DateTimeOffset and display text. The code
 * form is whole seconds since midnight, and the text form is the current culture's short time.
 * TryParse accepts only strings that contain a colon and parse to a time with no date part. It
 * keeps the caller's original string for the value property.
 */
using System;
using System.Globalization;
using System.Linq;
using Evsano.API.Enums;

namespace Torrira.SurveyEngine.BLL.Recalls
{
    internal class TimeRecalledValue : IRecalledValue
    {
        public TimeRecalledValue(DateTimeOffset value)
        {
            this.Time = value;
            // The "t" pattern uses the current culture's short time format.
            StringValue = value.ToString("t");
        }

        public TimeRecalledValue(DateTime value, String _stringValue)
        {
            this.Time = value;
            // The caller's string is kept as given, so the value property returns exactly what was
            // parsed.
            StringValue = _stringValue;
        }
        #region Properties

        public DateTimeOffset Time { get; private set; }
        public String StringValue { get; private set; }

        #endregion Properties

        #region IRecalledValue Members

        public object EvaluateProperty(RecallMode mode, String property, params String[] parameters)
        {
            switch (property.ToLowerInvariant())
            {
                case "code":
                    return this.ToString(RecallMode.Code);

                case "text":
                    return this.ToString(RecallMode.Text);

                case "hour":
                    return this.Time.Hour;

                case "minute":
                    return this.Time.Minute;

                case "second":
                    return this.Time.Second;

                case "value":
                    return StringValue;

                case "dateformat":
                    // With no parameter, FirstOrDefault yields null, and ToString then uses the
                    // default format.
                    return this.Time.ToString(parameters.FirstOrDefault());

                default:
                    throw new InvalidRecallProperty("Time", property);
            }
        }

        #endregion IRecalledValue Members

        public override String ToString()
        {
            return this.ToString(RecallMode.Code);
        }

        public String ToString(RecallMode mode)
        {
            if (mode == RecallMode.Text)
            {
                return this.Time.ToString("t");
            }

            // Fractional seconds are dropped, so 13:45:30.7 gives 49530.
            return ((Int32)(Math.Floor(this.Time.TimeOfDay.TotalSeconds))).ToString();
        }

        public static bool TryParse(string value, string format, out TimeRecalledValue time)
        {
            // Input without a colon is rejected before any parsing is tried.
            if (value.Contains(':'))
            {
                DateTime dateTime;
                // Three attempts are made in turn: the exact format, then invariant-culture
                // parsing, then current-culture parsing. All three read the input as UTC and leave
                // the date at 0001-01-01 when none is given.
                if (DateTime.TryParseExact(value, format, CultureInfo.InvariantCulture,
                    DateTimeStyles.NoCurrentDateDefault | DateTimeStyles.AdjustToUniversal | DateTimeStyles.AssumeUniversal, out dateTime) ||
                    DateTime.TryParse(value, CultureInfo.InvariantCulture, DateTimeStyles.NoCurrentDateDefault | DateTimeStyles.AdjustToUniversal | DateTimeStyles.AssumeUniversal, out dateTime) ||
                    DateTime.TryParse(value, CultureInfo.CurrentCulture, DateTimeStyles.NoCurrentDateDefault | DateTimeStyles.AdjustToUniversal | DateTimeStyles.AssumeUniversal, out dateTime))
                {
                    // A result carrying a real date means the input included one, so only pure
                    // times are accepted.
                    if (dateTime.Date == new DateTime(1, 1, 1))
                    {
                        time =  new TimeRecalledValue(dateTime, value);
                        return true;
                    }
                }
            }

            time = null;
            return false;
        }
    }
}
