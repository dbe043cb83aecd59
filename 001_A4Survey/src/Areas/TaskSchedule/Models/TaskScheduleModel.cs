/*
 * Edits a scheduled run of a project task and maps it to and from TaskScheduleDTO. The
 * parameterless constructor builds fixed option lists of week days, months and month days, all
 * unselected. The DTO constructor runs it first, converts the UTC times to the user's zone, marks
 * the options named in the DTO's comma-separated selections and then builds the Recurrence text
 * from the filled model. Convert reverses this, turning selected options back into comma-separated
 * ids and local times back into UTC. Validate requires the selections that each recurrence type
 * needs.
 */
using Evsano.API.TaskSchedule.DTO;
using Evsano.API.Enums;
using A4Survey.Helpers;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Globalization;
using System.Linq;

namespace A4Survey.Areas.TaskSchedule.Models
{
  public class TaskScheduleModel : IValidatableObject
  {
    #region Properties

    [Required]
    public string ProjectName { get; set; }

    [Required]
    public int ProjectId { get; set; }

    [Required]
    public Guid TaskId { get; set; }

    [Required]
    public string TaskName { get; set; }

    public Guid ScheduleId { get; set; }

    [Required]
    public string ScheduleName { get; set; }

    public string Description { get; set; }

    public bool Enabled { get; set; }

    [Required]
    public DateTime? StartDateTime { get; set; }

    public bool DisableEndDateTime { get; set; }

    public DateTime? EndDateTime { get; set; }

    public DateTime? Modified { get; set; }

    public string ModifiedBy { get; set; }

    public RecurrenceTypeEnum RecurrenceType { get; set; }

    public string Recurrence { get; set; }

    /// <summary>
    /// Shortens Recurrence for display: a 25-character text becomes its first 20 characters plus
    /// "...", while text of 20 characters or fewer is returned as it is.
    /// </summary>
    public string RecurrenceLabel
    {
      get
      {
        if (Recurrence.Length > 20)
        {
          return Recurrence.Substring(0, 20) + "...";
        }
        return Recurrence;
      }
    }

    /// <summary>
    /// Limits the day interval to 1 through 365 when the model is validated.
    /// </summary>
    [Range(1, 365, ErrorMessageResourceType = typeof(Resources.ErrorMessages), ErrorMessageResourceName = "RangeValidation")]
    public int RecurDaysInterval { get; set; }

    public List<WeekDays> RecurDays { get; set; }

    public List<Months> RecurMonths { get; set; }

    public List<MonthDays> RecurMonthDays { get; set; }

    /// <summary>
    /// Comma-separated ids as stored in the DTO, for example "Monday,Friday". The DTO constructor
    /// copies them, but Convert rebuilds the DTO strings from the option lists instead of from
    /// these.
    /// </summary>
    public string SelectedRecurDays { get; set; }

    public string SelectedRecurMonths { get; set; }

    public string SelectedRecurMonthDays { get; set; }

    #endregion Properties

    #region Constructor

    public TaskScheduleModel()
    {
      // A new schedule starts with no end date and a one-day interval.
      DisableEndDateTime = true;
      RecurDaysInterval = 1;

      // Ids are the invariant English names held in the DTO strings, while Name is the localized
      // label; matching and saving use only Id.
      RecurDays = new List<WeekDays>
      {
        new WeekDays {Id = "Monday", Name = Resources.Types.Monday, Selected = false},
        new WeekDays {Id = "Tuesday", Name = Resources.Types.Tuesday, Selected = false},
        new WeekDays {Id = "Wednesday", Name = Resources.Types.Wednesday, Selected = false},
        new WeekDays {Id = "Thursday", Name = Resources.Types.Thursday, Selected = false},
        new WeekDays {Id = "Friday", Name = Resources.Types.Friday, Selected = false},
        new WeekDays {Id = "Saturday", Name = Resources.Types.Saturday, Selected = false},
        new WeekDays {Id = "Sunday", Name = Resources.Types.Sunday, Selected = false}
      };

      RecurMonths = new List<Months>
      {
        new Months {Id = "January", Name = Resources.Types.January, Selected = false},
        new Months {Id = "February", Name = Resources.Types.February, Selected = false},
        new Months {Id = "March", Name = Resources.Types.March, Selected = false},
        new Months {Id = "April", Name = Resources.Types.April, Selected = false},
        new Months {Id = "May", Name = Resources.Types.May, Selected = false},
        new Months {Id = "June", Name = Resources.Types.June, Selected = false},
        new Months {Id = "July", Name = Resources.Types.July, Selected = false},
        new Months {Id = "August", Name = Resources.Types.August, Selected = false},
        new Months {Id = "September", Name = Resources.Types.September, Selected = false},
        new Months {Id = "October", Name = Resources.Types.October, Selected = false},
        new Months {Id = "November", Name = Resources.Types.November, Selected = false},
        new Months {Id = "December", Name = Resources.Types.December, Selected = false}
      };

      RecurMonthDays = new List<MonthDays>();
      // Adds ids "1" to "31"; Id is formatted with the invariant culture and Name with the current
      // one.
      for (int i = 1; i < 32; i++)
      {
        RecurMonthDays.Add(new MonthDays { Id = i.ToString(CultureInfo.InvariantCulture), Name = i.ToString(), Selected = false });
      }

      // The extra entry with Id "32" carries the last-day-of-month label, so month-day selections
      // can hold a value past 31.
      RecurMonthDays.Add(new MonthDays { Id = "32", Name = Resources.Labels.RecurTheLastDayOfTheMonth, Selected = false });
    }

    /// <summary>
    /// Chains to the parameterless constructor so the option lists exist before the selections are
    /// marked.
    /// </summary>
    public TaskScheduleModel(TaskScheduleDTO schedule, TimeZoneInfo userTimeZone) : this()
    {
      ProjectName = schedule.ProjectName;
      ProjectId = schedule.ProjectId;
      TaskId = schedule.TaskId;
      TaskName = schedule.TaskName;
      ScheduleId = schedule.ScheduleId;
      ScheduleName = schedule.ScheduleName;
      Enabled = schedule.Enabled;
      RecurrenceType = schedule.RecurrenceType;
      // Times are stored in UTC and shown in the user's zone; a null end or modified time stays
      // null.
      StartDateTime = TimeZoneInfo.ConvertTimeFromUtc(schedule.StartDateTime, userTimeZone);
      EndDateTime =  schedule.EndDateTime == null ? (DateTime?) null : TimeZoneInfo.ConvertTimeFromUtc(schedule.EndDateTime.Value, userTimeZone);
      Modified = schedule.Modified == null ? (DateTime?) null : TimeZoneInfo.ConvertTimeFromUtc(schedule.Modified.Value, userTimeZone);
      Description = schedule.Description;
      ModifiedBy = schedule.ModifiedBy;
      Enabled = schedule.Enabled;
      RecurrenceType = schedule.RecurrenceType;
      // A stored interval of 0 is shown as 1, which keeps the form inside the 1 to 365 range.
      RecurDaysInterval = schedule.RecurDaysInterval.Equals(0) ? 1 : schedule.RecurDaysInterval;
      // A missing end time switches the end-date field off; Convert checks this same flag before
      // sending an end time.
      DisableEndDateTime = EndDateTime == null;

      if (!string.IsNullOrEmpty(schedule.SelectedRecurDays))
      {
          // Each id in the DTO string is looked up by Id and its option marked, so "Monday,Sunday"
          // selects the first and last week days.
          foreach (var d in schedule.SelectedRecurDays.Split(',').Select(s => RecurDays.FindIndex(x => x.Id == s)))
          {
            RecurDays[d].Selected = true;
          }
        }

        if (!string.IsNullOrEmpty(schedule.SelectedRecurMonths))
        {
          foreach (var m in schedule.SelectedRecurMonths.Split(',').Select(s => RecurMonths.FindIndex(x => x.Id == s)))
          {
            RecurMonths[m].Selected = true;
          }
        }

        if (!string.IsNullOrEmpty(schedule.SelectedRecurMonthDays))
        {
          foreach (var dm in schedule.SelectedRecurMonthDays.Split(',').Select(s => RecurMonthDays.FindIndex(x => x.Id == s)))
          {
            RecurMonthDays[dm].Selected = true;
          }
        }

        SelectedRecurDays = schedule.SelectedRecurDays;
        SelectedRecurMonths = schedule.SelectedRecurMonths;
        SelectedRecurMonthDays = schedule.SelectedRecurMonthDays;
        // Runs last because the recurrence text is built from this model, after all fields and
        // selections have been set.
        Recurrence = TaskScheduleHelper.GetRecurrenceFormat(this);
      }

      #endregion Constructor

      public TaskScheduleDTO Convert(TimeZoneInfo userTimeZone)
    {
      var schedule = new TaskScheduleDTO
      {
        ProjectName = ProjectName,
        TaskId = TaskId,
        TaskName = TaskName
      };

      // A model without a schedule id gets a fresh Guid, so a new schedule is saved with its own
      // id while an existing one keeps its id.
      schedule.ScheduleId = ScheduleId == Guid.Empty ? Guid.NewGuid() : ScheduleId;

      schedule.ScheduleName = ScheduleName;
      schedule.Enabled = Enabled;
      schedule.RecurrenceType = RecurrenceType;
      // Local times go to UTC through the DST-aware helper; a missing start time becomes the
      // current UTC time.
      schedule.StartDateTime = StartDateTime == null ? DateTime.UtcNow : StartDateTime.Value.DstSafeConvertTimeToUtc(userTimeZone);
      // When the end date is switched off, any entered end time is dropped and null is sent.
      schedule.EndDateTime = DisableEndDateTime || EndDateTime == null ? (DateTime?) null : EndDateTime.Value.DstSafeConvertTimeToUtc(userTimeZone);
      schedule.Description = Description;
      // A missing modified time is filled with the current UTC time.
      schedule.Modified = Modified == null ? DateTime.UtcNow : Modified.Value.DstSafeConvertTimeToUtc(userTimeZone);
      schedule.ModifiedBy = ModifiedBy;
      schedule.RecurDaysInterval = RecurDaysInterval;

      // Joins the selected ids with commas and then trims the trailing comma, so Monday and Friday
      // selected give "Monday,Friday"; when the joined string is null or empty, "" is stored.
      foreach (var day in RecurDays.Where(weekDays => weekDays.Selected))
      {
        schedule.SelectedRecurDays += day.Id + ",";
      }
      schedule.SelectedRecurDays = !string.IsNullOrEmpty(schedule.SelectedRecurDays) ? schedule.SelectedRecurDays.Remove(schedule.SelectedRecurDays.Length - 1, 1) : "";

      // Months follow the same pattern, so January and July give "January,July".
      foreach (var month in RecurMonths.Where(months => months.Selected))
      {
        schedule.SelectedRecurMonths += month.Id + ",";
      }
      schedule.SelectedRecurMonths = !string.IsNullOrEmpty(schedule.SelectedRecurMonths) ? schedule.SelectedRecurMonths.Remove(schedule.SelectedRecurMonths.Length - 1, 1) : "";

      // Month days do too, so choosing 1 and the last-day entry gives "1,32".
      foreach (var monthday in RecurMonthDays.Where(monthDays => monthDays.Selected))
      {
        schedule.SelectedRecurMonthDays += monthday.Id + ",";
      }
      schedule.SelectedRecurMonthDays = !string.IsNullOrEmpty(schedule.SelectedRecurMonthDays) ? schedule.SelectedRecurMonthDays.Remove(schedule.SelectedRecurMonthDays.Length - 1, 1) : "";


      return schedule;
    }

    /// <summary>
    /// Yields one result per failed rule, each tied to the member it concerns so the form can show
    /// it beside that field.
    /// </summary>
    public IEnumerable<ValidationResult> Validate(ValidationContext validationContext)
    {
      // A weekly recurrence needs at least one selected week day.
      if (RecurrenceType == RecurrenceTypeEnum.RecurByWeek)
      {
        if (!RecurDays.Exists(x => x.Selected))
        {
          yield return new ValidationResult(Resources.ErrorMessages.WeekDayRequired, new[] { "RecurDays" });
        }
      }

      // A monthly recurrence needs at least one month and, in the next check, at least one month
      // day; both errors can appear together.
      if (RecurrenceType == RecurrenceTypeEnum.RecurByMonth)
      {
        if (!RecurMonths.Exists(x => x.Selected))
        {
          yield return new ValidationResult(Resources.ErrorMessages.MonthRequired, new[] { "RecurMonths" });
        }
      }

      if (RecurrenceType == RecurrenceTypeEnum.RecurByMonth)
      {
        if (!RecurMonthDays.Exists(x => x.Selected))
        {
          yield return new ValidationResult(Resources.ErrorMessages.MonthDayRequired, new[] { "RecurMonthDays" });
        }
      }

      // When the end date is switched on, an end time must be given; recurrence types other than
      // weekly and monthly add no checks of their own.
      if (!DisableEndDateTime)
      {
        if (EndDateTime == null)
        {
          yield return new ValidationResult(Resources.ErrorMessages.EndDateRequired, new[] { "EndDateTime" });
        }
      }
    }
  }
}
