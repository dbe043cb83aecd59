/*
 * Data contract for changing callback assignments, naming cases through a CaseFilterDTO and an
 * array of case ids, with optional new date, time, priority, time slot, dialing and phone cycling
 * values.
 */
using System;
using System.Runtime.Serialization;
using System.Web;

namespace Evsano.API.Projects.DTO
{
    [DataContract]
    public class CallbackAssignmentDTO
    {
        public CallbackAssignmentDTO()
        {
        }

        [DataMember]
        public CaseFilterDTO CaseFilter { get; set; }
        
        [DataMember]
        public string[] CaseIds { get; set; }

        [DataMember]
        public string InterviewerIds { get; set; } // Un string de ids delimité par ;

        /// <summary>
        /// Date and time come as two separate nullable values; null leaves that part unset.
        /// </summary>
        [DataMember]
        public DateTime? ChangeDate { get; set; }

        [DataMember]
        public DateTime? ChangeTime { get; set; }

        [DataMember]
        public AssignmentSelectionModificationTypeEnum ModificationType { get; set; }

        /// <summary>
        /// The nullable enums let null mean "not supplied", apart from the enum's first member;
        /// PriorityValue and Count are plain ints and read 0 when absent.
        /// </summary>
        [DataMember]
        public AssignmentSelectionPriorityTypeEnum? PriorityType { get; set; }

        [DataMember]
        public int PriorityValue { get; set; }

        [DataMember]
        public TimeSlotModeEnum? TimeSlotStatus { get; set; }

        [DataMember]
        public DialingModeEnum? DialingMode { get; set; }

        [DataMember]
        public CyclePhoneNumberEnum? CyclePhoneNumber { get; set; }

        [DataMember]
        public int Count { get; set; }
    }
}
