/*
 * Describes when a job runs: a schedule type of None, Once or Recurring, a start date and an
 * optional end date, and a frequency. The interval, weekday, day-of-month and hour settings apply
 * only to some frequencies. Property attributes check single fields, while Validate enforces the
 * rules that tie fields together. Validate is an iterator made of independent checks rather than
 * an else-if chain, so one instance can produce several errors, and the checks run only as the
 * caller enumerates them.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Runtime.Serialization;
using System.Web;
using Evsano.API.Schedule;
using Evsano.WebAPI.Attributes;

namespace Evsano.API.WebAPI.Definition
{
    [DataContract]
    public class Schedule : IValidatableObject
    {
        [DataMember()]
        [Required]
        [Description("The type of the schedule.")]
        public Evsano.API.Schedule.ScheduleType ScheduleType { get; set; }

        [DataMember()]
        [UpcomingDateValidation()]
        [Description("Start date of the schedule.")]
        public DateTime? StartDate { get; set; }

        [DataMember()]
        [Description("End date of the schedule.")]
        public DateTime? EndDate { get; set; }

        [DataMember()]
        [Required]
        [Description("Frequency of the schedule.")]
        public ScheduleFrequence Frequence { get; set; }

        [DataMember()]
        [Description("Interval between next scheduling. This depends on the Frequence of the schedule.")]
        public int FrequenceInterval { get; set; }

        [DataMember()]
        [Description("Day of the month that the schedule will run. This applies to the Monthly Frequence.")]
        public int DayOfMonth { get; set; }

        [DataMember()]
        [Description("Days for which the schedule must be applied. This applies to the Weekly Frequence")]
        public DayOfWeek[] Weekdays { get; set; }

        [DataMember()]
        [Description("Number of hours between schedules. This applies to the Daily Frequence")]
        public int HourInterval { get; set; }

        /// <summary>
        /// Example: a Recurring schedule with Frequence Once, no StartDate and FrequenceInterval 0
        /// yields three results, one each for the frequency, the missing StartDate and the
        /// interval.
        /// </summary>
        public IEnumerable<ValidationResult> Validate(ValidationContext validationContext)
        {
            // A None schedule only constrains Frequence; its dates and intervals are not checked.
            if(ScheduleType == ScheduleType.None)
            {
                if(Frequence != ScheduleFrequence.None)
                {
                    yield return new ValidationResult("The field Frequence for Schedule with ScheduleType None must be None.");
                }
            }
            if(ScheduleType == ScheduleType.Once)
            {
                if(Frequence != ScheduleFrequence.Once)
                {
                    yield return new ValidationResult("The field Frequence for Schedule with ScheduleType Once must be Once.");
                }
            }

            // Both Once and Recurring need a StartDate; the [UpcomingDateValidation] attribute
            // applies separately at property level.
            if(ScheduleType == ScheduleType.Once || ScheduleType == ScheduleType.Recurring)
            {
                if(StartDate == null)
                {
                    yield return new ValidationResult("The field StartDate is required.");
                }
            }

            if(ScheduleType== ScheduleType.Recurring)
            {
                if(Frequence == ScheduleFrequence.None || Frequence == ScheduleFrequence.Once)
                {
                    yield return new ValidationResult("The field Frequence for Schedule with ScheduleType Recurring can't be None or Once.");
                }
                // Checked only when both dates are present, and equal dates pass. EndDate is not
                // compared for Once schedules.
                if(EndDate != null && StartDate != null && EndDate < StartDate)
                {
                    yield return new ValidationResult("The field EndDate must be later or equal to a valid StartDate or null.");
                }
                if(FrequenceInterval < 1)
                {
                    yield return new ValidationResult("The field FrequenceInterval must be greater or equal to 1.");
                }

                // Only Monthly checks DayOfMonth, so other frequencies may leave it at 0.
                if (Frequence == ScheduleFrequence.Monthly)
                {
                    if(1 > DayOfMonth || DayOfMonth > 31)
                    {
                        yield return new ValidationResult("The field DayOfMonth must be between 1 and 31 for Schedule with Frequence Monthly.");
                    }
                }

                if (Frequence == ScheduleFrequence.Weekly)
                {
                    // A null array and an empty one get separate messages. The else-if keeps a
                    // null array from reaching Any(), which would throw on null.
                    if (Weekdays==null)
                    {
                        yield return new ValidationResult("The field Weekdays is required for Schedule with Frequence Weekly.");
                    }
                    else if(!Weekdays.Any())
                    {
                        yield return new ValidationResult("The field Weekdays cannot be empty for Schedule with Frequence Weekly.");
                    }
                }

                if (Frequence == ScheduleFrequence.Daily)
                {
                    // Zero passes, so only negative values are rejected.
                    if (HourInterval < 0)
                    {
                        yield return new ValidationResult("The field HourInterval must be greater or equal to 0 for Schedule with Frequence Daily.");
                    }
                }
            }
        }
    }
}
