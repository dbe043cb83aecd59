/*
 * Pairs one interviewer with one module by id, carrying the interviewer, module and project names
 * alongside. An interviewer on several modules appears as several instances.
 */
using CommandCenter.API.Attributes;

using System.Runtime.Serialization;


namespace CommandCenter.API.Definition.Statistics
{
    [DataContract]
    public class StatisticsModuleInterviewer
    {
        [DataMember]
        public int InterviewerId { get; set; }
        [DataMember]
        [DataTableSearchable]
        public string InterviewerName { get; set; }
        [DataMember]
        public int ModuleId { get; set; }
        [DataMember]
        [DataTableSearchable]
        public string ModuleName { get; set; }
        [DataMember]
        [DataTableSearchable]
        public string ProjectName { get; set; }
    }
}
