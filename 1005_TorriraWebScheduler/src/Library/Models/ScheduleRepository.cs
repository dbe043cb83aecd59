using System;
using System.Collections.Generic;
using System.Linq;
using System.Data.Entity.Core.EntityClient;
using System.Data.Entity.SqlServer;
using System.Data.SqlClient;
using Torrira.WebScheduler.Library.HtmlHelpers;
using Torrira.WebScheduler.Library.Helpers;

namespace Torrira.WebScheduler.Library.Models
{
    /// <summary>
    /// Data access for schedules, their recurrence rows, logs and tasks over one Entity Framework
    /// context; Add and Delete methods only stage changes, and nothing reaches the database until
    /// SaveChanges is called.
    /// </summary>
    public class ScheduleRepository
    {

        /// <summary>
        /// Numeric values match the recurTypeId keys passed to DeleteOldRecurType, so renumbering
        /// breaks that mapping.
        /// </summary>
        public enum RecursionType
        {
            OneTime = 1,
            RecurByDay = 2,
            RecurByWeek = 3,
            RecurByMonth = 4
        };


        private readonly TorriraSystemEntities _context;

        /// <summary>
        /// Static, so every instance built with a connection string overwrites the value seen by
        /// all others.
        /// </summary>
        private static string ConnectionString { get; set; }
        public ScheduleRepository(string _connectionString)
        {
            // Parsing through the builder rejects a malformed SQL connection string here, before
            // the entity connection is built.
            var sb2 = new SqlConnectionStringBuilder(_connectionString);
            // Entity Framework needs the model metadata and provider wrapped around the plain SQL
            // string; the resource names must match the embedded model.
            var entityBuilder = new EntityConnectionStringBuilder
            {
                Metadata = @"res://*/Models.Model.csdl|res://*/Models.Model.ssdl|res://*/Models.Model.msl",
                Provider = "System.Data.SqlClient",
                ProviderConnectionString = sb2.ConnectionString
            };
            ConnectionString = entityBuilder.ToString();
            _context = new TorriraSystemEntities(ConnectionString);
        }

        /// <summary>
        /// create a new repository instance
        /// </summary>
        public ScheduleRepository()
        {
            // Uses the connection string configured for the context by name rather than one
            // supplied by the caller.
            _context = new TorriraSystemEntities();
        }

        #region CRUD ops

        /// <summary>
        /// adding a new schedule
        /// it will be accessable only after calling SaveChange()
        /// </summary>
        /// <param name="_sc"></param>
        public void Add(Schedule _sc)
        {
            _context.Schedules.Add(_sc);
        }

        ///// <summary>
        ///// adding a schedule's log
        ///// it will be accessable only after calling SaveChange()
        ///// </summary>
        ///// <param name="_log"></param>
        public void AddLog(ScheduleLog _log)
        {
            _context.ScheduleLogs.Add(_log);
        }

        /// <summary>
        /// Addlog
        /// </summary>
        /// <param name="_scheduleId"></param>
        /// <param name="_writtenOnUtc"></param>
        /// <param name="_userName"></param>
        /// <param name="_sender"></param>
        /// <param name="_message"></param>
        public void AddLog(Guid _scheduleId, DateTime _writtenOnUtc, string _userName, string _sender, string _message)
        {
            // The written time is always the current UTC time; the _writtenOnUtc argument is not
            // used.
            AddLog(new ScheduleLog
            {
                scheduleId = _scheduleId,
                message = _message,
                sender = _sender,
                writtenOnUTC = DateTime.UtcNow,
                userName = _userName
            });
        }

        /// <summary>
        /// delete the old shcedule recursion type data from the sheculde recur type.
        /// </summary>
        /// <param name="_scheduleId"></param>
        /// <param name="_oldRecurTypeId"></param>
        public void DeleteOldRecurType(Guid _scheduleId, int _oldRecurTypeId)
        {
            // OneTime and unknown values fall through with nothing removed, since only the
            // recurring types have detail rows.
            switch (_oldRecurTypeId)
            {
                case (int)RecursionType.RecurByDay:
                    DeleteRecurTypeDay(_scheduleId);
                    break;
                case (int)RecursionType.RecurByWeek:
                    DeleteRecurTypeWeek(_scheduleId);
                    break;
                case (int)RecursionType.RecurByMonth:
                    DeleteRecurTypeMonth(_scheduleId);
                    break;
            }
        }

        /// <summary>
        /// Delete RecurTypeDay
        /// </summary>
        /// <param name="_scheduleId"></param>
        private void DeleteRecurTypeDay(Guid _scheduleId)
        {
            // Removes at most one day row per schedule; with none, nothing happens.
            if (_context.RecurTypeDays.FirstOrDefault(_o => _o.scheduleId == _scheduleId) != null)
            {
                _context.RecurTypeDays.Remove(_context.RecurTypeDays.First(_o => _o.scheduleId == _scheduleId));

            }
        }

        /// <summary>
        /// Delete RecurTypeWeek
        /// </summary>
        /// <param name="_scheduleId"></param>
        private void DeleteRecurTypeWeek(Guid _scheduleId)
        {
            if (_context.RecurTypeWeeks.FirstOrDefault(_o => _o.scheduleId == _scheduleId) != null)
            {
                _context.RecurTypeWeeks.Remove(_context.RecurTypeWeeks.First(_o => _o.scheduleId == _scheduleId));

            }
        }
        /// <summary>
        /// Delete RecurTypeMonth
        /// </summary>
        /// <param name="_scheduleId"></param>
        private void DeleteRecurTypeMonth(Guid _scheduleId)
        {
            if (_context.RecurTypeMonths.FirstOrDefault(_o => _o.scheduleId == _scheduleId) != null)
            {
                _context.RecurTypeMonths.Remove(_context.RecurTypeMonths.First(_o => _o.scheduleId == _scheduleId));

            }

            // This second check repeats the one above; within one context the removed row is still
            // found by the query, so it makes no further change.
            if (_context.RecurTypeMonths.FirstOrDefault(_o => _o.scheduleId == _scheduleId) != null)
            {
                _context.RecurTypeMonths.Remove(_context.RecurTypeMonths.First(_o => _o.scheduleId == _scheduleId));

            }

            // Monthly recurrence also keeps per-day rows, which must go with the month row.
            foreach (var day in _context.RecurTypeMonthDays.Where(_o => _o.scheduleId == _scheduleId))
            {
                _context.RecurTypeMonthDays.Remove(day);
            }
        }

        /// <summary>
        /// deletes a schdule.
        /// it will be actually deleted only after calling SaveChange()
        /// </summary>
        /// <param name="_scheduleId">the id of the schedule to delete</param>
        public void Delete(Guid _scheduleId)
        {
            // Recurrence rows of every type are removed, whatever the schedule's current type,
            // before the schedule itself.
            if (_context.RecurTypeDays.FirstOrDefault(_o => _o.scheduleId == _scheduleId) != null)
            {
                _context.RecurTypeDays.Remove(_context.RecurTypeDays.First(_o => _o.scheduleId == _scheduleId));

            }

            if (_context.RecurTypeWeeks.FirstOrDefault(_o => _o.scheduleId == _scheduleId) != null)
            {
                _context.RecurTypeWeeks.Remove(_context.RecurTypeWeeks.First(_o => _o.scheduleId == _scheduleId));

            }

            if (_context.RecurTypeMonths.FirstOrDefault(o => o.scheduleId == _scheduleId) != null)
            {
                _context.RecurTypeMonths.Remove(_context.RecurTypeMonths.First(_o => _o.scheduleId == _scheduleId));

            }

            foreach (var day in _context.RecurTypeMonthDays.Where(_o => _o.scheduleId == _scheduleId))
            {
                _context.RecurTypeMonthDays.Remove(day);
            }

            // First throws if no schedule has this id, so callers must pass an existing id.
            _context.Schedules.Remove(_context.Schedules.First(_o => _o.scheduleId == _scheduleId));
        }

        /// <summary>
        /// deletes the tasks of the project and commits the changes
        /// </summary>
        /// <param name="_projectId">the id of the project</param>
        public void DeleteProjectTasks(string _projectId)
        {
            // Materialised up front so the loop below can remove tasks from the same set it walks.
            var tasks = _context.Tasks.Where(_s => _s.projectId == _projectId).ToList();
            // A project with no tasks returns without saving or touching the scheduler.
            if (tasks.Count <= 0)
                return;

            foreach (var _task in tasks)
            {
                // remove all scheduling for this task
                var scheds = _context.Schedules.Where(_s => _s.taskId == _task.taskId).ToList();
                foreach (var _sched in scheds)
                {
                    Delete(_sched.scheduleId);
                    DeleteLogs(_sched.scheduleId);
                    // Removes the matching system scheduler job right away, even though the
                    // database deletions are only saved after the loop; if SaveChanges then fails,
                    // the rows stay but the scheduler job is already gone.
                    ScheduleWorker.Vtws.UnregisterTsTask(_sched.taskId, _sched.scheduleId);
                }

                _context.Tasks.Remove(_task);
            }
            // Commits every staged deletion for all tasks in one call.
            SaveChanges();
        }

        /// <summary>
        /// deletes the logs of the schedule
        /// it will be actually deleted only after calling SaveChange()
        /// </summary>
        /// <param name="_id">the id of the schedule</param>
        public void DeleteLogs(Guid _id)
        {
            // Removal while enumerating the query is staged in the context and only applied at
            // SaveChanges.
            foreach (var _sched in _context.ScheduleLogs.Where(_o => _o.scheduleId == _id))
                _context.ScheduleLogs.Remove(_sched);
        }

        /// <summary>
        /// commits all pending inserts/update/delete operations
        /// </summary>
        public void SaveChanges()
        {
            _context.SaveChanges();
        }
        #endregion

        #region getter ops

        /// <summary>
        /// gets a schedule based on its id
        /// </summary>
        /// <param name="_id">the id of the schedule</param>
        /// <returns>the schedule if found, null otherwise</returns>
        public Schedule GetById(Guid _id)
        {
            // Loads the task and all recurrence details in one query so callers can read them
            // without lazy loads.
            var results = _context.Schedules.Include("Task").Include("RecurType").Include("RecurTypeDay").Include("RecurTypeWeek").Include("RecurTypeMonth").Include("RecurTypeMonthDays").FirstOrDefault(_o => _o.scheduleId == _id);
            return results;
        }

        /// <summary>
        /// gets the logs of a schedule
        /// </summary>
        /// <param name="_scheduleId">the id of the schedule</param>
        /// <param name="_maxLogsNb">the number of logs to get</param>
        /// <returns>an enumeration of ScheduleLog</returns>
        public IEnumerable<ScheduleLog> GetScheduleLogs(Guid _scheduleId, int _maxLogsNb)
        {
            // Newest first; with _maxLogsNb 5, the five latest entries are returned. The query
            // runs only when enumerated.
            var result = _context.ScheduleLogs.Where(_o => _o.scheduleId == _scheduleId).OrderByDescending(_o => _o.writtenOnUTC).Take(_maxLogsNb);
            return result;
        }

        /// <summary>
        /// gets all the schedules in the database
        /// </summary>
        /// <returns>an enumeration of Schdule</returns>
        public IEnumerable<Schedule> GetAll()
        {
            // Returns an unexecuted query; each enumeration hits the database again.
            var results = _context.Schedules.Include("Task").Include("RecurType").Include("RecurTypeDay").Include("RecurTypeWeek").Include("RecurTypeMonth").Include("RecurTypeMonthDays");
            return results;
        }

        /// <summary>
        /// get the project name of a schedule
        /// </summary>
        /// <param name="_scheduleId">the id of the schedule</param>
        /// <returns>the name</returns>
        public string GetScheduleProjectName(Guid _scheduleId)
        {
            // Project ids are stored as strings on tasks, so the numeric object id is converted to
            // text in SQL to join them; StringConvert pads with spaces, hence Trim. Returns an
            // empty string when nothing matches.
            var projName = (string)_context.tblObjects
                .Join(_context.Schedules,
            _o => SqlFunctions.StringConvert((double)(_o.k_Id)).Trim(),
            _s => _s.Task.projectId,
            (_o, _s) => new { _o, _s })
                .Where(h => h._s.scheduleId == _scheduleId).Select(h => h._o.Name).FirstOrDefault() ?? "";

            return projName;
        }

        /// <summary>
        /// get all the projetc names
        /// </summary>
        /// <param name="_userProjectIdsAccess"></param>
        /// <returns>a dictionary of project id and project name</returns>
        public IDictionary<int, string> GetProjectNames(Dictionary<int, string> _userProjectIdsAccess)
        {
            // Keeps only projects whose parent id is a key of the access dictionary; a null parent
            // counts as 0.
            var obj = _context.tblObjects.Where(_o => _o.Type == (int)Torrira.CrossPlatformObjects.ObjectTypes.Project && _userProjectIdsAccess.Keys.Contains(_o.ParentId ?? 0));
            // ToDictionary throws if one id appears with two different names, since Distinct is
            // over name and id together.
            var project = obj.Select(_o => new { _o.Name, k_Id = _o.k_Id }).Distinct().OrderBy(_o => _o.Name)
                .ToDictionary(_o => _o.k_Id, _o => _o.Name);
            return project;
        }

        /// <summary>
        /// gets all the tasks of a project
        /// </summary>
        /// <param name="_projectId">the id of the project</param>
        /// <returns>a list of Task</returns>
        public List<Task> GetTasks(string _projectId)
        {
            var scheds = _context.Tasks.Where(_s => _s.projectId == _projectId).ToList();
            return scheds.ToList();
        }

        /// <summary>
        /// Gets the Task
        /// </summary>
        /// <param name="taskId"></param>
        /// <returns></returns>
        public Task GetTask(Guid taskId)
        {
            // Returns null when no task has this id.
            var scheds = _context.Tasks.Where(_s => _s.taskId == taskId).DefaultIfEmpty(null).FirstOrDefault();
            return scheds;
        }

        /// <summary>
        /// deletes a task based on its id.
        /// it will be actually deleted only after calling SaveChange()
        /// </summary>
        /// <param name="_id"></param>
        public void DeleteTask(Guid _id)
        {
            var task = _context.Tasks.Where(_s => _s.taskId == _id).FirstOrDefault();
            // When the id is unknown, task is null and Remove is given null.
            _context.Tasks.Remove(task);
        }
        /// <summary>
        /// Gets a list of schedules based on a task's id
        /// </summary>
        /// <param name="_taskId">the task's id</param>
        /// <returns></returns>
        public List<Schedule> GetSchedules(Guid _taskId)
        {
            var scheds = _context.Schedules.Where(_s => _s.taskId == _taskId).ToList();
            return scheds.ToList();
        }
        /// <summary>
        /// Gets a user name their id
        /// </summary>
        /// <param name="_id"></param>
        /// <returns></returns>
        public string GetUserName(int _id)
        {
            var name = _context.tblObjects.Where(_o =>
                                                    _o.Type == (int)Torrira.CrossPlatformObjects.ObjectTypes.User &&
                                                    _o.k_Id == _id)
                                                .Select(_o => _o.Name).FirstOrDefault();
            return name;
        }
        /// <summary>
        /// Gets a dictionary of tasks and their names in a project in a specific language
        /// </summary>
        /// <param name="_projectId"></param>
        /// <param name="_language"></param>
        /// <returns></returns>
        public IDictionary<Guid, string> GetProjectTasksNames(string _projectId, string _language)
        {
            // Tasks whose class name is DTSREMOTEEXPORTTASK, in any case, get the extract label;
            // every other class gets the import label. A null class name throws.
            return _context.Tasks.Where(_o => _o.projectId == _projectId).OrderBy(_o => _o.taskTitle).ToDictionary(_o => _o.taskId,
                 _o => $"{_o.taskTitle} ({((_o.taskClassName.ToUpper() == "DTSREMOTEEXPORTTASK") ? LocalizationHelpers.GetStringTranslated("WS_ExtractTask", _language) : LocalizationHelpers.GetStringTranslated("WS_ImportTask", _language))})");
        }

        /// <summary>
        /// Returns recurrence type descriptions keyed by type id; the language argument is not
        /// applied.
        /// </summary>
        public IDictionary<int, string> GetAllRecurTypeDescriptions(string _languageId)
        {
            var alldescriptions =
                _context.RecurTypes.ToDictionary(_o => _o.recurTypeId,
                    _o => _o.description);
            return alldescriptions;
        }

        /// <summary>
        /// Method that gets the user name without the number
        /// </summary>
        /// <param name="user">The user with the number or regular username</param>
        /// <returns>Regular username</returns>
        public string GetUserName(string user)
        {
            var _userName = user;
            var _value = 0;
            // A numeric string other than 0 is treated as a user id and swapped for that user's
            // name, which is null if no user has it; any other text is returned unchanged.
            if (int.TryParse(user, out _value) && _value != 0)
            {
                _userName = GetUserName(_value);
            }
            return _userName;
        }
        #endregion
    }
}
