/*
 * Holds stratum and quota settings for the project given by ProjectId. These cover activation and
 * smoothing flags, quota totals, the sample assignment mode, tracking options, and the default
 * starting month and sample load day.
 */
using Evsano.API.Enums;
using Evsano.API.MultiMode;
using System;

namespace Evsano.API.Projects.DTO
{
    public class StratumSettingsDTO
    {
        public int ProjectId { get; set; }
        public bool Active { get; set; }
        public bool Smooth { get; set; }
        public bool Replicates { get; set; }
        public bool IsPercentage { get; set; }
        public long GlobalQuotas { get; set; }
        public SampleAssignmentModeType SampleAssignmentMode { get; set; }
        public bool EnforceStrataStateInInterview { get; set; }
        public double Frequency { get; set; }
        public double ToDo { get; set; }
        public double Percentage { get; set; }
        public bool QuotaRecalculationRequired { get; set; }
        public bool IsInterviewerActive { get; set; }    
        public bool IsTrackingByPeriodEnabled { get; set; }     
        public MonthOfYear DefaultStartingSurveyMonth { get; set; }
        public DayOfWeek DefaultSampleLoadDay { get; set; }
    }
}
