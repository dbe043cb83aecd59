/*
 * Declares four small, independent data contracts for respondent operations. FindAndReplace names
 * a variable, a value, a mention and a matrix within a project and location. Strata describes a
 * quota stratum with its label, status and increment. State sets a respondent's blocked flag in a
 * project. Pin carries a respondent's PIN along with who modified it and when.
 */
using CommandCenter.API.Definition.CasesFilter;
using System;
using System.Runtime.Serialization;

namespace CommandCenter.API.Definition.Respondents
{
    [DataContract]
    public class FindAndReplace
    {
        [DataMember]
        public string Id { get; set; }

        [DataMember]
        public string VariableName { get; set; }

        [DataMember]
        public string Value { get; set; }

        [DataMember]
        public int Mention { get; set; }

        /// <summary>
        /// Matrix is a 64-bit value here, as it is in the Note and Response contracts.
        /// </summary>
        [DataMember]
        public long Matrix { get; set; }
        [DataMember]
        public int ProjectId { get; set; }

        [DataMember]
        public string Location { get; set; }
    }

    /// <summary>
    /// Strata describes a quota stratum (its number, label, status and increment value) without
    /// naming any respondent.
    /// </summary>
    [DataContract]
    public class Strata
    {
        [DataMember]
        public int QuotaStratum { get; set; }

        [DataMember]
        public string QuotaLabel { get; set; }

        [DataMember]
        public int QuotaStatus { get; set; }

        [DataMember]
        public int IncrementValue { get; set; }

      }
    /// <summary>
    /// Holds the blocked flag for one respondent in one project.
    /// </summary>
    [DataContract]
    public class State
    {
        [DataMember]
        public string RespondentId { get; set; }

        [DataMember]
        public bool Blocked { get; set; }

        [DataMember]
        public int ProjectId { get; set; }

    }

    [DataContract]
    public class Pin
    {
        [DataMember]
        public string RespondentId { get; set; }

        [DataMember]
        public string RespondentPin { get; set; }

        [DataMember]
        public int ModifiedBy { get; set; }

        /// <summary>
        /// Modified is a non-nullable DateTime, so if it is never set it holds DateTime.MinValue
        /// rather than null.
        /// </summary>
        [DataMember]
        public DateTime Modified { get; set; }

        [DataMember]
        public int ProjectId { get; set; }

    }

}
