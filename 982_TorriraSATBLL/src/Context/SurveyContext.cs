/*
 * Runs the lifecycle of surveys for a client: creating, copying, updating, recycling and
 * permanently deleting them, and creating survey templates in the public content database.
 * Creating a survey inserts the project row through a stored procedure, builds its database
 * schema, reporting user and global quota, and then creates a questionnaire under the returned id.
 * The copy paths then carry over settings, quotas, themes, translations, options and, when asked,
 * data and files. The public creating methods assert license counters before anything is written
 * and call SurveyCreationExceptionCleanup when any step throws. Deletion either moves a survey to
 * the recycle bin and stops its distributions, panel tasks and A4S modules, or removes its files,
 * rows, replication and schemas. Each call opens its own connections and contexts; apart from the
 * cached script folder path, no state is kept between calls.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Web;
using Evsano.API.Entities;
using Evsano.API.Enums;
using Evsano.API.Enums.Client;
using Evsano.API.Enums.Security;
using Evsano.API.Exceptions;
using Evsano.API.Facades;
using Evsano.API.MultiMode;
using Evsano.API.Projects;
using Evsano.API.SAT;
using Evsano.API.Survey;
using Evsano.Data;
using Evsano.Framework;
using Evsano.Framework.Configuration;
using Evsano.Model.ClientDatabase;
using Torrira.Common.DatabaseManager.DBManagement;
using Torrira.Diagnostic;
using Torrira.SAT.BLL.DataServices;

namespace Torrira.SAT.BLL.Context
{
    public partial class SurveyContext : BaseContext, ISurveyContext
    {
        /// <summary>
        /// Cached folder of the database scripts, filled on first read of DatabaseProjectPath or
        /// set directly; CreateSurveyDatabase reads it only when no physicalPath is passed.
        /// </summary>
        private string databaseScriptPath;

        public SurveyContext()
        {

        }

        /// <summary>
        /// Returns the cached folder, or on first read builds it from the web application's
        /// physical root, so the first read needs a live HttpContext.Current unless a value was set
        /// beforehand.
        /// </summary>
        public string DatabaseProjectPath
        {
            get
            {
                // IsNullOrEmpty treats an empty string like null, so setting "" makes the next
                // read rebuild the path from the current request.
                if (!string.IsNullOrEmpty(databaseScriptPath))
                {
                    return databaseScriptPath;
                }
                // The assignment inside the return both caches and returns the value. Path.Combine
                // does not resolve "..": a root of C:\site\ gives C:\site\..\Evsano.Database,
                // which the file system resolves when it is used.
                return databaseScriptPath = Path.Combine(HttpContext.Current.Request.PhysicalApplicationPath, @"..\Evsano.Database");
            }
            set
            {
                databaseScriptPath = value;
            }
        }

        /// <summary>
        /// The publication data of the survey's questionnaire (null when never published), its dates
        /// turned from UTC into the given time zone, as the survey's modification date is shown.
        /// </summary>
        public object GetDeployInfo(int clientId, int surveyId, TimeZoneInfo timeZone)
        {
            using (IQuestionnaireManagementContext ctx = ContextProvider.GetQuestionnaireManagementContext(clientId, false))
            {
                // The direct cast lets the three dates be rewritten in place on the returned
                // object. A null result skips the conversion and is returned as null, and a result
                // of another type makes the cast throw InvalidCastException.
                var info = (Evsano.Data.DTO.DeployInfoDTO)ctx.GetQuestionnaireDeployInfo(surveyId);
                if (info != null)
                {
                    // SpecifyKind marks the stored value as UTC, because ConvertTimeFromUtc throws
                    // for a value whose Kind is Local. Example: 10:00 stored with a zone of
                    // UTC+02:00 returns 12:00. A null date is returned unchanged.
                    Func<DateTime?, DateTime?> toTimeZone = date => date.HasValue ? TimeZoneInfo.ConvertTimeFromUtc(DateTime.SpecifyKind(date.Value, DateTimeKind.Utc), timeZone) : date;
                    info.PublishedDate = toTimeZone(info.PublishedDate);
                    info.QuestionnaireLastModificationDate = toTimeZone(info.QuestionnaireLastModificationDate);
                    info.ThemeLastModificationDate = toTimeZone(info.ThemeLastModificationDate);
                }
                return info;
            }
        }

        /// <summary>
        /// Creates the questionnaire row under the given id through the client's management
        /// context, which is disposed before the method returns. The result is the new
        /// questionnaire's id, or 0 when the context returns null, and the callers' cleanup treats
        /// 0 as nothing to delete.
        /// </summary>
        private int CreateQuestionnaire(int clientId, int userId, int questionnaireId, string name, string description,
        bool useS2, string language, bool withCopy = false)
        {
            Torrira.Diagnostic.Logger.Trace("CreateQuestionnaire _questionnaireId={0} _name={1}", questionnaireId, name);
            int id = 0;
            using (IQuestionnaireManagementContext ctx = ContextProvider.GetQuestionnaireManagementContext(clientId, false))
            {
                // withCopy is passed through unchanged; the copy path sets it to true because the
                // content comes from a later import.
                var qn = ctx.CreateQuestionnaire(questionnaireId, name, description, language, clientId, useS2, userId, withCopy);
                if (qn != null)
                {
                    id = qn.Id;
                }
            }
            return id;
        }

        /// <summary>
        /// Gives a newly created questionnaire the default theme of the folder it was created in.
        /// It does nothing when the folder is not found, when the folder has no default theme id,
        /// or when no theme exists for that id.
        /// </summary>
        private void ApplyFolderDefaultTheme(int clientId, int userId, int questionnaireId, int folderId)
        {
            // The folder is read for this user, so the folder lookup uses the same user as the
            // permission check in CreateSurvey.
            var folder = DataContext.Get(clientId).Survey.GetFolder(userId, folderId);
            if (folder != null && folder.DefaultThemeId != null)
            {
                int themePublicId = folder.DefaultThemeId.Value;

                using (var questionnaireCtx = ContextProvider.GetQuestionnaireContext(clientId, questionnaireId, userId, false))
                {
                    var themeDataService = new ThemeDataService(questionnaireCtx, false);
                    // PublicDefaultTheme decides where the id is looked up: in public content, or
                    // among the questionnaire's own themes.
                    ITheme defaultTheme = folder.PublicDefaultTheme ? ContextProvider.GetPublicContentContext().GetThemeById(themePublicId) : questionnaireCtx.Themes.GetById(themePublicId);
                    if (defaultTheme == null)
                        return;

                    // The theme is copied only when its S2 kind matches the questionnaire's UseS2
                    // flag; a mismatched theme is skipped without error.
                    if (questionnaireCtx.UseS2 == DataContext.Current.Theme.IsS2Theme(defaultTheme))
                    {
                        // The theme is exported to a DataTable under the name Default and imported
                        // through the same service, which writes it into this questionnaire.
                        DataTable themeExportTable = themeDataService.Export(defaultTheme, "Default");
                        themeDataService.Import(themeExportTable);
                        questionnaireCtx.SaveChanges();
                    }
                }
            }
        }

        /// <summary>
        /// Creates a new questionnaire under destinationQuestionnaireId and fills it with the
        /// source's content through an export and import in Overwrite mode. When publicSource is
        /// set, the source comes from public content; otherwise it is the client's editable
        /// questionnaire. If no source is found, nothing is created and 0 is returned.
        /// </summary>
        private int CopyQuestionnaire(int clientId, int userId, int sourceQuestionnaireId, int destinationQuestionnaireId, string name, bool publicSource
       , bool useS2, bool usePublicContent = false)
        {
            Torrira.Diagnostic.Logger.Trace("CopyQuestionnaire _questionnaireId={0} _name={1}", sourceQuestionnaireId, name);
            int id = 0;
            DataTable surveyTable;
            // The template supplies the content, and also the description and default language
            // given to the new questionnaire.
            var template = publicSource ? ContextProvider.GetPublicContentContext().GetQuestionnaireById(sourceQuestionnaireId) : ContextProvider.GetQuestionnaireManagementContext(clientId, false).GetEditQuestionnaire(sourceQuestionnaireId);
            if (template != null)
            {
                // The copy flag is true here because the content arrives from the import below
                // instead of from defaults.
                id = CreateQuestionnaire(clientId, userId, destinationQuestionnaireId, name, template.Questionnaire.Description, useS2, template.SurveyOption.DefaultLanguage, true);
                // A single context on the new questionnaire serves both the export of the template
                // object and the import. The finally block disposes it even when the export or the
                // import throws.
                var qnCtx = ContextProvider.GetQuestionnaireContext(clientId, id, userId, false);
                try
                {
                    QuestionnaireDataService dataService = new QuestionnaireDataService(qnCtx, userId, false);
                    // usePublicContent is passed to the export. The resulting table is imported
                    // with Overwrite, so whatever the new questionnaire was created with gives way
                    // to the template's content.
                    surveyTable = dataService.Export(template, false, true, usePublicContent);
                    dataService.Import(surveyTable, QuestionnaireImportMode.Overwrite);
                }
                finally
                {
                    // GetQuestionnaireContext may yield null here, so the null check guards the
                    // dispose.
                    if (qnCtx != null)
                    {
                        qnCtx.Dispose();
                    }
                }
            }
            return id;
        }

        /// <summary>
        /// Variant of CopyQuestionnaire that writes into the public content store. The new
        /// questionnaire is created by CreateQuestionnaireforSurveyTemplates, and its content goes
        /// through ImportTemplate instead of Import.
        /// </summary>
        private int CopyQuestionnaireForSurveyTemplate(int clientId, int userId, int sourceQuestionnaireId, int destinationQuestionnaireId, string name
        , bool useS2)
        {
            int id = 0;
            DataTable surveyTable;
            // The source is always the client's own editable questionnaire; no public source is
            // offered in this path.
            var template = ContextProvider.GetQuestionnaireManagementContext(clientId, false).GetEditQuestionnaire(sourceQuestionnaireId);
            if (template != null)
            {
                // The returned id, not destinationQuestionnaireId, is what the import context
                // below is opened on.
                id = CreateQuestionnaireforSurveyTemplates(clientId, userId, destinationQuestionnaireId, name, template.Questionnaire.Description, useS2, template.SurveyOption.DefaultLanguage, true);
                // Unlike CopyQuestionnaire, the export runs on a context of the source
                // questionnaire. That context is closed before the destination context opens, so
                // the DataTable is the only thing carried between them.
                using (IQuestionnaireContext qnCtx = ContextProvider.GetQuestionnaireContext(clientId, sourceQuestionnaireId, userId, false))
                {
                    QuestionnaireDataService dataService = new QuestionnaireDataService(qnCtx, userId, false);
                    surveyTable = dataService.Export(template, false, true, false);
                }
                // The destination context is opened with the public content flag set, matching
                // where the questionnaire was created.
                using (IQuestionnaireContext qnCtx = ContextProvider.GetQuestionnaireContext(clientId, id, userId, true))
                {
                    QuestionnaireDataService dataService = new QuestionnaireDataService(qnCtx, userId, false);
                    dataService.ImportTemplate(surveyTable, QuestionnaireImportMode.Overwrite);
                }
            }
            return id;
        }

        /// <summary>
        /// Pushes the survey's name, description and S2 flag onto the questionnaire that shares its
        /// id; UpdateSurvey calls it after the project row is updated.
        /// </summary>
        private void UpdateQuestionnaire(int clientId, int userId, int questionnaireId, string name, string description, bool useS2)
        {
            using (IQuestionnaireManagementContext ctx = ContextProvider.GetQuestionnaireManagementContext(clientId, false))
            {
                ctx.UpdateQuestionnaire(questionnaireId, name, description, useS2, userId);
            }
        }

        /// <summary>
        /// Removes the questionnaire row through the management context. DeleteSurvey and the
        /// expired recycle-bin purge call it before PermanentlyDeleteSurvey; creation cleanup calls
        /// it after.
        /// </summary>
        private void DeleteQuestionnaire(int clientId, int questionnaireId)
        {
            using (IQuestionnaireManagementContext ctx = ContextProvider.GetQuestionnaireManagementContext(clientId, false))
            {
                ctx.DeleteQuestionnaire(questionnaireId);
            }
        }

        /// <summary>
        /// Creates a survey and its questionnaire and returns the project id from the stored
        /// procedure; the surveyId argument is only logged. When checkSecurity is false, the folder
        /// permission check, the folder default theme and the last-accessed update are all skipped.
        /// physicalPath, when given, replaces DatabaseProjectPath as the root of the database
        /// scripts.
        /// </summary>
        public int CreateSurvey(int clientId, int userId, int surveyId, string name, int statusValue,
            int folderId, string description, bool isOffline, bool publishInMarketSight, bool useS2, string language, bool checkSecurity = true, string physicalPath = null)
        {
            Logger.Info(string.Format("CreateSurvey parameters: clientId={0}, userId={1}, surveyId={2}, name={3}, statusValue={4}, folderId={5}, description={6}, isOffline={7}, publishInMarketSight={8}, useS2={9}, language={10}, checkSecurity={11}, physicalPath={12}"
                , clientId, userId, surveyId, name, statusValue, folderId, description, isOffline, publishInMarketSight, useS2, language, checkSecurity, physicalPath));

            // The Create permission is checked against the target folder id, not a survey id.
            if (checkSecurity)
            {
                DataContext.Get(clientId).Security.CheckPermission(Permissions.Create, ObjectTypes.Survey, folderId, userId);
            }

            // Both ids start at 0 and are set only once their part exists. The catch uses them to
            // decide what cleanup has to remove.
            int _projectId = 0;
            int _questionnaireId = 0;

            // The value is narrowed to a byte before the enum cast, so 257 becomes 1. A number
            // with no SurveyStatus member still casts without error.
            SurveyStatus _status = (SurveyStatus)(byte)statusValue;

            try
            {
                // If this assertion throws, both ids are still 0 and the cleanup below deletes
                // nothing.
                DataContext.Get(clientId).License.Assert(LicenseCounterType.TotalSurveys, 1);

                // Only a survey created as Active counts against the active-survey limit.
                if (_status == SurveyStatus.Active)
                {
                    DataContext.Get(clientId).License.Assert(LicenseCounterType.ActiveSurveys, 1);
                }

                // The private overload inserts the row and builds the schema, replication and
                // global quota; folderId converts to a non-null int? here.
                _projectId = CreateSurvey(clientId, userId, name, folderId, _status, description, isOffline, publishInMarketSight, useS2, physicalPath);
                // The questionnaire is created under the project id, so the survey and its
                // questionnaire share one number.
                _questionnaireId = CreateQuestionnaire(clientId, userId, _projectId, name, description, useS2, language);

                // The same flag that skipped the permission check also skips applying the theme
                // and recording the last accessed survey.
                if (checkSecurity)
                {
                    ApplyFolderDefaultTheme(clientId, userId, _questionnaireId, folderId);

                    Logger.Trace("SetLastAccessedSurvey _dirSrvUserId={0}, _projectId={1}", userId, _projectId);
                    DataContext.Get(clientId).User.SetLastSurveyAccessed(userId, _projectId);
                }
                return _projectId;
            }
            catch (Exception ex)
            {
                // Removes whatever was built: the survey when _projectId is above 0, then the
                // questionnaire when _questionnaireId is above 0. The original exception is then
                // thrown again to the caller.
                SurveyCreationExceptionCleanup(clientId, userId, _projectId, _questionnaireId);

                throw ex;
            }
            finally
            {
                // Notifications for both counters are sent whether creation succeeded or failed.
                DataContext.Get(clientId).License.SendNotifications(LicenseCounterType.TotalSurveys);
                DataContext.Get(clientId).License.SendNotifications(LicenseCounterType.ActiveSurveys);
            }
        }

        /// <summary>
        /// Creates a NotOnline survey from a public content template given by sourceId. The
        /// questionnaire and the source settings are read from public content, while quotas are
        /// copied by the client database procedure. Only the total survey counter is asserted,
        /// since the new survey is not Active, and no permission check is made. The language
        /// argument, "en" by default, picks which title is kept.
        /// </summary>
        public int CreateSurveyFromTemplate(int clientId, int userId, string name, int folderId, int sourceId, bool isOffline, bool useS2, string language = "en")
        {
            Logger.Info(string.Format("CreateSurveyFromTemplate parameters: clientId={0}, userId={1}, name={2}, folderId={3}, sourceId={4}, isOffline={5}, useS2={6}"
                , clientId, userId, name, folderId, sourceId, isOffline, useS2));

            int _projectId = 0;
            int _questionnaireId = 0;

            try
            {
                // If this throws, both ids are still 0 and cleanup removes nothing.
                DataContext.Get(clientId).License.Assert(LicenseCounterType.TotalSurveys, 1);

                // folderId, the offline flag and S2 come from the arguments; the description is
                // empty and the survey is not published.
                _projectId = CreateSurvey(clientId, userId, name, folderId, SurveyStatus.NotOnline, string.Empty, isOffline, false, useS2);
                // publicSource and usePublicContent are both true, so the template is read and
                // exported from public content.
                _questionnaireId = CopyQuestionnaire(clientId, userId, sourceId, _projectId, name, true, useS2, true);
                // The source settings are loaded with usePublicContent set, and the destination
                // settings are loaded from the client database.
                ProjectSettings sourceSettings = GetProjectSettings(clientId, sourceId, true);
                ProjectSettings destinationSettings = GetProjectSettings(clientId, _projectId);
                // The new survey's title in the given language is read before CopySettings and
                // written back after it, so copying the template's settings keeps the name given
                // to the new survey.
                string destinationTitle = destinationSettings.GetSurveyTitle(language);
                destinationSettings.CopySettings(sourceSettings);
                destinationSettings.SetSurveyTitle(language, destinationTitle);
                // Cleared so the new survey does not carry the template's custom identifier.
                destinationSettings.CustomSurveyIdentifier = "";
                destinationSettings.Save(userId, true);

                // CopySurveyQuota rethrows its errors and so triggers cleanup; themes,
                // translations and options log and swallow theirs, so a failure in those three
                // leaves the survey in place.
                CopySurveyQuota(clientId, sourceId, _projectId);
                CopySurveyThemes(clientId, userId, sourceId, _projectId, true);
                CopySurveyTranslation(clientId, userId, sourceId, _projectId, false, true);
                CopySurveyOptions(clientId, userId, sourceId, _projectId, false, true);

                Logger.Trace("SetLastAccessedSurvey _dirSrvUserId={0}, _projectId={1}", userId, _projectId);
                DataContext.Get(clientId).User.SetLastSurveyAccessed(userId, _projectId);
            }
            catch (Exception ex)
            {
                // The same cleanup as in CreateSurvey, followed by a rethrow of the caught
                // exception.
                SurveyCreationExceptionCleanup(clientId, userId, _projectId, _questionnaireId);

                throw ex;
            }
            finally
            {
                // Both notifications are sent even though only the total counter was asserted.
                DataContext.Get(clientId).License.SendNotifications(LicenseCounterType.TotalSurveys);
                DataContext.Get(clientId).License.SendNotifications(LicenseCounterType.ActiveSurveys);
            }
            return _projectId;
        }

        private int CreateSurvey(int clientId, int userId, string name, int? folderId,
        SurveyStatus status, string description, bool isOffline, bool publishInMarketSight, bool useS2, string physicalPath = null)
        {
            Logger.Info(string.Format("CreateSurvey parameters: clientId={0}, userId={1}, name={2}, folderId={3}, status={4}, description={5}, isOffline={6}, publishInMarketSight={7}, useS2={8}, physicalPath={9}"
                , clientId, userId, name, folderId, status, description, isOffline, publishInMarketSight, useS2, physicalPath));

            try
            {
                #region Create Survey
                int _projectId = 0;


                Logger.Info(string.Format("VX_sp_CreateProject parameters: iUserId={0}, iFolderId={1}, nvcName={2}, iStatus={3}, nvcDescription={4}, bIsOffline={5}, bPublishInMarketSight={6}, bUseS2={7}"
                    , userId, folderId, name, (int)status, description, isOffline, publishInMarketSight, useS2));
                // The connection is opened at once and disposed when the using block ends, right
                // after the procedure and the change-log call.
                using (System.Data.SqlClient.SqlConnection _sqlConnection = DataContext.Config.CreateNewConnection(clientId))
                {
                    _sqlConnection.Open();
                    using (System.Data.SqlClient.SqlCommand _cmd = new System.Data.SqlClient.SqlCommand("VX_sp_CreateProject", _sqlConnection))
                    {
                        _cmd.CommandType = CommandType.StoredProcedure;
                        _cmd.Parameters.Add(new System.Data.SqlClient.SqlParameter("@iUserId", userId));
                        // A null folderId is sent as DBNull; folder problems come back as SQL
                        // error 50001.
                        _cmd.Parameters.Add(new System.Data.SqlClient.SqlParameter("@iFolderId", !folderId.HasValue ? DBNull.Value : (object)folderId.Value));
                        _cmd.Parameters.Add(new System.Data.SqlClient.SqlParameter("@nvcName", name));
                        _cmd.Parameters.Add(new System.Data.SqlClient.SqlParameter("@iStatus", (int)status));
                        // A null description is stored as an empty string, not as NULL.
                        _cmd.Parameters.Add(new System.Data.SqlClient.SqlParameter("@nvcDescription", description ?? string.Empty));
                        _cmd.Parameters.Add(new System.Data.SqlClient.SqlParameter("@bIsOffline", isOffline));
                        _cmd.Parameters.Add(new System.Data.SqlClient.SqlParameter("@bPublishInMarketSight", publishInMarketSight));
                        _cmd.Parameters.Add(new System.Data.SqlClient.SqlParameter("@bUseS2", useS2));
                        // The output parameter is declared as SqlDbType.Int, so the unboxing cast
                        // to int below is valid when a value comes back.
                        SqlParameter _paramReturn = new SqlParameter("@iProjectId", System.Data.SqlDbType.Int);
                        _paramReturn.Direction = ParameterDirection.Output;
                        _cmd.Parameters.Add(_paramReturn);
                        _cmd.ExecuteNonQuery();
                        // Should be null only when executing this in SAT test or some other automated jobs
                        if (_paramReturn.Value != null && _paramReturn.Value != DBNull.Value)
                        {

                            // The change log is written only after a valid id is known, and it
                            // uses the project id both as its scope and as the object id.
                            _projectId = (int)_paramReturn.Value;
                            // Audit
                            DataContext.Get(clientId).ChangeLog.AppendCreationChangeLog(_projectId, userId, ChangeLogObjectType.Project, _projectId, name);
                        }
                        else
                        {
                            // A plain Exception is not a SqlException, so it passes the catch
                            // below and reaches the caller unchanged.
                            throw new System.Exception(string.Format("Could not create survey {0}", name));
                        }
                    }
                }
                #endregion
                // The schema is built first; the replication step and the global quota then work
                // against this survey's schema and project database.
                CreateSurveyDatabase(clientId, _projectId, physicalPath);

                // The boolean result is not checked: replication errors are only logged, so a
                // survey can be returned without its reporting user or schema.
                ActiveReplicationOnSurvey(clientId, _projectId);
                // CreateGlobalQuota swallows SqlExceptions only; any other exception it raises
                // reaches the caller.
                CreateGlobalQuota(clientId, _projectId);
                return _projectId;
            }
            catch (SqlException _ex)
            {
                // The survey is looked up by name first. If one with that name is in the recycle
                // bin, InRecycleBinException is thrown whatever the error number.
                if (DataContext.Get(clientId).Survey.GetSurvey(name).StatusEnum == SurveyStatus.RecycleBin)
                {
                    throw new InRecycleBinException();
                }
                if (_ex.Number == 50002) //Name already exist
                {
                    throw new ItemAlreadyExistsException();
                }
                if (_ex.Number == 50001) //Folder does not exist
                {
                    throw new FolderDoesNotExistException();
                }
                else
                {
                    throw (_ex);
                }
            }
        }

        /// <summary>
        /// Create new survey database (to store survey user, survey schema)
        /// </summary>
        /// <param name="projectId"></param>
        public void CreateSurveyDatabase(int clientId, int projectId, string physicalPath = null)
        {
            // projectDatabase create
            Evsano.Model.EvsanoDatabase.Client client = DataContext.System.GetClient(clientId, true);
            // The schema procedure is named with the client database's name in brackets but runs
            // over the central system connection, so it executes in the client database from
            // there.
            using (System.Data.SqlClient.SqlConnection _sqlConnection = DataContext.Config.CreateNewConnection(DataContext.Config.EvsanoDBConnectionString))
            {
                _sqlConnection.Open();
                using (System.Data.SqlClient.SqlCommand _cmd = new System.Data.SqlClient.SqlCommand(string.Format("[{0}].[dbo].VX_sp_CreateProjectSchema", DataContext.Config.GetClientDatabaseName(clientId)), _sqlConnection))
                {
                    _cmd.CommandType = CommandType.StoredProcedure;
                    _cmd.Parameters.Add(new System.Data.SqlClient.SqlParameter("@projectId", projectId));
                    // The client's database password is sent to the procedure together with the
                    // project id.
                    _cmd.Parameters.Add(new System.Data.SqlClient.SqlParameter("@nvcPassword", client.DatabasePassword));
                    _cmd.ExecuteNonQuery();
                }
            }

            // project database creation
            using (System.Data.SqlClient.SqlConnection _sqlConnection = DataContext.Config.CreateNewConnection(clientId))
            {
                // The client connection is opened and kept open while DBManager upgrades the new
                // project schema.
                _sqlConnection.Open();
                // Clears the pools held by DBManager before it connects for the new schema.
                DBManager.ClearAllPools();
                using (DBManager projectMgr = new DBManager(client.OperatingDatabaseServer.ServerName,
                DataContext.Config.GetClientDatabaseName(clientId),
                GetProjectSchema(clientId, projectId), client.DatabasePassword, null, null, "TorriraProject_Database.xml"))
                {
                    try
                    {
                        // Scripts come from the ProjectDatabase subfolder of physicalPath, or of
                        // DatabaseProjectPath when physicalPath is null; for example, physicalPath
                        // C:\app gives C:\app\ProjectDatabase.
                        projectMgr.DBScriptFolder = Path.Combine(physicalPath ?? DatabaseProjectPath, "ProjectDatabase");
                        projectMgr.Connect();
                        projectMgr.UpgradeDatabase("Project database creation", true);
                        projectMgr.UpdateApplicationSettings();
                    }
                    catch (Exception ex)
                    {
                        // Upgrade failures are only logged, so CreateSurvey goes on to replication
                        // and quota even when the project database scripts did not run.
                        Torrira.Diagnostic.Logger.Error(ex);
                    }
                }
            }
        }

        /// <summary>
        /// Runs VX_sp_CreateGlobalQuota inside the survey's own project database, reached through
        /// GetProjectDatabaseConnection.
        /// </summary>
        private void CreateGlobalQuota(int clientId, int surveyId)
        {
            try
            {
                // This connection is per survey, unlike the client connection used for the project
                // row.
                using (SqlConnection conn = DataContext.Config.GetProjectDatabaseConnection(clientId, surveyId))
                {
                    conn.Open();
                    using (SqlCommand cmd = new SqlCommand("VX_sp_CreateGlobalQuota", conn))
                    {
                        cmd.CommandType = CommandType.StoredProcedure;
                        cmd.Parameters.Add(new SqlParameter("@iSurveyId", surveyId));
                        cmd.ExecuteNonQuery();
                    }
                }
            }
            catch (SqlException ex)
            {
                // SqlExceptions are logged and swallowed, so creation goes on without a global
                // quota.
                Torrira.Diagnostic.Logger.Error(ex);
            }

        }

        /// <summary>
        /// Duplicates a client survey as a NotOnline survey in folderId, where null is sent as
        /// DBNull. The description, S2 flag and IsCAPI value come from the source record, and
        /// IsCAPI is passed as the offline flag. With copyData, project data and multimedia files
        /// are copied; otherwise only quotas are. A quota calculation task is queued for the new
        /// survey at the end.
        /// </summary>
        public int CopySurvey(int clientId, int userId, string name, int? folderId, int sourceId, bool copyData, string language)
        {
            Torrira.Diagnostic.Logger.Trace("CopySurvey name={0} from id {1}", name, sourceId);
            // The permission is checked with sourceId as the object id, not with the destination
            // folder.
            DataContext.Get(clientId).Security.CheckPermission(Permissions.Create, ObjectTypes.Survey, sourceId, userId);
            int _projectId = 0;
            int _questionnaireId = 0;
            try
            {
                DataContext.Get(clientId).License.Assert(LicenseCounterType.TotalSurveys, 1);
                // GetSurvey returns null for an unknown id. The property reads below then throw
                // before anything is created, so cleanup has both ids at 0.
                Evsano.Model.ClientDatabase.Survey source = GetSurvey(clientId, sourceId);

                // The copy always starts NotOnline, so the active-survey counter is not asserted.
                _projectId = CreateSurvey(clientId, userId, name, folderId, SurveyStatus.NotOnline, source.Description, source.IsCAPI, false, source.UseS2);
                // publicSource is false, so the source is the client's editable questionnaire of
                // sourceId.
                _questionnaireId = CopyQuestionnaire(clientId, userId, sourceId, _projectId, name, false, source.UseS2);
                // Both settings objects come from the client database. The title is kept and the
                // custom identifier cleared as in CreateSurveyFromTemplate.
                ProjectSettings sourceSettings = GetProjectSettings(clientId, sourceId);
                ProjectSettings destinationSettings = GetProjectSettings(clientId, _projectId);
                string destinationTitle = destinationSettings.GetSurveyTitle(language);
                destinationSettings.CopySettings(sourceSettings);
                destinationSettings.SetSurveyTitle(language, destinationTitle);
                destinationSettings.CustomSurveyIdentifier = "";
                destinationSettings.Save(userId);

                // User groups and case assignment rules are copied only for surveys whose IsCAPI
                // flag is set.
                if (source.IsCAPI)
                {
                    CopyUserGroups(clientId, userId, sourceId, _projectId);
                    CopyCaseAssignmentRules(userId, sourceId, _projectId);
                }

                // With copyData, the project data and the multimedia folder are copied;
                // CopySurveyData and CopySurveyFiles both throw on error, which sends the flow to
                // cleanup.
                if (copyData)
                {
                    CopySurveyData(clientId, userId, sourceId, _projectId);
                    CopySurveyFiles(clientId, sourceId, _projectId);
                }
                else
                {
                    // CopySurveyQuota runs only when copyData is false.
                    CopySurveyQuota(clientId, sourceId, _projectId);
                }

                // These three calls use the default flags, so source and destination are both read
                // from the client database.
                CopySurveyThemes(clientId, userId, sourceId, _projectId);
                CopySurveyTranslation(clientId, userId, sourceId, _projectId);
                CopySurveyOptions(clientId, userId, sourceId, _projectId);

                // The task is created on the quota context of the new survey after every copy step
                // has run.
                DataContext.Get(clientId).Quota[_projectId].CreateTaskForQuotaCalculation(userId, new QuotasCalculationConfigDTO(true));

                Logger.Trace("SetLastAccessedSurvey _dirSrvUserId={0}, _projectId={1}", userId, _projectId);
                DataContext.Get(clientId).User.SetLastSurveyAccessed(userId, _projectId);
            }
            catch (Exception ex)
            {
                SurveyCreationExceptionCleanup(clientId, userId, _projectId, _questionnaireId);

                throw ex;
            }
            finally
            {
                DataContext.Get(clientId).License.SendNotifications(LicenseCounterType.TotalSurveys);
                DataContext.Get(clientId).License.SendNotifications(LicenseCounterType.ActiveSurveys);
            }

            return _projectId;
        }

        /// <summary>
        /// Turns a client survey into a template in the public content database. The questionnaire,
        /// settings, themes, translations and options are written to the destination with the
        /// public content flag set. No license assertion, permission check or notification is made
        /// here. description, parentCategoryId, imageString and timeToComplete go to the template
        /// row.
        /// </summary>
        public int CopyTemplateFromSurvey(int clientId, int userId, string name, int? folderId, int sourceId, string language, string description, int parentCategoryId, string imageString, string timeToComplete)
        {
            int _projectId = 0;
            int _questionnaireId = 0;
            try
            {
                // The source row supplies the IsCAPI flag, used as the offline flag, and the S2
                // flag; the description comes from the argument instead.
                Evsano.Model.ClientDatabase.Survey source = GetSurvey(clientId, sourceId);

                // 0 is passed as the surveyId argument, which that method does not send; the
                // template id comes from the procedure's output parameter.
                _projectId = CreateSurveyTemplateWithoutSurveyId(0, userId, name, folderId, SurveyStatus.NotOnline, description, source.IsCAPI, false, source.UseS2, parentCategoryId, imageString, timeToComplete);
                // The copy creates the public content questionnaire under the new template id and
                // imports the source's content through ImportTemplate.
                _questionnaireId = CopyQuestionnaireForSurveyTemplate(clientId, userId, sourceId, _projectId, name, source.UseS2);

                ProjectSettings sourceSettings = GetProjectSettings(clientId, sourceId);
                // The destination settings are loaded with usePublicContent set, and the source
                // settings from the client database.
                ProjectSettings destinationSettings = GetProjectSettings(clientId, _projectId, true);
                string destinationTitle = destinationSettings.GetSurveyTitle(language);
                destinationSettings.CopySettings(sourceSettings);
                destinationSettings.SetSurveyTitle(language, destinationTitle);
                destinationSettings.CustomSurveyIdentifier = "";
                destinationSettings.Save(userId, true);

                // Quotas go through the same client database procedure as for surveys, with the
                // template id as the destination.
                CopySurveyQuota(clientId, sourceId, _projectId);
                CopySurveyThemes(clientId, userId, sourceId, _projectId, true);
                CopySurveyTranslation(clientId, userId, sourceId, _projectId, true);
                CopySurveyOptions(clientId, userId, sourceId, _projectId, true);
            }
            catch (Exception ex)
            {
                // On failure the template id is passed to the same cleanup used for surveys.
                SurveyCreationExceptionCleanup(clientId, userId, _projectId, _questionnaireId);
                throw ex;
            }
            return _projectId;
        }

        /// <summary>
        /// Copies quotas from one survey to another with VX_sp_CopyProjectQuota on the client
        /// database. Errors are thrown back to the caller, so in the creation paths they trigger
        /// cleanup.
        /// </summary>
        public void CopySurveyQuota(int clientId, int sourceProjectId, int destProjectId)
        {
            try
            {
                using (System.Data.SqlClient.SqlConnection _sqlConnection = DataContext.Config.CreateNewConnection(clientId))
                {
                    using (System.Data.SqlClient.SqlCommand _cmd = new System.Data.SqlClient.SqlCommand("VX_sp_CopyProjectQuota", _sqlConnection))
                    {
                        // The connection is opened inside the command's using block, just before
                        // the command is set up.
                        _sqlConnection.Open();
                        _cmd.CommandType = CommandType.StoredProcedure;
                        // SqlCommand timeouts are in seconds; GetInt falls back to 900 when
                        // SqlLongOperationTimeout is not configured.
                        _cmd.CommandTimeout = ConfigManager.ApplicationConfig.GetInt("SqlLongOperationTimeout", 900);
                        _cmd.Parameters.Add(new System.Data.SqlClient.SqlParameter("@srcProjectId", sourceProjectId));
                        _cmd.Parameters.Add(new System.Data.SqlClient.SqlParameter("@destProjectId", destProjectId));
                        _cmd.ExecuteNonQuery();
                    }
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Restores a survey's data from a source client's database into this client's project by
        /// running VX_sp_RestoreProjectData on the client's operating database server. Source and
        /// destination databases are passed by name along with both client and project ids.
        /// </summary>
        public void RestoreSurveyData(int clientId, int sourceClientId, int sourceProjectId, string sourceDatabase, int destProjectId)
        {

            try
            {
                Evsano.Model.EvsanoDatabase.Client _client = DataContext.System.GetClient(clientId, true);
                Evsano.Model.EvsanoDatabase.DatabaseServer _dbServer = DataContext.System.GetServer(_client.OperationDBServerId);
                // The destination database name is a fixed prefix followed by the client id, for
                // example "A4Survey_Client_" with client 42 gives A4Survey_Client_42.
                string _destDatabase = "A4Survey_Client_" + clientId.ToString();

                // The connection goes to the database server, not to one client database, and the
                // procedure gets both database names as parameters.
                using (System.Data.SqlClient.SqlConnection _sqlConnection = new System.Data.SqlClient.SqlConnection(DataContext.Config.GetDBServerConnectionString(_dbServer)))
                {
                    using (System.Data.SqlClient.SqlCommand _cmd = new System.Data.SqlClient.SqlCommand("VX_sp_RestoreProjectData", _sqlConnection))
                    {
                        _sqlConnection.Open();
                        _cmd.CommandType = CommandType.StoredProcedure;
                        _cmd.CommandTimeout = ConfigManager.ApplicationConfig.GetInt("SqlLongOperationTimeout", 900);
                        _cmd.Parameters.Add(new System.Data.SqlClient.SqlParameter("@srcClientId", sourceClientId));
                        _cmd.Parameters.Add(new System.Data.SqlClient.SqlParameter("@srcProjectId", sourceProjectId));
                        _cmd.Parameters.Add(new System.Data.SqlClient.SqlParameter("@srcDatabase", sourceDatabase));
                        _cmd.Parameters.Add(new System.Data.SqlClient.SqlParameter("@destClientId", clientId));
                        _cmd.Parameters.Add(new System.Data.SqlClient.SqlParameter("@destProjectId", destProjectId));
                        _cmd.Parameters.Add(new System.Data.SqlClient.SqlParameter("@destDatabase", _destDatabase));
                        _cmd.ExecuteNonQuery();
                    }
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }

        }

        /// <summary>
        /// Copies project data between two surveys of the same client with VX_sp_CopyProjectData,
        /// using the long-operation timeout. Errors reach the caller, so in CopySurvey they trigger
        /// cleanup.
        /// </summary>
        public void CopySurveyData(int clientId, int userId, int sourceProjectId, int destProjectId)
        {
            try
            {
                using (System.Data.SqlClient.SqlConnection _sqlConnection = DataContext.Config.CreateNewConnection(clientId))
                {
                    using (System.Data.SqlClient.SqlCommand _cmd = new System.Data.SqlClient.SqlCommand("VX_sp_CopyProjectData", _sqlConnection))
                    {
                        _sqlConnection.Open();
                        _cmd.CommandType = CommandType.StoredProcedure;
                        _cmd.CommandTimeout = ConfigManager.ApplicationConfig.GetInt("SqlLongOperationTimeout", 900);
                        _cmd.Parameters.Add(new System.Data.SqlClient.SqlParameter("@srcProjectId", sourceProjectId));
                        _cmd.Parameters.Add(new System.Data.SqlClient.SqlParameter("@destProjectId", destProjectId));
                        // userId is passed to the procedure together with the two project ids.
                        _cmd.Parameters.Add(new System.Data.SqlClient.SqlParameter("@userId", userId));
                        _cmd.ExecuteNonQuery();
                    }
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Mirrors the source survey's multimedia folder into the destination's. Nothing happens
        /// when the source folder does not exist, and errors from the file system are not caught.
        /// </summary>
        public void CopySurveyFiles(int clientId, int sourceProjectId, int destProjectId)
        {
            string sourcePath = GetSurveyFilesPath(clientId, sourceProjectId);
            // Only an existing source folder starts the copy; an empty one still produces an empty
            // destination folder.
            if (Directory.Exists(sourcePath))
            {
                string destPath = GetSurveyFilesPath(clientId, destProjectId);
                // An existing destination folder is deleted with all its content first, so no
                // files of the destination survey remain.
                if (Directory.Exists(destPath))
                {
                    Directory.Delete(destPath, true);
                }
                Directory.CreateDirectory(destPath);

                // Each subfolder is recreated by replacing the source root with the destination
                // root; with survey folders ...\7\3\ and ...\7\9\, ...\7\3\img\ becomes
                // ...\7\9\img\.
                foreach (var dirPath in Directory.GetDirectories(sourcePath, "*", SearchOption.AllDirectories))
                    Directory.CreateDirectory(dirPath.Replace(sourcePath, destPath));

                // Files are copied with overwrite set, after all folders exist; string.Replace
                // changes every occurrence of the source root within a path.
                foreach (var newPath in Directory.GetFiles(sourcePath, "*", SearchOption.AllDirectories))
                    File.Copy(newPath, newPath.Replace(sourcePath, destPath), true);
            }
        }

        /// <summary>
        /// Exports all themes of the source questionnaire into one DataTable and imports them into
        /// the destination questionnaire. The destination may be opened on public content, and the
        /// source is always read from the client database.
        /// </summary>
        public void CopySurveyThemes(int clientId, int userId, int sourceId, int destinationId, bool destinationUsePublicContent = false)
        {
            try
            {
                // Both contexts stay open for the whole export and import and are disposed in
                // reverse order.
                using (IQuestionnaireContext sourceCtx = ContextProvider.GetQuestionnaireContext(clientId, sourceId, userId, false))
                using (IQuestionnaireContext destinationCtx = ContextProvider.GetQuestionnaireContext(clientId, destinationId, userId, destinationUsePublicContent))
                {
                    ThemeDataService sourceDataService = new ThemeDataService(sourceCtx, false);
                    // Export with no arguments covers the source's themes as a whole, unlike the
                    // single named theme exported in ApplyFolderDefaultTheme.
                    DataTable themeTable = sourceDataService.Export();

                    ThemeDataService destinationDataService = new ThemeDataService(destinationCtx, false);
                    destinationDataService.Import(themeTable);
                    // Saves the imported themes before the destination context is disposed.
                    destinationCtx.SaveChanges();
                }
            }
            catch (Exception ex)
            {
                // Errors are logged and swallowed, so callers go on to the next copy step.
                Logger.Error(ex);
            }
        }

        /// <summary>
        /// Copies the source questionnaire's translations and language set to the destination. The
        /// source's languages, default language and translation table are read before its context
        /// closes. The destination then gets the source languages and default language before the
        /// table is imported. Errors are logged and swallowed.
        /// </summary>
        public void CopySurveyTranslation(int clientId, int userId, int sourceId, int destinationId, bool useDestinationPublicContent = false, bool useSourcePublicContent = false)
        {
            try
            {
                DataTable translationTable = null;
                IEnumerable<string> sourceLanguages = null;
                string sourceDefaultLanguage = null;
                // Export questionnaire translations
                using (IQuestionnaireContext sourceCtx = ContextProvider.GetQuestionnaireContext(clientId, sourceId, userId, useSourcePublicContent))
                {
                    // The default language is read while the source context is still open; later
                    // steps use only these copies.
                    sourceDefaultLanguage = sourceCtx.QuestionnaireVersion.SurveyOption.DefaultLanguage;
                    // ToArray materialises the language list so it stays usable after the source
                    // context is disposed.
                    sourceLanguages = sourceCtx.QuestionnaireVersion.Languages.Select(x => x.Language).ToArray();

                    TranslationDataService sourceDataService = new TranslationDataService(sourceCtx);
                    translationTable = sourceDataService.Export(sourceCtx.QuestionnaireVersion);

                }

                // Add column header row
                if (translationTable != null)
                {
                    // A blank row is inserted at index 0 and then filled with the column names, so
                    // the import receives the headers as its first row.
                    translationTable.Rows.InsertAt(translationTable.NewRow(), 0);
                    DataRow _firstRow = translationTable.Rows[0];
                    int i = 0;
                    foreach (DataColumn _column in translationTable.Columns)
                    {
                        // Columns are numbered in their table order. For example, columns Key, en
                        // and fr give a first row of "Key", "en", "fr".
                        _firstRow[i++] = _column.ColumnName;
                    }

                    using (IQuestionnaireContext destinationCtx = ContextProvider.GetQuestionnaireContext(clientId, destinationId, userId, useDestinationPublicContent))
                    {
                        // The destination's own default language is removed when the source lacks
                        // it. For example, with destination en and source fr and de, en is
                        // removed, fr and de are added, and the source default becomes the
                        // destination default.
                        if (!sourceLanguages.Contains(destinationCtx.QuestionnaireVersion.SurveyOption.DefaultLanguage))
                        {
                            destinationCtx.RemoveLanguage(destinationCtx.QuestionnaireVersion.SurveyOption.DefaultLanguage);
                        }
                        // Every source language is added, including any the destination already
                        // has; AddLanguage gets each of them.
                        foreach (string language in sourceLanguages)
                        {
                            destinationCtx.QuestionnaireVersion.AddLanguage(language);
                        }
                        // The default is set before the import, so the import sees the final
                        // language set.
                        destinationCtx.QuestionnaireVersion.SurveyOption.DefaultLanguage = sourceDefaultLanguage;

                        TranslationDataService destinationDataService = new TranslationDataService(destinationCtx);
                        // The source language list and the public content flag are passed along
                        // with the table.
                        destinationDataService.Import(translationTable, sourceLanguages, useDestinationPublicContent);
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors are logged and swallowed, so the caller goes on to copy options.
                Logger.Error(ex);
            }
        }

        /// <summary>
        /// Copies the device handling, redirect and geolocation options from the source survey to
        /// the destination. The resume and completion questions are linked again by name to the
        /// destination's own questions. Errors are logged and swallowed.
        /// </summary>
        public void CopySurveyOptions(int clientId, int userId, int sourceId, int destinationId, bool destinationUsePublicContent = false, bool useSourcePublicContent = false)
        {
            try
            {
                using (IQuestionnaireContext sourceCtx = ContextProvider.GetQuestionnaireContext(clientId, sourceId, userId, false))
                using (IQuestionnaireContext destinationCtx = ContextProvider.GetQuestionnaireContext(clientId, destinationId, userId, destinationUsePublicContent))
                {
                    var sourceQs = sourceCtx.QuestionnaireVersion.SurveyOption;
                    var destinationQs = destinationCtx.QuestionnaireVersion.SurveyOption;

                    // Each assignment copies one plain value. Question references are handled
                    // separately below because they point at objects of a particular
                    // questionnaire.
                    destinationQs.CollectRespondentGeoLocation = sourceQs.CollectRespondentGeoLocation;
                    destinationQs.DisableSmartPhoneGridMobileRendering = sourceQs.DisableSmartPhoneGridMobileRendering;
                    destinationQs.DisableSmartPhoneMobileSupport = sourceQs.DisableSmartPhoneMobileSupport;
                    destinationQs.DisableTabletGridMobileRendering = sourceQs.DisableTabletGridMobileRendering;
                    destinationQs.DisableTabletMobileSupport = sourceQs.DisableTabletMobileSupport;
                    destinationQs.MobileDeviceHandlingType = sourceQs.MobileDeviceHandlingType;
                    destinationQs.MobileDeviceRedirectURL = sourceQs.MobileDeviceRedirectURL;
                    destinationQs.TabletDeviceHandlingType = sourceQs.TabletDeviceHandlingType;
                    destinationQs.TabletDeviceRedirectURL = sourceQs.TabletDeviceRedirectURL;
                    destinationQs.UnknownDeviceHandlingType = sourceQs.UnknownDeviceHandlingType;
                    destinationQs.UnknownDeviceRedirectURL = sourceQs.UnknownDeviceRedirectURL;
                    destinationQs.UnsupportedDeviceHandlingType = sourceQs.UnsupportedDeviceHandlingType;
                    destinationQs.UnsupportedDeviceRedirectURL = sourceQs.UnsupportedDeviceRedirectURL;

                    // Each reference is looked up in the destination context by the source
                    // question's name; a null source reference leaves the destination's value as
                    // it was.
                    if (sourceQs.ResumeCompletedQuestion != null)
                    {
                        destinationQs.ResumeCompletedQuestion = destinationCtx.Questions.GetByName(destinationId, null, sourceQs.ResumeCompletedQuestion.Name);
                    }

                    if (sourceQs.ResumeNotCompletedQuestion != null)
                    {
                        // This lookup reads the name through sourceCtx again; it is the same
                        // SurveyOption object held in sourceQs.
                        destinationQs.ResumeNotCompletedQuestion = destinationCtx.Questions.GetByName(destinationId, null, sourceCtx.QuestionnaireVersion.SurveyOption.ResumeNotCompletedQuestion.Name);
                    }

                    if (sourceQs.CompletionQuestion != null)
                    {
                        destinationQs.CompletionQuestion = destinationCtx.Questions.GetByName(destinationId, null, sourceQs.CompletionQuestion.Name);
                    }
                    // A single SaveChanges stores all the option and question changes together.
                    destinationCtx.SaveChanges();
                }
            }
            catch (Exception ex)
            {
                // Errors are logged and swallowed, like the other copy steps.
                Logger.Error(ex);
            }
        }

        /// <summary>
        /// Reads the source survey's user group ids and sets the same list on the destination.
        /// CopySurvey calls it only for IsCAPI sources.
        /// </summary>
        public void CopyUserGroups(int clientId, int userId, int sourceId, int destinationId)
        {
            List<int> groupIds = DataContext.Get(clientId).Survey.GetSurveyUserGroups(sourceId);
            DataContext.Get(clientId).Survey.UpdateSurveyUserGroups(destinationId, groupIds);
        }

        /// <summary>
        /// Resolves the client through DataContext.Current instead of a clientId argument, and
        /// copies the rules together with the source survey's name.
        /// </summary>
        public void CopyCaseAssignmentRules(int userId, int sourceId, int destinationId)
        {
            string sourceName = DataContext.Current.Survey.GetSurveyName(sourceId);
            DataContext.Current.CaseAssignmentRules[destinationId].CopyRulesFromSurvey(sourceId, sourceName, userId);
        }

        /// <summary>
        /// Returns a new ProjectSettings on each call, so the source and destination settings in
        /// the copy methods are separate objects.
        /// </summary>
        public ProjectSettings GetProjectSettings(int clientId, int projectId, bool usePublicContent = false)
        {
            return new ProjectSettings(clientId, projectId, usePublicContent);
        }

        /// <summary>
        /// Updates a survey's row, then its questionnaire's name, description and S2 flag. Empty
        /// arguments fall back to the stored values: an empty name, status 0, folder 0, a null
        /// description and a null useS2 keep what is there. A change into Active asserts one more
        /// active survey and one more response. Every status change writes a change-log entry with
        /// the old and new status names.
        /// </summary>
        public virtual void UpdateSurvey(int clientId, int userId, int id, string name, int statusValue, int folderId, string description, bool isOffline, bool publishInMarketSight, bool? useS2)
        {
            Torrira.Diagnostic.Logger.Trace("GetProjectInfo");
            Torrira.Diagnostic.Logger.Info(string.Format("UpdateSurvey parameters: clientId={0}, userId={1}, id={2}, name={3}, statusValue={4}, folderId={5}, description={6}, isOffline={7}, publishInMarketSight={8}, useS2={9}"
                , clientId, userId, id, name, statusValue, folderId, description, isOffline, publishInMarketSight, useS2));

            DataContext.Get(clientId).Security.CheckPermission(Permissions.Create, ObjectTypes.Survey, id, userId);

            // The stored survey supplies the fallbacks and the old status for comparison.
            SurveyDTO _dto = DataContext.Get(clientId).Survey.GetSurvey(id);

            // 0 cannot express a real change for status or folder here, so 0 always means keep the
            // stored value.
            if (string.IsNullOrEmpty(name)) name = _dto.Name;
            if (statusValue == 0) statusValue = _dto.Status;
            if (folderId == 0) folderId = _dto.FolderId;
            if (description == null) description = _dto.Description;
            if (!useS2.HasValue) useS2 = _dto.UseS2;

            // The narrowed byte is cast to SurveyStatus as in CreateSurvey, so 257 is compared as
            // 1.
            SurveyStatus status = (SurveyStatus)(byte)statusValue;

            try
            {
                // An update entry is written before anything changes, even if the update below
                // fails.
                DataContext.Get(clientId).ChangeLog.AppendUpdateChangeLog(id, userId, ChangeLogObjectType.Project,
                _dto.Id, _dto.Name);

                // The license checks and status change log run only when the status actually
                // changes.
                if (_dto.StatusEnum != status)
                {
                    // The counters are checked only on a change into Active; leaving Active or
                    // moving between other states checks nothing.
                    if (_dto.StatusEnum != SurveyStatus.Active && status == SurveyStatus.Active)
                    {
                        DataContext.Get(clientId).License.Assert(LicenseCounterType.ActiveSurveys, 1);
                        DataContext.Get(clientId).License.Assert(LicenseCounterType.Responses, 1);
                    }

                    // The description embeds the survey name and the old and new status names
                    // between ## markers.
                    DataContext.System.AppendChangeLogWithDescription(id, clientId, userId, ChangeLogEventType.Update, ChangeLogObjectType.Project,
                    _dto.Id, _dto.Name, string.Format("##ChangeLog_QuestionnaireStatusUpdate:{0};{1};{2}##", _dto.Name,
                    ((SurveyStatus)(byte)_dto.Status).ToString(), status.ToString()));
                }

                // A value whose byte has no SurveyStatus member is sent as -1; a defined one is
                // sent as the original int.
                int validStatusValue = Enum.IsDefined(typeof(SurveyStatus), (byte)statusValue) ? statusValue : -1;

                Logger.Info(string.Format("VX_sp_UpdateProject parameters: iUserId={0}, iId={1}, iFolderId={2}, nvcName={3}, iStatus={4}, nvcDescription={5}, bIsOffline={6}, bPublishInMarketSight={7}, bUseS2={8}"
                , userId, id, folderId, name, validStatusValue, description, isOffline, publishInMarketSight, useS2));
                using (System.Data.SqlClient.SqlConnection _sqlConnection = DataContext.Config.CreateNewConnection(clientId))
                {
                    _sqlConnection.Open();

                    using (System.Data.SqlClient.SqlCommand _cmd = new System.Data.SqlClient.SqlCommand("VX_sp_UpdateProject", _sqlConnection))
                    {
                        _cmd.CommandType = CommandType.StoredProcedure;
                        _cmd.Parameters.Add(new System.Data.SqlClient.SqlParameter("@iUserId", userId));
                        _cmd.Parameters.Add(new System.Data.SqlClient.SqlParameter("@iId", id));
                        _cmd.Parameters.Add(new System.Data.SqlClient.SqlParameter("@iFolderId", folderId));
                        _cmd.Parameters.Add(new System.Data.SqlClient.SqlParameter("@nvcName", name));
                        _cmd.Parameters.Add(new System.Data.SqlClient.SqlParameter("@iStatus", validStatusValue));
                        // After the fallback, DBNull is sent only when the stored description was
                        // null as well.
                        _cmd.Parameters.Add(new System.Data.SqlClient.SqlParameter("@nvcDescription", (object)description ?? DBNull.Value));
                        _cmd.Parameters.Add(new System.Data.SqlClient.SqlParameter("@bIsOffline", isOffline));
                        _cmd.Parameters.Add(new System.Data.SqlClient.SqlParameter("@bPublishInMarketSight", publishInMarketSight));
                        _cmd.Parameters.Add(new System.Data.SqlClient.SqlParameter("@bUseS2", useS2));
                        _cmd.ExecuteNonQuery();
                    }
                }

                // useS2 always has a value by this point because of the fallback above.
                UpdateQuestionnaire(clientId, userId, id, name, description, useS2.HasValue ? useS2.Value : _dto.UseS2);
            }
            catch (SqlException _ex)
            {
                // The same mapping as in creation, with the survey looked up by the new name.
                if (DataContext.Get(clientId).Survey.GetSurvey(name).StatusEnum == SurveyStatus.RecycleBin)
                {
                    throw new InRecycleBinException();
                }
                if (_ex.Number == 50002) //Name already exist
                {
                    throw new ItemAlreadyExistsException();
                }
                if (_ex.Number == 50001) //Folder does not exist
                {
                    throw new FolderDoesNotExistException();
                }
                else
                {
                    throw (_ex);
                }
            }
            finally
            {
                // Notifications run on every exit path, for the two counters that may have been
                // asserted.
                DataContext.Get(clientId).License.SendNotifications(LicenseCounterType.ActiveSurveys);
                DataContext.Get(clientId).License.SendNotifications(LicenseCounterType.Responses);
            }
        }

        /// <summary>
        /// The questionnaire is deleted before the permanent deletion. MoveSurveyToRecycleBin
        /// itself deletes permanently when the client's retention is 0 or less.
        /// </summary>
        public virtual void DeleteSurvey(int clientId, int userId, int id, bool byPassSecurity = false, bool permanentlyDeleteSurvey = false)
        {
            // The current status decides the path, so calling this twice on a survey first moves
            // it to the bin and then deletes it.
            SurveyDTO surveyDTO = DataContext.Get(clientId).Survey.GetSurvey(id);

            // if the survey is moved to recycle bin or permanentlyDeleteSurvey (which is used to move multiple survey from recycle bin to permanently delete) is set to true
            if (surveyDTO.StatusEnum == SurveyStatus.RecycleBin || permanentlyDeleteSurvey == true)
            // Then delete it permanently
            {
                Torrira.Diagnostic.Logger.Trace("DeleteSurvey");
                DeleteQuestionnaire(clientId, id);
                PermanentlyDeleteSurvey(clientId, userId, id, byPassSecurity);
            }
            // Else move it to the recycle bin
            else
            {
                MoveSurveyToRecycleBin(clientId, userId, id);
            }
        }

        /// <summary>
        /// Stops every A4S module that points at this survey across all multi-mode projects with
        /// A4S enabled. It uses MultiModeContext.Current and so depends on the current context.
        /// </summary>
        private void StopA4SModulesLinkedToSurvey(int surveyId)
        {
            // Only projects with the A4S module type enabled are scanned.
            var projects = Evsano.Data.MultiModeContext.Current.Project.GetProjects(moduleEnabled: ModuleEnabled.ENABLED_A4S);
            foreach (var project in projects)
            {
                // Modules are matched on the survey id in their A4S properties.
                var a4sModules = Evsano.Data.MultiModeContext.Current.Module[project.Id].GetModules(ModuleType.A4S)
                .Where(m => m.A4SProperties.SurveyId == surveyId);
                foreach (var a4sModule in a4sModules)
                {
                    Evsano.Data.MultiModeContext.Current.Module[project.Id].StopModule(a4sModule.Id);
                }
            }
        }

        /// <summary>
        /// Deletes the tasks and distributions linked to a survey.
        /// </summary>
        /// <param name="clientId"></param>
        /// <param name="surveyId"></param>
        private void DeleteSurveyTasksAndDistributions(int clientId, int surveyId)
        {
            // Runs the procedure on the client's operating database server with the client
            // database name prefixed to it. Errors are logged with the client and survey ids and
            // never rethrown, since this method runs in a task no caller waits on.
            try
            {
                Evsano.Model.EvsanoDatabase.Client _client = DataContext.System.GetClient(clientId, true);
                Evsano.Model.EvsanoDatabase.DatabaseServer _dbServer = DataContext.System.GetServer(_client.OperationDBServerId);
                using (SqlConnection connection = new SqlConnection(DataContext.Config.GetDBServerConnectionString(_dbServer)))
                {
                    connection.Open();

                    // The procedure is qualified with the client database name because the
                    // connection targets the server, not that database.
                    using (SqlCommand cmd = new SqlCommand($"{DataContext.Config.GetClientDatabaseName(clientId)}.dbo.[A4S_sp_DeleteSurveyTasksAndDistributions]", connection))
                    {
                        cmd.CommandType = CommandType.StoredProcedure;
                        cmd.Parameters.Add(new SqlParameter("@SurveyId", surveyId));
                        cmd.CommandTimeout = ConfigManager.ApplicationConfig.GetInt("SqlLongOperationTimeout", 900);
                        cmd.ExecuteNonQuery();
                    }
                }
            }
            catch (Exception ex)
            {
                // The message carries both ids so a failure of the background task can be traced.
                Logger.Error(ex, $"Unable to delete tasks and distributions for client id {clientId} survey id {surveyId}");
            }
        }

        /// <summary>
        /// Stops the tasks that link the given panel samples to a survey.
        /// </summary>
        private void StopPanelTasks(int clientId, int userId, int[] sampleIds)
        {
            // Samples with no linked task are skipped; each linked task is set to Stopped.
            foreach (int sampleId in sampleIds)
            {
                var sample = DataContext.Get(clientId).Panel.GetSample(sampleId);
                // GetSample is expected to return a sample for every id taken from
                // GetSurveySamples.
                if (sample.LinkedTaskId.HasValue)
                {
                    DataContext.Get(clientId).Task.UpdateTaskStatus(sample.LinkedTaskId.Value, userId, TaskApplication.LinkSampleToSurvey, TaskStatus.Stopped);
                }
            }
        }

        /// <summary>
        /// Moves a survey to the recycle bin when the client keeps one, and deletes it permanently
        /// otherwise.
        /// </summary>
        private void MoveSurveyToRecycleBin(int clientId, int userId, int id)
        {
            var client = DataContext.System.GetClient(clientId, true);
            // The client's retention days decide the path: above 0 keeps a recycle bin, 0 or less
            // deletes at once.
            int _retentionDays = client.RecycleBinRetentionInDays;

            // The status change happens first and stands even if stopping the related work fails
            // below.
            if (_retentionDays > 0)
            {
                // Setting RecycleBin here is what lets the next DeleteSurvey call take the
                // permanent path.
                DataContext.Get(clientId).Survey.UpdateSurveyStatus(id, userId, SurveyStatus.RecycleBin);
                Logger.Trace("Survey change status surveyId={0} UserId={1} Status={2}", id, userId, SurveyStatus.RecycleBin);

                // Distributions, panel tasks and A4S modules are stopped in that order; the first
                // failure skips the rest and is only logged.
                try
                {
                    DataContext.Get(clientId).Distribute.StopDeletedSurveyDistributions(userId);
                    // Panel tasks are stopped only when the client's license includes the Panel
                    // feature and the survey has samples.
                    if (DataContext.Get(clientId).License.HasFeature(FeatureType.Panel))
                    {
                        // Stop transactionnal Panel Task linked to this projectId
                        var panelSampleIds = DataContext.Get(clientId).Panel.GetSurveySamples(id).Select(s => s.Id).ToArray();
                        if (panelSampleIds.Any())
                            StopPanelTasks(clientId, userId, panelSampleIds);
                    }

                    //Stop A4S modules that are linked to this survey
                    if (DataContext.System.GetApplicationMode(clientId).HasFlag(ApplicationMode.A4S))
                    {
                        // A4S modules are stopped only when the client's application mode has the
                        // A4S flag.
                        StopA4SModulesLinkedToSurvey(id);
                    }
                }
                catch (Exception ex)
                {
                    // The error is logged against the survey id; the move into the recycle bin
                    // stays in effect.
                    Logger.Error(id, "MoveSurveyToRecycleBin", ex, "Unable to stop survey tasks after it was moved to the Recycle Bin");
                }
            }
            else
            {
                // Without a recycle bin, the survey is deleted permanently under the normal
                // permission check.
                PermanentlyDeleteSurvey(clientId, userId, id);
            }
        }

        /// <summary>
        /// Marks the survey Deleted, then removes its multimedia folder, panelist respondents,
        /// dataset export info, open SQL sessions of its schema login, replication, project row and
        /// schema in both databases. Tasks and distributions are removed in the background.
        /// </summary>
        public virtual void PermanentlyDeleteSurvey(int clientId, int userId, int id, bool byPassSecurity = false)
        {
            // byPassSecurity skips the Delete permission check; the recycle-bin purge and creation
            // cleanup use it.
            if (!byPassSecurity)
            {
                DataContext.Get(clientId).Security.CheckPermission(Permissions.Delete, ObjectTypes.Survey, id, userId);
            }
            try
            {
                // The status is set first, so the survey shows as Deleted even if a later step
                // throws.
                DataContext.Get(clientId).Survey.UpdateSurveyStatus(id, userId, SurveyStatus.Deleted);
                // The schema name is read while the project row still exists, because it is needed
                // for the session kill and the schema drops below.
                string schema = GetProjectSchema(clientId, id);

                // Clears this process's pooled connections before the schema's sessions are killed
                // and its schema dropped.
                SqlConnection.ClearAllPools();

                // delete survey multimedia
                string _surveyFilesPath = GetSurveyFilesPath(clientId, id);
                // The survey's multimedia folder is removed with all its content when it exists.
                if (Directory.Exists(_surveyFilesPath))
                {
                    Directory.Delete(_surveyFilesPath, true);
                }

                // Delete Panelist respondent
                if (DataContext.Get(clientId).License.HasFeature(FeatureType.Panel))
                {
                    // Panelist respondents are removed only when the client's license includes the
                    // Panel feature.
                    DataContext.Get(clientId).Panelist.DeletePanelistRespondents(id);
                }

                // Delete MarketSight dataset export info
                DataContext.Get(clientId).MarketSight.DeleteDatasetInfo(id, false);

                #region Delete Database Info In Client Database

                // This block runs over the central system connection, and the client database
                // procedures are called by their qualified names.
                using (System.Data.SqlClient.SqlConnection _sqlConnection = DataContext.Config.CreateNewEvsanoConnection())
                {
                    _sqlConnection.Open();
                    try
                    {
                        // The schema name is used as the login whose sessions are killed.
                        KillSQLConnectionsForLogin(_sqlConnection, schema);
                    }
                    catch (Exception ex)
                    {
                        // A failure to kill sessions is only logged, and the deletion goes on.
                        Torrira.Diagnostic.Logger.Error(ex);
                    }
                    // Replication is removed only when it is active for the client.
                    if (DataContext.System.ClientReplicationIsActive(clientId))
                    {
                        RemoveReplicationOnSurvey(clientId, id);
                    }

                    // Errors from VX_sp_DeleteProject are not caught here, so they skip the schema
                    // drops and the background task and reach the caller.
                    using (System.Data.SqlClient.SqlCommand _cmd = new System.Data.SqlClient.SqlCommand(string.Format("[{0}].[dbo].VX_sp_DeleteProject", DataContext.Config.GetClientDatabaseName(clientId)), _sqlConnection))
                    {
                        _cmd.CommandType = CommandType.StoredProcedure;
                        _cmd.Parameters.Add(new System.Data.SqlClient.SqlParameter("@iId", id));
                        _cmd.CommandTimeout = ConfigManager.ApplicationConfig.GetInt("SqlLongOperationTimeout", 900);
                        // The long-operation timeout applies, since removing a project can take
                        // longer than a default command.
                        _cmd.ExecuteNonQuery();
                    }

                    // The schema drop in the client database only logs its errors.
                    try
                    {
                        using (System.Data.SqlClient.SqlCommand _cmd = new System.Data.SqlClient.SqlCommand(string.Format("[{0}].[dbo].VX_sp_DeleteProjectSchema", DataContext.Config.GetClientDatabaseName(clientId)), _sqlConnection))
                        {
                            _cmd.CommandType = CommandType.StoredProcedure;
                            _cmd.Parameters.Add(new System.Data.SqlClient.SqlParameter("@schemaName", schema));
                            _cmd.CommandTimeout = ConfigManager.ApplicationConfig.GetInt("SqlLongOperationTimeout", 900);
                            _cmd.ExecuteNonQuery();
                        }
                    }
                    catch (Exception ex)
                    {
                        // A failed drop here does not stop the drop in the SAT database below.
                        Logger.Error(ex);
                    }
                }

                // The second drop uses the SAT database connection for the client and calls the
                // procedure without a database prefix.
                try
                {
                    // This connection is opened inside the command's using block, before the
                    // parameters are added.
                    using (SqlConnection _sqlConnection = DataContext.Config.CreateNewConnection(AcuityDbTypes.SAT, clientId))
                    {
                        using (System.Data.SqlClient.SqlCommand _cmd = new System.Data.SqlClient.SqlCommand("VX_sp_DeleteProjectSchema", _sqlConnection))
                        {
                            _cmd.CommandType = CommandType.StoredProcedure;
                            _sqlConnection.Open();
                            _cmd.Parameters.Add(new System.Data.SqlClient.SqlParameter("@schemaName", schema));
                            _cmd.CommandTimeout = ConfigManager.ApplicationConfig.GetInt("SqlLongOperationTimeout", 900);
                            _cmd.ExecuteNonQuery();
                        }
                    }
                }
                catch (Exception ex)
                {
                    Torrira.Diagnostic.Logger.Error(ex);
                }

                #endregion

                // The task is started and not awaited, so tasks and distributions may still exist
                // when this method returns.
                System.Threading.Tasks.Task.Run(() => DeleteSurveyTasksAndDistributions(clientId, id));
            }
            catch (Exception ex)
            {
                throw ex;

            }
            // Reached only when nothing threw, since the catch rethrows.
            Logger.Trace("Survey delete surveyId={0} UserId={1}", id, userId);
        }

        /// <summary>
        /// Purges surveys whose retention has expired first, then expired folders together with any
        /// surveys still inside them.
        /// </summary>
        public virtual void EmptyRecycleBin(int clientId, int retentionInDays)
        {
            DeleteExpiredSurveyInRecycleBin(clientId, retentionInDays);
            DeleteExpiredSurveyFolderInRecycleBin(clientId, retentionInDays);
        }

        /// <summary>
        /// Each expired survey loses its questionnaire and is then deleted with user id 0 and
        /// security bypassed.
        /// </summary>
        public virtual void DeleteExpiredSurveyInRecycleBin(int clientId, int retentionInDays)
        {
            var surveyIds = DataContext.Get(clientId).Survey.GetExpiredSurveyIdsInRecycleBin(retentionInDays);
            foreach (var surveyId in surveyIds)
            {
                DeleteQuestionnaire(clientId, surveyId);
                // User id 0 goes into the Deleted status update and the trace log.
                PermanentlyDeleteSurvey(clientId, 0, surveyId, true);
            }
        }

        /// <summary>
        /// Purges each expired folder: its recycle-bin surveys go through DeleteSurvey first, then
        /// the folder itself is deleted permanently.
        /// </summary>
        public virtual void DeleteExpiredSurveyFolderInRecycleBin(int clientId, int retentionInDays)
        {
            var folderIds = DataContext.Get(clientId).Survey.GetExpiredSurveyFolderIdsInRecycleBin(retentionInDays);
            foreach (var folderId in folderIds)
            {
                // Only surveys in the recycle bin within this folder are listed.
                var surveyIds = DataContext.Get(clientId).Survey.GetSurveyIdsInRecycleBin(folderId);
                if (surveyIds.Any())
                {
                    // With security bypassed and user 0, a survey in the RecycleBin status is
                    // deleted permanently, while any other goes through MoveSurveyToRecycleBin.
                    surveyIds.ToList().ForEach(x => DeleteSurvey(clientId, 0, x, true, false));
                }

                // The folder is removed even when it had no surveys in the recycle bin.
                DataContext.Get(clientId).Survey.PermanentlyDeleteFolder(clientId, 0, folderId, true);
            }
        }

        /// <summary>
        /// Hands the restore to the survey data layer, which takes the user id first.
        /// </summary>
        public virtual void RestoreSurvey(int clientId, int userId, int id)
        {
            DataContext.Get(clientId).Survey.RestoreSurvey(userId, id);
        }

        /// <summary>
        /// Deletes a folder permanently when permanentlyDelete is set, when the client's retention
        /// is 0 or less, or when the folder's SurveyFolderStatus is 2; otherwise the folder is only
        /// marked RecycleBin. The method never deletes the surveys' questionnaires directly.
        /// </summary>
        public void DeleteFolder(int clientId, int userId, int folderId, bool permanentlyDelete = false)
        {
            // The folder is read for this user; its status is used twice below.
            var folder = DataContext.Get(clientId).Survey.GetFolder(userId, folderId);

            // The retention value is used only for its sign: 0 or less means the client has no
            // recycle bin.
            int _recycleBinEnabled = DataContext.System.GetClient(clientId, true).RecycleBinRetentionInDays;

            // The three conditions are combined with OR, so any one of them chooses the permanent
            // path.
            if (permanentlyDelete || (_recycleBinEnabled <= 0) || folder.SurveyFolderStatus == 2)
            {
                IEnumerable<int> surveyIds = null;
                // For a folder with status 2, only its surveys in the recycle bin are listed, and
                // the active check below does not run.
                if (folder.SurveyFolderStatus == 2)
                {
                    surveyIds = DataContext.Get(clientId).Survey.GetSurveyIdsInRecycleBin(folderId);
                }
                else
                {
                    var surveys = DataContext.Get(clientId).Survey.GetSurveys(userId, folderId);
                    if (surveys.Any())
                    {
                        // A folder outside the recycle bin with any Active survey is refused
                        // before anything is deleted.
                        if (surveys.Where(x => x.StatusEnum == SurveyStatus.Active).Any())
                        {
                            throw new FolderHasActiveSurveysException();
                        }
                        // Select is lazy, so the ids are read from surveys when they are
                        // enumerated below.
                        surveyIds = surveys.Select(s => s.Id);
                    }
                }

                // A folder without surveys skips straight to its own deletion.
                if (surveyIds != null && surveyIds.Any())
                {
                    surveyIds.ToList().ForEach(x => DeleteSurvey(clientId, userId, x));
                }

                // The folder is deleted after its surveys, under this user.
                DataContext.Get(clientId).Survey.PermanentlyDeleteFolder(clientId, userId, folderId);
            }
            else
            {
                // The folder's surveys are left as they are; only the folder's status changes.
                DataContext.Get(clientId).Survey.UpdateFolderStatus(folderId, userId, SurveyFolderStatus.RecycleBin, false);
            }
        }

        /// <summary>
        /// Creates the survey's user on the reporting server for its schema. Unless client-level
        /// replication is active for both the client and reporting, it also creates a reporting
        /// schema for the survey. It returns true on success and false after logging any error;
        /// CreateSurvey ignores the result.
        /// </summary>
        private bool ActiveReplicationOnSurvey(int clientId, int surveyId)
        {
            Evsano.Model.EvsanoDatabase.Client _client = DataContext.System.GetClient(clientId, true);
            Evsano.Model.EvsanoDatabase.DatabaseServer _OperationDbServer = DataContext.System.GetServer(_client.OperationDBServerId);
            Evsano.Model.EvsanoDatabase.DatabaseServer _ReportingDbServer = DataContext.System.GetServer(_client.ReportingDBServerId);
            // This flag and ClientReplicationIsActiveForReporting together decide whether the
            // per-survey schema is needed.
            var hasClientLevelAccessToReportServer = DataContext.System.ClientReplicationIsActive(clientId);
            try
            {
                #region Operation

                // The connection goes to the reporting server, and the target reporting database
                // is passed by name to the procedure.
                using (SqlConnection _sqlConnection = new SqlConnection(DataContext.Config.GetReportingServerConnectionString(_ReportingDbServer)))
                {
                    // Both the command type and the long-operation timeout are set in the
                    // initializer.
                    using (SqlCommand _cmd = new SqlCommand("[dbo].[VX_sp_CreateSurveyUser]", _sqlConnection) { CommandType = CommandType.StoredProcedure, CommandTimeout = ConfigManager.ApplicationConfig.GetInt("SqlLongOperationTimeout", 900) })
                    {
                        _sqlConnection.Open();
                        _cmd.Parameters.Add(new SqlParameter("@databaseName", DataContext.Config.GetClientReportingDatabaseName(clientId)));
                        // The schema name comes from DataContext.Config here, while
                        // RemoveReplicationOnSurvey uses this class's GetProjectSchema.
                        _cmd.Parameters.Add(new SqlParameter("@schema", DataContext.Config.GetProjectSchema(clientId, surveyId)));
                        _cmd.Parameters.Add(new SqlParameter("@password", DataContext.System.GetClient(clientId, true).DatabasePassword));
                        _cmd.ExecuteNonQuery();
                    }
                }

                // The schema is created when either flag is false; only when both are true is it
                // skipped.
                if (!hasClientLevelAccessToReportServer || !DataContext.System.ClientReplicationIsActiveForReporting(clientId))
                {
                    // The name is built only from the two ints; for example client 5 and survey
                    // 120 give Survey_5_120.
                    string CatalogName = $"Survey_{clientId}_{surveyId}";
                    using (SqlConnection _sqlConnection = new SqlConnection(DataContext.Config.GetClientReportingDBConnectionString(clientId)))
                    {
                        // Schema and owner names cannot be SQL parameters, so the name goes into
                        // the command text; the schema is owned by a principal of the same name.
                        using (SqlCommand _cmd = new SqlCommand($"CREATE SCHEMA {CatalogName} AUTHORIZATION {CatalogName}", _sqlConnection) { CommandType = CommandType.Text, CommandTimeout = ConfigManager.ApplicationConfig.GetInt("SqlLongOperationTimeout", 900) })
                        {
                            _sqlConnection.Open();
                            _cmd.ExecuteNonQuery();
                        }
                    }
                }
                #endregion
                // true means both steps ran without throwing.
                return true;
            }
            catch (Exception ex)
            {
                // Any error is logged and reported as false, and no partial step is undone.
                Logger.Error(ex);
                return false;
            }
        }

        /// <summary>
        /// Removes replication from the survey in the client database on the operating server, then
        /// removes the survey user from the reporting server. It returns true on success and false
        /// after logging; PermanentlyDeleteSurvey ignores the result.
        /// </summary>
        private bool RemoveReplicationOnSurvey(int clientId, int surveyId)
        {
            Evsano.Model.EvsanoDatabase.Client _client = DataContext.System.GetClient(clientId, true);
            Evsano.Model.EvsanoDatabase.DatabaseServer _OperationDbServer = DataContext.System.GetServer(_client.OperationDBServerId);
            Evsano.Model.EvsanoDatabase.DatabaseServer _ReportingDbServer = DataContext.System.GetServer(_client.ReportingDBServerId);
            try
            {
                #region Operation

                // The procedure is qualified with the client database name because the connection
                // targets the operating server.
                using (SqlConnection _sqlConnection = new SqlConnection(DataContext.Config.GetDBServerConnectionString(_OperationDbServer)))
                {
                    using (SqlCommand _cmd = new SqlCommand(DataContext.Config.GetClientDatabaseName(clientId) + ".[dbo].[VX_sp_RemoveReplicationFromSurvey]", _sqlConnection) { CommandType = CommandType.StoredProcedure })
                    {
                        _sqlConnection.Open();
                        _cmd.Parameters.Add(new SqlParameter("@surveyId", surveyId));
                        _cmd.ExecuteNonQuery();
                    }
                }

                // The reporting side runs after the operation side, and an error in the first
                // skips the second.
                using (SqlConnection _sqlConnection = new SqlConnection(DataContext.Config.GetReportingServerConnectionString(_ReportingDbServer)))
                {
                    using (SqlCommand _cmd = new SqlCommand("[dbo].[VX_sp_RemoveSurveyUser]", _sqlConnection) { CommandType = CommandType.StoredProcedure })
                    {
                        _sqlConnection.Open();
                        _cmd.Parameters.Add(new SqlParameter("@databaseName", DataContext.Config.GetClientReportingDatabaseName(clientId)));
                        _cmd.Parameters.Add(new SqlParameter("@schema", GetProjectSchema(clientId, surveyId)));
                        _cmd.ExecuteNonQuery();
                    }
                }
                #endregion
                // true only when both procedures ran without throwing.
                return true;
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                return false;
            }
        }

        /// <summary>
        /// Undoes a failed creation: ids of 0 or less mean that part was never created and are
        /// skipped.
        /// </summary>
        public void SurveyCreationExceptionCleanup(int clientId, int userId, int surveyId, int questionnaireId)
        {
            // The survey is deleted permanently with security bypassed, whatever the caller's
            // permissions.
            if (surveyId > 0)
            {
                PermanentlyDeleteSurvey(clientId, userId, surveyId, true);
            }
            // The questionnaire is removed after the survey; an error in the survey deletion skips
            // this step.
            if (questionnaireId > 0)
            {
                DeleteQuestionnaire(clientId, questionnaireId);
            }
        }


        /// <summary>
        /// Returns the survey entity with the given id, or null when none exists. The query runs on
        /// the client's entity set.
        /// </summary>
        public Evsano.Model.ClientDatabase.Survey GetSurvey(int clientId, int projectId)
        {
            try
            {
                // The query is deferred and runs only at FirstOrDefault, inside the try.
                var survey = from p in DataContext.Config.GetClientEntities(clientId).Surveys
                             where p.Id == projectId
                             select p;

                return survey.FirstOrDefault();
            }
            catch (Exception ex)
            {
                Torrira.Diagnostic.Logger.Warning(ex.Message);
                // A bare throw keeps the original stack trace after the warning is logged.
                throw;
            }
        }

        /// <summary>
        /// Converts a UTC value into timeZone, and a null date is returned as null.
        /// </summary>
        private DateTime? ConvertDateToUTC(DateTime? date, TimeZoneInfo timeZone)
        {
            if (date == null)
            {
                return null;
            }
            // Unlike the lambda in GetDeployInfo, the Kind is not set here, so a value whose Kind
            // is Local makes ConvertTimeFromUtc throw.
            return TimeZoneInfo.ConvertTimeFromUtc(date.Value, timeZone);
        }

        /// <summary>
        /// Asks the client database's scalar function for a project's schema name;
        /// PermanentlyDeleteSurvey, CreateSurveyDatabase and RemoveReplicationOnSurvey all rely on
        /// it.
        /// </summary>
        public string GetProjectSchema(int clientId, int projectId)
        {
            using (System.Data.SqlClient.SqlConnection _sqlConnection = DataContext.Config.CreateNewConnection(clientId))
            {
                using (System.Data.SqlClient.SqlCommand _cmd = new System.Data.SqlClient.SqlCommand("SELECT [dbo].GetProjectSchema(@projectId)", _sqlConnection))
                {
                    _sqlConnection.Open();
                    _cmd.Parameters.Add(new System.Data.SqlClient.SqlParameter("@projectId", projectId));
                    // ExecuteScalar returns DBNull for a SQL NULL, and the cast to string throws
                    // on DBNull.
                    return (string)_cmd.ExecuteScalar();
                }
            }
        }

        /// <summary>
        /// Builds the survey's multimedia folder path as base\clientId\surveyId\ from the
        /// MultimediaPhysicalPath setting.
        /// </summary>
        private string GetSurveyFilesPath(int clientId, int surveyId)
        {
            string multimediaBasePath = DataContext.Config.GetApplicationSetting<string>("MultimediaPhysicalPath");
            // Assure that path endswith trailing slash
            if (!multimediaBasePath.EndsWith(@"\"))
            {
                // Adds the missing separator so the format below never joins two names together.
                multimediaBasePath += @"\";
            }
            // For example, D:\media with client 7 and survey 120 gives D:\media\7\120\, always
            // with a trailing backslash.
            return string.Format(@"{0}{1}\{2}\", multimediaBasePath, clientId, surveyId);
        }

        /// <summary>
        /// Issues KILL for each SQL session whose login equals loginName, so the schema can be
        /// dropped afterwards.
        /// </summary>
        private void KillSQLConnectionsForLogin(SqlConnection connection, string loginName)
        {
            // The T-SQL cursor walks master..sysProcesses for matching logins and runs KILL for
            // each one. The login is passed as a parameter, and only the session id, cast to text,
            // is put into the dynamic command.
            using (SqlCommand sqlCommand = new SqlCommand("DECLARE mycursor CURSOR\r\n                            FOR\r\n                            SELECT spid, Loginame\r\n                            FROM master..sysProcesses\r\n                            WHERE Loginame = @loginName\r\n                            OPEN mycursor\r\n                            DECLARE @spid int, @loginame varchar(255), @cmd varchar(255)\r\n                            FETCH NEXT FROM MYCursor INTO @spid, @loginame\r\n                            WHILE(@@FETCH_STATUS <> -1)\r\n                            BEGIN\r\n                                select @cmd = 'kill ' + cast(@spid as varchar(5))\r\n                                exec(@cmd)\r\n                                Fetch NEXT FROM MYCursor INTO @spid, @loginame\r\n                            END\r\n                            CLOSE mycursor\r\n                            DEALLOCATE mycursor\r\n                            ", connection)
            {
                CommandType = CommandType.Text
            })
            {
                // The connection is opened only when it is not already open, so a caller's open
                // connection is reused as it is.
                if (connection.State != ConnectionState.Open)
                {
                    connection.Open();
                }
                // The parameter is added after the open and before execution, and only @loginName
                // is bound.
                sqlCommand.Parameters.Add(new SqlParameter("@loginName", loginName));
                sqlCommand.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Creates a template row in the public content database, then a public content
        /// questionnaire under the template id. A surveyId of 0 lets the database assign the id,
        /// and any other value keeps it. clientId is used only for the questionnaire.
        /// </summary>
        public int CreateSurveyTemplate(int clientId, int userId, int surveyId, string name, int statusValue,
        int folderId, string description, bool isOffline, bool publishInMarketSight, bool useS2, string language, int parentCategoryid, string imageString, string timetoComplete)
        {
            int _projectId = 0;

            // Narrowed to a byte before the cast, as in CreateSurvey.
            SurveyStatus _status = (SurveyStatus)(byte)statusValue;

            try
            {
                // 0 chooses the procedure that returns a new id through its output parameter.
                if (surveyId == 0)
                {
                    _projectId = CreateSurveyTemplateWithoutSurveyId(surveyId, userId, name, folderId, _status, description, isOffline, publishInMarketSight, useS2, parentCategoryid, imageString, timetoComplete);
                }
                else
                {
                    _projectId = CreateSurveyTemplate(surveyId, userId, name, folderId, _status, description, isOffline, publishInMarketSight, useS2, parentCategoryid, imageString, timetoComplete);
                }

                // The questionnaire's id is not checked; the template id is returned either way.
                CreateQuestionnaireforSurveyTemplates(clientId, userId, _projectId, name, description, useS2, language);

                return _projectId;
            }
            catch (Exception ex)
            {

                // The catch only rethrows, and nothing is cleaned up on failure.
                throw ex;
            }
        }

        /// <summary>
        /// Calls PC_sp_CreateSurveyTemplate with the given surveyId and returns that same id. A
        /// null folder is sent as DBNull and a null description as an empty string.
        /// </summary>
        private int CreateSurveyTemplate(int surveyId, int userId, string name, int? folderId,
        SurveyStatus status, string description, bool isOffline, bool publishInMarketSight, bool useS2,int parentCategoryid,string imageString,string timetoComplete)
        {
            try
            {
                #region Create Survey
                // The connection goes to the public content database, not to a client database.
                using (System.Data.SqlClient.SqlConnection _sqlConnection = new System.Data.SqlClient.SqlConnection(DataContext.Config.EvsanoPublicContentDBConnectionString))
                {
                    _sqlConnection.Open();
                    using (System.Data.SqlClient.SqlCommand _cmd = new System.Data.SqlClient.SqlCommand("PC_sp_CreateSurveyTemplate", _sqlConnection))
                    {
                        _cmd.CommandType = CommandType.StoredProcedure;
                        _cmd.Parameters.Add(new System.Data.SqlClient.SqlParameter("@surveyId", surveyId));
                        _cmd.Parameters.Add(new System.Data.SqlClient.SqlParameter("@iUserId", userId));
                        _cmd.Parameters.Add(new System.Data.SqlClient.SqlParameter("@iFolderId", !folderId.HasValue ? DBNull.Value : (object)folderId.Value));
                        _cmd.Parameters.Add(new System.Data.SqlClient.SqlParameter("@nvcName", name));
                        _cmd.Parameters.Add(new System.Data.SqlClient.SqlParameter("@iStatus", (int)status));
                        _cmd.Parameters.Add(new System.Data.SqlClient.SqlParameter("@nvcDescription", description ?? string.Empty));
                        _cmd.Parameters.Add(new System.Data.SqlClient.SqlParameter("@bIsOffline", isOffline));
                        _cmd.Parameters.Add(new System.Data.SqlClient.SqlParameter("@bPublishInMarketSight", publishInMarketSight));
                        _cmd.Parameters.Add(new System.Data.SqlClient.SqlParameter("@bUseS2", useS2));
                        _cmd.Parameters.Add(new System.Data.SqlClient.SqlParameter("@parentCategoryId", parentCategoryid));
                        _cmd.Parameters.Add(new System.Data.SqlClient.SqlParameter("@imageString", imageString));
                        _cmd.Parameters.Add(new System.Data.SqlClient.SqlParameter("@timeToComplete", timetoComplete));

                        _cmd.ExecuteNonQuery();
                    }
                }
                #endregion
                // The returned id is the one passed in, not read from the database.
                return surveyId;
            }
            catch (SqlException _ex)
            {
                // Error numbers map to the same exceptions as for surveys, but without the
                // recycle-bin lookup by name.
                if (_ex.Number == 50002) //Name already exist
                {
                    throw new ItemAlreadyExistsException();
                }
                if (_ex.Number == 50001) //Folder does not exist
                {
                    throw new FolderDoesNotExistException();
                }
                else
                {
                    throw (_ex);
                }
            }
        }

     

        private int CreateSurveyTemplateWithoutSurveyId(int surveyId, int userId, string name, int? folderId,
        SurveyStatus status, string description, bool isOffline, bool publishInMarketSight, bool useS2,int parentCategoryid,string imageString,string timetoComplete)
        {
            try
            {
                // Stays 0 only until the output value is read; a missing value throws instead of
                // returning 0.
                int _projectId = 0;

                #region Create Survey
                // Same public content connection as the overload that keeps the given id.
                using (System.Data.SqlClient.SqlConnection _sqlConnection = new System.Data.SqlClient.SqlConnection(DataContext.Config.EvsanoPublicContentDBConnectionString))
                {
                    _sqlConnection.Open();
                    // The parameters are the same as PC_sp_CreateSurveyTemplate's except
                    // @surveyId, plus the output id.
                    using (System.Data.SqlClient.SqlCommand _cmd = new System.Data.SqlClient.SqlCommand("VX_sp_CreateSurveyTemplate", _sqlConnection))
                    {
                        _cmd.CommandType = CommandType.StoredProcedure;
                        _cmd.Parameters.Add(new System.Data.SqlClient.SqlParameter("@iUserId", userId));
                        _cmd.Parameters.Add(new System.Data.SqlClient.SqlParameter("@iFolderId", !folderId.HasValue ? DBNull.Value : (object)folderId.Value));
                        _cmd.Parameters.Add(new System.Data.SqlClient.SqlParameter("@nvcName", name));
                        _cmd.Parameters.Add(new System.Data.SqlClient.SqlParameter("@iStatus", (int)status));
                        _cmd.Parameters.Add(new System.Data.SqlClient.SqlParameter("@nvcDescription", description ?? string.Empty));
                        _cmd.Parameters.Add(new System.Data.SqlClient.SqlParameter("@bIsOffline", isOffline));
                        _cmd.Parameters.Add(new System.Data.SqlClient.SqlParameter("@bPublishInMarketSight", publishInMarketSight));
                        _cmd.Parameters.Add(new System.Data.SqlClient.SqlParameter("@bUseS2", useS2));
                        _cmd.Parameters.Add(new System.Data.SqlClient.SqlParameter("@parentCategoryId", parentCategoryid));
                        _cmd.Parameters.Add(new System.Data.SqlClient.SqlParameter("@imageString", imageString));
                        _cmd.Parameters.Add(new System.Data.SqlClient.SqlParameter("@timeToComplete", timetoComplete));
                        SqlParameter _paramReturn = new SqlParameter("@iProjectId", System.Data.SqlDbType.Int);
                        _paramReturn.Direction = ParameterDirection.Output;
                        _cmd.Parameters.Add(_paramReturn);
                        // The output is read right after execution, while the command is still
                        // alive.
                        _cmd.ExecuteNonQuery();
                        // Should be null only when executing this in SAT test or some other automated jobs
                        if (_paramReturn.Value != null && _paramReturn.Value != DBNull.Value)
                        {
                            _projectId = (int)_paramReturn.Value;
                        }
                        else
                        {
                            // A plain Exception, not a SqlException, so it passes the catch below
                            // unchanged.
                            throw new System.Exception(string.Format("Could not create survey {0}", name));
                        }
                    }
                }
                #endregion
                // The new template id becomes the questionnaire id in the callers.
                return _projectId;
            }
            catch (SqlException _ex)
            {
                if (_ex.Number == 50002) //Name already exist
                {
                    throw new ItemAlreadyExistsException();
                }
                if (_ex.Number == 50001) //Folder does not exist
                {
                    throw new FolderDoesNotExistException();
                }
                else
                {
                    throw (_ex);
                }
            }
        }

        /// <summary>
        /// Creates a questionnaire in the public content store under the template id and returns
        /// its id, or 0 when none is created.
        /// </summary>
        private int CreateQuestionnaireforSurveyTemplates(int clientId, int userId, int questionnaireId, string name, string description, bool useS2, string language, bool withCopy = false)
        {
            Torrira.Diagnostic.Logger.Trace("CreateQuestionnaire _questionnaireId={0} _name={1}", questionnaireId, name);
            int id = 0;
            // The management context is opened with the public content flag set, unlike
            // CreateQuestionnaire.
            using (IQuestionnaireManagementContext ctx = ContextProvider.GetQuestionnaireManagementContext(clientId, true))
            {
                // true is passed as the copy flag, and the clientId is passed along to the
                // questionnaire.
                var qn = ctx.CreateQuestionnaire(questionnaireId, name, description, language, clientId, useS2, userId, true);
                if (qn != null)
                {
                    id = qn.Id;
                }
            }
            return id;
        }
    }
}
