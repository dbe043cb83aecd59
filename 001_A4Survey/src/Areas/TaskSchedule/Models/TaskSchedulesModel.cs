/*
 * Three plain selectable-option classes for week days, months and month days, each an Id and Name
 * pair with a Selected flag, plus a model carrying only a project-viewing flag.
 */
namespace A4Survey.Areas.TaskSchedule.Models
{
    public class WeekDays
    {
        public string Id { get; set; }
        public string Name { get; set; }
        public bool Selected { get; set; }
    }

    public class Months
    {
        public string Id { get; set; }
        public string Name { get; set; }
        public bool Selected { get; set; }
    }

    public class MonthDays
    {
        public string Id { get; set; }
        public string Name { get; set; }
        public bool Selected { get; set; }
    }
    public class TaskSchedulesModel
    {
        public bool CanViewProjects { get; set; }
    }
}
