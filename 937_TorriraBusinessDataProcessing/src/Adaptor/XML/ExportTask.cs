/*
 * Exports one project's respondent data to an XML stream. It builds a single SQL Server FOR XML
 * EXPLICIT query and copies the result strings inside a Project root element. Execute chooses the
 * response and call-history column sets from the config, then ExtractProjectDataForXML opens a
 * connection, asks GetExtractionQueryForXML for the SQL and streams the rows. The query is a UNION
 * ALL of respondent rows (tag 1), response rows (tag 2) and, optionally, call-history rows (tag
 * 3), each built by a Generate...QueryForXML method with the same column list so the branches line
 * up. ResponseFields and HistoricFields are set in Execute and read by every generator, so Execute
 * must set them first. A one-second timer polls the observer and cancels the running command once
 * an abort is requested.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using System.Xml;

using Evsano.API;
using Evsano.API.Enums;
using Evsano.Data;
using Evsano.Model;
using Torrira.Common.Sql;
using Torrira.Common.DataAccessLayer;
using System.IO;
using System.IO.Compression;

namespace Torrira.Business.DataProcessing.Adaptor.XML
{
    public class ExportTask : DTSBaseTask, IDTSExportTask
    {
        /// <summary>
        /// Response table columns emitted on tag 2 rows. Set in Execute; RpsOpened is included only
        /// when IncludeOpenEnds is true.
        /// </summary>
        private IEnumerable<string> ResponseFields;
        /// <summary>
        /// Historic columns emitted on tag 3 rows. When call history is off this is an empty array,
        /// which makes GetExtractionQueryForXML leave out the whole third UNION branch.
        /// </summary>
        private IEnumerable<string> HistoricFields;

        private const string extractionUserTimeZoneAtttribute = "extractionUserTimeZone";
        private const string extractionVersionAtttribute = "extractionVersion";
        private const string projectXMLElement = "Project";
        /// <summary>
        /// Column name passed to BuildDateRangeSqlCondition when the last-call date filter is
        /// rebuilt in ExtractProjectDataForXML.
        /// </summary>
        private const string LASTCALLDATEPARAM = "ResLastCallDate";
        /// <summary>
        /// Config keys read with GetBoolParameter in Execute; both default to false when absent.
        /// </summary>
        private const string INCLUDECALLHISTORY = "IncludeCallHistory";
        private const string INCLUDEOPENEND = "IncludeOpenEnds";
        /// <summary>
        /// Created anew on each Execute call and disposed in its finally block; fires every 1000 ms
        /// on a thread-pool thread.
        /// </summary>
        private System.Timers.Timer stopExportwatcher;
        /// <summary>
        /// Set in ExtractProjectDataForXML and also read by the timer handler on another thread,
        /// which checks it for null before use.
        /// </summary>
        private VxDbClient dbClient;
        public ExportTask()
        {
        }

        #region IDTSExportTask Members

        public void Execute(int _clientId, int _projectId, string _sourceFileName, Stream _output, DTSBaseExportTaskConfiguration _config, DTSTaskObserver _observer)
        {
            // The watcher starts before any SQL is built, so an abort requested at any later point
            // can cancel the command that is running.
            stopExportwatcher = new System.Timers.Timer(1000);

            stopExportwatcher.Elapsed += WatchToStopExport_TimerElapsed;
            stopExportwatcher.Enabled = true;
            // config and observer, used below and in every helper, are first read after this call.
            Initialize(_clientId, _projectId, _config, _observer);

            if (config.GetBoolParameter(INCLUDEOPENEND, false))
                ResponseFields = new[] { "RpsQuestion", "RpsMatrix", "RpsMention", "RpsContent", "RpsOpened" };
            else
                ResponseFields = new[] { "RpsQuestion", "RpsMatrix", "RpsMention", "RpsContent" };


            // The Device*, Location* and UserName entries are also read from the Historic table;
            // GetHistoricFieldValue turns the three device codes into names.
            if (config.GetBoolParameter(INCLUDECALLHISTORY, false))
                HistoricFields = new[] { "HisCallNumber", "HisResult", "HisCallDate", "HisCallDuration", "HisStartQuestion", "HisEndQuestion", "DeviceType", "DeviceOs", "DeviceOsVersion", "DeviceBrowser", "DeviceBrowserVersion", "LocationLongitude", "LocationLatitude", "UserName" };
            else
                HistoricFields = new string[0];

            try
            {
                // Writes the whole document into _output; the observer's progress moves through
                // 20, 30 and 90 inside this call.
                ExtractProjectDataForXML(_output);

                observer.Success = true;
            }
            catch (Exception _e)
            {
                // The failure is recorded on the observer and then rethrown, so both the observer
                // and the caller see it.
                observer.Success = false;
                observer.Error = new DTSTaskException(_e.Message, _e);
                throw;
            }
            finally
            {
                // Runs in every outcome, so the observer always ends with a termination time and
                // 100 percent, even after a failure or an abort.
                Finalize();
                observer.TerminatedOn = DateTime.Now;
                observer.ProgressPercentage = 100;

                stopExportwatcher.Stop();
                stopExportwatcher.Dispose();
            }
        }
        #endregion

        #region Attached files
        /// <summary>
        /// Passes the zip path straight to ExtractRespondentAttachedFiles; it uses neither the
        /// timer nor the column sets that Execute prepares.
        /// </summary>
        public void ExecuteForIncludingAttachedFiles(string zipFilePath)
        {
            ExtractRespondentAttachedFiles(zipFilePath);
        }

        #endregion Attached files
        #region SQL generation
        /// <summary>
        /// Generates the respondent field value.
        /// </summary>
        /// <param name="_variable">The _variable.</param>
        /// <returns></returns>
        private string GetRespondentFieldValue(DTSExportVariable _variable)
        {
            // Maps a system variable to a SQL select expression aliased with the variable's name.
            // Returns null for any variable type not listed, and ExtractQueriedVariableInformation
            // then drops that variable.
            string _sql = null;
            // Appended to the alias. Only the offline-user branch sets it, so a variable named
            // OfflineUser becomes column OfflineUser1, the column that the LEFT JOIN in
            // GenerateRespondentQueryForXML replaces with the user name.
            string siffix = String.Empty;
            string reportingDB = DataContext.Config.GetClientReportingDatabaseName(ClientId);

            // The project name goes in as a string literal with single quotes doubled, e.g. Bob's
            // Survey becomes 'Bob''s Survey'.
            if (_variable is DTSExportVariableProjectName)
                _sql = "'" + ExportTaskConfiguration.ProjectName.Replace("'", "''") + "'";
            else if (_variable is DTSExportVariableRecordNo)
                _sql = "resps.ResRespondent";
            else if (_variable is DTSExportVariableLanguage)
                _sql = "resps.Reslanguagecode";
            else if (_variable is DTSExportVariablePIN)
                _sql = "IsNull(resps.ResPin, '')";
            else if (_variable is DTSExportVariableEmail)
                _sql = TaskUserCanReadPII ? "resps.ResEmail" : "''";
            else if (_variable is DTSExportVariablePhone)
                _sql = TaskUserCanReadPII ? "resps.ResPhone" : "''";
            else if (_variable is DTSExportVariableTimeZone)
                _sql = "resps.ResTimeZone";
            else if (_variable is DTSExportVariableLastCallDate)
                _sql = "IsNull(CONVERT(VARCHAR, resps.ResLastCallDate, 112),'')";
            else if (_variable is DTSExportVariableLastCallWeekDay)
                _sql = "IsNull(DATEPART(dw, resps.ResLastCallDate),'')";
            else if (_variable is DTSExportVariableLastCallStartTime)
                _sql = "IsNull(CONVERT(VARCHAR, resps.ResLastCallDate, 108),'')";
            else if (_variable is DTSExportVariableCallDurationInSeconds)
                _sql = "IsNull((SELECT HisCallDuration FROM (SELECT TOP 1 HisCallNumber,HisCallDuration FROM Historic WHERE HisRespondent=resps.ResRespondent ORDER BY HisCallNumber DESC) lastcalldur),'')";
            else if (_variable is DTSExportVariableCallDurationInMinutes)
                _sql = "IsNull(CAST(ROUND((SELECT HisCallDuration FROM (SELECT TOP 1 HisCallNumber,HisCallDuration FROM Historic WHERE HisRespondent=resps.ResRespondent ORDER BY HisCallNumber DESC) lastcalldur)/60.0,0) as int),'')";
            else if (_variable is DTSExportVariableLastQuestionFilled)
                _sql = string.Format("IsNull(resps.ResLastCompQuestName, IsNull((SELECT TOP 1 Questions.Name FROM " + reportingDB + ".dbo.Questions INNER JOIN " + reportingDB + ".dbo.Questionnaires ON Questionnaires.Id = Questions.QuestionnaireId WHERE Questionnaires.SourceId = 1 AND Questionnaires.SourceKey = {0} AND Questions.SourceId = 1 AND Questions.SourceKey = resps.ResLastCompQuest),''))", ProjectId);
            else if (_variable is DTSExportVariableCallCount)
                _sql = "resps.ResCallCount";
            else if (_variable is DTSExportVariableLastCallResult)
                _sql = "IsNull(resps.ResDisposition,0)";
            else if (_variable is DTSExportVariableWaveNo)
                _sql = "resps.ResWaveNo";
            else if (_variable is DTSExportVariableTotalDuration)
                _sql = "IsNull(ActivitySummary.Duration, 0)";
            else if (_variable is DTSExportVariableDevice)
                _sql = TransformEnumToSQLCase("IsNull(ActivitySummary.DeviceType, 0)", typeof(DeviceType));
            else if (_variable is DTSExportVariableDeviceOS)
                _sql = TransformEnumToSQLCase("IsNull(ActivitySummary.DeviceOs, 0)", typeof(DeviceOS));
            else if (_variable is DTSExportVariableDeviceVersion)
                _sql = "IsNull(ActivitySummary.DeviceOsVersion, '')";
            else if (_variable is DTSExportVariableDeviceBrowser)
                _sql = TransformEnumToSQLCase("IsNull(ActivitySummary.DeviceBrowser, 0)", typeof(DeviceBrowserType));
            else if (_variable is DTSExportVariableDeviceBrowserVersion)
                _sql = "IsNull(ActivitySummary.DeviceBrowserVersion, '')";
            else if (_variable is DTSExportVariableGeoLocation ||
                     (_variable is DTSExportSystemInformationVariable && ((DTSExportSystemInformationVariable)_variable).DollarName == "$GEOLOCATION"))
                _sql = "(CAST(IsNull(ActivitySummary.LocationLatitude, 0) as nvarchar) + ',' + CAST(IsNull(ActivitySummary.LocationLongitude, 0) as nvarchar))";
            else if (_variable is DTSExportVariableOfflineUser)
            {
                _sql = "resps.OfflineUserId";
                siffix = "1";
            }
            else if (_variable is DTSExportVariableAppointmentDate)
                _sql = "resps.AppointmentDate";
            else if (_variable is DTSExportVariableSurveyLink)
                _sql = string.Format("'{0};{1};'+ISNULL(resps.[ResPIN],'')", ClientId, ProjectId);
            else if (_variable is DTSExportVariableAccessExpiration)
                _sql = "resps.AccessExpirationDate";
            else if (_variable is DTSExportVariablePanelistId ||
                     (_variable is DTSExportSystemInformationVariable && ((DTSExportSystemInformationVariable)_variable).DollarName == "$PANELISTID"))
                _sql = "resps.PanelistId";
            else if (_variable is DTSExportVariableManualDialing)
                _sql = "rc.ManualDialing";
            else if (_variable is DTSExportVariableCallBackDate)
                _sql = "rc.CallBackDate";

            if (_sql == null)
                return null;

            // E.g. a WaveNo variable yields "resps.ResWaveNo AS WaveNo";
            // ExtractQueriedVariableInformation stores this as the dictionary value.
            return _sql + " AS " + _variable.Name + siffix;
        }

        /// <summary>
        /// Transforms the enum integer values to string.
        /// </summary>
        /// <param name="inputExpression">Variable input expression.</param>
        /// <param name="enumType">Type of the enum to transform.</param>
        /// <returns>The enum integer value transformed to its string value.</returns>
        public string TransformEnumToSQLCase(string inputExpression, Type enumType)
        {
            // Builds a simple CASE that maps each numeric enum value to its name, with underscores
            // turned into spaces; e.g. a member Smart_Phone = 2 gives WHEN 2 THEN 'Smart Phone'.
            // There is no ELSE, so a code not defined in the enum yields NULL.
            StringBuilder _sqlBuilder = new StringBuilder();
            _sqlBuilder.AppendFormat("(CASE {0}", inputExpression);

            var underlyingType = Enum.GetUnderlyingType(enumType);
            foreach (var enumValue in Enum.GetValues(enumType))
            {
                // Unboxing needs the exact underlying type, so only byte- and int-backed enums are
                // handled; for any other underlying type the (int) cast throws
                // InvalidCastException.
                var value = underlyingType == typeof(byte) ? (byte)enumValue : (int)enumValue;

                _sqlBuilder.AppendFormat("WHEN {0} THEN '{1}' ", value.ToString(), Enum.GetName(enumType, enumValue).Replace('_', ' '));
            }

            _sqlBuilder.Append("END)");
            return _sqlBuilder.ToString();
        }

        /// <summary>
        /// Generates the response field value.
        /// </summary>
        /// <param name="field">The _field.</param>
        /// <returns></returns>
        private string GetResponseFieldValue(string field)
        {
            // The comparison ignores case. RpsContent has CHAR(31) removed and NULL turned into an
            // empty string; every other field is selected as a bare column.
            if (string.Equals(field, "RpsContent", StringComparison.InvariantCultureIgnoreCase))
                return "IsNull(REPLACE(rp.RpsContent,CHAR(31),''),'') AS RpsContent";
            return field;
        }

        /// <summary>
        /// Generates the historic field value.
        /// </summary>
        /// <param name="field">The _field.</param>
        /// <returns></returns>
        private string GetHistoricFieldValue(string field)
        {
            // HisCallDate uses SQL Server style 120 (yyyy-mm-dd hh:mi:ss); the device codes become
            // enum names; every other field passes through unchanged.
            switch (field)
            {
                case "HisCallDate":
                    return "IsNull(CONVERT(VARCHAR, HisCallDate, 120),'') AS HisCallDate";
                case "DeviceType":
                    return TransformEnumToSQLCase("IsNull(DeviceType, 0)", typeof(DeviceType)) + "AS DeviceType";
                case "DeviceOs":
                    return TransformEnumToSQLCase("IsNull(DeviceOs, 0)", typeof(DeviceOS)) + "AS DeviceOs";
                case "DeviceBrowser":
                    return TransformEnumToSQLCase("IsNull(DeviceBrowser, 0)", typeof(DeviceBrowserType)) + "AS DeviceBrowser";
                default:
                    return field;
            }
        }

        /// <summary>
        /// Generates SQL to retrieve the respondents' data in XML format.
        /// </summary>
        /// <param name="selectedFields">The selected respondent fields.</param>
        /// <param name="respondentQuery">The query to get the selected respondents.</param>
        /// <returns></returns>
        protected string GenerateRespondentQueryForXML(IEnumerable<string> selectedFields, string respondentQuery)
        {
            // FOR XML EXPLICIT reads tag and parent from the first two columns and the element
            // nesting from names like [Element!Tag!attribute]. All three UNION branches must list
            // the same columns in the same order, with NULL in the columns that belong to other
            // tags.
            var fields = new List<string>(new[] { "1 AS tag", "NULL AS parent" });

            // StartNumberingRespondentAt is reduced by one so the first row gets exactly that
            // number, e.g. 100 gives offset 99, row 1 gives 100, padded to 0000000100. An
            // unparsable value gives offset 0, so numbering starts at 1.
            if (ExportTaskConfiguration.UseStartNumberingRespondent)
            {
                long startNumberingRespondent;
                if (long.TryParse(ExportTaskConfiguration.StartNumberingRespondentAt, out startNumberingRespondent))
                    startNumberingRespondent--;
                else
                    startNumberingRespondent = 0;

                // start ordering at respondent id to avoid conflicting respondent id just in case (UZ-739)
                string resrespondent_tag = string.Format("RIGHT(REPLICATE('0',10) + CAST(ROW_NUMBER() OVER (ORDER BY Respondents.resrespondent ASC) + {0} AS NVARCHAR(10)) ,10) AS [Respondent!1!resrespondent]", startNumberingRespondent);
                fields.Add(resrespondent_tag);
            }
            else
            {
                fields.Add("Respondents.ResRespondent AS [Respondent!1!resrespondent]");
            }

            fields.Add("Respondents.ResSeed AS [Respondent!1!resseed]");

            // Each key names both the subquery column, aliased by GetRespondentFieldValue, and the
            // lower-cased attribute; e.g. WaveNo becomes "WaveNo AS [Respondent!1!waveno]".
            fields.AddRange(selectedFields.Select(sf => (sf + " AS [Respondent!1!" + sf.ToLowerInvariant() + "]")));
            fields.AddRange(ResponseFields.Select(rf => ("NULL AS [Response!2!" + rf.ToLowerInvariant() + "]")));
            fields.AddRange(HistoricFields.Select(hf => ("NULL AS [Historic!3!" + hf.ToLowerInvariant() + "]")));

            var dataQuery = respondentQuery;
            // The respondent query is wrapped so the offline user id column is joined to Users and
            // also exposed as the user name; rows without a matching user get NULL.
            if (ExportTaskConfiguration.ExportVariables.HasVariable(typeof(DTSExportVariableOfflineUser)))
                dataQuery = string.Format("SELECT r.*, u.UserName AS [OfflineUser] FROM ({0}) r LEFT JOIN [Users] u ON r.[OfflineUser1] = u.[Id]", dataQuery);

            return string.Format("SELECT {0} \r\n FROM ({1}) Respondents", String.Join(",", fields), dataQuery);
        }

        /// <summary>
        /// Generates SQL to retrieve the respondents' responses in XML format.
        /// </summary>
        /// <param name="respondentFields">The selected respondent fields.</param>
        /// <param name="respondentQuery">The query to get the selected respondents.</param>
        /// <param name="responseWhereClause">Where clause for the responses (can be null).</param>
        /// <returns></returns>
        protected string GenerateResponseQueryForXML(IEnumerable<string> respondentFields, string respondentQuery, string responseWhereClause)
        {
            // Each tag 2 row carries its respondent's id and seed so the ORDER BY can place it
            // under its tag 1 parent; the respondent attribute columns stay NULL.
            var fields = new List<string>(new[] { "2 AS tag", "1 AS parent", "Respondents.ResRespondent AS [Respondent!1!resrespondent]", "Respondents.ResSeed AS [Respondent!1!resseed]" });

            fields.AddRange(respondentFields.Select(rf => ("NULL AS [Respondent!1!" + rf.ToLowerInvariant() + "]")));
            fields.AddRange(ResponseFields.Select(rf => ("Responses." + rf + " AS [Response!2!" + rf.ToLowerInvariant() + "]")));
            fields.AddRange(HistoricFields.Select(hf => ("NULL AS [Historic!3!" + hf.ToLowerInvariant() + "]")));

            // responseWhereClause limits the rows to the selected questions. The INNER JOIN below
            // then drops responses whose respondent is not in respondentQuery.
            var responseQuery = string.Format("SELECT RpsRespondent,{0} FROM Response rp {1}", String.Join(",", ResponseFields.Select(rf => GetResponseFieldValue(rf))), responseWhereClause);

            return string.Format("SELECT {0}\r\n FROM ({1}) Respondents\r\nINNER JOIN ({2}) Responses ON Respondents.ResRespondent = Responses.RpsRespondent",
                String.Join(",", fields), respondentQuery, responseQuery);
        }

        /// <summary>
        /// Generates SQL to retrieve the respondents' historic in XML format.
        /// </summary>
        /// <param name="respondentFields">The selected respondent fields.</param>
        /// <param name="respondentQuery">The query to get the selected respondents.</param>
        /// <returns></returns>
        protected string GenerateHistoricQueryForXML(IEnumerable<string> respondentFields, string respondentQuery)
        {
            // Same layout as the response branch, but it fills the Historic columns and takes
            // every Historic row of each selected respondent, with no question filter.
            var fields = new List<string>(new[] { "3 AS tag", "1 AS parent", "Respondents.ResRespondent AS [Respondent!1!resrespondent]", "Respondents.ResSeed AS [Respondent!1!resseed]" });

            fields.AddRange(respondentFields.Select(rf => ("NULL AS [Respondent!1!" + rf.ToLowerInvariant() + "]")));
            fields.AddRange(ResponseFields.Select(rf => ("NULL AS [Response!2!" + rf.ToLowerInvariant() + "]")));
            fields.AddRange(HistoricFields.Select(hf => ("CallHistory." + hf + " AS [Historic!3!" + hf.ToLowerInvariant() + "]")));

            var historicQuery = string.Format("SELECT HisRespondent,{0} FROM Historic", String.Join(",", (HistoricFields.Select(hf => GetHistoricFieldValue(hf)))));

            return string.Format("SELECT {0} FROM ({1}) Respondents\r\nINNER JOIN ({2}) CallHistory ON Respondents.ResRespondent = CallHistory.HisRespondent",
                 String.Join(",", fields), respondentQuery, historicQuery);
        }

        /// <summary>
        /// Splits the de-duplicated export variables. SQL-based system variables become respondent
        /// columns (name to SQL expression); every other variable becomes a question name for the
        /// response filter unless it is listed in SurveyPiiVariables.
        /// </summary>
        private void ExtractQueriedVariableInformation(out ICollection<string> responseVariableNames, out IDictionary<string, string> respondentFields)
        {
            var variables = RemoveDoubleEntries(ExportTaskConfiguration.ExportVariables);

            responseVariableNames = new List<string>(variables.Count);
            respondentFields = new Dictionary<string, string>();
            foreach (DTSExportVariable variable in variables)
            {
                if (((variable is DTSExportSystemInformationVariable)) && variable.IsSqlBase)
                {
                    // Skipped because ResRespondent is always selected and ResTimeZone is added by
                    // GetExtractionQueryForXML; keeping them would duplicate those columns.
                    if (variable is DTSExportVariableRecordNo || variable is DTSExportVariableTimeZone)
                        continue;

                    var _sql = GetRespondentFieldValue(variable);
                    if (_sql != null)
                        respondentFields.Add(variable.Name, _sql);
                }
                else if (SurveyPiiVariables == null || !SurveyPiiVariables.Contains(variable.Name))
                {
                    responseVariableNames.Add(variable.Name);
                }
            }
        }

        // To order data by respondent we used to run respondent query first and Response query
        // as part of each batch.
        // Now we are going to concenate all alltogether as one query and order the whole thig by respondent.
        //
        // In order to do that both Respondent and Responses have to have tag and parent fields
        // Then after concantenation all Respondents' responses have to be ordered by parent field
        // to follow Respondents.
        //
        // The problem is that SQLServer is trying to be clever and when ordering it sees respondents first
        // as tag and parent fields are renamed there and not in the subquery; so they ordered by variable list
        // and we get responses ordered by variable.

        /// <summary>
        /// Gets the extraction SQL query in XML format.
        /// </summary>
        /// <returns></returns>
        protected string GetExtractionQueryForXML()
        {
            ICollection<string> responseVariableNames;
            IDictionary<string, string> respondentFields;
            ExtractQueriedVariableInformation(out responseVariableNames, out respondentFields);

            // Added after extraction; Add throws if a variable was already named ResCompleted or
            // ResTimeZone.
            respondentFields.Add("ResCompleted", "ResCompleted");
            respondentFields.Add("ResTimeZone", "ResTimeZone");

            // Response and history branches only need id and seed, so they use this narrower
            // query; only the tag 1 branch uses queriedRespondentQuery with every selected column.
            string allRespondentsQuery = "SELECT ResRespondent, ResSeed FROM Respondent resps";
            string queriedRespondentQuery = string.Format("SELECT {0} FROM Respondent resps", String.Join(",", (new[] { "resps.ResRespondent", "resps.ResSeed" }).Concat(respondentFields.Values)));
            if (ExportTaskConfiguration.DataFilter != null)
            {
                // The filter's Equation is replaced with an empty string when null before any SQL
                // is generated from it.
                if (ExportTaskConfiguration.DataFilter.Equation == null)
                    ExportTaskConfiguration.DataFilter.Equation = "";

                if (!string.IsNullOrWhiteSpace(ExportTaskConfiguration.UserTimeZone))
                    ExportTaskConfiguration.DataFilter.SetUserTimeZone(TimeZoneInfo.FindSystemTimeZoneById(ExportTaskConfiguration.UserTimeZone));

                queriedRespondentQuery = ExportTaskConfiguration.DataFilter.GenerateSQLQuery(new[] { "ResRespondent", "ResSeed" }.Concat(respondentFields.Values));
                allRespondentsQuery = ExportTaskConfiguration.DataFilter.GenerateSQLQuery(new[] { "ResRespondent", "ResSeed" });
            }

            // With no question variables the clause uses RpsRespondent=-1, which selects only rows
            // with that id. Otherwise names are quoted with single quotes doubled, e.g. Q1 and Q'2
            // give IN ('Q1','Q''2').
            var whereClause = (responseVariableNames.Count == 0) ? " WHERE RpsRespondent=-1" : (" WHERE rp.RpsQuestion IN ('" + string.Join("','", responseVariableNames.Select(n => n == null ? n : n.Replace("'", "''"))) + "')");

            var sqlQuery = new StringBuilder("SET TRANSACTION ISOLATION LEVEL READ UNCOMMITTED;\r\n");
            // SQL Server sorts NULL first ascending. A tag 1 row has NULL in every Response and
            // Historic column, so it comes before its children; history rows (NULL response
            // columns) come next, ordered by HisCallNumber, and then responses ordered by
            // question, matrix and mention.
            ICollection<string> orderBy = new LinkedList<string>(new[] { "[Respondent!1!ResRespondent]", "[Response!2!RpsQuestion]", "[Response!2!RpsMatrix]", "[Response!2!RpsMention]" });

            sqlQuery.AppendLine(GenerateRespondentQueryForXML(respondentFields.Keys, queriedRespondentQuery));
            sqlQuery.AppendLine("UNION ALL ");
            sqlQuery.AppendLine(GenerateResponseQueryForXML(respondentFields.Keys, allRespondentsQuery, whereClause));
            if (HistoricFields.Count() > 0)
            {
                sqlQuery.AppendLine("UNION ALL ");
                sqlQuery.AppendLine(GenerateHistoricQueryForXML(respondentFields.Keys, allRespondentsQuery));
                orderBy.Add("[Historic!3!HisCallNumber]");
            }

            // SQL Server returns the FOR XML result as a single column split over several rows;
            // ExtractProjectDataForXML joins them by writing each row in turn.
            sqlQuery.AppendFormat("\r\n ORDER BY {0} FOR XML EXPLICIT", string.Join(",", orderBy));
            return sqlQuery.ToString();
        }

        /// <summary>
        /// Extracts the project data for XML.
        /// </summary>
        /// <param name="output">The output stream.</param>
        protected void ExtractProjectDataForXML(Stream output)
        {
            string dbConStr = "";
            // The reporting survey connection is used when the project has a reporting schema;
            // otherwise the project's own database is used.
            if (DataContext.Current.Analyze.ReportingSchemaExists(ProjectId))
                dbConStr = DataContext.Config.GetSurveyConnectionStringForReporting(ClientId, ProjectId);
            else
                dbConStr = DataContext.Config.GetProjectDatabaseConnectionString(ClientId, ProjectId);

            dbClient = new VxDbClient(VxDbType.Sql, dbConStr, VxDbClient.VxDbClientIsolationLevel.ReadUncommitted);
            observer.ProgressPercentage = 20;


            var sqlQuery = GetExtractionQueryForXML();

            if (ExportTaskConfiguration.DataFilter != null)
            {
                // Rebuilds the last-call date range condition in the user's converted time zone;
                // int.Parse throws if the converted zone is not an integer. Any lower-case copy of
                // that condition in the query is restored to this casing; otherwise the query is
                // left unchanged.
                string str = Torrira.Common.Sql.Tools.ConcatSqlCondition("", Torrira.Common.Sql.Tools.BuildDateRangeSqlCondition(LASTCALLDATEPARAM, ExportTaskConfiguration.DataFilter.GetLastCallDateTimeRange(), int.Parse(DTSManager.ConvertToCC3TimeZone(UserTimeZone))), false);

                if (str.Length > 0)
                {
                    sqlQuery = sqlQuery.Replace(str.ToLower(), str);
                }
            }

            // A low deadlock priority makes this session the one SQL Server picks as the victim
            // when it deadlocks with other work.
            dbClient.ExecuteNonQuery("SET DEADLOCK_PRIORITY LOW");
            dbClient.BeginTransaction();
            try
            {
                var dataReader = dbClient.ExecuteReader(sqlQuery);
                // An abort seen once the reader is open returns before anything is written to
                // output; the outer finally still commits and closes the connection.
                if (observer.Aborted)
                {
                    dataReader.Close();
                    return;
                }
                observer.ProgressPercentage = 30;
                // Closing this writer in the finally block also closes the underlying output
                // stream.
                XmlTextWriter writer = new XmlTextWriter(output, Encoding.UTF8);
                try
                {
                    // The root element wraps the fragments and records the converted user time
                    // zone and the WithHistoric extraction version as attributes.
                    writer.WriteStartElement(projectXMLElement);

                    writer.WriteStartAttribute(extractionUserTimeZoneAtttribute);
                    writer.WriteString(DTSManager.ConvertToCC3TimeZone(config.UserTimeZone));
                    writer.WriteEndAttribute();

                    writer.WriteStartAttribute(extractionVersionAtttribute);
                    writer.WriteString(Evsano.API.Enums.ExtractionVersion.WithHistoric.ToString());
                    writer.WriteEndAttribute();

                    while (dataReader.Read() && !observer.Aborted)
                    {
                        // Each row is already XML text and may end in the middle of a tag, so it
                        // is written raw. When an abort stops the loop, the root element is still
                        // closed below.
                        writer.WriteRaw(dataReader.GetString(0));
                    }

                    writer.WriteEndElement();
                    writer.Flush();

                    observer.ProgressPercentage = 90;
                }
                catch (Exception)
                {
                    throw;
                }
                finally
                {
                    dataReader.Close();
                    writer.Close();
                }
            }
            catch (Exception)
            {
                // The transaction is rolled back on any failure while reading or writing, and the
                // exception is rethrown to Execute.
                dbClient.RollBackTransaction();
                throw;
            }
            finally
            {
                dbClient.CommitTransaction();
                // Runs on every exit from the method, including the early abort return.
                dbClient.CloseConnection();
            }
        }


        #endregion

        public override string SupportedFormat
        {
            get { return "XML"; }
        }

        /// <summary>
        /// Every SQL generator reads its settings through this cast of the inherited config.
        /// </summary>
        public DTSBaseExportTaskConfiguration ExportTaskConfiguration
        {
            get { return (DTSBaseExportTaskConfiguration)config; }
        }

        /// <summary>
        /// Runs every second on a timer thread. It acts only while a command is running and the
        /// observer reports an abort, and it disables the timer first so the cancel is issued once.
        /// </summary>
        void WatchToStopExport_TimerElapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            if (dbClient != null && dbClient.CurrentCommand != null)
            {
                if (observer != null && observer.Aborted)
                {
                    stopExportwatcher.Enabled = false;
                    dbClient.CurrentCommand.Cancel();
                }
            }
        }
    }
}
