/*
 * Builds the schedule list for a paged data table and reconciles each database schedule with its
 * Windows Task Scheduler job. GetFilteredScheduleBundlesFromDb loads every schedule into memory,
 * keeps those the caller may see, and applies the global and per-column filters. GetSchedulesDto
 * then turns each bundle into a ScheduleDTO through GetWindowsAndMergeInformation, then sorts and
 * pages the result. Reconciliation reads the first Windows trigger into a Schedule, flags triggers
 * that a Schedule cannot hold, and compares the rest field by field. All Windows access goes
 * through the shared static Vtws, whose TsIsNewVersion flag changes how monthly triggers are read
 * and compared.
 */
namespace Torrira.WebScheduler.Library.Helpers
{
	using System;
	using System.Collections.Generic;
	using System.Data;
	using System.Data.Entity.Core.EntityClient;
	using System.Data.SqlClient;
	using System.IO;
	using System.Linq;
	using System.Reflection;
	using System.Text;

	using Globalization;

	using Torrira.Common.DataAccessLayer;
	using Torrira.Common.Logging;
	using Torrira.WebScheduler.Library.Extensions;
	using Torrira.WebScheduler.Library.Models;

	using Microsoft.Win32.TaskScheduler;

	using Task = Torrira.WebScheduler.Library.Models.Task;

	public static partial class ScheduleWorker
	{
		/// <summary>
		/// Shared by every method in this class for Windows task lookup, registration and
		/// unregistration. It also supplies the time zone used to read local trigger boundaries and
		/// the version flag that selects between the two monthly trigger layouts.
		/// </summary>
		public static TorriraToWindowsScheduler Vtws = new TorriraToWindowsScheduler(false);

		/// <summary>
		/// Format string whose {0} takes a comma-separated list of project ids for the IN clause.
		/// HoursSpent and EstHoursLeft are divided by 3600.00 and rounded to two places, so a
		/// stored 5400 comes back as 1.50.
		/// </summary>
		private const string SelectDashboardInfo = "SELECT [ProjectID], [ProjectName], [Status], [Cases], " +
															"[Objective], [Completed], [Remaining], [ETBC], [FreshSample], " +
															"[CallBack], ROUND([HoursSpent]/3600.00, 2) as [HoursSpent], " +
															"ROUND([EstHoursLeft]/3600.00, 2) as [EstHoursLeft], [AvgTime], " +
															"[TotalInterviewer], [OnlineInterviewer], [WaitingInterviewer], " +
															"[OfflineInterviewer], [StartDate], [EndDate], [containerName] " +
															"FROM [DashboardByProject] WHERE [ProjectID] IN ({0}) " +
															"ORDER BY [containerName],[ProjectName]";

		/// <summary>
		/// Adds debug logging around FillAvailableProjectList and returns its id-to-name map
		/// unchanged. Any exception from it reaches the caller.
		/// </summary>
		public static Dictionary<int, string> GetProjectsNames(DirectoryServer.DirectoryServerClient _dirServClient)
		{
			VxLogger.Instance.LogDebug("Starting GetProjectsNames.");

			// Get projects the current user can see
			var availableProjectList = FillAvailableProjectList(_dirServClient);

			VxLogger.Instance.LogDebug("Ending GetProjectsNames.");
			return availableProjectList;
		}

		/// <summary>
		/// Any failure from the provider factory is logged with the full exception. It is then
		/// rethrown as a plain Exception that carries only the original message, not the original
		/// exception as its inner exception.
		/// </summary>
		public static IDbConnection GetSystemDBConnection()
		{
			try
			{
				var dbConnection = Torrira.Service.ProviderFactory.Instance.GetSystemDBConnection();

				return dbConnection;
			}
			catch (Exception ex)
			{
				VxLogger.Instance.LogError("Torrira.Data.BaseBusinessClass: Error during GetSystemDBConnection. ", ex);
				throw new Exception($"Torrira.Data.BaseBusinessClass: Error during GetSystemDBConnection. {ex.Message}");
			}
		}

		/// <summary>
		/// Only the connection string is copied from the system connection into a new VxDbClient. A
		/// null connection yields null rather than an exception, so callers must check the result.
		/// </summary>
		public static VxDbClient CreateSystemDbClient()
		{
			try
			{
				var dbClient = new VxDbClient();

				var dbConnection = GetSystemDBConnection();

				if (dbConnection != null)
				{
					dbClient.ConnectionString = dbConnection.ConnectionString;
					return dbClient;
				}

				return null;
			}
			catch (Exception ex)
			{
				var errMessage = "Torrira.Data.BaseBusinessClass: Error during CreateSystemDbClient. ";
				VxLogger.Instance.LogError(errMessage, ex);
				throw new Exception($"{errMessage}{ex.Message}");
			}
		}

		#region Web List Scheduled Task Methods

		/// <summary>
		/// Maps group ID to group Name for the groups found under a starting node chosen by
		/// context. A context of "System", compared without regard to case, starts at the root. Any
		/// other context starts at the top group of kind 11001.
		/// </summary>
		public static Dictionary<int, string> FillAvailableProjectList(DirectoryServer.DirectoryServerClient _directoryServerClient)
		{
			var availableProjectList = new Dictionary<int, string>();
			try
			{
				VxLogger.Instance.LogDebug("Starting FillAvailableProjectList.");

				#region Makes sure the Working Company is set to something meaningfull

				// A working company id of 0 is replaced through
				// SetWorkingCompanyForSelectedItem(0) before any node lookup, and the stack trace
				// is logged to show which caller arrived without one.
				if (_directoryServerClient.WorkingCompanyId == 0)
				{
					VxLogger.Instance.LogDebug($"FillAvailableProjectList: For the context:{_directoryServerClient.Context}, UserName:{_directoryServerClient.UserName}  the  WorkingCompanyId is '0', Let's try to set it ");
					VxLogger.Instance.LogDebug($"FillAvailableProjectList: Current StackTrace\r\n{Environment.StackTrace} ");
					_directoryServerClient.SetWorkingCompanyForSelectedItem(0);
				}

				#endregion
				VxLogger.Instance.LogDebug($"FillAvailableProjectList ContextInfo: ContextName:{_directoryServerClient.Context}, WorkingCompanyId:{_directoryServerClient.WorkingCompanyId}, UserName:{_directoryServerClient.UserName}");

				#region Gets the StarNode id

				var startingNode = 0u;

				//Dans le cas du contexte "système", la liste doit afficher tous les projets.
				//L'ID du noeud de départ est celui de la racine
				//Sinon, on prend l'ID du noeud projet (type de container 11001) le plus haut.
				if (string.Compare(_directoryServerClient.Context, "System", StringComparison.OrdinalIgnoreCase) == 0)
				{
					startingNode = _directoryServerClient.GetRootNodeId();
				}
				else
				{
					startingNode = _directoryServerClient.GetTopGroupWithKind(11001);
				}

				#endregion

				// Each row of the returned list supplies the ID and Name columns read in the loop
				// below.
				var availableGroups = _directoryServerClient.GetGroupListItemDescBy(startingNode, 1, 12000, 0, "", true);

				for (int i = 0; i < availableGroups.RowCount(); i++)
				{
					// Dictionary.Add throws ArgumentException on a repeated ID. That exception
					// leaves the method through the rethrow below.
					availableProjectList.Add((Int32)availableGroups.GetRowUIntValue(i, "ID"), availableGroups.GetRowStringValue(i, "Name"));
				}

				VxLogger.Instance.LogDebug("Ending FillAvailableProjectList.");

				return availableProjectList;
			}
			catch (Exception)
			{
				// A bare throw keeps the original stack trace.
				throw;
			}
		}

		#endregion

		/// <summary>
		/// The schedules with the name of their task's project (the projects given map id to name). A
		/// system administrator sees every schedule; other users only those of the projects given.
		/// </summary>
		private static IEnumerable<ScheduleBundleDB> GetScheduleBundlesFromDbQuery(TimeZoneInfo _userTimeZone, TorriraSystemEntities _systemContext, bool _isSystemAdministrator, Dictionary<int, string> _projects)
		{
			var bundles = new List<ScheduleBundleDB>();
			// ToList loads every schedule row at once. All later filtering, counting and sorting
			// in this class therefore runs as LINQ to Objects in memory, not as SQL.
			foreach (var schedule in _systemContext.Schedules.ToList())
			{
				int projectId;
				string projectName = null;
				// projectId is stored as a string on the task. A missing task, a null projectId or
				// a non-numeric value leaves projectName null, exactly as an id missing from
				// _projects does.
				if (_projects != null && int.TryParse(schedule.Task?.projectId, out projectId))
					_projects.TryGetValue(projectId, out projectName);
				// Example: a task with projectId "42" that is not in _projects is skipped for an
				// ordinary user. A system administrator keeps it, with an empty ProjectName.
				if (projectName == null && !_isSystemAdministrator)
					continue;
				// ProjectName is never null, so the ProjectName filters below can call ToLower on
				// it directly.
				bundles.Add(new ScheduleBundleDB { ProjectName = projectName ?? string.Empty, Schedule = schedule });
			}
			return bundles;
		}

		/// <summary>
		/// Returns the visible bundles after the global search and the column filters. It also
		/// reports two counts for the data table: all visible rows, and the rows left after
		/// filtering. Paging is left to GetSchedulesSorted.
		/// </summary>
		public static IEnumerable<ScheduleBundleDB> GetFilteredScheduleBundlesFromDb(DataTableParamsDTO _dtOptions, string _userId, TimeZoneInfo _userTimeZone, bool _isAdministrator, bool _isSystemAdministrator, Dictionary<int, string> _projects, out int _totalCount, out int _totalFilteredCount)
		{
			var systemContext = new TorriraSystemEntities(GetSystemEntityConnectionString());
			var schedulesQuery = GetScheduleBundlesFromDbQuery(_userTimeZone, systemContext, _isSystemAdministrator, _projects);
			// Counted before any search is applied, so this is the total the user could see with
			// no filter.
			_totalCount = schedulesQuery.Count();

			// The search text is lowered once. Each field is lowered with the current culture
			// before Contains, so the global search ignores case.
			var searchValueLower = _dtOptions.Search?.ToLower();
			if (!string.IsNullOrWhiteSpace(searchValueLower))
			{
				schedulesQuery = schedulesQuery.Where(_x =>
					_x.ProjectName.ToLower().Contains(searchValueLower) ||
					_x.Schedule.Task.taskTitle.ToLower().Contains(searchValueLower) ||
					_x.Schedule.Task.taskClassName.ToLower().Contains(searchValueLower) ||
					_x.Schedule.name.ToLower().Contains(searchValueLower) ||
					_x.Schedule.description.ToLower().Contains(searchValueLower));
			}

			// Filter on individual columns
			if (_dtOptions.SearchList != null)
			{
				// A column missing from SearchList becomes an empty string, which the
				// IsNullOrWhiteSpace checks below then skip.
				var searchList = _dtOptions.SearchList;
				var projectName = searchList.ContainsKey("ProjectName") ? searchList["ProjectName"] : "";
				var taskTitle = searchList.ContainsKey("TaskTitle") ? searchList["TaskTitle"] : "";
				var taskClassName = searchList.ContainsKey("TaskClassName") ? searchList["TaskClassName"] : "";
				var scheduleName = searchList.ContainsKey("ScheduleName") ? searchList["ScheduleName"] : "";
				var isEnabled = searchList.ContainsKey("IsEnabled") ? searchList["IsEnabled"] : "";
				var runType = searchList.ContainsKey("RunType") ? searchList["RunType"] : "";
				var recurrenceType = searchList.ContainsKey("RecurrenceType") ? searchList["RecurrenceType"] : "";
				var lastRunDateTime = searchList.ContainsKey("LastRunDateTime") ? searchList["LastRunDateTime"] : "";
				var nextRunDate = searchList.ContainsKey("NextRunDate") ? searchList["NextRunDate"] : "";
				var startDateTime = searchList.ContainsKey("StartDateTime") ? searchList["StartDateTime"] : "";
				var endDateTime = searchList.ContainsKey("EndDateTime") ? searchList["EndDateTime"] : "";
				var description = searchList.ContainsKey("Description") ? searchList["Description"] : "";

				if (!string.IsNullOrWhiteSpace(projectName))
				{
					schedulesQuery = schedulesQuery.Where(_x => _x.ProjectName.ToLower().Contains(projectName));
				}

				if (!string.IsNullOrWhiteSpace(taskTitle))
				{
					schedulesQuery = schedulesQuery.Where(_x => _x.Schedule.Task.taskTitle.ToLower().Contains(taskTitle));
				}

				if (!string.IsNullOrWhiteSpace(taskClassName))
				{
					schedulesQuery = schedulesQuery.Where(_x => _x.Schedule.Task.taskClassName.ToLower().Contains(taskClassName));
				}

				if (!string.IsNullOrWhiteSpace(scheduleName))
				{
					schedulesQuery = schedulesQuery.Where(_x => _x.Schedule.name.ToLower().Contains(scheduleName));
				}

				if (!string.IsNullOrWhiteSpace(isEnabled))
				{
					// Boolean.TryParse accepts "true" or "false" in any letter case. Any other
					// value, such as "yes", adds no filter.
					if (Boolean.TryParse(isEnabled, out bool value))
					{
						schedulesQuery = schedulesQuery.Where(_x => _x.Schedule.isEnabled == value);
					}

				}

				if (!string.IsNullOrWhiteSpace(runType))
				{
					// "once" keeps recurTypeId 1. Any other non-blank value keeps every other
					// type.
					if (runType == "once")
					{
						schedulesQuery = schedulesQuery.Where(_x => _x.Schedule.recurTypeId == 1);
					}
					else
					{
						schedulesQuery = schedulesQuery.Where(_x => _x.Schedule.recurTypeId != 1);
					}
				}

				if (!string.IsNullOrWhiteSpace(recurrenceType))
				{
					int? recurTypeId = null;

					// The codes match those set in ExtractDummyScheduleFromTsTriggers: 1 once, 2
					// daily, 3 weekly, 4 monthly. An unrecognised word leaves recurTypeId null and
					// adds no filter.
					switch (recurrenceType)
					{
						case "once":
							recurTypeId = 1;
							break;
						case "day":
							recurTypeId = 2;
							break;
						case "week":
							recurTypeId = 3;
							break;
						case "month":
							recurTypeId = 4;
							break;
					}

					if (recurTypeId.HasValue)
					{
						schedulesQuery = schedulesQuery.Where(_x => _x.Schedule.recurTypeId == recurTypeId);
					}
				}

				// The parsed value is cut to its date, read as local midnight in the user's time
				// zone and converted to UTC, giving a 24-hour window. Example: for a user at
				// UTC-05:00, midnight on day D becomes D 05:00 UTC, and the window ends before D+1
				// 05:00 UTC.
				if (!string.IsNullOrWhiteSpace(lastRunDateTime) && DateTime.TryParse(lastRunDateTime, out DateTime lastRun))
				{
					DateTime _dateTimeUtcMin = TimeZoneInfo.ConvertTimeToUtc(lastRun.Date, _userTimeZone);
					DateTime _dateTimeUtcMax = _dateTimeUtcMin.AddDays(1);

					schedulesQuery = schedulesQuery.Where(_x => _x.Schedule.lastRunAtUTC >= _dateTimeUtcMin && _x.Schedule.lastRunAtUTC < _dateTimeUtcMax);
				}

				// Applies the same one-day window in the user's time zone, here to nextRunAtUTC.
				if (!string.IsNullOrWhiteSpace(nextRunDate) && DateTime.TryParse(nextRunDate, out DateTime nextRun))
				{
					DateTime _dateTimeUtcMin = TimeZoneInfo.ConvertTimeToUtc(nextRun.Date, _userTimeZone);
					DateTime _dateTimeUtcMax = _dateTimeUtcMin.AddDays(1);

					schedulesQuery = schedulesQuery.Where(_x => _x.Schedule.nextRunAtUTC >= _dateTimeUtcMin && _x.Schedule.nextRunAtUTC < _dateTimeUtcMax);
				}

				// Applies the same one-day window, here to startDateTimeUTC.
				if (!string.IsNullOrWhiteSpace(startDateTime) && DateTime.TryParse(startDateTime, out DateTime start))
				{
					DateTime _dateTimeUtcMin = TimeZoneInfo.ConvertTimeToUtc(start.Date, _userTimeZone);
					DateTime _dateTimeUtcMax = _dateTimeUtcMin.AddDays(1);

					schedulesQuery = schedulesQuery.Where(_x => _x.Schedule.startDateTimeUTC >= _dateTimeUtcMin && _x.Schedule.startDateTimeUTC < _dateTimeUtcMax);
				}

				// Applies the same one-day window, here to endDateTimeUTC.
				if (!string.IsNullOrWhiteSpace(endDateTime) && DateTime.TryParse(endDateTime, out DateTime end))
				{
					DateTime _dateTimeUtcMin = TimeZoneInfo.ConvertTimeToUtc(end.Date, _userTimeZone);
					DateTime _dateTimeUtcMax = _dateTimeUtcMin.AddDays(1);

					schedulesQuery = schedulesQuery.Where(_x => _x.Schedule.endDateTimeUTC >= _dateTimeUtcMin && _x.Schedule.endDateTimeUTC < _dateTimeUtcMax);
				}

				if (!string.IsNullOrWhiteSpace(description))
				{
					schedulesQuery = schedulesQuery.Where(_x => _x.Schedule.description.ToLower().Contains(description));
				}
			}

			// Counted after every filter but before paging, as the data table expects for its
			// filtered total.
			_totalFilteredCount = schedulesQuery.Count();

			// The sequence is lazy. Each enumeration runs the Where chain again over the list
			// loaded above.
			return schedulesQuery;
		}

		/// <summary>
		/// Orders the DTOs by the requested column, passing the key and SortAscending to
		/// OrderByWithDirection, then cuts one page. With no sort requested, or an unrecognised
		/// column, the order is ProjectName, then TaskTitle, then ScheduleName, all ascending.
		/// </summary>
		public static IEnumerable<ScheduleDTO> GetSchedulesSorted(this IEnumerable<ScheduleDTO> _schedulesView, DataTableParamsDTO _dtOptions)
		{
			if (_dtOptions.IsSort)
			{
				switch (_dtOptions.SortColumn)
				{
					case "ProjectName":
						_schedulesView = _schedulesView.OrderByWithDirection(_x => _x.ProjectName, _dtOptions.SortAscending);
						break;
					case "TaskId":
						_schedulesView = _schedulesView.OrderByWithDirection(_x => _x.TaskId, _dtOptions.SortAscending);
						break;
					case "TaskTitle":
						_schedulesView = _schedulesView.OrderByWithDirection(_x => _x.TaskTitle, _dtOptions.SortAscending);
						break;
					case "TaskClassName":
						_schedulesView = _schedulesView.OrderByWithDirection(_x => _x.TaskClassName, _dtOptions.SortAscending);
						break;
					case "ScheduleId":
						_schedulesView = _schedulesView.OrderByWithDirection(_x => _x.ScheduleId, _dtOptions.SortAscending);
						break;
					case "ScheduleName":
						_schedulesView = _schedulesView.OrderByWithDirection(_x => _x.ScheduleName, _dtOptions.SortAscending);
						break;
					case "IsEnabled":
						_schedulesView = _schedulesView.OrderByWithDirection(_x => _x.IsEnabled, _dtOptions.SortAscending);
						break;
					case "RecurrenceType":
						_schedulesView = _schedulesView.OrderByWithDirection(_x => _x.RecurrenceType, _dtOptions.SortAscending);
						break;
					case "LastRunDateTime":
						_schedulesView = _schedulesView.OrderByWithDirection(_x => _x.LastRunDateTime, _dtOptions.SortAscending);
						break;
					case "NextRunDate":
						_schedulesView = _schedulesView.OrderByWithDirection(_x => _x.NextRunDate, _dtOptions.SortAscending);
						break;
					case "StartDateTime":
						_schedulesView = _schedulesView.OrderByWithDirection(_x => _x.StartDateTime, _dtOptions.SortAscending);
						break;
					case "EndDateTime":
						_schedulesView = _schedulesView.OrderByWithDirection(_x => _x.EndDateTime, _dtOptions.SortAscending);
						break;
					case "Description":
						_schedulesView = _schedulesView.OrderByWithDirection(_x => _x.Description, _dtOptions.SortAscending);
						break;
					case "ModifiedBy":
						_schedulesView = _schedulesView.OrderByWithDirection(_x => _x.ModifiedBy, _dtOptions.SortAscending);
						break;
					case "Modified":
						_schedulesView = _schedulesView.OrderByWithDirection(_x => _x.Modified, _dtOptions.SortAscending);
						break;
					case "ScheduleTimeZone":
						_schedulesView = _schedulesView.OrderByWithDirection(_x => _x.ScheduleTimeZone, _dtOptions.SortAscending);
						break;
					default:
						// An unrecognised SortColumn ignores SortAscending and uses the fixed
						// default order.
						_schedulesView = _schedulesView
											.OrderBy(_x => _x.ProjectName)
											.ThenBy(_x => _x.TaskTitle)
											.ThenBy(_x => _x.ScheduleName);
						break;
				}
			}
			else
			{
				_schedulesView = _schedulesView
									.OrderBy(_x => _x.ProjectName)
									.ThenBy(_x => _x.TaskTitle)
									.ThenBy(_x => _x.ScheduleName);
			}

			// Paging runs after sorting, so the sort covers the whole filtered set. Example:
			// PageStart 20 with PageLength 10 returns items 21 to 30. A PageLength of zero or less
			// returns an empty page.
			return _schedulesView
						.Skip(_dtOptions.PageStart)
						.Take(_dtOptions.PageLength);
		}

		/// <summary>
		/// Looks up the Windows job for this task and schedule, and registers one from the database
		/// schedule if none exists. It then rebuilds a Schedule from the job's triggers. When the
		/// triggers hold unsupported settings or differ from the database, the DTO shows the
		/// Windows-derived schedule instead, and both flags are passed on.
		/// </summary>
		public static ScheduleDTO GetWindowsAndMergeInformation(Schedule _sc, string _projectName, TimeZoneInfo _userTimeZone, string _language, bool isWebApiService = false)
		{
			var tsTask = Vtws.GetTsTask(_sc.taskId, _sc.scheduleId);

			// Task not registered => register it
			if (tsTask == null)
			{
				// The new definition is committed with RegisterChanges before its triggers are
				// read below.
				tsTask = Vtws.RegisterTsTaskDefinition(_sc, isWebApiService);
				tsTask.RegisterChanges();
			}

			var scheduleFromTrigger = ExtractDummyScheduleFromTsTriggers(tsTask.Definition.Triggers, tsTask.Enabled);
			var tsAreDifferentFromvoxco = TsTriggerHasUnsupportedFields(tsTask.Definition.Triggers);
			// The comparison runs only when the triggers are supported. With unsupported triggers
			// areOutOfSync stays false, only the second flag is set, and no Windows-derived
			// schedule that cannot represent the job is compared.
			var areOutOfSync = !tsAreDifferentFromvoxco && !SchedulesAreSynchronized(_sc, scheduleFromTrigger);

			int projectId = 0;
			// A schedule without a task, or with a non-numeric projectId, is reported under
			// project 0.
			if (_sc.Task is null || Int32.TryParse(_sc.Task.projectId, out projectId) == false)
			{
				projectId = 0;
			}

			// If windows task is different in some way, or is out of sync => use that one
			if (areOutOfSync || tsAreDifferentFromvoxco)
			{
				// The Windows-derived schedule lacks ids, names, run times and time zone. These
				// come from the database schedule before it takes its place.
				FixIncompleteScheduleFieldsFromTemplate(scheduleFromTrigger, _sc);
				_sc = scheduleFromTrigger;
			}

			return new ScheduleDTO(projectId, _projectName, _sc, _userTimeZone, _language, areOutOfSync, tsAreDifferentFromvoxco, isWebApiService);
		}

		/// <summary>
		/// Every bundle is merged with Windows before sorting, because the sort keys come from the
		/// merged DTOs. A Windows lookup, and possibly a registration, therefore runs for each row,
		/// not only for the page shown, and runs again on each enumeration.
		/// </summary>
		public static IEnumerable<ScheduleDTO> GetSchedulesDto(IEnumerable<ScheduleBundleDB> _scheduleBundles, TimeZoneInfo _timeZone, string _language, DataTableParamsDTO tableParams)
		{
			// Convert tasks to get synchronization information
			return _scheduleBundles
					.Select(_sqb => GetWindowsAndMergeInformation(_sqb.Schedule, _sqb.ProjectName, _timeZone, _language))
					.GetSchedulesSorted(tableParams);
		}

		/// <summary>
		/// Returns the job's schedule as Windows holds it, completed from _scTemplate. Unlike
		/// GetWindowsAndMergeInformation it never registers a missing job.
		/// </summary>
		public static Schedule GetScheduleFromWindows(Guid _taskId, Guid _scheduleId, Schedule _scTemplate)
		{
			var tsTask = Vtws.GetTsTask(_taskId, _scheduleId);
			// Returns null when the Windows job is missing or cannot be represented as a Torrira
			// schedule.
			if (tsTask == null || TsTriggerHasUnsupportedFields(tsTask.Definition.Triggers))
			{
				return null;
			}

			var scheduleFromTrigger = ExtractDummyScheduleFromTsTriggers(tsTask.Definition.Triggers, tsTask.Enabled);
			FixIncompleteScheduleFieldsFromTemplate(scheduleFromTrigger, _scTemplate);

			return scheduleFromTrigger;
		}

		/// <summary>
		/// Converts the first trigger into a Schedule carrying only enablement, recurrence and UTC
		/// start and end. It returns null for an empty collection or for a trigger type other than
		/// time, daily, weekly or monthly. Only the old monthly layout reads triggers beyond the
		/// first.
		/// </summary>
		private static Schedule ExtractDummyScheduleFromTsTriggers(TriggerCollection _tc, bool _taskIsEnabled)
		{
			// An empty collection gives null, not an empty Schedule.
			if (_tc.Count <= 0) return null;

			var firstTrigger = _tc.FirstOrDefault();
			var windowsSchedule = new Schedule { isEnabled = _taskIsEnabled };

			if (firstTrigger.TriggerType == TaskTriggerType.Time)
			{
				windowsSchedule.recurTypeId = 1; // RecType.ONCE;
			}
			else if (firstTrigger.TriggerType == TaskTriggerType.Daily)
			{
				var t = firstTrigger as DailyTrigger;

				windowsSchedule.recurTypeId = 2;
				windowsSchedule.RecurTypeDay = new RecurTypeDay
				{
					daysInterval = t.DaysInterval,
				};
			}
			else if (firstTrigger.TriggerType == TaskTriggerType.Weekly)
			{
				var t = firstTrigger as WeeklyTrigger;

				windowsSchedule.recurTypeId = 3;
				windowsSchedule.RecurTypeWeek = new RecurTypeWeek
				{
					weeksInterval = t.WeeksInterval,
					onMonday = t.DaysOfWeek.HasFlag(DaysOfTheWeek.Monday),
					onTuesday = t.DaysOfWeek.HasFlag(DaysOfTheWeek.Tuesday),
					onWednesday = t.DaysOfWeek.HasFlag(DaysOfTheWeek.Wednesday),
					onThursday = t.DaysOfWeek.HasFlag(DaysOfTheWeek.Thursday),
					onFriday = t.DaysOfWeek.HasFlag(DaysOfTheWeek.Friday),
					onSaturday = t.DaysOfWeek.HasFlag(DaysOfTheWeek.Saturday),
					onSunday = t.DaysOfWeek.HasFlag(DaysOfTheWeek.Sunday),
				};
			}
			else if (firstTrigger.TriggerType == TaskTriggerType.Monthly)
			{
				var t = firstTrigger as MonthlyTrigger;

				windowsSchedule.recurTypeId = 4;
				windowsSchedule.RecurTypeMonth = new RecurTypeMonth
				{
					runOnLastDay = t.RunOnLastDayOfMonth,
					onJanuary = t.MonthsOfYear.HasFlag(MonthsOfTheYear.January),
					onFebruary = t.MonthsOfYear.HasFlag(MonthsOfTheYear.February),
					onMarch = t.MonthsOfYear.HasFlag(MonthsOfTheYear.March),
					onApril = t.MonthsOfYear.HasFlag(MonthsOfTheYear.April),
					onMay = t.MonthsOfYear.HasFlag(MonthsOfTheYear.May),
					onJune = t.MonthsOfYear.HasFlag(MonthsOfTheYear.June),
					onJuly = t.MonthsOfYear.HasFlag(MonthsOfTheYear.July),
					onAugust = t.MonthsOfYear.HasFlag(MonthsOfTheYear.August),
					onSeptember = t.MonthsOfYear.HasFlag(MonthsOfTheYear.September),
					onOctober = t.MonthsOfYear.HasFlag(MonthsOfTheYear.October),
					onNovember = t.MonthsOfYear.HasFlag(MonthsOfTheYear.November),
					onDecember = t.MonthsOfYear.HasFlag(MonthsOfTheYear.December),
				};

				windowsSchedule.RecurTypeMonthDays = new List<RecurTypeMonthDay>();
				// In the newer layout one monthly trigger holds every day. In the older one, each
				// day is a separate monthly trigger, and the first day of each is read. Example:
				// days 1 and 15 stored as two triggers yield [1, 15]. The foreach cast requires
				// every trigger in the collection to be monthly.
				if (Vtws.TsIsNewVersion)
				{
					foreach (var d in t.DaysOfMonth)
					{
						windowsSchedule.RecurTypeMonthDays.Add(new RecurTypeMonthDay { day = d });
					}
				}
				else
				{
					foreach (MonthlyTrigger t2 in _tc)
					{
						windowsSchedule.RecurTypeMonthDays.Add(new RecurTypeMonthDay { day = t2.DaysOfMonth[0] });
					}
				}
			}
			else
			{
				return null; // Returning null if the trigger type is different than 1, 2, 3, or 4 because we do not support those types.
			}

			//Retrieve start/endDate in UTC => all scheduler dates are stored in UTC in DB
			if (firstTrigger.StartBoundary.Kind == DateTimeKind.Utc ||
				firstTrigger.StartBoundary == DateTime.MinValue ||
				firstTrigger.StartBoundary == DateTime.MaxValue)
			{
				// Boundaries already in UTC, and the MinValue and MaxValue sentinels, are only
				// relabelled as UTC, not shifted.
				windowsSchedule.startDateTimeUTC = DateTime.SpecifyKind(firstTrigger.StartBoundary, DateTimeKind.Utc);
			}
			else
			{
				// Other boundaries are read as local time in the task scheduler's zone. Example:
				// 09:00 with a UTC+02:00 zone becomes 07:00 UTC.
				windowsSchedule.startDateTimeUTC = TimeZoneInfo.ConvertTimeToUtc(firstTrigger.StartBoundary, Vtws.TsTimeZoneInfo);
			}

			if (firstTrigger.EndBoundary.Kind == DateTimeKind.Utc ||
				firstTrigger.EndBoundary == DateTime.MinValue ||
				firstTrigger.EndBoundary == DateTime.MaxValue)
			{
				// End boundaries follow the same rule as the start: UTC values and sentinels are
				// relabelled, and local times are converted.
				windowsSchedule.endDateTimeUTC = DateTime.SpecifyKind(firstTrigger.EndBoundary, DateTimeKind.Utc);
			}
			else
			{
				windowsSchedule.endDateTimeUTC = TimeZoneInfo.ConvertTimeToUtc(firstTrigger.EndBoundary, Vtws.TsTimeZoneInfo);
			}

			return windowsSchedule;
		}

		/// <summary>
		/// Both values are rebuilt to whole seconds, so the milliseconds are dropped, not rounded.
		/// DateTime.Equals compares ticks only, so Kind does not affect the result. Example:
		/// 10:00:00.900 equals 10:00:00.100, but 10:00:00.999 does not equal 10:00:01.000.
		/// </summary>
		public static bool DateTimesAreEqualIgnoreMilliseconds(DateTime _dt1, DateTime _dt2)
		{
			var o1 = new DateTime(_dt1.Year, _dt1.Month, _dt1.Day, _dt1.Hour, _dt1.Minute, _dt1.Second, _dt1.Kind);
			var o2 = new DateTime(_dt2.Year, _dt2.Month, _dt2.Day, _dt2.Hour, _dt2.Minute, _dt2.Second, _dt2.Kind);

			return o1.Equals(o2);
		}

		/// <summary>
		/// Returns false at the first difference in enablement, start time, end, recurrence type or
		/// recurrence details. windowsSchedule must not be null. Its recurrence sub-records are
		/// read whenever the database side has the matching one.
		/// </summary>
		private static bool SchedulesAreSynchronized(Schedule torriraSchedule, Schedule windowsSchedule)
		{
			/* Conditions to evaluate if scheduler is out of sync:
			 * 1. Task toggler off in one DB but enabled in the other #This cannot have values that defer from declaration
			 * 2. Schedule Start-date in one DB is different than the other while the task is running/havent been run #This cannot have values that defer from declaration
			 * 3. Schedule Start-date in one DB is different than the other while the task has already run
			 * 4. Schedule End-date in one DB is different than the other #This cannot have values that defer from declaration
			 * 5. First occurence recurtype changed
			 */

			//1. Enable/disable toggle status
			if (torriraSchedule.isEnabled != windowsSchedule.isEnabled)
				return false;

			//2 AND 3. Start-date is different, out of sync => if the start date was not disabled:
			var timeZoneForTask = new TimeZoneMap().TimeZoneInfoById(torriraSchedule.scheduleTimeZoneId.GetValueOrDefault());
			// A null scheduleTimeZoneId is passed as 0 to the time zone lookup.
			DateTime torriraStartDate;

			// A pending next run stands for the start of a job that has already advanced past its
			// original start date.
			if (torriraSchedule.nextRunAtUTC.HasValue) // 3. runAtUTC not null => out of synch with start-date while running
			{
				torriraStartDate = TimeZoneInfo.ConvertTimeFromUtc(torriraSchedule.nextRunAtUTC.Value, timeZoneForTask);
			}
			else // 2. Start Date not out of sync 
			{
				torriraStartDate = TimeZoneInfo.ConvertTimeFromUtc(torriraSchedule.startDateTimeUTC, timeZoneForTask);
			}

			var windowsStartDate = TimeZoneInfo.ConvertTimeFromUtc(windowsSchedule.startDateTimeUTC, timeZoneForTask);
			// Only the time of day is taken from the Windows start; the date comes from the
			// Torrira side. A daily job first set for 09:00 on one day and now due on a later day
			// at 09:00 therefore compares equal.
			var truncatedWindowsStartDate = new DateTime(torriraStartDate.Year, torriraStartDate.Month, torriraStartDate.Day, windowsStartDate.Hour, windowsStartDate.Minute, windowsStartDate.Second);

			// Start times must agree to the second, with the date taken from the database side.
			if (DateTimesAreEqualIgnoreMilliseconds(torriraStartDate, truncatedWindowsStartDate) == false)
				return false;

			//4. End-date from SQL and windows is different => For un-synchronization, end-date must not be activated in one DB, activated in another	    	

			// This is our best option to compare dates, because torrira timezone is used to display the task, whereas windows timezone is used to execute the task
			if (DateTimesAreEqualIgnoreMilliseconds(torriraSchedule.endDateTimeUTC, windowsSchedule.endDateTimeUTC) == false)
				return false;

			//5 First occurence of Schedule's RecurType changed (this is only triggered when window scheduler is changed because of web scheduler bug, should not happen in the future)
			if (torriraSchedule.recurTypeId != windowsSchedule.recurTypeId)
				return false;

			// Details are compared only when the database side has the sub-record. By this point
			// both recurrence types are equal, so the Windows side was built with the same kind of
			// sub-record.
			if (torriraSchedule.RecurTypeDay != null && torriraSchedule.recurTypeId == 2 &&
			(torriraSchedule.RecurTypeDay.daysInterval != windowsSchedule.RecurTypeDay.daysInterval))
				return false;

			if (torriraSchedule.RecurTypeWeek != null && torriraSchedule.recurTypeId == 3 &&
				(torriraSchedule.RecurTypeWeek.weeksInterval != windowsSchedule.RecurTypeWeek.weeksInterval ||
				 torriraSchedule.RecurTypeWeek.onMonday != windowsSchedule.RecurTypeWeek.onMonday ||
				 torriraSchedule.RecurTypeWeek.onTuesday != windowsSchedule.RecurTypeWeek.onTuesday ||
				 torriraSchedule.RecurTypeWeek.onWednesday != windowsSchedule.RecurTypeWeek.onWednesday ||
				 torriraSchedule.RecurTypeWeek.onThursday != windowsSchedule.RecurTypeWeek.onThursday ||
				 torriraSchedule.RecurTypeWeek.onFriday != windowsSchedule.RecurTypeWeek.onFriday ||
				 torriraSchedule.RecurTypeWeek.onSaturday != windowsSchedule.RecurTypeWeek.onSaturday ||
				 torriraSchedule.RecurTypeWeek.onSunday != windowsSchedule.RecurTypeWeek.onSunday))
				return false;

			// && binds tighter than ||, so runOnLastDay is compared only under TsIsNewVersion,
			// while the twelve month flags are always compared.
			if (torriraSchedule.RecurTypeMonth != null && torriraSchedule.recurTypeId == 4 &&
				(Vtws.TsIsNewVersion && torriraSchedule.RecurTypeMonth.runOnLastDay != windowsSchedule.RecurTypeMonth.runOnLastDay ||
				 torriraSchedule.RecurTypeMonth.onJanuary != windowsSchedule.RecurTypeMonth.onJanuary ||
				 torriraSchedule.RecurTypeMonth.onFebruary != windowsSchedule.RecurTypeMonth.onFebruary ||
				 torriraSchedule.RecurTypeMonth.onMarch != windowsSchedule.RecurTypeMonth.onMarch ||
				 torriraSchedule.RecurTypeMonth.onApril != windowsSchedule.RecurTypeMonth.onApril ||
				 torriraSchedule.RecurTypeMonth.onMay != windowsSchedule.RecurTypeMonth.onMay ||
				 torriraSchedule.RecurTypeMonth.onJune != windowsSchedule.RecurTypeMonth.onJune ||
				 torriraSchedule.RecurTypeMonth.onJuly != windowsSchedule.RecurTypeMonth.onJuly ||
				 torriraSchedule.RecurTypeMonth.onAugust != windowsSchedule.RecurTypeMonth.onAugust ||
				 torriraSchedule.RecurTypeMonth.onSeptember != windowsSchedule.RecurTypeMonth.onSeptember ||
				 torriraSchedule.RecurTypeMonth.onOctober != windowsSchedule.RecurTypeMonth.onOctober ||
				 torriraSchedule.RecurTypeMonth.onNovember != windowsSchedule.RecurTypeMonth.onNovember ||
				 torriraSchedule.RecurTypeMonth.onDecember != windowsSchedule.RecurTypeMonth.onDecember))
				return false;

			if (torriraSchedule.RecurTypeMonth != null && torriraSchedule.recurTypeId == 4)
			{
				// Days are compared by position, so both lists are expected in the same order. The
				// Windows list is indexed as far as the Torrira list goes.
				if (torriraSchedule.RecurTypeMonthDays.Where((_t, _i) => torriraSchedule.RecurTypeMonthDays.ElementAt(_i).day != windowsSchedule.RecurTypeMonthDays.ElementAt(_i).day).Any())
				{
					return false;
				}
			}

			// Every check passed, so the two schedules are treated as the same.
			return true;
		}

		/// <summary>
		/// Returns true when the first trigger uses something a Schedule cannot hold. That covers a
		/// non-UTC start, a bounded non-UTC end, another trigger type, a random delay or execution
		/// time limit on the newer version, any repetition, or a disabled trigger. The collection
		/// must hold at least one trigger.
		/// </summary>
		private static bool TsTriggerHasUnsupportedFields(TriggerCollection _tc)
		{
			// Should be always true
			var firstTrigger = _tc.FirstOrDefault();
			// An end on MaxValue's date counts as no end, so its Kind is not checked. Example:
			// start 09:00 UTC with no end passes, but a start of 09:00 with unspecified Kind fails
			// at once.
			if (firstTrigger.StartBoundary.Kind == DateTimeKind.Utc)
			{
				if (firstTrigger.EndBoundary.Date != DateTime.MaxValue.Date && firstTrigger.EndBoundary.Kind != DateTimeKind.Utc)
					return true;
			}
			else
			{
				return true;
			}

			//Allow "recurType" to be 'once', 'day', 'week' or 'month'
			if (firstTrigger.TriggerType != TaskTriggerType.Time &&
				firstTrigger.TriggerType != TaskTriggerType.Daily &&
				firstTrigger.TriggerType != TaskTriggerType.Weekly &&
				firstTrigger.TriggerType != TaskTriggerType.Monthly)
			{
				return true;
			}

			//Non-enabled random-delay (sleep before the task is actually executed)
			if (Vtws.TsIsNewVersion)
			{
				// RandomDelay is read by casting to the concrete trigger type named by
				// TriggerType.
				if (firstTrigger.TriggerType == TaskTriggerType.Time && ((TimeTrigger)firstTrigger).RandomDelay != TimeSpan.Zero ||
				firstTrigger.TriggerType == TaskTriggerType.Daily && ((DailyTrigger)firstTrigger).RandomDelay != TimeSpan.Zero ||
				firstTrigger.TriggerType == TaskTriggerType.Weekly && ((WeeklyTrigger)firstTrigger).RandomDelay != TimeSpan.Zero ||
				firstTrigger.TriggerType == TaskTriggerType.Monthly && ((MonthlyTrigger)firstTrigger).RandomDelay != TimeSpan.Zero)
				{
					return true;
				}
			}

			//Repetition parameters are netired at windows triggers level, should all be at their default values
			if (firstTrigger.Repetition.Duration != TimeSpan.Zero || firstTrigger.Repetition.Interval != TimeSpan.Zero || firstTrigger.Repetition.StopAtDurationEnd != false)
			{
				return true;
			}

			//Do not allow timeout after which the task gets executed, if this is greater than 0
			if (Vtws.TsIsNewVersion && firstTrigger.ExecutionTimeLimit != TimeSpan.Zero)
			{
				return true;
			}

			//Each trigger must be enabled
			if (!firstTrigger.Enabled)
			{
				return true;
			}

			// The older monthly layout spreads days over several triggers, so each of them must be
			// enabled, not only the first.
			if (!Vtws.TsIsNewVersion && firstTrigger.TriggerType == TaskTriggerType.Monthly)
			{
				foreach (Trigger t in _tc)
				{
					if (!t.Enabled)
					{
						return true;
					}
				}
			}

			// Nothing in the first trigger falls outside what a Schedule can hold.
			return false;
		}

		/// <summary>
		/// Fills _incompleteDestination in place from _templateSource. Task and the recurrence
		/// sub-record for the destination's type are filled only when null, as are name,
		/// description and modifiedBy. Ids, last run, time zone and modified are always taken from
		/// the template. _incompleteDestination must not be null.
		/// </summary>
		private static void FixIncompleteScheduleFieldsFromTemplate(Schedule _incompleteDestination, Schedule _templateSource)
		{
			//Fix for when something goes wrong in reading/writing. Use template as fallback data
			_incompleteDestination.Task = _incompleteDestination.Task ?? _templateSource.Task;

			// Sub-records are filled before the type check below, so a destination with an
			// out-of-range type gets none, even after it takes the template's type.
			if (_incompleteDestination.recurTypeId == 2)
			{
				_incompleteDestination.RecurTypeDay = _incompleteDestination.RecurTypeDay ?? _templateSource.RecurTypeDay;
			}
			else if (_incompleteDestination.recurTypeId == 3)
			{
				_incompleteDestination.RecurTypeWeek = _incompleteDestination.RecurTypeWeek ?? _templateSource.RecurTypeWeek;
			}
			else if (_incompleteDestination.recurTypeId == 4)
			{
				_incompleteDestination.RecurTypeMonth = _incompleteDestination.RecurTypeMonth ?? _templateSource.RecurTypeMonth;
				_incompleteDestination.RecurTypeMonthDays = _incompleteDestination.RecurTypeMonthDays ?? _templateSource.RecurTypeMonthDays;
			}

			// A type outside 1 to 4, such as 0 on a new Schedule, takes the template's type.
			if (_incompleteDestination.recurTypeId < 1 || _incompleteDestination.recurTypeId > 4)
			{
				_incompleteDestination.recurTypeId = _templateSource.recurTypeId;
			}

			//Overwrite info that might be overwritten partially
			_incompleteDestination.taskId = _templateSource.taskId;
			_incompleteDestination.scheduleId = _templateSource.scheduleId;
			_incompleteDestination.name = _incompleteDestination.name ?? _templateSource.name;
			_incompleteDestination.description = _incompleteDestination.description ?? _templateSource.description;

			//Avoid de-synchronization between web/desktop while running/not running
			if (_templateSource.nextRunAtUTC != null &&
				DateTimesAreEqualIgnoreMilliseconds(_templateSource.nextRunAtUTC.Value, _incompleteDestination.startDateTimeUTC))
			{
				// When the template's next run equals the Windows start to the second, the job is
				// treated as having advanced. The template's original start and next run are kept
				// so the two sides stay consistent.
				_incompleteDestination.startDateTimeUTC = _templateSource.startDateTimeUTC;
				_incompleteDestination.nextRunAtUTC = _templateSource.nextRunAtUTC;
			}
			else
			{
				// Otherwise the Windows start stands, and no next run is shown.
				_incompleteDestination.nextRunAtUTC = null;
			}

			// Triggers carry no last run time or schedule time zone, so these always come from the
			// template.
			_incompleteDestination.lastRunAtUTC = _templateSource.lastRunAtUTC;
			_incompleteDestination.modifiedBy = _incompleteDestination.modifiedBy ?? _templateSource.modifiedBy;
			_incompleteDestination.modifiedBy = _incompleteDestination.modifiedBy ?? _templateSource.modifiedBy;
			_incompleteDestination.scheduleTimeZoneId = _templateSource.scheduleTimeZoneId;

			if (_templateSource.modified != null)
			{
				// The stored modified time is labelled UTC so later conversions treat it as UTC.
				_incompleteDestination.modified = DateTime.SpecifyKind(_templateSource.modified.Value, DateTimeKind.Utc);
			}

			if (_templateSource.modified != null)
			{
				_incompleteDestination.modified = DateTime.SpecifyKind(_templateSource.modified.Value, DateTimeKind.Utc);
			}
		}

		/// <summary>
		/// Adds MultipleActiveResultSets and the ScheduleWorker application name to a plain SQL
		/// connection string. It then wraps the result in an Entity Framework connection string
		/// with the model's csdl, ssdl and msl resources and the SqlClient provider. A malformed
		/// input string makes SqlConnectionStringBuilder throw ArgumentException.
		/// </summary>
		private static string GetConnectionString(string _connectionString)
		{
			var sqlBuilder = new SqlConnectionStringBuilder(_connectionString)
			{
				MultipleActiveResultSets = true,
				ApplicationName = "ScheduleWorker"
			};

			var entityBuilder = new EntityConnectionStringBuilder
			{
				Metadata = "res://*/Models.Model.csdl" +
							"|res://*/Models.Model.ssdl" +
							"|res://*/Models.Model.msl",
				Provider = "System.Data.SqlClient",
				ProviderConnectionString = sqlBuilder.ConnectionString
			};

			var context = new TorriraSystemEntities(entityBuilder.ToString());

			return entityBuilder.ToString();
		}

		/// <summary>
		/// Returns the system connection as a plain ADO.NET string, with the same
		/// MultipleActiveResultSets and application name settings but no Entity Framework metadata.
		/// </summary>
		public static string GetSystemConnectionString()
		{
			var dbClient = Torrira.Service.DirectoryServerService.Instance.GetSystemDirectoryServer().CreateSystemDbClient();
			return new SqlConnectionStringBuilder(dbClient.ConnectionString) { MultipleActiveResultSets = true, ApplicationName = "ScheduleWorker" }.ConnectionString;
		}

		/// <summary>
		/// Returns the system connection in Entity Framework form, as used by
		/// GetFilteredScheduleBundlesFromDb to build its context.
		/// </summary>
		public static string GetSystemEntityConnectionString()
		{
			var dbClient = Torrira.Service.DirectoryServerService.Instance.GetSystemDirectoryServer().CreateSystemDbClient();
			return GetConnectionString(dbClient.ConnectionString);
		}

		/// <summary>
		/// FirstOrDefault on an int projection returns 0 when no row matches. A missing id, or any
		/// id of 0 or less, therefore gives false.
		/// </summary>
		public static bool ProjectExists(int _id, string _connectionString)
		{
			var torriraContext = new TorriraSystemEntities(GetConnectionString(_connectionString));
			return torriraContext.tblObjects.Where(_s => _s.k_Id == _id).Select(_s => _s.k_Id).FirstOrDefault() > 0;
		}

		/// <summary>
		/// DefaultIfEmpty turns a missing row into an empty string. A found row returns its Name as
		/// stored.
		/// </summary>
		public static string GetProjectName(int _id, string _connectionString)
		{
			var torriraContext = new TorriraSystemEntities(GetConnectionString(_connectionString));
			return torriraContext.tblObjects.Where(_s => _s.k_Id == _id).Select(_s => _s.Name).DefaultIfEmpty(string.Empty).FirstOrDefault();
		}

		/// <summary>
		/// Deletes each schedule of each task in the project along with its logs, unregisters the
		/// matching Windows job, then deletes the task. The Windows jobs are removed as the loop
		/// goes, while the database deletions are saved once at the end.
		/// </summary>
		public static void DeleteProjectTasks(string _projectId, string _connectionString)
		{
			try
			{
				var repository = new ScheduleRepository(_connectionString);
				var tasks = repository.GetTasks(_projectId);

				// A project with no tasks returns before SaveChanges.
				if (tasks.Count <= 0) return;

				foreach (var task in tasks)
				{
					var schedules = repository.GetSchedules(task.taskId);
					foreach (var schedule in schedules)
					{
						repository.Delete(schedule.scheduleId);
						repository.DeleteLogs(schedule.scheduleId);

						Vtws.UnregisterTsTask(schedule.taskId, schedule.scheduleId);
					}

					repository.DeleteTask(task.taskId);
				}

				repository.SaveChanges();
			}
			catch (ReflectionTypeLoadException exc)
			{
				// Only ReflectionTypeLoadException is handled. Its loader messages and any fusion
				// logs are logged, and the method returns normally. Other exceptions reach the
				// caller.
				var sb = new StringBuilder();
				foreach (var ex in exc.LoaderExceptions)
				{
					sb.AppendLine(ex.Message);
					// FusionLog stays empty unless assembly binding logging is turned on, so it is
					// added only when present.
					if (ex is FileNotFoundException)
					{
						var exFileNotFound = ex as FileNotFoundException;
						if (!string.IsNullOrEmpty(exFileNotFound.FusionLog))
						{
							sb.AppendLine("Fusion Log:");
							sb.AppendLine(exFileNotFound.FusionLog);
						}
					}

					sb.AppendLine();
				}

				VxLogger.Instance.LogMessage(sb.ToString());
			}
		}
	}
}
