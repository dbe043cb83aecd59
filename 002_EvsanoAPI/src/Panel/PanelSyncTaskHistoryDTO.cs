/*
 * One history entry of a panel sync task run, holding its status as text plus a typed view of it.
 */
using Evsano.API.Enums;
using System;

namespace Evsano.API.Panel
{
    public class PanelSyncTaskHistoryDTO
    {
        public int TaskId { get; set; }

        public int HistoryId { get; set; }

        public String Status { get; set; }

        /// <summary>
        /// Parses Status by enum member name on every read. Enum.Parse is case-sensitive here and
        /// throws when the text names no TaskStatus member.
        /// </summary>
        public TaskStatus StatusEnum => (TaskStatus)Enum.Parse(typeof(TaskStatus), this.Status);

        public string UserName { get; set; }

        public DateTime? ExecutionDateTime { get; set; }

        public string ErrorMessage { get; set; }
    }
}
