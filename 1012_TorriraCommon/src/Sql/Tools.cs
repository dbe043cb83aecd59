using System;
using System.Globalization;
using Torrira.Common.DateAndTime;

namespace Torrira.Common.Sql
{
    /// <summary>
    /// Helpers that put WHERE conditions together for the generated respondent queries.
    /// </summary>
    public class Tools
    {
        private Tools()
        {
        }

        public static string ConcatSqlCondition(string _where, string _condition)
        {
            return ConcatSqlCondition(_where, _condition, false, true);
        }

        public static string ConcatSqlCondition(string _where, string _condition, bool _useOr)
        {
            return ConcatSqlCondition(_where, _condition, _useOr, true);
        }

        /// <summary>
        /// Adds the condition to the clause with AND (or OR). A blank condition leaves the clause as
        /// it is; _enclose puts the condition in parentheses so its own ORs stay inside it.
        /// </summary>
        public static string ConcatSqlCondition(string _where, string _condition, bool _useOr, bool _enclose)
        {
            if (string.IsNullOrWhiteSpace(_condition))
                return _where ?? string.Empty;
            string condition = _enclose ? "(" + _condition.Trim() + ")" : _condition.Trim();
            if (string.IsNullOrWhiteSpace(_where))
                return condition;
            return _where + (_useOr ? " or " : " and ") + condition;
        }

        /// <summary>
        /// A range on the whole date and time: the start (its time, or 00:00:00) and the end (its
        /// time, or 23:59:59) are compared with the field as the user's time zone sees it, through
        /// the database function dbo.VX_fn_FromUTC. A side with no date is left open; "" when both are.
        /// </summary>
        public static string BuildDateRangeSqlCondition(string _fieldName, DateTimeRange _range, int _userTimeZone)
        {
            if (_range == null)
                return string.Empty;
            string field = LocalField(_fieldName, _userTimeZone);
            string condition = string.Empty;
            if (_range.HasStartDateInfo())
            {
                DateTime start = _range.StartDate().Date + (_range.HasStartTimeInfo() ? _range.StartTime().TimeOfDay : TimeSpan.Zero);
                condition = ConcatSqlCondition(condition, field + ">=" + Literal(start, "yyyy-MM-ddTHH:mm:ss"), false, false);
            }
            if (_range.HasEndDateInfo())
            {
                DateTime end = _range.EndDate().Date + (_range.HasEndTimeInfo() ? _range.EndTime().TimeOfDay : new TimeSpan(23, 59, 59));
                condition = ConcatSqlCondition(condition, field + "<=" + Literal(end, "yyyy-MM-ddTHH:mm:ss"), false, false);
            }
            return condition;
        }

        /// <summary>
        /// The dates and the times of day are tested apart: the field's date must lie between the two
        /// dates and its time of day between the two times, so 08:00-12:00 from the 1st to the 5th
        /// means those hours on each of those days.
        /// </summary>
        public static string BuildDateTimeTreatedSeperatelyRangeSqlCondition(string _fieldName, DateTimeRange _range, int _userTimeZone)
        {
            if (_range == null)
                return string.Empty;
            string field = LocalField(_fieldName, _userTimeZone);
            string condition = string.Empty;
            if (_range.HasStartDateInfo())
                condition = ConcatSqlCondition(condition, "CONVERT(date," + field + ")>=" + Literal(_range.StartDate(), "yyyy-MM-dd"), false, false);
            if (_range.HasEndDateInfo())
                condition = ConcatSqlCondition(condition, "CONVERT(date," + field + ")<=" + Literal(_range.EndDate(), "yyyy-MM-dd"), false, false);
            if (_range.HasStartTimeInfo())
                condition = ConcatSqlCondition(condition, "CONVERT(time," + field + ")>=" + Literal(_range.StartTime(), "HH:mm:ss"), false, false);
            if (_range.HasEndTimeInfo())
                condition = ConcatSqlCondition(condition, "CONVERT(time," + field + ")<=" + Literal(_range.EndTime(), "HH:mm:ss"), false, false);
            return condition;
        }

        /// <summary>
        /// The number of whole days from the field's date, seen in the user's time zone (UTC when
        /// none), to today there lies between _minDays and _maxDays; -1 leaves that side open, and
        /// "" is returned when both are.
        /// </summary>
        public static string BuildDateDiffInDaysCondition(string _fieldName, int _minDays, int _maxDays, TimeZoneInfo _userTimeZone)
        {
            TimeZoneInfo zone = _userTimeZone ?? TimeZoneInfo.Utc;
            DateTime now = DateTime.UtcNow;
            int offset = (int)zone.GetUtcOffset(now).TotalMinutes;
            string days = "DATEDIFF(day,DATEADD(minute," + offset.ToString(CultureInfo.InvariantCulture) + "," + _fieldName + "),"
                + Literal(TimeZoneInfo.ConvertTimeFromUtc(now, zone).Date, "yyyy-MM-dd") + ")";
            string condition = string.Empty;
            if (_minDays >= 0)
                condition = ConcatSqlCondition(condition, days + ">=" + _minDays.ToString(CultureInfo.InvariantCulture), false, false);
            if (_maxDays >= 0)
                condition = ConcatSqlCondition(condition, days + "<=" + _maxDays.ToString(CultureInfo.InvariantCulture), false, false);
            return condition;
        }

        private static string LocalField(string _fieldName, int _userTimeZone)
        {
            return "dbo.VX_fn_FromUTC(" + _fieldName + "," + _userTimeZone.ToString(CultureInfo.InvariantCulture) + ")";
        }

        private static string Literal(DateTime _value, string _format)
        {
            return "'" + _value.ToString(_format, CultureInfo.InvariantCulture) + "'";
        }
    }
}
