/*
 * Static DateTime helpers that parse compact digit strings, use 1899-12-31 as a "no value"
 * sentinel with checks against it, and convert a DateTime to and from milliseconds counted from
 * DateTime.MinValue.
 */
using System;
using System.Data.Common;
using System.Data.SqlClient;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Globalization;

namespace Torrira.Common.DateAndTime
{
    public class Tools
    {
        private Tools()
        {
        }

        public static DateTime GetInterviewerDateTimeFromString(string _value)
        {
            
            // The trimmed length picks the format: 4 is "yyyy", 6 "yyyyMM", 8 "yyyyMMdd", 10
            // "yyyyMMddHH", and any other length "yyyyMMddHHmm"; for example, "20240315" gives 15
            // March at midnight.
            string dateTimeFormat;
            dateTimeFormat = "yyyyMMddHHmm";
            _value = _value.Trim();
            if (_value.Length == 4)
            {
                dateTimeFormat = "yyyy";
            }
            else if (_value.Length == 6)
            {
                dateTimeFormat = "yyyyMM";
            }
            else if (_value.Length == 8)
            {
                dateTimeFormat = "yyyyMMdd";
            }
            else if (_value.Length == 10)
            {
                dateTimeFormat = "yyyyMMddHH";
            }

            DateTime parsedDate;
            // The success flag is discarded, so a failed parse returns DateTime.MinValue.
            DateTime.TryParseExact(_value, dateTimeFormat, CultureInfo.CurrentCulture, DateTimeStyles.AllowWhiteSpaces, out parsedDate);
            return parsedDate;
        }

        public static DateTime EmptyDateTime()
        {
            return Convert.ToDateTime("1899-12-31T00:00:00");
        }

        public static bool HasDateInfo(DateTime d)
        {
            // Any year up to 1899, including EmptyDateTime and DateTime.MinValue, counts as no
            // date.
            return d.Year > 1899;
        }
        public static bool HasTimeInfo(DateTime d)
        {
            // Exact midnight counts as no time, and milliseconds are ignored.
            return (d.Hour > 0 || d.Minute > 0 || d.Second > 0);
        }

        public static bool HasDateTimeInfo(DateTime d)
        {
            return HasDateInfo(d) || HasTimeInfo(d);
        }    


        public static double ElapsedTime(DateTime _dateTime)
        {

            // DateTime.MinValue is zero ticks, so this is the whole tick count in milliseconds,
            // which GetDateTime turns back into a DateTime.
            TimeSpan diff = _dateTime - DateTime.MinValue;
            return diff.TotalMilliseconds;
        }

        public static DateTime GetDateTime(double _totalMilliseconds)
        {
            TimeSpan elapsedSpan = TimeSpan.FromMilliseconds(_totalMilliseconds);
            return (DateTime.MinValue + elapsedSpan);
        }
    }
}
