namespace A4Survey.Areas.Survey.Models
{
    /// <summary>
    /// The survey quotas page, as the survey quotas controller (Index) builds it from the survey's quota settings and
    /// global quota, and the Quotas/Index view shows it: the settings, the user's rights, the count of outdated strata,
    /// the quotas report link and the global objective, completes, unused sample and remaining count; the objectives
    /// editor (ModifyObjectives) is built with the survey and its active and in-percent settings.
    /// </summary>
    public class QuotasModel
    {
        public int SurveyId { get; set; }

        public bool Active { get; set; }

        public bool InPercent { get; set; }

        public bool Synchronize { get; set; }

        public int OutdatedStrata { get; set; }

        public bool CanModifyQuotas { get; set; }

        public bool CanModifyQuotaDefinitions { get; set; }

        public string QuotasReportUrl { get; set; }

        public int CompletedSurveys { get; set; }

        public int SurveyObjective { get; set; }

        public int UnusedSample { get; set; }

        public int ToDo { get; set; }
    }
}
