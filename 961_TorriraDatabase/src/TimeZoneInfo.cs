using System;

namespace Torrira.Database {
    /// <summary>
    /// Represents a timezone information.
    /// </summary>
    public class TimeZoneInfo {
        /// <summary>
        /// Represents a daylight saving time day of the month.
        /// </summary>
        private int dstDay;
        /// <summary>
        /// Represents a daylight saving time month.
        /// </summary>
        private int dstMonth;
        /// <summary>
        /// Represents a standard time day of the month.
        /// </summary>
        private int stdDay;
        /// <summary>
        /// Represents a standard time month.
        /// </summary>
        private int stdMonth;

        /// <summary>
        /// Represents a GMT bias.
        /// </summary>
        private double gmtBias;
        /// <summary>
        /// Represents a daylight saving time bias.
        /// </summary>
        private double dstBias;
        /// <summary>
        /// Represents a Daylight saving time active or not.
        /// </summary>
        private bool dstActive;

        /// <summary>
        /// Initializes a timezoneinfo instance
        /// </summary>
        private TimeZoneInfo() {
        }
        /// <summary>
        /// Initializes a time zone info instance with predetermined  data.
        /// </summary>
        /// <param name="_dtsDay"></param>
        /// <param name="_dtsMonth"></param>
        /// <param name="_stdDay"></param>
        /// <param name="_stdMonth"></param>
        /// <param name="_gmtBias"></param>
        /// <param name="_dstBias"></param>
        /// <param name="_dstActive"></param>
        public TimeZoneInfo(int _dtsDay, int _dtsMonth, int _stdDay, int _stdMonth, double _gmtBias, double _dstBias, bool _dstActive) {
            this.dstDay = _dtsDay;
            this.dstMonth = _dtsMonth;
            this.stdDay = _stdDay;
            this.stdMonth = _stdMonth;

            this.gmtBias = _gmtBias;
            this.dstBias = _dstBias;
            this.dstActive = _dstActive;
        }

        /// <summary>
        /// Represents a property to access daylight save time day.
        /// </summary>
        public int DstDay {
            get { return this.dstDay; }
            set { this.dstDay = value; }
        }
        /// <summary>
        /// Represents a property to access daylight save time month.
        /// </summary>
        public int DstMonth {
            get { return this.dstMonth; }
            set { this.dstMonth = value; }
        }
        /// <summary>
        /// Represents a property to access standard time day.
        /// </summary>
        public int StdDay {
            get { return this.stdDay; }
            set { this.stdDay = value; }
        }
        /// <summary>
        /// Represents a property to access standard time month.
        /// </summary>
        public int StdMonth {
            get { return this.stdMonth; }
            set { this.stdMonth = value; }
        }
        /// <summary>
        /// Represents a property to access GMT bias.
        /// </summary>
        public double GmtBias {
            get { return this.gmtBias; }
            set { this.gmtBias = value; }
        }
        /// <summary>
        /// Represents a property to access DST bias.
        /// </summary>
        public double DstBias {
            get { return this.dstBias; }
            set { this.dstBias = value; }
        }
        /// <summary>
        /// Represents a property to determine whether DST is active or not.
        /// </summary>
        public bool DstActive {
            get { return this.dstActive; }
            set { this.dstActive = value; }
        }
        /// <summary>
        /// Gets the daylight saving date.
        /// </summary>
        /// <returns></returns>
        public DateTime GetDstDate() {
            // Always evaluated in 2009, so the result shows the rule, not the date for any other
            // year.
            return GetSundayDate(2009, this.dstMonth, this.dstDay);
        }
        /// <summary>
        /// Gets the standard time date.
        /// </summary>
        /// <returns></returns>
        public DateTime GetStdDate() {
            return GetSundayDate(2009, this.stdMonth, this.stdDay);
        }
        /// <summary>
        /// Determines whether DST should be applied or not based on given date.
        /// </summary>
        /// <param name="_sourceDateTime">the date</param>
        /// <returns>true if DST should be applied; otherwise false</returns>
        private bool IsUseDst(DateTime _sourceDateTime) {
            // A zero DST bias means no shift at all, regardless of dstActive, which this check
            // does not consult.
            if (this.dstBias == 0d) { return false; }

            var year = _sourceDateTime.Year;
            // Both boundaries are Sundays at midnight in the same year as the date being tested.
            var std = GetSundayDate(year, this.stdMonth, this.stdDay);
            var dst = GetSundayDate(year, this.dstMonth, this.dstDay);
            var result = false;
            // Northern-style rule: DST start precedes the return to standard, so DST is the span
            // between them. Otherwise (southern rule) DST wraps the year end, e.g. dst in October
            // and std in April gives DST before April or from October on.
            if (std > dst)
            {
                if (_sourceDateTime >= dst && _sourceDateTime < std) { result = true; }
            }
            else
            {
                if (_sourceDateTime < std || _sourceDateTime >= dst) { result = true; }
            }
            return result;
        }
        /// <summary>
        /// Gets a specific sunday date for specified year and month.
        /// </summary>
        /// <param name="_year">the year</param>
        /// <param name="_month">the month</param>
        /// <param name="_sundayindex">the sunday occurrence in that month, 1 to 5</param>
        /// <returns>a date</returns>
        private static DateTime GetSundayDate(int _year, int _month, int _sundayindex) {
            // The month must be 1 to 12, or the DateTime constructor throws.
            DateTime firstDayOfMonth = new DateTime(_year, _month, 1, 0, 0, 0);
            int dayofweek;
            // Indexes 1 to 4 count forward from the first Sunday; for example, a month starting on
            // Wednesday (3) moves 4 days to reach Sunday the 5th, and index 2 gives the 12th.
            if (_sundayindex < 5) {
                dayofweek = (int)firstDayOfMonth.DayOfWeek;
                if (dayofweek == 0) {
                    return firstDayOfMonth.AddDays(7 * (_sundayindex - 1));
                }
                else {
                    firstDayOfMonth = firstDayOfMonth.AddDays(7 - dayofweek);
                    return firstDayOfMonth.AddDays(7 * (_sundayindex - 1));
                }
            }
            else {
                // Index 5 or more means the last Sunday. One minute before the next month keeps
                // the 23:59 time, so the result is the last Sunday at 23:59, not midnight.
                DateTime lastDayOfMonth = firstDayOfMonth.AddMonths(1).AddMinutes(-1d);
                dayofweek = (int)lastDayOfMonth.DayOfWeek;
                if (dayofweek == 0) {
                    return lastDayOfMonth;
                }
                else {
                    return lastDayOfMonth.AddDays(0 - dayofweek);
                }
            }
        }
        /// <summary>
        /// Converts from a UTC date
        /// </summary>
        /// <param name="_sourceDateTime">the UTC date</param>
        /// <returns>a converted date</returns>
        public DateTime FromUTC(DateTime _sourceDateTime) {
            // The bias is in hours; 5.5 becomes 330 minutes. DST is then decided on the shifted
            // local time, not the UTC input.
            _sourceDateTime = _sourceDateTime.AddMinutes(this.gmtBias * 60d);
            if (IsUseDst(_sourceDateTime))
            {
                return _sourceDateTime.AddMinutes(this.dstBias * 60d);
            }
            else
            {
                return _sourceDateTime;
            }
        }
        /// <summary>
        /// Converts to a UTC date
        /// </summary>
        /// <param name="_sourceDateTime">the local date</param>
        /// <returns>a converted date</returns>
        public DateTime ToUTC(DateTime _sourceDateTime) {
            // DST is decided from the local input, then both biases are subtracted; near a
            // switch-over this is not always the exact inverse of FromUTC.
            double gmtDouble = 0d - this.GmtBias;
            double dstDouble = 0d - this.DstBias;

            if (IsUseDst(_sourceDateTime))
                return _sourceDateTime.AddMinutes(gmtDouble * 60d).AddMinutes(dstDouble * 60d);
            else
                return _sourceDateTime.AddMinutes(gmtDouble * 60d);
        }
    }
}
