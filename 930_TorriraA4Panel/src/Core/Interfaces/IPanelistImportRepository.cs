/*
 * Defines storage for panelist imports. It covers creating an importation, bulk-copying rows into
 * a named table, validating, and committing a range of panelist ids between start and end calls.
 * It also updates status and summary, deletes imports, and lists imports, their panelists and
 * per-panelist errors.
 */
using System.Collections.Generic;
using System.Data;
using Evsano.API.DTO;
using Evsano.API.Panel;

namespace Torrira.A4Panel.Core.Interfaces
{
  public interface IPanelistImportRepository
  {
    /// <summary>
    /// The start and end panelist ids are ints of the same kind that GetImportationFirstPanelist
    /// and GetImportationLastPanelist return.
    /// </summary>
    void CommitImportation(int panelId, int importationId, int startPanelistId, int endPanelistId);
    /// <summary>
    /// summary is a plain string here, while UpdateImportation takes a PanelImportSummaryDTO.
    /// </summary>
    int CreateImportation(int panelId, string filename, int size, string summary, int groupId);
    void DeletePanelistImports(int panelId, int[] ids);
    void EndCommitImportation(int panelId, int importationId);
    int GetImportationFirstPanelist(int panelId, int importationId);
    int GetImportationLastPanelist(int panelId, int importationId);
    DataTableResultDTO GetImportedPanelists(int importationId, PanelistStatus status, DataTableParamsDTO tableParams);
    /// <summary>
    /// Sorting is given as a column name and a direction flag rather than table parameters.
    /// </summary>
    IEnumerable<ImportedPanelistDTO> GetImportedPanelistsDTOs(int importationId, PanelistStatus status, string sortColumn, bool sortAsc);
    PanelistImportDTO GetPanelistImportDetails(int importationId);
    /// <summary>
    /// Errors are looked up by panelist id, not by importation id.
    /// </summary>
    IEnumerable<ImportPanelistErrorDTO> GetPanelistImportErrors(int panelistId);
    DataTableResultDTO GetPanelistImports(int panelId, DataTableParamsDTO tableParams);
    IEnumerable<PanelistImportDTO> GetPanelistImports(int panelId);
    /// <summary>
    /// Receives the rows as a DataTable and the destination table name as a string.
    /// </summary>
    void ImportationBulkCopy(DataTable data, string tableName);
    void StartCommitImportation(int panelId, int importationId);
    void UpdateImportation(int panelId, int importationId, int size, PanelImportSummaryDTO summary);
    void UpdateImportationAfterValidation(int panelId, int importationId);
    void UpdateImportationBeforeCommit(int panelId, int importationId);
    void UpdateImportationStatus(int panelId, int importationId, ImportStatus status);
    void ValidateImportation(int panelId, int importationId);
  }
}
