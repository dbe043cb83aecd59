/*
 * Holds two quota data contracts: ProjectQuota pairs a project id with an array of quota values,
 * and ProjectQuotaCalculationStatus reports a calculation's status, message and progress.
 */
using CommandCenter.API.Enums;
using System.Runtime.Serialization;

namespace CommandCenter.API.Definition.Quotas
{
    [DataContract]
    public class ProjectQuota
    {
        [DataMember]
        public int ProjectId { get; set; }
        [DataMember]
        public int[] Quotas { get; set; }
    }

    [DataContract]
    public class ProjectQuotaCalculationStatus
    {
        [DataMember]
        public QuotaCalculationStatus Status { get; set; }

        [DataMember]
        public string Message { get; set; }

        [DataMember]
        public double Progress { get; set; }
    }
}
