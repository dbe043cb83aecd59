/*
 * Reads and changes one client's survey records through the unit of work, and uses stored
 * procedures on direct SQL connections for the recycle-bin listings and the translated setting
 * labels. Survey status changes made here go through UpdateSurveyStatus. StartSurvey, StopSurvey
 * and RestoreSurvey call it only after a permission check, and it writes a change log entry and a
 * status history row before saving. A survey is in the recycle bin when its status is Deleted, and
 * purge dates are worked out from a retention count in days. Offline-survey answers are cached per
 * facade instance, so that instance does not see later changes to IsCAPI or to the license.
 */
using Evsano.API.DTO;
using Evsano.API.Entities;
using Evsano.API.Enums;
using Evsano.API.Enums.Client;
using Evsano.API.Enums.Security;
using Evsano.API.Logging;
using Evsano.API.Settings;
using Evsano.API.Survey;
using Evsano.API.Surveys.Enums;
using Evsano.Model.ClientDatabase;
using Evsano.Data.DataGrid;
using Evsano.Data.Facades;
using Evsano.Data.Facades.Security;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.SqlClient;
using System.Linq.Expressions;
using System.Resources;
using System.Text.RegularExpressions;
using Torrira;
using Evsano.Model;
using System.Data;
using System.Linq;
using Torrira.Diagnostic;

namespace Evsano.Data.Facades.Survey
{
    /// <summary>
    /// Summary description for SurveyFacade.
    /// </summary>
    public partial class SurveyFacade : DataContextFacade
    {
        /// <summary>
        /// Source of the survey, recent-survey and status-history sets. Every method that writes
        /// here ends with its SaveChanges.
        /// </summary>
        Evsano.Model.Client.IUnitOfWork UnitOfWork { get; set; }
        /// <summary>
        /// Maps survey id to the cached IsOfflineSurvey result. It lives as long as this facade
        /// instance and has no expiry, so an entry, once added, is never refreshed.
        /// </summary>
        Lazy<Dictionary<int, bool>> isOfflineSurveyCache = new Lazy<Dictionary<int, bool>>(() => new Dictionary<int, bool>());
        public SurveyFacade(DataContext context, Evsano.Model.Client.IUnitOfWork unitOfWork) : base(context)
        {
            UnitOfWork = unitOfWork;
        }

        /// <summary>
        /// Ids of zero or less return false without a query. GetUserLatestSurveyId relies on this
        /// to turn its default 0 into "no survey".
        /// </summary>
        public virtual bool SurveyExists(int surveyId)
        {
            if (surveyId > 0)
            {
                return UnitOfWork.Surveys.Any(s => s.Id == surveyId);
            }
            return false;
        }

        /// <summary>
        /// A survey that does not exist also gives false, the same as one that exists but is not
        /// Deleted.
        /// </summary>
        public bool IsSurveyInRecycleBin(int surveyId)
        {
            return UnitOfWork.Surveys.Any(s => s.Id == surveyId && (SurveyStatus)s.Status == SurveyStatus.Deleted);
        }

        /// <summary>
        /// A null folderId matches Deleted surveys in every folder. A value limits the result to
        /// that one folder and does not include its subfolders.
        /// </summary>
        public IEnumerable<Evsano.Model.ClientDatabase.Survey> GetSurveyInRecycleBin(int? folderId = null)
        {
            return UnitOfWork.Surveys.Where(s => (folderId == null || folderId == s.SurveyFolderId) && (SurveyStatus)s.Status == SurveyStatus.Deleted);
        }
        /// <summary>
        /// The stored procedure chooses the ids. This method only passes the cutoff and the
        /// retention count, then collects the Id column from each row in order.
        /// </summary>
        public IEnumerable<int> GetExpiredSurveyIdsInRecycleBin(int retentionInDays)
        {

            // Start of the next UTC day. A call at any time during a UTC day passes the same
            // purgeDate, which matches the midnight-aligned PlannedPurgeDate in GetRecycleFolders.
            DateTime purgeDate = DateTime.UtcNow.Date.AddDays(1);
            IList<int> result = new List<int>();
            using (SqlConnection connection = new SqlConnection(Evsano.Data.DataContext.Config.GetClientDBConnectionString(ClientId, AcuityDbTypes.A4S)))
            {
                using (SqlCommand command = new SqlCommand("VX_sp_GetExpiredSurveyIdsInRecycleBin", connection))
                {
                    command.CommandType = CommandType.StoredProcedure;
                    command.Parameters.AddWithValue("@purgeDate", purgeDate);
                    command.Parameters.AddWithValue("@retentionInDays", retentionInDays);
                    connection.Open();

                    using (SqlDataReader dataReader = command.ExecuteReader())
                    {


                        // The ordinal is looked up once, outside the loop. A result set without an
                        // Id column throws here before any row is read.
                        int idOrdinal = dataReader.GetOrdinal("Id");
                        while (dataReader.Read())
                        {
                            int id = dataReader.GetInt32(idOrdinal);
                            result.Add(id);
                        }
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// ToArray runs the query now, so the caller gets a fixed list of ids and not a query that
        /// would run again each time it is enumerated.
        /// </summary>
        public IEnumerable<int> GetSurveyIdsInRecycleBin(int? folderId = null)
        {
            return GetSurveyInRecycleBin(folderId).Select(s => s.Id).ToArray();
        }


        /// <summary>
        /// The projection maps nullable action and mode columns to defaults: EndMessageAndRedirect
        /// for termination and inactive actions, RedirectWithForwarding for quota or close,
        /// FromTopWithNewRecord for reaccess, Open for access mode, and Off for save-and-continue.
        /// The translated labels are then merged into SettingLabelsPerLanguage.
        /// </summary>
        public virtual SurveySettingsDTO GetSurveySettings(int surveyId)
        {
            SurveySettingsDTO settings = UnitOfWork.Surveys.Where(s => s.Id == surveyId).Select(s => new SurveySettingsDTO
            {
                Id = s.Id,
                Name = s.Name,
                Description = s.Description,
                Status = (SurveyStatus)s.Status,
                InputRequired = s.InputRequired,
                AllowBackwardJumps = s.AllowBackwardJumps,
                TerminationAction = (TerminationActions)(s.TerminationAction ?? ((int)TerminationActions.EndMessageAndRedirect)),
                TerminationUrl = s.TerminationUrl,
                QuotaMetOrCloseAction = (QuotaMetOrCloseActions)(s.QuotaMetOrCloseAction ?? ((int)QuotaMetOrCloseActions.RedirectWithForwarding)),
                QuotaMetOrCloseUrl = s.QuotaMetOrCloseUrl,
                InactiveSurveyAction = (TerminationActions)(s.InactiveSurveyAction ?? ((int)TerminationActions.EndMessageAndRedirect)),
                InactiveSurveyUrl = s.InactiveSurveyUrl,
                SurveyReaccessAction = (SurveyReaccessActions)(s.SurveyReaccessAction ?? ((int)SurveyReaccessActions.FromTopWithNewRecord)),
                SurveyReaccessUrl = s.SurveyReaccessUrl,
                SurveyAccessMode = (SurveyAccessModes)(s.SurveyAccessMode ?? ((int)SurveyAccessModes.Open)),
                SurveyPassword = s.SurveyPassword,
                SurveyLoginPageUrl = s.SurveyLoginPageUrl,
                PreventSurveyIndexing = s.PreventSurveyIndexing,
                StartDate = s.StartDate,
                EndDate = s.EndDate,
                SessionTimeout = s.SessionTimeout,
                MaxActiveSessions = s.MaxActiveSessions,
                AllowSaveNContinue = (AllowSaveNContinueOptions)(s.AllowSaveNContinue ?? (int)(AllowSaveNContinueOptions.Off)),
                AutomaticDataCleaning = s.AutomaticDataCleaning,
                AllowLowerCaseInOpenEnds = s.AllowLowerCaseInOpenEnds,
                AutoGeneratePinMask = s.AutoGeneratePinMask,
                IsCompleted = s.IsCompleted,
                CustomSurveyIdentifier = s.CustomSurveyIdentifier,
                CustomDomain = s.CustomDomain,
                IsCAPI = s.IsCAPI,
                EnableLegacyBrowserWarning = s.EnableLegacyBrowserWarning
            }).FirstOrDefault();

            //Load all lables related to survey setting
            Logger.Trace("LoadSettingLabels");
            // This connection comes from CreateNewConnection. The recycle-bin queries instead
            // build theirs from the A4S client connection string.
            using (SqlConnection conn = Evsano.Data.DataContext.Config.CreateNewConnection(ClientId))
            {
                using (SqlCommand command = new SqlCommand("Vx_sp_GetTranslatedText", conn))
                {
                    conn.Open();
                    command.CommandType = CommandType.StoredProcedure;
                    command.Parameters.Add(new SqlParameter("@iObjectId", surveyId));
                    command.Parameters.Add(new SqlParameter("@vcObjectType", "Survey"));
                    using (var reader = command.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            // Each row holds one translation: a language, a setting name and its
                            // text. The three columns are read as strings, so the reads assume
                            // they are not NULL.
                            string lang = reader.GetString(reader.GetOrdinal("Language"));
                            string objectProperty = reader.GetString(reader.GetOrdinal("ObjectProperty"));
                            string textValue = reader.GetString(reader.GetOrdinal("TextValue"));

                            // The inner dictionary for a language is created the first time that
                            // language appears.
                            if (!settings.SettingLabelsPerLanguage.ContainsKey(lang))
                            {
                                settings.SettingLabelsPerLanguage.Add(lang, new Dictionary<SurveySettingKey, string>());
                            }

                            // ObjectProperty must match a SurveySettingKey name exactly, or
                            // Enum.Parse throws. The indexer assigns rather than adds, so a
                            // repeated language and key pair keeps the text from the last row.
                            settings.SettingLabelsPerLanguage[lang][(SurveySettingKey)Enum.Parse(typeof(SurveySettingKey), objectProperty)] = textValue;
                        }
                    }
                }
            }

            return settings;
        }

        /// <summary>
        /// Sorts by LastModificationDate ascending, so this returns the survey with the earliest
        /// modification date. It returns 0 when there are no surveys.
        /// </summary>
        public int GetLatestSurveyId()
        {
            return UnitOfWork.Surveys
                   .OrderBy(s => s.LastModificationDate)
                   .Select(s => s.Id)
                   .FirstOrDefault();
        }

        /// <summary>
        /// Takes the most recently accessed survey for the user, skipping surveys whose folder is
        /// named "System" or "Public Templates".
        /// </summary>
        public int GetUserLatestSurveyId(int userId)
        {
            int id = UnitOfWork.UserRecentSurveys
                .Where(s => s.UserId == userId && s.Survey != null && s.Survey.SurveyFolder != null && s.Survey.SurveyFolder.Name != "System" && s.Survey.SurveyFolder.Name != "Public Templates")
                .OrderByDescending(s => s.AccessDate)
                .Select(s => s.SurveyId)
                .FirstOrDefault();

            // Covers both the default 0 from an empty query and an id whose survey row no longer
            // exists. Either way the caller gets 0.
            if (!this.SurveyExists(id))
            {
                return 0;
            }
            return id;
        }

        /// <summary>
        /// Updates or inserts the user's access record for a survey. Nothing is saved when the
        /// survey is unknown or sits in a "System" or "Public Templates" folder, which are the same
        /// folders GetUserLatestSurveyId skips.
        /// </summary>
        public void UpdateUserLatestSurveyId(int userId, int surveyId)
        {
            Evsano.Model.ClientDatabase.Survey survey = UnitOfWork.Surveys.FirstOrDefault(s => s.Id == surveyId);
            if (survey != null && survey.SurveyFolder.Name != "System" && survey.SurveyFolder.Name != "Public Templates")
            {
                var userRecentSurvey = UnitOfWork.UserRecentSurveys.FirstOrDefault(s => s.UserId == userId && s.SurveyId == surveyId);
                // There is at most one row per user and survey pair. A repeat visit only moves
                // AccessDate forward.
                if (userRecentSurvey == null)
                {
                    userRecentSurvey = new UserRecentSurvey()
                    {
                        UserId = userId,
                        SurveyId = surveyId,
                        AccessDate = DateTime.UtcNow
                    };
                    UnitOfWork.UserRecentSurveys.Add(userRecentSurvey);
                }
                else
                {
                    userRecentSurvey.AccessDate = DateTime.UtcNow;
                }
                UnitOfWork.SaveChanges();
            }
        }

        /// <summary>
        /// Returns null when no survey has this id.
        /// </summary>
        public string GetSurveyName(int surveyId)
        {
            return UnitOfWork.Surveys
                .Where(s => s.Id == surveyId)
                .Select(s => s.Name)
                .FirstOrDefault();
        }

        public string GetSurveyDescription(int surveyId)
        {
            return UnitOfWork.Surveys
                .Where(s => s.Id == surveyId)
                .Select(s => s.Description)
                .FirstOrDefault();
        }

        /// <summary>
        /// Names must be unique within a folder. The check leaves out the survey itself, so saving
        /// its current name again does not throw.
        /// </summary>
        public void UpdateSurveyName(int surveyId, string name)
        {
            var survey = UnitOfWork.Surveys.Where(s => s.Id == surveyId).FirstOrDefault();
            if (UnitOfWork.Surveys.Where(s => s.Name == name && s.Id != surveyId && s.SurveyFolderId == survey.SurveyFolderId).Count() > 0)
            {
                throw new DuplicateNameException();
            }
            survey.Name = name;
            UnitOfWork.SaveChanges();
        }

        /// <summary>
        /// Does nothing when the survey already has the requested status, so no change log entry or
        /// history row is written for it.
        /// </summary>
        public void UpdateSurveyStatus(int surveyId, int userId, SurveyStatus status)
        {
            var survey = UnitOfWork.Surveys.FirstOrDefault(s => s.Id == surveyId);

            // The change log description embeds the survey name, the old status and the new
            // status, separated by semicolons, inside the ## markers.
            if (survey.Status != (int)status)
            {
                //update ChangeLog
                DataContext.System.AppendChangeLogWithDescription(surveyId, ClientId, userId, Evsano.Model.ClientDatabase.ChangeLogEventType.StateChanged, Evsano.Model.ClientDatabase.ChangeLogObjectType.Project, survey.Id, survey.Name, string.Format("##ChangeLog_QuestionnaireStatusUpdate:{0};{1};{2}##", survey.Name, ((SurveyStatus)(byte)survey.Status).ToString(), status.ToString()));

                // Live records who started the survey and when, and Stopped records who stopped it
                // and when. Any other status changes only Status and the logs.
                if (status == SurveyStatus.Live)
                {
                    survey.LastStartedBy = userId;
                    survey.LastStartedDate = DateTime.UtcNow;
                }
                else if (status == SurveyStatus.Stopped)
                {
                    survey.LastStoppedBy = userId;
                    survey.LastStoppedDate = DateTime.UtcNow;
                }
                // AddSurveyHistoryChange calls SaveChanges itself, before Status is assigned
                // below. A second SaveChanges then stores the new status.
                AddSurveyHistoryChange(surveyId, userId, survey.Name, status);
                survey.Status = (int)status;
                UnitOfWork.SaveChanges();
            }
        }

        public void UpdateSurveyMarketSightDatasetId(int surveyId, string datasetId)
        {
            var survey = UnitOfWork.Surveys.Where(s => s.Id == surveyId).FirstOrDefault();
            survey.MarketSightDatasetId = datasetId;
            UnitOfWork.SaveChanges();
        }

        /// <summary>
        /// Turning S2 on also clears IsCAPI. Turning it off leaves IsCAPI as it is.
        /// </summary>
        public void UpdateSurveyUseS2(int surveyId, bool useS2)
        {
            var survey = UnitOfWork.Surveys.Where(s => s.Id == surveyId).FirstOrDefault();
            if (useS2)
            {
                survey.IsCAPI = false;
            }
            survey.UseS2 = useS2;
            UnitOfWork.SaveChanges();
        }

        /// <summary>
        /// A caller without CanStartStopSurvey gets no exception. The call returns and nothing
        /// changes.
        /// </summary>
        public void StopSurvey(int userId, int surveyId)
        {
            if (Context.Security.HasPermission(Permissions.CanStartStopSurvey, surveyId, userId))
            {
                UpdateSurveyStatus(surveyId, userId, SurveyStatus.Stopped);
            }

        }
        /// <summary>
        /// Both license checks run before the status change. If either Assert throws, the status
        /// stays as it was, but the finally block still sends notifications for both counters.
        /// </summary>
        public void StartSurvey(int userId, int surveyId)
        {
            if (Context.Security.HasPermission(Permissions.CanStartStopSurvey, surveyId, userId))
            {
                try
                {
                    Context.License.Assert(LicenseCounterType.ActiveSurveys);
                    Context.License.Assert(LicenseCounterType.ProjectMember);

                    UpdateSurveyStatus(surveyId, userId, SurveyStatus.Live);
                }
                finally
                {
                    Context.License.SendNotifications(LicenseCounterType.ActiveSurveys);
                    Context.License.SendNotifications(LicenseCounterType.ProjectMember);
                }
            }
        }

        /// <summary>
        /// Needs Delete permission, not CanStartStopSurvey. A restored survey comes back as
        /// Stopped, not in the status it had before deletion.
        /// </summary>
        public void RestoreSurvey(int userId, int surveyId)
        {
            if (Context.Security.HasPermission(Permissions.Delete, surveyId, userId))
            {
                UpdateSurveyStatus(surveyId, userId, SurveyStatus.Stopped);
                // The survey is read again here to get its folder id.
                var survey = UnitOfWork.Surveys.FirstOrDefault(s => s.Id == surveyId);

                // To retore a client survey, the parent folder status need to be Active.
                UpdateFolderStatus(survey.SurveyFolderId, userId, SurveyFolderStatus.Active, false);
            }
        }

        /// <summary>
        /// Appends one status history row holding the survey name at the time of the change, and
        /// saves it at once.
        /// </summary>
        private void AddSurveyHistoryChange(int surveyId, int userId, string name, SurveyStatus status)
        {
            SurveyStatusHistory history = new SurveyStatusHistory
            {
                SurveyId = surveyId,
                ModifiedBy = userId,
                Status = (int)status,
                Date = DateTime.UtcNow,
                Name = name
            };
            UnitOfWork.SurveyStatusHistories.Add(history);
            UnitOfWork.SaveChanges();
        }

        /// <summary>
        /// Gets the name of the unique survey for the copy.
        /// </summary>
        /// <param name="surveyName">Name of the survey.</param>
        /// <returns></returns>
        public string GetSurveyNameForCopy(string surveyName)
        {
            // Removes one trailing underscore-and-digits suffix. For example, "Brand_3" becomes
            // "Brand" and "Brand_v2" stays as it is.
            string sName = Regex.Replace(surveyName, @"_(\d+)$", String.Empty);

            // Every survey name is loaded, across all folders, so the new name is unique for the
            // whole client and not just one folder.
            string[] existingQuestionnaireName = UnitOfWork.Surveys.Select(s => s.Name).ToArray();

            int testNumber = 0;
            string newName = null;
            // Counts up from 1 until the candidate matches no existing name, ignoring case. With
            // "Brand_1" and "brand_2" already present, "Brand_3" gives "Brand_3".
            do
            {
                testNumber++;
                newName = string.Format("{0}_{1}", sName, testNumber);
            } while (existingQuestionnaireName.Any(s => s.Equals(newName, StringComparison.InvariantCultureIgnoreCase)));

            return newName;
        }

        /// <summary>
        /// Reads the questionnaire data model, not the unit of work, and returns the languages
        /// stored for the questionnaire whose id equals surveyId.
        /// </summary>
        public IEnumerable<string> GetAvailableLanguages(int surveyId)
        {
            var result = Evsano.Data.EFDataManager.Current.GetQuestionnaireDataModel(ClientId, 0).QuestionnaireLanguages
                    .FindWhere(q => q.QuestionnaireId == surveyId).
                    Select(l => l.Language);
            return result;
        }

        public bool IsSurveyPublished(int surveyId)
        {
            var questionnaire = Evsano.Data.EFDataManager.Current.GetQuestionnaireDataModel(ClientId, 0).Questionnaires.FindById(surveyId);
            // A survey counts as published only when its questionnaire has more than one version.
            // A missing questionnaire gives false.
            return questionnaire == null ? false : questionnaire.Versions.Count() > 1;
        }

        /// <summary>
        /// Gets a value indicating whether the survey is an offline survey.
        /// </summary>
        /// <param name="surveyId">The survey identifier.</param>
        /// <returns>Boolean representing if the survey is an offline survey.</returns>
        public bool IsOfflineSurvey(int surveyId)
        {
            bool result = false;
            // Only the first call for each id queries the database and the license. Later calls
            // return the cached value.
            if (!this.isOfflineSurveyCache.Value.TryGetValue(surveyId, out result))
            {
                result = UnitOfWork.Surveys.Where(s => s.Id == surveyId).Select(s => s.IsCAPI).FirstOrDefault();
                // A survey marked IsCAPI still counts as not offline when the license lacks the
                // QONA feature. That combined result is what gets cached.
                if (result && !Context.License.HasFeature(FeatureType.QONA))
                {
                    result = false;
                }
                this.isOfflineSurveyCache.Value.Add(surveyId, result);
            }
            return result;
        }

        /// <summary>
        /// Lists the user's recycle-bin folders as returned by the stored procedure and adds a
        /// delete permission flag and a planned purge date to each.
        /// </summary>
        public List<SurveyFolderDTO> GetRecycleFolders(int userId)
        {
            var folders = new List<SurveyFolderDTO>();
            SecurityFacade secFac = Context.Security;
            using (SqlConnection connection = new SqlConnection(Evsano.Data.DataContext.Config.GetClientDBConnectionString(ClientId, AcuityDbTypes.A4S)))
            {
                using (SqlCommand command = new SqlCommand("VX_listsp_GetRecycleBinFolders", connection))
                {
                    command.CommandType = CommandType.StoredProcedure;
                    command.Parameters.AddWithValue("@userId", userId);
                    connection.Open();
                    // The client's retention setting is read once, before any rows, and used for
                    // every folder.
                    int retentionInDays = DataContext.System.GetClient(ClientId).RecycleBinRetentionInDays;
                    using (SqlDataReader dataReader = command.ExecuteReader())
                    {
                        int idOrdinal = dataReader.GetOrdinal("Id");
                        int parentIdOrdinal = dataReader.GetOrdinal("ParentId");
                        int folderNameOrdinal = dataReader.GetOrdinal("FolderName");
                        int folderStatusOrdinal = dataReader.GetOrdinal("FolderStatus");
                        // These ordinals are optional. When either one has no value, that
                        // permission mask stays 0 for every row.
                        int? allowedPermissionsOrdinal = dataReader.SafeGetOrdinal("AllowedPermissions");
                        int? deniedPermissionsOrdinal = dataReader.SafeGetOrdinal("DeniedPermissions");

                        // The column names "LastestDeleteDate" and "LastestRestoreDate" must match
                        // the stored procedure's output exactly as written.
                        int latestDeleteDateOrdinal = dataReader.GetOrdinal("LastestDeleteDate");
                        int deleteModifiedByUserNameOrdinal = dataReader.GetOrdinal("DeleteModifiedByUserName");
                        int latestRestoreDateOrdinal = dataReader.GetOrdinal("LastestRestoreDate");
                        int restoreModifiedByUserNameOrdinal = dataReader.GetOrdinal("RestoreModifiedByUserName");

                        while (dataReader.Read())
                        {
                            long allowedPermissions = 0;
                            long deniedPermissions = 0;

                            if (allowedPermissionsOrdinal.HasValue)
                            {
                                allowedPermissions = dataReader.SafeRead<long>(allowedPermissionsOrdinal.Value);
                            }

                            if (deniedPermissionsOrdinal.HasValue)
                            {
                                deniedPermissions = dataReader.SafeRead<long>(deniedPermissionsOrdinal.Value);
                            }

                            ObjectPermissionsDTO permissions = new Evsano.API.DTO.ObjectPermissionsDTO(allowedPermissions, deniedPermissions);
                            SurveyFolderDTO folder = new SurveyFolderDTO
                            {
                                Id = dataReader.SafeRead<int>(idOrdinal),
                                ParentId = dataReader.SafeRead<int>(parentIdOrdinal),
                                Name = dataReader.GetString(folderNameOrdinal),
                                SurveyFolderStatus = dataReader.SafeRead<int>(folderStatusOrdinal),
                                CanBeDeleted = secFac.HasPermission(Permissions.Delete, permissions, userId),
                                LastestDeleteDate = dataReader.SafeRead<DateTime?>(latestDeleteDateOrdinal),
                                DeleteModifiedByUserName = dataReader.SafeRead<string>(deleteModifiedByUserNameOrdinal),
                                LastestRestoreDate = dataReader.SafeRead<DateTime?>(latestRestoreDateOrdinal),
                                RestoreModifiedByUserName = dataReader.SafeRead<string>(restoreModifiedByUserNameOrdinal),
                            };

                            if (folder.LastestDeleteDate.HasValue)
                            {
                                // Delete time plus retention, cut to its date, plus one day. A
                                // folder deleted at 15:30 on day D with 30 days' retention gets
                                // midnight at the start of day D+31.
                                folder.PlannedPurgeDate = folder.LastestDeleteDate.Value.AddDays(retentionInDays).Date.AddDays(1);
                            }

                            folders.Add(folder);
                        }
                    }
                }
            }
            return folders;
        }

        /// <summary>
        /// Creates the filter string accordingly to user defined advanced filter, taking into account husky questionnaire statuses, which requires special treatment
        /// </summary>
        /// <param name="tableParams">The table parameters.</param>
        /// <returns></returns>
        private string GetSurveysAdvancedFilter(DataTableParamsDTO tableParams)
        {
            string result = string.Empty;
            if (tableParams != null && tableParams.AdvancedFilter != null)
            {

                // Only the first condition named "Status" (ignoring case) is used. Every "Status"
                // condition is removed from the list passed to GetSqlAdvancedFilter.
                var statusCondition = tableParams.AdvancedFilter.FirstOrDefault(x => x.Name.Equals("Status", StringComparison.OrdinalIgnoreCase));
                result = DataTableHelper.GetSqlAdvancedFilter(tableParams.AdvancedFilter.Where(x => !x.Name.Equals("Status", StringComparison.OrdinalIgnoreCase)).ToList(), tableParams.UserTimeZone);

                if (statusCondition != null)
                {
                    string condition = DataTableHelper.GetFormattedEnumCondition("Status", statusCondition.Value);
                    string condition2 = DataTableHelper.GetFormattedEnumCondition("EvaluatedStatus", statusCondition.Value);

                    if (!string.IsNullOrWhiteSpace(result))
                    {
                        result += " AND ";
                    }
                    // A status filter matches either Status or EvaluatedStatus. For example, a
                    // name condition plus a Status filter gives "<name condition> AND (<Status
                    // condition> OR <EvaluatedStatus condition>)".
                    result += "(" + condition + " OR " + condition2 + ")";
                }


            }
            return result;
        }

    }
}
