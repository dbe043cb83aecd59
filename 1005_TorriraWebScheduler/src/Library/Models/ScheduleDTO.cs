/*
 * Turns a Schedule entity into a flat row of display strings. Dates are converted from UTC into
 * the given time zone, long names and descriptions are shortened, and labels are translated
 * through LocalizationHelpers. When isWebApiService is true, GetLabel keeps resource keys
 * untranslated, and Recurrence, RecurrenceType and RowTooltipContent stay empty. The recurrence
 * helpers branch on recurTypeId: 1 is a one-time run, and 2, 3 and 4 use the day, week and month
 * labels. The constructor also builds a ScheduleRepository to resolve the modifying user's name.
 */
using Microsoft.Win32.TaskScheduler;
using System;
using System.Net;
using System.Text;
using Torrira.WebScheduler.Library.Helpers;
using Torrira.WebScheduler.Library.HtmlHelpers;
using Torrira.Globalization;

namespace Torrira.WebScheduler.Library.Models
{
    public class ScheduleDTO
    {
        /// <summary>
        /// The task class name is compared ordinally against this value to pick the extract label;
        /// any other class name gets the import label.
        /// </summary>
        private const string DtsRemoteExportTask = "DTSRemoteExportTask";

        public int ProjectId { get; set; }
        public string ProjectName { get; set; }
        public Guid TaskId { get; set; }
        public string TaskTitle { get; set; }
        public string TaskClassName { get; set; }
        public Guid ScheduleId { get; set; }
        public string ScheduleName { get; set; }
        /// <summary>
        /// Holds the translated Yes or No label for display, while Enabled keeps the raw flag.
        /// </summary>
        public string IsEnabled { get; set; }
        public string RunType { get; set; }
        public string Recurrence { get; set; }
        public string RecurrenceType { get; set; }
        public string LastRunDateTime { get; set; }
        public string NextRunDate { get; set; }
        public string NextRunTime { get; set; }
        public string StartDateTime { get; set; }
        public string EndDateTime { get; set; }
        public string Description { get; set; }
        public string Modified { get; set; }
        public string ModifiedBy { get; set; }
        public int ScheduleTimeZoneId { get; set; }
        public string ScheduleTimeZone { get; set; }
        public bool IsSynchronizable { get; set; }
        public string DT_RowClass { get; set; }
        public string RowTooltipContent { get; set; }
        public bool Editable { get; set; }
        public bool Enabled { get; set; }
        /// <summary>
        /// Both come from recurTypeId: RunTypeEnum collapses it to Once for 1 and Every for
        /// anything else, while RecurrenceTypeEnum is a direct cast of the number.
        /// </summary>
        public RunTypeEnum RunTypeEnum { get; set; }
        public ScheduleRepository.RecursionType RecurrenceTypeEnum { get; set; }

        /// <summary>
        /// Leaves every property at its default, for callers that fill the object themselves.
        /// </summary>
        public ScheduleDTO()
        {
        }

        /// <summary>
        /// Dereferences _sc.Task, _sc.name and the recurrence children, so these must be loaded.
        /// _isUneditable both clears Editable and sets the row class and the tooltip warning.
        /// </summary>
        public ScheduleDTO(int _projectId, string _projectName, Schedule _sc, TimeZoneInfo _displayTimeZone, string _language, bool _isSynchronizable = false, bool _isUneditable = false, bool isWebApiService = false)
        {
            var needTranslateLabel = !isWebApiService;
            ProjectId = _projectId;
            ProjectName = _projectName;
            Editable = !_isUneditable;
            TaskId = _sc.Task.taskId;
            TaskTitle = _sc.Task.taskTitle;
            TaskClassName = string.CompareOrdinal(_sc.Task.taskClassName, DtsRemoteExportTask) == 0 ? this.GetLabel("WS_ExtractTask", _language, needTranslateLabel) : this.GetLabel("WS_ImportTask", _language, needTranslateLabel);
            ScheduleId = _sc.scheduleId;
            // Names longer than 20 characters keep their first 20 and gain an ellipsis, so a
            // 25-character name becomes 23 characters.
            ScheduleName = _sc.name.Length > 20 ? string.Format("{0}...", _sc.name.Substring(0, 20)) : _sc.name;
            IsEnabled = _sc.isEnabled ? this.GetLabel("WS_Yes", _language, needTranslateLabel) : this.GetLabel("WS_No", _language, needTranslateLabel);
            Enabled = _sc.isEnabled;
            RunType = _sc.recurTypeId == 1 ? this.GetLabel("WS_Once", _language, needTranslateLabel) : this.GetLabel("WS_Every", _language, needTranslateLabel);
            RunTypeEnum = (_sc.recurTypeId == 1 ? RunTypeEnum.Once : RunTypeEnum.Every);
            RecurrenceTypeEnum = (ScheduleRepository.RecursionType)_sc.recurTypeId;
            // Truncation happens after formatting, so the grid shows at most 20 characters plus an
            // ellipsis; the tooltip later calls FormatRecurrence again for the full text.
            Recurrence = isWebApiService ? string.Empty : FormatRecurrence(_sc, _language);
            if (Recurrence.Length > 20)
            {
                Recurrence = string.Format("{0}...", Recurrence.Substring(0, 20));
            }
            RecurrenceType = isWebApiService ? string.Empty : FormatRecurrenceType(_sc, _language);
            // The "/" and ":" in unescaped patterns like this one are replaced by the current
            // culture's date and time separators.
            LastRunDateTime = !_sc.lastRunAtUTC.HasValue ? this.GetLabel("WS_Never", _language, needTranslateLabel) : TimeZoneInfo.ConvertTimeFromUtc(_sc.lastRunAtUTC.Value, _displayTimeZone).ToString("yyyy/MM/dd HH:mm:ss");
            // With no computed next run, an end date already past, or a one-time schedule whose
            // start is past, shows Never in both fields; otherwise both show the OnStart label.
            if (!_sc.nextRunAtUTC.HasValue)
            {
                if (_sc.endDateTimeUTC < DateTime.UtcNow || (_sc.recurTypeId == 1 && _sc.startDateTimeUTC < DateTime.UtcNow))
                {
                    NextRunDate = NextRunTime = this.GetLabel("WS_Never", _language, needTranslateLabel);
                }
                else
                {
                    NextRunDate = NextRunTime = this.GetLabel("WS_OnStart", _language, needTranslateLabel);
                }
            }
            else
            {
                NextRunDate = TimeZoneInfo.ConvertTimeFromUtc(_sc.nextRunAtUTC.Value, _displayTimeZone).ToString("yyyy/MM/dd");
                // The escaped colons force a literal colon, unlike the culture-dependent separator
                // in the other time patterns.
                NextRunTime = TimeZoneInfo.ConvertTimeFromUtc(_sc.nextRunAtUTC.Value, _displayTimeZone).ToString(@"HH\:mm\:ss");
            }
            StartDateTime = TimeZoneInfo.ConvertTimeFromUtc(_sc.startDateTimeUTC, _displayTimeZone).ToString("yyyy/MM/dd HH:mm:ss");
            // One-time schedules show a dash instead of an end date.
            if (_sc.recurTypeId == 1)
            {
                EndDateTime = "-";
            }
            else
            {
                // An end date on DateTime.MaxValue's day marks an open-ended schedule; only the
                // date is compared, so any time on that day counts.
                if (_sc.endDateTimeUTC.Date == DateTime.MaxValue.Date)
                {
                    EndDateTime = this.GetLabel("WS_Never", _language, needTranslateLabel);
                }
                else
                {
                    EndDateTime = TimeZoneInfo.ConvertTimeFromUtc(_sc.endDateTimeUTC, _displayTimeZone).ToString("yyyy/MM/dd HH:mm:ss");
                }
            }
            // Descriptions are cut at 25 characters plus an ellipsis, and a null or empty one
            // becomes an empty string.
            Description = !string.IsNullOrEmpty(_sc.description) ? (_sc.description.Length > 25 ? string.Format("{0}...", _sc.description.Substring(0, 25)) : _sc.description) : "";
            // A missing modification time shows as a dash.
            Modified = !_sc.modified.HasValue ? "-" : TimeZoneInfo.ConvertTimeFromUtc(_sc.modified.Value, _displayTimeZone).ToString("yyyy/MM/dd HH:mm:ss");
            // A repository is constructed for every DTO built.
            var _scheduleRepository = new ScheduleRepository(ScheduleWorker.GetSystemConnectionString());
            ModifiedBy = _scheduleRepository.GetUserName(Convert.ToInt32(_sc.modifiedBy));
            ScheduleTimeZoneId = Convert.ToInt32(_sc.scheduleTimeZoneId);
            // A zone id of 0 falls back to id 13 for the displayed zone name, while
            // ScheduleTimeZoneId keeps the stored 0.
            int scheduleTimeZoneId = ((Convert.ToInt32(_sc.scheduleTimeZoneId) == 0) ? 13 : Convert.ToInt32(_sc.scheduleTimeZoneId));
            TimeZoneInfo scheduleTimeZone = new TimeZoneMap().TimeZoneInfoById(scheduleTimeZoneId);
            ScheduleTimeZone = scheduleTimeZone.StandardName.Trim();
            IsSynchronizable = _isSynchronizable;
            // The row class is itself a resource key, so on the translated path it comes back as
            // the key when no translation exists.
            DT_RowClass = _isUneditable ? this.GetLabel("css_uneditable", _language, needTranslateLabel) : "";
            // Passes the full name and a fresh FormatRecurrence result rather than the shortened
            // properties, while Modified and ModifiedBy are reused as already formatted.
            RowTooltipContent = isWebApiService ? string.Empty : FormatRowTooltipContent(_sc.description, Modified, ModifiedBy, _isSynchronizable, _isUneditable, _language, _sc.name, FormatRecurrence(_sc, _language));
        }

        /// <summary>
        /// Returns the key unchanged when translation is off, which is how the Web API path keeps
        /// raw resource keys.
        /// </summary>
        private string GetLabel(string label, string language, bool needTranslateLabel = true)
        {
            var returnValue = label;
            if (needTranslateLabel)
                returnValue = LocalizationHelpers.GetStringTranslated(label, language);
            return returnValue;
        }

        /// <summary>
        /// Builds recurrence detail by recurTypeId. One-time gives a dash and daily gives the day
        /// interval. Weekly gives weekday abbreviations, and monthly gives day numbers, an optional
        /// last-day phrase and month abbreviations. Unknown ids give an empty string. Unlike the
        /// constructor's labels, these calls always translate.
        /// </summary>
        public string FormatRecurrence(Schedule _sc, string _language)
        {
            if (_sc.recurTypeId == 1)
            {
                return "-";
            }
            else if (_sc.recurTypeId == 2)
            {
                return _sc.RecurTypeDay.daysInterval.ToString();
            }
            else if (_sc.recurTypeId == 3)
            {
                // Weekdays are appended Monday through Sunday, each followed by a comma and a
                // space.
                StringBuilder weekDays = new StringBuilder();
                if (_sc.RecurTypeWeek.onMonday)
                {
                    weekDays.Append(LocalizationHelpers.GetStringTranslated("WS_Abbr_Monday", _language) + ", ");
                }
                if (_sc.RecurTypeWeek.onTuesday)
                {
                    weekDays.Append(LocalizationHelpers.GetStringTranslated("WS_Abbr_Tuesday", _language) + ", ");
                }
                if (_sc.RecurTypeWeek.onWednesday)
                {
                    weekDays.Append(LocalizationHelpers.GetStringTranslated("WS_Abbr_Wednesday", _language) + ", ");
                }
                if (_sc.RecurTypeWeek.onThursday)
                {
                    weekDays.Append(LocalizationHelpers.GetStringTranslated("WS_Abbr_Thursday", _language) + ", ");
                }
                if (_sc.RecurTypeWeek.onFriday)
                {
                    weekDays.Append(LocalizationHelpers.GetStringTranslated("WS_Abbr_Friday", _language) + ", ");
                }
                if (_sc.RecurTypeWeek.onSaturday)
                {
                    weekDays.Append(LocalizationHelpers.GetStringTranslated("WS_Abbr_Saturday", _language) + ", ");
                }
                if (_sc.RecurTypeWeek.onSunday)
                {
                    weekDays.Append(LocalizationHelpers.GetStringTranslated("WS_Abbr_Sunday", _language) + ", ");
                }
                weekDays = weekDays.Remove(weekDays.Length - 2, 1);
                return weekDays.ToString();
            }
            else if (_sc.recurTypeId == 4)
            {
                // Monthly example: days 1 and 15 with runOnLastDay set, plus January and July,
                // gives "1, 15" and the last-day phrase, then " - " and the two month
                // abbreviations joined by a comma.
                StringBuilder monthDays = new StringBuilder();
                foreach (RecurTypeMonthDay monthDay in _sc.RecurTypeMonthDays)
                {
                    monthDays.Append(monthDay.day.ToString() + ", ");
                }
                // The trailing separator is stripped only when at least one day was written, so an
                // empty day list is left as is.
                if (monthDays.Length > 0)
                {
                    monthDays.Remove(monthDays.Length - 2, 2);
                }
                // The phrase carries its own leading space so it attaches directly after the day
                // numbers.
                string everyLastDayOfMonth = _sc.RecurTypeMonth.runOnLastDay ? " " + LocalizationHelpers.GetStringTranslated("WS_AndOnTheLastDay", _language) : "";
                StringBuilder monthsOfYear = new StringBuilder();
                if (_sc.RecurTypeMonth.onJanuary)
                {
                    monthsOfYear.Append(LocalizationHelpers.GetStringTranslated("WS_Abbr_January", _language) + ", ");
                }
                if (_sc.RecurTypeMonth.onFebruary)
                {
                    monthsOfYear.Append(LocalizationHelpers.GetStringTranslated("WS_Abbr_February", _language) + ", ");
                }
                if (_sc.RecurTypeMonth.onMarch)
                {
                    monthsOfYear.Append(LocalizationHelpers.GetStringTranslated("WS_Abbr_March", _language) + ", ");
                }
                if (_sc.RecurTypeMonth.onApril)
                {
                    monthsOfYear.Append(LocalizationHelpers.GetStringTranslated("WS_Abbr_April", _language) + ", ");
                }
                if (_sc.RecurTypeMonth.onMay)
                {
                    monthsOfYear.Append(LocalizationHelpers.GetStringTranslated("WS_Abbr_May", _language) + ", ");
                }
                if (_sc.RecurTypeMonth.onJune)
                {
                    monthsOfYear.Append(LocalizationHelpers.GetStringTranslated("WS_Abbr_June", _language) + ", ");
                }
                if (_sc.RecurTypeMonth.onJuly)
                {
                    monthsOfYear.Append(LocalizationHelpers.GetStringTranslated("WS_Abbr_July", _language) + ", ");
                }
                if (_sc.RecurTypeMonth.onAugust)
                {
                    monthsOfYear.Append(LocalizationHelpers.GetStringTranslated("WS_Abbr_August", _language) + ", ");
                }
                if (_sc.RecurTypeMonth.onSeptember)
                {
                    monthsOfYear.Append(LocalizationHelpers.GetStringTranslated("WS_Abbr_September", _language) + ", ");
                }
                if (_sc.RecurTypeMonth.onOctober)
                {
                    monthsOfYear.Append(LocalizationHelpers.GetStringTranslated("WS_Abbr_October", _language) + ", ");
                }
                if (_sc.RecurTypeMonth.onNovember)
                {
                    monthsOfYear.Append(LocalizationHelpers.GetStringTranslated("WS_Abbr_November", _language) + ", ");
                }
                if (_sc.RecurTypeMonth.onDecember)
                {
                    monthsOfYear.Append(LocalizationHelpers.GetStringTranslated("WS_Abbr_December", _language) + ", ");
                }
                monthsOfYear.Remove(monthsOfYear.Length - 2, 2);
                return String.Format("{0}{1} - {2}", monthDays, everyLastDayOfMonth, monthsOfYear);
            }
            else
            {
                return "";
            }
        }

        /// <summary>
        /// Gives the unit label matching FormatRecurrence's value, such as the days label for
        /// recurTypeId 2; one-time gives a dash and unknown ids an empty string.
        /// </summary>
        public string FormatRecurrenceType(Schedule _sc, string _language)
        {
            if (_sc.recurTypeId == 1)
            {
                return "-";
            }
            else if (_sc.recurTypeId == 2)
            {
                return LocalizationHelpers.GetStringTranslated("WS_Day(s)", _language);
            }
            else if (_sc.recurTypeId == 3)
            {
                return LocalizationHelpers.GetStringTranslated("WS_Week(s)", _language);
            }
            else if (_sc.recurTypeId == 4)
            {
                return LocalizationHelpers.GetStringTranslated("WS_Month(s)", _language);
            }
            return "";
        }

        /// <summary>
        /// Builds HTML for the row tooltip. An uneditable row gets a warning with a restore hint.
        /// Otherwise a synchronizable row gets the same warning with both synchronize and restore
        /// hints, so uneditable wins when both flags are set.
        /// </summary>
        public string FormatRowTooltipContent(string _description, string _modified, string _modifiedBy, bool _isSynchronizable, bool _isUneditable, string _language, string _scheduleName, string _recurrence)
        {
            StringBuilder _rowTooltipContent = new StringBuilder();
            if (_isUneditable)
            {
                _rowTooltipContent.Append(string.Format("<div class='rowTooltipItalic'>{0}", LocalizationHelpers.GetStringTranslated("WS_CurrentlyUneditableModifiedOutsideEnvironment", _language)));
                _rowTooltipContent.Append(string.Format("<br/>• {0}.</div>", LocalizationHelpers.GetStringTranslated("WS_RestoreStateClickOverrideWindowsChanges", _language)));
                _rowTooltipContent.Append("<hr/>");
            }
            else if (_isSynchronizable)
            {
                _rowTooltipContent.Append(string.Format("<div class='rowTooltipItalic'>{0}", LocalizationHelpers.GetStringTranslated("WS_CurrentlyUneditableModifiedOutsideEnvironment", _language)));
                _rowTooltipContent.Append(string.Format("<br/>• {0}", LocalizationHelpers.GetStringTranslated("WS_UpdateDatabaseClickSynchronize", _language)));
                _rowTooltipContent.Append(string.Format("<br/>• {0}</div>", LocalizationHelpers.GetStringTranslated("WS_RestoreStateClickOverrideWindowsChanges", _language)));
                _rowTooltipContent.Append("<hr/>");
            }
            // The modified time and user name are HTML-encoded before insertion, as are the
            // schedule name and description below.
            _rowTooltipContent.Append(string.Format("<div><strong>{0}</strong>: {1} - <strong>{2}</strong> {3}</div>", LocalizationHelpers.GetStringTranslated("WS_CreatedOn", _language), WebUtility.HtmlEncode(_modified), LocalizationHelpers.GetStringTranslated("WS_By", _language), WebUtility.HtmlEncode(_modifiedBy)));
            // The name, description and recurrence sections each start with a rule and are skipped
            // when empty.
            if (!string.IsNullOrEmpty(_scheduleName))
            {
                _rowTooltipContent.Append("<hr/>");
                _rowTooltipContent.Append(string.Format("<strong>{0}</strong>: {1}", LocalizationHelpers.GetStringTranslated("WS_Grid_ColName_ScheduleName", _language), WebUtility.HtmlEncode(_scheduleName)));
            }
            if (!string.IsNullOrEmpty(_description))
            {
                _rowTooltipContent.Append("<hr/>");
                _rowTooltipContent.Append(string.Format("<strong>{0}</strong>: {1}", LocalizationHelpers.GetStringTranslated("WS_Grid_ColName_Description", _language), WebUtility.HtmlEncode(_description)));
            }
            if (!string.IsNullOrEmpty(_recurrence))
            {
                _rowTooltipContent.Append("<hr/>");
                _rowTooltipContent.Append(string.Format("<strong>{0}</strong>: {1}", LocalizationHelpers.GetStringTranslated("WS_Grid_ColName_Recurrence", _language), _recurrence));
            }
            return _rowTooltipContent.ToString();
        }
    }
}
