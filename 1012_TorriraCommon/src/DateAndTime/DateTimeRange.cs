using System;

namespace Torrira.Common.DateAndTime
{
    /// <summary>
    /// A period given by a start and an end, each with a date part and a time part that may be
    /// set or not. An unset part holds Tools.EmptyDateTime(), so the Has...Info tests of Tools apply.
    /// </summary>
    [Serializable]
    public class DateTimeRange
    {
        private DateTime startDate = Tools.EmptyDateTime();
        private DateTime startTime = Tools.EmptyDateTime();
        private DateTime endDate = Tools.EmptyDateTime();
        private DateTime endTime = Tools.EmptyDateTime();

        public DateTime StartDate() { return startDate; }
        public DateTime StartTime() { return startTime; }
        public DateTime EndDate() { return endDate; }
        public DateTime EndTime() { return endTime; }

        /// <summary>Keeps the date of the value.</summary>
        public void SetStartDate(DateTime _value) { startDate = _value.Date; }
        /// <summary>Keeps the time of day of the value.</summary>
        public void SetStartTime(DateTime _value) { startTime = Tools.EmptyDateTime() + _value.TimeOfDay; }
        public void SetEndDate(DateTime _value) { endDate = _value.Date; }
        public void SetEndTime(DateTime _value) { endTime = Tools.EmptyDateTime() + _value.TimeOfDay; }

        public bool HasStartDateInfo() { return Tools.HasDateInfo(startDate); }
        public bool HasStartTimeInfo() { return Tools.HasTimeInfo(startTime); }
        public bool HasEndDateInfo() { return Tools.HasDateInfo(endDate); }
        public bool HasEndTimeInfo() { return Tools.HasTimeInfo(endTime); }
    }
}
