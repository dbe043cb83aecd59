/*
 * Manages a survey's quota strata: the Quota rows, the per-user UserQuota rows for offline users,
 * the QUOTAS installation settings, and the counters that show how many respondents match each
 * stratum's criterion. Most writes go through the shared UnitOfWork and end with SaveChanges, then
 * invalidate the cached quotas calculator for this client and survey, then write change-log
 * entries. Bulk paths use raw SQL, stored procedures or SqlBulkCopy on their own connections
 * instead. The row with QuotaId 0 acts as the global quota, whose objective is the base for
 * percentage objectives. Criteria are checked by StrataEquationParser, and counters come from a
 * RespondentFilter query or from a queued recalculation task.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Text.RegularExpressions;
using System.Web;
using Evsano.API;
using Evsano.API.DTO;
using Evsano.API.Entities;
using Evsano.API.Enums;
using Evsano.API.Enums.Client;
using Evsano.API.Exceptions;
using Evsano.API.Survey;
using Evsano.Data.DataGrid;
using Evsano.Data.Respondent;
using Evsano.Data.SurveyDataModel;
using Evsano.Framework;
using Evsano.Framework.StateManagement;
using Evsano.Framework.Utilities;
using Evsano.Model.ClientDatabase;
using Evsano.Model.SurveyData;
using Evsano.Resources;
using Torrira.Diagnostic;

namespace Evsano.Data.Facades.Survey
{
    public class QuotaFacade : SurveyDataContextFacade
    {
        /// <summary>
        /// Entity-level access to Quotas, UserQuotas and Installations. Every UnitOfWork change in
        /// this class stays pending until one of the methods calls SaveChanges.
        /// </summary>
        private IUnitOfWork UnitOfWork { get; set; }

        public QuotaFacade(DataContext context, IUnitOfWork unitOfWork) : base(context)
        {
            UnitOfWork = unitOfWork;
        }

        /// <summary>
        /// Runs on the caller's open connection and transaction, so the caller must open the
        /// connection and commit or roll back. IDENTITY_INSERT is switched on around the insert so
        /// the imported quotaId is written as the row's identity value. With deleteExisting, rows
        /// with the same stratum number are removed first in the same batch. OutOfSync is written
        /// as 1, which marks the new row as needing a counter recalculation.
        /// </summary>
        public void AddStrataFromImport(SqlConnection connection, SqlTransaction transaction, bool deleteExisting, int userId, int quotaId, int quotaStratum, string criterion, string label, double? quotaValue, int? status, string variables)
        {

            Logger.Trace("AddStrataFromImport");

            try
            {
                var query = string.Empty;
                // The two batches differ only in the leading DELETE. Online and frequency start at
                // 0, the last update is null and the parser query is empty.
                if (deleteExisting)
                {
                    query = "DELETE FROM[Quota] WHERE QtStratum = @quotaStratum;SET IDENTITY_INSERT [Quota] ON; INSERT INTO [Quota] (QtQuotaId, QtStratum , QtCriterion, QtLabel, projectId, modifiedBy, modified, CreatedBy, CreationDate, QtVariables, OutOfSync, QtQuota, QtOnline, QtFrequence, QtStatus, QtLastUpDate, QtParserQuery) VALUES (@QtQuotaId, @quotaStratum, @QtCriterion, @QtLabel, @SurveyId, @userId, GETUTCDATE(), @userId, GETUTCDATE(), @variables, 1, @quotaValue, 0, 0, @status, null, ''); SET IDENTITY_INSERT [Quota] OFF; ";
                }
                else
                {
                    query = "SET IDENTITY_INSERT [Quota] ON; INSERT INTO [Quota] (QtQuotaId, QtStratum , QtCriterion, QtLabel, projectId, modifiedBy, modified, CreatedBy, CreationDate, QtVariables, OutOfSync, QtQuota, QtOnline, QtFrequence, QtStatus, QtLastUpDate, QtParserQuery) VALUES (@QtQuotaId, @quotaStratum, @QtCriterion, @QtLabel, @SurveyId, @userId, GETUTCDATE(), @userId, GETUTCDATE(), @variables, 1, @quotaValue, 0, 0, @status, null, ''); SET IDENTITY_INSERT [Quota] OFF; ";
                }
                using (var command = new SqlCommand(query, connection, transaction))
                {
                    command.Parameters.AddWithValue("@QtQuotaId", quotaId);
                    command.Parameters.AddWithValue("@quotaStratum", quotaStratum);
                    command.Parameters.AddWithValue("@QtCriterion", criterion);
                    // Only the label passes through InputSanitizer. The criterion and variables
                    // are stored exactly as given.
                    command.Parameters.AddWithValue("@QtLabel", InputSanitizer.SanitizeRequestInput(label));
                    command.Parameters.AddWithValue("@SurveyId", SurveyId);
                    command.Parameters.AddWithValue("@userId", userId);
                    command.Parameters.AddWithValue("@variables", variables);
                    command.Parameters.AddWithValue("@quotaValue", quotaValue);
                    command.Parameters.AddWithValue("@status", status);
                    command.ExecuteNonQuery();
                }

                // Runs after the insert so the next quotas calculation cannot reuse counters
                // cached before the import.
                InvalidateQuotasCalculatorCache();
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                throw;
            }
        }

        /// <summary>
        /// Opens its own connection to the project database and hands the recount to the
        /// VX_sp_RecalculateStratum stored procedure. No entity in the UnitOfWork is refreshed, so
        /// Quota entities already loaded still hold their old counters.
        /// </summary>
        public void CalculateStratumCounters(int quotaId, string parserQuery)
        {
            Logger.Trace(quotaId, null, "CalculateStratumCounters parserQuery={0}", parserQuery);
            try
            {
                using (var connection = DataContext.Config.GetProjectDatabaseConnection(ClientId, SurveyId))
                {
                    using (var command = new SqlCommand("VX_sp_RecalculateStratum", connection))
                    {
                        command.CommandType = CommandType.StoredProcedure;
                        command.Parameters.AddWithValue("@QuotaId", quotaId);
                        command.Parameters.AddWithValue("@ParserQuery", parserQuery);
                        connection.Open();
                        command.ExecuteNonQuery();
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                throw;
            }
        }

        /// <summary>
        /// Each flag is true only if some QUOTAS row with that name (compared case-insensitively)
        /// has a value other than "0". A missing row gives false, never null. For example,
        /// QUOTASACTIFS = "2" counts as active.
        /// </summary>
        public QuotaSettingsDTO GetSettings()
        {
            var installations = UnitOfWork.Installations.Where(x => x.INSSECTION == "QUOTAS").ToArray();
            var result = new QuotaSettingsDTO
            {
                Active = installations.Any(x => x.INSIDENT.Equals("QUOTASACTIFS", StringComparison.CurrentCultureIgnoreCase) && x.INSVALUE != "0"),
                InPercent = installations.Any(x => x.INSIDENT.Equals("QUOTASINPURCENT", StringComparison.CurrentCultureIgnoreCase) && x.INSVALUE != "0"),
                Synchronize = installations.Any(x => x.INSIDENT.Equals("QUOTASSYNCHRONIZE", StringComparison.CurrentCultureIgnoreCase) && x.INSVALUE != "0"),
            };

            // ClosedStrataRule stays null when the row is missing, blank or not an integer.
            // Otherwise the integer is narrowed to a byte before the enum cast.
            var strataRule = installations.FirstOrDefault(x => x.INSIDENT.Equals("CAPICLOSEDSTRATARULE", StringComparison.CurrentCultureIgnoreCase));
            if (strataRule != null && !string.IsNullOrWhiteSpace(strataRule.INSVALUE))
            {
                int closedStrataRule;
                if (int.TryParse(strataRule.INSVALUE, out closedStrataRule))
                {
                    result.ClosedStrataRule = (ClosedStrataRule)(byte)closedStrataRule;
                }
            }

            return result;
        }

        /// <summary>
        /// Only settings that carry a value are written, and each one adds its own change-log
        /// entry. Because UpdateSetting saves, every setting is committed on its own. A failure on
        /// the third setting leaves the first two stored.
        /// </summary>
        public void UpdateSettings(int userId, QuotaSettingsDTO settings)
        {
            if (settings.Active.HasValue)
            {
                UpdateSetting(userId, "QUOTASACTIFS", settings.Active.Value ? "1" : "0");
                Context.ChangeLog.AppendUpdateChangeLog(SurveyId, userId, ChangeLogObjectType.Quotas, 0, string.Format("{0}({1})", Labels.QuotaStatus, settings.Active.Value ? Labels.Active : Labels.Inactive));
            }

            if (settings.InPercent.HasValue)
            {
                UpdateSetting(userId, "QUOTASINPURCENT", settings.InPercent.Value ? "1" : "0");
                Context.ChangeLog.AppendUpdateChangeLog(SurveyId, userId, ChangeLogObjectType.Quotas, 0, string.Format("{0}({1})", Labels.InPercent, settings.InPercent.Value ? Labels.Active : Labels.Inactive));
            }

            if (settings.Synchronize.HasValue)
            {
                UpdateSetting(userId, "QUOTASSYNCHRONIZE", settings.Synchronize.Value ? "1" : "0");
                Context.ChangeLog.AppendUpdateChangeLog(SurveyId, userId, ChangeLogObjectType.Quotas, 0, string.Format("{0}({1})", Labels.SynchronizeQuotas, settings.Synchronize.Value ? Labels.Active : Labels.Inactive));
            }

            if (settings.ClosedStrataRule.HasValue)
            {
                // The enum is stored through ToValueString. GetSettings reads it back with
                // int.TryParse, so the stored text must be numeric for the value to be read back.
                UpdateSetting(userId, "CAPICLOSEDSTRATARULE", settings.ClosedStrataRule.Value.ToValueString());
                Context.ChangeLog.AppendUpdateChangeLog(SurveyId, userId, ChangeLogObjectType.Quotas, 0, string.Format("{0}({1})", Labels.ClosedStrataRule, settings.ClosedStrataRule.Value.ToValueString()));
            }
        }

        /// <summary>
        /// Updates the QUOTAS installation row with this name, or creates it if it does not exist.
        /// It stamps the modifier and the UTC time and saves at once.
        /// </summary>
        private void UpdateSetting(int userId, string name, string value)
        {
            var installation = UnitOfWork.Installations.FirstOrDefault(x => x.INSSECTION == "QUOTAS" && x.INSIDENT == name);
            if (installation == null)
            {
                installation = new Installation
                {
                    INSSECTION = "QUOTAS",
                    INSIDENT = name
                };
                UnitOfWork.Installations.Add(installation);
            }

            installation.INSVALUE = value;
            installation.modifiedBy = userId;
            installation.modified = DateTime.UtcNow;

            UnitOfWork.SaveChanges();
        }

        /// <summary>
        /// The stratum with Id 0 is the survey-wide quota. The projection runs before the filter,
        /// so the query returns null when no such row exists.
        /// </summary>
        public StratumDTO GetGlobalQuota()
        {
            return UnitOfWork.Quotas.Select(q => new StratumDTO
            {
                Id = q.QuotaId,
                Position = q.StratumId,
                Status = q.Status,
                StatusEnum = (QuotaStatus?)q.Status,
                Objective = (int?)q.Objective,
                Completed = (int?)q.Frequence,
                Unused = q.Unused,
                ToDo = (int?)q.Todo
            }).FirstOrDefault(q => q.Id == 0);
        }

        /// <summary>
        /// The global objective is read once, before the strata query is built, and is used only
        /// when it is positive. A zero or missing global quota leaves ObjectivePercentage null for
        /// every stratum. The returned query also contains the global row itself.
        /// </summary>
        private IQueryable<StratumDTO> GetStrataQuery()
        {
            var globalQuota = GetGlobalQuota();
            double? globalObjective = null;
            if (globalQuota != null && globalQuota.Objective > 0)
            {
                globalObjective = globalQuota.Objective;
            }
            return from q in UnitOfWork.Quotas
                   select new StratumDTO
                   {
                       Id = q.QuotaId,
                       Position = q.StratumId,
                       Criterion = q.Criterion,
                       CriterionExpression = q.CriterionExpression,
                       Variables = q.Variables,
                       Label = q.Label,
                       Status = q.Status,
                       StatusEnum = (QuotaStatus?)q.Status,
                       Objective = (int?)q.Objective,
                       ObjectivePercentage = (q.Objective.HasValue && globalObjective.HasValue ? (int?)(((q.Objective / globalObjective) * 100)) : null),
                       Completed = (int?)q.Frequence,
                       Unused = q.Unused,
                       Online = q.Online,
                       ToDo = (int?)q.Todo,
                       Achievement = (int?)q.Achievement,
                       OutOfSync = (q.IsOutOfSync ?? 0) != 0,
                       CreatedById = q.CreatedBy,
                       CreatedOn = q.CreationDateTime,
                       ModifiedById = q.ModifiedBy,
                       ModifiedOn = q.ModifiedDateTime
                   };
        }

        public IEnumerable<StratumDTO> GetStrata()
        {
            return GetStrataQuery().ToArray();
        }

        public DataTableResultDTO<StratumDTO> GetStrata(DataTableParamsDTO tableParams)
        {
            var status = tableParams.GetQuickFilterParam<int?>("status");

            // Id > 0 drops the global quota from the grid. A missing "status" quick filter keeps
            // every status.
            var query = GetStrataQuery().Where(s => s.Id > 0 && (!status.HasValue || s.Status == status.Value));
            return tableParams.GetDataTableResult(query, false, "Position", true);
        }

        public int GetStrataCount()
        {
            // Counts every Quota row, including the global quota with Id 0.
            return UnitOfWork.Quotas.Count();
        }

        public int GetOutdatedStrataCount()
        {
            Logger.Trace("GetOutdatedQuotasCount");

            // Only rows flagged exactly 1 with a non-negative stratum number are counted. A null
            // flag counts as not outdated.
            return UnitOfWork.Quotas.Where(q => q.IsOutOfSync.HasValue && q.IsOutOfSync.Value == 1 && q.StratumId >= 0).Count();
        }

        public IEnumerable<int> GetStrataPositions()
        {
            // Returns each distinct stratum number once, so duplicated positions collapse into a
            // single value.
            return UnitOfWork.Quotas.Select(q => q.StratumId).Distinct().ToArray();
        }

        public StratumDTO GetStratum(int id)
        {
            var result = GetStrataQuery().FirstOrDefault(s => s.Id == id);
            if (result != null)
            {
                // A missing creator id gives an empty name instead of a user lookup.
                result.CreatedBy = result.CreatedById == null ? string.Empty : Context.User.GetUserName(result.CreatedById.Value);

                // When creator and modifier are the same id, including both null, the name already
                // found is reused and the second lookup is skipped.
                if (result.CreatedById == result.ModifiedById)
                {
                    result.ModifiedBy = result.CreatedBy;
                }
                else
                {
                    result.ModifiedBy = result.ModifiedById == null ? string.Empty : Context.User.GetUserName(result.ModifiedById.Value);
                }
            }

            return result;
        }

        /// <summary>
        /// Reconciles the stored strata with the incoming list. Stored strata whose Id is not in
        /// the list are deleted, except the global quota with Id 0. Incoming strata with an unknown
        /// Id are bulk-inserted with their own Id. Matching strata are updated field by field.
        /// Entity changes and deletions are saved first, then the new rows are bulk-copied, then
        /// the calculator cache is invalidated.
        /// </summary>
        public void SynchronizeStrata(int userId, IEnumerable<StratumDTO> strata)
        {
            var settings = GetSettings();
            var existingQuotas = UnitOfWork.Quotas.ToArray();
            var strataToDelete = existingQuotas.Where(x => !strata.Select(y => y.Id).Contains(x.QuotaId) && x.QuotaId != 0).ToList();
            var quotaData = GetQuotaDataTable();

            // With synchronisation off, Completed is cleared on every incoming stratum. New rows
            // then get a frequency of 0, and the later null check keeps existing frequencies
            // unchanged.
            if (!settings.Synchronize.GetValueOrDefault())
            {
                strata = strata.Select(x =>
                {
                    x.Completed = null;
                    return x;
                }).ToArray();
            }

            var user = Context.User.GetUser(userId);

            foreach (var stratum in strata)
            {
                List<string> variables = null;
                string unknowVariable = null;
                var existingStratum = existingQuotas.FirstOrDefault(x => x.QuotaId == stratum.Id);
                // A new stratum whose criterion fails validation is skipped without an error.
                // Valid ones become rows of the bulk-copy table, carrying the variables the parser
                // found.
                if (existingStratum == null)
                {
                    var strataEquationParser = new StrataEquationParser();
                    if (strataEquationParser.ValidateCriterionWithVariables(ClientId, SurveyId, user.Language, stratum.Criterion, out variables, out unknowVariable))
                    {
                        quotaData.Rows.Add(GetQuotaDataRow(quotaData, stratum, string.Join(",", variables), userId));
                    }

                    continue;
                }

                // Criteria are compared case-insensitively here. For example, "q1=1" against a
                // stored "Q1=1" counts as unchanged and is not re-validated.
                if (!string.Equals(stratum.Criterion, existingStratum.Criterion, StringComparison.InvariantCultureIgnoreCase))
                {
                    var strataEquationParser = new StrataEquationParser();
                    if (strataEquationParser.ValidateCriterionWithVariables(ClientId, SurveyId, user.Language, stratum.Criterion, out variables, out unknowVariable))
                    {
                        existingStratum.Variables = string.Join(",", variables);
                        existingStratum.Criterion = stratum.Criterion;
                    }
                    else
                    {
                        // A changed criterion that fails validation puts the existing stratum on
                        // the delete list. The updates below are still applied to it, but it is
                        // removed before the save.
                        strataToDelete.Add(existingStratum);
                    }
                }

                if (existingStratum.StratumId != stratum.Position)
                {
                    existingStratum.StratumId = stratum.Position;
                }

                if (existingStratum.Label != stratum.Label)
                {
                    existingStratum.Label = stratum.Label;
                }

                // Status, objective and completed count are only overwritten when the incoming
                // value is non-null. Position and label are always copied.
                if (stratum.Status != null && existingStratum.Status != stratum.Status)
                {
                    existingStratum.Status = stratum.Status;
                }

                if (stratum.Objective != null && existingStratum.Objective != stratum.Objective)
                {
                    existingStratum.Objective = stratum.Objective;
                }

                if (stratum.Completed != null && existingStratum.Frequence != stratum.Completed)
                {
                    existingStratum.Frequence = stratum.Completed;
                }
            }

            foreach (var stratum in strataToDelete)
            {
                UnitOfWork.Quotas.Remove(stratum);
            }

            UnitOfWork.SaveChanges();

            if (quotaData.Rows.Count > 0)
            {
                // KeepIdentity writes the incoming stratum Ids into the identity column, and
                // FireTriggers lets table triggers run for the inserted rows. The copy opens its
                // own connection from the connection string, so it is not part of the UnitOfWork
                // save above it.
                using (var bulkCopy = new SqlBulkCopy(DataContext.Config.GetProjectDatabaseConnectionString(ClientId, SurveyId), SqlBulkCopyOptions.KeepIdentity | SqlBulkCopyOptions.FireTriggers))
                {
                    bulkCopy.DestinationTableName = "Quota";

                    // Source and destination columns share the same names, so each column maps to
                    // itself.
                    foreach (DataColumn dataColumn in quotaData.Columns)
                    {
                        bulkCopy.ColumnMappings.Add(dataColumn.ColumnName, dataColumn.ColumnName);
                    }

                    bulkCopy.WriteToServer(quotaData);
                }
            }

            InvalidateQuotasCalculatorCache();
        }

        /// <summary>
        /// Throws on the first stratum with a blank criterion or an invalid changed criterion.
        /// SaveChanges has not run yet at that point, so no stratum of the batch is stored. Ids
        /// with no stored row are skipped without a change-log entry. After saving, a quotas
        /// calculation task is queued and the change log is written.
        /// </summary>
        public void UpdateStrata(int userId, IEnumerable<StratumDTO> strata)
        {
            if (strata != null && strata.Count() > 0)
            {
                var settings = GetSettings();
                var globalQuota = GetGlobalQuota();
                var user = Context.User.GetUser(userId);
                IList<StratumChangeLogDTO> changeLogs = new List<StratumChangeLogDTO>();
                DateTime currentTime = DateTime.UtcNow;

                foreach (var stratum in strata.ToArray())
                {
                    if (string.IsNullOrWhiteSpace(stratum.Criterion))
                    {
                        throw new ApplicationException(string.Format(ErrorMessages.CriterionRequired, stratum.Position));
                    }

                    var q = UnitOfWork.Quotas.FirstOrDefault(x => x.QuotaId == stratum.Id);
                    if (q != null)
                    {
                        q.Status = stratum.Status;
                        q.Label = stratum.Label;
                        q.ModifiedBy = userId;
                        q.ModifiedDateTime = currentTime;
                        // When objectives are kept in percent, the percentage is turned into an
                        // absolute count against the global objective. The loaded settings are
                        // passed in so they are not read again. For example, 25 with a global
                        // objective of 800 gives 200.
                        q.Objective = CalculateStratumObjective(settings.InPercent.HasValue && settings.InPercent.Value ? stratum.ObjectivePercentage : stratum.Objective, settings);

                        // The criterion is normalised to trimmed upper case before it is compared
                        // with the stored one, so this comparison is effectively case-insensitive
                        // only if the stored value is already upper case.
                        string criterion = stratum.Criterion.Trim().ToUpper();
                        if (q.Criterion != criterion)
                        {
                            List<string> variables;
                            string unknowVariable;

                            var strataEquationParser = new StrataEquationParser();
                            if (!strataEquationParser.ValidateCriterionWithVariables(ClientId, SurveyId, user.Language, criterion, out variables, out unknowVariable))
                            {
                                throw new ApplicationException(string.Format(ErrorMessages.InvalidCriterion, stratum.Position, unknowVariable));
                            }

                            // A new criterion makes every stored counter stale. The parser query
                            // is cleared, all counters are zeroed, the frequency is nulled and the
                            // stratum is flagged out of sync, so the queued calculation task
                            // rebuilds them.
                            q.Criterion = criterion;
                            q.CriterionExpression = null;
                            q.Variables = string.Join(",", variables);
                            q.ParserQuery = null;
                            q.IsOutOfSync = 1;
                            q.Sample = 0;
                            q.IsActive = 0;
                            q.Frequence = null;
                            q.Used = 0;
                            q.Online = 0;
                        }

                        changeLogs.Add(new StratumChangeLogDTO(ChangeLogEventType.Update, q.QuotaId, stratum.Label));
                    }
                }

                UnitOfWork.SaveChanges();

                CreateTaskForQuotaCalculation(userId, new QuotasCalculationConfigDTO());

                UpdateChangeLogs(userId, changeLogs);
            }
        }

        /// <summary>
        /// Sets one status on every stratum whose Id is listed. Ids with no row are ignored. The
        /// change-log entries are projected lazily from the same query, so they are produced when
        /// UpdateChangeLogs enumerates them after the save.
        /// </summary>
        public void UpdateStrataStatus(int userId, IEnumerable<int> strataIds, QuotaStatus status)
        {
            int intStatus = (int)status;
            DateTime currentTime = DateTime.UtcNow;
            var stratumQuery = UnitOfWork.Quotas.Where(q => strataIds.Contains(q.QuotaId));
            var changeLogs = stratumQuery.AsEnumerable().Select(s => new StratumChangeLogDTO(ChangeLogEventType.Update, s.QuotaId, s.Label));
            foreach (var stratum in stratumQuery.ToArray())
            {
                stratum.Status = intStatus;
                stratum.ModifiedBy = userId;
                stratum.ModifiedDateTime = currentTime;
            }

            UnitOfWork.SaveChanges();
            InvalidateQuotasCalculatorCache();

            UpdateChangeLogs(userId, changeLogs);
        }

        /// <summary>
        /// The objective is stored as given, with no percent conversion, even when objectives are
        /// kept in percent. No calculation task is queued, only the cache is invalidated.
        /// </summary>
        public void UpdateStrataObjectives(int userId, IEnumerable<int> strataIds, int objective)
        {
            DateTime currentTime = DateTime.UtcNow;
            var stratumQuery = UnitOfWork.Quotas.Where(q => strataIds.Contains(q.QuotaId));
            var changeLogs = stratumQuery.AsEnumerable().Select(s => new StratumChangeLogDTO(ChangeLogEventType.Update, s.QuotaId, s.Label));

            foreach (var stratum in stratumQuery)
            {
                stratum.Objective = objective;
                stratum.ModifiedBy = userId;
                stratum.ModifiedDateTime = currentTime;
            }

            UnitOfWork.SaveChanges();
            InvalidateQuotasCalculatorCache();

            UpdateChangeLogs(userId, changeLogs);
        }

        /// <summary>
        /// Does nothing when the stratum is null, has a blank criterion, or has an Id with no
        /// stored row. ValidateCriterion throws InvalidCriterionException for an invalid changed
        /// criterion before anything is saved. A valid changed criterion gets its counters
        /// recalculated at once rather than through a task. The objective is stored as given.
        /// </summary>
        public void UpdateStratum(int userId, StratumDTO stratum)
        {
            if (stratum != null && !string.IsNullOrWhiteSpace(stratum.Criterion))
            {
                var q = UnitOfWork.Quotas.FirstOrDefault(x => x.QuotaId == stratum.Id);
                if (q != null && ValidateCriterion(userId, stratum.Criterion, q))
                {
                    q.Label = stratum.Label;
                    q.Objective = stratum.Objective;
                    q.Status = stratum.Status;
                    q.CriterionExpression = stratum.CriterionExpression;
                    q.ModifiedBy = userId;
                    q.ModifiedDateTime = DateTime.UtcNow;

                    UnitOfWork.SaveChanges();

                    InvalidateQuotasCalculatorCache();

                    Context.ChangeLog.AppendUpdateChangeLog(SurveyId, userId, ChangeLogObjectType.Quotas, stratum.Id, stratum.Label);
                }
            }
        }


        /// <summary>
        /// Only acts on offline surveys. It adds a zeroed UserQuota for each pair of offline user
        /// and non-global stratum (QuotaId &gt; 0) that has no row yet, and saves once. For
        /// example, with 3 offline users, 4 strata and 2 rows already present, 10 rows are added.
        /// </summary>
        public void CreateUserStrata(int createdByUserId)
        {
            if (Context.Survey.IsOfflineSurvey(SurveyId))
            {
                var offlineUserIds = Context.Survey.GetOfflineUsers(SurveyId).Select(u => u.Value).ToList();

                if (offlineUserIds.Count() > 0)
                {
                    var userQuotas = UnitOfWork.UserQuotas.ToList();
                    var quotas = UnitOfWork.Quotas.ToList();

                    foreach (var offlineUserId in offlineUserIds)
                    {
                        // The existence check runs against the rows loaded before the loop, which
                        // is why existing UserQuota rows are never duplicated by this method.
                        var quotaStrata = quotas.Where(q => q.QuotaId > 0 && !userQuotas.Any(u => u.QuotaId == q.QuotaId && u.UserId == offlineUserId)).Select(q => new StratumDTO { Id = q.QuotaId, Status = q.Status }).ToArray();
                        foreach (var q in quotaStrata)
                        {
                            var userQuota = new UserQuota
                            {
                                UserId = offlineUserId,
                                QuotaId = q.Id,
                                Frequence = 0,
                                Objective = 0,
                                Status = 0,
                                CreatedBy = createdByUserId,
                                CreationDate = DateTime.UtcNow,
                                ModifiedBy = createdByUserId,
                                ModificationDate = DateTime.UtcNow,
                            };
                            UnitOfWork.UserQuotas.Add(userQuota);
                        }
                    }
                }

                UnitOfWork.SaveChanges();
            }
        }

        /// <summary>
        /// Attaches one UserQuota per offline user to the quota's navigation collection, so the
        /// rows are saved together with the quota. Their status copies the quota's status, while
        /// objective and frequency start at 0. A caller that already has the user list can pass it
        /// in to skip the query. Nothing is saved here.
        /// </summary>
        private void CreateUserStrata(int userId, Quota quota, IEnumerable<int> offlineUserIds = null)
        {
            if (Context.Survey.IsOfflineSurvey(SurveyId))
            {
                if (offlineUserIds == null)
                {
                    offlineUserIds = Context.Survey.GetOfflineUsers(SurveyId).Select(u => u.Value);
                }

                if (offlineUserIds.Count() > 0)
                {
                    foreach (var offlineUserId in offlineUserIds)
                    {
                        quota.UserQuotas.Add(new UserQuota
                        {
                            UserId = offlineUserId,
                            Frequence = 0,
                            Objective = 0,
                            Status = quota.Status,
                            CreatedBy = userId,
                            CreationDate = DateTime.UtcNow,
                            ModifiedBy = userId,
                            ModificationDate = DateTime.UtcNow,
                        });
                    }
                }
            }
        }

        /// <summary>
        /// The license must allow one more stratum before anything changes. The new Quota starts
        /// with no criterion, so ValidateCriterion always treats the given criterion as changed. It
        /// validates the criterion, stores it and computes counters before the add and the save.
        /// </summary>
        public void InsertStratum(int userId, StratumDTO stratum, int position = 0)
        {
            if (stratum != null && !string.IsNullOrWhiteSpace(stratum.Criterion))
            {
                Context.License.Assert(LicenseCounterType.MaxStrata, 1);

                // Position 0 appends after the highest stratum number, and an empty table gives
                // position 1. For any other position, every stratum at or after it moves up by
                // one. For example, inserting at 2 among positions 1, 2 and 3 turns the old 2 and
                // 3 into 3 and 4.
                if (position == 0)
                {
                    position = UnitOfWork.Quotas.OrderByDescending(q => q.StratumId).Select(q => q.StratumId).FirstOrDefault() + 1;
                }
                else
                {
                    foreach (var quota in UnitOfWork.Quotas.Where(q => q.StratumId >= position))
                    {
                        quota.StratumId += 1;
                    }
                }

                Quota newQuota = new Quota()
                {
                    StratumId = position,
                    ProjectId = SurveyId,
                    Online = 0,
                    Label = stratum.Label,
                    Objective = stratum.Objective,
                    Status = stratum.Status,
                    CriterionExpression = stratum.CriterionExpression,
                    CreatedBy = userId,
                    CreationDateTime = DateTime.UtcNow,
                    ModifiedBy = userId,
                    ModifiedDateTime = DateTime.UtcNow
                };

                // The user strata are attached before validation so that ValidateCriterion can set
                // each offline user's completed count from the per-user counter rows.
                CreateUserStrata(userId, newQuota);

                if (ValidateCriterion(userId, stratum.Criterion, newQuota))
                {
                    UnitOfWork.Quotas.Add(newQuota);
                    UnitOfWork.SaveChanges();
                    InvalidateQuotasCalculatorCache();

                    Context.ChangeLog.AppendCreationChangeLog(SurveyId, userId, ChangeLogObjectType.Quotas, newQuota.QuotaId, stratum.Label);
                }
            }
        }

        /// <summary>
        /// The license must allow the whole count before any row is built. Positions continue one
        /// by one from the highest stored stratum number. With validateCriterion false, the
        /// supplied Variables are kept. With it true, the parser's variables replace them and
        /// strata with invalid criteria are dropped without an error. Rows start out of sync with
        /// objective and status at 0, and a calculation task is queued after the save.
        /// </summary>
        public void InsertMultipleStrata(int userId, IEnumerable<StratumCriterionDTO> strata, bool validateCriterion = false)
        {
            Logger.Trace("InsertMultipleStrata");

            try
            {
                if (strata != null && strata.Count() > 0)
                {
                    Context.License.Assert(LicenseCounterType.MaxStrata, strata.Count());
                    var position = UnitOfWork.Quotas.OrderByDescending(q => q.StratumId).Select(q => q.StratumId).FirstOrDefault() + 1;
                    var user = Context.User.GetUser(userId);
                    IList<StratumChangeLogDTO> changeLogs = new List<StratumChangeLogDTO>();
                    foreach (var stratum in strata)
                    {
                        List<string> variables = null;
                        string unknowVariable = null;
                        string criterion = stratum.Criterion.Trim().ToUpper();
                        string variablesString = stratum.Variables;
                        var strataEquationParser = new StrataEquationParser();
                        if (validateCriterion == false || strataEquationParser.ValidateCriterionWithVariables(ClientId, SurveyId, user.Language, criterion, out variables, out unknowVariable))
                        {
                            if (validateCriterion)
                            {
                                variablesString = string.Join(",", variables);
                            }

                            var newQuota = new Quota
                            {
                                StratumId = position++,
                                ProjectId = SurveyId,
                                IsOutOfSync = 1,
                                Online = 0,
                                Label = stratum.Label,
                                Status = 0,
                                Criterion = criterion,
                                Variables = variablesString,
                                ParserQuery = null,
                                Objective = 0,
                                CreatedBy = userId,
                                CreationDateTime = DateTime.UtcNow,
                                ModifiedBy = userId,
                                ModifiedDateTime = DateTime.UtcNow
                            };

                            CreateUserStrata(userId, newQuota);

                            UnitOfWork.Quotas.Add(newQuota);
                            changeLogs.Add(new StratumChangeLogDTO(ChangeLogEventType.Insert, newQuota.QuotaId, stratum.Label));
                        }
                    }

                    UnitOfWork.SaveChanges();
                    InvalidateQuotasCalculatorCache();

                    CreateTaskForQuotaCalculation(userId, new QuotasCalculationConfigDTO(true));

                    UpdateChangeLogs(userId, changeLogs);
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                throw;
            }
        }

        /// <summary>
        /// Recomputes the stored counters of one stratum immediately from its criterion. The totals
        /// are sums over all counter rows returned by the query, where a null counts as 0. Each
        /// offline user's UserQuota takes the Completed value of the row whose OfflineUserId
        /// matches, and users with no matching row keep their old value.
        /// </summary>
        public void UpdateStratumCounters(int quotaId, int userId)
        {
            var quota = UnitOfWork.Quotas.FirstOrDefault(q => q.QuotaId == quotaId);
            var results = GetQuotaCounters(quota.Criterion);
            quota.Sample = results.Sum(s => s.Sample ?? 0);
            quota.IsActive = results.Sum(s => s.Active ?? 0);
            quota.Frequence = results.Sum(s => s.Completed ?? 0);
            quota.Used = results.Sum(s => s.Used ?? 0);
            if (quota.UserQuotas != null && quota.UserQuotas.Count > 0)
            {
                foreach (var userQuota in quota.UserQuotas)
                {
                    var result = results.FirstOrDefault(c => c.OfflineUserId == userQuota.UserId);
                    if (result != null)
                    {
                        userQuota.Frequence = result.Completed;
                    }
                }
            }

            UnitOfWork.SaveChanges();
            InvalidateQuotasCalculatorCache();

            Context.ChangeLog.AppendUpdateChangeLog(SurveyId, userId, ChangeLogObjectType.Quotas, quota.StratumId, quota.Label);
        }

        /// <summary>
        /// The parser query is built from the criterion unless the caller already has one. The
        /// result is materialised so the Sum and FirstOrDefault calls that follow do not run the
        /// SQL again.
        /// </summary>
        private IEnumerable<StratumCountersDTO> GetQuotaCounters(string criterion, string parserQuery = null)
        {
            if (parserQuery == null)
            {
                parserQuery = GetStratumParseQuery(criterion);
            }

            return UnitOfWork.ExecuteStoreQuery<StratumCountersDTO>(parserQuery).ToArray();
        }

        /// <summary>
        /// RespondentFilter turns the criterion equation into the SQL that the counters query runs.
        /// </summary>
        private string GetStratumParseQuery(string criterion)
        {
            var filter = new RespondentFilter(ClientId, SurveyId)
            {
                Equation = criterion
            };
            return filter.GenerateSQLQueryForQuotas();
        }

        /// <summary>
        /// Either throws InvalidCriterionException naming the unknown variable, or returns true. An
        /// unchanged criterion, compared after trimming and upper-casing, leaves the stratum
        /// untouched. A changed one is stored with its variables and parser query, and its counters
        /// are refilled at once, so OutOfSync is cleared. Nothing is saved here, so the caller must
        /// call SaveChanges.
        /// </summary>
        private bool ValidateCriterion(int userId, string criterion, Quota stratum)
        {
            criterion = criterion.Trim().ToUpper();
            if (stratum.Criterion != criterion)
            {
                var user = Context.User.GetUser(userId);

                List<string> variables = null;
                string unknowVariable = null;

                var strataEquationParser = new StrataEquationParser();
                if (!strataEquationParser.ValidateCriterionWithVariables(ClientId, SurveyId, user.Language, criterion, out variables, out unknowVariable))
                {
                    throw new InvalidCriterionException(unknowVariable);
                }

                // The generated query is built once and used twice: it is passed to
                // GetQuotaCounters and also stored on the stratum.
                var parserQuery = GetStratumParseQuery(criterion);
                var results = GetQuotaCounters(criterion, parserQuery);

                stratum.IsOutOfSync = 0;
                stratum.Criterion = criterion;
                stratum.Variables = string.Join(",", variables.ToArray());
                stratum.ParserQuery = parserQuery;
                stratum.Sample = results.Sum(s => s.Sample ?? 0);
                stratum.IsActive = results.Sum(s => s.Active ?? 0);
                stratum.Frequence = results.Sum(s => s.Completed ?? 0);
                stratum.Used = results.Sum(s => s.Used ?? 0);
                if (stratum.UserQuotas != null && stratum.UserQuotas.Count > 0)
                {
                    foreach (var userQuota in stratum.UserQuotas)
                    {
                        var result = results.FirstOrDefault(c => c.OfflineUserId == userQuota.UserId);
                        if (result != null)
                        {
                            userQuota.Frequence = result.Completed;
                        }
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Loads and removes the listed strata through the UnitOfWork, then saves once. Ids with no
        /// row are ignored.
        /// </summary>
        public void DeleteStrata(int userId, IEnumerable<int> strataIds)
        {
            Logger.Trace("DeleteStrata");

            try
            {
                var stratumQuery = UnitOfWork.Quotas.Where(q => strataIds.Contains(q.QuotaId));
                var changeLogs = stratumQuery.AsEnumerable().Select(s => new StratumChangeLogDTO(ChangeLogEventType.Update, s.QuotaId, s.Label));
                foreach (var quota in stratumQuery)
                {
                    UnitOfWork.Quotas.Remove(quota);
                }

                UnitOfWork.SaveChanges();
                InvalidateQuotasCalculatorCache();

                UpdateChangeLogs(userId, changeLogs);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                throw;
            }
        }

        /// <summary>
        /// Runs the A4S_sp_DeleteAllStrata stored procedure on the client database for this survey.
        /// It bypasses the UnitOfWork, so Quota entities already loaded through it are not removed.
        /// No change-log entry is written.
        /// </summary>
        public void DeleteAllStrata(int userId)
        {
            Logger.Trace("DeleteAllStrata");

            try
            {
                using (var connection = new SqlConnection(DataContext.Config.GetClientDBConnectionString(ClientId, AcuityDbTypes.A4S)))
                {
                    using (var cm = new SqlCommand("A4S_sp_DeleteAllStrata", connection))
                    {
                        cm.CommandType = CommandType.StoredProcedure;
                        cm.Parameters.AddWithValue("@surveyId", SurveyId);
                        connection.Open();
                        cm.ExecuteNonQuery();
                    }
                }

                InvalidateQuotasCalculatorCache();
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                throw;
            }
        }

        /// <summary>
        /// The column names match the Quota table, which the name-for-name mapping in
        /// SynchronizeStrata depends on. Each column is added by name only, so it takes
        /// DataColumn's default string type, and SqlBulkCopy converts the values to the destination
        /// types.
        /// </summary>
        private DataTable GetQuotaDataTable()
        {
            return new DataTable("Quota")
            {
                Columns = {
                    "QtQuotaId",
                    "QtStratum",
                    "QtCriterion",
                    "QtLabel",
                    "QtStatus",
                    "QtLastUpDate",
                    "OutOfSync",
                    "QtVariables",
                    "QtQuota",
                    "QtOnline",
                    "QtFrequence",
                    "QtUsed",
                    "QtSample",
                    "QtActive",
                    "QtAvailable",
                    "projectId",
                    "CreatedBy",
                    "CreationDate",
                    "modifiedBy",
                    "modified"
                }
            };
        }

        /// <summary>
        /// Builds a row for a stratum that has no stored row yet. The counters start at 0 and
        /// OutOfSync is 0. A missing status, objective or completed count is written as 0. The row
        /// is not added to the table here; the caller adds it.
        /// </summary>
        private DataRow GetQuotaDataRow(DataTable dataTable, StratumDTO quota, string variables, int userId)
        {
            var row = dataTable.NewRow();
            row["QtQuotaId"] = quota.Id;
            row["QtStratum"] = quota.Position;
            row["QtCriterion"] = quota.Criterion;
            row["QtLabel"] = quota.Label;
            row["QtStatus"] = (int)quota.StatusEnum.GetValueOrDefault();
            row["QtLastUpDate"] = DateTime.UtcNow;
            row["OutOfSync"] = 0;
            row["QtVariables"] = variables;
            row["QtQuota"] = quota.Objective.GetValueOrDefault();
            row["QtOnline"] = 0;
            row["QtFrequence"] = quota.Completed.GetValueOrDefault();
            row["QtUsed"] = 0;
            row["QtSample"] = 0;
            row["QtActive"] = 0;
            row["QtAvailable"] = 0;
            row["projectId"] = SurveyId;
            row["CreatedBy"] = userId;
            row["CreationDate"] = DateTime.UtcNow;
            row["modifiedBy"] = userId;
            row["modified"] = DateTime.UtcNow;

            return row;
        }

        /// <summary>
        /// Returns null, not an empty sequence, for a blank expression. The expression is checked
        /// with the survey's default questionnaire language as well as the given one, and a syntax
        /// error throws InvalidCriterionException with the parser's message. Each generated row
        /// becomes a StratumCriterionDTO, and the Select runs lazily when the result is enumerated.
        /// </summary>
        public IEnumerable<StratumCriterionDTO> GenerateMultipleStrata(string expression, IList<IVariable> variables, string language)
        {
            IEnumerable<StratumCriterionDTO> result = null;

            if (!string.IsNullOrWhiteSpace(expression))
            {
                var defaultlanguage = Context.Questionnaire[SurveyId, 0].GetDefaultLanguage();
                string message;
                var quotaExpressionParser = new QuotaExpressionParser(expression, variables, language, defaultlanguage);
                if (!quotaExpressionParser.ValidateQuotaSyntax(out message))
                {
                    throw new InvalidCriterionException(message);
                }

                result = quotaExpressionParser.GenerateQuotaStata(out message).AsEnumerable().Select(s => new StratumCriterionDTO { Criterion = Convert.ToString(s["Criterion"]), Label = Convert.ToString(s["Label"]), Variables = Convert.ToString(s["Variables"]) });
            }

            return result;
        }

        /// <summary>
        /// Builds a criterion string from the condition list. If no condition has a value, the
        /// variables alone are joined, and each " AND " in the result becomes " X ". Otherwise each
        /// condition renders as variable, operator and value. If any condition renders blank, the
        /// result is an empty string. The final text is upper-cased.
        /// </summary>
        public string GenerateQuotaExpression(CriterionExpression expression)
        {
            IEnumerable<string> conditions = null;
            var result = string.Empty;
            if (expression != null && expression.Conditions != null)
            {
                // True when no condition has a value, which includes an empty list. An empty list
                // renders as an empty string.
                var multipleQuotaCriterion = !expression.Conditions.Any(x => !string.IsNullOrWhiteSpace(x.Value));

                if (multipleQuotaCriterion)
                {
                    //E.g. 1 AND 2 AND 3
                    conditions = expression.Conditions.Select(x => !string.IsNullOrWhiteSpace(x.VariableName) ? x.VariableName : string.Empty);
                }
                else
                {
                    //E.g. qt1=1 AND qt2=1 AND qt3=1
                    conditions = expression.Conditions.Select(x => !string.IsNullOrWhiteSpace(x.VariableName) && !string.IsNullOrWhiteSpace(x.Value) ? string.Format("{0}{1}{2}", x.VariableName, TranslateOperator(x.Operator), x.Value) : string.Empty);
                }


                if (conditions.All(x => !string.IsNullOrWhiteSpace(x)))
                {
                    if (expression.ConditionType == ConditionType.Custom)
                    {
                        if (!string.IsNullOrWhiteSpace(expression.CustomCondition))
                        {
                            // Each run of digits in the custom condition is read as a 1-based
                            // index into the rendered conditions. For example, "1 OR (2 AND 3)"
                            // with conditions qt1=1, qt2=2 and qt3=3 becomes "qt1=1 OR (qt2=2 AND
                            // qt3=3)". Index 0 or an index past the end gives ElementAtOrDefault's
                            // null.
                            var regex = new Regex("(?<index>\\d+)", RegexOptions.IgnoreCase | RegexOptions.Singleline);
                            result = regex.Replace(expression.CustomCondition, match =>
                            {
                                int index = 0;
                                var item = string.Empty;
                                if (int.TryParse(match.Groups["index"].Value, out index))
                                {
                                    item = conditions.ElementAtOrDefault(index - 1);
                                }

                                return item;
                            });

                            // The localised And and Or labels, upper-cased and surrounded by
                            // spaces, are replaced with the literal AND and OR, so the parser sees
                            // the keywords whatever language the user typed them in.
                            result = result.Replace(string.Format(" {0} ", Labels.And.ToUpper()), " AND ").Replace(string.Format(" {0} ", Labels.Or.ToUpper()), " OR ");
                        }
                    }
                    else
                    {
                        // The join text is the ConditionType member's name between spaces, and the
                        // ToUpper below turns it into keyword case.
                        result = string.Join(string.Format(" {0} ", expression.ConditionType), conditions.Where(x => !string.IsNullOrWhiteSpace(x)));
                    }

                    result = result.ToUpper();

                    if (multipleQuotaCriterion)
                    {
                        result = result.Replace(" AND ", " X ");
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// The VX_sp_CopyQuotasFromAnotherProject stored procedure copies the source survey's
        /// quotas into this survey. The order after the copy matters: the cache is invalidated, a
        /// full recalculation task is queued, and only then are offline-user strata created,
        /// because they need the copied Quota rows to exist.
        /// </summary>
        public void CopyStrataFromSurvey(int sourceId, int userId)
        {
            try
            {
                using (var connection = new SqlConnection(DataContext.Config.GetClientDBConnectionString(ClientId, AcuityDbTypes.A4S)))
                {
                    using (var command = new SqlCommand("VX_sp_CopyQuotasFromAnotherProject", connection))
                    {
                        connection.Open();
                        command.CommandType = CommandType.StoredProcedure;
                        command.Parameters.AddRange(new[] {
                            new SqlParameter("@srcProjectId", sourceId),
                            new SqlParameter("@destProjectId", SurveyId),
                            new SqlParameter("@iUserId", userId)
                        });
                        command.ExecuteNonQuery();
                    }
                }

                InvalidateQuotasCalculatorCache();

                CreateTaskForQuotaCalculation(userId, new QuotasCalculationConfigDTO(true));

                CreateUserStrata(userId);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                throw;
            }
        }

        /// <summary>
        /// Keeps a single quotas calculation task per survey. If a task for this application
        /// exists, the first row's Id is reused and the task is reset to Pending for now with the
        /// new serialized config. Otherwise a one-time task is created. Either way the task Id is
        /// returned, and the name records the requesting user.
        /// </summary>
        public int CreateTaskForQuotaCalculation(int userId, QuotasCalculationConfigDTO config)
        {
            int taskId = 0;
            var existingTask = Context.Task.GetTasksForApplication(SurveyId, TaskApplication.QuotasCalculation.ToString());
            var name = string.Format("Quotas Calculation for user {0}", userId);
            if (existingTask.Rows.Count == 0)
            {
                taskId = Context.Task.CreateTask(userId, SurveyId, name, string.Format("Quotas Calculation for project Id {0}, User {1}", SurveyId, userId), ScheduleType.OneTimeOnly, DateTime.UtcNow, Evsano.API.Enums.TaskStatus.Pending, Torrira.Util.Serializer.Serialize(config), config.GetType().ToString(), TaskApplication.QuotasCalculation, null, "QuotasCalculation");
            }
            else
            {
                taskId = int.Parse(existingTask.Rows[0]["Id"].ToString());
                Context.Task.UpdateTask(userId, SurveyId, taskId, name, string.Format("Quotas Calculation for project Id {0}, User {1}", SurveyId, userId), ScheduleType.OneTimeOnly, DateTime.UtcNow, Evsano.API.Enums.TaskStatus.Pending, Torrira.Util.Serializer.Serialize(config), config.GetType().ToString(), TaskApplication.QuotasCalculation, null, null, null);
            }

            return taskId;
        }

        /// <summary>
        /// Any operator not listed falls back to equality.
        /// </summary>
        private string TranslateOperator(QuotaOperatorType operatorType)
        {
            switch (operatorType)
            {
                case QuotaOperatorType.Equals:
                    return "=";
                case QuotaOperatorType.NotEqual:
                    return "<>";
                case QuotaOperatorType.GreaterThan:
                    return ">";
                case QuotaOperatorType.GreaterThanOrEqual:
                    return ">=";
                case QuotaOperatorType.LessThan:
                    return "<";
                case QuotaOperatorType.LessThanOrEqual:
                    return "<=";
                default:
                    return "=";
            }
        }

        /// <summary>
        /// Errors are logged and swallowed, so a change-log failure never fails an operation whose
        /// data is already saved. Entries before the failing one stay written.
        /// </summary>
        private void UpdateChangeLogs(int userId, IEnumerable<StratumChangeLogDTO> changeLogs)
        {
            try
            {
                foreach (var changeLog in changeLogs)
                {
                    Context.ChangeLog.AppendChangeLog(SurveyId, userId, changeLog.EventType, ChangeLogObjectType.Quotas, changeLog.QuotaId, changeLog.Label);
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }

        /// <summary>
        /// The cache key joins the client and the survey, so only this survey's cached calculator
        /// is dropped.
        /// </summary>
        private void InvalidateQuotasCalculatorCache()
        {
            ApplicationCache.Invalidate(String.Format("QuotasCalculator_{0}_{1}", ClientId, SurveyId));
        }


        public IEnumerable<Quota> GetQuotas()
        {
            // The filter is on the stratum number, not on the Id. The query runs lazily each time
            // the result is enumerated.
            return UnitOfWork.Quotas.Where(quota => quota.StratumId != 0);
        }

        /// <summary>
        /// Returns the objective as given, or 0 when it is null, unless objectives are kept in
        /// percent. In percent, the value is scaled by the global objective and rounded with
        /// Math.Round's default to-even rule: 25 of 1000 gives 250, and 5 of 50 gives 2.5, rounded
        /// to 2. A missing or non-positive global objective, or a null input, gives 0.
        /// </summary>
        public int CalculateStratumObjective(int? objective, QuotaSettingsDTO settings = null)
        {
            if (settings == null)
            {
                settings = GetSettings();
            }

            if (settings.InPercent.GetValueOrDefault())
            {
                var globalQuota = GetGlobalQuota();
                if (globalQuota != null && globalQuota.Objective != null && globalQuota.Objective.Value > 0 && objective.HasValue)
                {
                    double globalObjective = globalQuota.Objective.Value;
                    objective = (int)Math.Round(objective.Value * (globalObjective / 100));
                }
                else
                {
                    objective = 0;
                }
            }

            return objective.GetValueOrDefault();
        }

        /// <summary>
        /// Reads only the first result set. Column ordinals are looked up once before the loop.
        /// Numeric columns are read as doubles and cast to int, which truncates. The user objective
        /// and user to-do fall back to 0 when null, while the other counts keep null.
        /// </summary>
        private IEnumerable<UserStratumDTO> GetUserStrata(SqlDataReader reader)
        {
            IList<UserStratumDTO> list = new List<UserStratumDTO>();

            int columnUserId = reader.GetOrdinal("UserId");
            int columnUserName = reader.GetOrdinal("UserName");
            int columnUserObjective = reader.GetOrdinal("UserObjective");
            int columnUserCompleted = reader.GetOrdinal("UserCompleted");
            int columnUserToDo = reader.GetOrdinal("UserToDo");
            int columnUserStatus = reader.GetOrdinal("UserStatus");

            int columnPosition = reader.GetOrdinal("Position");
            int columnId = reader.GetOrdinal("Id");
            int columnStatus = reader.GetOrdinal("Status");
            int columnCriterion = reader.GetOrdinal("Criterion");
            int columnLabel = reader.GetOrdinal("Label");
            int columnVariables = reader.GetOrdinal("Variables");
            int columnObjective = reader.GetOrdinal("Objective");
            int columnCompleted = reader.GetOrdinal("Completed");
            int columnToDo = reader.GetOrdinal("ToDo");

            // The percentage of the global objective, as the strata give it (GetStrataQuery).
            var globalQuota = GetGlobalQuota();
            double? globalObjective = (globalQuota != null && globalQuota.Objective > 0) ? globalQuota.Objective : null;

            while (reader.Read())
            {
                var userStratum = new UserStratumDTO();

                userStratum.UserId = reader.SafeRead<int>(columnUserId);
                userStratum.UserName = reader.SafeRead<string>(columnUserName);
                userStratum.UserStatus = reader.SafeRead<int?>(columnUserStatus);
                userStratum.UserStatusEnum = userStratum.UserStatus.HasValue ? (QuotaStatus?)userStratum.UserStatus.Value : null;
                userStratum.UserObjective = (int)(reader.SafeRead<double?>(columnUserObjective) ?? 0);
                userStratum.UserCompleted = (int?)reader.SafeRead<double?>(columnUserCompleted);
                userStratum.UserToDo = (int)(reader.SafeRead<double?>(columnUserToDo) ?? 0);

                userStratum.StratumId = reader.SafeRead<int>(columnId);
                userStratum.Position = reader.SafeRead<int>(columnPosition);
                userStratum.Criterion = reader.SafeRead<string>(columnCriterion);
                userStratum.Label = reader.SafeRead<string>(columnLabel);
                userStratum.Variables = reader.SafeRead<string>(columnVariables);
                userStratum.Status = reader.SafeRead<int?>(columnStatus);
                userStratum.StatusEnum = userStratum.Status.HasValue ? (QuotaStatus?)userStratum.Status.Value : null;
                userStratum.Objective = (int?)reader.SafeRead<double?>(columnObjective);
                // The same truncating percentage rule as GetStrataQuery. For example, an objective
                // of 150 against a global 400 gives 37.5, stored as 37.
                userStratum.ObjectivePercentage = (userStratum.Objective.HasValue && globalObjective.HasValue ? (int?)((userStratum.Objective / globalObjective) * 100) : null);
                userStratum.Completed = (int?)reader.SafeRead<double?>(columnCompleted);
                userStratum.ToDo = (int?)reader.SafeRead<double?>(columnToDo);

                list.Add(userStratum);
            }

            return list;
        }

        /// <summary>
        /// The first result set becomes the data rows. Every later result set is flattened into one
        /// name-to-value dictionary, so a column name repeated across those sets throws on Add.
        /// TotalDisplayedRecords falls back to TotalRecords when it is absent. Both values must
        /// come back as boxed ints for the casts to work.
        /// </summary>
        private DataTableResultDTO GetUserStrataResult(DataTableParamsDTO tableParams, SqlCommand command)
        {
            var result = new DataTableResultDTO
            {
                Echo = tableParams.Echo
            };

            var properties = new Dictionary<string, object>();
            using (var reader = command.ExecuteReader())
            {
                result.Data = GetUserStrata(reader);

                while (reader.NextResult())
                {
                    while (reader.Read())
                    {
                        for (int i = 0; i < reader.FieldCount; i++)
                        {
                            properties.Add(reader.GetName(i), reader.GetValue(i));
                        }
                    }
                }
            }

            object total;
            if (properties.TryGetValue("TotalRecords", out total))
                result.TotalRecords = (int)total;

            result.TotalDisplayedRecords = properties.TryGetValue("TotalDisplayedRecords", out total) ? (int)total : result.TotalRecords;

            return result;
        }

        /// <summary>
        /// A null userId is sent as 0. The reader is consumed into a list inside the using blocks,
        /// so the result stays readable after the connection closes.
        /// </summary>
        public IEnumerable<UserStratumDTO> GetUserStrata(bool includeGlobalQuota = true, int? userId = null)
        {
            IEnumerable<UserStratumDTO> result;

            using (var connection = new SqlConnection(DataContext.Config.GetClientDBConnectionString(ClientId, AcuityDbTypes.A4S)))
            {
                using (var cm = new SqlCommand("VX_sp_GetOfflineUserStrata", connection))
                {
                    cm.CommandType = CommandType.StoredProcedure;
                    cm.Parameters.AddWithValue("surveyId", SurveyId);
                    cm.Parameters.AddWithValue("userId", userId ?? 0);
                    cm.Parameters.AddWithValue("includeGlobalQuota", includeGlobalQuota);

                    connection.Open();

                    using (SqlDataReader reader = cm.ExecuteReader())
                    {
                        result = GetUserStrata(reader);
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// The search text is sent only when the table is searching, and an empty string otherwise.
        /// A missing status filter is sent as DBNull. Sorting, the advanced filter and paging are
        /// all handed to VX_sp_GetOfflineUserStrata.
        /// </summary>
        public DataTableResultDTO GetUserStrata(DataTableParamsDTO tableParams, int? userId = null)
        {
            DataTableResultDTO result;

            string search = tableParams.IsSearch ? tableParams.Search : string.Empty;

            var status = tableParams.GetQuickFilterParam<int?>("status");

            using (var connection = new SqlConnection(DataContext.Config.GetClientDBConnectionString(ClientId, AcuityDbTypes.A4S)))
            {
                using (var cm = new SqlCommand("VX_sp_GetOfflineUserStrata", connection))
                {
                    cm.CommandType = CommandType.StoredProcedure;
                    cm.Parameters.AddWithValue("surveyId", SurveyId);
                    cm.Parameters.AddWithValue("userId", userId ?? 0);
                    cm.Parameters.AddWithValue("status", status ?? (object)System.DBNull.Value);
                    cm.Parameters.AddWithValue("search", search);
                    cm.Parameters.AddWithValue("advancedFilter", tableParams.GetSqlAdvancedFilter());
                    cm.Parameters.AddWithValue("sort", tableParams.GetSqlSort());
                    cm.Parameters.AddWithValue("startIndex", tableParams.GetSqlIndexStart());
                    cm.Parameters.AddWithValue("endIndex", tableParams.GetSqlIndexEnd());

                    connection.Open();

                    result = GetUserStrataResult(tableParams, cm);
                }
            }

            return result;
        }

        /// <summary>
        /// Same paging and filter parameters as the per-user grid, but it calls
        /// VX_sp_GetOfflineGroupStrata for a user group.
        /// </summary>
        public DataTableResultDTO GetGroupStrata(DataTableParamsDTO tableParams, int groupId)
        {
            DataTableResultDTO result;

            string search = tableParams.IsSearch ? tableParams.Search : string.Empty;

            var status = tableParams.GetQuickFilterParam<int?>("status");

            var clientModel = EFDataManager.Current.GetClientModel(ClientId);

            using (var connection = new SqlConnection(DataContext.Config.GetClientDBConnectionString(ClientId, AcuityDbTypes.A4S)))
            {
                using (var cm = new SqlCommand("VX_sp_GetOfflineGroupStrata", connection))
                {
                    cm.CommandType = CommandType.StoredProcedure;
                    cm.Parameters.AddWithValue("surveyId", SurveyId);
                    cm.Parameters.AddWithValue("groupId", groupId);
                    cm.Parameters.AddWithValue("status", status ?? (object)System.DBNull.Value);
                    cm.Parameters.AddWithValue("search", search);
                    cm.Parameters.AddWithValue("advancedFilter", tableParams.GetSqlAdvancedFilter());
                    cm.Parameters.AddWithValue("sort", tableParams.GetSqlSort());
                    cm.Parameters.AddWithValue("startIndex", tableParams.GetSqlIndexStart());
                    cm.Parameters.AddWithValue("endIndex", tableParams.GetSqlIndexEnd());

                    connection.Open();

                    result = GetUserStrataResult(tableParams, cm);
                }
            }

            return result;
        }

        /// <summary>
        /// Returns null when the user has no row for that stratum. A null objective or to-do
        /// becomes 0.
        /// </summary>
        public UserStratumDTO GetUserStratum(int userId, int stratumId)
        {
            var result = UnitOfWork.UserQuotas.Where(q => q.UserId == userId && q.QuotaId == stratumId)
                .Select(q => new UserStratumDTO
                {
                    StratumId = q.QuotaId,
                    UserId = q.UserId,
                    UserStatus = q.Status,
                    UserStatusEnum = (QuotaStatus?)q.Status,
                    UserObjective = (int)(q.Objective ?? 0),
                    UserCompleted = (int?)q.Frequence,
                    UserToDo = (int)(q.ToDo ?? 0.0)
                }).FirstOrDefault();

            return result;
        }

        /// <summary>
        /// Creates or updates the UserQuota for each pair of user and stratum. A missing status is
        /// stored as 0. Change-log entries are written per item before the single SaveChanges, and
        /// an empty or null list does nothing.
        /// </summary>
        public void UpdateUserStrata(int userId, IEnumerable<UserStratumDTO> strata)
        {
            if (strata != null && strata.Count() > 0)
            {
                foreach (var stratum in strata)
                {
                    var q = UnitOfWork.UserQuotas.FirstOrDefault(x => stratum.UserId == x.UserId && stratum.StratumId == x.QuotaId);
                    if (q == null)
                    {
                        q = new UserQuota
                        {
                            QuotaId = stratum.StratumId,
                            UserId = stratum.UserId,
                            Status = stratum.UserStatus ?? 0,
                            Objective = stratum.UserObjective,
                            CreatedBy = userId,
                            CreationDate = DateTime.UtcNow,
                            ModifiedBy = userId,
                            ModificationDate = DateTime.UtcNow
                        };

                        UnitOfWork.UserQuotas.Add(q);
                    }
                    else
                    {
                        q.Objective = stratum.UserObjective;
                        q.Status = stratum.UserStatus ?? 0;
                        q.ModifiedBy = userId;
                        q.ModificationDate = DateTime.UtcNow;
                    }

                    Context.ChangeLog.AppendChangeLog(SurveyId, userId, ChangeLogEventType.Update, ChangeLogObjectType.UserQuota, stratum.UserId, stratum.UserName, stratum.Label, stratum.UserName);
                }

                UnitOfWork.SaveChanges();
            }
        }

        /// <summary>
        /// Sets the same objective on every given DTO, changing the caller's objects, then saves
        /// them through UpdateUserStrata.
        /// </summary>
        public void UpdateUserStrataObjectives(int userId, IEnumerable<UserStratumDTO> strata, int objective)
        {
            UpdateUserStrata(userId, strata.Select(s =>
            {
                s.UserObjective = objective;
                return s;
            }).ToArray());
        }

        /// <summary>
        /// Only a Closed stratum spreads its status to every user quota. Any other status leaves
        /// them unchanged. Nothing is saved here.
        /// </summary>
        private void UpdateUserStrataStatus(int userId, Quota quota)
        {
            if (quota.StatusEnum == QuotaStatus.Closed)
            {
                foreach (var userQuota in quota.UserQuotas.ToArray())
                {
                    userQuota.Status = quota.Status;
                    userQuota.ModifiedBy = userId;
                    userQuota.ModificationDate = DateTime.UtcNow;
                }
            }
        }

        /// <summary>
        /// Sets the same status on every given DTO, changing the caller's objects, then upserts
        /// them through UpdateUserStrata.
        /// </summary>
        public void UpdateUserStrataStatus(int userId, IEnumerable<UserStratumDTO> strata, QuotaStatus status)
        {
            UpdateUserStrata(userId, strata.Select(s =>
            {
                s.UserStatus = (int)status;
                return s;
            }).ToArray());
        }

        public void UpdateUserStratum(int userId, UserStratumDTO stratum)
        {
            // Wraps the single stratum in an array so it follows the same upsert and change-log
            // path as a batch.
            UpdateUserStrata(userId, new[] { stratum });
        }
    }
}
