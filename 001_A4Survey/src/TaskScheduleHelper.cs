using A4Survey.Areas.TaskSchedule.Models;
using Evsano.API.TaskSchedule.DTO;

namespace A4Survey
{
    /// <summary>
    /// Task schedule helpers of the portal's task schedule pages (written from their caller, the
    /// task schedule model).
    /// </summary>
    public static class TaskScheduleHelper
    {
        /// <summary>
        /// The recurrence summary of a schedule as edited on the page ("-" for one time, the day
        /// interval, the weekdays, or the month days and months), worked out by the task schedule
        /// DTO from the same recurrence fields.
        /// </summary>
        public static string GetRecurrenceFormat(TaskScheduleModel model)
        {
            return new TaskScheduleDTO
            {
                RecurrenceType = model.RecurrenceType,
                RecurDaysInterval = model.RecurDaysInterval,
                SelectedRecurDays = model.SelectedRecurDays,
                SelectedRecurMonths = model.SelectedRecurMonths,
                SelectedRecurMonthDays = model.SelectedRecurMonthDays
            }.Recurrence;
        }
    }
}
