/*
 * Summarises the outcome of a panelist import: per-column counts, duplicate counts found in the
 * file and against the panel, created and merged totals, and any error message or update errors.
 */
using Evsano.API.DTO;
using Evsano.API.DTO.Panel;
using Evsano.API.Enums;
using Evsano.API.Enums.Panel;
using Evsano.API.MultiMode.DTO;
using Evsano.API.Panel.Enums;
using Evsano.API.Schedule;
using Newtonsoft.Json;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Evsano.API.Panel
{
    public class PanelImportSummaryDTO
    {
        public PanelImportSummaryDTO()
        {
            // ImportColumns starts empty so items can be added straight away.
            ImportColumns = new List<PanelImportSummaryItem>();
        }

        public List<PanelImportSummaryItem> ImportColumns { get; set; }
        public int NoDuplicateCount { get; set; }
        public int FileDuplicatesIdentifiedCount { get; set; }
        public int FileDuplicatesSuspectedCount { get; set; }
        /// <summary>
        /// The final, created and merged counts are nullable and stay null until set, whereas the
        /// identified and suspected counts default to 0.
        /// </summary>
        public int? FileDuplicatesFinalCount { get; set; }

        public int PanelDuplicatesIdentifiedCount { get; set; }
        public int PanelDuplicatesSuspectedCount { get; set; }
        public int? PanelDuplicatesFinalCount { get; set; }

        public int? CreatedPanelistsCount { get; set; }
        public int? MergedPanelistsCount { get; set; }

        public string ErrorMessage { get; set; }

        public System.Collections.Generic.IList<PanelistImportErrors> UpdateErrors { get; set; }
    }

    public class PanelImportSummaryItem
    {
        public string Name { get; set; }
        public int Count { get; set; }
    }
}
