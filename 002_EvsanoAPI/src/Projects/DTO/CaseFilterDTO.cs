/*
 * Data contract describing a case filter for a project: its id and title, enum-based criteria on
 * dialing, time slots, respondent state and cases, string lists of interviewers, result codes and
 * languages, and callback and last-call ranges. Each range bound is split into a date part and a
 * time part, plus a flag that uses the current date instead. The same object also carries IsValid,
 * Summary and Count, and a block of time slot sample fields.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Evsano.API.Projects.DTO
{
    [DataContract]
    public class CaseFilterDTO
    {
        public CaseFilterDTO()
        {
            
        }

        [DataMember]
        public int FilterId { get; set; }

        [DataMember]
        public string FilterTitle { get; set; }

        [DataMember]
        public int ProjectId { get; set; }

        /// <summary>
        /// Not set by the constructor, so it is null until a caller assigns it.
        /// </summary>
        [DataMember]
        public List<string> QuestionList { get; set; }

        [DataMember]
        public string Location { get; set; }

        [DataMember]
        public DialingModeEnum DialingMode { get; set; }

        [DataMember]
        public TimeSlotModeEnum TimeSlotMode { get; set; }

        [DataMember]
        public HistoryDialingModeEnum LastDialingMode { get; set; }

        [DataMember]
        public CaseEnumeration RespondentCase { get; set; }

        [DataMember]
        public RespondentStateEnum RespondentState { get; set; }

        [DataMember]
        public bool IsLastCallDateTimeTreadtedSeperatly { get; set; } // True si on traite la dernier valeur des deux champs selectionnés dans le builder
        
        [DataMember]
        public bool IsCallbackDateTimeTreatedSeperatly { get; set; } // True si on traite la dernier valeur des deux champs selectionnés dans le builder

        [DataMember]
        public bool IsCallBack { get; set; }

        [DataMember]
        public bool IsNotRecoded { get; set; }

        [DataMember]
        public string ViewAdditionalColumns { get; set; }

        [DataMember]
        public string QuestionHasOpenEnd { get; set; }

        [DataMember]
        public bool IsNotInClosedStrata { get; set; }

        /// <summary>
        /// Interviewers, result codes, last-call result codes and languages each travel as a single
        /// string, unlike QuestionList and KeywordFilter, which are collections.
        /// </summary>
        [DataMember]
        public string InterviewerIds { get; set; }

        [DataMember]
        public string ResultCodes { get; set; }

        [DataMember]
        public string LastCallResultCodes { get; set; }

        [DataMember]
        public string Languages { get; set; }

        [DataMember]
        public int UserTimeZone { get; set; }

        [DataMember]
        public LinkedToA4SEnum LinkedToA4S { get; set; }

        [DataMember]
        public bool IsMissingRecords { get; set; }

        [DataMember]
        public bool IsMissingRecordsPronto { get; set; }

        [DataMember]
        public bool ExcludeRecordsInInterview { get; set; }

        /// <summary>
        /// The SQL text and Equation are plain strings; nothing here checks or combines them.
        /// </summary>
        [DataMember]
        public string SqlStatementWithOrWithoutEquation { get; set; }

        [DataMember]
        public string Equation { get; set; }

        /// <summary>
        /// Each bound of the callback and last-call ranges uses three members: a flag to use the
        /// current date, a nullable date and a nullable time; null leaves that part unset.
        /// </summary>
        [DataMember]
        public bool UseCurrentDateForStartCallBack { get; set; } // Vrai si nous utilisons la date actuelle
        
        [DataMember]
        public DateTime? CallBackDateTimeFromDate { get; set; } // Date de départ callback

        [DataMember]
        public DateTime? CallBackDateTimeFromTime { get; set; }

        [DataMember]
        public bool UseCurrentDateForEndCallBack { get; set; } // Vrai si nous utilisons la date actuelle

        [DataMember]
        public DateTime? CallBackDateTimeToDate { get; set; } // Date de fin callback

        [DataMember]
        public DateTime? CallBackDateTimeToTime { get; set; }

        [DataMember]
        public bool UseCurrentDateForStartLastCall { get; set; } // Vrai si nous utilisons la date actuelle

        [DataMember]
        public DateTime? LastCallDateTimeStartDate { get; set; } // Date dernier appel voulue

        [DataMember]
        public DateTime? LastCallDateTimeStartTime { get; set; }
        
        [DataMember]
        public bool UseCurrentDateForEndLastCall { get; set; } // Vrai si nous utilisons la date actuelle

        [DataMember]
        public DateTime? LastCallDateTimeEndDate { get; set; } // Date dernier appel voulue

        [DataMember]
        public DateTime? LastCallDateTimeEndTime { get; set; }

        /// <summary>
        /// IsValid, Summary and Count travel in the same object as the criteria; Count is a long,
        /// wider than the int Count of CallbackAssignmentDTO.
        /// </summary>
        [DataMember]
        public bool IsValid { get; set; }
        
        [DataMember]
        public string Summary { get; set; }
        
        [DataMember]
        public long Count { get; set; }

        [DataMember]
        public CyclePhoneNumberEnum CyclePhoneNumber { get; set; }

        [DataMember]
        public IEnumerable<string> KeywordFilter { get; set; }

        /// <summary>
        /// Nullable, so it has three states: true, false, or null when not given.
        /// </summary>
        [DataMember]
        public bool? IsAnonymized { get; set; }

        [DataMember]
        public CaseFilterTypeEnum CaseFilterType { get; set; }

        /// <summary>
        /// Plain int, so it reads 0 when the caller does not send it.
        /// </summary>
        [DataMember]
        public int MaxRecords { get; set; }

        #region Sample information

        /// <summary>
        /// The three time slot members are all strings, including the hit count, so any number in
        /// them arrives as text.
        /// </summary>
        [DataMember]
        public string TimeSlotId { get; set; }

        [DataMember]
        public string TimeSlotOperator { get; set; }

        [DataMember]
        public string TimeSlotHitCount { get; set; }

        #endregion

    }
}
