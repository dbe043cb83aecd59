using System;
using System.Runtime.Serialization;
using CommandCenter.API.Definition.CasesFilter;
using CommandCenter.API.Enums;

namespace CommandCenter.API.Definition.CallBack
{
    /// <summary>
    /// Manage Callbacks allows updating the interviewer that is assigned to a call back time slice.
    /// Updating the interviewer affects all the calls back that were entered for a specific time.
    /// Updating other fields affects only the selected call back. 
    /// </summary>
    [DataContract]
    public class CallbackAssignment
    {
        /// <summary>
        /// Gets or sets the filter for case selection. 
        /// </summary>
        [DataMember]
        public CaseFilter CaseFilter { get; set; }

        /// <summary>
        /// Gets or sets the ids of the cases for which reassignment will take place. 
        /// </summary>
        [DataMember]
        public string[] CaseIds { get; set; }

        /// <summary>
        /// Gets or sets the ids of interviewers which receive assignments at this level.
        /// </summary>
        [DataMember]
        public string InterviewerIds { get; set; }
       
        /// <summary>
        /// Gets or sets the new date of the call-back.
        /// </summary>
        [DataMember]
        public DateTime? ChangeDate { get; set; }
        
        /// <summary>
        /// Gets or sets the new time of the call-back.
        /// </summary>
        [DataMember]
        public DateTime? ChangeTime { get; set; }

        /// <summary>
        /// Gets or sets the modification type which specif if the reschedule of the callbacks will be done to:
        /// - Current call-backs (ChangeCurrentCallback)
        /// - All call-backs (ChangeAllCallback)
        /// - All Bad Number call-backs (ChangeBadPhoneCallback)
        /// - All Invalid Number call-backs (ChangeInvalidPhoneCallback).
        /// </summary>
        [DataMember]
        public AssignmentSelectionModificationTypeEnum ModificationType { get; set; }

        /// <summary>
        /// Gets or sets the priority type of rescheduled callbacks.
        /// </summary>
        [DataMember]
        public AssignmentSelectionPriorityTypeEnum? PriorityType { get; set; }
        
        /// <summary>
        /// Gets or sets the priority value of rescheduled callbacks (0 - 1000).
        /// </summary>
        [DataMember]
        public int PriorityValue { get; set; }

        /// <summary>
        /// Gets or sets the time slot status of callbacks that are rescheduled.
        /// </summary>
        [DataMember]
        public TimeSlotModeEnum? TimeSlotStatus { get; set; }

        /// <summary>
        /// Gets or sets the dialing mode of callbacks that are rescheduled. 
        /// </summary>
        [DataMember]
        public DialingModeEnum? DialingMode  { get; set; }

        /// <summary>
        /// Gets or sets the cycle phone number option of callbacks that are rescheduled.
        /// </summary>
        [DataMember]
        public CyclePhoneNumberEnum? CyclePhoneNumber  { get; set; }

        /// <summary>
        /// Gets or sets the number of maximum agent dialing done of callbacks that are rescheduled.
        /// </summary>
        [DataMember]
        public int Count { get; set; }
    }
}
