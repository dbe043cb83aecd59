/*
 * Loads every stored schedule and hands each one to TorriraToWindowsScheduler to register as a
 * Windows Task Scheduler task. It queues a ScheduleLog row for each schedule whose registration
 * returned a task, and the one SaveChanges call after the loop writes those rows together.
 */
using System;
using System.Collections.Generic;
using System.Security.Principal;

using Torrira.WebScheduler.Library.Models;

namespace Torrira.WebScheduler.Helpers
{
    public class ElleNixScheduleRegisterer
    {
        public void RegisterAllDbSchedules(string _sender, string _logMessage, string _taskRunnerPhysicalPath = "")
        {

            ScheduleRepository _sr = new ScheduleRepository();
            IEnumerable<Schedule> _schedules = _sr.GetAll();

            Library.Helpers.TorriraToWindowsScheduler _vttScheduler = new Library.Helpers.TorriraToWindowsScheduler(false);

            foreach (var _schedule in _schedules)
            {
                Microsoft.Win32.TaskScheduler.Task _tsTask = null;
                // A null result means nothing was registered for this schedule, so no log row is
                // added for it.
                _tsTask = _vttScheduler.RegisterTsTaskDefinition(_schedule, false, _taskRunnerPhysicalPath);

                //LOG OPERATION
                if (_tsTask != null)
                {
                    _sr.AddLog(new ScheduleLog
                    {
                        scheduleId = _schedule.scheduleId,
                        message = _logMessage,
                        sender = _sender,
                        writtenOnUTC = DateTime.UtcNow,
                        userName = null
                    });
                }
            }

            _sr.SaveChanges();
        }
    }
}
