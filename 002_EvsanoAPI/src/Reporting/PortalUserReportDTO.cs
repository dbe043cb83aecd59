/*
 * Holds a report shown to a portal user: name, description, source, type as text and as enum,
 * privacy flag and last change time.
 */
using Evsano.API.DTO;
using Evsano.API.Enums;
using System;

namespace Evsano.API.Reporting
{
    public class PortalUserReportDTO
    {
        public int Id { get; set; }
        public int ExternalId { get; set; }
        public string SourceApplication { get; set; }
        public bool IsPrivate { get; set; }
        [DataTableSearchable]
        public string ReportName { get; set; }
        [DataTableSearchable]
        public string Description { get; set; }
        /// <summary>
        /// ReportType and ReportTypeEnum are set independently; this type does not keep them in
        /// sync.
        /// </summary>
        public string ReportType { get; set; }
        public A4SReportType ReportTypeEnum { get; set; }
        public DateTime ModifiedOn { get; set; }
        public string IsPrivateLabel
        {
            get
            {
                // Reads Private or Shared from Resources.Labels on each access, following
                // IsPrivate.
                return this.IsPrivate ? Resources.Labels.Private : Resources.Labels.Shared;
            }
        }
    }
}
