/*
 * Same three members as ImportInterviewerQuotaParamsDTO, the project Id, FileContent and FileName,
 * plus a GlobalQuotas int, so a stratum import also carries its file inline.
 */
using System.Runtime.Serialization;

namespace Evsano.API.Projects.DTO
{
    [DataContract]
    public class ImportStratumParamsDTO
    {
        //inputs

        [DataMember]
        public int ProjectId { get; set; }

        [DataMember]
        public string FileContent { get; set; }

        [DataMember]
        public string FileName { get; set; }

        [DataMember]
        public int GlobalQuotas { get; set; }
    }
}
