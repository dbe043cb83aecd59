/*
 * Exports a project's respondent notes as fixed-layout text lines written to a caller-supplied
 * stream. Execute starts a one-second timer, initializes from the configuration and observer, runs
 * the extraction, and then records success or the caught error on the observer before releasing
 * the database client and the timer. The extraction builds one SQL batch that copies the filtered
 * respondents into a temp table, joins their notes to questions, and writes one UTF-8 line per
 * note row. The timer callback and the extraction share dbClient and the observer, so an abort
 * request can cancel a running command.
 */
using System;
using System.Data.SqlClient;
using System.Globalization;
using System.IO;
using System.Text;
using System.Timers;
using Torrira.Data;
using Torrira.Common.DataAccessLayer;
using Torrira.Common.FilterLib;
using Torrira.Service;
using Torrira.DTS.Configuration;

namespace Torrira.DTS.Adaptor.Note
{
    public class ExportTask : DTSBaseTask, IDTSExportTask
    {
        /// <summary>
        /// Assigned by ExtractRespondentNotes and read by the timer callback to cancel its current
        /// command; disposed and cleared when Execute finishes.
        /// </summary>
        private VxDbClient dbClient;
        private System.Timers.Timer stopExportwatcher;

        /// <summary>
        /// Exceptions are not rethrown; they are stored on the observer, and progress is set to 100
        /// and the termination time is stamped on both success and failure.
        /// </summary>
        public void Execute(string _sourceFileName, Stream _output, DTSBaseExportTaskConfiguration _config, DTSTaskObserver _observer)
        {
            //Initialize watcher for stop
            this.stopExportwatcher = new System.Timers.Timer(1000);
            // The timer starts before Initialize, so the callback may fire while the observer or
            // dbClient is still unset, which is why it checks both for null.
            this.stopExportwatcher.Elapsed += new ElapsedEventHandler(this.WatchToStopExport_TimerElapsed);
            this.stopExportwatcher.Enabled = true;

            Initialize(_config, _observer);
            try
            {
                ExtractRespondentNotes(_output);
                observer.Success = true;
            }
            catch (Exception ex)
            {
                observer.Success = false;
                observer.Error = new DTSTaskException(ex.Message, ex);
            }
            finally
            {
                if (dbClient != null)
                    dbClient.Dispose();
                dbClient = null;

                // After this, UseReplicationServer and ExportTaskConfiguration can no longer be
                // used, because both read config.
                config = null;

                // The callback may already have disposed and cleared the timer after an abort, so
                // it can be null here.
                if (this.stopExportwatcher != null)
                {
                    this.stopExportwatcher.Enabled = false;
                    this.stopExportwatcher.Dispose();
                    this.stopExportwatcher = null;
                }
            }
            observer.TerminatedOn = DateTime.Now;
            observer.ProgressPercentage = 100.0;
        }

        private bool UseReplicationServer
        {
            get
            {
                DirectoryServer.VxInterviewerField servers = ((DirectoryServer.VxInterviewerField)Service.DirectoryServerService.Instance.GetSystemDirectoryServer(uint.MaxValue).GetInterviewerField((uint)config.ProjectId));
                // The replication server is used only when replication is enabled for the project
                // and the Extract module is set to use it.
                return servers.ReplicationEnabled && servers.ModuleUsesReplicationServer(DirectoryServer.VxInterviewerField.ReplicationModule.Extract);
            }
        }

        private string GetExtractionQuery()
        {
            RespondentSqlStatementGeneratorFromFilter condHelper = new RespondentSqlStatementGeneratorFromFilter(this.config.ProjectId, this.ExportTaskConfiguration.DataFilter, this.config.UserTimeZone, 0, false);
            string sqlResp;
            if (this.ExportTaskConfiguration.DataFilter != null)
            {
                // A null equation is replaced with an empty string before the filtered respondent
                // query is generated.
                if (this.ExportTaskConfiguration.DataFilter.Equation == null)
                {
                    this.ExportTaskConfiguration.DataFilter.Equation = "";
                }
                sqlResp = condHelper.GetFilteredRespondentQuery(true);
            }
            else
            {
                sqlResp = "select resrespondent from respondent";
            }

            uint questid = QuestionnaireManager.GetQuestionnaireForProject(this.config.ProjectId).ID;
            // The respondent query becomes temp table #RespondentList, which the note query joins
            // on ResRespondent.
            StringBuilder query = new StringBuilder("SELECT * INTO #RespondentList FROM ( " + sqlResp + " ) resp");
            query.AppendLine("");
            // Dates are converted to the user's time zone; a numeric NotInterv is resolved to a
            // name through tblObjects_View, and anything else becomes an empty string.
            query.AppendLine(" SELECT     Note.NotRespondent, " + InternationalService.Instance.ConvertSqlUTCDateTimeToUserDateTime("Note.NotDateTime", true, this.config.UserTimeZone) + " as NotDateTime, IsNull(CASE WHEN (ISNUMERIC(Note.NotInterv) = 1) THEN (SELECT [Name] FROM tblObjects_View tblobj WHERE k_id = Note.NotInterv) ELSE '' END,'') as NotInterv, Note.NotQuestion, Note.NotMatrix, Note.NotNote, Note.projectId,  ");
            query.AppendLine("                       Question.Position ");
            query.AppendLine(" FROM         Note INNER JOIN ");
            query.AppendLine("                       #RespondentList ON Note.NotRespondent = #RespondentList.ResRespondent INNER JOIN ");
            query.AppendLine("                       Question ON Note.NotQuestion = Question.Alias ");
            // {0} and {1} are filled by string.Format at the end with the questionnaire id and the
            // variable condition.
            query.AppendLine(" WHERE     (Question.Questionnaire = {0}) {1}");

            // Only export the selected variables
            StringBuilder conditions = new StringBuilder();
            DTSExportVariables variables = this.ExportTaskConfiguration.ExportVariables;
            for (int i = 0; i < variables.Count; i++)
            {
                DTSExportVariable variable = variables[i];
                // System information variables are skipped; for example, variables Q1 and Q2 give
                // "AND ( NotQuestion = 'Q1' OR NotQuestion = 'Q2')", and with none, notes for
                // every question of the questionnaire are kept.
                if (!(variable is DTSExportSystemInformationVariable))
                {
                    if (conditions.Length > 0)
                    {
                        conditions.Append(" OR ");
                    }
                    conditions.Append("NotQuestion = '" + (variable.Name == null ? null : variable.Name.Replace("'", "''")) + "'");
                }
            }

            string variablesCondition = "";
            if (conditions.Length > 0)
            {
                variablesCondition = "AND ( " + conditions + ")";
            }
            return string.Format(query.ToString(), questid, variablesCondition);
        }

        private void ExtractRespondentNotes(Stream _output)
        {
            uint questid = QuestionnaireManager.GetQuestionnaireForProject(this.config.ProjectId).ID;
            // Assigning dbClient here lets the timer callback cancel the query while it runs.
            this.dbClient = DataAccess.GetProjectDbClient(this.ExportTaskConfiguration.ProjectId, this.UseReplicationServer);

            observer.ProgressPercentage = 20.0;

            // Generates the SQL extraction query
            string sql = GetExtractionQuery();
            VxDataReader reader = dbClient.ExecuteReader(sql);

            if (observer.Aborted)
            {
                reader.Close();
                return;
            }

            observer.ProgressPercentage = 30.0;

            // Closing this writer later also closes the caller's output stream.
            StreamWriter buffer = new StreamWriter(_output, Encoding.UTF8);

            int j = 0;
            while (reader.Read() && !observer.Aborted)
            {
                // Layout: "NO", the project name cut or right-padded to 25 characters, a 12-digit
                // timestamp, the trimmed respondent of variable width, the interviewer cut or
                // left-padded to 15, the position left-padded to 5, the question left-padded to 12
                // but never cut, and the note with line breaks removed so each note stays on one
                // line.
                string line = "NO";
                line += this.config.ProjectName.Trim().Length > 25 ? this.config.ProjectName.Trim().Substring(0, 25) : this.config.ProjectName.Trim().PadRight(25);
                line += reader.GetDateTime(reader.GetOrdinal("NotDateTime")).ToString("yyyyMMddHHmm");
                line += reader.GetString(reader.GetOrdinal("NotRespondent")).Trim();
                line += reader.GetString(reader.GetOrdinal("NotInterv")).Trim().Length > 15 ? reader.GetString(reader.GetOrdinal("NotInterv")).Trim().Substring(0, 15) : reader.GetString(reader.GetOrdinal("NotInterv")).Trim().PadLeft(15);
                line += reader.GetInt32(reader.GetOrdinal("Position")).ToString(CultureInfo.InvariantCulture).PadLeft(5);
                line += reader.GetString(reader.GetOrdinal("NotQuestion")).Trim().PadLeft(12);
                line += reader.GetString(reader.GetOrdinal("NotNote")).Replace("\r", "").Replace("\n", "");
                buffer.WriteLine(line);

                j++;
                // Flushes after rows 1, 101, 201 and so on.
                if (j % 100 == 1) buffer.Flush();
            }

            buffer.Flush();
            _output.Flush();

            reader.Close();
            buffer.Close();

            this.observer.ProgressPercentage = 90.0;
        }

        private void WatchToStopExport_TimerElapsed(Object _sender, ElapsedEventArgs _e)
        {
            // Acts only while a command is running and after an abort has been requested; the
            // timer is stopped before the command is cancelled.
            if (this.dbClient != null && this.dbClient.CurrentCommand != null && this.observer != null)
            {
                if (this.observer.Aborted)
                {
                    this.stopExportwatcher.Enabled = false;
                    this.stopExportwatcher.Dispose();
                    this.stopExportwatcher = null;

                    this.dbClient.CurrentCommand.Cancel();
                }
            }
        }

        public override string SupportedFormat
        {
            get
            {
                // Format identifier reported for this export task.
                return "NOTE";
            }
        }

        public DTSBaseExportTaskConfiguration ExportTaskConfiguration
        {
            get
            {
                // The cast throws InvalidCastException if config holds a different configuration
                // type.
                return (DTSBaseExportTaskConfiguration)this.config;
            }
        }
    }
}
