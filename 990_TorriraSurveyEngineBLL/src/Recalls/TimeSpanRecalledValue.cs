/*
 * Wraps a duration as a recalled value. The code form gives whole seconds, and the text form gives
 * hours:minutes:seconds with the hours not capped at 24. The hour, minute and second properties
 * return the total duration in that unit as an integer.
 */
using System;
using System.Linq;
using Evsano.API.Enums;

namespace Torrira.SurveyEngine.BLL.Recalls
{
    internal class TimeSpanRecalledValue : IRecalledValue
    {
        private TimeSpan timespan;

        public TimeSpanRecalledValue(TimeSpan _value)
        {
            this.timespan = _value;
        }

        #region IRecalledValue Members

        public object EvaluateProperty(RecallMode _mode, string _property, params string[] _params)
        {
            switch (_property.ToLowerInvariant())
            {
                case "code":
                    return this.ToString(RecallMode.Code);

                case "text":
                    return this.ToString(RecallMode.Text);

                case "hour":
                    // Convert.ToInt32 rounds to the nearest even integer rather than flooring, so
                    // 1.5 hours gives 2 and 2.5 hours gives 2, unlike the floored hours in the
                    // text form.
                    return Convert.ToInt32(this.timespan.TotalHours);

                case "minute":
                    return Convert.ToInt32(this.timespan.TotalMinutes);

                case "second":
                    return Convert.ToInt32(this.timespan.TotalSeconds);

                case "dateformat":
                    // With no parameter, FirstOrDefault yields null, and TimeSpan.ToString uses
                    // its default format.
                    return this.timespan.ToString(_params.FirstOrDefault());

                default:
                    throw new InvalidRecallProperty("TimeSpan", _property);
            }
        }

        #endregion IRecalledValue Members

        public override string ToString()
        {
            return this.ToString(RecallMode.Code);
        }

        public string ToString(RecallMode _mode)
        {
            if (_mode == RecallMode.Text)
            {
                // Whole days are folded into hours, so a span of 1 day, 2 hours, 5 minutes and 9
                // seconds reads 26:05:09.
                Int32 hours = (Int32)Math.Floor(this.timespan.TotalHours);
                return String.Format("{0}:{1:00}:{2:00}", hours, this.timespan.Minutes, this.timespan.Seconds);
            }

            // Fractions of a second are dropped, so 90.9 seconds gives 90.
            return ((Int32)Math.Floor(this.timespan.TotalSeconds)).ToString();
        }
    }
}
