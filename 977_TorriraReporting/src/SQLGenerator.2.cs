/*
 * Builds and runs T-SQL batches that fill reporting temp tables with connection sessions, filtered
 * respondents, wrap-up activity, per-question numeric ranges and in-range numeric answers. Each
 * builder writes one block per row of projectDbTable, or one block in all, and sends the batch
 * through Manager.CreateTempTable in reportingTempDBName. Each batch drops the table if it exists
 * and recreates it first. Date filters become @FromDate/@ToDate variables converted to UTC, and
 * time-of-day filters compare local "hh:mi" strings. CreateResponseTempTable reads the delimiter,
 * respondent and statistic temp tables, so those must be filled before it runs.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Text;
using System.Web;

using Torrira.Parser;
using Torrira.Common;
using Torrira.Common.DataAccessLayer;

using Torrira.Data.Reporting;
using Report = Torrira.Data.Reporting.Report;
using Torrira.Resources.ResourceManager;
using Torrira.Reporting.ReportRequest.xml;

namespace Torrira.Reporting
{
    public partial class SQLGenerator
    {
        /// <summary>
        /// Records each interviewer session per project as local date and time strings, then adds
        /// call spans from the statistic temp table that fall inside no recorded session.
        /// </summary>
        private void CreateConnTimeTempTable()
        {
            StringBuilder initilizer = new StringBuilder();
           
            string tempTableName = "";
            StringBuilder insertBuilder = new StringBuilder();
          
            // Two INSERTs are written per project, and their order matters: the second anti-joins
            // against the rows the first has just added.
            foreach (DataRow row in projectDbTable.Rows)
            {
                insertBuilder.AppendLine("Insert Into " + reportingTempDBName + ".dbo." + TempConnTimeTableName);
                insertBuilder.AppendLine("Select " + row["ProjectDbId"]?.ToString() + " as ProjectId, convert(nvarchar(10),A.userId) as Interviewer, ");
                // Style 126 cut to nvarchar(10) keeps only "yyyy-mm-dd" of the local time.
                insertBuilder.AppendLine(" convert(nvarchar(10),TorriraSystem.dbo.VX_fn_FromUTC(A.LoginDateTime," + currentTimeZoneId.ToString() + "),126) as LoginDate, ");
                // A session with no logout yet is closed at the server's current getdate() value,
                // which is used without any time-zone conversion.
                insertBuilder.AppendLine(" Case when A.LogoutDateTime is null ");
                insertBuilder.AppendLine("           then convert(nvarchar(10),getdate(),126) ");
                insertBuilder.AppendLine("           else convert(nvarchar(10),TorriraSystem.dbo.VX_fn_FromUTC(A.LogoutDateTime," + currentTimeZoneId.ToString() + "),126) end as LogoutDate, ");
                // Style 121 gives "yyyy-mm-dd hh:mi:ss.mmm", and characters 12 to 23 are the
                // 12-character "hh:mi:ss.mmm" part, which matches the LoginTime nVarchar(12)
                // column.
                insertBuilder.AppendLine(" substring(convert(nvarchar(25),TorriraSystem.dbo.VX_fn_FromUTC(A.LoginDateTime," + currentTimeZoneId.ToString() + "),121),12,12) as LoginTime, ");
                insertBuilder.AppendLine(" Case when A.LogoutDateTime is null ");
                insertBuilder.AppendLine("           then substring(convert(nvarchar(25),getdate(),121),12,12) ");
                insertBuilder.AppendLine("           else substring(convert(nvarchar(25),TorriraSystem.dbo.VX_fn_FromUTC(A.LogoutDateTime," + currentTimeZoneId.ToString() + "),121),12,12) end as LogoutTime ");
                insertBuilder.AppendLine(" From TorriraSystem.dbo.agentSession A With(Nolock) ");
                // A session belongs to this project when the page row named 'InterviewerProjectId'
                // for the session's project holds this project's database id as its static value.
                insertBuilder.AppendLine(" Where  (Select staticvalue from TorriraSystem.dbo.tblpages P With(Nolock) ");
                insertBuilder.AppendLine("                Where P.k_id=A.projectid ");
                insertBuilder.AppendLine("                and P.kind=1002 ");
                insertBuilder.AppendLine("                and P.type=2 ");
                insertBuilder.AppendLine("                and P.name='InterviewerProjectId') in (" + row["ProjectDbId"]?.ToString() + ") ");
                insertBuilder.AppendLine(" and  A.testMode = 0 ");

                // InterviewerFilter is inserted as a ready-made SQL list of excluded user ids.
                if (!String.IsNullOrEmpty(this.InterviewerFilter))
                {
                    insertBuilder.AppendLine(" and convert(nvarchar(10),A.userId) not in (" + this.InterviewerFilter + " ) ");
                }
                if (!String.IsNullOrEmpty(this.fromDateFilter))
                {
                    // @FromDate and @ToDate are declared in the initializer that is prepended to
                    // this text, and each is declared only when its filter is non-empty, matching
                    // the conditions here.
                    insertBuilder.AppendLine(" and A.LoginDateTime >= @FromDate ");
                }
                if (!String.IsNullOrEmpty(this.toDateFilter))
                {
                    // A null LogoutDateTime fails this comparison, so sessions still open are left
                    // out whenever a to-date is given.
                    insertBuilder.AppendLine(" and A.LogoutDateTime < @ToDate ");
                }
                insertBuilder.AppendLine(";");
                insertBuilder.AppendLine("Insert Into " + reportingTempDBName + ".dbo." + TempConnTimeTableName);
                insertBuilder.AppendLine("Select S.ProjectId, S.Interviewer,  ");
                insertBuilder.AppendLine(" convert(nvarchar(10),S.CallDateTime,126) as LoginDate, ");
                // The end of a call is CallDateTime plus CallTime, PauseTime and WaitTime in
                // seconds, with nulls counted as 0. For example, 30 + 5 + 10 puts the end 45
                // seconds after the start.
                insertBuilder.AppendLine(" convert(nvarchar(10),dateadd(ss,isnull(S.CallTime,0) + isnull(S.PauseTime,0) + isnull(S.WaitTime,0),S.CallDateTime),126) as LogoutDate, ");
                insertBuilder.AppendLine(" substring(convert(nvarchar(25),S.CallDateTime,121),12,12) as LoginTime, ");
                insertBuilder.AppendLine(" substring(convert(nvarchar(25),dateadd(ss,isnull(S.CallTime,0) + isnull(S.PauseTime,0) + isnull(S.WaitTime,0),S.CallDateTime),121),12,12) as LogoutTime ");
                insertBuilder.AppendLine(" From " + reportingTempDBName + ".dbo." + TempStatisticTableName + " S ");
                // Left join plus "CT.ProjectId is null" keeps only calls whose start lies in no
                // session of the same interviewer and project, so calls are not counted twice.
                insertBuilder.AppendLine(" left join " + reportingTempDBName + ".dbo." + TempConnTimeTableName + " CT  on  CT.ProjectId = " + row["ProjectDbId"]?.ToString());
                insertBuilder.AppendLine("                                           and CT.Interviewer = S.Interviewer");
                insertBuilder.AppendLine("                                           and S.CallDateTime between convert(Datetime, CT.LoginDate + ' ' + CT.LoginTime, 101) ");
                insertBuilder.AppendLine("                                                               and convert(Datetime, CT.LogoutDate + ' ' + CT.LogoutTime, 101) ");
                insertBuilder.AppendLine(" Where CT.ProjectId is null ");
                insertBuilder.AppendLine(" and S.ProjectId = " + row["ProjectDbId"]?.ToString() + "; ");
            }

            string selector = insertBuilder.ToString();
            // Empty only when projectDbTable has no rows, and then no table is created.
            if (selector.Length > 0)
            {
                DateTime fromDate = new DateTime();
                DateTime toDate = new DateTime();
                
                tempTableName = "if exists (select * from dbo.sysobjects where id = object_id('" + TempConnTimeTableName + "')) DROP TABLE " + TempConnTimeTableName + ";";
                initilizer.AppendLine(tempTableName + " Create Table " + TempConnTimeTableName +
                    " (ProjectId int, Interviewer nVarchar(10), LoginDate nVarchar(10), LogoutDate nVarchar(10), LoginTime nVarchar(12), LogoutTime nVarchar(12)); ");

                if (!string.IsNullOrEmpty(fromDateFilter))
                {
                    // The filter is a "yyyy-mm-dd" string. It is read as local midnight and
                    // converted to UTC on the server with currentTimeZoneId.
                    fromDate = DateTime.ParseExact(fromDateFilter + "T00:00:00", "s",enCulture);
                    initilizer.AppendLine("Declare @FromDate datetime");
                    initilizer.AppendLine(string.Format("SET @FromDate = TorriraSystem.dbo.VX_fn_ToUTC('{0}', {1}) ", fromDate.ToString("s"), currentTimeZoneId));
                }

                if (!string.IsNullOrEmpty(toDateFilter))
                {
                    // One day is added so the "<" test keeps the whole last day. A to-date of the
                    // 5th becomes local midnight starting the 6th.
                    toDate = DateTime.ParseExact(toDateFilter + "T00:00:00", "s",enCulture).AddDays(1);
                    initilizer.AppendLine("Declare @ToDate datetime ");
                    initilizer.AppendLine(string.Format("SET @ToDate = TorriraSystem.dbo.VX_fn_ToUTC('{0}', {1}) ", toDate.ToString("s"), currentTimeZoneId));
                }

                // Declarations come before the inserts so that the variables are defined when the
                // inserts use them.
                Manager.CreateTempTable(initilizer.ToString() + selector, this.reportingTempDBName);
            }
        }

        /// <summary>
        /// Parses the report's variable filter, writes respondents matching it and the respondent
        /// filter per project into the respondent temp table, and sets unusedCount to the number of
        /// respondents never called.
        /// </summary>
        private void CreateRespondentTempTable()
        {
            StringBuilder unusedCountBuilder = new StringBuilder();
            ParsingResult parserResult = null;
            VxParser parser = new VxParser();          

            parser.OnErrorGenerated += new ParserErrorGeneratedDelegate(ParserErrorGenerated);
            parser.OnExceptionGenerated += new ParserExceptionGeneratedDelegate(ParserExceptionGenerated);
            parser.OnWarningGenerated += new ParserWarningGeneratedDelegate(ParserWarningGenerated);
            parser.OnQuestionAliasRecognized += new QuestionAliasRecognizedDelegate(QuestionAliasRecognized);
            parser.OnQuestionChoiceRecognized += new QuestionChoiceRecognizedDelegate(QuestionChoiceRecognized);
            // Cleared before parsing. If the parse records any error, it is appended to the
            // translated "InvalidEquation" message and generation stops with
            // SQLGeneratorException.
            errormessage = "";
            parserResult = parser.buildTree(reportRequest.Report.VariableFilter.equation);
            if (parserResult.Errors.Count > 0)
            {
                throw new SQLGeneratorException(Manager.SessionInformationProvider.Translate("InvalidEquation") + errormessage);
            }


            RespondentFilterGenerator filterGenerator = this.GetFilterGenerator();
            RespondentFilterParameters parameters = new RespondentFilterParameters();
            // Defaults to all cases. AllContactedCases and AllResultCases both map to used, and a
            // filter value matching none of the names keeps all.
            parameters.RespondentCase = RespondentFilterParameters.CaseEnumeration.all;
            if (this.reportRequest.Report.respondentFilter == Report.RespondentFilters.AllContactedCases.ToString())
            {
                parameters.RespondentCase = RespondentFilterParameters.CaseEnumeration.used;
            }
            if (this.reportRequest.Report.respondentFilter == Report.RespondentFilters.AllCompletedCases.ToString())
            {
                parameters.RespondentCase = RespondentFilterParameters.CaseEnumeration.completed;
            }
            if (this.reportRequest.Report.respondentFilter == Report.RespondentFilters.AllPartialCases.ToString())
            {
                parameters.RespondentCase = RespondentFilterParameters.CaseEnumeration.notCompleted;
            }
            if (this.reportRequest.Report.respondentFilter == Report.RespondentFilters.AllResultCases.ToString())
            {
                parameters.RespondentCase = RespondentFilterParameters.CaseEnumeration.used;
            }

            StringBuilder fillBuilder = new StringBuilder();
            foreach (DataRow row in this.projectDbTable.Rows)
            {
                fillBuilder.AppendLine("Insert Into " + this.reportingTempDBName + ".dbo." + TempRespondentTableName);
                fillBuilder.AppendLine(" Select R.ResRespondent, " + row["ProjectDbId"]?.ToString() + " as ProjectId, ");
                fillBuilder.AppendLine("\tmax(R.ResIntervCall) as ResIntervCall, max(R.ResCodeResult) as ResCodeResult, ");
                fillBuilder.AppendLine("\tmax(R.ResLastCallDate) as ResLastCallDate, max(R.ResCallCount) as ResCallCount, ");
                // Historic call durations are summed as bigint with nulls as 0. The left join
                // keeps respondents with no history, giving them a CaseCallTime of 0.
                fillBuilder.AppendLine("\tsum(convert(bigint,isnull(H.HisCallDuration,0))) as CaseCallTime From (");
                // The same parsed filter query is reused for every project, and only its table
                // names are qualified per project database below.
                string query = filterGenerator.buildRespondentsQuery("", parserResult, parameters, false);
                // Replacement matches only names surrounded by single spaces, so a table name
                // written with other spacing in the generated query stays unqualified.
                query = query.Replace(" respondent ", " " + row["ProjectDbName"]?.ToString() + ".dbo.respondent ");
                query = query.Replace(" response ", " " + row["ProjectDbName"]?.ToString() + ".dbo.response ");
                query = query.Replace(" tblObjects_View ", " " + row["ProjectDbName"]?.ToString() + ".dbo.tblObjects_View ");

                fillBuilder.AppendLine(query);
                fillBuilder.AppendLine(" ) R ");
                fillBuilder.AppendLine(" left join\t" + row["ProjectDbName"]?.ToString() + ".dbo.historic H With(Nolock)" + "\ton  H.HisRespondent = R.ResRespondent ");
                // Grouping by respondent collapses the filter query's rows to one per respondent,
                // so the other respondent fields are taken with max.
                fillBuilder.AppendLine(" group by R.ResRespondent ");


                // "Union All" goes between per-project counts only, so the first count has no
                // leading union.
                if (unusedCountBuilder.Length != 0)
                {
                    unusedCountBuilder.AppendLine("Union All ");
                }
                unusedCountBuilder.AppendLine("Select count(*) as UnusedCaseCount From " + row["ProjectDbName"]?.ToString() + ".dbo.respondent With(Nolock) where ResCallCount = 0 ");
            }

            string selector = fillBuilder.ToString();
            if (selector.Length > 0)
            {
                Manager.CreateTempTable("use " + this.reportingTempDBName + "; if exists (select * from dbo.sysobjects where id = object_id('" + TempRespondentTableName + "')) DROP TABLE " + TempRespondentTableName + ";" +
                    " Create Table " + TempRespondentTableName + " (ResRespondent nVarchar(10), ProjectId int, ResIntervCall nVarchar(10), ResCodeResult Varchar(2), ResLastCallDate DateTime, ResCallCount bigint, CaseCallTime bigint ); " + selector, this.reportingTempDBName);
            }

            DataTable unusedCountTable = new DataTable("Unused");
            selector = unusedCountBuilder.ToString();
            if (selector.Length > 0)
            {
                VxDbClient torriraSystemClient = DbConnection.CreateTorriraSystemDbClient();
                // Runs on the system database connection. Each project contributes one row holding
                // its count of respondents with ResCallCount = 0.
                unusedCountTable = torriraSystemClient.ExecuteQuery(selector).Tables[0];
                torriraSystemClient.CloseConnection();
            }

            // Reset before summing. With no project rows the table stays empty and the count is 0.
            this.unusedCount = 0;
            foreach (DataRow row in unusedCountTable.Rows)
            {
                this.unusedCount += (int)row[0];
            }
        }

        /// <summary>
        /// Returns a new generator on each call, with ResolveQuestionChoices subscribed to its
        /// OnResolveQuestionChoices event.
        /// </summary>
        protected RespondentFilterGenerator GetFilterGenerator()
        {
            RespondentFilterGenerator filterGenerator = new RespondentFilterGenerator();
            filterGenerator.OnResolveQuestionChoices += new ResolveQuestionChoicesDelegate(ResolveQuestionChoices);

            return filterGenerator;
        }

        public void ResolveQuestionChoices(string _questionAlias, ArrayList _resultList)
        {
        }

        /// <summary>
        /// Doubles single quotes so the value can sit inside a quoted T-SQL literal. For example,
        /// "a'b" becomes "a''b". A null value is returned as null.
        /// </summary>
        private static string EscapeSqlLiteral(string value)
        {
            return value?.Replace("'", "''");
        }

        /// <summary>
        /// Copies wrap-up activity rows for the selected projects into the wrap-up temp table,
        /// storing local date, "hh:mi" and the duration in seconds.
        /// </summary>
        private void CreateWrapUpTimeTempTable()
        {
            StringBuilder initilizer = new StringBuilder();

           
            string tempTableName = "";
            StringBuilder selectBuilder = new StringBuilder();
           
            selectBuilder.AppendLine("Select Respondent, ProjectId, Interviewer, ");
            selectBuilder.AppendLine("Local_DateTime as WUDateTime, ");
            selectBuilder.AppendLine("convert(nvarchar(10),Local_DateTime,126) as WUDate, ");
            selectBuilder.AppendLine("substring(convert(nvarchar(25),Local_DateTime,121),12,5) as WUHourMin, ");
            selectBuilder.AppendLine("WrapUpTime ");
            selectBuilder.AppendLine(" From (Select AA.RespondentId as Respondent, AA.ProjectId as ProjectId, ");
            selectBuilder.AppendLine("       convert(nvarchar(10),AA.UserId) as Interviewer, ");
            selectBuilder.AppendLine("       TorriraSystem.dbo.VX_fn_FromUTC(AA.[DateTime]," + currentTimeZoneId.ToString() + ") as Local_DateTime, ");
            // Duration is taken as milliseconds and divided by 1000, so 2500 becomes 2.5 seconds.
            // A null duration becomes 0.
            selectBuilder.AppendLine("       convert(decimal(30,3),isnull(AA.[Duration],0))/1000 as WrapUpTime ");
            selectBuilder.AppendLine("       From TorriraSystem.dbo.AgentActivity AA With(Nolock) ");
            selectBuilder.AppendLine("       Where AA.[Type] = 4");
            // projectIdList is inserted as a ready-made SQL list of project ids.
            selectBuilder.AppendLine("       and   AA.ProjectId in (" + this.projectIdList + " ) ");
            if (!String.IsNullOrEmpty(this.InterviewerFilter))
            {
                selectBuilder.AppendLine("       and convert(nvarchar(10),AA.UserId) not in (" + this.InterviewerFilter + ") ");
            }
            // Date bounds are compared to the stored UTC value against variables already converted
            // to UTC, while the time bounds below use local time.
            if (!String.IsNullOrEmpty(this.fromDateFilter))
            {
                selectBuilder.AppendLine("       and AA.[DateTime] >= @FromDate ");
            }
            if (!String.IsNullOrEmpty(this.toDateFilter))
            {
                selectBuilder.AppendLine("       and AA.[DateTime] < @ToDate ");
            }
            if (!String.IsNullOrEmpty(this.FromTimeFilter))
            {
                // A to-time of "00:00" is treated as no upper bound, since "< '00:00'" could match
                // no row at all.
                if (!String.IsNullOrEmpty(this.ToTimeFilter) && this.ToTimeFilter != "00:00")                
                {
                    // Characters 12 to 16 of the style 121 text are "hh:mi". Zero padding makes
                    // string comparison follow clock order, so "09:30" < "10:00".
                    selectBuilder.AppendLine("       and substring(convert(nvarchar(25),TorriraSystem.dbo.VX_fn_FromUTC(AA.[DateTime]," + currentTimeZoneId.ToString() + "),121),12,5) >= '" + EscapeSqlLiteral(this.FromTimeFilter) + "' and substring(convert(nvarchar(25),TorriraSystem.dbo.VX_fn_FromUTC(AA.[DateTime]," + currentTimeZoneId.ToString() + "),121),12,5) < '" + EscapeSqlLiteral(this.ToTimeFilter) + "' ");
                }
                else
                {
                    selectBuilder.AppendLine("       and substring(convert(nvarchar(25),TorriraSystem.dbo.VX_fn_FromUTC(AA.[DateTime]," + currentTimeZoneId.ToString() + "),121),12,5) >= '" + EscapeSqlLiteral(this.FromTimeFilter) + "' ");
                }
            }
            else if (!String.IsNullOrEmpty(this.ToTimeFilter) && this.ToTimeFilter != "00:00")
            {
                selectBuilder.AppendLine("       and substring(convert(nvarchar(25),TorriraSystem.dbo.VX_fn_FromUTC(AA.[DateTime]," + currentTimeZoneId.ToString() + "),121),12,5) < '" + EscapeSqlLiteral(this.ToTimeFilter) + "' ");
            }
            selectBuilder.AppendLine("      ) T ");

            string selector = selectBuilder.ToString();
            if (selector.Length > 0)
            {
                DateTime fromDate = new DateTime();
                DateTime toDate = new DateTime();

                tempTableName = "if exists (select * from dbo.sysobjects where id = object_id('" + TempWrapUpTimeTableName + "')) DROP TABLE " + TempWrapUpTimeTableName + ";";
                initilizer.AppendLine(tempTableName + " Create Table " + TempWrapUpTimeTableName +
                    " (Respondent nVarchar(10), ProjectId int, Interviewer nVarchar(10), WUDateTime datetime, WUDate nVarchar(10), WUHourMin nVarchar(5), WrapUpTime decimal(30,3)); ");

                if (!string.IsNullOrEmpty(fromDateFilter))
                {
                    fromDate = DateTime.ParseExact(fromDateFilter + "T00:00:00", "s", enCulture);
                    initilizer.AppendLine("Declare @FromDate datetime");
                    initilizer.AppendLine(string.Format("SET @FromDate = TorriraSystem.dbo.VX_fn_ToUTC('{0}', {1}) ", fromDate.ToString("s"), currentTimeZoneId));
                }

                if (!string.IsNullOrEmpty(toDateFilter))
                {
                    toDate = DateTime.ParseExact(toDateFilter + "T00:00:00", "s", enCulture).AddDays(1);
                    initilizer.AppendLine("Declare @ToDate datetime ");
                    initilizer.AppendLine(string.Format("SET @ToDate = TorriraSystem.dbo.VX_fn_ToUTC('{0}', {1}) ", toDate.ToString("s"), currentTimeZoneId));
                }

                // Placed last in the initializer so "Insert Into" comes directly before the Select
                // in the selector.
                initilizer.AppendLine("Insert Into " + TempWrapUpTimeTableName);

                Manager.CreateTempTable(initilizer.ToString() + selector, this.reportingTempDBName);
            }
        }

        /// <summary>
        /// Writes one row per questionDelimiter entry holding the question and its low and high
        /// bounds as text. Nothing is created when the dictionary is empty.
        /// </summary>
        private void CreateQuestionDelimiterTable()
        {
            int i = 0;
            string tempTableName, firstPart;
            string[] values = null;

            StringBuilder selectBuilder = new StringBuilder();
            
            foreach (KeyValuePair<string, string> item in this.questionDelimiter)
            {
                i++;
                if (i > 1)
                {
                    selectBuilder.Append(" Union All ");
                }
                // Each value must have the form "low;high". For example, "1;5" gives LowDelimiter
                // '1' and HighDelimiter '5'. A value with no ';' makes values[1] throw
                // IndexOutOfRangeException.
                values = item.Value.Split(';');
                selectBuilder.AppendLine("Select '" + EscapeSqlLiteral(item.Key) + "' as Question, '" + EscapeSqlLiteral(values[0]) + "' as LowDelimiter, '" + EscapeSqlLiteral(values[1]) + "' as HighDelimiter  ");
            }

            string selector = selectBuilder.ToString();

            if (selector.Length > 0)
            {
                tempTableName = "if exists (select * from dbo.sysobjects where id = object_id('" + TempQuestionDelimiterTableName + "')) DROP TABLE " + TempQuestionDelimiterTableName + ";";
                // Bounds are kept as nvarchar, and CreateResponseTempTable converts them to
                // decimal when comparing answers.
                firstPart = tempTableName + " Create Table " + TempQuestionDelimiterTableName + " (Question nVarchar(32), LowDelimiter nVarchar(100), HighDelimiter nVarchar(100)); ";
                firstPart += "Insert Into " + TempQuestionDelimiterTableName + " ";               

                Manager.CreateTempTable(firstPart + selector, this.reportingTempDBName);
            }
        }

        /// <summary>
        /// Collects numeric answers to the filtered questions that fall inside their delimiter
        /// range. Each answer is tagged with the interviewer, result code and call time of the
        /// respondent's last call.
        /// </summary>
        private void CreateResponseTempTable()
        {
            int i = 0;
           
            string tempTableName;
            StringBuilder fillBuilder = new StringBuilder();
           
            foreach (DataRow row in this.projectDbTable.Rows)
            {
                i++;
                if (i > 1)
                {
                    fillBuilder.Append(" Union All ");
                }
                fillBuilder.AppendLine("Select RPS.RpsQuestion as Question, RPS.RpsRespondent as Respondent, " + row["ProjectDbId"]?.ToString() + " as ProjectId, ");
                fillBuilder.AppendLine(" ST.Interviewer as Interviewer, RT.ResCodeResult as ResultCode, ST.CallDateTime as CallDateTime, ");
                fillBuilder.AppendLine(" ST.CallDate as CallDate, ST.CallHourMin as CallHourMin, convert(decimal(20,9),RPS.RpsContent) as Answer ");
                fillBuilder.AppendLine(" From " + row["ProjectDbName"]?.ToString() + ".dbo.Response RPS With(Nolock) ");
                // Both bounds are inclusive. With delimiters 1 and 5, the answers 1, 3.5 and 5 are
                // kept and 6 is dropped.
                fillBuilder.AppendLine(" join " + this.reportingTempDBName + ".dbo." + TempQuestionDelimiterTableName + " QD     on  QD.Question = RPS.RpsQuestion");
                fillBuilder.AppendLine("                                     and convert(decimal(30,9),ltrim(rtrim(RPS.RpsContent))) >= convert(decimal(30,9),QD.LowDelimiter) ");
                fillBuilder.AppendLine("                                     and convert(decimal(30,9),ltrim(rtrim(RPS.RpsContent))) <= convert(decimal(30,9),QD.HighDelimiter)");
                fillBuilder.AppendLine(" join " + this.reportingTempDBName + ".dbo." + TempRespondentTableName + " RT     on  RT.ResRespondent = RPS.RpsRespondent");
                fillBuilder.AppendLine("                                                                          and RT.ProjectId = " + row["ProjectDbId"]?.ToString());
                // CallNumber = ResCallCount picks the statistic row of the respondent's last call,
                // which supplies the interviewer and call time.
                fillBuilder.AppendLine(" join " + this.reportingTempDBName + ".dbo." + TempStatisticTableName + " ST     on  ST.Respondent = RT.ResRespondent ");
                fillBuilder.AppendLine("                                                                          and ST.CallNumber = RT.ResCallCount ");
                fillBuilder.AppendLine("                                                                          and ST.ProjectId = RT.ProjectId");
                // questionFilter is inserted as a ready-made SQL list of question names.
                fillBuilder.AppendLine(" Where RPS.RpsQuestion in (" + this.questionFilter + ") ");
                fillBuilder.AppendLine(" and   ISNUMERIC(RPS.RpsContent) = 1 ");
                if (this.InterviewerFilter != "")
                {
                    fillBuilder.AppendLine(" and      ST.Interviewer not in (" + this.InterviewerFilter + ") ");
                }
                if (this.ResultCodeFilter != "")
                {
                    fillBuilder.AppendLine(" and      RT.ResCodeResult not in (" + this.ResultCodeFilter + ") ");
                }
                if (this.fromDateFilter != "")
                {
                    // CallDate holds "yyyy-mm-dd" text, so both bounds compare as strings and
                    // include the end days, without the UTC variables used by the other builders.
                    if (this.toDateFilter != "")
                    {
                        fillBuilder.AppendLine(" and      ST.CallDate >= '" + EscapeSqlLiteral(this.fromDateFilter) + "' ");
                        fillBuilder.AppendLine(" and      ST.CallDate <= '" + EscapeSqlLiteral(this.toDateFilter) + "' ");
                    }
                    else
                    {
                        fillBuilder.AppendLine(" and      ST.CallDate >= '" + EscapeSqlLiteral(this.fromDateFilter) + "' ");
                    }
                }
                else if (this.toDateFilter != "")
                {
                    fillBuilder.AppendLine(" and      ST.CallDate <= '" + EscapeSqlLiteral(this.toDateFilter) + "' ");
                }
                if (!String.IsNullOrEmpty(this.FromTimeFilter))
                {
                    // As in the wrap-up table, a to-time of "00:00" is read as no upper bound.
                    if (!String.IsNullOrEmpty(this.ToTimeFilter) && this.ToTimeFilter != "00:00")
                    {
                        fillBuilder.AppendLine(" and      ST.CallHourMin >= '" + EscapeSqlLiteral(this.FromTimeFilter) + "' and ST.CallHourMin < '" + EscapeSqlLiteral(this.ToTimeFilter) + "' ");
                    }
                    else
                    {
                        fillBuilder.AppendLine(" and      ST.CallHourMin >= '" + EscapeSqlLiteral(this.FromTimeFilter) + "' ");
                    }
                }
                else if (!String.IsNullOrEmpty(this.ToTimeFilter) && this.ToTimeFilter != "00:00")
                {
                    fillBuilder.AppendLine(" and      ST.CallHourMin < '" + EscapeSqlLiteral(this.ToTimeFilter) + "' ");
                }
            }
            string selector = fillBuilder.ToString();            
            if (selector.Length > 0)
            {
                tempTableName = "if exists (select * from dbo.sysobjects where id = object_id('" + TempResponseTableName + "')) DROP TABLE " + TempResponseTableName + ";";
                // Table creation and the INSERT are prepended to the union of per-project selects,
                // so the whole table is filled in one batch.
                selector = tempTableName + " Create Table " + TempResponseTableName + " (Question nVarchar(32), Respondent nVarchar(10), ProjectId int, Interviewer nVarchar(10), ResultCode Varchar(2), CallDateTime datetime, CallDate nVarchar(10), CallHourMin nVarchar(5), Answer decimal(30,9)); " +
                    "Insert Into " + TempResponseTableName + " " + selector;

                Manager.CreateTempTable(selector, this.reportingTempDBName);
            }
        }
    }
}
