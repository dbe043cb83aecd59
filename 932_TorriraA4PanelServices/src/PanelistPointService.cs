/*
 * Serves panelist point transactions. Grid queries and date-range queries go straight to
 * IPanelistPointRepository, while the CSV export is built here. For the export, the JSON filter
 * and grid parameters are turned into objects and the repository returns the transactions. The
 * method then writes one escaped header line and one escaped line per transaction.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using Evsano.API.DTO;
using Evsano.API.Panel;
using Evsano.Framework.Utilities;
using Newtonsoft.Json;
using Torrira.A4Panel.Core.Interfaces;

namespace Torrira.A4Panel.Services
{
    /// <summary>
    /// The points of the panelists: their transactions, as grid pages and as a CSV export.
    /// </summary>
    public class PanelistPointService : IPanelistPointService
    {
        private IPanelistPointRepository panelistPointRepository;

        public PanelistPointService(IPanelistPointRepository repository)
        {
            this.panelistPointRepository = repository;
        }

        /// <summary>
        /// The CSV text of the points transactions, under the given headers: of the selected panelists, or else of
        /// those the filter (a PanelistFilterDefinition as JSON, of this client) keeps, sorted and searched as the
        /// grid's parameters (a DataTableParamsDTO as JSON) give them.
        /// </summary>
        public string GeneratePanelPointsExport(int clientId, int panelId, string panelistsFilter, string tableParams, string[] headers, int[] selectedPanelists)
        {
            // A null or empty filter becomes null and goes to the repository as is. A filter that
            // is given always has its ClientId replaced by the clientId argument, whatever the
            // JSON held.
            PanelistFilterDefinition filterDefinition = string.IsNullOrEmpty(panelistsFilter) ? null : JsonConvert.DeserializeObject<PanelistFilterDefinition>(panelistsFilter);
            if (filterDefinition != null)
            {
                filterDefinition.ClientId = clientId;
            }
            // Without grid parameters a default DataTableParamsDTO is passed, never null.
            DataTableParamsDTO paramsDTO = string.IsNullOrEmpty(tableParams) ? new DataTableParamsDTO() : JsonConvert.DeserializeObject<DataTableParamsDTO>(tableParams);

            var points = this.panelistPointRepository.GeneratePanelPointsExport(filterDefinition, paramsDTO, selectedPanelists);

            var csv = new StringBuilder();
            csv.AppendLine(string.Join(",", headers.Select(h => CsvHelper.EscapeCSVField(h))));
            foreach (var point in points)
            {
                // Each row has ten fields in this fixed order, however many headers were given.
                // Numbers use the invariant culture, so they do not depend on the server's
                // culture. A transaction without a DateTime gets an empty field.
                var fields = new[]
                {
                    point.Id.ToString(CultureInfo.InvariantCulture),
                    point.PanelistId.ToString(CultureInfo.InvariantCulture),
                    point.UserName,
                    point.FirstName,
                    point.LastName,
                    point.SourceFormatted,
                    point.OperationFormatted,
                    point.Points.ToString(CultureInfo.InvariantCulture),
                    point.DateTime.HasValue ? point.DateTime.Value.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture) : string.Empty,
                    point.FormatedMessage
                };
                // Null text fields become empty strings before escaping, so every row keeps its
                // ten fields. AppendLine ends each line with Environment.NewLine.
                csv.AppendLine(string.Join(",", fields.Select(f => CsvHelper.EscapeCSVField(f ?? string.Empty))));
            }
            return csv.ToString();
        }

        public DataTableResultDTO GetPanelistPoints(int panelistId, DataTableParamsDTO dataTableOptions)
        {
            return this.panelistPointRepository.GetPanelistPoints(panelistId, dataTableOptions);
        }

        public IEnumerable<PanelistPointsTransactionDTO> GetPanelistPoints(int panelistId, DateTime? startDate, DateTime? endDate)
        {
            return this.panelistPointRepository.GetPanelistPoints(panelistId, startDate, endDate);
        }

        public DataTableResultDTO GetPanelPointsTransactions(int panelId, DataTableParamsDTO dataTableOptions, PanelistFilterDefinition filterDefinition, int[] selectedPanelists)
        {
            return this.panelistPointRepository.GetPanelPointsTransactions(panelId, dataTableOptions, filterDefinition, selectedPanelists);
        }

        public IEnumerable<PanelistPointsTransactionDTO> GetPanelPointsTransactions(int panelId, DateTime? startDate, DateTime? endDate, int pageStart, int pageLength)
        {
            return this.panelistPointRepository.GetPanelPointsTransactions(panelId, startDate, endDate, pageStart, pageLength);
        }
    }
}
