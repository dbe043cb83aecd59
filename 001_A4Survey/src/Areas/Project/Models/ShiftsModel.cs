/*
 * Models for the shifts pages. ShiftModel mirrors ShiftDTO, with start and end times edited as
 * formatted strings that Convert parses back into DateTime values. WeekDaySelectList offers the
 * seven weekdays from resources. ShiftSettingsModel loads the selectable time zones as soon as it
 * is constructed, and CopyShiftModel backs the copy form.
 */
using Evsano.API.Projects.DTO;
using Evsano.Data;
using Resources;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Web.Mvc;

namespace A4Survey.Areas.Project.Models
{
    public class ShiftsModel
    {
        public ShiftsModel() { }

        public Boolean HasRequiredSettings { get; set; }
    }

    public class ShiftModel
    {
        public ShiftModel()
        {
            Id = 0;
            RowIndex = 0;
            WeekDay = 0;
            StartTime = DateTime.MinValue;
            EndTime = DateTime.MinValue;
            ProjectId = 0;
            ModifiedBy = 0;
            Modified = DateTime.UtcNow;
        }

        /// <summary>
        /// Both the DateTime values and their formatted strings are taken from the DTO, so Convert
        /// can fall back to the former when a string is empty.
        /// </summary>
        public ShiftModel(ShiftDTO shift)
        {
            Id = shift.Id;
            RowIndex = shift.RowIndex;
            WeekDay = shift.WeekDay;
            StartTime = shift.StartTime;
            EndTime = shift.EndTime;
            ProjectId = shift.ProjectId;
            ModifiedBy = shift.ModifiedBy;
            Modified = shift.Modified;
            StartTimeFormatted = shift.StartTimeFormatted;
            EndTimeFormatted = shift.EndTimeFormatted;
        }

        public ShiftDTO Convert()
        {
            // A non-empty formatted time is parsed with DateTime.Parse in the current culture and
            // throws FormatException if unparsable. A time-only text such as "08:30" yields
            // today's date at 08:30. A null or empty string keeps the stored StartTime or EndTime.
            ShiftDTO tmpShift = new ShiftDTO
            {
                Id = Id,
                RowIndex = RowIndex,
                WeekDay = WeekDay,
                StartTime = !string.IsNullOrEmpty(StartTimeFormatted) ? DateTime.Parse(StartTimeFormatted) : (DateTime?)StartTime,
                EndTime = !string.IsNullOrEmpty(EndTimeFormatted) ? DateTime.Parse(EndTimeFormatted) : (DateTime?)EndTime,
                ProjectId = ProjectId,
                ModifiedBy = ModifiedBy,
                Modified = Modified
            };

            return tmpShift;
        }

        // General Info
        public int Id { get; set; }
        public int RowIndex { get; set; }

        /// <summary>
        /// WeekDay takes the values 0 to 6 produced by WeekDaySelectList.
        /// </summary>
        [Required()]
        public int WeekDay { get; set; }

        public DateTime? StartTime { get; set; }
        public DateTime? EndTime { get; set; }

        [Required()]
        public string StartTimeFormatted { get; set; }

        [Required()]
        public string EndTimeFormatted { get; set; }

        public int? ProjectId { get; set; }
        public int? ModifiedBy { get; set; }
        public DateTime? Modified { get; set; }

        // List of days to select the Day of The Week
        public SelectList WeekDaySelectList
        {
            get
            {
                List<SelectListItem> WeekDays = new List<SelectListItem>();

                // Items use values "0" to "6", with labels read from the resource keys
                // "DayOfWeek0" to "DayOfWeek6". A missing key gives a null label.
                for (var i = 0; i < 7; i++)
                {
                    WeekDays.Add(new SelectListItem
                    {
                        Selected = false,
                        Text = Resources.Types.ResourceManager.GetString("DayOfWeek" + i),
                        Value = i.ToString()
                    });
                }

                return new SelectList(WeekDays, "Value", "Text");
            }
        }
    }

    public class CopyShiftModel
    {
        public CopyShiftModel() { }

        public int ProjectId { get; set; }

        [Required()]
        public string Source { get; set; }
        [Required()]
        public int? SourceId { get; set; }
    }

    public class ShiftSettingsModel
    {
        public ShiftSettingsModel()
        {
            // Time zones are fetched every time the model is constructed, including during model
            // binding. Select is deferred, so the projection to Id/Label items reruns on each
            // enumeration.
            var timeZones = MultiModeContext.Current.Settings.GetTimeZones();
            SupportedUITimeZones = timeZones.Select(timeZone => new SelectListItem()
            {
                Text = timeZone.Label,
                Value = timeZone.Id.ToString()
            });
        }

        public int ProjectId { get; set; }
        public Boolean HasShifts { get; set; }

        [A4Survey.ValidationAttributes.RequiredWithShifts]
        public string TimeZone { get; set; }
        public IEnumerable<SelectListItem> SupportedUITimeZones { get; set; }
    }
}
