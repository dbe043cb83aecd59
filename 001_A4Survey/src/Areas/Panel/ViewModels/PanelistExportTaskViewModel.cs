/*
 * Edits a panelist export task. It holds the task identity, the filter as a JSON string, the
 * destination file, the FTP publishing settings, the export format and options, and an optional
 * subset of attributes. The fullest constructor prepares the form either to edit an existing task
 * or to start a copy of it.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

using Evsano.API.DTO.Panel;
using Evsano.API.Enums;
using Evsano.API.Enums.Panel;
using Evsano.API.Panel;

using Newtonsoft.Json;

namespace A4Survey.Areas.Panel.ViewModels
{
    public class PanelistExportTaskViewModel
    {
        /// <summary>
        /// Initialized to an empty list, so the property is never null unless set to null.
        /// </summary>
        public List<PanelAttributeDTO> Attributes { get; set; } = new List<PanelAttributeDTO>();

        public PanelistExportTaskViewModel()
        {
        }

        public PanelistExportTaskViewModel(int panelId)
        {
            PanelId = panelId;
        }

        /// <summary>
        /// PanelId is taken from the filter, and the filter is serialized with Json.NET into
        /// FilterDefinition. When copying, TaskId is reset to 0 and the name is passed through the
        /// Labels.CopyOf format string. For example, "Weekly" is formatted into that template.
        /// </summary>
        public PanelistExportTaskViewModel(int taskId, string taskName, PanelistFilterDefinition filter, bool copyTask,
                                  string destinationFileName)
        {
            TaskId = taskId;
            PanelId = filter.PanelId;
            TaskName = taskName;
            FilterDefinition = JsonConvert.SerializeObject(filter);
            DestinationFileName = destinationFileName;
            if (copyTask)
            {
                TaskId = 0;
                TaskName = string.Format(Resources.Labels.CopyOf, TaskName);
            }
        }

        public int TaskId { get; set; }

        public int PanelId { get; set; }

        [Required]
        public string TaskName { get; set; }

        public string DestinationFileName { get; set; }

        public bool Copy { get; set; }

        public string FilterDefinition { get; set; }

        // FTP
        public bool PublishToFTP { get; set; }

        public string FTPAddress { get; set; }

        public string FTPUsername { get; set; }

        public string FTPPassword { get; set; }

        public string FTPFolder { get; set; }

        public bool CompressFiles { get; set; }

        public FTPSecurity FTPSecurity { get; set; }

        public string OpenSSHPrivateKey { get; set; }

        public AdditionalExportOptions AdditionalExportOptions { get; set; }

        public ExportFormat ExportFormat { get; set; }

        public bool IsAttributeSubset { get; set; }

        public string JSONAttributes { get; set; }
    }
}
