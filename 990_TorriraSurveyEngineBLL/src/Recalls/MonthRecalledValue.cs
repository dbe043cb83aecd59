/*
 * Wraps a month number as a recalled value. The code property and the default string give the
 * number as digits, and the text property gives the current culture's month name.
 */
using System;
using Evsano.API.Enums;

namespace Torrira.SurveyEngine.BLL.Recalls
{
    internal class MonthRecalledValue : IRecalledValue
    {
        public MonthRecalledValue(Int32 _month)
        {
            this.Month = _month;
        }

        public Int32 Month { get; private set; }

        #region IRecalledValue Members

        public object EvaluateProperty(RecallMode _mode, string _property, params string[] _params)
        {
            // Property names are matched case-insensitively, and any name other than code or text
            // throws InvalidRecallProperty.
            switch (_property.ToLowerInvariant())
            {
                case "code":
                    return this.ToString(RecallMode.Code);

                case "text":
                    return this.ToString(RecallMode.Text);

                default:
                    throw new InvalidRecallProperty("Month", _property);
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
                // The month is treated as 1-based, so 3 reads index 2. MonthNames has 13 entries,
                // so a value outside 1 to 13 throws.
                return System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat.MonthNames[this.Month - 1];
            }

            return this.Month.ToString();
        }
    }
}
