/*
 * Carries one schedule entry between ScheduleDTO and the schedule form: an action, seven day
 * flags, a time and a short label, with modification details. The DTO constructor copies every
 * field, including both the DateTime Time and its ready-made TimeFormatted string.
 */
using Evsano.API.Enums;
using Evsano.API.Projects.DTO;
using System;
using System.ComponentModel.DataAnnotations;

namespace A4Survey.Areas.Project.Models
{
    public class ScheduleModel
    {
        public ScheduleModel()
        {
        }

        public ScheduleModel(ScheduleDTO schedule)
        {
            Id = schedule.Id;
            Action = schedule.Action;
            Day1 = schedule.Day1;
            Day2 = schedule.Day2;
            Day3 = schedule.Day3;
            Day4 = schedule.Day4;
            Day5 = schedule.Day5;
            Day6 = schedule.Day6;
            Day7 = schedule.Day7;
            Time = schedule.Time;
            ProjectId = schedule.ProjectId;
            ModifiedBy = schedule.ModifiedBy;
            ModifiedDate = schedule.ModifiedDate;
            Label = schedule.Label;
            TimeFormatted = schedule.TimeFormatted;
        }

        public int ProjectId { get; set; }

        /// <summary>
        /// The label is required and may be at most 4 characters; a longer one fails with the
        /// MaxLengthExceeded resource message.
        /// </summary>
        [Required]
        [System.ComponentModel.DataAnnotations.StringLength(4, ErrorMessageResourceType = typeof(Resources.ErrorMessages), ErrorMessageResourceName = "MaxLengthExceeded")]
        public string Label { get; set; }

        public DateTime Time { get; set; }

        /// <summary>
        /// Validation checks the formatted string, not Time itself, so this text is what must be
        /// present in a posted form.
        /// </summary>
        [Required(ErrorMessageResourceName = "RequiredField", ErrorMessageResourceType = typeof(Resources.ErrorMessages))]
        public string TimeFormatted { get; set; }

        public int Id { get; set; }

        public ScheduleAction Action { get; set; }

        public bool Day1 { get; set; }

        public bool Day2 { get; set; }

        public bool Day3 { get; set; }

        public bool Day4 { get; set; }

        public bool Day5 { get; set; }

        public bool Day6 { get; set; }

        public bool Day7 { get; set; }

        public int ModifiedBy { get; set; }

        public DateTime ModifiedDate { get; set; }
    }
}
