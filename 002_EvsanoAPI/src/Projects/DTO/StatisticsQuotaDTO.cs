using Evsano.API.DTO;
using Evsano.API.Enums;
using System;
using System.Runtime.Serialization;
using Evsano.Resources;

namespace Evsano.API.Projects.DTO
{
    /// <summary>
    /// Quota DTO
    /// </summary>
    public class StatisticsQuotaDTO
    {
        /// <summary>
        /// Gets or sets the project id.
        /// </summary>
        /// <value>
        /// The project id.
        /// </value>
        public int ProjectId { get; set; }

        /// <summary>
        /// Gets or sets the name of the project.
        /// </summary>
        /// <value>
        /// The name of the project.
        /// </value>
        public string ProjectName { get; set; }

        /// <summary>
        /// Gets or sets the identifier.
        /// </summary>
        public int Id { get; set; }

        /// <summary>
        /// Gets or sets the position.
        /// </summary>
        public int Position { get; set; }

        /// <summary>
        /// Gets or sets the criterion.
        /// </summary>
        public string Criterion { get; set; }

        /// <summary>
        /// Gets or sets the label.
        /// </summary>
        public string Label { get; set; }

        /// <summary>
        /// Gets or sets the quota.
        /// </summary>
        public int Quota { get; set; }

        /// <summary>
        /// Gets or sets the percentage.
        /// </summary>
        [DataMember]
        public double Percentage { get; set; }

        /// <summary>
        /// Percentage formatted to a 0.00 decimal string.
        /// </summary>
        public string PercentageFormatted => Percentage.ToString("F2");

        /// <summary>
        /// Gets or sets the status.
        /// </summary>
        public int Status { get; set; }

        /// <summary>
        /// Gets the status.
        /// </summary>
        public QuotaStatus? StatusEnum => (QuotaStatus)Status;

        /// <summary>
        /// Gets or sets the status temporary.
        /// </summary>
        public int StatusTemp { get; set; }

        /// <summary>
        /// Gets or sets the last update.
        /// </summary>
        public DateTime? LastUpdate { get; set; }

        /// <summary>
        /// Gets or sets the schedule.
        /// </summary>
        public string Schedule { get; set; }

        /// <summary>
        /// Gets or sets the group.
        /// </summary>
        public int Group { get; set; }

        /// <summary>
        /// Gets or sets the weight.
        /// </summary>
        public long Weight { get; set; }

        /// <summary>
        /// Gets or sets the smooth weight.
        /// </summary>
        public double? SmoothWeight { get; set; }

        /// <summary>
        /// Gets or sets the unused.
        /// </summary>
        public long Unused { get; set; }

        /// <summary>
        /// Gets or sets the online.
        /// </summary>
        public int Online { get; set; }

        /// <summary>
        /// Gets or sets the frequence.
        /// </summary>
        public int Frequence { get; set; }

        /// <summary>
        /// Gets or sets the to do.
        /// </summary>
        public int ToDo { get; set; }

        /// <summary>
        /// Gets or sets the completed percentage.
        /// </summary>
        public double CompletedPercentage { get; set; }

        /// <summary>
        /// Gets or sets the modified by.
        /// </summary>
        public int ModifiedBy { get; set; }

        /// <summary>
        /// Gets or sets the modified date.
        /// </summary>
        public DateTime ModifiedDate { get; set; }

        /// <summary>
        /// Gets or sets the role id.
        /// </summary>
        public int RoleId { get; set; }

        /// <summary>
        /// Gets or sets the name of the role.
        /// </summary>
        public string RoleName { get; set; }

        /// <summary>
        /// Gets or sets the increment question.
        /// </summary>
        public string IncrementQuestion { get; set; }

        /// <summary>
        /// Indicates wether a quota is available in system dashboard or not.
        /// </summary>
        public bool IsOnDashboard { get; set; }

        /// <summary>
        /// Gets or sets the permissions.
        /// </summary>
        public MultiModeObjectPermissionsDTO Permissions { get; set; }

        /// <summary>
        /// Gets or sets type of the validity period.
        /// </summary>
        public int ValidityPeriod { get; set; }

        /// <summary>
        /// Gets type of the validity period.
        /// </summary>
        public ValidityPeriodTypes? ValidityPeriodEnum => (ValidityPeriodTypes)ValidityPeriod;

        /// <summary>
        /// Stores the starting month of the year for the quota. It's used for the calculations with frequency per period.
        /// </summary>
        public int? SurveyStartingMonth { get; set; }

        /// <summary>
        /// Gets the starting month of the year for the quota. It's used for the calculations with frequency per period.
        /// </summary>
        public MonthOfYear? SurveyStartingMonthEnum => SurveyStartingMonth == null ? (MonthOfYear?)null : (MonthOfYear)SurveyStartingMonth.Value;

        /// <summary>
        /// Gets or sets type of unit of time that will be used for the breakdown
        /// </summary>
        public int BreakdownTimeInterval { get; set; }
        /// <summary>
        /// Gets or sets the breakdown time interval description.
        /// </summary>
        public string BreakdownTimeIntervalDescription => EnumHelper.GetEnumLabel<BreakdownTimeIntervalTypes?>((BreakdownTimeIntervalTypes)BreakdownTimeInterval);

        /// <summary>
        /// Stores the starting day of the week for the quota sample load. It's used for the calculations with frequency per period.
        /// </summary>
        public int? SampleLoadDayOfWeek { get; set; }

        /// <summary>
        /// Gets the stores the starting day of the week for the quota sample load. It's used for the calculations with frequency per period.
        /// </summary>
        public DayOfWeek? SampleLoadDayOfWeekEnum => SampleLoadDayOfWeek == null ? (DayOfWeek?)null : (DayOfWeek)SampleLoadDayOfWeek.Value;

        /// <summary>
        /// Gets or sets the quota buffer.
        /// </summary>
        public int? QuotaBuffer { get; set; }

        /// <summary>
        /// Gets or sets the quota period. Stored for reuse later when calculating frequency per period.
        /// </summary>
        public int? QuotaPeriod { get; set; }

        /// <summary>
        /// Gets or sets the frequency period. Stored for reuse later when calculating frequency per period.
        /// </summary>
        public int? FrequencyPeriod { get; set; }

        /// <summary>
        /// Gets or sets the to do period. Stored for reuse later when calculating to do per period.
        /// </summary>
        public int? ToDoPeriod { get; set; }

        /// <summary>
        /// Gets or sets the percentage period. Stored for reuse later when calculating percentage to complete
        /// in the previous period.
        /// </summary>
        public double? PercentagePeriod { get; set; }

        /// <summary>
        /// Percentage period formatted to a 0.00 decimal string.
        /// </summary>
        public string PercentagePeriodFormatted => PercentagePeriod.GetValueOrDefault().ToString("F2");

        /// <summary>
        /// Gets or sets the default quota status.
        /// </summary>
        public int? DefaultStatus { get; set; }

        /// <summary>
        /// Gets the default quota status.
        /// </summary>
        public QuotaDefaultStatus? DefaultStatusEnum => DefaultStatus == null ? (QuotaDefaultStatus?)null : (QuotaDefaultStatus)DefaultStatus;

    }
}
