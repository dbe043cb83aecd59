/*
 * Edits a ScheduleDefinition through flat form fields. The full constructor unpacks the definition
 * into values and flags (recurrence, hourly repeat, seven weekdays, open end date), and
 * UpdateDefinition packs those fields back into Schedule, creating one if needed. ValidDefinition
 * rebuilds the model state from its own checks and, for imports that do not publish over FTP,
 * blanks the FTP settings. GetInitialScheduleDate reads Schedule, so it reflects edited fields
 * only after UpdateDefinition has run.
 */
using Evsano.API;
using Evsano.API.Schedule;
using Evsano.Data.Schedule;
using Evsano.Framework;
using System;
using System.Collections.Generic;
using System.Web.Mvc;

namespace A4Survey.Models
{
    public class ScheduleDefinitionModel
    {
        public ScheduleDefinitionModel()
        {
            // The parameterless constructor starts from a new definition in the session's time
            // zone with an empty FTP connection.
            Schedule = new ScheduleDefinition(StateManagement.Context.Current.Session.TimeZone);
            Schedule.FTPConnection = new Evsano.API.Security.FTPConnection();

            this.InitializeLists();
        }

        public ScheduleDefinitionModel(int surveyId, int id, string name, ScheduleDefinition schedule, bool isSaas, ScheduleForType forType, string actionName = "ScheduleEditor")
        {
            this.SurveyId = surveyId;
            this.Id = id;
            this.Name = name;
            this.Schedule = schedule;
            ActionName = actionName;
            this.Interval = schedule.FrequenceInterval;
            ForType = forType;
            Frequence = Schedule.Frequence;
            // HasFrequence is false for both None and Once. UpdateDefinition turns a false
            // value back into Once.
            HasFrequence = Frequence != ScheduleFrequence.None && Frequence != ScheduleFrequence.Once;

            // The hourly repeat is off when HourInterval is 0 or a fixed Time is set, and the form
            // then shows 1 hour. Example: HourInterval 3 with no Time keeps 3 and turns the hourly
            // option on.
            HasNoHourlyInterval = Schedule.HourInterval == 0 || Schedule.Time != null;
            HourInterval = HasNoHourlyInterval ? 1 : Schedule.HourInterval;
            // A missing start date defaults to the current time converted into the session's time
            // zone.
            this.StartDate = Schedule.StartDate ?? TimeZoneInfo.ConvertTimeFromUtc(DateTime.UtcNow, StateManagement.Context.Current.Session.TimeZone);
            // A start stored at midnight gets the fixed Time added when an hour interval is also
            // set. Example: 00:00 with Time 09:30 becomes 09:30.
            if (this.StartDate.Value.TimeOfDay == TimeSpan.Zero && Schedule.Time != null && Schedule.HourInterval > 0)
                this.StartDate = this.StartDate.Value.AddTicks(Schedule.Time.Value.Ticks);

            IsSampleImportation = forType == ScheduleForType.Import;
            IsSaaS = isSaas;

            // Guaranteeing a connection lets the password line below and ValidDefinition use it
            // without null checks.
            if (Schedule.FTPConnection == null)
            {
                Schedule.FTPConnection = new Evsano.API.Security.FTPConnection();
            }

            // This writes to the passed-in schedule object itself, because Schedule refers to the
            // same instance.
            Schedule.FTPConnection.Password = PasswordHelper.GetPasswordDisplayValue(Schedule.FTPConnection.Password);

            // SaaS forces the FTP option on regardless of the stored flag.
            PublishToFTP = Schedule.PublishToFTP || IsSaaS;

            // Weekdays is a bit set running from Sunday as 1 up to Saturday as 64. Example: 34 is
            // 2 + 32, so Monday and Friday.
            this.IncSunday = (schedule.Weekdays & 1) == 1;
            this.IncMonday = (schedule.Weekdays & 2) == 2;
            this.IncTuesday = (schedule.Weekdays & 4) == 4;
            this.IncWednesday = (schedule.Weekdays & 8) == 8;
            this.IncThursday = (schedule.Weekdays & 16) == 16;
            this.IncFriday = (schedule.Weekdays & 32) == 32;
            this.IncSaturday = (schedule.Weekdays & 64) == 64;

            HasNoEndDate = !Schedule.EndDate.HasValue;
            EndDate = Schedule.EndDate;

            // Runs after Frequence is set so that the matching list item is marked selected.
            this.InitializeLists();

            this.Summary = schedule.GetSummary(ForType);

            // The resource key is built from the type, for example Import gives
            // EditImportSchedule, and the schedule name fills its format placeholder.
            Title = string.Format(Resources.Titles.ResourceManager.GetString("Edit" + forType.ToString() + "Schedule"), Name);
        }

        /// <summary>
        /// Only Daily, Weekly and Monthly are offered. Once and None are expressed through
        /// HasFrequence instead.
        /// </summary>
        public void InitializeLists()
        {
            // Selected marks the entry equal to Frequence, so with None or Once no entry is
            // selected.
            this.Frequences = new SelectListItem[]
            {
                new SelectListItem() { Text = Resources.Types.ScheduleFrequenceDaily, Value = ScheduleFrequence.Daily.ToString(), Selected = Frequence == ScheduleFrequence.Daily },
                new SelectListItem() { Text = Resources.Types.ScheduleFrequenceWeekly, Value = ScheduleFrequence.Weekly.ToString(), Selected = Frequence == ScheduleFrequence.Weekly },
                new SelectListItem() { Text = Resources.Types.ScheduleFrequenceMonthly, Value = ScheduleFrequence.Monthly.ToString(), Selected = Frequence == ScheduleFrequence.Monthly },
            };
        }

        /// <summary>
        /// Copies the form fields into Schedule, defaulting a missing start date and creating the
        /// definition if absent; it performs no validation of its own.
        /// </summary>
        public void UpdateDefinition()
        {
            this.StartDate = this.StartDate ?? TimeZoneInfo.ConvertTimeFromUtc(DateTime.UtcNow, StateManagement.Context.Current.Session.TimeZone);
            Schedule = Schedule ?? new ScheduleDefinition(StateManagement.Context.Current.Session.TimeZone);
            Schedule.EndDate = HasNoEndDate ? null : EndDate;
            Schedule.StartDate = StartDate;
            // Without an hourly repeat, the start's time of day becomes the fixed run time; with
            // one, Time is cleared and HourInterval carries the repeat. Example: a 14:15 start
            // gives Time 14:15 and HourInterval 0.
            Schedule.Time = HasNoHourlyInterval ? (TimeSpan?)StartDate.Value.TimeOfDay : null;
            Schedule.Frequence = Frequence;
            Schedule.FrequenceInterval = Interval;
            // Packs the weekday flags into the same bit set the constructor reads. Example: Monday
            // and Friday give 2 + 32 = 34.
            Schedule.Weekdays = (IncSunday ? 1 : 0) + (IncMonday ? 2 : 0) + (IncTuesday ? 4 : 0) + (IncWednesday ? 8 : 0)
            + (IncThursday ? 16 : 0) + (IncFriday ? 32 : 0) + (IncSaturday ? 64 : 0);
            Schedule.HourInterval = !HasNoHourlyInterval ? HourInterval : 0;
            // The monthly day comes from the start date, not from the DayOfMonth property.
            Schedule.DayOfMonth = this.StartDate.Value.Day;
            Schedule.ScheduleType = ScheduleType.Recurring;

            // This overrides the assignment above: an unchecked recurrence always stores Once, and
            // the type then follows the final frequency, with None or Once replacing Recurring.
            if (!HasFrequence)
                Schedule.Frequence = ScheduleFrequence.Once;
            else
                Schedule.Frequence = Frequence;

            if (Schedule.Frequence == ScheduleFrequence.None)
                Schedule.ScheduleType = ScheduleType.None;
            else if (Schedule.Frequence == ScheduleFrequence.Once)
                Schedule.ScheduleType = ScheduleType.Once;
        }

        /// <summary>
        /// Gets the first occurrence from ScheduleHelper. With an hourly repeat, the result's date
        /// is joined with StartDate's time of day and converted to UTC using the session's time
        /// zone rather than the timeZone argument; that branch needs StartDate set.
        /// </summary>
        public DateTime? GetInitialScheduleDate(TimeZoneInfo timeZone)
        {
            DateTime? date = ScheduleHelper.GetInitialOccurence(Schedule, false, timeZone);
            if (date.HasValue && !HasNoHourlyInterval)
                date = TimeZoneInfoHelper.DstSafeConvertTimeToUtc(DateTime.SpecifyKind(date.Value.Date + StartDate.Value.TimeOfDay, DateTimeKind.Unspecified), StateManagement.Context.Current.Session.TimeZone);
            return date;
        }

        /// <summary>
        /// Clearing first drops binding errors, so only the checks below decide validity, and each
        /// failing check adds its own error instead of stopping early.
        /// </summary>
        public bool ValidDefinition(ModelStateDictionary modelState)
        {
            bool isValid = true;

            modelState.Clear();

            if (!this.StartDate.HasValue || this.StartDate == DateTime.MinValue)
            {
                modelState.AddModelError("StartDate", string.Format(Resources.ErrorMessages.FieldIsRequired, Resources.Labels.StartDate));
                isValid = false;
            }

            // End-date checks apply only to a recurring schedule with an end date; an end date
            // equal to the start fails the ordering check.
            if (HasFrequence && !HasNoEndDate && (!this.EndDate.HasValue || this.EndDate == DateTime.MinValue))
            {
                modelState.AddModelError("EndDate", string.Format(Resources.ErrorMessages.FieldIsRequired, Resources.Labels.EndDate));
                isValid = false;
            }

            if (HasFrequence && !HasNoEndDate && this.StartDate != null && this.EndDate != null && this.EndDate <= this.StartDate)
            {
                modelState.AddModelError("EndDate", Resources.ErrorMessages.EndDateSmallerThanStartDate);
                isValid = false;
            }

            // The message follows the frequency: days by default, weeks for Weekly, months for
            // Monthly.
            if (Interval <= 0 && HasFrequence)
            {
                string message = Resources.ErrorMessages.EveryDaysRequired;
                if (Frequence == ScheduleFrequence.Weekly)
                    message = Resources.ErrorMessages.EveryWeeksRequired;
                else if (Frequence == ScheduleFrequence.Monthly)
                    message = Resources.ErrorMessages.EveryMonthsRequired;

                modelState.AddModelError("Interval", message);
                isValid = false;
            }
            if (!HasNoHourlyInterval && HourInterval <= 0)
            {
                modelState.AddModelError("HourInterval", Resources.ErrorMessages.EveryHoursRequired);
                isValid = false;
            }
            // This check ignores HasFrequence, and its error is attached to the Sunday field.
            if (Frequence == ScheduleFrequence.Weekly && NoSelectedDays)
            {
                modelState.AddModelError("IncSunday", Resources.ErrorMessages.ScheduleMinDays);
                isValid = false;
            }

            if (IsSampleImportation)
            {
                if (string.IsNullOrWhiteSpace(Schedule.FileName))
                {
                    modelState.AddModelError("Schedule.FileName", string.Format(Resources.ErrorMessages.FieldIsRequired, Resources.Labels.Filename));
                    isValid = false;
                }

                if (PublishToFTP)
                {
                    if (string.IsNullOrWhiteSpace(Schedule.FTPConnection.Address))
                    {
                        modelState.AddModelError("Schedule.FTPConnection.Address", string.Format(Resources.ErrorMessages.FieldIsRequired, Resources.Labels.ServerAddress));
                        isValid = false;
                    }

                    if (string.IsNullOrWhiteSpace(Schedule.FTPConnection.Username))
                    {
                        modelState.AddModelError("Schedule.FTPConnection.Username", string.Format(Resources.ErrorMessages.FieldIsRequired, Resources.Labels.UserName));
                        isValid = false;
                    }
                }
                else
                {
                    // When an import does not publish, the FTP address, user, password and folder
                    // are emptied and security set to None on the schedule itself.
                    Schedule.FTPConnection.Password = string.Empty;
                    Schedule.FTPConnection.Address = string.Empty;
                    Schedule.FTPConnection.Username = string.Empty;
                    Schedule.FTPConnection.Folder = string.Empty;
                    Schedule.FTPConnection.Security = Evsano.API.Enums.FTPSecurity.None;
                }
            }

            return isValid;
        }

        public int SurveyId { get; set; }
        public int Id { get; set; }
        public string Name { get; set; }
        public string ActionName { get; set; }
        public ScheduleDefinition Schedule { get; set; }
        public int Interval { get; set; }
        public DateTime? StartDate { get; set; }
        public DateTime? EndDate { get; set; }
        public int HourInterval { get; set; }
        public int DayOfMonth { get; set; }
        public string Summary { get; set; }
        public string Title { get; set; }
        public bool IsTimeDailyFrequency { get; set; }

        public bool HasNoEndDate { get; set; }
        public bool HasNoHourlyInterval { get; set; }
        public bool IncMonday { get; set; }
        public bool IncTuesday { get; set; }
        public bool IncWednesday { get; set; }
        public bool IncThursday { get; set; }
        public bool IncFriday { get; set; }
        public bool IncSaturday { get; set; }
        public bool IncSunday { get; set; }
        public bool NoSelectedDays
        {
            get
            {
                return !this.IncMonday && !this.IncTuesday && !this.IncWednesday && !this.IncThursday && !this.IncFriday && !this.IncSaturday && !this.IncSunday;
            }
        }
        public bool IsSampleImportation { get; set; }
        public ScheduleForType ForType { get; set; }

        public ScheduleFrequence Frequence { get; set; }

        public bool HasFrequence { get; set; }

        public IEnumerable<SelectListItem> Frequences { get; set; }

        public bool IsSaaS { get; set; }

        public bool PublishToFTP { get; set; }
    }
}
