/*
 * Describes one quota stratum as a data contract: its identity and position in a project,
 * criterion and label, quota and status, scheduling and grouping values, count and percentage
 * fields, audit fields and period-based settings. No member is computed, so every value is exactly
 * what the sender set. The nullable ints for periods, buffer and start month stay null when unset,
 * while the other numbers read 0.
 */
using Evsano.API.Enums;
using System;
using System.Runtime.Serialization;

namespace Evsano.API.Projects.DTO
{
    [DataContract]
    public class StratumDTO
    {
        [DataMember]
        public int ProjectId { get; set; }
        [DataMember]
        public string ProjectName { get; set; }
        [DataMember]
        public int Id { get; set; }
        [DataMember]
        public int Position { get; set; }
        [DataMember]
        public string Criterion { get; set; }
        [DataMember]
        public string Label { get; set; }
        [DataMember]
        public int Quota { get; set; }

        //this should be the actual type, but since it is used in a datagrid and it is not a primitive it cannot be edited: calling the dedicated procedure used for changing the status
        //https://stackoverflow.com/questions/3008614/wpf-interop-datagrid-error-when-adding-new-item
        [DataMember]
        public QuotaStatus Status { get; set; }

        //because of https://stackoverflow.com/questions/3008614/wpf-interop-datagrid-error-when-adding-new-item
        [DataMember]
        public int StatusTemp { get; set; }
        /// <summary>
        /// LastUpdate is nullable but ModifiedDate is a plain DateTime, so an unset ModifiedDate
        /// reads DateTime.MinValue rather than null.
        /// </summary>
        [DataMember]
        public DateTime? LastUpdate { get; set; }
        [DataMember]
        public string Schedule { get; set; }
        [DataMember]
        public int Group { get; set; }
        [DataMember]
        public long Weight { get; set; }
        [DataMember]
        public long Unused { get; set; }
        [DataMember]
        public int Online { get; set; }
        [DataMember]
        public int Frequence { get; set; }
        [DataMember]
        public int ToDo { get; set; }
        [DataMember]
        public double Percentage { get; set; }
        [DataMember]
        public int ModifiedBy { get; set; }
        [DataMember]
        public DateTime ModifiedDate { get; set; }
        [DataMember]
        public int RoleId { get; set; }
        [DataMember]
        public string IncrementQuestion { get; set; }
        [DataMember]
        public double CompletedPercentage { get; set; }
        [DataMember]
        public int ValidityPeriod { get; set; }
        [DataMember]
        public int? SurveyStartingMonth { get; set; }
        [DataMember]
        public int BreakdownTimeInterval { get; set; }
        [DataMember]
        public int? SampleLoadDayOfWeek { get; set; }
        [DataMember]
        public int? QuotaBuffer { get; set; }
        [DataMember]
        public int? QuotaPeriod { get; set; }
        [DataMember]
        public int? FrequencyPeriod { get; set; }
        [DataMember]
        public int? ToDoPeriod { get; set; }
        [DataMember]
        public double? PercentagePeriod { get; set; }

        /// <summary>
        /// DefaultStatus is a plain int, like StatusTemp, rather than a QuotaStatus.
        /// </summary>
        [DataMember]
        public int DefaultStatus { get; set; }
    }
}
