/*
 * Bundles the input for importing interviewer quotas into one project: the project id, plus an
 * uploaded file's name and its content passed as a string.
 */
using CommandCenter.API.Attributes;
using System.Runtime.Serialization;

namespace CommandCenter.API.Definition.Quotas
{
    [DataContract]
    public class ImportInterviewerQuotaParams
    {
        [DataMember]
        public int ProjectId { get; set; }

        [DataMember]
        public string FileContent { get; set; }

        [DataMember]
        public string FileName { get; set; }
    }
}
