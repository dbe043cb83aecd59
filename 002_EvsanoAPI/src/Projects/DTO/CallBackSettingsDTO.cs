/*
 * Holds call-back settings and a call-back calendar whose disabled dates can be read or written as
 * one comma-separated string. The rule, shift and time-slot classes each repeat part of
 * CallBackSettingsDTO's property names. DisabledDatesJSON is only a view over DisabledDates and
 * keeps no state of its own.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Evsano.API.Projects.DTO
{
    public class CallBackSettingsDTO
    {
        public int CounterMaximum { get; set; }
        public int PriorityForFreshSample { get; set; }
        public bool CyclePhoneNumbers { get; set; }
        public bool CircularCycle { get; set; }
        public CallBackCalendarDTO Calendar { get; set; }
        public string TimeZone { get; set; }
        public TimeSlotCounterFullEnum OnTimeSlotsCounterFull { get; set; }
    }

    public class CallBackRuleSettingsDTO
    {
        public int CounterMaximum { get; set; }
        public int PriorityForFreshSample { get; set; }
        public bool CyclePhoneNumbers { get; set; }
        public bool CircularCycle { get; set; }
    }

    public class CallBackShiftSettingsDTO
    {
        public string TimeZone { get; set; }
    }

    public class CallBackTimeSlotSettingsDTO
    {
        public TimeSlotCounterFullEnum OnTimeSlotsCounterFull { get; set; }
    }

    public class CallBackCalendarDTO
    {
        public DateTime? From { get; set; }
        public DateTime? To { get; set; }
        public int TimeZone { get; set; }
        public bool Sunday { get; set; }
        public bool Monday { get; set; }
        public bool Tuesday { get; set; }
        public bool Wednesday { get; set; }
        public bool Thursday { get; set; }
        public bool Friday { get; set; }
        public bool Saturday { get; set; }
        public IEnumerable<DateTime> DisabledDates { get; set; }
        public string DisabledDatesJSON
        {
            get
            {
                if (DisabledDates != null && DisabledDates.Count() > 0)
                {
                    // Each date is formatted with the current culture's "d" short-date pattern, so
                    // any time of day is dropped. Two dates become their two short dates joined by
                    // one comma.
                    return string.Join(",", DisabledDates.Select(d => d.ToString("d")));
                }

                return string.Empty;
            }
            set
            {
                // A null or empty value leaves DisabledDates as it was.
                if (!string.IsNullOrEmpty(value))
                {
                    // Select is lazy, so DateTime.Parse runs, and any parse error is thrown, only
                    // when DisabledDates is enumerated. It parses with the current culture, which
                    // matches the getter's format.
                    DisabledDates = value.Split(',').Select(d => DateTime.Parse(d));
                }
            }
        }
    }
}
