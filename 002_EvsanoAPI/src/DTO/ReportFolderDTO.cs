/*
 * Extends FolderDTO with one access flag per report area, from call inbound through quotas, so
 * report folders keep all base folder fields.
 */
namespace Evsano.API.DTO
{
    public class ReportFolderDTO : FolderDTO
    {
        public bool HasAccessToCallInbound { get; set; }

        public bool HasAccessToCallResult { get; set; }

        public bool HasAccessToCapiTracking { get; set; }

        public bool HasAccessToCrossTab { get; set; }

        public bool HasAccessToMonitoring { get; set; }

        public bool HasAccessToOpenEnd { get; set; }

        public bool HasAccessToPauseTime { get; set; }

        public bool HasAccessToProductivity { get; set; }

        public bool HasAccessToQuestionnaire { get; set; }

        public bool HasAccessToQuotas { get; set; }
    }
}
