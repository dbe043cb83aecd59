/*
 * Carries a callback assignment form between a respondent, the view and the API. The RespondentDTO
 * constructor pre-fills the form from one respondent's current callback settings. Convert copies
 * the form into a CallbackAssignmentDTO and converts the case filter along the way.
 */
using Evsano.API.Enums;
using Evsano.API.MultiMode;
using Evsano.API.Projects;
using Evsano.API.Projects.DTO;
using Evsano.Resources;
using System;
using System.ComponentModel.DataAnnotations;
using System.Web;
using System.Web.Mvc;

namespace A4Survey.Areas.Project.Models
{
    public class CallbackAssignmentModel
    {
        public CallbackAssignmentModel()
        {
            // A new blank form starts with priority 1, which lies inside the 0–9 range checked
            // below.
            PriorityValue = 1;
        }

        public CallbackAssignmentModel(RespondentDTO respondentDTO)
        {
            // A respondent with no interviewer list gets an empty string instead of null.
            InterviewerIds = respondentDTO.IntervCall ?? "";

            // The callback is split into two fields: a callback at 14:30 gives ChangeDate at 00:00
            // of that day and ChangeTime with 14:30 kept. With no callback, both stay null.
            if (respondentDTO.CallbackDate.HasValue)
            {
                ChangeDate = respondentDTO.CallbackDate.Value.Date;
                ChangeTime = respondentDTO.CallbackDate.Value;
            }

            // A missing priority falls back to 1, and the pre-filled value is always marked
            // Absolute.
            PriorityValue = respondentDTO.Priority ?? 1;
            PriorityType = AssignmentSelectionPriorityTypeEnum.Absolute;
            TimeSlotStatus = respondentDTO.TimeSlot;
            DialingMode = respondentDTO.DialingMode;
            // The respondent's flag maps to one of two enum values: true gives Enabled and false
            // gives Disabled.
            CyclePhoneNumber = respondentDTO.CyclePhoneNumber ? CyclePhoneNumberEnum.Enabled : CyclePhoneNumberEnum.Disabled;
        }

        public int ProjectId { get; set; }

        public CaseFilterModel CaseFilter { get; set; }

        public string[] CaseIds { get; set; }
        public string InterviewerIds { get; set; }
        public DateTime? ChangeDate { get; set; }
        public DateTime? ChangeTime { get; set; }
        public CyclePhoneNumberEnum? CyclePhoneNumber { get; set; }

        public AssignmentSelectionModificationTypeEnum ModificationType { get; set; }

        public AssignmentSelectionPriorityTypeEnum? PriorityType { get; set; }

        /// <summary>
        /// Posted priorities outside 0 to 9 fail validation with the RangeValidation resource
        /// message.
        /// </summary>
        [Range(0, 9, ErrorMessageResourceType = typeof(Resources.ErrorMessages), ErrorMessageResourceName = "RangeValidation")]
        public int PriorityValue { get; set; }

        public TimeSlotModeEnum? TimeSlotStatus { get; set; }
        public DialingModeEnum? DialingMode { get; set; }

        /// <summary>
        /// CaseFilter.Convert() is called unconditionally, so CaseFilter must be set first; the
        /// RespondentDTO constructor never sets it. A null InterviewerIds is sent as an empty
        /// string.
        /// </summary>
        public CallbackAssignmentDTO Convert()
        {
            return new CallbackAssignmentDTO
            {
                CaseFilter = CaseFilter.Convert(),
                CaseIds = CaseIds,
                InterviewerIds = InterviewerIds ?? "",
                ChangeDate = ChangeDate,
                ChangeTime = ChangeTime,
                ModificationType = ModificationType,
                PriorityType = PriorityType,
                PriorityValue = PriorityValue,
                TimeSlotStatus = TimeSlotStatus,
                DialingMode = DialingMode,
                CyclePhoneNumber = CyclePhoneNumber
            };
        }
    }
}
