/*
 * Holds an interviewer's note on a respondent at a given question and matrix. It includes the
 * project, the collect mode, and who modified the note and when.
 */
using CommandCenter.API.Attributes;
using System;
using System.Runtime.Serialization;

namespace CommandCenter.API.Definition.Respondents
{
    [DataContract]
    public class Note
    {
        [DataMember]
        public string RespondentId { get; set; }

        [DataMember]
        public DateTime DateTime { get; set; }

        [DataMember]
        [DataTableSearchable]
        public string Interviewer { get; set; }

        [DataMember]
        [DataTableSearchable]
        public string InterviewerName { get; set; }

        [DataMember]
        [DataTableSearchable]
        public string Question { get; set; }

        [DataMember]
        [DataTableSearchable]
        public long Matrix { get; set; }

        [DataMember]
        [DataTableSearchable]
        public string RespondentNote { get; set; }

        [DataMember]
        public int ProjectId { get; set; }

        [DataMember]
        public int CollectMode { get; set; }

        [DataMember]
        public int ModifiedBy { get; set; }

        /// <summary>
        /// ModifiedDate is nullable, while DateTime is not. An unmodified note can therefore carry
        /// null here, but DateTime falls back to DateTime.MinValue when it is not set.
        /// </summary>
        [DataMember]
        public DateTime? ModifiedDate { get; set; }

    }
}
