/*
 * Carries one scheduled task with its project, timing, recurrence and sync state, and derives
 * display strings from those raw fields. Computed read-only members turn the class name into a
 * task-type label, NextRunDateTime into date and time text or a status label, and the Editable and
 * Synchronizable flags into an HTML tooltip. GetRecurrenceFormat builds Recurrence once from
 * RecurrenceType and the Recur* fields, and a private field caches the result. RecurrenceLabel and
 * RecurrenceTooltip split that text at a 20-character limit.
 */
using Evsano.API.Enums;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Json;
using System.Text;

namespace Evsano.API.TaskSchedule.DTO
{
    [DataContract]
    public class TaskScheduleDTO
    {
        [DataMember]
        public string ProjectName { get; set; }
        [DataMember]
        public int ProjectId { get; set; }

        [DataMember]
        public Guid TaskId { get; set; }
        [DataMember]
        public string TaskName { get; set; }
        [DataMember]
        public TaskTypeEnum TaskType { get; set; }
        [DataMember]
        public string TaskClassName { get; set; }
        /// <summary>
        /// The label is ExtractTask only for the exact, case-sensitive class name
        /// DTSRemoteExportTask; any other non-blank name gives ImportTask, and a blank name gives
        /// an empty string.
        /// </summary>
        [DataMember]
        public string TaskTypeLabel
        {
            get
            {
                string result = string.Empty;
                if (!string.IsNullOrWhiteSpace(this.TaskClassName))
                {
                    result = this.TaskClassName.Equals("DTSRemoteExportTask") ? Evsano.Resources.Labels.ExtractTask : Evsano.Resources.Labels.ImportTask;
                }

                return result;
            }
        }

        [DataMember]
        public Guid ScheduleId { get; set; }
        [DataMember]
        public string ScheduleName { get; set; }
        [DataMember]
        public string Description { get; set; }

        [DataMember]
        public bool Enabled { get; set; }
        [DataMember]
        public bool Synchronizable { get; set; }
        [DataMember]
        public bool Editable { get; set; }

        [DataMember]
        public RecurrenceTypeEnum RecurrenceType { get; set; }
        [DataMember]
        public RunTypeEnum RunType { get; set; }
        [DataMember]
        public DateTime? LastRunDateTime { get; set; }
        [DataMember]
        public DateTime? NextRunDateTime { get; set; }
        /// <summary>
        /// When no next run is known, the status is one of three labels. Never applies if
        /// EndDateTime has passed or a one-time task's start is past; NextSchedule applies if a
        /// recurring task has already started; OnStart applies if the start is still ahead. A null
        /// EndDateTime makes the first comparison false, and the comparisons use DateTime.UtcNow.
        /// </summary>
        [DataMember]
        public string NextRun
        {
            get 
            {
                string result = string.Empty;
                
                if (NextRunDateTime == null)
                {
                    if (EndDateTime < DateTime.UtcNow || (this.RecurrenceType == RecurrenceTypeEnum.OneTime && this.StartDateTime < DateTime.UtcNow))
                    {
                        result = Resources.Labels.Never;
                    }
                    else if (this.RecurrenceType != RecurrenceTypeEnum.OneTime && this.StartDateTime < DateTime.UtcNow)
                    {
                        result = Resources.Labels.NextSchedule;
                    }
                    else
                    {
                        result = Resources.Labels.OnStart;
                    }
                }
                else
                {
                    // A known next run is printed with the "g" pattern, which is the current
                    // culture's short date plus short time.
                    result = NextRunDateTime.Value.ToString("g");
                }
                return result;
            }
        }
        /// <summary>
        /// NextRunDate and NextRunTime split the same value into the culture's short date and a
        /// 24-hour HH:mm time; both are empty when no next run is set.
        /// </summary>
        [DataMember]
        public string NextRunDate
        {
            get
            {
                if (this.NextRunDateTime == null)
                {
                    return "";
                }
                else
                {
                    return NextRunDateTime.Value.ToString("d");
                }
            }
        }
        [DataMember]
        public string NextRunTime
        {
            get
            {
                if (this.NextRunDateTime == null)
                {
                    return "";
                }
                else
                {
                    return NextRunDateTime.Value.ToString("HH:mm");
                }
            }
        }
        
        [DataMember]
        public DateTime StartDateTime { get; set; }
        [DataMember]
        public DateTime? EndDateTime { get; set; }

        [DataMember]
        public int ScheduleTimeZoneId { get; set; }
        [DataMember]
        public string ScheduleTimeZone { get; set; }

        [DataMember]
        public DateTime? Modified { get; set; }
        [DataMember]
        public string ModifiedBy { get; set; }

        #region Synchronize Indicator
        /// <summary>
        /// Returns HTML markup: a non-editable task lists only the override note, an editable
        /// synchronizable task adds the Windows sync note, and any other task gets an empty string.
        /// </summary>
        [DataMember]
        public string SyncTooltip
        {
            get
            {
                string toolTip = string.Empty;

                if (!Editable)
                {
                    toolTip = @"<div>" + Resources.InlineTexts.TaskScheduleSyncTooltip + @"</div>
                                    <ul>
                                        <li>" + Resources.InlineTexts.TaskScheduleOverrideWindowsChanges + @"</li>
                                    </ul>";
                }
                else if (this.Synchronizable)
                {
                    toolTip = @"<div>" + Resources.InlineTexts.TaskScheduleSyncTooltip + @"</div>
                                    <ul>
                                        <li>" + Resources.InlineTexts.TaskScheduleOverrideWindowsChanges + @"</li>
                                        <li>" + Resources.InlineTexts.TaskScheduleSynchronizeWithWindows + @"</li>
                                    </ul>";
                }

                return toolTip;
            }
        }
        #endregion
        
        /// <summary>
        /// Cache for Recurrence; once it is filled, later changes to RecurrenceType or the Recur*
        /// fields aren't reflected in Recurrence on the same instance.
        /// </summary>
        private string recurrence;

        #region Recurrence Summary and Recurrence Tooltip
        #region Recurrence Helper Fields
        /// <summary>
        /// Inputs to GetRecurrenceFormat: a day interval for RecurByDay, comma-separated day or
        /// month names, and comma-separated day numbers for months, where 32 stands for the month's
        /// last day.
        /// </summary>
        [DataMember]
        public int RecurDaysInterval { get; set; }
        [DataMember]
        public string SelectedRecurDays { get; set; }
        [DataMember]
        public string SelectedRecurMonths { get; set; }
        [DataMember]
        public string SelectedRecurMonthDays { get; set; }
        #endregion
        [DataMember]
        public string Recurrence
        {
            get
            {
                // A blank result isn't cached, so GetRecurrenceFormat runs again on each read
                // until it returns text.
                if (string.IsNullOrWhiteSpace(recurrence))
                {
                    recurrence = GetRecurrenceFormat();
                }
                return recurrence;
            }
        }
        [DataMember]
        public string RecurrenceLabel
        {
            get
            {
                var label = Recurrence;

                // A Recurrence longer than 20 characters is cut to its first 20 characters plus
                // "...", e.g. a 26-character text becomes 23 characters.
                if (Recurrence.Length > 20)
                {
                    label = Recurrence.Substring(0, 20) + "...";
                }

                return label;
            }
        }
        [DataMember]
        public string RecurrenceTooltip
        {
            get
            {
                var tooltip = string.Empty;

                // Complements RecurrenceLabel: the full text appears here only when the label was
                // shortened; otherwise the tooltip is empty.
                if (Recurrence.Length > 20)
                {
                    tooltip = Recurrence;
                }

                return tooltip;
            }
        }

        /// <summary>
        /// OneTime gives "-", RecurByDay gives the bare interval (e.g. 3 gives "3"), the switch
        /// builds the week and month cases, and any other type gives an empty string.
        /// </summary>
        private string GetRecurrenceFormat()
        {
            string result = string.Empty;
            if (RecurrenceType == RecurrenceTypeEnum.OneTime)
            {
                result = "-";
            }

            if (RecurrenceType == RecurrenceTypeEnum.RecurByDay)
            {
                result = RecurDaysInterval.ToString();
            }

            switch (RecurrenceType)
            {
                case RecurrenceTypeEnum.RecurByWeek:
                    {
                        // "Abbr" is appended to each comma-separated day name to form a resource
                        // key, e.g. "Monday,Friday" reads MondayAbbr and FridayAbbr; the results
                        // are joined by ", " once the trailing separator is removed. String.Split
                        // returns at least one element, so this block runs for any non-null
                        // string.
                        string[] recurDays = SelectedRecurDays.Split(',');
                        if (recurDays.Length > 0)
                        {
                            StringBuilder weekValueBuilder = new StringBuilder();
                            foreach (string day in recurDays)
                            {
                                weekValueBuilder.Append(Evsano.Resources.Types.ResourceManager.GetString(day + "Abbr") + ", ");
                            }

                            weekValueBuilder.Remove(weekValueBuilder.Length - 2, 2);
                            result = weekValueBuilder.ToString();
                        }
                        break;
                    }
                case RecurrenceTypeEnum.RecurByMonth:
                    {
                        // Month days and months are formatted separately and then combined as
                        // "days - months".
                        string[] recurMonths = SelectedRecurMonths.Split(',');
                        string[] recurMonthDays = SelectedRecurMonthDays.Split(',');

                        StringBuilder monthDayValueBuilder = new StringBuilder();
                        StringBuilder monthValueBuilder = new StringBuilder();

                        string lastDayOfMonth = string.Empty;

                        if (recurMonthDays.Length > 0)
                        {
                            foreach (string monthDay in recurMonthDays)
                            {
                                // Day 32 isn't printed as a number; instead the last-day label is
                                // placed at the end, joined with "and". For example, "1,15,32"
                                // becomes "1, 15 and " followed by that label, and if 32 is the
                                // only day the text starts with a space.
                                if (monthDay == "32")
                                {
                                    lastDayOfMonth = Evsano.Resources.Labels.RecurTheLastDayOfTheMonth;
                                }
                                else
                                {
                                    monthDayValueBuilder.Append(monthDay + ", ");
                                }

                            }
                            // The length check avoids removing a separator when no numbered day
                            // was appended, as happens when only 32 was chosen.
                            if (monthDayValueBuilder.Length >= 2)
                            {
                                monthDayValueBuilder.Remove(monthDayValueBuilder.Length - 2, 2);
                            }
                            if (!string.IsNullOrWhiteSpace(lastDayOfMonth))
                            {
                                monthDayValueBuilder.Append(" " + Evsano.Resources.Labels.And.ToLower() + " " + lastDayOfMonth);
                            }
                            result = monthDayValueBuilder.ToString();
                        }

                        if (recurMonths.Length > 0)
                        {
                            foreach (string month in recurMonths)
                            {
                                // Months use the same "Abbr" key scheme as week days, e.g.
                                // "January" reads JanuaryAbbr.
                                monthValueBuilder.Append(Evsano.Resources.Types.ResourceManager.GetString(month + "Abbr") + ", ");
                            }
                            monthValueBuilder.Remove(monthValueBuilder.Length - 2, 2);

                            // Split yields at least one month entry, so " - " and the month list
                            // are always appended, e.g. "1, 15 - " followed by the abbreviations.
                            result = String.Format("{0} - {1}", result, monthValueBuilder);
                        }

                        break;
                    }
            }

            return result;
        }

        #endregion
    }
}
