/*
 * Describes one stratum of a quota as it applies to one user. It pairs project-level counts
 * (quota, frequency and to-do) with interviewer-level quota and frequency, together with the
 * stratum's number, status, criterion and label. Every member except Id and QuotaId carries
 * DataTableSearchable, so those two are the only fields left out of that marking.
 */
using CommandCenter.API.Attributes;
using System.Runtime.Serialization;

namespace CommandCenter.API.Definition.Quotas
{
    [DataContract]
    public class InterviewerStratum
    {
        [DataMember]
        public int Id { get; set; }

        [DataTableSearchable]
        [DataMember]
        public string Name { get; set; }

        /// <summary>
        /// Links this row to its quota; it is not marked searchable, unlike the neighbouring
        /// fields.
        /// </summary>
        [DataMember]
        public int QuotaId { get; set; }

        [DataTableSearchable]
        [DataMember]
        public int Stratum { get; set; }

        [DataTableSearchable]
        [DataMember]
        public int Status { get; set; }

        [DataTableSearchable]
        [DataMember]
        public string Criterion { get; set; }

        [DataTableSearchable]
        [DataMember]
        public int ProjectQuota { get; set; }

        [DataTableSearchable]
        [DataMember]
        public int ProjectFrequency { get; set; }

        [DataTableSearchable]
        [DataMember]
        public int ProjectTodo { get; set; }

        /// <summary>
        /// The interviewer-level pair below sits beside the project-level counts above; nothing in
        /// this class relates or checks one against the other.
        /// </summary>
        [DataTableSearchable]
        [DataMember]
        public int InterviewerQuota { get; set; }

        [DataTableSearchable]
        [DataMember]
        public int InterviewerFrequency { get; set; }

        [DataTableSearchable]
        [DataMember]
        public int UserId { get; set; }

        [DataTableSearchable]
        [DataMember]
        public string Label { get; set; }
    }
}
