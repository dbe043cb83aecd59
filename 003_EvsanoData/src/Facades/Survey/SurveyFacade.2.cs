/*
 * Loads survey lists for one client from that client's A4S database through stored procedures and
 * maps the rows into survey DTOs. The paged GetSurveys first works out the licence, permission and
 * feature-toggle flags once per call. It then reads one page of rows and builds per-survey rights
 * from each row's allowed and denied masks, then calls GetSurveysCount twice to get the totals for
 * the data table. The other methods are lighter reads: id, name and status lists, autocomplete
 * entries, expired recycle-bin folder ids, and the survey ids a user can reach. Every method opens
 * and disposes its own connection for ClientId, so calls share no state beyond Context.
 */
using Evsano.API.DTO;
using Evsano.API.Survey;
using Evsano.Data.DataGrid;
using Evsano.Framework.Configuration;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;

namespace Evsano.Data.Facades.Survey {
    public partial class SurveyFacade : DataContextFacade {
       /// <summary>
       /// Serves one page of the survey grid. A call makes three database round trips: the page
       /// query, an unfiltered count and a filtered count. Client-wide and user-wide flags are
       /// computed up front so the row loop only repeats the checks that depend on a survey's own
       /// permission masks.
       /// </summary>
       public DataTableResultDTO<SurveyDTO> GetSurveys(DataTableParamsDTO tableParams, int userId, int parentFolderId = 0, bool onlyRecycleBin = false) {
            IList<SurveyDTO> surveys = new List<SurveyDTO>();
            // The security and licence facades are taken once from Context and reused for every
            // row below.
            var securityFacade = Context.Security;
            var licenseFacade = Context.License;

            // Offline is a licence check only and is not tied to the user. It is later ANDed with
            // each row's IsCAPI column, so an unlicensed client never sees an offline survey.
            bool enableOffline = licenseFacade.HasFeature(API.Enums.Client.FeatureType.LiveSInterviewer);
            // Simulation and reporting need both the licence feature and the user's feature
            // permission. Change log needs only the permission.
            bool enableSimulation = licenseFacade.HasFeature(API.Enums.Client.FeatureType.Simulation) && securityFacade.HasPermission(API.Enums.Security.Features.SurveySimulation, userId);
            bool enableChangeLog = Context.Security.HasPermission(API.Enums.Security.Features.ViewChangeLog, userId);
            bool enableReporting = licenseFacade.HasFeature(API.Enums.Client.FeatureType.Reports) && securityFacade.HasPermission(API.Enums.Security.Features.ViewReporting, userId);
            // The SaaS flag comes from application configuration. The toggles below are client
            // settings that default to false when they are not set.
            bool isSaaS = ConfigManager.ApplicationConfig.IsSaaS;
            bool enableTorriraAudience = Context.Configuration.GetClientSetting<bool>(API.Enums.Security.FeatureToggleKey.EnableTorriraAudience.ToString(), false);
            bool enableWordImport = Context.Configuration.GetClientSetting<bool>(API.Enums.Security.FeatureToggleKey.EnableWordImport.ToString(), false);
            bool enableCoPilot = Context.Configuration.GetClientSetting<bool>(API.Enums.Security.FeatureToggleKey.EnableCoPilot.ToString(), false);
            bool enableDynAddenda = Context.Configuration.GetClientSetting<bool>(API.Enums.Security.FeatureToggleKey.EnableDynAddenda.ToString(), false);
            bool enableEngagementRates = Context.Configuration.GetClientSetting<bool>(API.Enums.Security.FeatureToggleKey.EnableEngagementRates.ToString(), false);
            // The sentiment and NPS dashboards need SaaS plus CoPilot plus their own permission.
            // The driver and engagement dashboards below do not check SaaS but need a second
            // toggle. Each row then also requires UseS2 for those two.
            bool canAccessSentimentDashboard =
                isSaaS && enableCoPilot
                && securityFacade.HasPermission(API.Enums.Security.AdvancedAnalytics.ViewSentimentDashboard, userId);

            bool canAccessNpsDashboard =
                isSaaS && enableCoPilot
                && securityFacade.HasPermission(API.Enums.Security.AdvancedAnalytics.ViewNpsDashboard, userId);

            bool canAccessTextHighlighterDashboard =
                enableCoPilot && enableDynAddenda
                && securityFacade.HasPermission(API.Enums.Security.AdvancedAnalytics.ViewConversationDriversDashboard, userId);

            bool canAccessImageHeatMapDashboard =
                enableCoPilot && enableEngagementRates
                && securityFacade.HasPermission(API.Enums.Security.AdvancedAnalytics.ViewEngagementDashboard, userId);

            // Recycle-bin mode overrides any status quick filter. With onlyRecycleBin false and no
            // "status" quick filter, status stays null. The same status value is passed to both
            // count calls, so the totals describe the same set as the page.
            int? status = onlyRecycleBin ? (int)API.Enums.SurveyStatus.RecycleBin : tableParams.GetQuickFilterParam<int?>("status");
            // Search text is sent only when the table marks the request as a search, otherwise
            // empty. Passing it unchanged to the filtered count keeps TotalDisplayedRecords in
            // step with the page.
            var search = tableParams.IsSearch ? tableParams.Search : string.Empty;
            var advancedFilter = GetSurveysAdvancedFilter(tableParams);
            // The client's retention period is read once and used for every row's
            // PlannedPurgeDate.
            var clientObj = Evsano.Data.DataContext.System.GetClient(ClientId, true);
            int retentionInDays = clientObj.RecycleBinRetentionInDays;


            // The connection string is resolved per client, so the query runs against the calling
            // client's own database.
            using (SqlConnection connection = new SqlConnection(Evsano.Data.DataContext.Config.GetClientDBConnectionString(ClientId, AcuityDbTypes.A4S))) {
                using (SqlCommand command = new SqlCommand("VX_listsp_GetSurveys", connection)) {
                    command.CommandType = CommandType.StoredProcedure;
                    command.Parameters.AddWithValue("@userId", userId);
                    command.Parameters.AddWithValue("@parentFolderId", parentFolderId);
                    command.Parameters.AddWithValue("@status", status);
                    command.Parameters.AddWithValue("@search", search);
                    command.Parameters.AddWithValue("@advancedFilter", advancedFilter);
                    // Sort and window come from the data table parameters. The procedure applies
                    // paging, so only the rows for the requested window come back.
                    command.Parameters.AddWithValue("@sort", tableParams.GetSqlSort());
                    command.Parameters.AddWithValue("@startIndex", tableParams.GetSqlIndexStart());
                    command.Parameters.AddWithValue("@endIndex", tableParams.GetSqlIndexEnd());

                    connection.Open();
                    using (SqlDataReader reader = command.ExecuteReader()) {
                        // Ordinals are looked up once, before the loop. GetOrdinal throws if a
                        // column is missing, so every column named here must be in the procedure's
                        // result.
                        int idOrdinal = reader.GetOrdinal("Id");
                        int nameOrdinal = reader.GetOrdinal("Name");
                        int folderNameOrdinal = reader.GetOrdinal("FolderName");
                        int statusOrdinal = reader.GetOrdinal("Status");
                        int evaluatedStatusOrdinal = reader.GetOrdinal("EvaluatedStatus");
                        int completedOrdinal = reader.GetOrdinal("Completed");
                        int objectiveOrdinal = reader.GetOrdinal("Objective");
                        int totalCasesOrdinal = reader.GetOrdinal("TotalCases");
                        int toDoOrdinal = reader.GetOrdinal("ToDo");
                        int dropOutsOrdinal = reader.GetOrdinal("DropOuts");
                        int dropRateOrdinal = reader.GetOrdinal("DropRate");
                        int completionRateOrdinal = reader.GetOrdinal("CompletionRate");
                        int isOfflineOrdinal = reader.GetOrdinal("IsCAPI");
                        int isPublishedOrdinal = reader.GetOrdinal("IsPublished");
                        int lastAccessOrdinal = reader.GetOrdinal("LastAccess");
                        // The permission columns are looked up with SafeGetOrdinal because they
                        // may be absent. A null ordinal leaves the DTO's permission fields as it
                        // sets them.
                        int? allowedPermissionsOrdinal = reader.SafeGetOrdinal("AllowedPermissions");
                        int? deniedPermissionsOrdinal = reader.SafeGetOrdinal("DeniedPermissions");
                        int modifiedOnOrdinal = reader.GetOrdinal("ModifiedOn");
                        int deletedOnOrdinal = reader.GetOrdinal("DeletedOn");
                        int deletedByUserNameOrdinal = reader.GetOrdinal("DeletedByUserName");
                        int restoredOnOrdinal = reader.GetOrdinal("RestoredOn");
                        int restoredByUserNameOrdinal = reader.GetOrdinal("RestoredByUserName");
                        int publishInMarketSightOrdinal = reader.GetOrdinal("PublishInMarketSight");
                        int MarketSightDatasetIdOrdinal = reader.GetOrdinal("MarketSightDatasetId");
                        int useS2Ordinal = reader.GetOrdinal("UseS2");
                        // Id, Name, FolderName, LastAccess and ModifiedOn use the typed getters,
                        // which throw on a database null. The other columns go through SafeRead.
                        while (reader.Read()) {
                            // DropRate and CompletionRate are doubles converted to int?, which
                            // truncates toward zero: 12.7 becomes 12, and null stays null.
                            // IsPublished is true only when the column equals 1. PlannedPurgeDate
                            // adds the retention days to DeletedOn, truncates to midnight, then
                            // adds a day. For example, a survey deleted at 15:30 on day D with 30
                            // days' retention gets midnight at the start of day D+31. This value
                            // is computed for every row, not just for deleted ones.
                            var survey = new SurveyDTO {
                                Id = reader.GetInt32(idOrdinal),
                                Name = reader.GetString(nameOrdinal),
                                FolderName = reader.GetString(folderNameOrdinal),
                                Status = reader.SafeRead<int>(statusOrdinal),
                                EvaluatedStatus = reader.SafeRead<int>(evaluatedStatusOrdinal),
                                Completed = reader.SafeRead<int>(completedOrdinal),
                                Objective = reader.SafeRead<int>(objectiveOrdinal),
                                TotalCases = reader.SafeRead<int?>(totalCasesOrdinal),
                                ToDo = reader.SafeRead<int?>(toDoOrdinal),
                                DropOuts = reader.SafeRead<int?>(dropOutsOrdinal),
                                DropRate = (int?)reader.SafeRead<double?>(dropRateOrdinal),
                                CompletionRate = (int?)reader.SafeRead<double?>(completionRateOrdinal),
                                IsOffline = enableOffline && reader.SafeRead<bool>(isOfflineOrdinal),
                                IsPublished = reader.SafeRead<int>(isPublishedOrdinal) == 1,
                                LastAccess = reader.GetDateTime(lastAccessOrdinal),
                                DeletedOn = reader.SafeRead<DateTime?>(deletedOnOrdinal),
                                PlannedPurgeDate = reader.SafeRead<DateTime>(deletedOnOrdinal).AddDays(retentionInDays).Date.AddDays(1),
                                ModifiedOn = reader.GetDateTime(modifiedOnOrdinal),
                                DeletedByUserName = reader.SafeRead<string>(deletedByUserNameOrdinal),
                                RestoredByUserName = reader.SafeRead<string>(restoredByUserNameOrdinal),
                                RestoredOn = reader.SafeRead<DateTime?>(restoredOnOrdinal),
                                PublishInMarketSight = reader.SafeRead<bool>(publishInMarketSightOrdinal),
                                MarketSightDatasetId = reader.SafeRead<string>(MarketSightDatasetIdOrdinal),
                                UseS2 = reader.SafeRead<bool>(useS2Ordinal)
                            };
                            // Rows in the "System" and "Public Templates" folders are dropped
                            // here, after the procedure has applied the page window. A page can
                            // therefore hold fewer surveys than requested, while the counts still
                            // come from the procedure.
                            if (survey.FolderName != "System" && survey.FolderName != "Public Templates") {
                                // The masks must be set on the survey before ObjectPermissionsDTO
                                // is built from them on the next lines.
                                if (allowedPermissionsOrdinal != null) {
                                    survey.AllowedPermissions = reader.SafeRead<long>((int)allowedPermissionsOrdinal);
                                }
                                if (deniedPermissionsOrdinal != null) {
                                    survey.DeniedPermissions = reader.SafeRead<long>((int)deniedPermissionsOrdinal);
                                }
                                // One permissions object built from this row's masks feeds every
                                // per-object HasPermission check below. Each check also takes
                                // userId.
                                var permissions = new ObjectPermissionsDTO(survey.AllowedPermissions, survey.DeniedPermissions);
                                survey.CanBeStarted = securityFacade.HasPermission(API.Enums.Security.Permissions.Activate, permissions, userId);
                                survey.CanBeModified = securityFacade.HasPermission(API.Enums.Security.Permissions.Modify, permissions, userId);
                                survey.CanBeDeleted = securityFacade.HasPermission(API.Enums.Security.Permissions.Delete, permissions, userId);
                                // Delete permission alone is not enough: an Active survey is never
                                // marked deletable, even for a user who holds Delete.
                                if (survey.CanBeDeleted) {
                                    survey.CanBeDeleted = survey.StatusEnum != API.Enums.SurveyStatus.Active;
                                }
                                // These three flags are the same for every row in the call, taken
                                // from the values computed before the query.
                                survey.CanViewSimulation = enableSimulation;
                                survey.CanViewChangeLog = enableChangeLog;
                                survey.CanViewReporting = enableReporting;
                                // The token is built from the client id and the survey id, so it
                                // differs for each survey in the result.
                                survey.SurveyToken = Evsano.Utilities.Encrypter.GetEncryptedSurveyToken(ClientId, survey.Id);
                                survey.CanViewQuestionnaire = securityFacade.HasPermission(API.Enums.Security.Permissions.ViewQuestionnaire, permissions, userId);
                                survey.CanModifyQuestionnaire = securityFacade.HasPermission(API.Enums.Security.Permissions.ModifyQuestionnaire, permissions, userId);
                                survey.CanViewTranslate = securityFacade.HasPermission(API.Enums.Security.Permissions.ViewQuestionnaireTranslation, permissions, userId);
                                survey.CanModifyTranslate = securityFacade.HasPermission(API.Enums.Security.Permissions.ModifyQuestionnaireTranslation, permissions, userId);
                                // The auto-translate toggle is read from client settings inside
                                // the loop, once per kept row, unlike the toggles read before the
                                // query. The answer is true only when the toggle is on and the
                                // user holds the permission on this survey.
                                survey.CanAutoTranslate = Context.Configuration.GetClientSetting<bool>(API.Enums.Security.FeatureToggleKey.EnableAutoTranslate.ToString(), false) && securityFacade.HasPermission(API.Enums.Security.Permissions.AutoTranslateQuestionnaire, permissions, userId);
                                // Quotas, sample import and result extraction each need a licence
                                // feature plus the per-object permission. Import and extraction
                                // both depend on the SampleManager feature.
                                survey.CanViewQuotas = licenseFacade.HasFeature(API.Enums.Client.FeatureType.QuotaControl) && securityFacade.HasPermission(API.Enums.Security.Permissions.ViewRestrictions, permissions, userId);
                                survey.CanImportSample = licenseFacade.HasFeature(API.Enums.Client.FeatureType.SampleManager) && securityFacade.HasPermission(API.Enums.Security.Permissions.ImportSample, permissions, userId);
                                survey.CanViewQuickResults = securityFacade.HasPermission(API.Enums.Security.Permissions.ViewQuickResults, permissions, userId);
                                survey.CanViewOfflineActivity = securityFacade.HasPermission(API.Enums.Security.Permissions.ViewCAPILog, permissions, userId);
                                survey.CanViewRespondents = securityFacade.HasPermission(API.Enums.Security.Permissions.ViewRespondent, permissions, userId);
                                survey.CanExtractResults = licenseFacade.HasFeature(API.Enums.Client.FeatureType.SampleManager) && securityFacade.HasPermission(API.Enums.Security.Permissions.ExtractResults, permissions, userId);
                                survey.CanViewCaseAssignmentRules = securityFacade.HasPermission(API.Enums.Security.Permissions.CaseAssignmentRules, permissions, userId);
                                survey.CanViewUserQuotas = securityFacade.HasPermission(API.Enums.Security.Permissions.ViewUserRestrictions, permissions, userId);
                                survey.CanViewQualityControl = securityFacade.HasPermission(API.Enums.Security.Permissions.QualityControl, permissions, userId);
                                survey.CanViewDistribution = securityFacade.HasPermission(API.Enums.Security.Permissions.ViewDistribution, permissions, userId);
                                survey.CanViewSurveyStatus = securityFacade.HasPermission(API.Enums.Security.Permissions.ViewSurveyStatus, permissions, userId);
                                survey.EnableTorriraAudience = enableTorriraAudience;
                                survey.EnableWordImport = enableWordImport;
                                survey.CanAccessSentimentDashboard = canAccessSentimentDashboard;
                                survey.CanAccessNpsDashboard = canAccessNpsDashboard;
                                // The two dashboards that need UseS2 combine the call-wide access
                                // flag with this survey's UseS2 column. A survey without UseS2
                                // never exposes them.
                                survey.CanAccessTextHighlighterDashboard = canAccessTextHighlighterDashboard && survey.UseS2;
                                survey.CanAccessImageHeatMapDashboard = canAccessImageHeatMapDashboard && survey.UseS2;

                                surveys.Add(survey);
                            }
                        }
                    }
                }
            }
            // Echo is returned unchanged so the client table can match the response to its
            // request. TotalRecords counts with status only. TotalDisplayedRecords adds search and
            // the advanced filter.
            return new DataTableResultDTO<SurveyDTO> {
                Echo = tableParams.Echo,
                Data = (IEnumerable)surveys,
                TotalRecords = GetSurveysCount(userId, parentFolderId, status),
                TotalDisplayedRecords = GetSurveysCount(userId, parentFolderId, status, search, advancedFilter)
            };
        }

        /// <summary>
        /// A light list of id, name and status from the same procedure. It sends only user, folder
        /// and status, with no search, sort or window. It does no folder-name filtering and sets no
        /// permission flags.
        /// </summary>
        public IEnumerable<SurveyDTO> GetSurveys(int userId, int parentFolderId, int? status = null) {
            IList<SurveyDTO> surveys = new List<SurveyDTO>();

            using (SqlConnection connection = new SqlConnection(Evsano.Data.DataContext.Config.GetClientDBConnectionString(ClientId, AcuityDbTypes.A4S))) {
                using (SqlCommand command = new SqlCommand("VX_listsp_GetSurveys", connection)) {
                    command.CommandType = CommandType.StoredProcedure;
                    command.Parameters.AddWithValue("@userId", userId);
                    command.Parameters.AddWithValue("@parentFolderId", parentFolderId);
                    command.Parameters.AddWithValue("@status", status);

                    connection.Open();
                    using (SqlDataReader reader = command.ExecuteReader()) {
                        int idOrdinal = reader.GetOrdinal("Id");
                        int nameOrdinal = reader.GetOrdinal("Name");
                        int statusOrdinal = reader.GetOrdinal("Status");
                        // Each row maps through SafeRead, so a null Id or Status does not stop the
                        // read the way the typed getters above would.
                        while (reader.Read()) {
                            var survey = new SurveyDTO {
                                Id = reader.SafeRead<int>(idOrdinal),
                                Name = reader.SafeRead<string>(nameOrdinal),
                                Status = reader.SafeRead<int>(statusOrdinal)
                            };
                            surveys.Add(survey);
                        }
                    }
                }
            }
            return surveys;
        }

        /// <summary>
        /// Counts through the same procedure as the page query, with countOnly set. The search and
        /// filter default to empty when the caller leaves them out, which gives the unfiltered
        /// TotalRecords.
        /// </summary>
        private int GetSurveysCount(int userId, int parentFolderId, int? status, string search = "", string advancedFilter = "") {
            int count = 0;

            using (SqlConnection connection = new SqlConnection(Evsano.Data.DataContext.Config.GetClientDBConnectionString(ClientId, AcuityDbTypes.A4S))) {
                using (SqlCommand command = new SqlCommand("VX_listsp_GetSurveys", connection)) {
                    command.CommandType = CommandType.StoredProcedure;
                    command.Parameters.AddWithValue("@userId", userId);
                    command.Parameters.AddWithValue("@parentFolderId", parentFolderId);
                    command.Parameters.AddWithValue("@status", status);
                    command.Parameters.AddWithValue("@search", search);
                    command.Parameters.AddWithValue("@advancedFilter", advancedFilter);
                    // With an empty sort and both indexes at -1, no page window is sent, so the
                    // count covers the whole matching set.
                    command.Parameters.AddWithValue("@sort", string.Empty);
                    command.Parameters.AddWithValue("@startIndex", -1);
                    command.Parameters.AddWithValue("@endIndex", -1);
                    command.Parameters.AddWithValue("@countOnly", true);

                    connection.Open();
                    // The procedure must return a single integer in the first column of the first
                    // row. The unboxing cast throws if it returns null or another numeric type.
                    count = (int)command.ExecuteScalar();
                }
            }

            return count;
        }

        /// <summary>
        /// A preset for the general autocomplete: no strata or distribution restriction, offline
        /// false, recycle-bin surveys excluded, and no survey kept back by id. The non-generic
        /// result is cast back to the DTO type.
        /// </summary>
        public IEnumerable<AutoCompleteSurveyDTO> GetSurveysForAutoComplete(int userId, bool useS2) {
            return this.GetSurveysForAutoComplete(userId, false, false, false, true, 0, useS2).Cast<AutoCompleteSurveyDTO>();
        }

        /// <summary>
        /// Returns a non-generic IEnumerable whose items are all AutoCompleteSurveyDTO. The
        /// doNotExcludeSurveyId value goes to the procedure, and callers pass 0 when no survey
        /// needs keeping.
        /// </summary>
        public IEnumerable GetSurveysForAutoComplete(int userId, bool withStrataOnly, bool withDistributionsOnly, bool isOffline, bool excludeSurveysInRecycleBin, int doNotExcludeSurveyId, bool? useS2 = null) {
            IList<AutoCompleteSurveyDTO> surveys = new List<AutoCompleteSurveyDTO>();

            using (SqlConnection connection = new SqlConnection(Evsano.Data.DataContext.Config.GetClientDBConnectionString(ClientId, AcuityDbTypes.A4S))) {
                using (SqlCommand command = new SqlCommand("VX_listsp_GetSurveysForAutoComplete", connection)) {
                    command.CommandType = CommandType.StoredProcedure;
                    command.Parameters.AddWithValue("@userId", userId);
                    command.Parameters.AddWithValue("@withStrataOnly", withStrataOnly);
                    command.Parameters.AddWithValue("@withDistributionsOnly", withDistributionsOnly);
                    command.Parameters.AddWithValue("@isCAPI", isOffline);
                    command.Parameters.AddWithValue("@excludeRecycleBinSurveys", excludeSurveysInRecycleBin);
                    command.Parameters.AddWithValue("@doNotExcludeSurveyId", doNotExcludeSurveyId);
                    // A null useS2 is passed on as is, leaving the procedure's own filter choice
                    // in effect.
                    command.Parameters.AddWithValue("@useS2", useS2);

                    connection.Open();
                    using (SqlDataReader reader = command.ExecuteReader()) {
                        int idOrdinal = reader.GetOrdinal("Id");
                        int nameOrdinal = reader.GetOrdinal("SurveyName");
                        int folderNameOrdinal = reader.GetOrdinal("FolderName");
                        int lastModificationDateOrdinal = reader.GetOrdinal("LastModificationDate");
                        while (reader.Read()) {
                            int id = reader.SafeRead<int>(idOrdinal);
                            string name = reader.SafeRead<string>(nameOrdinal);
                            string folderName = reader.SafeRead<string>(folderNameOrdinal);
                            // The value is read as a non-nullable DateTime, so LastModification
                            // always holds a value even though the property is nullable.
                            DateTime? lastModification = reader.SafeRead<DateTime>(lastModificationDateOrdinal);
                            // Same exclusion as the paged grid: entries in the "System" and
                            // "Public Templates" folders are never offered.
                            if (folderName != "System" && folderName != "Public Templates") {
                                surveys.Add(new AutoCompleteSurveyDTO {
                                    Value = id,
                                    Label = name,
                                    Folder = folderName,
                                    LastModification = lastModification
                                });
                            }
                        }
                    }
                }
            }

            // Sorted by folder, then by label within the folder. OrderBy is deferred, so the sort
            // runs each time the result is enumerated.
            return surveys.OrderBy(s => s.Folder).ThenBy(s => s.Label);
        }

        /// <summary>
        /// Returns ids of recycle-bin folders that the procedure treats as expired for the given
        /// retention period. How expiry is decided is left to the procedure.
        /// </summary>
        public IEnumerable<int> GetExpiredSurveyFolderIdsInRecycleBin(int retentionInDays) {
            // The purge date is the next UTC midnight. It uses the same day-after rounding as
            // PlannedPurgeDate in the grid, so a survey shown with a given planned purge date
            // becomes eligible once that midnight is reached.
            var purgeDate = DateTime.UtcNow.Date.AddDays(1);
            IList<int> folderIds = new List<int>();

            using (SqlConnection connection = new SqlConnection(Evsano.Data.DataContext.Config.GetClientDBConnectionString(ClientId, AcuityDbTypes.A4S))) {
                using (SqlCommand command = new SqlCommand("VX_sp_GetExpiredSurveyFolderIdsInRecycleBin", connection)) {
                    command.CommandType = CommandType.StoredProcedure;
                    // The retention period is passed in, not read from the client, so the caller
                    // decides which retention applies.
                    command.Parameters.AddWithValue("@purgeDate", purgeDate);
                    command.Parameters.AddWithValue("@retentionInDays", retentionInDays);

                    connection.Open();
                    using (SqlDataReader reader = command.ExecuteReader()) {
                        int idOrdinal = reader.GetOrdinal("Id");
                        while (reader.Read()) {
                            int id = reader.GetInt32(idOrdinal);
                            folderIds.Add(id);
                        }
                    }
                }
            }

            return folderIds;
        }

        /// <summary>
        /// Uses the autocomplete procedure with only the user id, and returns plain survey DTOs
        /// with id, name, modification date and UseS2. Unlike the autocomplete methods, it does not
        /// filter by folder and does not sort.
        /// </summary>
        public virtual IEnumerable<SurveyDTO> GetSurveys(int userId) {
            IList<SurveyDTO> surveys = new List<SurveyDTO>();

            using (SqlConnection connection = new SqlConnection(Evsano.Data.DataContext.Config.GetClientDBConnectionString(ClientId, AcuityDbTypes.A4S))) {
                using (SqlCommand command = new SqlCommand("VX_listsp_GetSurveysForAutoComplete", connection)) {
                    command.CommandType = CommandType.StoredProcedure;
                    command.Parameters.AddWithValue("@userId", userId);

                    connection.Open();
                    using (SqlDataReader reader = command.ExecuteReader()) {
                        int idOrdinal = reader.GetOrdinal("Id");
                        int nameOrdinal = reader.GetOrdinal("SurveyName");
                        int lastModificationDateOrdinal = reader.GetOrdinal("LastModificationDate");
                        int useS2Ordinal = reader.GetOrdinal("UseS2");
                        // The typed getters throw on a database null, so these four columns must
                        // always be filled in the result.
                        while (reader.Read()) {
                            int id = reader.GetInt32(idOrdinal);
                            string name = reader.GetString(nameOrdinal);
                            DateTime? lastModification = reader.GetDateTime(lastModificationDateOrdinal);
                            bool useS2 = reader.GetBoolean(useS2Ordinal);
                            surveys.Add(new SurveyDTO {
                                Id = id,
                                Name = name,
                                ModifiedOn = lastModification,
                                UseS2 = useS2
                            });
                        }
                    }
                }
            }

            return surveys;
        }

        /// <summary>
        /// Lists the ids of surveys the user can reach, using the generic list procedure with
        /// security turned on.
        /// </summary>
        public IList<int> GetUserSurveysIds(int userId) {
            IList<int> surveys = new List<int>();

            using (SqlConnection connection = new SqlConnection(Evsano.Data.DataContext.Config.GetClientDBConnectionString(ClientId, AcuityDbTypes.A4S))) {
                using (SqlCommand command = new SqlCommand("VX_listsp_Generic", connection)) {
                    command.CommandType = CommandType.StoredProcedure;
                    command.Parameters.AddWithValue("@userId", userId);
                    // The query text is a fixed literal, and the filter and sort strings are
                    // empty, so nothing from the caller enters the SQL text. Only userId varies.
                    command.Parameters.AddWithValue("@systemQuery", "SELECT Id FROM Survey s");
                    command.Parameters.AddWithValue("@nvcFilter", "");
                    command.Parameters.AddWithValue("@nvcSortOrder", "");
                    command.Parameters.AddWithValue("@iStartIndex", 0);
                    command.Parameters.AddWithValue("@iEndIndex", 0);
                    command.Parameters.AddWithValue("@getCountOnly", 0);
                    // Security is on, with "Id" as the access key, so the procedure applies the
                    // user's access to the survey ids. The result is read from the "Id" column.
                    command.Parameters.AddWithValue("@useSecurity", 1);
                    command.Parameters.AddWithValue("@accessKeyName", "Id");

                    connection.Open();
                    using (SqlDataReader reader = command.ExecuteReader()) {
                        int idOrdinal = reader.GetOrdinal("Id");
                        while (reader.Read()) {
                            int id = reader.GetInt32(idOrdinal);
                            surveys.Add(id);
                        }
                    }
                }
            }

            return surveys;
        }
    }
}
