/*
 * Runs the panelist importations of a panel. Most calls go straight to IPanelistImportRepository.
 * Uploaded delimited files are parsed here before their rows are handed to PanelistImportHelper.
 * For an import or an update, the stream is wrapped in a reader and the separator becomes a
 * quote-aware split regex. The header line is then read and split, so the helper gets a reader
 * already past the header. The status calls, such as StartCommitImportation, EndCommitImportation
 * and ResetNonCommittingPanelistImports, change state that only the repository holds, and no call
 * order is enforced here.
 */
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using Evsano.API.DTO;
using Evsano.API.Exceptions;
using Evsano.API.Panel;
using Evsano.Data.Facades.Licensing;
using Evsano.Framework.Utilities;
using Torrira.A4Panel.Core.Interfaces;

namespace Torrira.A4Panel.Services
{
    /// <summary>
    /// The panelist importations of a panel: the files read into panelists (through the import helper), their
    /// validation and commit steps and their statuses, kept by the import repository.
    /// </summary>
    public class PanelistImportService : IPanelistImportService
    {
        /// <summary>
        /// Backs every forwarding method and the status reset. The constructor hands the same
        /// instance to the helper, so this class and the helper work on one store.
        /// </summary>
        private IPanelistImportRepository panelistImportRepository;
        /// <summary>
        /// Built once in the constructor. panelistService, panelistAttributeService and
        /// licenseFacade reach this class only through this helper and are not kept as fields.
        /// </summary>
        private PanelistImportHelper importHelper;
        private IPanelService panelService;
        private IPanelAttributeService panelAttributeService;

        public PanelistImportService(IPanelService panelService, IPanelistService panelistService, IPanelistImportRepository repository, IPanelAttributeService panelAttributeService, IPanelistAttributeService panelistAttributeService, ILicenseFacade licenseFacade)
        {
            this.panelistImportRepository = repository;
            this.panelService = panelService;
            this.panelAttributeService = panelAttributeService;
            this.importHelper = new PanelistImportHelper(repository, panelistService, panelService, panelAttributeService, panelistAttributeService, licenseFacade);
        }

        public void CommitImportation(int panelId, int importationId, int startPanelistId, int endPanelistId)
        {
            this.panelistImportRepository.CommitImportation(panelId, importationId, startPanelistId, endPanelistId);
        }

        /// <summary>
        /// Returns the repository's int result from CreateImportation unchanged.
        /// </summary>
        public int CreateImportationResult(int panelId, int userId, string filename, int size, string summary, int groupId)
        {
            return this.panelistImportRepository.CreateImportation(panelId, filename, size, summary, groupId);
        }

        public void DeletePanelistImports(int panelId, int[] ids)
        {
            this.panelistImportRepository.DeletePanelistImports(panelId, ids);
        }

        public void EndCommitImportation(int panelId, int importationId)
        {
            this.panelistImportRepository.EndCommitImportation(panelId, importationId);
        }

        public int GetImportationFirstPanelist(int panelId, int importationId)
        {
            return this.panelistImportRepository.GetImportationFirstPanelist(panelId, importationId);
        }

        public DataTableResultDTO GetImportedPanelists(int importationId, PanelistStatus status, DataTableParamsDTO tableParams)
        {
            return this.panelistImportRepository.GetImportedPanelists(importationId, status, tableParams);
        }

        public PanelistImportDTO GetPanelistImportDetails(int importationId)
        {
            return this.panelistImportRepository.GetPanelistImportDetails(importationId);
        }

        public IEnumerable<ImportPanelistErrorDTO> GetPanelistImportErrors(int panelistId)
        {
            return this.panelistImportRepository.GetPanelistImportErrors(panelistId);
        }

        public DataTableResultDTO GetPanelistImports(int panelId, DataTableParamsDTO tableParams)
        {
            return this.panelistImportRepository.GetPanelistImports(panelId, tableParams);
        }

        public IEnumerable<PanelistImportDTO> GetPanelistImports(int panelId)
        {
            return this.panelistImportRepository.GetPanelistImports(panelId);
        }

        public void ImportationBulkCopy(DataTable data, string tableName)
        {
            this.panelistImportRepository.ImportationBulkCopy(data, tableName);
        }

        /// <summary>
        /// Gives the same repository result as GetImportationFirstPanelist when called with the
        /// same arguments.
        /// </summary>
        public int ImportationFirstPanelist(int panelId, int importationId)
        {
            return this.panelistImportRepository.GetImportationFirstPanelist(panelId, importationId);
        }

        public int ImportationLastPanelist(int panelId, int importationId)
        {
            return this.panelistImportRepository.GetImportationLastPanelist(panelId, importationId);
        }

        /// <summary>
        /// Reads the panelists of a delimited file into the importation. Its first line names the columns, which
        /// must hold the panel's required fields and required attributes.
        /// </summary>
        public PanelistImportResult ImportPanelist(int panelId, int importationId, char separator, Stream streamInput, int userId)
        {
            // The reader decodes with Encoding.Default unless the file starts with a byte-order
            // mark, which StreamReader checks by default. Disposing the reader at the end of the
            // block also disposes streamInput.
            using (var reader = new StreamReader(streamInput, Encoding.Default))
            {
                Regex splitLineRegex = GetSplitLineRegex(separator);
                // The header is read before anything else, which leaves the reader on the first
                // data line, and that is where ProcessPanelistImport carries on.
                string[] headerItems = ReadHeader(reader, splitLineRegex);
                PanelAttributeDTO[] attributes = this.panelAttributeService.GetPanelAttributes(panelId);
                // Only the names of required attributes are checked against the header. The full
                // attributes array still goes to the helper for row processing.
                string[] requiredAttributes = attributes.Where(a => a.IsRequired).Select(a => a.Name).ToArray();
                // The check runs before any data row is read. A header that lacks a required field
                // or a required attribute name fails the whole file with
                // PanelistMissingRequiredFieldsException.
                if (!this.importHelper.ValidateImportRequiredFields(this.panelService.GetRequiredFields(panelId), requiredAttributes, headerItems))
                {
                    throw new PanelistMissingRequiredFieldsException();
                }
                return this.importHelper.ProcessPanelistImport(panelId, importationId, headerItems, attributes, reader, splitLineRegex, userId);
            }
        }

        /// <summary>
        /// Reads the changes of existing panelists from a delimited file whose first line names the columns.
        /// </summary>
        public PanelistImportResult UpdateImportPanelist(int panelId, int importationId, Stream streamInput, char separator, int userId)
        {
            using (var reader = new StreamReader(streamInput, Encoding.Default))
            {
                Regex splitLineRegex = GetSplitLineRegex(separator);
                string[] headerItems = ReadHeader(reader, splitLineRegex);
                // Unlike ImportPanelist, no required-field check is made here. The helper gets the
                // split header and the reader positioned after it.
                return this.importHelper.ProcessPanelistUpdate(panelId, importationId, reader, headerItems, splitLineRegex, userId);
            }
        }

        /// <summary>
        /// Once an importation is being committed, the panel's other validated importations are validated again,
        /// as the panelists they were checked against change.
        /// </summary>
        public void ResetNonCommittingPanelistImports(int panelId, int comittingImportationId)
        {
            // ToArray reads the whole list before any status is written. Example: imports 4
            // (Validated), 5 (the committing one) and 6 (NeedsValidation) leave only 4 set to
            // NeedsValidation.
            foreach (var import in this.panelistImportRepository.GetPanelistImports(panelId).Where(i => i.Id != comittingImportationId && i.Status == ImportStatus.Validated).ToArray())
            {
                this.panelistImportRepository.UpdateImportationStatus(panelId, import.Id, ImportStatus.NeedsValidation);
            }
        }

        public void StartCommitImportation(int panelId, int importationId)
        {
            this.panelistImportRepository.StartCommitImportation(panelId, importationId);
        }

        public void UpdateImportation(int panelId, int importationId, int size, PanelImportSummaryDTO summary)
        {
            this.panelistImportRepository.UpdateImportation(panelId, importationId, size, summary);
        }

        public void UpdateImportationAfterValidation(int panelId, int importationId)
        {
            this.panelistImportRepository.UpdateImportationAfterValidation(panelId, importationId);
        }

        public void UpdateImportationBeforeCommit(int panelId, int importationId)
        {
            this.panelistImportRepository.UpdateImportationBeforeCommit(panelId, importationId);
        }

        public void UpdateImportationStatus(int panelId, int importationId, ImportStatus status)
        {
            this.panelistImportRepository.UpdateImportationStatus(panelId, importationId, status);
        }

        public void ValidateImportation(int panelId, int importationId)
        {
            this.panelistImportRepository.ValidateImportation(panelId, importationId);
        }

        /// <summary>
        /// Splits a line on the separator where it stands outside quoted text.
        /// </summary>
        private static Regex GetSplitLineRegex(char separator)
        {
            // A separator matches only when the rest of the line holds an even number of quote
            // characters, that is, when it is outside quotes. Example with ',': the line a,"b,c",d
            // gives a, "b,c" and d, because the comma inside the quotes has one quote after it.
            // Each call builds a new Regex instance.
            return new Regex(Regex.Escape(separator.ToString()) + "(?=(?:[^\"]*\"[^\"]*\")*(?![^\"]*\"))", RegexOptions.Compiled);
        }

        private static string[] ReadHeader(StreamReader reader, Regex splitLineRegex)
        {
            // ReadLine returns null on an empty stream. That case, like a blank first line, throws
            // the missing-fields exception before any panel data is fetched.
            string header = reader.ReadLine();
            if (string.IsNullOrWhiteSpace(header))
            {
                throw new PanelistMissingRequiredFieldsException();
            }
            // Each name is trimmed before CsvHelper.UnescapeCSVField, so spaces around a quoted
            // column name are dropped before unescaping.
            return splitLineRegex.Split(header).Select(p => CsvHelper.UnescapeCSVField(p.Trim())).ToArray();
        }
    }
}
