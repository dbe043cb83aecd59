/*
 * Mirrors application Schedule records as tasks in the Windows Task Scheduler through a
 * TaskService connection. The constructor connects to the local machine or to a server named in
 * app settings, and records that host's time zone and whether it supports scheduler version 1.2.
 * Each schedule becomes one root-folder task whose name is built from its task and schedule GUIDs,
 * so lookup, run and delete rebuild that name instead of storing it. Registration turns the
 * schedule's recurrence into triggers, and a run copies the scheduler's last and next run times
 * back into the schedule as UTC.
 */
using Microsoft.Win32.TaskScheduler;
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Configuration;
using System.Linq;
using System.Web;
using Torrira.WebScheduler.Library.Helpers;
using Torrira.WebScheduler.Library.Extensions;
using Torrira.WebScheduler.Library.Models;
using Action = Microsoft.Win32.TaskScheduler.Action;
using Torrira.Service;

namespace Torrira.WebScheduler.Library.Helpers {
    using Task = Microsoft.Win32.TaskScheduler.Task;
    public class TorriraToWindowsScheduler {
        /// <summary>
        /// Set only in the constructor and used by every other instance method.
        /// </summary>
        public TaskService Ts;
        /// <summary>
        /// Decides whether monthly days can share one trigger and whether RunOnLastDayOfMonth is
        /// set.
        /// </summary>
        public bool TsIsNewVersion;
        /// <summary>
        /// For a remote server this comes from config; otherwise it is the local zone.
        /// </summary>
        public TimeZoneInfo TsTimeZoneInfo;
        private readonly NameValueCollection _appSettings = ConfigurationManager.AppSettings;

        public TorriraToWindowsScheduler(bool _useConfigSettings = false) {
            if (_useConfigSettings) {
                // FindSystemTimeZoneById throws when the setting is missing or is not a known zone
                // id, before any connection is tried.
                TsTimeZoneInfo = TimeZoneInfo.FindSystemTimeZoneById(_appSettings["vtws_winSchedulerServerTimeZone"]);
                // The last TaskService argument forces the version 1.0 protocol. Any failure of
                // the first attempt leads to a forced 1.0 retry, and a failure there propagates
                // out of the constructor.
                try {
                    //connect using version 2.0
                    Ts = new TaskService(_appSettings["vtws_winSchedulerServer"], _appSettings["vtws_userName"], _appSettings["vtws_accountDomain"],
                        _appSettings["vtws_password"], false);
                    Console.WriteLine("Successfully connected to target server using version 2.0.");
                }
                catch (Exception e) {
                    Console.WriteLine("Unable to connect. ->>> " + e.Message);
                    Console.WriteLine("Trying to connect as version 1.0");

                    //connect using version 1.0
                    Ts = new TaskService(_appSettings["vtws_winSchedulerServer"], _appSettings["vtws_userName"], _appSettings["vtws_accountDomain"],
                        _appSettings["vtws_password"], true);
                    Console.WriteLine("Successfully connected to target server while forcing version 1.0.");
                }
            }
            else {
                Ts = new TaskService();
                TsTimeZoneInfo = TimeZoneInfo.Local;
                Console.WriteLine("Successfully connected to localhost.");
            }
            // Runs after all connection paths. A connection forced to version 1.0 reports a lower
            // version, so TsIsNewVersion is false for it.
            TsIsNewVersion = Ts.HighestSupportedVersion >= new Version(1, 2);
        }

        #region Get Tasks
        /// <summary>
        /// Author matching ignores case, so the default "torrira" finds tasks registered with
        /// "Torrira". Tasks with no author are skipped.
        /// </summary>
        public IEnumerable<Task> GetAllTsTasksFromRootFolder(string _author = "torrira") {
            return Ts.RootFolder.Tasks
                .Where(t => t.Definition.RegistrationInfo.Author != null && t.Definition.RegistrationInfo.Author.ToLower() == _author.ToLower());
        }
        /// <summary>
        /// Ts.GetTask returns null when no task has that name, which RunTask relies on.
        /// </summary>
        public Task GetTsTask(Guid _taskId, Guid _scheduleId) {
            var tsTaskName = formatTSTaskName(_taskId, _scheduleId);
            return Ts.GetTask(tsTaskName);
        }
        #endregion

        #region Run / Register / Unregiste
        /// <summary>
        /// Starts the task now, even if it is disabled, then writes its run times back into the
        /// schedule, converted from timeZoneInfo to UTC. If no task exists it returns false and
        /// leaves the schedule untouched.
        /// </summary>
        public bool RunTask(Schedule schedule, Guid _scheduleId, TimeZoneInfo timeZoneInfo) {
            var tsTask = GetTsTask(schedule.taskId, _scheduleId);

            var retVal = false;
            if (tsTask != null) {
                // The original state is kept so that only a task that started out disabled is
                // switched back off after Run.
                bool tsTaskIsNotEnabled = !tsTask.Enabled;

                //if tsTask is not enabled temporarily enable it so that we can run it
                if (tsTaskIsNotEnabled) {
                    tsTask.Enabled = true;
                }
                tsTask.Run();

                //remove it back if it was not enabled to begin with
                if (tsTaskIsNotEnabled) {
                    tsTask.Enabled = false;
                }


                // LastRunTime is read as a time in timeZoneInfo, which must be the scheduler
                // host's zone for this UTC value to be right.
                schedule.lastRunAtUTC = TimeZoneInfo.ConvertTimeToUtc(tsTask.LastRunTime, timeZoneInfo);

                // MinValue and MaxValue are skipped as sentinel values, and nextRunAtUTC then
                // keeps whatever it held before.
                if (DateTime.MinValue != tsTask.NextRunTime) {
                    if (DateTime.MaxValue != tsTask.NextRunTime) {
                        schedule.nextRunAtUTC = TimeZoneInfo.ConvertTimeToUtc(tsTask.NextRunTime, timeZoneInfo);

                        // A next run matching startDateTimeUTC is cleared to null.
                        // CreateTsTriggersFromSchedule then starts the triggers from
                        // startDateTimeUTC, which is the same instant.
                        if (schedule.nextRunAtUTC != null && ScheduleWorker.DateTimesAreEqualIgnoreMilliseconds(schedule.nextRunAtUTC.Value, schedule.startDateTimeUTC)) {
                            schedule.nextRunAtUTC = null;
                        }
                    }
                }

                retVal = true;
            }
            return retVal;
        }

        /// <summary>
        /// Putting both GUIDs in the name gives one task per schedule. GetScheduleIdFromTsTaskName
        /// parses the second GUID back out of this exact layout, so the two must change together.
        /// </summary>
        private string formatTSTaskName(Guid _taskId, Guid _scheduleId) { return $"[TORRIRA Scheduler] - [{_taskId}, {_scheduleId}]"; }

        /// <summary>
        /// Registers with CreateOrUpdate, so registering the same schedule again replaces its task
        /// instead of failing. The single action starts the task runner and passes td.Data as its
        /// argument string.
        /// </summary>
        public Task RegisterTsTaskDefinition(Schedule _sc, bool isWebApi = false, string _taskRunnerPhysicalPath = "") {
            string name = formatTSTaskName(_sc.taskId, _sc.scheduleId);
            TaskDefinition td = Ts.NewTask();
            td.Data = $"taskGUID=[{_sc.taskId}] scheduleGUID=[{_sc.scheduleId}] isWebApi=[{isWebApi}]";
            td.RegistrationInfo.Author = "Torrira";
            td.RegistrationInfo.Description = _sc.name;
            // A disabled schedule is still registered, with its task disabled, and RunTask can
            // still start it.
            td.Settings.Enabled = _sc.isEnabled;

            if (!string.IsNullOrEmpty(_taskRunnerPhysicalPath)) {
                td.Actions.Add(new ExecAction(_taskRunnerPhysicalPath, td.Data, null));
            } else {
                // With no explicit path, the configured runner path is wrapped in quotes so that a
                // path containing spaces stays one program path.
                td.Actions.Add(new ExecAction($"\"{((IConfiguration)ConfigService.Instance).GetString("TaskRunnerPhysicalPath", "")}\"", td.Data, null));
            }

            foreach (Trigger trigger in CreateTsTriggersFromSchedule(_sc)) {
                td.Triggers.Add(trigger);
            }

            //TIP - when LogonType is the TaskLogonType.InteractiveToken --> MUST provide credentials to Ts.RootFolder.RegisterTaskDefinition as arguments
            //if not parameters are required and TaskLogonType.ServiceAccount --> user "LocalService" is a special user (WILL FAIL if this account is taken over by a web site AppPool)
            return Ts.RootFolder.RegisterTaskDefinition(name, td, TaskCreation.CreateOrUpdate, "LocalService", null, TaskLogonType.ServiceAccount, null);
        }

        public void UnregisterTsTask(Guid _taskId, Guid _scheduleId) {
            string name = formatTSTaskName(_taskId, _scheduleId);
            Ts.RootFolder.DeleteTask(name);
        }
        #endregion

        #region Helpers
        public IEnumerable<Trigger> CreateTsTriggersFromSchedule(Schedule _sc) {
            // The first run is nextRunAtUTC when it is set, else startDateTimeUTC. Both dates are
            // marked Kind Utc before they become trigger boundaries.
            DateTime startDate = _sc.nextRunAtUTC.HasValue ?
                DateTime.SpecifyKind(_sc.nextRunAtUTC.Value, DateTimeKind.Utc) : DateTime.SpecifyKind(_sc.startDateTimeUTC, DateTimeKind.Utc);
            DateTime endDate = DateTime.SpecifyKind(_sc.endDateTimeUTC, DateTimeKind.Utc);

            var triggerList = new List<Trigger>();
            // recurTypeId 1 to 4 select one-time, daily, weekly or monthly triggers. Any other
            // value gives an empty list and so a task with no triggers.
            if (_sc.recurTypeId == 1) { // One time
                triggerList.Add(CreateTsTriggerOneTime(startDate));
            }
            else if (_sc.recurTypeId == 2) { // Every X days
                triggerList.Add(CreateTsTriggerByDay(startDate, endDate, _sc.RecurTypeDay));
            }
            else if (_sc.recurTypeId == 3) { // Every X weeks on...
                triggerList.Add(CreateTsTriggerByWeek(startDate, endDate, _sc.RecurTypeWeek));

            }
            else if (!TsIsNewVersion && _sc.recurTypeId == 4 && _sc.RecurTypeMonthDays.Count > 1) {  // X months on the Nth day
                // MonthlyTrigger does not support multiple weekdays in a given MonthsOfTheYear object, 
                // so we have to create multiple MonthlyTrigger objects to allow for that
                foreach (RecurTypeMonthDay _rtmd in _sc.RecurTypeMonthDays) {
                    // On hosts below version 1.2 with several month days, each day gets its own
                    // trigger, so days 1 and 15 give two MonthlyTriggers.
                    triggerList.Add(CreateTsTriggerByMonth(startDate, endDate, _sc.RecurTypeMonth, null, _rtmd));
                }
            }
            else if (_sc.recurTypeId == 4) {
                triggerList.Add(CreateTsTriggerByMonth(startDate, endDate, _sc.RecurTypeMonth, _sc.RecurTypeMonthDays));
            }

            return triggerList;
        }

        private TimeTrigger CreateTsTriggerOneTime(DateTime _startBoundary) {
            TimeTrigger reoccurance = new TimeTrigger { StartBoundary = _startBoundary };
            return reoccurance;
        }

        private DailyTrigger CreateTsTriggerByDay(DateTime _startBoundary, DateTime _endBoundary, RecurTypeDay _rtd) {
            DailyTrigger reoccurance = new DailyTrigger { StartBoundary = _startBoundary, DaysInterval = _rtd.daysInterval };
            // An end on the date of DateTime.MaxValue means the schedule has no end, so
            // EndBoundary is left at its default. The weekly and monthly triggers follow the same
            // rule.
            if (_endBoundary.Date != DateTime.MaxValue.Date)
                reoccurance.EndBoundary = _endBoundary;
            return reoccurance;
        }

        private WeeklyTrigger CreateTsTriggerByWeek(DateTime _startBoundary, DateTime _endBoundary, RecurTypeWeek _rtw) {
            // Starts with no flags and ORs in one bit for each checked day, so Monday and Friday
            // give Monday | Friday. With nothing checked, DaysOfWeek stays 0.
            DaysOfTheWeek week = 0;
            if (_rtw.onMonday) week |= DaysOfTheWeek.Monday;
            if (_rtw.onTuesday) week |= DaysOfTheWeek.Tuesday;
            if (_rtw.onWednesday) week |= DaysOfTheWeek.Wednesday;
            if (_rtw.onThursday) week |= DaysOfTheWeek.Thursday;
            if (_rtw.onFriday) week |= DaysOfTheWeek.Friday;
            if (_rtw.onSaturday) week |= DaysOfTheWeek.Saturday;
            if (_rtw.onSunday) week |= DaysOfTheWeek.Sunday;

            WeeklyTrigger reoccurance = new WeeklyTrigger {
                StartBoundary = _startBoundary,
                WeeksInterval = _rtw.weeksInterval,
                DaysOfWeek = week
            };
            if (_endBoundary.Date != DateTime.MaxValue.Date)
                reoccurance.EndBoundary = _endBoundary;
            return reoccurance;
        }

        private MonthlyTrigger CreateTsTriggerByMonth(DateTime _startBoundary, DateTime _endBoundary, RecurTypeMonth _rtm, ICollection<RecurTypeMonthDay> _rtmdList, RecurTypeMonthDay _singleDay = null) {
            // Built the same way as the weekday flags, so January and July give January | July.
            MonthsOfTheYear month = 0;
            if (_rtm.onJanuary) month |= MonthsOfTheYear.January;
            if (_rtm.onFebruary) month |= MonthsOfTheYear.February;
            if (_rtm.onMarch) month |= MonthsOfTheYear.March;
            if (_rtm.onApril) month |= MonthsOfTheYear.April;
            if (_rtm.onMay) month |= MonthsOfTheYear.May;
            if (_rtm.onJune) month |= MonthsOfTheYear.June;
            if (_rtm.onJuly) month |= MonthsOfTheYear.July;
            if (_rtm.onAugust) month |= MonthsOfTheYear.August;
            if (_rtm.onSeptember) month |= MonthsOfTheYear.September;
            if (_rtm.onOctober) month |= MonthsOfTheYear.October;
            if (_rtm.onNovember) month |= MonthsOfTheYear.November;
            if (_rtm.onDecember) month |= MonthsOfTheYear.December;



            // The constructor values, day 1 and all months, are placeholders. MonthsOfYear is
            // overwritten here, and DaysOfMonth is set below.
            MonthlyTrigger reoccurance = new MonthlyTrigger(1, MonthsOfTheYear.AllMonths) { StartBoundary = _startBoundary, MonthsOfYear = month };
            if (_endBoundary.Date != DateTime.MaxValue.Date)
                reoccurance.EndBoundary = _endBoundary;

            //MonthlyTrigger uses this to specify all the days of the month we wish to run our task for
            if (_rtmdList != null) {
                // Copies the day numbers in collection order, so days 5 and 20 give {5, 20}.
                var tmpIntArray = new int[_rtmdList.Count];
                for (int i = 0; i < _rtmdList.Count; i++) {
                    tmpIntArray[i] = _rtmdList.ElementAt(i).day;
                }
                reoccurance.DaysOfMonth = tmpIntArray;
            }
            //in single day cases, we are creating one trigger per day
            else {
                // Only reached from the per-day loop, where _rtmdList is null and _singleDay is
                // set.
                reoccurance.DaysOfMonth = new int[] { _singleDay.day };
            }

            //mark task for running if the day for the month falls on the last day, even if the count is set to any number
            if (TsIsNewVersion)
                reoccurance.RunOnLastDayOfMonth = _rtm.runOnLastDay;

            return reoccurance;
        }

        public static string GetScheduleIdFromTsTaskName(Task _tsTask) {
            // For "[TORRIRA Scheduler] - [a, b]" this returns the text between ", " and the next
            // "]", i.e. b.
            return GetStringFromSource(", ", _tsTask.Name, ']');
        }

        private static string GetStringFromSource(string _lookupStr, string _source, char _endingChar) {
            // Searches a lowercased copy but takes the substring from the original, so the
            // returned GUID keeps its case.
            var startIndex = _source.ToLower().IndexOf(_lookupStr) + _lookupStr.Length;
            var endingIndex = _source.ToLower().IndexOf(_endingChar, startIndex);
            return _source.Substring(startIndex, endingIndex - startIndex);
        }
        #endregion
    }
}
