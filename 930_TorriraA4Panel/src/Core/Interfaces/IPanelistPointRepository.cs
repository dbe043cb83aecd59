/*
 * Defines reads of points transactions for one panelist or a whole panel, as data-table pages or
 * date-ranged lists. It also builds a points export from a filter definition and selected
 * panelists.
 */
using System;
using System.Collections.Generic;
using Evsano.API.DTO;
using Evsano.API.Panel;

namespace Torrira.A4Panel.Core.Interfaces
{
  public interface IPanelistPointRepository
  {
    List<PanelistPointsDTO> GeneratePanelPointsExport(PanelistFilterDefinition filterDefinition, DataTableParamsDTO paramsDTO, int[] selectedPanelists);
    DataTableResultDTO GetPanelistPoints(int panelistId, DataTableParamsDTO dataTableOptions);
    /// <summary>
    /// Either date may be null.
    /// </summary>
    IEnumerable<PanelistPointsTransactionDTO> GetPanelistPoints(int panelistId, DateTime? startDate, DateTime? endDate);
    IEnumerable<PanelistPointsTransactionDTO> GetPanelistPoints(int panelistId, DateTime? startDate, DateTime? endDate, int pageStart, int pageLength);
    /// <summary>
    /// Panel-level data-table reads also take a filter definition and an array of selected panelist
    /// ids.
    /// </summary>
    DataTableResultDTO GetPanelPointsTransactions(int panelId, DataTableParamsDTO dataTableOptions, PanelistFilterDefinition filterDefinition, int[] selectedPanelists);
    IEnumerable<PanelistPointsTransactionDTO> GetPanelPointsTransactions(int panelId, DateTime? startDate, DateTime? endDate, int pageStart, int pageLength);
  }
}
