/*
 * Imports respondents from an Interviewer SQL project into the current Torrira project by filling
 * in one resource SQL script and running it on the project database. Execute wraps
 * ImportInterviewerSQLProject, reports the outcome on the observer, and adds a prefix to any
 * warning left in the SUCCESS_MESSAGE parameter. The import splits the source name into a database
 * and a project, asks SQLRespondentFilterFactory for an optional respondent filter, and picks the
 * first respondent number. It then chooses join clauses for the duplicate-record option, limits
 * imported questions when not every field is imported, runs the script, and starts a quota
 * recomputation. AssertNoAgentsInCurrentProject decides whether quotas may be imported.
 */
using System;
using System.Data;
using System.Reflection;

using Torrira.Common.Monitoring;
using Torrira.Common.Resources;
using Torrira.Common.String;
using Torrira.Data.BusinessProcess;

using CommonData = Torrira.Data.QuestionnaireManager;

using Torrira.DTS.Adaptor;
using Torrira.Service;
using Torrira.Common.FilterLib;
using DataAccess = Torrira.Common.DataAccessLayer;
using TorriraConfiguration = Torrira.DTS.Configuration;

namespace Torrira.DTS.Adaptor.InterviewerSQL
{
    public class ImportTask : DTSBaseTask, IDTSImportTask
    {
        bool allowRenumbering;
        /// <summary>
        /// Cached import script, loaded by ImportationSQLStatement on first read and null until
        /// then.
        /// </summary>
        string importationSQLStatement;

        #region IDTSImportTask Membres

        public void Execute(string _sourceFileName, DTSRespondentImporter _respondentImporter, DTSBaseImportTaskConfiguration _config, DTSTaskObserver _observer)
        {
            // Initialize comes first because the import reads config and observer.
            Initialize(_config, _observer);
            try
            {
                ImportInterviewerSQLProject(_sourceFileName, _config);
                observer.Success = true;
                // A non-empty SUCCESS_MESSAGE at this point holds a warning, such as the skipped
                // quota import, and is rewritten behind the "Importation end with success but"
                // prefix.
                string resposneWarning = config.GetStringParameter("SUCCESS_MESSAGE", string.Empty);
                if (resposneWarning != string.Empty)
                {
                    resposneWarning = "Importation end with success but " + resposneWarning;
                    config.SetParameter("SUCCESS_MESSAGE", resposneWarning);
                }
            }
            catch (Exception ex)
            {
                // On failure the message is cleared so no warning accompanies the error, and the
                // exception is wrapped for the observer rather than rethrown.
                observer.Success = false;
                config.SetParameter("SUCCESS_MESSAGE", string.Empty);
                observer.Error = new DTSTaskException(ex.Message, ex);
            }
            syncRoot = null;
            // Finish time and full progress are recorded whatever the outcome.
            observer.TerminatedOn = System.DateTime.Now;
            observer.ProgressPercentage = 100;
        }

        public DataSet ExecutePreview(string _sourceFileName, DTSRespondentImporter _respondentImporter, DTSBaseImportTaskConfiguration _config)
        {
            // Preview returns an empty DataSet and ignores every argument.
            return new DataSet();
        }

        public DTSBaseImportTaskConfiguration ImportTaskConfiguration
        {
            get { return (DTSBaseImportTaskConfiguration)config; }
        }

        #endregion

        public override string SupportedFormat
        {
            get { return "InterviewerSQL"; }
        }

        object syncRoot = new Object();

        protected string ImportationSQLStatement
        {
            get
            {
                // The lock makes the first load of the resource happen once even when readers run
                // concurrently.
                lock (syncRoot)
                {
                    if (importationSQLStatement == null)
                    {
                        ResourceHelper helper = new ResourceHelper();
                        importationSQLStatement = helper.GetResourceString(Assembly.GetAssembly(GetType()), "Sql", "ImportInterviewerSQL");
                    }
                }

                return importationSQLStatement;
            }
        }
        protected void ImportInterviewerSQLProject(string _sourceFileName, DTSBaseImportTaskConfiguration _config)
        {
            string sql = ImportationSQLStatement;
            DataAccess.VxDbClient projectDbClient = TorriraConfiguration.DataAccess.GetProjectDbClient(config.ProjectId);

            DirectoryServer.IVxInterviewerField interViewerField = Service.DirectoryServerService.Instance.GetSystemDirectoryServer(uint.MaxValue).GetInterviewerField((uint)config.ProjectId);

            // Two databases are named here: the primary SQL server's system database, and the
            // Torrira project database built from the interviewer field ID, which is the
            // destination of this import; the Interviewer project is the source.
            string systemDatabase = Service.DirectoryServerService.Instance.GetSystemDirectoryServer(uint.MaxValue).GetPrimarySqlServer().SystemDatabase;
            string destinationProjectDatabase = "Torrira_Project_" + interViewerField.ID.ToString();

            SQLRespondentFilterFactory serqSqlFilterFactory = new SQLRespondentFilterFactory();

            // Unlike the export, the name keeps any extension: SrcDb\Survey1 splits into database
            // SrcDb and project Survey1, and a name without a backslash is rejected.
            int slash = _sourceFileName.LastIndexOf("\\");

            if (slash == -1)
                throw new DTSTaskException("Invalid Interviewer Project name.", null);

            string[] interviewerConnection = new string[2];
            interviewerConnection[0] = _sourceFileName.Substring(0, slash);
            interviewerConnection[1] = _sourceFileName.Substring(slash + 1);


            // The filter is empty unless a source filter is configured, and it targets the parsed
            // source's Interviewer tables.
            string whereRespondentFilter = serqSqlFilterFactory.GenerateRespondentFilter(_config,
                interviewerConnection[0], interviewerConnection[1]);


            long _startNumberingRespondent;
            // A missing, unparsable or zero start number falls back to the next Respondent
            // sequence value returned by VX_SP_GetSequence.
            long.TryParse(_config.StartNumberingRespondentAt, out _startNumberingRespondent);
            if (_startNumberingRespondent == 0)
            {
                _startNumberingRespondent = Convert.ToInt64((projectDbClient.RetrieveScalar("DECLARE @RetValue bigint; exec @RetValue = VX_SP_GetSequence 'Respondent'; select @RetValue;")));
            }
            // Respondents are imported as active (1) unless the inactive-sample option selects 0.
            int resActiveValue = 1;
            if (_config.ImportAsInactiveSample)
                resActiveValue = 0;

            // A positive offset is added to the start: start 500 with offset 1000 gives 1500. The
            // raw offset is also passed to the script as #valueToAdd#.
            if (_config.AddValueToRecordNumber > 0)
            {
                _startNumberingRespondent = _startNumberingRespondent + _config.AddValueToRecordNumber;
            }

            sql = sql.Replace("#resactivevaluetouse#", resActiveValue.ToString());
            sql = sql.Replace("#valueToAdd#", _config.AddValueToRecordNumber.ToString());
            sql = sql.Replace("#projectId#", config.ProjectId.ToString());
            sql = sql.Replace("#systemDatabase#", systemDatabase);
            sql = sql.Replace("#destinationProjectDatabase#", destinationProjectDatabase);
            sql = sql.Replace("#sourceProjectDatabase#", interviewerConnection[0]);
            sql = sql.Replace("#sourceProjectName#", interviewerConnection[1]);
            sql = sql.Replace("#whereRespondentFilter#", whereRespondentFilter);
            sql = sql.Replace("#startNumberingAt#", _startNumberingRespondent.ToString());
            sql = sql.Replace("#userId#", config.UserId.ToString());
            // Renumbering is set to false on the configuration object itself before that value is
            // written into the script, so the caller's configuration reads false afterwards.
            _config.AllowRenumbering = false;
            sql = sql.Replace("#allowRenumbering#", Torrira.Common.String.Tools.BoolToNumericString(_config.AllowRenumbering));
            sql = sql.Replace("#importCallHistory#", Torrira.Common.String.Tools.BoolToNumericString(_config.ImportCallHistory));
            // Quotas are imported only when requested and no active sessions are found; when they
            // are requested but sessions exist, a warning is stored for Execute to report. The
            // session check is made separately in each of the two expressions.
            bool allowPaq = AssertNoAgentsInCurrentProject() == true && config.GetBoolParameter("ImportQuotas", false);
            if (config.GetBoolParameter("ImportQuotas", false) && AssertNoAgentsInCurrentProject() == false)
            {
                config.SetParameter("SUCCESS_MESSAGE", "Import quotas was skip because the project was alive!");
            }
            sql = sql.Replace("#importQuotas#", Torrira.Common.String.Tools.BoolToNumericString(allowPaq));
            sql = sql.Replace("#importTimeSlots#", Torrira.Common.String.Tools.BoolToNumericString(config.GetBoolParameter("ImportTimeSlots", false)));
            sql = sql.Replace("#importCallBackSettings#", Torrira.Common.String.Tools.BoolToNumericString(config.GetBoolParameter("ImportCallBackSettings", false)));

            // Conversion here runs the other way, from user time to UTC, and only the
            // res-qualified references are replaced.
            sql = sql.Replace("res.ResLastCallDate", Service.InternationalService.Instance.ConvertSqlUserDateTimeToUTCDateTime("res.ResLastCallDate", config.UserTimeZone));
            sql = sql.Replace("res.ResCallbackDate", Service.InternationalService.Instance.ConvertSqlUserDateTimeToUTCDateTime("res.ResCallbackDate", config.UserTimeZone));
            sql = sql.Replace("res.HisCallDate", Service.InternationalService.Instance.ConvertSqlUserDateTimeToUTCDateTime("res.HisCallDate", config.UserTimeZone));
            sql = sql.Replace("res.Schtime", Service.InternationalService.Instance.ConvertSqlUserDateTimeToUTCDateTime("res.Schtime", config.UserTimeZone));

            // With IgnoreAndUpdateDuplicateRecords, every duplicate-handling placeholder becomes
            // empty, so the script runs with neither update joins nor duplicate exclusion.
            if (_config.DuplicateRecordNumbersOption.Equals(DuplicateRecordNumbersOptions.IgnoreAndUpdateDuplicateRecords))
            {
                sql = sql.Replace("#UpdateDuplicate#", "0");
                sql = sql.Replace("#UpdateRespondent#", "");
                sql = sql.Replace("#RespondentIgnoreAndUpdateDuplicate#", "");
                sql = sql.Replace("#UpdateResponse#", "");
                sql = sql.Replace("#ResponseIgnoreAndUpdateDuplicate#", "");
                sql = sql.Replace("#HistoricIgnoreAndUpdateDuplicate#", "");
                sql = sql.Replace("#NoteIgnoreAndUpdateDuplicate#", "");
                sql = sql.Replace("#UpdatePin#", "");
                sql = sql.Replace("#PinIgnoreAndUpdateDuplicate#", "");
                sql = sql.Replace("#StratumIgnoreAndUpdateDuplicate#", "");
                sql = sql.Replace("#TimeSlotItIgnoreAndUpdateDuplicate#", "");
            }
            else
            {
                string updateClauseSql = string.Empty;

                if (_config.DuplicateRecordNumbersOption.Equals(DuplicateRecordNumbersOptions.Update))
                {
                    // Update mode sets #UpdateDuplicate# to 1 and supplies inner joins that match
                    // source rows to existing destination respondents, to responses by respondent,
                    // question, matrix and mention, and to PINs.
                    sql = sql.Replace("#UpdateDuplicate#", "1");
                    updateClauseSql = " inner join " + destinationProjectDatabase + ".dbo.respondent NewRespondent ";
                    updateClauseSql += "on NewRespondent.ResRespondent = #selectedRespondents.ResRespondent ";
                    sql = sql.Replace("#UpdateRespondent#", updateClauseSql);

                    updateClauseSql = " inner join " + destinationProjectDatabase + ".dbo.response NewResponse ";
                    updateClauseSql += "on  NewResponse.RpsRespondent = #selectedRespondents.ResRespondent ";
                    updateClauseSql += "and NewResponse.RpsQuestion = res.RpsQuestion and NewResponse.RpsMatrix = res.RpsMatrix ";
                    updateClauseSql += "and NewResponse.RpsMention = res.RpsMention ";

                    sql = sql.Replace("#UpdateResponse#", updateClauseSql);

                    updateClauseSql = "inner join " + destinationProjectDatabase + ".dbo.RespondentPIN NewResPin ";
                    updateClauseSql += "on  NewResPin.RspRespondent = #selectedRespondents.ResRespondent ";
                    sql = sql.Replace("#UpdatePin#", updateClauseSql);
                }
                else
                {
                    // Any option other than Update and IgnoreAndUpdateDuplicateRecords turns
                    // updates off but still gets the exclusion joins below.
                    sql = sql.Replace("#UpdateDuplicate#", "0");
                    sql = sql.Replace("#UpdateRespondent#", "");
                    sql = sql.Replace("#UpdateResponse#", "");
                    sql = sql.Replace("#UpdatePin#", "");
                }

                // Each insert gets an anti-join: a left join on the destination table plus a null
                // check keeps only source rows not already present there. For example, respondent
                // 12 already in the destination is skipped by the respondent insert, and for
                // responses the match also covers question, matrix and mention.
                updateClauseSql = " left join " + destinationProjectDatabase + ".dbo.respondent NewRespondent ";
                updateClauseSql += "on NewRespondent.ResRespondent = #selectedRespondents.ResRespondent where NewRespondent.ResRespondent is null ";
                sql = sql.Replace("#RespondentIgnoreAndUpdateDuplicate#", updateClauseSql);

                updateClauseSql = "left join " + destinationProjectDatabase + ".dbo.response NewResponse ";
                updateClauseSql += "on  NewResponse.RpsRespondent = #selectedRespondents.ResRespondent and NewResponse.RpsQuestion = res.RpsQuestion ";
                updateClauseSql += "and NewResponse.RpsMatrix = res.RpsMatrix and NewResponse.RpsMention = res.RpsMention ";
                updateClauseSql += "where NewResponse.RpsRespondent is null ";
                sql = sql.Replace("#ResponseIgnoreAndUpdateDuplicate#", updateClauseSql);

                updateClauseSql = "left join " + destinationProjectDatabase + ".dbo.historic NewHistoric ";
                updateClauseSql += "on  NewHistoric.hisRespondent = #selectedRespondents.ResRespondent ";
                updateClauseSql += "where NewHistoric.hisRespondent is null ";
                sql = sql.Replace("#HistoricIgnoreAndUpdateDuplicate#", updateClauseSql);

                updateClauseSql = "left join " + destinationProjectDatabase + ".dbo.Note NewNote ";
                updateClauseSql += "on  NewNote.NotRespondent = #selectedRespondents.ResRespondent ";
                updateClauseSql += "where NewNote.NotRespondent is null ";
                sql = sql.Replace("#NoteIgnoreAndUpdateDuplicate#", updateClauseSql);

                updateClauseSql = "left join " + destinationProjectDatabase + ".dbo.RespondentPIN NewResPin ";
                updateClauseSql += "on  NewResPin.RspRespondent = #selectedRespondents.ResRespondent ";
                updateClauseSql += "where NewResPin.RspRespondent is null ";
                sql = sql.Replace("#PinIgnoreAndUpdateDuplicate#", updateClauseSql);

                updateClauseSql = "left join " + destinationProjectDatabase + ".dbo.Stratum NewStratum ";
                updateClauseSql += "on  NewStratum.StrRespondent = #selectedRespondents.ResRespondent ";
                updateClauseSql += "where NewStratum.StrRespondent is null ";
                sql = sql.Replace("#StratumIgnoreAndUpdateDuplicate#", updateClauseSql);

                updateClauseSql = "left join " + destinationProjectDatabase + ".dbo.TimeSlotHit NewTimeSlotHit ";
                updateClauseSql += "on  NewTimeSlotHit.TshRespondent = #selectedRespondents.ResRespondent ";
                updateClauseSql += "where NewTimeSlotHit.TshRespondent is null ";
                sql = sql.Replace("#TimeSlotItIgnoreAndUpdateDuplicate#", updateClauseSql);

            }

            string responseWhereClause = "";
            // if we are not importing all fields, then we need to add the fields to import to the where clause in the sql select
            // of the importation sptransferResponse
            if (!_config.ImportAllFields)
            {
                string newClause = "";
                // Only question maps count. Their names are quoted with doubled single quotes and
                // joined with or, so maps Q1 and Q2 give " where RpsQuestion='Q1' or
                // RpsQuestion='Q2'". With no question map the clause stays empty and every
                // response is imported.
                foreach (DTSImportationDataMap currentMap in _config.ImportationDataMap)
                {
                    if (currentMap.IsQuestion)
                    {
                        if (newClause.Length > 0)
                            newClause = newClause + " or ";

                        newClause = newClause + "RpsQuestion='" + (currentMap.InterviewerFieldName ?? string.Empty).Replace("'", "''") + "'";

                    }
                }
                if (newClause.Length > 0)
                    responseWhereClause = " where " + newClause;
            }
            sql = sql.Replace("#responseWhereClause#", responseWhereClause);
            projectDbClient.CommandTimeout = 0;
            // The whole script runs in one call, and after it the project's quotas are recomputed
            // from its questionnaire.
            projectDbClient.ExecuteQuery(sql);
            //RecomputeQuotas
            QuotasCalculator.GenerateQuotasCalculationStoreProcAndRecomputeThreaded(config.UserId, config.ProjectId, CommonData.GetQuestionnaireForProject(config.ProjectId));
        }

        /// <summary>
        /// Returns false only when the active session count for the WorkingContainer parameter (0
        /// when absent) is above zero; any exception while counting is treated as no active
        /// sessions and returns true.
        /// </summary>
        protected bool AssertNoAgentsInCurrentProject()
        {
            try
            {
                SessionsDefinition sessions = new SessionsDefinition();
                int workingContainerId = config.GetIntParameter("WorkingContainer", 0);
                if (sessions.GetActiveIntWebSessionCountForProject((uint)workingContainerId) > 0)
                    return false;
                else return true;
            }
            catch (Exception)
            {
                return true;
            }
        }

    }

    /// <summary>
    /// SQLRespondentFilterFactory
    /// </summary>
    internal class SQLRespondentFilterFactory
    {

        /// <summary>
        /// will generate the SQL where clause that will be used to import the specified
        /// case into the current interviewer project
        /// </summary>
        /// <param name="_config"></param>
        /// <param name="_sourceProjectDatabase"></param>
        /// <param name="_sourceProjectName"></param>
        /// <returns>generate a where clause. The head of the where is to be added when
        /// assembling the whole statement</returns>
        public string GenerateRespondentFilter(DTSBaseImportTaskConfiguration _config, string _sourceProjectDatabase, string _sourceProjectName)
        {
            // Returns empty text when no source filter is defined, so the #whereRespondentFilter#
            // placeholder drops out of the script.
            string whereRespondentFilter = string.Empty;
            if (_config.SourceFilterDefinition != null)
            {
                // The generator is built for the current project with zeros and false for its
                // remaining arguments, and the text of its query is then retargeted.
                RespondentSqlStatementGeneratorFromFilter sqlFilter = new
                    RespondentSqlStatementGeneratorFromFilter(
                    _config.ProjectId, _config.SourceFilterDefinition, 0, 0, false);
                whereRespondentFilter = sqlFilter.GetFilteredRespondentQuery(true);
                // SWITCHING THE TABLES FROM TORRIRA TO INTERVIEWER TABLES
                whereRespondentFilter = whereRespondentFilter.Replace(" respondent ", " " + _sourceProjectDatabase + ".dbo.respondent_" + _sourceProjectName + " ");
                // Only table names with a space on both sides match: " respondent " becomes "
                // SrcDb.dbo.respondent_Survey1 ", and " response " becomes the matching response_
                // table.
                whereRespondentFilter = whereRespondentFilter.Replace(" response ", " " + _sourceProjectDatabase + ".dbo.response_" + _sourceProjectName + " ");
                // THE WHERE CLAUSE IS GENERIC FOR ALL THE TABLES: WE ARE CREATING THE REQ STATEMENT AROUND THIS,
                // WHICH ALLOWS IT TO BE USED WITH A STANDARD IN, LET EACH USE ONE AS IT WISHES.
                // WE CANNOT INCLUDE THE WHERE WORD BECAUSE IT WOULD MAKE EACH JOIN INCORRECT IN THE GENERATED SQL CODE
                whereRespondentFilter = string.Format("where resrespondent in ( {0} )", whereRespondentFilter);
            }
            else
            {
                whereRespondentFilter = "";
            }
            return whereRespondentFilter;
        }
    }
}
