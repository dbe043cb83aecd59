/*
 * Carries a project's quota settings between a StratumSettingsDTO and an edit form. The DTO
 * constructor copies each setting and also reads the system-wide period-tracking flag. Convert
 * builds a new DTO from the form values. CanChangeSampleAssignmentMode and IsTrackingEnabledGlobal
 * are not written back by Convert, and only IsTrackingEnabledGlobal is filled by the constructor.
 */
using System;
using System.Web;
using Evsano.API.MultiMode;
using Evsano.API.Projects;
using Evsano.API.Projects.DTO;
using StratumSettingsDTO = Evsano.API.Projects.DTO.StratumSettingsDTO;
using Evsano.API.Enums;
using Evsano.Data;

namespace A4Survey.Areas.Project.Models
{
    public class QuotaSettingsModel
    {
        /// <summary>
        /// Leaves every property at its default value, as model binding needs.
        /// IsTrackingEnabledGlobal stays false unless the caller sets it.
        /// </summary>
        public QuotaSettingsModel()
        { }

        public QuotaSettingsModel(StratumSettingsDTO settings)
        {
            ProjectId = settings.ProjectId;
            Active = settings.Active;
            Smooth = settings.Smooth;
            Replicates = settings.Replicates;
            QuotaInPercent = settings.IsPercentage;
            SampleAssignmentMode = settings.SampleAssignmentMode;
            EnforceStrataStateInInterview = settings.EnforceStrataStateInInterview;
            GlobalQuota = settings.GlobalQuotas;
            EnableTrackingByPeriod = settings.IsTrackingByPeriodEnabled;
            DefaultStartingSurveyMonth = settings.DefaultStartingSurveyMonth;
            DefaultSampleLoadDay = settings.DefaultSampleLoadDay;
            // Queries MultiModeContext.System for system settings on every construction from a
            // DTO, so that context must be ready.
            var globalsettings = MultiModeContext.System.GetSystemSettings();
            IsTrackingEnabledGlobal = globalsettings.GlobalQuotaTrackingByPeriodEnabled;
        }

        /// <summary>
        /// Several names change on the way back: QuotaInPercent becomes IsPercentage, GlobalQuota
        /// becomes GlobalQuotas, and EnableTrackingByPeriod becomes IsTrackingByPeriodEnabled. A
        /// new setting must be added both here and in the DTO constructor to survive a round trip.
        /// </summary>
        public StratumSettingsDTO Convert()
        {
            return new StratumSettingsDTO
            {
                ProjectId = ProjectId,
                Active = Active,
                Smooth = Smooth,
                Replicates = Replicates,
                IsPercentage = QuotaInPercent,
                SampleAssignmentMode = SampleAssignmentMode,
                EnforceStrataStateInInterview = EnforceStrataStateInInterview,
                GlobalQuotas = GlobalQuota,
                IsTrackingByPeriodEnabled = EnableTrackingByPeriod,
                DefaultStartingSurveyMonth = DefaultStartingSurveyMonth,
                DefaultSampleLoadDay = DefaultSampleLoadDay
            };
        }
        public int ProjectId { get; set; }

        public bool Active { get; set; }
        public bool Smooth { get; set; }
        public bool Replicates { get; set; }

        public bool QuotaInPercent { get; set; }

        public SampleAssignmentModeType SampleAssignmentMode { get; set; }

        public bool EnforceStrataStateInInterview { get; set; }

        public long GlobalQuota { get; set; }

        public bool CanChangeSampleAssignmentMode { get; set; }

        public bool EnableTrackingByPeriod { get; set; }

        public MonthOfYear DefaultStartingSurveyMonth { get; set; }

        public DayOfWeek DefaultSampleLoadDay { get; set; }

        public bool IsTrackingEnabledGlobal { get; set; }
    }
}
