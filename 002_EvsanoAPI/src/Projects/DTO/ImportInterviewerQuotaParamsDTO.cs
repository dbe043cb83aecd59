/*
 * Import request inputs: the target project Id and a file sent inline as its FileContent string
 * together with its FileName.
 */
using System.Runtime.Serialization;

namespace Evsano.API.Projects.DTO
{
    [DataContract]
    public class ImportInterviewerQuotaParamsDTO
    {
        [DataMember]
        public int ProjectId { get; set; }

        [DataMember]
        public string FileContent { get; set; }

        [DataMember]
        public string FileName { get; set; }
    }
}
