using System;

namespace Torrira.Util
{
    /// <summary>
    /// A period as the respondent filters keep it: a start and an end moment, either of which may be
    /// left open (null). The filters convert it to Torrira.Common.DateAndTime.DateTimeRange when
    /// they build their SQL.
    /// </summary>
    [Serializable]
    public class DateTimeRange
    {
        public DateTimeRange()
        {
        }

        public DateTimeRange(DateTime? startDate, DateTime? endDate)
        {
            StartDate = startDate;
            EndDate = endDate;
        }

        public DateTime? StartDate { get; set; }

        public DateTime? EndDate { get; set; }
    }
}
