/*
 * Models for time slots. TimeSlotModel mirrors TimeSlotDTO: seven day flags, a start and end time
 * edited as strings, limits, and a list of per-respondent-level counters. Copying a DTO numbers
 * the counters and leaves RowId and Position at the next free number, which
 * GetEmptyTimeSlotsCounterTemplate uses to build a new counter row. Validate rejects duplicate
 * respondent levels, slots with no day, and unparsable times. TimeSlotCounterModel keeps its
 * object state as a byte; the remaining classes back the copy, settings and filter forms.
 */
using Evsano.API.Enums;
using Evsano.API.Projects;
using Evsano.API.Projects.DTO;
using Resources;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Web.Mvc;

namespace A4Survey.Areas.Project.Models
{
    public class TimeSlotModel : IValidatableObject
    {
        /// <summary>
        /// A new slot defaults to 09:00–17:00, formatted as the current culture's short time, with
        /// MaxCounter 1 and a usage range of 100. TimeSlotCounterRowId and Position stay 0 here,
        /// whereas the DTO constructor starts them at 1.
        /// </summary>
        public TimeSlotModel()
        {
            Id = 0;
            Slot = 0;
            ProjectId = 0;
            Day1 = false;
            Day2 = false;
            Day3 = false;
            Day4 = false;
            Day5 = false;
            Day6 = false;
            Day7 = false;
            StartTime = DateTime.MinValue;
            EndTime = DateTime.MinValue;
            MaxCounter = 1;
            ResetOnLevelChange = false;
            TimeSlotUsageRange = 100;
            StartTimeFormatted = new DateTime(2000, 1, 1, 9, 0, 0).ToShortTimeString();
            EndTimeFormatted = new DateTime(2000, 1, 1, 17, 0, 0).ToShortTimeString();
            TimeSlotCounters = new List<TimeSlotCounterModel>();
        }

        /// <summary>
        /// Counters are copied in DTO order, and each is marked New. Position and RowId are
        /// numbered from 1; with three counters the rows get 1, 2 and 3, and both fields end at 4,
        /// ready for the next template row.
        /// </summary>
        public TimeSlotModel(TimeSlotDTO timeSlot)
        {
            Id = timeSlot.Id;
            Slot = timeSlot.Slot;
            ProjectId = timeSlot.ProjectId;
            Day1 = timeSlot.Day1;
            Day2 = timeSlot.Day2;
            Day3 = timeSlot.Day3;
            Day4 = timeSlot.Day4;
            Day5 = timeSlot.Day5;
            Day6 = timeSlot.Day6;
            Day7 = timeSlot.Day7;
            StartTime = timeSlot.StartTime;
            EndTime = timeSlot.EndTime;
            MaxCounter = timeSlot.MaxCounter;
            ResetOnLevelChange = timeSlot.ResetOnLevelChange;
            TimeSlotUsageRange = timeSlot.TimeSlotUsageRange;
            TimeSlotCounters = new List<TimeSlotCounterModel>();
            TimeSlotCounterRowId = 1;
            Position = 1;
            TimeSlotRestrictionOverride = timeSlot.TimeSlotRestrictionOverride;
            // A null counter list in the DTO leaves an empty list, with both numbering fields at
            // 1.
            if (timeSlot.TimeSlotCounters != null)
            {
                foreach (TimeSlotCounterDTO tmpTimeSlotCounters in timeSlot.TimeSlotCounters)
                {
                    TimeSlotCounters.Add(new TimeSlotCounterModel
                    {
                        Id = tmpTimeSlotCounters.Id,
                        MaxCounter = tmpTimeSlotCounters.MaxCounter,
                        Number = tmpTimeSlotCounters.Number,
                        RespondentLevel = tmpTimeSlotCounters.RespondentLevel,
                        Position = Position++,
                        RowId = TimeSlotCounterRowId++,
                        ObjectState = ObjectState.New
                    });
                }
            }

            StartTimeFormatted = timeSlot.StartTimeFormatted;
            EndTimeFormatted = timeSlot.EndTimeFormatted;
        }

        public TimeSlotDTO Convert()
        {
            // TimeSlotCounters is always sent as a new empty list. The edited counters on this
            // model are not placed in the DTO here.
            TimeSlotDTO tmpTimeSlot = new TimeSlotDTO
            {
                Id = Id,
                Slot = Slot,
                ProjectId = ProjectId,
                Day1 = Day1,
                Day2 = Day2,
                Day3 = Day3,
                Day4 = Day4,
                Day5 = Day5,
                Day6 = Day6,
                Day7 = Day7,
                StartTime = ParseTime(StartTimeFormatted, StartTime),
                EndTime = ParseTime(EndTimeFormatted, EndTime),
                MaxCounter = MaxCounter,
                ResetOnLevelChange = ResetOnLevelChange,
                TimeSlotUsageRange = TimeSlotUsageRange,
                TimeSlotCounters = new List<TimeSlotCounterDTO>(),
                TimeSlotRestrictionOverride = TimeSlotRestrictionOverride
            };

            return tmpTimeSlot;
        }

        /// <summary>
        /// TryParse uses the current culture. Text that fails to parse returns the stored time
        /// unchanged instead of throwing, unlike ShiftModel.Convert.
        /// </summary>
        private DateTime ParseTime(string timeFormatted, DateTime time)
        {
            DateTime temp;
            if (DateTime.TryParse(timeFormatted, out temp))
                return temp;
            return time;
        }

        // General Info
        public int Id { get; set; }
        public int Slot { get; set; }
        public int? ProjectId { get; set; }
        public bool Day1 { get; set; }
        public bool Day2 { get; set; }
        public bool Day3 { get; set; }
        public bool Day4 { get; set; }
        public bool Day5 { get; set; }
        public bool Day6 { get; set; }
        public bool Day7 { get; set; }
        public DateTime StartTime { get; set; }
        public DateTime EndTime { get; set; }

        [Required()]
        public string StartTimeFormatted { get; set; }

        [Required()]
        public string EndTimeFormatted { get; set; }

        /// <summary>
        /// MaxCounter must stay within 0 through 9999.
        /// </summary>
        [Range(0, 9999)]
        public int MaxCounter { get; set; }
        public bool ResetOnLevelChange { get; set; }

        // Details
        [Range(0, 100)]
        public int TimeSlotUsageRange { get; set; }
        public List<TimeSlotCounterModel> TimeSlotCounters { get; set; }
        public int Position { get; set; }
        public int TimeSlotCounterRowId { get; set; }
        public TimeSlotCounterFullOverrideEnum TimeSlotRestrictionOverride { get; set; }

        // Method
        public TimeSlotCounterModel GetEmptyTimeSlotsCounterTemplate()
        {
            // The new row takes the current RowId and Position and passes this slot's Id as the
            // counter Number. It does not advance TimeSlotCounterRowId or Position, so two calls
            // in a row produce rows with the same RowId.
            return new TimeSlotCounterModel(this.TimeSlotCounterRowId, this.Position, this.Id);
        }

        public IEnumerable<ValidationResult> Validate(ValidationContext validationContext)
        {
            // Counters marked Deleted are ignored, and the rest are grouped by RespondentLevel.
            // Levels 1, 2 and 1 give one DuplicateItem error. If one of the two level-1 rows is
            // Deleted, the check passes.
            if ((from x in TimeSlotCounters where x.ObjectState != ObjectState.Deleted
                 group x by x.RespondentLevel into @group where @group.Count() > 1
                 select @group.Key).ToList().Count > 0)
                yield return new ValidationResult(ErrorMessages.DuplicateItem, new [] { "TimeSlotCounters" });

            // At least one day flag must be set; the error is shown on Day1.
            if (!Day1 && !Day2 && !Day3 && !Day4 && !Day5 && !Day6 && !Day7)
                yield return new ValidationResult(ErrorMessages.SelectOneDay, new [] { "Day1" });

            DateTime tempDate;
            // Empty strings are skipped here and left to the Required attributes. Only non-empty
            // text that DateTime.TryParse rejects in the current culture is reported.
            if (!string.IsNullOrEmpty(StartTimeFormatted) && !DateTime.TryParse(StartTimeFormatted, out tempDate))
                yield return new ValidationResult(ErrorMessages.InvalidTime, new[] { "StartTimeFormatted" });

            if (!string.IsNullOrEmpty(EndTimeFormatted) && !DateTime.TryParse(EndTimeFormatted, out tempDate))
                yield return new ValidationResult(ErrorMessages.InvalidTime, new[] { "EndTimeFormatted" });
        }
    }

    // Class with specific binding set
    [BindAttribute(Exclude = "ObjectState")]
    public class TimeSlotCounterModel
    {
        public int Id { get; set; }
        public int Number { get; set; }

        [Range(0, 9999)]
        public int RespondentLevel { get; set; }

        [Range(0, 9999)]
        public int MaxCounter { get; set; }
        /// <summary>
        /// RowId is paired with Position and numbered consecutively when counters are loaded from a
        /// DTO.
        /// </summary>
        public int RowId { get; set; } // for row identification on the client
        public int Position { get; set; }
        /// <summary>
        /// State is the stored byte behind ObjectState, and both getter and setter cast between the
        /// two. Because binding excludes ObjectState, posted forms set the state through State.
        /// </summary>
        public byte State { get; set; }
        public ObjectState ObjectState
        {
            get { return (Evsano.API.Enums.ObjectState)State; }
            set { State = (byte)value; }
        }

        public TimeSlotCounterModel() { }

        /// <summary>
        /// A new counter row starts at respondent level 1 with MaxCounter 1 and state New. Its
        /// Number is the value passed in.
        /// </summary>
        public TimeSlotCounterModel(int tslNumber)
        {
            RespondentLevel = 1;
            MaxCounter = 1;
            ObjectState = Evsano.API.Enums.ObjectState.New;
            Number = tslNumber;
        }

        /// <summary>
        /// This chains to the single-argument constructor for the defaults, then sets the client
        /// row id and position.
        /// </summary>
        public TimeSlotCounterModel(int rowId, int postion, int tslNumber) : this(tslNumber)
        {
            RowId = rowId;
            Position = postion;
        }
    }

    public class CopyTimeSlotModel
    {
        public CopyTimeSlotModel() { }

        public int ProjectId { get; set; }

        [Required(ErrorMessageResourceType = typeof(ErrorMessages), ErrorMessageResourceName = "RequiredField")]
        public int? SourceId { get; set; }
        [Required(ErrorMessageResourceType = typeof(ErrorMessages), ErrorMessageResourceName = "RequiredField")]
        public string Source { get; set; }
    }

    public class TimeSlotSettingsModel
    {
        public TimeSlotSettingsModel() { }

        public int ProjectId { get; set; }
        public TimeSlotCounterFullEnum OnTimeSlotsCounterFull { get; set; }
    }

    public class TimeSlotFilterModel
    {
        public TimeSlotFilterModel() { }

        public string Id { get; set; }
        public string Name { get; set; }
        public string Tooltip { get; set; }
    }
}
