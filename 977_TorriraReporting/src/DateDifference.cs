using System;

namespace Torrira.Reporting
{
    /// <summary>
    /// Calendar difference between two dates, in whole years, months and days, whichever of the two
    /// is the later one.
    /// </summary>
    public class DateDifference
    {
        public DateDifference(DateTime _first, DateTime _second)
        {
            DateTime from = _first < _second ? _first : _second;
            DateTime to = _first < _second ? _second : _first;
            int months = (to.Year - from.Year) * 12 + to.Month - from.Month;
            if (to.Day < from.Day)
            {
                months--;
            }
            Years = months / 12;
            Months = months % 12;
            Days = (to - from.AddMonths(months)).Days;
        }

        public int Years { get; }
        public int Months { get; }
        public int Days { get; }
    }
}
