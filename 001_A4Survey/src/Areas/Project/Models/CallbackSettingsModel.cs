/*
 * Holds a project's callback settings for an edit form, together with a time zone dropdown list
 * and view-permission flags. The values are either copied field by field from a
 * CallBackSettingsDTO or left at their defaults. Both constructors build the time zone list from
 * MultiModeContext.Current.Settings.GetTimeZones(). That context must therefore be available
 * whenever the model is created, including when model binding uses the parameterless constructor.
 */
using Evsano.Data;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Web.Mvc;
using TimeZoneDTO = Evsano.API.MultiMode.DTO.TimeZoneDTO;
using System.Linq;
using A4Survey.ValidationAttributes;
using CallbackCalendarDTO = Evsano.API.Projects.DTO.CallBackCalendarDTO;
using Evsano.API.Projects;
using Evsano.API.Projects.DTO;

namespace A4Survey.Areas.Project.Models
{
    public class CallBackSettingsModel
    {
        public CallBackSettingsModel()
        {
            // GetTimeZones is called once here, but Select is lazy, so the projection runs again
            // each time the list is enumerated. Label becomes the option text and Id, as a string,
            // becomes the value.
            SupportedUITimeZones = MultiModeContext.Current.Settings.GetTimeZones().Select(timeZone =>
            {
                return new SelectListItem
                {
                    Text = timeZone.Label,
                    Value = timeZone.Id.ToString()
                };
            });
        }
        /// <summary>
        /// ProjectId, HasShifts and the CanView flags are not taken from settings, so the caller
        /// must set them afterwards.
        /// </summary>
        public CallBackSettingsModel(CallBackSettingsDTO settings)
        {
            CounterMaximum = settings.CounterMaximum;
            PriorityForFreshSample = settings.PriorityForFreshSample;
            CyclePhoneNumbers = settings.CyclePhoneNumbers;
            CircularCycle = settings.CircularCycle;
            Calendar = settings.Calendar;
            TimeZone = settings.TimeZone;
            OnTimeSlotsCounterFull = settings.OnTimeSlotsCounterFull;

            SupportedUITimeZones = MultiModeContext.Current.Settings.GetTimeZones().Select(timeZone =>
            {
                return new SelectListItem
                {
                    Text = timeZone.Label,
                    Value = timeZone.Id.ToString()
                };
            });
        }
        public int ProjectId { get; set; }
        public int CounterMaximum { get; set; }

        /// <summary>
        /// Model validation rejects values outside 0 to 9, both ends included.
        /// </summary>
        [Range(0, 9)]
        public int PriorityForFreshSample { get; set; }

        public bool CyclePhoneNumbers { get; set; }

        public bool CircularCycle { get; set; }

        public CallbackCalendarDTO Calendar { get; set; }

        public TimeSlotCounterFullEnum OnTimeSlotsCounterFull { get; set; }

        public bool HasShifts { get; set; }

        [RequiredWithShifts]
        public string TimeZone { get; set; }

        public IEnumerable<SelectListItem> SupportedUITimeZones { get; set; }

        public bool CanViewRules { get; set; }

        public bool CanViewExtendedRules { get; set; }

        public bool CanViewShifts { get; set; }

        public bool CanViewTimeSlots { get; set; }

        public bool CanViewCalendar { get; set; }
    }
}
