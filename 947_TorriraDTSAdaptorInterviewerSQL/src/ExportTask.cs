/*
 * Copies respondents from a Torrira project database into an Interviewer SQL project by filling in
 * one SQL script read from the assembly's resources and running it. Execute wraps
 * ExportToInterviewerSQLProject and records success or error, finish time and progress on the
 * observer. The export splits the target file name into a database name and a project name. It
 * creates that project through CreateInterviewerSQLProject when its respondent table cannot be
 * queried, and works out the next free respondent number. It then replaces the script's #...#
 * placeholders from the configuration and runs the script in one call on the project database
 * client.
 */
using System;
using System.IO;
using System.Reflection;

using Torrira.Common.Monitoring;
using Torrira.Common.Resources;
using Torrira.Common.String;
using Torrira.Data.BusinessProcess;
using Torrira.DTS.Adaptor;
using Torrira.Service;
using DataAccess = Torrira.Common.DataAccessLayer;
using TorriraConfiguration = Torrira.DTS.Configuration;

namespace Torrira.DTS.Adaptor.InterviewerSQL
{
    public class ExportTask : DTSBaseTask, IDTSExportTask
    {
        /// <summary>
        /// Cached export script, loaded by ExportSQLStatement on first read and null until then.
        /// </summary>
        string exportSQLStatement;

        /// <summary>
        /// Configuration key whose value, when not empty, is a SELECT of respondent numbers that
        /// limits the export to those respondents.
        /// </summary>
        const string INTERVIEWERSQL_FINALSQLSTATEMENT = "InterviewerSqlFinalSQL";
        /// <summary>
        /// Joined into the script only when a limiting SELECT is configured, so respondents absent
        /// from the #partialRespondents temp table drop out of the export.
        /// </summary>
        const string OUTERSQLCLAUSE = @"
 join #partialRespondents on #partialRespondents.respondentNumber =  Respondent.ResRespondent";
        /// <summary>
        /// Prefixed to the configured SELECT to fill #partialRespondents, so that SELECT has to
        /// return the single respondentNumber column.
        /// </summary>
        const string INSERTINTO_PARTIALRESPONDENTS = "INSERT INTO #partialRespondents ( respondentNumber )";
        #region IDTSExportTask Membres

        public void Execute(string _sourceFileName, Stream _output, DTSBaseExportTaskConfiguration _config, DTSTaskObserver _observer)
        {
            // Initialize runs before the try because the rest of the task reads config and
            // observer.
            Initialize(_config, _observer);
            try
            {
                ExportToInterviewerSQLProject(_sourceFileName, _config);
                observer.Success = true;
            }
            catch (Exception ex)
            {
                // Any failure, including the invalid project name exception, is reported through
                // the observer rather than rethrown, so callers must check Success.
                observer.Success = false;
                observer.Error = new DTSTaskException(ex.Message, ex);
            }
            // Finish time and 100 percent are set after both success and failure.
            observer.TerminatedOn = System.DateTime.Now;
            observer.ProgressPercentage = 100;
        }

        public DTSBaseExportTaskConfiguration ExportTaskConfiguration
        {
            get { return (DTSBaseExportTaskConfiguration)config; }
        }

        #endregion

        public override string SupportedFormat
        {
            get { return "InterviewerSQL"; }
        }
        object syncRoot = new Object();

        protected string ExportSQLStatement
        {
            get
            {
                // The lock keeps concurrent readers from loading the resource twice, and later
                // calls reuse the cached text.
                lock (syncRoot)
                {
                    if (exportSQLStatement == null)
                    {
                        ResourceHelper helper = new ResourceHelper();
                        exportSQLStatement = helper.GetResourceString(Assembly.GetAssembly(GetType()), "Sql", "ExportInterviewerSQL");
                    }
                }

                return exportSQLStatement;
            }
        }

        protected void CreateInterviewerSQLProject(string _systemDB, string _dbName, string _projectName)
        {

            ResourceHelper helper = new ResourceHelper();
            // Placeholders are filled by plain text replacement, and the project name gets a
            // leading underscore, so Survey1 becomes _Survey1.
            string createProjectScript = helper.GetResourceString(Assembly.GetAssembly(GetType()), "Sql", "CreateInterviewerProjectSQL")
                .Replace("#ProjectDB#", _dbName)
                .Replace("#PROJ#", "_" + _projectName)
                .Replace("#SYSDATABASE#", _systemDB);

            DataAccess.VxDbClient systemDbClient = TorriraConfiguration.DataAccess.GetSystemDbClient();
            systemDbClient.PersistableConnection = true;
            // Creates the target database only when master lists no database of that name; the
            // lookup doubles single quotes and the bracketed identifier doubles closing brackets.
            systemDbClient.ExecuteNonQuery("IF not EXISTS (SELECT * FROM master.dbo.sysdatabases WHERE Name = '" + _dbName.Replace("'", "''") + "') CREATE DATABASE [" + _dbName.Replace("]", "]]") + "]");
            // The script is split at every occurrence of the text GO, empty pieces are dropped,
            // and each piece is executed as its own command.
            foreach (string query in createProjectScript.Split(new[] { "GO" }, StringSplitOptions.RemoveEmptyEntries))
            {
                systemDbClient.ExecuteNonQuery(query);
            }

            systemDbClient.Dispose();
        }
        protected void ExportToInterviewerSQLProject(string _sourceFileName, DTSBaseExportTaskConfiguration _config)
        {

            // An empty value means no limit: the insert and the join placeholders are both
            // replaced by empty text, and every respondent the script selects is exported.
            string SqlInterviewerstring = config.GetStringParameter(INTERVIEWERSQL_FINALSQLSTATEMENT, string.Empty);
            string leftOuterJoinWhereClause = string.Empty;
            string partialInsertSQL = string.Empty;

            if (SqlInterviewerstring != string.Empty)
            {
                partialInsertSQL = INSERTINTO_PARTIALRESPONDENTS + SqlInterviewerstring;
                leftOuterJoinWhereClause = OUTERSQLCLAUSE;
            }

            string sql = ExportSQLStatement;

            DataAccess.VxDbClient projectDbClient = TorriraConfiguration.DataAccess.GetProjectDbClient(config.ProjectId);

            // The interviewer field's ID names the Torrira project database that the export reads
            // from; for example, ID 7 gives Torrira_Project_7.
            DirectoryServer.IVxInterviewerField interViewerField = Service.DirectoryServerService.Instance.GetSystemDirectoryServer(uint.MaxValue).GetInterviewerField((uint)config.ProjectId);

            string systemdb = "Torrira_Project_" + interViewerField.ID.ToString();

            // The name is stripped of its extension and split at the last backslash:
            // ProjDb\Survey1.dat gives database ProjDb and project Survey1. A name with no dot
            // makes Substring throw, a name with no backslash raises the invalid name error, and
            // Execute reports both as failure.
            _sourceFileName = _sourceFileName.Substring(0, _sourceFileName.LastIndexOf("."));
            int slash = _sourceFileName.LastIndexOf("\\");

            if (slash == -1) throw new DTSTaskException("Invalid Interviewer Project name.", null);

            string[] interviewerConnection = new string[2];
            interviewerConnection[0] = _sourceFileName.Substring(0, slash);
            interviewerConnection[1] = _sourceFileName.Substring(slash + 1);

            try
            {
                // Probes the project's respondent table; any error is taken to mean the project
                // does not exist yet, and it is created in the parsed database.
                projectDbClient.RetrieveScalar("select top 1 resseed from " + interviewerConnection[0] + ".dbo.respondent_" + interviewerConnection[1]);
            }
            catch
            {
                CreateInterviewerSQLProject(interViewerField.SQLServer.SystemDatabase, interviewerConnection[0], interviewerConnection[1]);
            }
            long startAt = 0;
            if (startAt == 0)
            {
                try
                {
                    string destinationRespondentTableName = interviewerConnection[0] + ".dbo.respondent_" + interviewerConnection[1];
                    // Numbering continues after the highest respondent already in the target: a
                    // maximum of 41 gives 42. A maximum of zero, a result that does not parse
                    // (such as an empty table's), or any query error gives 1.
                    if (!long.TryParse(projectDbClient.RetrieveScalar("select max(resrespondent) from " + destinationRespondentTableName).ToString(), out startAt))
                        startAt = 1;
                    else if (startAt == 0)
                        startAt = 1;
                    else
                    {
                        startAt++;
                    }
                }
                catch { startAt = 1; }
            }


            // Every replacement applies to each occurrence of the placeholder anywhere in the
            // script.
            sql = sql.Replace("#sourceProjectDatabase#", systemdb);
            sql = sql.Replace("#destinationProjectDatabase#", interviewerConnection[0]);
            sql = sql.Replace("#targetProjectName#", interviewerConnection[1]);
            bool allowRenumbering = config.GetBoolParameter("AllowRenumbering", false);
            sql = sql.Replace("#renumberRespondents#", Torrira.Common.String.Tools.BoolToNumericString(allowRenumbering)); //which says: if true, we need to renumber;

            // With renumbering, the script gets an identity expression and the computed start
            // number; without it, the identity becomes NULL and #startNumberingAt# is not
            // replaced.
            if (allowRenumbering)
            {
                sql = sql.Replace("#selectedRespondentsIdentity#", "identity (" + Torrira.Common.String.Tools.BoolToNumericString(allowRenumbering) + ",1)");
                sql = sql.Replace("#startNumberingAt#", startAt.ToString());
            }
            else
            {
                sql = sql.Replace("#selectedRespondentsIdentity#", "NULL");

            }

            // Each Include option defaults to false when it is absent from the configuration.
            sql = sql.Replace("#exportCallHistory#", Torrira.Common.String.Tools.BoolToNumericString(config.GetBoolParameter("IncludeCallHistory", false)));
            sql = sql.Replace("#exportQuotas#", Torrira.Common.String.Tools.BoolToNumericString(config.GetBoolParameter("IncludeTimeQuotas", false)));
            sql = sql.Replace("#exportTimeSlots#", Torrira.Common.String.Tools.BoolToNumericString(config.GetBoolParameter("IncludeTimeSlots", false)));
            sql = sql.Replace("#exportCallBackSettings#", Torrira.Common.String.Tools.BoolToNumericString(config.GetBoolParameter("IncludeCallBackSettings", false)));

            // Column references are wrapped in conversions from UTC to the user's time zone; the
            // bare names HisCallDate and Schtime are replaced wherever they appear in the script.
            sql = sql.Replace("res.ResLastCallDate", Service.InternationalService.Instance.ConvertSqlUTCDateTimeToUserDateTime("res.ResLastCallDate", true, config.UserTimeZone));
            sql = sql.Replace("res.ResCallbackDate", Service.InternationalService.Instance.ConvertSqlUTCDateTimeToUserDateTime("res.ResCallbackDate", true, config.UserTimeZone));
            sql = sql.Replace("HisCallDate", Service.InternationalService.Instance.ConvertSqlUTCDateTimeToUserDateTime("HisCallDate", true, config.UserTimeZone));
            sql = sql.Replace("Schtime", Service.InternationalService.Instance.ConvertSqlUTCDateTimeToUserDateTime("Schtime", true, config.UserTimeZone));

            // Exported responses are limited to rows whose RpsMatrix is below 10000.
            const string responseWhereClause = " where RpsMatrix < 10000" ;


            sql = sql.Replace("#partialInsertSQL#", partialInsertSQL);
            sql = sql.Replace("#leftOuterJoinWhereClause#", leftOuterJoinWhereClause);
            sql = sql.Replace("#responseWhereClause#", responseWhereClause);
            // The fully filled script runs as one query on the project database client, which is
            // then disposed.
            projectDbClient.CommandTimeout = 0;
            projectDbClient.ExecuteQuery(sql);
            projectDbClient.Dispose();
            projectDbClient = null;
        }
    }
}
