/*
 * Stores panelist import batches and reports on them. It creates the import record with a Summary
 * JSON and the Analyzing status, and it bulk-copies parsed rows into a named table. Validation,
 * commit and cleanup run as stored procedures, while the Update methods recount the import's
 * Panelists rows back into that Summary JSON. One PanelContext, built in the constructor, serves
 * every Entity Framework read and write. Each stored-procedure call and bulk copy opens its own
 * SqlConnection from the same connection string, so that work is committed apart from the
 * context's SaveChanges.
 */
using Evsano.API.DTO;
using Evsano.API.Panel;
using Evsano.Data.DataGrid;
using Evsano.Framework.Configuration;
using Newtonsoft.Json;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Linq.Expressions;
using System.Transactions;
using Torrira.A4Panel.Core.Entities;
using Torrira.A4Panel.Core.Interfaces;
using Torrira.Diagnostic;

namespace Torrira.A4Panel.Data.Repository
{
    /// <summary>
    /// Each instance is tied to one connection string and one user id, and both are fixed when it
    /// is built.
    /// </summary>
    public class PanelistImportRepository : IPanelistImportRepository
    {
        private int userId;
        /// <summary>
        /// Used both to build the context and to open a fresh SqlConnection for every raw ADO.NET
        /// call in this class.
        /// </summary>
        private string connectionString;
        /// <summary>
        /// Shared by every Entity Framework method here. Entities it loads stay tracked, so each
        /// SaveChanges writes every pending change in this context, not only the one the calling
        /// method made.
        /// </summary>
        private PanelContext context;

        public PanelistImportRepository(string connectionString, int userId)
        {
            this.context = new PanelContext(connectionString);
            this.connectionString = connectionString;
            this.userId = userId;
        }

        /// <summary>
        /// Streams every row of the DataTable into tableName on a dedicated connection. Batch size
        /// comes from config and defaults to 1000 rows, so 2500 rows are sent as 1000, 1000 and
        /// 500. The timeout defaults to 900 seconds.
        /// </summary>
        public void ImportationBulkCopy(DataTable data, string tableName)
        {
            using (var sqlCon = new SqlConnection(connectionString))
            {
                sqlCon.Open();
                using (var bulkCopy = new SqlBulkCopy(sqlCon))
                {
                    bulkCopy.BatchSize = ConfigManager.ApplicationConfig.GetInt("PanelistImportBulkCopyBatchSize", 1000);
                    bulkCopy.BulkCopyTimeout = ConfigManager.ApplicationConfig.GetInt("SqlLongOperationTimeout", 900);
                    bulkCopy.DestinationTableName = tableName;

                    //mapping must be done with column name, cause column positions may be unordered when read from csv
                    foreach (DataColumn column in data.Columns)
                    {
                        // Each source column is mapped to a destination column with the same name.
                        // A DataTable column that has no same-named column in the table makes
                        // WriteToServer fail.
                        bulkCopy.ColumnMappings.Add(column.ColumnName, column.ColumnName);
                    }

                    bulkCopy.WriteToServer(data);
                }
            }
        }

        /// <summary>
        /// Inserts the import record in the Analyzing status with both timestamps set to the same
        /// UTC moment. The summary string is stored as given, and later Update methods deserialize
        /// it as PanelImportSummaryDTO. The method returns the Id the entity holds after
        /// SaveChanges.
        /// </summary>
        public int CreateImportation(int panelId, string filename, int size, string summary, int groupId)
        {
            var entity = new PanelistImport
            {
                Filename = filename,
                Status = (byte)ImportStatus.Analyzing,
                Size = size,
                Summary = summary,
                CreatedOn = DateTime.UtcNow,
                CreatedBy = this.userId,
                ModifiedOn = DateTime.UtcNow,
                ModifiedBy = this.userId,
                PanelId = panelId
            };
            // A groupId of zero or below means no group. A positive id that matches no group is
            // ignored, and the import is still created without one.
            if (groupId > 0)
            {
                var group = this.context.Groups.FirstOrDefault(g => g.Id == groupId);
                if (group != null)
                {
                    entity.Group = group;
                }
            }
            this.context.PanelistImports.Add(entity);
            this.context.SaveChanges();

            return entity.Id;
        }

        /// <summary>
        /// Matching on both ids keeps callers from reaching an importation of another panel. The
        /// method returns null when no row matches, and every caller then does nothing.
        /// </summary>
        private PanelistImport GetPanelistImport(int panelId, int importationId)
        {
            return this.context.PanelistImports.Where(x => x.Id == importationId && x.PanelId == panelId).FirstOrDefault();
        }

        /// <summary>
        /// Replaces the whole Summary with the serialized DTO and sets Size. A missing importation
        /// is a silent no-op.
        /// </summary>
        public void UpdateImportation(int panelId, int importationId, int size, PanelImportSummaryDTO summary)
        {
            var importation = GetPanelistImport(panelId, importationId);
            if (importation != null)
            {
                importation.Summary = JsonConvert.SerializeObject(summary);
                importation.Size = size;
                this.context.SaveChanges();
            }
        }

        /// <summary>
        /// The enum is stored as a byte in the Status column.
        /// </summary>
        public void UpdateImportationStatus(int panelId, int importationId, ImportStatus status)
        {
            var importation = GetPanelistImport(panelId, importationId);
            if (importation != null)
            {
                importation.Status = (byte)status;
                this.context.SaveChanges();
            }
        }

        /// <summary>
        /// Rebuilds the duplicate counts in the stored Summary from the current Panelists rows of
        /// this importation. Each count is a separate query counted in the database. Summary fields
        /// not set here keep their deserialized values, and a missing importation is a no-op.
        /// </summary>
        public void UpdateImportationAfterValidation(int panelId, int importationId)
        {
            var importation = GetPanelistImport(panelId, importationId);
            if (importation != null)
            {
                var summary = JsonConvert.DeserializeObject<PanelImportSummaryDTO>(importation.Summary);

                // Counts rows that are neither file nor panel duplicates by status and whose error
                // value is null or numerically below the FileDuplicate flag. For example, if
                // FileDuplicate were 8, an error value of 5 would count and 9 would not.
                summary.NoDuplicateCount =
                    this.context.Panelists.Where(x =>
                        x.PanelistImportId == importationId &&
                        (!x.ImportError.HasValue || x.ImportError.Value < (int)ImportPanelistErrorType.FileDuplicate) &&
                        x.Status != (byte)PanelistStatus.FileDuplicate &&
                        x.Status != (byte)PanelistStatus.PanelDuplicate).Count();

                // Identified file duplicates are rows that have both the FileDuplicate status and
                // the FileDuplicate bit set in ImportError.
                summary.FileDuplicatesIdentifiedCount =
                    this.context.Panelists.Where(x =>
                        x.PanelistImportId == importationId &&
                        x.Status == (byte)PanelistStatus.FileDuplicate &&
                        (x.ImportError.Value & (int)ImportPanelistErrorType.FileDuplicate) == (int)ImportPanelistErrorType.FileDuplicate &&
                        (x.ImportError.Value & (int)ImportPanelistErrorType.FileDuplicate) == (int)ImportPanelistErrorType.FileDuplicate
                    ).Count();

                // Suspected is whatever remains of the FileDuplicate status rows. If 10 rows have
                // that status and 4 carry the flag, it is 10 - 4 = 6. It therefore depends on the
                // identified count computed just above.
                summary.FileDuplicatesSuspectedCount =
                    this.context.Panelists.Where(x =>
                        x.PanelistImportId == importationId &&
                        x.Status == (byte)PanelistStatus.FileDuplicate
                    ).Count() - summary.FileDuplicatesIdentifiedCount;

                // Panel duplicates are split by resolution: those resolved as Merge count as
                // identified here, and every other resolution counts as suspected below.
                summary.PanelDuplicatesIdentifiedCount =
                    this.context.Panelists.Where(x =>
                        x.PanelistImportId == importationId &&
                        x.Status == (byte)PanelistStatus.PanelDuplicate &&
                        x.Resolution == (byte)PanelistResolution.Merge
                    ).Count();

                summary.PanelDuplicatesSuspectedCount =
                    this.context.Panelists.Where(x =>
                        x.PanelistImportId == importationId &&
                        x.Status == (byte)PanelistStatus.PanelDuplicate &&
                        x.Resolution != (byte)PanelistResolution.Merge
                    ).Count();

                importation.Summary = JsonConvert.SerializeObject(summary);
                this.context.SaveChanges();
            }
        }

        /// <summary>
        /// Records the final outcome counts in the Summary and moves the importation to Committing.
        /// Both changes go out in one SaveChanges, so the new status is never saved without the new
        /// counts.
        /// </summary>
        public void UpdateImportationBeforeCommit(int panelId, int importationId)
        {
            var importation = GetPanelistImport(panelId, importationId);
            if (importation != null)
            {
                var summary = JsonConvert.DeserializeObject<PanelImportSummaryDTO>(importation.Summary);

                // Both the Add and the Create resolutions count as created panelists.
                summary.CreatedPanelistsCount =
                        this.context.Panelists.Where(x =>
                        x.PanelistImportId == importationId &&
                        (x.Resolution == (byte)PanelistResolution.Add || x.Resolution == (byte)PanelistResolution.Create)).Count();

                summary.MergedPanelistsCount =
                    this.context.Panelists.Where(x =>
                        x.PanelistImportId == importationId &&
                        x.Resolution == (byte)PanelistResolution.Merge).Count();

                // Final duplicate counts include only rows resolved as Ignored, taken separately
                // for each duplicate status.
                summary.FileDuplicatesFinalCount =
                        this.context.Panelists.Where(x =>
                        x.PanelistImportId == importationId &&
                        x.Status == (byte)PanelistStatus.FileDuplicate &&
                        x.Resolution == (byte)PanelistResolution.Ignored).Count();

                summary.PanelDuplicatesFinalCount =
                    this.context.Panelists.Where(x =>
                        x.PanelistImportId == importationId &&
                        x.Status == (byte)PanelistStatus.PanelDuplicate &&
                        x.Resolution == (byte)PanelistResolution.Ignored).Count();

                importation.Summary = JsonConvert.SerializeObject(summary);
                importation.Status = (byte)ImportStatus.Committing;
                this.context.SaveChanges();
            }
        }

        /// <summary>
        /// Runs the commit-start procedure for this panel, importation and user on its own
        /// connection. The timeout comes from the shared SqlLongOperationTimeout setting, 900
        /// seconds by default.
        /// </summary>
        public void StartCommitImportation(int panelId, int importationId)
        {
            //Use SP to handle remaining checks and validations
            using (var sqlCon = new SqlConnection(connectionString))
            using (var sqlCmd = new SqlCommand("VX_sp_CommitImportationStart", sqlCon))
            {
                sqlCmd.CommandTimeout = ConfigManager.ApplicationConfig.GetInt("SqlLongOperationTimeout", 900);
                sqlCmd.CommandType = CommandType.StoredProcedure;
                sqlCmd.Parameters.AddWithValue("@panelId", panelId);
                sqlCmd.Parameters.AddWithValue("@importationId", importationId);
                sqlCmd.Parameters.AddWithValue("@userId", userId);
                sqlCon.Open();
                sqlCmd.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Runs the commit-end procedure with the same three parameters and timeout as the start
        /// call.
        /// </summary>
        public void EndCommitImportation(int panelId, int importationId)
        {
            //Use SP to handle remaining checks and validations
            using (var sqlCon = new SqlConnection(connectionString))
            using (var sqlCmd = new SqlCommand("VX_sp_CommitImportationEnd", sqlCon))
            {
                sqlCmd.CommandTimeout = ConfigManager.ApplicationConfig.GetInt("SqlLongOperationTimeout", 900);
                sqlCmd.CommandType = CommandType.StoredProcedure;
                sqlCmd.Parameters.AddWithValue("@panelId", panelId);
                sqlCmd.Parameters.AddWithValue("@importationId", importationId);
                sqlCmd.Parameters.AddWithValue("@userId", userId);
                sqlCon.Open();
                sqlCmd.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Runs the commit procedure over a range of panelist ids given by startPanelistId and
        /// endPanelistId. GetImportationFirstPanelist and GetImportationLastPanelist return the
        /// lowest and highest such ids for an importation.
        /// </summary>
        public void CommitImportation(int panelId, int importationId, int startPanelistId, int endPanelistId)
        {
            //Use SP to handle remaining checks and validations
            using (var sqlCon = new SqlConnection(connectionString))
            using (var sqlCmd = new SqlCommand("VX_sp_CommitImportation", sqlCon))
            {
                sqlCmd.CommandTimeout = ConfigManager.ApplicationConfig.GetInt("SqlLongOperationTimeout", 900);
                sqlCmd.CommandType = CommandType.StoredProcedure;
                sqlCmd.Parameters.AddWithValue("@panelId", panelId);
                sqlCmd.Parameters.AddWithValue("@importationId", importationId);
                sqlCmd.Parameters.AddWithValue("@userId", userId);
                sqlCmd.Parameters.AddWithValue("@startPanelistId", startPanelistId);
                sqlCmd.Parameters.AddWithValue("@endPanelistId", endPanelistId);
                sqlCon.Open();
                sqlCmd.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Runs the validation procedure for the importation. Unlike the commit calls, it passes no
        /// user id.
        /// </summary>
        public void ValidateImportation(int panelId, int importationId)
        {
            //Use SP to handle remaining checks and validations
            using (var sqlCon = new SqlConnection(connectionString))
            using (var sqlCmd = new SqlCommand("VX_sp_ValidationImportation", sqlCon))
            {
                sqlCmd.CommandTimeout = ConfigManager.ApplicationConfig.GetInt("SqlLongOperationTimeout", 900);
                sqlCmd.CommandType = CommandType.StoredProcedure;
                sqlCmd.Parameters.AddWithValue("@panelId", panelId);
                sqlCmd.Parameters.AddWithValue("@importationId", importationId);
                sqlCon.Open();
                sqlCmd.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Returns the lowest panelist id of the importation within the panel. FirstOrDefault on an
        /// int gives 0 when the importation has no panelists.
        /// </summary>
        public int GetImportationFirstPanelist(int panelId, int importationId)
        {
            return this.context.Panelists.Where(x => x.Panel.Id == panelId && x.PanelistImportId == importationId).OrderBy(x => x.Id).Select(x => x.Id).FirstOrDefault();
        }

        /// <summary>
        /// Returns the highest id under the same filter, and 0 when there are none.
        /// </summary>
        public int GetImportationLastPanelist(int panelId, int importationId)
        {
            return this.context.Panelists.Where(x => x.Panel.Id == panelId && x.PanelistImportId == importationId).OrderByDescending(x => x.Id).Select(x => x.Id).FirstOrDefault();
        }

        /// <summary>
        /// Deletes the importations whose ids are listed and that belong to the panel. Ids that are
        /// unknown or belong to another panel are skipped. ToArray loads the records before the
        /// loop, so removing them does not disturb the query being enumerated.
        /// </summary>
        public void DeletePanelistImports(int panelId, int[] ids)
        {
            foreach (var importation in this.context.PanelistImports.Where(x => x.PanelId == panelId && ids.Contains(x.Id)).ToArray())
            {
                //delete from staging Panelist table where PanelistImportId = x.Id and panelId = x.PanelId
                try
                {
                    // The cleanup procedure runs and commits on its own connection before
                    // SaveChanges. If SaveChanges later fails, the staging rows are already gone
                    // while the import records remain.
                    CleanupImportationPanelist(panelId, importation.Id);
                }
                catch (Exception ex)
                {
                    // A cleanup failure is logged and swallowed, and the import record is still
                    // removed.
                    Logger.Error(ex);
                }
                this.context.PanelistImports.Remove(importation);
            }

            // One SaveChanges deletes every removed record together.
            this.context.SaveChanges();
        }

        private void CleanupImportationPanelist(int panelId, int importationId)
        {
            //Use SP to handle remaining checks and validations
            using (var sqlCon = new SqlConnection(connectionString))
            using (var sqlCmd = new SqlCommand("VX_sp_CleanupImportationPanelist", sqlCon))
            {
                sqlCmd.CommandTimeout = ConfigManager.ApplicationConfig.GetInt("SqlLongOperationTimeout", 900);
                sqlCmd.CommandType = CommandType.StoredProcedure;
                sqlCmd.Parameters.AddWithValue("@panelId", panelId);
                sqlCmd.Parameters.AddWithValue("@importationId", importationId);
                sqlCon.Open();
                sqlCmd.ExecuteNonQuery();
            }
        }
        /// <summary>
        /// The panelist lookup runs at once. The returned sequence is lazy, so its attribute
        /// queries run only when it is enumerated, and this context must still be alive then.
        /// </summary>
        public IEnumerable<ImportPanelistErrorDTO> GetPanelistImportErrors(int panelistId)
        {
            var panelist = this.context.Panelists.FirstOrDefault(p => p.Id == panelistId);

            return GetPanelistImportErrors(panelist);
        }
        private IEnumerable<ImportPanelistErrorDTO> GetPanelistImportErrors(Panelist panelist)
        {

            // ImportError is a bit mask, and null is treated as 0, meaning no error bits.
            var panelistErrors = panelist.ImportError.GetValueOrDefault();
            if (panelistErrors > 0)
            {
                // Yields one entry for each defined error type whose bits are all set. An error
                // value of 6, for example, yields entries for the types valued 2 and 4.
                foreach (ImportPanelistErrorType errorType in Enum.GetValues(typeof(ImportPanelistErrorType)))
                {
                    var attributes = Enumerable.Empty<string>();
                    if (PanelistHasError(panelistErrors, errorType))
                    {
                        if (errorType == ImportPanelistErrorType.AttributeEmpty)
                        {
                            // For an empty-attribute error, it lists the names of required
                            // attributes whose stored value is an empty string.
                            attributes = this.context.PanelistAttributes.Where(x => x.PanelistId == panelist.Id && x.AttributeDefinition.IsRequired && x.Value == String.Empty).Select(x => x.AttributeDefinition.Name).ToArray();
                        }
                        else if (errorType == ImportPanelistErrorType.AttributeInvalid)
                        {
                            // For an invalid-attribute error, it lists attributes whose stored
                            // value is null, formatted as Name="ImportValue". For example, Age
                            // with an import value of abc gives Age="abc", and a null import value
                            // gives Age="".
                            attributes = this.context.PanelistAttributes.Where(x => x.PanelistId == panelist.Id && x.Value == null).Select(x => x.AttributeDefinition.Name + "=\"" + (x.ImportValue ?? "") + "\"").ToArray();
                        }
                        yield return new ImportPanelistErrorDTO { ErrorType = errorType, Attributes = attributes };
                    }
                }
            }
            else if (panelist.Status == (byte)PanelistStatus.FileDuplicate)
            {
                yield return new ImportPanelistErrorDTO { ErrorType = ImportPanelistErrorType.FileDuplicate, Attributes = new string[] { "##ImportPanelistErrorType_FileDuplicate##" } }; //stored in resx
            }
            else if (panelist.Status == (byte)PanelistStatus.PanelDuplicate)
            {
                yield return new ImportPanelistErrorDTO { ErrorType = ImportPanelistErrorType.PanelDuplicate, Attributes = new string[] { "##ImportPanelistErrorType_PanelDuplicate##" } }; //stored in resx
            }
        }

        /// <summary>
        /// Lists the importation's panelists with one status, sorted by the column named in
        /// sortColumn. ToArray runs the query before returning.
        /// </summary>
        public IEnumerable<ImportedPanelistDTO> GetImportedPanelistsDTOs(int importationId, PanelistStatus status, string sortColumn, bool sortAsc)
        {
            var query = this.context.Panelists.Where(x => x.PanelistImport.Id == importationId && x.Status == (byte)status)
                        .Select(x => new ImportedPanelistDTO { Id = x.Id, Email = x.Email, FirstName = x.FirstName, LastName = x.LastName, Status = (PanelistStatus)x.Status, Resolution = (PanelistResolution)x.Resolution });
            return query.OrderBy(sortColumn, sortAsc).ToArray();
        }

        /// <summary>
        /// Returns the same projection as a paged grid result through DataTableHelper, with "Id"
        /// passed as its sort column.
        /// </summary>
        public DataTableResultDTO GetImportedPanelists(int importationId, PanelistStatus status, DataTableParamsDTO tableParams)
        {
            var query = this.context.Panelists.Where(x => x.PanelistImport.Id == importationId && x.Status == (int)status)
                        .Select(x => new ImportedPanelistDTO { Id = x.Id, Email = x.Email, FirstName = x.FirstName, LastName = x.LastName, Status = (PanelistStatus)x.Status, Resolution = (PanelistResolution)x.Resolution });
            return DataTableHelper.GetDataTableResult(tableParams, query, false, "Id", true);
        }

        /// <summary>
        /// True only when every bit of errorType is present. For errors 5 (binary 101), type 4
        /// gives true and type 2 gives false.
        /// </summary>
        private bool PanelistHasError(int errorCodes, ImportPanelistErrorType errorType)
        {
            return (errorCodes & (int)errorType) == (int)errorType;
        }

        /// <summary>
        /// Uses the same projection as the paged list, so details and list rows carry the same
        /// fields.
        /// </summary>
        public PanelistImportDTO GetPanelistImportDetails(int importationId)
        {
            // Null when no importation has this id.
            return GetPanelistImportsQuery(this.context.PanelistImports.Where(pi => pi.Id == importationId)).FirstOrDefault();
        }

        /// <summary>
        /// Lists all importations of a panel as a grid result through DataTableHelper, sorted on
        /// the DTO's Id property.
        /// </summary>
        public DataTableResultDTO GetPanelistImports(int panelId, DataTableParamsDTO tableParams)
        {
            var query = GetPanelistImportsQuery(this.context.PanelistImports.Where(pi => pi.PanelId == panelId));
            return DataTableHelper.GetDataTableResult(tableParams, query, false, nameof(PanelistImportDTO.Id), true);
        }

        /// <summary>
        /// The importations with their group and the names of the users who created and last changed them.
        /// </summary>
        private IQueryable<PanelistImportDTO> GetPanelistImportsQuery(IQueryable<PanelistImport> imports)
        {
            // Both user joins are left joins through DefaultIfEmpty. An importation whose creator
            // or modifier has no user row still appears, with CreatedById set to 0 and the user
            // names set to null.
            return from pi in imports
                   join c in this.context.Users on pi.CreatedBy equals c.Id into created
                   from createdBy in created.DefaultIfEmpty()
                   join m in this.context.Users on pi.ModifiedBy equals m.Id into modified
                   from modifiedBy in modified.DefaultIfEmpty()
                   select new PanelistImportDTO
                   {
                       Id = pi.Id,
                       Filename = pi.Filename,
                       PanelId = pi.PanelId,
                       Status = (ImportStatus)pi.Status,
                       Size = pi.Size,
                       Group = pi.Group == null ? null : pi.Group.Name,
                       CreatedOn = pi.CreatedOn,
                       CreatedById = createdBy == null ? 0 : createdBy.Id,
                       CreatedBy = createdBy == null ? null : createdBy.UserName,
                       ModifiedOn = pi.ModifiedOn,
                       ModifiedBy = modifiedBy == null ? null : modifiedBy.UserName
                   };
        }

        /// <summary>
        /// A lighter list that joins only the creating user. PanelId, Group, the dates and
        /// ModifiedBy stay at their defaults. ToList runs the query before returning.
        /// </summary>
        public IEnumerable<PanelistImportDTO> GetPanelistImports(int panelId)
        {
            return
                this.context.PanelistImports.Where(pi => pi.PanelId == panelId).
                GroupJoin(this.context.Users,
                    pi => pi.CreatedBy,
                    createdBy => createdBy.Id,
                    (pi, cusr) => new { pi, cusr }).
                SelectMany(
                    h => h.cusr.DefaultIfEmpty(),
                    (h, createdBy) => new PanelistImportDTO
                    {
                        Id = h.pi.Id,
                        Filename = h.pi.Filename,
                        Status = (ImportStatus)h.pi.Status,
                        Size = h.pi.Size,
                        CreatedBy = createdBy.UserName,
                        CreatedById = createdBy == null ? 0 : createdBy.Id
                    }).
                ToList();

        }
    }
}
