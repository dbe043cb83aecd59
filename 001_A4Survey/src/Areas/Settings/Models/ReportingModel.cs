namespace A4Survey.Areas.Settings.Models
{
    /// <summary>
    /// Reporting Model
    /// </summary>
    public class ReportingModel
    {
        /// <summary>
        /// GET: Gets if platform is saas
        /// </summary>
        public bool IsSaas { get; set; }

        /// <summary>
        /// GET: Gets if modify reporting is enabled
        /// </summary>
        public bool ModifyReportingAccess { get; set; }
    }
}
