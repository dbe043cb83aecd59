/*
 * Defines quota data contracts: QuotasSettings gathers a project's quota options, and Stratum
 * describes one quota cell with its criterion, target, status, weights, counters and period
 * settings. The first seven settings carry InstalationItem, which pairs each one with the QUOTAS
 * section and an identifier; the other QuotasSettings members have no such pairing. Several
 * Stratum members carry DataTableSearchable, including the enum Status.
 */
using CommandCenter.API.Attributes;
using CommandCenter.API.Enums;
using System.Runtime.Serialization;

namespace CommandCenter.API.Definition.Quotas
{
    [DataContract]
    public class QuotasSettings
    {
        [DataMember, InstalationItem(Section = "QUOTAS", Ident = "QUOTASACTIFS")]
        public bool Active { get; set; }

        [DataMember, InstalationItem(Section = "QUOTAS", Ident = "QUOTASSMOOTH")]
        public bool Smooth { get; set; }

        [DataMember, InstalationItem(Section = "QUOTAS", Ident = "QUOTASMODEREPLICATE")]
        public bool Replicates { get; set; }


        [DataMember, InstalationItem(Section = "QUOTAS", Ident = "QUOTASINPURCENT")]
        public bool IsPercentage { get; set; }

        [DataMember, InstalationItem(Section = "QUOTAS", Ident = "ENABLE_TRACKING_BY_PERIOD")]
        public bool IsTrackingByPeriodEnabled { get; set; }

        /// <summary>
        /// These default month and day settings are strings, while Stratum.SurveyStartingMonth and
        /// SampleLoadDayOfWeek are nullable ints, so moving a value between them needs a
        /// conversion.
        /// </summary>
        [DataMember, InstalationItem(Section = "QUOTAS", Ident = "DEFAULT_SURVEY_STARTING_MONTH")]
        public string DefaultStartingSurveyMonth { get; set; }

        [DataMember, InstalationItem(Section = "QUOTAS", Ident = "DEFAULT_SAMPLE_LOAD_DAY_OF_WEEK")]
        public string DefaultSampleLoadDay { get; set; }

        /// <summary>
        /// This is a double, but ImportStratumParams.GlobalQuotas is an int, so a value with a
        /// fractional part cannot be carried by that import.
        /// </summary>
        [DataMember]
        public double GlobalQuotas { get; set; }

        [DataMember]
        public SampleAssignmentModeType SampleAssignmentMode { get; set; }

        [DataMember]
        public bool CanModifySampleAssignmentMode { get; set; }

        [DataMember]
        public bool EnforceStrataStateInInterview { get; set; }

        [DataMember]
        public double Frequency { get; set; }

        [DataMember]
        public double ToDo { get; set; }

        [DataMember]
        public double Percentage { get; set; }

        [DataMember]
        public bool QuotaRecalculationRequired { get; set; }

        [DataMember]
        public bool IsInterviewerActive { get; set; }
    }

    [DataContract]
    public class Stratum
    {
        [DataMember]
        public int ProjectId { get; set; }
        [DataMember, DataTableSearchable]
        public string ProjectName { get; set; }
        [DataMember]
        public int Id { get; set; }
        [DataMember]
        public int Position { get; set; }
        [DataMember, DataTableSearchable]
        public string Criterion { get; set; }
        [DataMember, DataTableSearchable]
        public string Label { get; set; }
        [DataMember]
        public int Quota { get; set; }
        [DataMember, DataTableSearchable]
        public QuotaStatus Status { get; set; }
        /// <summary>
        /// Read-only integer form of Status, so clients get both the enum and its number; it always
        /// follows the current Status.
        /// </summary>
        [DataMember] 
        public int StatusValue => (int)Status;
        [DataMember]
        public global::System.DateTime? LastUpdate { get; set; }
        [DataMember, DataTableSearchable]
        public string Schedule { get; set; }
        [DataMember]
        public int Group { get; set; }
        /// <summary>
        /// Weight and Unused are long, unlike the int counters around them, and SmoothWeight is a
        /// nullable double.
        /// </summary>
        [DataMember]
        public long Weight { get; set; }
        [DataMember]
        public double? SmoothWeight { get; set; }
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
        /// <summary>
        /// ModifiedDate is a non-nullable DateTime, unlike LastUpdate, so it holds
        /// DateTime.MinValue when it is never set.
        /// </summary>
        [DataMember]
        public global::System.DateTime ModifiedDate { get; set; }

        [DataMember]
        public int RoleId { get; set; }

        [DataMember, DataTableSearchable]
        public string RoleName { get; set; }

        [DataMember, DataTableSearchable]
        public string IncrementQuestion { get; set; }

        [DataMember]
        public double CompletedPercentage { get; set; }

        [DataMember]
        public bool IsOnDashboard { get; set; }

        [DataMember]
        public int ValidityPeriod { get; set; }

        /// <summary>
        /// The period-related members are nullable, so a stratum may carry no period values at all,
        /// and code that reads them must handle null.
        /// </summary>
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

        [DataMember]
        public int? DefaultStatus { get; set; }
    }
}
