/*
 * Data contracts for callback configuration. CallBackSettings bundles everything in one object:
 * the rule fields also found in CallBackRuleSettings, the time-slot field of
 * CallBackTimeSlotSettings, a CallBackCalendar and a time zone name. CallBackShiftSettings holds
 * only that name. Each copied property carries the same InstalationItem Section and Ident pair as
 * its twin, so an edit to one class should be repeated in the other.
 */
using CommandCenter.API.Attributes;
using CommandCenter.API.Enums;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.Serialization;

namespace CommandCenter.API.Definition.Settings
{
    /// <summary>
    /// CallBackCalendar describes when callbacks may be placed: an optional From/To window, one
    /// flag per weekday and a list of excluded dates. Its TimeZone is an int, unlike the string
    /// TimeZone on CallBackSettings and CallBackShiftSettings.
    /// </summary>
    [DataContract]
    public class CallBackCalendar
    {
        /// <summary>
        /// Both bounds are nullable, so either end of the window can be left open.
        /// </summary>
        [DataMember]
        public DateTime? From { get; set; }
        [DataMember]
        public DateTime? To { get; set; }
        [DataMember]
        public int TimeZone { get; set; }
        [DataMember]
        public bool Sunday { get; set; }
        [DataMember]
        public bool Monday { get; set; }
        [DataMember]
        public bool Tuesday { get; set; }
        [DataMember]
        public bool Wednesday { get; set; }
        [DataMember]
        public bool Thursday { get; set; }
        [DataMember]
        public bool Friday { get; set; }
        [DataMember]
        public bool Saturday { get; set; }
        /// <summary>
        /// DisabledDates has no default, so it is null unless set or received, and readers should
        /// handle that as well as an empty sequence.
        /// </summary>
        [DataMember]
        public IEnumerable<DateTime> DisabledDates { get; set; }
    }

    [DataContract]
    public class CallBackSettings
    {
        [DataMember]
        [Description("Counter Maximum")]
        [InstalationItem(Section = "RULES", Ident = "MAX WAVES")]
        public int CounterMaximum { get; set; }
        [DataMember]
        [Description("Priority For Fresh Sample")]
        [InstalationItem(Section = "RULES", Ident = "PRIORITY OF FRESH")]
        public int PriorityForFreshSample { get; set; }
        [DataMember]
        [Description("Cycle Phone Numbers")]
        [InstalationItem(Section = "OPTIONS", Ident = "CYCLE TEL NUMBER")]
        public bool CyclePhoneNumbers { get; set; }
        [DataMember]
        [Description("Circular Cycle")]
        [InstalationItem(Section = "OPTIONS", Ident = "CIRCULAR TEL CYCLE")]
        public bool CircularCycle { get; set; }
        /// <summary>
        /// Calendar has no InstalationItem attribute, so it is not tied to any Section and Ident
        /// key.
        /// </summary>
        [DataMember]
        [Description("Calendar")]
        public CallBackCalendar Calendar { get; set; }
        [DataMember]
        [Description("On Time Slots Counter Full")]
        [InstalationItem(Section = "TIMESLOTS", Ident = "LIFT TIME SLOTS RESTRICTION")]
        public TimeSlotCounterFullEnum OnTimeSlotsCounterFull { get; set; }
        /// <summary>
        /// TimeZone carries neither an InstalationItem nor a Description attribute.
        /// </summary>
        [DataMember]
        public string TimeZone { get; set; }
    }

    [DataContract]
    public class CallBackRuleSettings
    {
        [DataMember]
        [Description("Counter Maximum")]
        [InstalationItem(Section = "RULES", Ident = "MAX WAVES")]
        public int CounterMaximum { get; set; }
        [DataMember]
        [Description("Priority For Fresh Sample")]
        [InstalationItem(Section = "RULES", Ident = "PRIORITY OF FRESH")]
        public int PriorityForFreshSample { get; set; }
        [DataMember]
        [Description("Cycle Phone Numbers")]
        [InstalationItem(Section = "OPTIONS", Ident = "CYCLE TEL NUMBER")]
        public bool CyclePhoneNumbers { get; set; }
        [DataMember]
        [Description("Circular Cycle")]
        [InstalationItem(Section = "OPTIONS", Ident = "CIRCULAR TEL CYCLE")]
        public bool CircularCycle { get; set; }
    }


    [DataContract]
    public class CallBackShiftSettings
    {
        [DataMember]
        public string TimeZone { get; set; }
    }

    [DataContract]
    public class CallBackTimeSlotSettings
    {
        [DataMember]
        [Description("On Time Slots Counter Full")]
        [InstalationItem(Section = "TIMESLOTS", Ident = "LIFT TIME SLOTS RESTRICTION")]
        public TimeSlotCounterFullEnum OnTimeSlotsCounterFull { get; set; }
    }
}
