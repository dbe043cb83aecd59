/*
 * Carries one sync history entry as a data contract: a log id, a start time, the project,
 * interviewer and workstation, case fields, and optional completion, status and action values.
 */
using CommandCenter.API.Enums;
using System.Runtime.Serialization;

namespace CommandCenter.API.Definition.Projects
{
    [DataContract]
    public class CAPISyncHistory
    {
        [DataMember]
        public string LogId { get; set; }

        [DataMember]
        public global::System.DateTime StartDate { get; set; }

        [DataMember]
        public string ProjectName { get; set; }

        [DataMember]
        public string Interviewer { get; set; }

        [DataMember]
        public string Workstation { get; set; }

        [DataMember]
        public string CaseID { get; set; }

        [DataMember]
        public string CaseResult { get; set; }

        /// <summary>
        /// Completed, Status and Action are nullable, so readers must treat null as a separate case
        /// from false or from an enum's default value.
        /// </summary>
        [DataMember]
        public bool? Completed { get; set; }
     
        [DataMember]
        public CAPIStatus? Status { get; set; }
     
        [DataMember]
        public string Comments { get; set; }

        [DataMember]
        public CAPIAction? Action { get; set; }
    }

}
