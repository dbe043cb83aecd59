/*
 * Declares the stages of importing panelists into a panel: recording an importation result,
 * reading a stream split by a separator, bulk-copying a DataTable into a named table, validating,
 * committing a range of panelists, updating status and summary, and reporting imports, imported
 * panelists and per-panelist errors.
 */
using System.Collections.Generic;
using System.Data;
using System.IO;
using Evsano.API.DTO;
using Evsano.API.Panel;

namespace Torrira.A4Panel.Services
{
    public interface IPanelistImportService
    {
        /// <summary>
        /// The commit is bounded by startPanelistId and endPanelistId. ImportationFirstPanelist and
        /// ImportationLastPanelist take the same panel and importation ids and return int.
        /// </summary>
        void CommitImportation(int panelId, int importationId, int startPanelistId, int endPanelistId);
        int CreateImportationResult(int panelId, int userId, string filename, int size, string summary, int groupId);
        void DeletePanelistImports(int panelId, int[] ids);
        void EndCommitImportation(int panelId, int importationId);
        int GetImportationFirstPanelist(int panelId, int importationId);
        DataTableResultDTO GetImportedPanelists(int importationId, PanelistStatus status, DataTableParamsDTO tableParams);
        PanelistImportDTO GetPanelistImportDetails(int importationId);
        IEnumerable<ImportPanelistErrorDTO> GetPanelistImportErrors(int panelistId);
        DataTableResultDTO GetPanelistImports(int panelId, DataTableParamsDTO tableParams);
        void ImportationBulkCopy(DataTable data, string tableName);
        int ImportationFirstPanelist(int panelId, int importationId);
        int ImportationLastPanelist(int panelId, int importationId);
        /// <summary>
        /// ImportPanelist takes the separator before the stream, while UpdateImportPanelist takes
        /// the stream first, so their positional arguments cannot be swapped between the two calls.
        /// </summary>
        PanelistImportResult ImportPanelist(int panelId, int importationId, char separator, Stream streamInput, int userId);
        PanelistImportResult UpdateImportPanelist(int panelId, int importationId, Stream streamInput, char separator, int userId);
        void ResetNonCommittingPanelistImports(int panelId, int comittingImportationId);
        void StartCommitImportation(int panelId, int importationId);
        void UpdateImportation(int panelId, int importationId, int size, PanelImportSummaryDTO summary);
        void UpdateImportationAfterValidation(int panelId, int importationId);
        void UpdateImportationBeforeCommit(int panelId, int importationId);
        void UpdateImportationStatus(int panelId, int importationId, ImportStatus status);
        void ValidateImportation(int panelId, int importationId);
    }
}
