/*
 * Declares reading of panelist point transactions, per panelist or per panel, either as
 * DataTableResultDTO pages or as lists bounded by dates. It also declares a points export that is
 * returned as a string.
 */
using System;
using System.Collections.Generic;
using Evsano.API.DTO;
using Evsano.API.Panel;

namespace Torrira.A4Panel.Services
{
    public interface IPanelistPointService
    {
        string GeneratePanelPointsExport(int clientId, int panelId, string panelistsFilter, string tableParams, string[] headers, int[] selectedPanelists);
        DataTableResultDTO GetPanelistPoints(int panelistId, DataTableParamsDTO dataTableOptions);
        /// <summary>
        /// startDate and endDate are nullable, so either bound may be omitted.
        /// </summary>
        IEnumerable<PanelistPointsTransactionDTO> GetPanelistPoints(int panelistId, DateTime? startDate, DateTime? endDate);
        DataTableResultDTO GetPanelPointsTransactions(int panelId, DataTableParamsDTO dataTableOptions, PanelistFilterDefinition filterDefinition, int[] selectedPanelists);
        IEnumerable<PanelistPointsTransactionDTO> GetPanelPointsTransactions(int panelId, DateTime? startDate, DateTime? endDate, int pageStart, int pageLength);
    }
}
