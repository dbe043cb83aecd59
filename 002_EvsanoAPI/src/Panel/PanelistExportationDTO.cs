/*
 * Options for exporting panelists from one panel: which panelists via a filter, which attributes,
 * output format and file name, an optional schedule, and optional FTP publishing with its
 * connection details.
 */
using Evsano.API.DTO.Panel;
using Evsano.API.Enums;
using Evsano.API.Enums.Panel;
using Evsano.API.Schedule;
using System.Collections.Generic;

namespace Evsano.API.Panel
{
    public class PanelistExportationDTO
    {
        /// <summary>
        /// Starts Attributes as an empty list so callers can add to it without a null check; the
        /// other reference properties stay null.
        /// </summary>
        public PanelistExportationDTO()
        {
            Attributes = new List<PanelAttributeDTO>();
        }
        public int PanelId { get; set; }

        public string DestinationFileName { get; set; }

        public PanelistFilterDefinition PanelistFilter { get; set; }

        public ScheduleDefinition Schedule { get; set; }

        public int UserId { get; set; }

        public bool PublishToFTP { get; set; }
        public string FTPAddress { get; set; }
        public string FTPUsername { get; set; }
        public string FTPPassword { get; set; }
        public string FTPFolder { get; set; }

        public bool CompressFiles { get; set; }

        public FTPSecurity FTPSecurity { get; set; }
        public string OpenSSHPrivateKey { get; set; }

        public string UserTimeZone { get; set; }

        public AdditionalExportOptions AdditionalExportOptions { get; set; }

        public ExportFormat ExportFormat { get; set; }
        public List<PanelAttributeDTO> Attributes { get; set; }

        public bool IncludeAllAttributes { get; set; }
    }

    
}
