/*
 * Carries a calendar between the CalendarDTO from the API and the project views: a From/To range,
 * seven day flags and a list of disabled dates. The DTO constructor numbers each disabled date
 * with the calendar's own Id and Position, which it uses as running counters.
 * GetEmptyDisabledDatesTemplate then gives a blank entry numbered after the loaded ones.
 * CopyCalendarModel is the separate form for choosing a source to copy a calendar from.
 */
using Evsano.API.Enums;
using Evsano.API.Projects;
using Evsano.API.Projects.DTO;
using Evsano.Data;
using Evsano.Resources;
using A4Survey.ValidationAttributes;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Web;
using System.Web.Mvc;

namespace A4Survey.Areas.Project.Models
{
    public class CalendarModel
    {
        public CalendarModel()
        {
            Id = 0;
            Position = 0;
            Day1 = false;
            Day2 = false;
            Day3 = false;
            Day4 = false;
            Day5 = false;
            Day6 = false;
            Day7 = false;
            From = DateTime.MinValue;
            To = DateTime.MinValue;
            DisabledDates = new List<DisabledDatesModel>();
        }

        public CalendarModel(CalendarDTO calendar)
        {
            // Both start at 1 and act as running counters in the loop below. Each disabled date
            // takes the current value and the counter then moves up by one, so three dates get 1,
            // 2 and 3, and both properties end at 4.
            Id = 1;
            Position = 1;
            From = calendar.From;
            To = calendar.To;
            Day1 = calendar.Day1;
            Day2 = calendar.Day2;
            Day3 = calendar.Day3;
            Day4 = calendar.Day4;
            Day5 = calendar.Day5;
            Day6 = calendar.Day6;
            Day7 = calendar.Day7;
            DisabledDates = new List<DisabledDatesModel>();
            // Loaded entries are marked Existing, which tells them apart from template entries,
            // which are marked New.
            foreach (var disabledDate in calendar.DisabledDates)
            {
                DisabledDates.Add(new DisabledDatesModel
                {
                    Id = this.Id++,
                    DisabledDate = disabledDate.DisabledDate,
                    Position = this.Position++,
                    ObjectState = Evsano.API.Enums.ObjectState.Existing
                });
            }
        }

        public int Id { get; set; }
        public DateTime? From { get; set; }
        public DateTime? To { get; set; }
        /// <summary>
        /// Neither constructor sets this, so it stays 0 unless model binding supplies it.
        /// </summary>
        public int CalendarTimeZone { get; set; }
        public bool Day1 { get; set; }
        public bool Day2 { get; set; }
        public bool Day3 { get; set; }
        public bool Day4 { get; set; }
        public bool Day5 { get; set; }
        public bool Day6 { get; set; }
        public bool Day7 { get; set; }
        public List<DisabledDatesModel> DisabledDates { get; set; }
        public int Position { get; set; }

        /// <summary>
        /// Uses the current counters without advancing them. After three loaded dates this returns
        /// Id 4 and Position 4, and a second call returns the same numbers. On a
        /// default-constructed calendar it returns 0 and 0.
        /// </summary>
        public DisabledDatesModel GetEmptyDisabledDatesTemplate()
        {
            return new DisabledDatesModel(this.Id, this.Position);
        }
    }

    /// <summary>
    /// Posted form data cannot set ObjectState directly; the state reaches the model only through
    /// the byte State property.
    /// </summary>
    [Bind(Exclude = "ObjectState")]
    public class DisabledDatesModel
    {
        /// <summary>
        /// For client side
        /// </summary>
        public int Id { get; set; }
        public DateTime DisabledDate { get; set; }
        public int Position { get; set; }
        public byte State { get; set; }


        /// <summary>
        /// A view over State: reading casts the byte to the enum and writing stores the enum as a
        /// byte, so the two always agree.
        /// </summary>
        public Evsano.API.Enums.ObjectState ObjectState
        {
            get { return (Evsano.API.Enums.ObjectState)State; }
            set { State = (byte)value; }
        }

        /// <summary>
        /// Empty defined block for client-server data exchange
        /// </summary>
        public DisabledDatesModel()
        {
        }

        public DisabledDatesModel(int id, int postion)
        {
            this.Id = id;
            this.Position = postion;
            this.ObjectState = Evsano.API.Enums.ObjectState.New;
        }
    }

    public class CopyCalendarModel
    {
        public CopyCalendarModel()
        {
        }

        public int ProjectId { get; set; }

        /// <summary>
        /// SourceId is nullable so that a missing value stays null and fails the Required check
        /// with the RequiredField resource message.
        /// </summary>
        [Required(ErrorMessageResourceName = "RequiredField", ErrorMessageResourceType = typeof(Resources.ErrorMessages))]
        public int? SourceId { get; set; }
    }
}
