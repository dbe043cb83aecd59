/*
 * Holds a start and end moment; both default to DateTime.MinValue, so an unset bound reads as that
 * value.
 */
using System;

namespace Torrira.Reporting
{
    [Serializable()]
    public class FilterDateTimeRange
    {
        DateTime startDate = DateTime.MinValue;
        DateTime endDate = DateTime.MinValue;

        public DateTime StartDate { get { return startDate; } set { startDate = value; } }
        public DateTime EndDate { get { return endDate; } set { endDate = value; } }
    }
}
