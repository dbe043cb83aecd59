/*
 * One past interview of a respondent as a data contract: its index, start time, result code,
 * duration and the questions where it started and ended; Respondent lists these in Histories.
 */
using System;
using System.ComponentModel;
using System.Runtime.Serialization;

namespace Evsano.API.WebAPI.Definition.Respondent
{
    [DataContract]
    public class History
    {
        [DataMember]
        [Description("Index of the historic")]
        public int Number { get; set; }
       
        [DataMember]
        [Description("Date and time when the interview started")]
        public DateTime InterviewDateTime { get; set; }
        
        /// <summary>
        /// Nullable, unlike InterviewDateTime, so it can stay unset while the start time always
        /// carries a value.
        /// </summary>
        [DataMember]
        [Description("Date and time of the previous interview")]
        public DateTime? PreviousInterviewDateTime { get; set; }

        [DataMember]
        [Description("Result code of the interview")]
        public string Result { get; set; }

        [DataMember]
        [Description("Duration")]
        public int Duration { get; set; }

        [DataMember]
        [Description("Question where the respondent started his interview")]
        public string StartQuestion { get; set; }

        [DataMember]
        [Description("Question where the respondent ended his interview")]
        public string EndQuestion { get; set; }
    }   
}
