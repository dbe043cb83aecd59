/*
 * Stores when and how often a scheduled job runs and where its output file goes, and renders that
 * plan as one localized sentence. The constructors seed a one-off schedule that starts now, in the
 * given time zone or in UTC, taking the day of month and the weekday mask from that moment. Time
 * is serialized to XML through TimeTicks as an xs:duration string. PublishToFTP becomes true once
 * an FTP address is set. GetSummary reads the scheduling fields, fills eight placeholders of a
 * resource template, and can also shift StartDate as a side effect.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Web;
using System.Xml;
using System.Xml.Serialization;

using Evsano.API.Security;
using Evsano.API.Utilities;

namespace Evsano.API.Schedule
{
    [Serializable]
    public class ScheduleDefinition
    {
        /// <summary>
        /// Without a time zone, the defaults use the current UTC time.
        /// </summary>
        public ScheduleDefinition() : this(null) { }

        public ScheduleDefinition(TimeZoneInfo tzi)
        {
            FrequenceInterval = 1;
            HourInterval = 0;
            // Converting DateTime.UtcNow into tzi makes StartDate, DayOfMonth and Weekdays follow
            // the calendar day in that zone, which can differ from the UTC day near midnight.
            var now = tzi != null ? TimeZoneInfo.ConvertTimeFromUtc(DateTime.UtcNow, tzi) : DateTime.UtcNow;
            Frequence = ScheduleFrequence.Once;
            StartDate = now;
            DayOfMonth = now.Day;
            // Weekdays is a bit mask with Sunday as bit 0 up to Saturday as bit 6, matching
            // DayOfWeek; a Wednesday start (DayOfWeek 3) gives 2^3 = 8, the same bit that
            // GetSummary tests for wednesday.
            Weekdays = (int)System.Math.Pow(2, (int)now.DayOfWeek);
        }

        public ScheduleType ScheduleType { get; set; }
        public DateTime? StartDate { get; set; }
        public DateTime? EndDate { get; set; }
        public ScheduleFrequence Frequence { get; set; }
        public int FrequenceInterval { get; set; }
        public int DayOfMonth { get; set; }
        public int Weekdays { get; set; }

        public int HourInterval { get; set; }

        public string FileName { get; set; }
        public ScheduleFileNameType FileNameType { get; set; }

        public FTPConnection FTPConnection { get; set; }

        public bool PublishToFTP
        {
            // True only when a connection exists and its Address is non-empty; the other
            // connection fields aren't checked.
            get { return FTPConnection != null && !string.IsNullOrEmpty(FTPConnection.Address); }
        }

        /// <summary>
        /// XmlSerializer skips Time itself, and the value travels through TimeTicks instead; for
        /// example, 1 h 30 min is written as PT1H30M, and an empty or missing element reads back as
        /// null.
        /// </summary>
        [XmlIgnore]
        public TimeSpan? Time { get; set; }

        /// <summary>
        /// Needed to set xml xs:duration as tin timespan roundtrips to tick long already by default
        /// also conversion works when passed a null value as string.IsNullOrEmpty check is performed 
        /// before attempting to convert the value.
        /// </summary>
        [Browsable(false)]
        [XmlElement(DataType = "duration", ElementName = "Time")]
        public string TimeTicks
        {
            get { return Time.HasValue ? XmlConvert.ToString(Time.Value) : string.Empty; }
            set { Time = !string.IsNullOrEmpty(value) ? (TimeSpan?)XmlConvert.ToTimeSpan(value) : default(TimeSpan?); }
        }

        /// <summary>
        /// Each block below builds one piece of the sentence: the action verb, the frequency word
        /// and count, the unit suffix, an optional "on" word, the day list, the hourly repeat, the
        /// start text and the end text. The final string.Format inserts these as placeholders 0 to
        /// 7.
        /// </summary>
        public string GetSummary(ScheduleForType forType)
        {
            // A schedule with no type or no start date is summarized as just the None label.
            if (ScheduleType == ScheduleType.None || StartDate == null)
                return Resources.Labels.None;

            // The action text comes from the resource key "ScheduleAction" followed by the enum
            // name of forType, so each ScheduleForType in use needs a matching resource; a missing
            // key returns null, and ToLower then throws.
            string action = Resources.Labels.ResourceManager.GetString("ScheduleAction" + forType).ToLower();

            // Weekly schedules that repeat every 2 or more weeks use the EveryFem label; all
            // others use the Every label.
            string frequencyType = Frequence == ScheduleFrequence.Weekly && FrequenceInterval > 1 ? Resources.Labels.EveryFem.ToLower() : Resources.Labels.Every.ToLower();

            // Three cases count as once-off: no frequency, the Once frequency, or a schedule type
            // of Once; such summaries drop the frequency, weekday and hourly parts.
            bool isOnceOff = Frequence == ScheduleFrequence.None ||
                             Frequence == ScheduleFrequence.Once ||
                             ScheduleType == ScheduleType.Once;

            if (FrequenceInterval > 1)
            {
                frequencyType += string.Format(" {0}", FrequenceInterval);
            }

            // Weeks is the default unit; Daily and Monthly replace it, and Monthly picks Months or
            // Month depending on whether the interval exceeds 1.
            string frequencySuffix = " " + Resources.Labels.Weeks;
            if (isOnceOff)
            {
                frequencyType = string.Empty;
                frequencySuffix = string.Empty;
            }
            else if (Frequence == ScheduleFrequence.Daily)
            {
                frequencySuffix = " " + Resources.Labels.ScheduleDay;
            }
            else if (Frequence == ScheduleFrequence.Monthly)
            {
                frequencySuffix = FrequenceInterval > 1 ? " " + Resources.Labels.Months : " " + Resources.Labels.Month;
            }


            string frequencyTypeWDays = string.Empty;
            string weekDays = string.Empty;
            // Weekly summaries decode the Weekdays mask into seven flags, from value 1 for Sunday
            // to value 64 for Saturday.
            if (Frequence == ScheduleFrequence.Weekly && isOnceOff == false)
            {
                frequencyTypeWDays = " ";
                weekDays = Resources.Labels.ScheduleEveryday;
                var sunday =    (Weekdays & 1)  == 1;
                var monday      = (Weekdays & 2)  == 2;
                var tuesday     = (Weekdays & 4)  == 4;
                var wednesday   = (Weekdays & 8)  == 8;
                var thursday    = (Weekdays & 16) == 16;
                var friday      = (Weekdays & 32) == 32;
                var saturday    = (Weekdays & 64) == 64;

                // When Monday to Friday are all set and Saturday and Sunday agree, the days
                // collapse into one label: both weekend days set gives Everyday, and neither gives
                // Weekdays. With an interval of 1, the frequency word is dropped and the EveryWeek
                // suffix is used instead.
                if (monday && tuesday && wednesday && thursday && friday &&
                    (saturday == sunday))
                {
                    weekDays = " " + Resources.Labels.ScheduleWeekdays;

                    if (FrequenceInterval < 2)
                    {
                        frequencySuffix = " " + Resources.Labels.ScheduleEveryweek + ", ";
                        frequencyType = string.Empty;
                    }
                    if (saturday && sunday)
                    {
                        weekDays = " " + Resources.Labels.ScheduleEveryday;
                    }
                }
                else
                {
                    // Otherwise the set days are listed from Monday to Sunday, e.g. Weekdays 10 (2
                    // + 8) yields Monday, Wednesday. With an interval above 1, the On label
                    // separates the interval text from the list; otherwise the suffix is cleared.
                    if (FrequenceInterval > 1)
                    {
                        frequencyTypeWDays = Resources.Labels.ScheduleOn;
                    }
                    else
                    {
                        frequencySuffix = string.Empty;
                    }
                    List<string> Days = new List<string>();
                    if (monday)
                    {
                        Days.Add(Resources.Types.Monday);
                    }
                    if (tuesday)
                    {
                        Days.Add(Resources.Types.Tuesday);
                    }
                    if (wednesday)
                    {
                        Days.Add(Resources.Types.Wednesday);
                    }
                    if (thursday)
                    {
                        Days.Add(Resources.Types.Thursday);
                    }
                    if (friday)
                    {
                        Days.Add(Resources.Types.Friday);
                    }
                    if (saturday)
                    {
                        Days.Add(Resources.Types.Saturday);
                    }
                    if (sunday)
                    {
                        Days.Add(Resources.Types.Sunday);
                    }

                    weekDays = string.Join(", ", Days);
                }
            }

            string hourInterval = string.Empty;
            // The hourly repeat is added only for recurring schedules: HourInterval 1 gives the
            // singular Hour label, and 3 gives "3" followed by the plural HoursPlu label.
            if (HourInterval > 0 && !isOnceOff)
            {
                hourInterval = ", " + Resources.Labels.EveryFem.ToLower() + " ";
                if (HourInterval > 1)
                {
                    hourInterval += string.Format("{0} {1}", HourInterval, Resources.Labels.HoursPlu.ToLower());
                }
                else
                {
                    hourInterval += Resources.Labels.Hour.ToLower();
                }
            }

            string startEnd = string.Empty;
            // A once-off summary shows the start date and the start time.
            if (isOnceOff)
            {
                startEnd = Resources.Labels.Once.ToLower() +
                           ", " +
                           Resources.Labels.On +
                           " " +
                           DateHelper.GetShortDateFormat(StartDate.Value) +
                           " " +
                           Resources.Labels.At +
                           " " +
                           StartDate.Value.ToShortTimeString();
            }
            else
            {
                // For a recurring run that starts exactly at midnight and has an hourly interval,
                // Time is added onto StartDate, so this call rewrites the StartDate property; e.g.
                // a midnight start with Time 08:30 becomes 08:30 on the same day.
                if (StartDate.Value.TimeOfDay == TimeSpan.Zero)
                {
                    if (Time.HasValue && HourInterval > 0)
                    {
                        StartDate = StartDate.Value.AddTicks(Time.Value.Ticks);
                    }
                }
                startEnd = ", " + Resources.Labels.StartsAt + StartDate.Value.ToShortTimeString();
                // With an interval of more than one hour, the sentence is closed and the
                // TaskWillRun label follows; StartDate's short date is then printed after
                // ScheduleEndDateLabel.
                if (HourInterval > 1)
                {
                    startEnd = startEnd + "." + " " + Resources.Labels.TaskWillRun;
                }
                startEnd = startEnd + " " +
                           Resources.Labels.ScheduleEndDateLabel +
                           " " +
                           DateHelper.GetShortDateFormat(StartDate.Value);
            }

            string endDateString = string.Empty;
            // Recurring schedules end with "to" and EndDate, or with the ScheduleContinue label
            // when no end date is set; once-off summaries get only the closing period.
            if (!isOnceOff)
            {
                if (EndDate.HasValue)
                {
                    endDateString = " " + Resources.Labels.To.ToLower() + " " + DateHelper.GetShortDateFormat(EndDate.Value);
                }
                else
                {
                    endDateString = Resources.Labels.ScheduleContinue ?? "";
                }
            }

            endDateString += ".";

            // The short template is chosen only when ScheduleType or Frequence is Once; all eight
            // values are passed either way, and frequencySuffix is lowercased here.
            return string.Format(
                ScheduleType == ScheduleType.Once || Frequence == ScheduleFrequence.Once
                    ? Resources.InlineTexts.ScheduleSummaryShort
                    : Resources.InlineTexts.ScheduleSummary, action, frequencyType, frequencySuffix.ToLower(),
                frequencyTypeWDays, weekDays, hourInterval, startEnd, endDateString);
        }
    }
}
