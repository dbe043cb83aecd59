/*
 * Builds the SQL for an interviewer report in two stages. First it composes a series of
 * drop-and-rebuild batches and hands each one to Data.Reporting.Manager.CreateTempTable. Each
 * batch aggregates the statistic, respondent, response, connection-time or wrap-up source tables
 * into a table named for the session and user, at one of three levels: per interviewer, per result
 * code, or as a grand total. It then composes one final SELECT that starts from the interviewer
 * table and left-joins all those intermediate tables. That text is appended to reportTableQuery
 * rather than run. The same filter fields feed every batch, and the final SELECT depends on every
 * intermediate table already existing.
 */
using System;
using System.Text;
using System.Security.Principal;
using System.Web;
using Torrira.Data.Reporting;
using Torrira.Reporting.ReportRenderer;
using SyncfusionXlsIO = Syncfusion.XlsIO;
using Syncfusion;

namespace Torrira.Reporting
{
    public partial class SQLGenerator
    {

        #region Interviewer Subs

        /// <summary>
        /// Reads class state rather than parameters: ReportSessionId, currentUser,
        /// reportingTempDBName, the Temp*TableName fields, the four filter strings, questionFilter
        /// and questionSplit, unusedCount, the layout flags and
        /// reportRequest.Report.hasGroupByInterviewer. Its results are the tables built by the
        /// batches and the text added to reportTableQuery. Every intermediate table is named
        /// ReportSessionId + "_" + trimmed currentUser + a fixed suffix. Different sessions or
        /// users therefore get different tables, and the final query rebuilds exactly the same
        /// names to find them.
        /// </summary>
        private void CreateInterviewerSQL()
        {
            // Numbers the questions 1, 2, 3… while looping over questionSplit. It is reset to 0
            // before each loop so that the Qk, TQk and TQkRC aliases written into the select list
            // match the aliases written into the join list.
            int questionCounter = 0;
            // One builder is reused for every batch. Each new batch begins by setting Length (or
            // calling Clear) to 0, so no text from the previous batch is carried into the next
            // one.
            StringBuilder sb = new StringBuilder();

            // SELECT … INTO fails when its target table already exists. The batch therefore first
            // drops any table left under the same session and user name by an earlier run, which
            // is what lets the report be generated again without errors.
            sb.AppendLine("if exists (select * from dbo.sysobjects where id = object_id('[" + ReportSessionId + "_" + currentUser.Trim() + "InterviewerCallsTable]')) DROP TABLE [" + ReportSessionId + "_" + currentUser.Trim() + "InterviewerCallsTable]; ");
            // Totals call time and counts calls per result code and interviewer, and also per call
            // date when the date breakdown is on. Unlike the later tables, this one keeps the raw
            // ResultCode, Interviewer and CallDate values rather than ranks. The final query joins
            // it on IT.InterviewerId, DT.DateId and RCT.ResultCodeId for that reason.
            sb.AppendLine("Select ST.ResultCode, ");
            sb.AppendLine("       ST.Interviewer, ");
            // hasGroupByInterviewer adds the call date as an extra grouping key. The same flag
            // must add CallDate both to this select list and to the Group by further down.
            // Otherwise the batch would select a column that is not grouped and the statement
            // would be rejected.
            if (reportRequest.Report.hasGroupByInterviewer)
            {
                sb.AppendLine("       ST.CallDate, ");
            }
            // Wrapping CallTime in isnull inside sum makes a group whose CallTime values are all
            // null produce 0 instead of NULL.
            sb.AppendLine("       sum(isnull(ST.CallTime,0)) as CallTime, ");
            // Count(*) yields an int. Converting it to bigint gives every call-count column the
            // bigint type also used for the unusedCount literals in the final query.
            sb.AppendLine("       convert(bigint,Count (*)) as NbCalls ");
            sb.AppendLine("       Into [" + ReportSessionId + "_" + currentUser.Trim() + "InterviewerCallsTable] ");
            // The inner join to the respondent table, on both respondent and project, keeps only
            // calls whose respondent has a row there. Calls with no matching respondent row are
            // not counted.
            sb.AppendLine("       From    " + reportingTempDBName + ".dbo." + TempStatisticTableName + " ST ");
            sb.AppendLine("       join    " + reportingTempDBName + ".dbo." + TempRespondentTableName + " RT     on  RT.ResRespondent = ST.Respondent");
            sb.AppendLine("                                                                          and RT.ProjectId = ST.ProjectId");
            // Where 1=1 is always true, so each optional filter below can be appended as an 'and
            // …' line without checking whether it is the first condition.
            sb.AppendLine("       Where    1=1 ");
            sb.AppendLine("       --and      ST.ProjectId in (" + projectIdList + ") ");
            // InterviewerFilter and ResultCodeFilter are pasted verbatim inside 'not in (…)', so
            // each must already be a comma-separated SQL value list. An empty string adds no
            // condition. Both filters exclude the listed values rather than select them.
            if (InterviewerFilter != "") sb.AppendLine("       and      ST.Interviewer not in (" + InterviewerFilter + ") ");
            if (ResultCodeFilter != "") sb.AppendLine("       and      ST.ResultCode not in (" + ResultCodeFilter + ") ");
            // The four date cases reduce to these: only from gives CallDate >= from; only to gives
            // CallDate <= to; both give an inclusive range covering both end dates; neither adds
            // nothing. The filters are quoted and compared with CallDate as given, so they must be
            // in a form the server compares correctly against that column.
            if (fromDateFilter != "")
            {
                if (toDateFilter != "")
                {
                    sb.AppendLine("       and      ST.CallDate >= '" + fromDateFilter + "' ");
                    sb.AppendLine("       and      ST.CallDate <= '" + toDateFilter + "' ");
                }
                else
                {
                    sb.AppendLine("       and      ST.CallDate >= '" + fromDateFilter + "' ");
                }
            }
            else
            {
                if (toDateFilter != "") sb.AppendLine("       and      ST.CallDate <= '" + toDateFilter + "' ");
            }
            // Hours are filtered on CallHourMin as a half-open window: the from-time is inclusive
            // and the to-time is exclusive. A to-time of '00:00' is treated as no upper bound. For
            // example, from '08:00' with to '00:00' yields only CallHourMin >= '08:00'. The values
            // are compared as text, which orders correctly for zero-padded HH:MM strings such as
            // '09:30' < '17:00'.
            if (FromTimeFilter != "")
            {
                if (ToTimeFilter != "" && ToTimeFilter != "00:00")
                {
                    sb.AppendLine("       and      ST.CallHourMin >= '" + FromTimeFilter + "' and ST.CallHourMin < '" + ToTimeFilter + "' ");
                }
                else
                {
                    sb.AppendLine("       and      ST.CallHourMin >= '" + FromTimeFilter + "' ");
                }
            }
            else
            {
                if (ToTimeFilter != "" && ToTimeFilter != "00:00") sb.AppendLine("       and      ST.CallHourMin < '" + ToTimeFilter + "' ");
            }
            // The grouping keys must match the select columns that are not aggregated. With the
            // date breakdown on, each (result code, interviewer, date) combination becomes one
            // row.
            sb.AppendLine("       Group by ST.ResultCode, ST.Interviewer ");
            if (reportRequest.Report.hasGroupByInterviewer)
            {
                sb.AppendLine("       ,ST.CallDate ");
            }
            // Passes the finished batch and the reporting temp database name to CreateTempTable.
            // The final query later reads this table as reportingTempDBName.dbo.[…], so the table
            // has to exist there before that query runs.
            Data.Reporting.Manager.CreateTempTable(sb.ToString(), reportingTempDBName);
            sb.Length = 0;

            // Counts respondents per result code rank and interviewer rank, and per date rank when
            // the date breakdown is on. This table stores ranks rather than ids because it
            // inner-joins the interviewer, date and result code lookup tables and groups by their
            // rank columns.
            sb.AppendLine("if exists (select * from dbo.sysobjects where id = object_id('[" + ReportSessionId + "_" + currentUser.Trim() + "InterviewerRespondentsTable]')) DROP TABLE [" + ReportSessionId + "_" + currentUser.Trim() + "InterviewerRespondentsTable]; ");
            sb.AppendLine("Select RC.ResultCodeRank, ");
            sb.AppendLine("       IT.InterviewerRank, ");
            if (reportRequest.Report.hasGroupByInterviewer)
            {
                sb.AppendLine("       DT.DateRank, ");
            }
            sb.AppendLine("       convert(bigint,Count (*)) as NbRespondents, ");
            // CaseCallTime and ResCallCount are summed per group with nulls as 0. This gives the
            // total case call time and total call count of the respondents counted in that group.
            sb.AppendLine("       sum(isnull(RT.CaseCallTime,0)) as CaseCallTime, ");
            sb.AppendLine("       sum(isnull(RT.ResCallCount,0)) as CaseCallCount ");
            sb.AppendLine("       Into [" + ReportSessionId + "_" + currentUser.Trim() + "InterviewerRespondentsTable] ");
            sb.AppendLine("       From     " + reportingTempDBName + ".dbo." + TempRespondentTableName + " RT ");
            // The extra condition ST.CallNumber = RT.ResCallCount pairs each respondent with the
            // single statistic row whose call number equals the respondent's call count. The
            // respondent is therefore attributed to that one call's interviewer and date, not
            // counted once per call. For example, a respondent with ResCallCount 3 joins only its
            // call number 3.
            sb.AppendLine("       join     " + reportingTempDBName + ".dbo." + TempStatisticTableName + " ST     on  ST.Respondent = RT.ResRespondent ");
            sb.AppendLine("                                                                          and ST.CallNumber = RT.ResCallCount ");
            sb.AppendLine("                                                                          and ST.ProjectId = RT.ProjectId");
            // Inner joins to the interviewer, date and result code tables supply the ranks. They
            // also drop any row whose id has no entry in the corresponding lookup table.
            sb.AppendLine("       join     " + reportingTempDBName + ".dbo." + TempInterviewerTableName + " IT   on  IT.InterviewerId = ST.Interviewer ");
            if (reportRequest.Report.hasGroupByInterviewer)
            {
                sb.AppendLine("       join     " + reportingTempDBName + ".dbo." + TempDateTableName + " DT   on  DT.DateId = ST.CallDate ");
            }
            // The result code used here is the respondent's ResCodeResult, not the call's
            // ResultCode. That is why the result-code exclusion in this batch tests
            // RT.ResCodeResult.
            sb.AppendLine("       join     " + reportingTempDBName + ".dbo." + TempResultCodeTableName + " RC   on  RC.ResultCodeId = RT.ResCodeResult ");
            sb.AppendLine("       Where    1=1 ");
            sb.AppendLine("       --and      ST.ProjectId in (" + projectIdList + ") ");
            // The interviewer exclusion and the date and hour windows work exactly as in the calls
            // batch and are applied to the paired statistic row's Interviewer, CallDate and
            // CallHourMin.
            if (InterviewerFilter != "") sb.AppendLine("       and      ST.Interviewer not in (" + InterviewerFilter + ") ");
            if (ResultCodeFilter != "") sb.AppendLine("       and      RT.ResCodeResult not in (" + ResultCodeFilter + ") ");
            if (fromDateFilter != "")
            {
                if (toDateFilter != "")
                {
                    sb.AppendLine("       and      ST.CallDate >= '" + fromDateFilter + "' ");
                    sb.AppendLine("       and      ST.CallDate <= '" + toDateFilter + "' ");
                }
                else
                {
                    sb.AppendLine("       and      ST.CallDate >= '" + fromDateFilter + "' ");
                }
            }
            else
            {
                if (toDateFilter != "") sb.AppendLine("       and      ST.CallDate <= '" + toDateFilter + "' ");
            }
            if (FromTimeFilter != "")
            {
                if (ToTimeFilter != "" && ToTimeFilter != "00:00")
                {
                    sb.AppendLine("       and      ST.CallHourMin >= '" + FromTimeFilter + "' and ST.CallHourMin < '" + ToTimeFilter + "' ");
                }
                else
                {
                    sb.AppendLine("       and      ST.CallHourMin >= '" + FromTimeFilter + "' ");
                }
            }
            else
            {
                if (ToTimeFilter != "" && ToTimeFilter != "00:00") sb.AppendLine("       and      ST.CallHourMin < '" + ToTimeFilter + "' ");
            }
            sb.AppendLine("       Group by RC.ResultCodeRank, IT.InterviewerRank ");
            if (reportRequest.Report.hasGroupByInterviewer)
            {
                sb.AppendLine("       ,DT.DateRank ");
            }
            Data.Reporting.Manager.CreateTempTable(sb.ToString(), reportingTempDBName);

            // The question-statistics batches are built only when questionFilter is non-empty. The
            // final query adds the matching question columns and joins under the same test, so the
            // two conditions must stay in step or the final query would reference tables that were
            // never built.
            if (!string.IsNullOrEmpty(questionFilter))
            {

                sb.Length = 0;
                sb.AppendLine("if exists (select * from dbo.sysobjects where id = object_id('[" + ReportSessionId + "_" + currentUser.Trim() + "InterviewerQuestionStatTable]')) DROP TABLE [" + ReportSessionId + "_" + currentUser.Trim() + "InterviewerQuestionStatTable]; ");
                // Reads the response table, which carries its own Interviewer, ResultCode,
                // CallDate and CallHourMin columns. That is why every filter in this batch tests
                // RT columns rather than ST columns.
                sb.AppendLine("Select RT.Question, ");
                sb.AppendLine("       RC.ResultCodeRank, ");
                sb.AppendLine("       IT.InterviewerRank, ");
                if (reportRequest.Report.hasGroupByInterviewer)
                {
                    sb.AppendLine("       DT.DateRank, ");
                }
                // isnull maps missing answers to 0 before aggregating, so they count toward min
                // and avg. For example, answers 6, null and 9 give SumAnswer 15, MinAnswer 0,
                // MaxAnswer 9 and AvgAnswer 5.
                sb.AppendLine("       sum(isnull(RT.Answer,0)) as SumAnswer, ");
                sb.AppendLine("       min(isnull(RT.Answer,0)) as MinAnswer, ");
                sb.AppendLine("       max(isnull(RT.Answer,0)) as MaxAnswer, ");
                sb.AppendLine("       avg(isnull(RT.Answer,0)) as AvgAnswer ");
                sb.AppendLine("       Into [" + ReportSessionId + "_" + currentUser.Trim() + "InterviewerQuestionStatTable] ");
                sb.AppendLine("       From     " + reportingTempDBName + ".dbo." + TempResponseTableName + " RT ");
                sb.AppendLine("       join     " + reportingTempDBName + ".dbo." + TempInterviewerTableName + " IT   on  IT.InterviewerId = RT.Interviewer ");
                if (reportRequest.Report.hasGroupByInterviewer)
                {
                    sb.AppendLine("       join     " + reportingTempDBName + ".dbo." + TempDateTableName + " DT   on  DT.DateId = RT.CallDate ");
                }
                sb.AppendLine("       join     " + reportingTempDBName + ".dbo." + TempResultCodeTableName + " RC   on  RC.ResultCodeId = RT.ResultCode ");
                sb.AppendLine("       Where    1=1 ");
                sb.AppendLine("       --and      RT.ProjectId in (" + projectIdList + ") ");
                // Same exclusions and date and hour windows as the other batches, applied here to
                // the response rows themselves.
                if (InterviewerFilter != "") sb.AppendLine("       and      RT.Interviewer not in (" + InterviewerFilter + ") ");
                if (ResultCodeFilter != "") sb.AppendLine("       and      RT.ResultCode not in (" + ResultCodeFilter + ") ");
                if (fromDateFilter != "")
                {
                    if (toDateFilter != "")
                    {
                        sb.AppendLine("       and      RT.CallDate >= '" + fromDateFilter + "' ");
                        sb.AppendLine("       and      RT.CallDate <= '" + toDateFilter + "' ");
                    }
                    else
                    {
                        sb.AppendLine("       and      RT.CallDate >= '" + fromDateFilter + "' ");
                    }
                }
                else
                {
                    if (toDateFilter != "") sb.AppendLine("       and      RT.CallDate <= '" + toDateFilter + "' ");
                }
                if (FromTimeFilter != "")
                {
                    if (ToTimeFilter != "" && ToTimeFilter != "00:00")
                    {
                        sb.AppendLine("       and      RT.CallHourMin >= '" + FromTimeFilter + "' and RT.CallHourMin < '" + ToTimeFilter + "' ");
                    }
                    else
                    {
                        sb.AppendLine("       and      RT.CallHourMin >= '" + FromTimeFilter + "' ");
                    }
                }
                else
                {
                    if (ToTimeFilter != "" && ToTimeFilter != "00:00") sb.AppendLine("       and      RT.CallHourMin < '" + ToTimeFilter + "' ");
                }
                // Question is part of the Group by, so each (question, result code rank,
                // interviewer rank, optional date rank) becomes one row. The final query selects a
                // question's rows by matching Question against its text.
                sb.AppendLine("       Group by RT.Question, RC.ResultCodeRank, IT.InterviewerRank ");
                if (reportRequest.Report.hasGroupByInterviewer)
                {
                    sb.AppendLine("       ,DT.DateRank ");
                }
                Data.Reporting.Manager.CreateTempTable(sb.ToString(), reportingTempDBName);

            }

            sb.Length = 0;
            // Computes connection time per interviewer rank, and per date rank when the date
            // breakdown is on. It sums login-to-logout spans in seconds: datediff with ss counts
            // seconds, and each span is converted to bigint before summing.
            sb.AppendLine("if exists (select * from dbo.sysobjects where id = object_id('[" + ReportSessionId + "_" + currentUser.Trim() + "InterviewerConnTimeTable]')) DROP TABLE [" + ReportSessionId + "_" + currentUser.Trim() + "InterviewerConnTimeTable]; ");
            sb.AppendLine("Select IT.InterviewerRank, ");
            if (reportRequest.Report.hasGroupByInterviewer)
            {
                sb.AppendLine("       DT.DateRank, ");
            }
            sb.AppendLine("       sum(convert(bigint,datediff(ss,");

            // With a from-time set, a session that logged in earlier is counted from
            // FromTimeFilter on its login date instead of its real login. substring(…,1,5)
            // compares only the leading HH:MM part of the time text. For example, a 07:30 login
            // with from '08:00' starts at 08:00.
            if (FromTimeFilter != "")
            {
                sb.AppendLine("           Case when substring(CT.LoginTime,1,5) >= '" + FromTimeFilter + "' ");
                // LoginDate and LoginTime are joined with a space and parsed with style 101, the
                // mm/dd/yyyy form. The stored date text must therefore follow that form for the
                // conversion to succeed.
                sb.AppendLine("                     then convert(datetime,CT.LoginDate + ' ' + CT.LoginTime,101) ");
                sb.AppendLine("                when substring(CT.LoginTime,1,5) < '" + FromTimeFilter + "' ");
                sb.AppendLine("                     then convert(datetime,CT.LoginDate + ' " + FromTimeFilter + "',101) end ");
            }
            else
            {
                sb.AppendLine("           convert(datetime,CT.LoginDate + ' ' + CT.LoginTime,101) ");
            }
            sb.AppendLine("           , ");
            if (ToTimeFilter != "")
            {
                // With a to-time set, a session whose logout is at or after ToTimeFilter ends at
                // ToTimeFilter on its logout date. Combined with the start clipping, a session
                // from 07:30 to 17:45 with window 08:00–17:00 counts 08:00 to 17:00, which is
                // 32400 seconds.
                sb.AppendLine("           Case when substring(CT.LogoutTime,1,5) < '" + ToTimeFilter + "' ");
                sb.AppendLine("                     then convert(datetime,CT.LogoutDate + ' ' + CT.LogoutTime,101) ");
                sb.AppendLine("                when substring(CT.LogoutTime,1,5) >= '" + ToTimeFilter + "' ");
                sb.AppendLine("                     then convert(datetime,CT.LogoutDate + ' " + ToTimeFilter + "',101) end ");

            }
            else
            {
                sb.AppendLine("           convert(datetime,CT.LogoutDate + ' ' + CT.LogoutTime,101) ");
            }

            // Closes datediff, convert and sum in that order, so the result is one bigint total of
            // seconds per group.
            sb.AppendLine("          ))) as ConnTime ");
            sb.AppendLine("       Into [" + ReportSessionId + "_" + currentUser.Trim() + "InterviewerConnTimeTable] ");
            // This batch has no statistic or respondent join. Connection time comes straight from
            // the connection-time table, joined to the interviewer table for ranks and, with the
            // date breakdown, to the date table on LoginDate.
            sb.AppendLine("       From    " + reportingTempDBName + ".dbo." + TempConnTimeTableName + " CT ");
            sb.AppendLine("       join     " + reportingTempDBName + ".dbo." + TempInterviewerTableName + " IT    on  IT.InterviewerId = CT.Interviewer ");
            if (reportRequest.Report.hasGroupByInterviewer)
            {
                sb.AppendLine("       join     " + reportingTempDBName + ".dbo." + TempDateTableName + " DT   on  DT.DateId = CT.LoginDate ");
            }
            sb.AppendLine("       Where    1=1 ");
            // Sessions are kept or dropped by LoginDate against the date range, using the same
            // four cases as the other batches.
            if (fromDateFilter != "")
            {
                if (toDateFilter != "")
                {
                    sb.AppendLine("       and      CT.LoginDate >= '" + fromDateFilter + "' ");
                    sb.AppendLine("       and      CT.LoginDate <= '" + toDateFilter + "' ");
                }
                else
                {
                    sb.AppendLine("       and      CT.LoginDate >= '" + fromDateFilter + "' ");
                }
            }
            else
            {
                if (toDateFilter != "") sb.AppendLine("       and      CT.LoginDate <= '" + toDateFilter + "' ");
            }
            // Keeps sessions that overlap the hour window: those that log in before the to-time
            // and log out at or after the from-time. For a window starting 08:00, a 06:00–07:45
            // session is dropped, while a 07:30–09:00 session is kept and clipped by the CASE
            // expressions above.
            if (FromTimeFilter != "")
            {
                if (ToTimeFilter != "" && ToTimeFilter != "00:00")
                {
                    sb.AppendLine("       and      substring(CT.Logintime,1,5) < '" + ToTimeFilter + "' and substring(CT.Logouttime,1,5) >= '" + FromTimeFilter + "' ");
                }
                else
                {
                    sb.AppendLine("       and      substring(CT.Logouttime,1,5) >= '" + FromTimeFilter + "' ");
                }
            }
            else
            {
                if (ToTimeFilter != "" && ToTimeFilter != "00:00") sb.AppendLine("       and      substring(CT.Logintime,1,5) < '" + ToTimeFilter + "' ");
            }
            sb.AppendLine("       Group by IT.InterviewerRank ");
            if (reportRequest.Report.hasGroupByInterviewer)
            {
                sb.AppendLine("                ,DT.DateRank ");
            }
            Data.Reporting.Manager.CreateTempTable(sb.ToString(), reportingTempDBName);

            sb.Length = 0;
            // Totals per interviewer rank (and date rank) across all result codes, including pause
            // and wait time. The final query reads PauseTime, WaitTime and SumOfAllTimes from this
            // table even when result codes are in the layout, so those values repeat on every
            // result code row of an interviewer.
            sb.AppendLine("if exists (select * from dbo.sysobjects where id = object_id('[" + ReportSessionId + "_" + currentUser.Trim() + "InterviewerTotalCallsTable]')) DROP TABLE [" + ReportSessionId + "_" + currentUser.Trim() + "InterviewerTotalCallsTable]; ");
            sb.AppendLine("Select IT.InterviewerRank, ");
            if (reportRequest.Report.hasGroupByInterviewer)
            {
                sb.AppendLine("       DT.DateRank, ");
            }
            sb.AppendLine("       sum(isnull(ST.CallTime,0)) as CallTime, ");
            sb.AppendLine("       sum(isnull(ST.PauseTime,0)) as PauseTime, ");
            sb.AppendLine("       sum(isnull(ST.WaitTime,0)) as WaitTime, ");
            // Adds the three times of each call before summing, with nulls as 0. For example, a
            // call with CallTime 120, PauseTime null and WaitTime 30 contributes 150. Without
            // isnull the whole expression would be NULL and that call would add nothing.
            sb.AppendLine("       sum(isnull(ST.CallTime,0) + isnull(ST.PauseTime,0) + isnull(ST.WaitTime,0)) as SumOfAllTimes, ");
            sb.AppendLine("       convert(bigint,Count (*)) as NbCalls ");
            sb.AppendLine("Into [" + ReportSessionId + "_" + currentUser.Trim() + "InterviewerTotalCallsTable] ");
            sb.AppendLine("       From     " + reportingTempDBName + ".dbo." + TempStatisticTableName + " ST ");
            sb.AppendLine("       join     " + reportingTempDBName + ".dbo." + TempRespondentTableName + " RT     on  RT.ResRespondent = ST.Respondent");
            sb.AppendLine("                                                                           and RT.ProjectId = ST.ProjectId");
            sb.AppendLine("       join     " + reportingTempDBName + ".dbo." + TempInterviewerTableName + " IT    on  IT.InterviewerId = ST.Interviewer ");
            if (reportRequest.Report.hasGroupByInterviewer)
            {
                sb.AppendLine("       join     " + reportingTempDBName + ".dbo." + TempDateTableName + " DT   on  DT.DateId = ST.CallDate ");
            }
            sb.AppendLine("       Where    1=1 ");
            sb.AppendLine("       --and      ST.ProjectId in (" + projectIdList + ") ");
            if (InterviewerFilter != "") sb.AppendLine("       and      ST.Interviewer not in (" + InterviewerFilter + ") ");
            if (ResultCodeFilter != "") sb.AppendLine("       and      ST.ResultCode not in (" + ResultCodeFilter + ") ");
            if (fromDateFilter != "")
            {
                if (toDateFilter != "")
                {
                    sb.AppendLine("       and      ST.CallDate >= '" + fromDateFilter + "' ");
                    sb.AppendLine("       and      ST.CallDate <= '" + toDateFilter + "' ");
                }
                else
                {
                    sb.AppendLine("       and      ST.CallDate >= '" + fromDateFilter + "' ");
                }
            }
            else
            {
                if (toDateFilter != "") sb.AppendLine("       and      ST.CallDate <= '" + toDateFilter + "' ");
            }
            if (FromTimeFilter != "")
            {
                if (ToTimeFilter != "" && ToTimeFilter != "00:00")
                {
                    sb.AppendLine("       and      ST.CallHourMin >= '" + FromTimeFilter + "' and ST.CallHourMin < '" + ToTimeFilter + "' ");
                }
                else
                {
                    sb.AppendLine("       and      ST.CallHourMin >= '" + FromTimeFilter + "' ");
                }
            }
            else
            {
                if (ToTimeFilter != "" && ToTimeFilter != "00:00") sb.AppendLine("       and      ST.CallHourMin < '" + ToTimeFilter + "' ");
            }
            sb.AppendLine("       Group by IT.InterviewerRank ");
            if (reportRequest.Report.hasGroupByInterviewer)
            {
                sb.AppendLine("       ,DT.DateRank ");
            }
            Data.Reporting.Manager.CreateTempTable(sb.ToString(), reportingTempDBName);

            sb.Length = 0;
            // Respondent totals per interviewer rank (and date rank) across all result codes. It
            // uses the same call-number pairing, inner joins and filters as the per-result-code
            // respondent table.
            sb.AppendLine("if exists (select * from dbo.sysobjects where id = object_id('[" + ReportSessionId + "_" + currentUser.Trim() + "InterviewerTotalRespondentsTable]')) DROP TABLE [" + ReportSessionId + "_" + currentUser.Trim() + "InterviewerTotalRespondentsTable]; ");
            sb.AppendLine("Select IT.InterviewerRank, ");
            if (reportRequest.Report.hasGroupByInterviewer)
            {
                sb.AppendLine("       DT.DateRank, ");
            }
            sb.AppendLine("       convert(bigint,Count (*)) as NbRespondents, ");
            sb.AppendLine("       sum(isnull(RT.CaseCallTime,0)) as CaseCallTime, ");
            sb.AppendLine("       sum(isnull(RT.ResCallCount,0)) as CaseCallCount ");
            sb.AppendLine("       Into [" + ReportSessionId + "_" + currentUser.Trim() + "InterviewerTotalRespondentsTable] ");
            sb.AppendLine("       From    " + reportingTempDBName + ".dbo." + TempRespondentTableName + " RT ");
            sb.AppendLine("       join    " + reportingTempDBName + ".dbo." + TempStatisticTableName + " ST     on  ST.Respondent = RT.ResRespondent ");
            sb.AppendLine("                                                                         and ST.CallNumber = RT.ResCallCount ");
            sb.AppendLine("                                                                         and ST.ProjectId = RT.ProjectId");
            sb.AppendLine("       join    " + reportingTempDBName + ".dbo." + TempInterviewerTableName + " IT   on  IT.InterviewerId = ST.Interviewer ");
            if (reportRequest.Report.hasGroupByInterviewer)
            {
                sb.AppendLine("       join     " + reportingTempDBName + ".dbo." + TempDateTableName + " DT   on  DT.DateId = ST.CallDate ");
            }
            sb.AppendLine("       Where    1=1 ");
            sb.AppendLine("       --and      ST.ProjectId in (" + projectIdList + ") ");
            if (InterviewerFilter != "") sb.AppendLine("       and      ST.Interviewer not in (" + InterviewerFilter + ") ");
            if (ResultCodeFilter != "") sb.AppendLine("       and      RT.ResCodeResult not in (" + ResultCodeFilter + ") ");
            if (fromDateFilter != "")
            {
                if (toDateFilter != "")
                {
                    sb.AppendLine("       and      ST.CallDate >= '" + fromDateFilter + "' ");
                    sb.AppendLine("       and      ST.CallDate <= '" + toDateFilter + "' ");
                }
                else
                {

                    sb.AppendLine("       and      ST.CallDate >= '" + fromDateFilter + "' ");
                }
            }
            else
            {
                if (toDateFilter != "") sb.AppendLine("       and      ST.CallDate <= '" + toDateFilter + "' ");
            }
            if (FromTimeFilter != "")
            {
                if (ToTimeFilter != "" && ToTimeFilter != "00:00")
                {
                    sb.AppendLine("       and      ST.CallHourMin >= '" + FromTimeFilter + "' and ST.CallHourMin < '" + ToTimeFilter + "' ");
                }
                else
                {
                    sb.AppendLine("       and      ST.CallHourMin >= '" + FromTimeFilter + "' ");
                }
            }
            else
            {
                if (ToTimeFilter != "" && ToTimeFilter != "00:00") sb.AppendLine("       and      ST.CallHourMin < '" + ToTimeFilter + "' ");
            }
            sb.AppendLine("       Group by IT.InterviewerRank ");
            if (reportRequest.Report.hasGroupByInterviewer)
            {
                sb.AppendLine("       ,DT.DateRank ");
            }
            Data.Reporting.Manager.CreateTempTable(sb.ToString(), reportingTempDBName);

            // The per-interviewer question totals are built only under the same questionFilter
            // test as the question columns and joins in the final query.
            if (!string.IsNullOrEmpty(questionFilter))
            {

                sb.Length = 0;
                sb.AppendLine("if exists (select * from dbo.sysobjects where id = object_id('[" + ReportSessionId + "_" + currentUser.Trim() + "InterviewerTotalQuestionStatTable]')) DROP TABLE [" + ReportSessionId + "_" + currentUser.Trim() + "InterviewerTotalQuestionStatTable]; ");
                // Per-question answer statistics per interviewer rank (and date rank) across all
                // result codes. The final query reads them through the TQk aliases.
                sb.AppendLine("Select RT.Question, ");
                sb.AppendLine("       IT.InterviewerRank, ");
                if (reportRequest.Report.hasGroupByInterviewer)
                {
                    sb.AppendLine("       DT.DateRank, ");
                }
                sb.AppendLine("       sum(isnull(RT.Answer,0)) as SumAnswer, ");
                sb.AppendLine("       min(isnull(RT.Answer,0)) as MinAnswer, ");
                sb.AppendLine("       max(isnull(RT.Answer,0)) as MaxAnswer, ");
                sb.AppendLine("       avg(isnull(RT.Answer,0)) as AvgAnswer ");
                sb.AppendLine("       Into [" + ReportSessionId + "_" + currentUser.Trim() + "InterviewerTotalQuestionStatTable] ");
                sb.AppendLine("       From    " + reportingTempDBName + ".dbo." + TempResponseTableName + " RT ");
                sb.AppendLine("       join    " + reportingTempDBName + ".dbo." + TempInterviewerTableName + " IT   on  IT.InterviewerId = RT.Interviewer ");
                if (reportRequest.Report.hasGroupByInterviewer)
                {
                    sb.AppendLine("       join     " + reportingTempDBName + ".dbo." + TempDateTableName + " DT   on  DT.DateId = RT.CallDate ");
                }
                sb.AppendLine("       Where    1=1 ");
                sb.AppendLine("       --and      RT.ProjectId in (" + projectIdList + ") ");
                if (InterviewerFilter != "") sb.AppendLine("       and      RT.Interviewer not in (" + InterviewerFilter + ") ");
                if (ResultCodeFilter != "") sb.AppendLine("       and      RT.ResultCode not in (" + ResultCodeFilter + ") ");
                if (fromDateFilter != "")
                {
                    if (toDateFilter != "")
                    {
                        sb.AppendLine("       and      RT.CallDate >= '" + fromDateFilter + "' ");
                        sb.AppendLine("       and      RT.CallDate <= '" + toDateFilter + "' ");
                    }
                    else
                    {
                        sb.AppendLine("       and      RT.CallDate >= '" + fromDateFilter + "' ");
                    }
                }
                else
                {
                    if (toDateFilter != "") sb.AppendLine("       and      RT.CallDate <= '" + toDateFilter + "' ");
                }
                if (FromTimeFilter != "")
                {
                    if (ToTimeFilter != "" && ToTimeFilter != "00:00")
                    {
                        sb.AppendLine("       and      RT.CallHourMin >= '" + FromTimeFilter + "' and RT.CallHourMin < '" + ToTimeFilter + "' ");
                    }
                    else
                    {
                        sb.AppendLine("       and      RT.CallHourMin >= '" + FromTimeFilter + "' ");
                    }
                }
                else
                {
                    if (ToTimeFilter != "" && ToTimeFilter != "00:00") sb.AppendLine("       and      RT.CallHourMin < '" + ToTimeFilter + "' ");
                }
                sb.AppendLine("       Group by RT.Question, IT.InterviewerRank ");
                if (reportRequest.Report.hasGroupByInterviewer)
                {
                    sb.AppendLine("       ,DT.DateRank ");
                }
                Data.Reporting.Manager.CreateTempTable(sb.ToString(), reportingTempDBName);

            }

            sb.Length = 0;
            // Wrap-up time per interviewer rank (and date rank), read from the wrap-up table. The
            // date and hour windows are applied to WUDate and WUHourMin instead of call date and
            // hour. Besides those windows, only the interviewer exclusion is added.
            sb.AppendLine("if exists (select * from dbo.sysobjects where id = object_id('[" + ReportSessionId + "_" + currentUser.Trim() + "InterviewerTotalWrapUpTimeTable]')) DROP TABLE [" + ReportSessionId + "_" + currentUser.Trim() + "InterviewerTotalWrapUpTimeTable]; ");
            sb.AppendLine("Select IT.InterviewerRank, ");
            if (reportRequest.Report.hasGroupByInterviewer)
            {
                sb.AppendLine("       DT.DateRank, ");
            }
            sb.AppendLine("       sum(isnull(AA.WrapUpTime,0)) as WrapUpTime ");
            sb.AppendLine("       Into [" + ReportSessionId + "_" + currentUser.Trim() + "InterviewerTotalWrapUpTimeTable] ");
            sb.AppendLine("       From    " + reportingTempDBName + ".dbo." + TempWrapUpTimeTableName + " AA ");
            sb.AppendLine("       join    " + reportingTempDBName + ".dbo." + TempInterviewerTableName + " IT   on  IT.InterviewerId = AA.Interviewer ");
            if (reportRequest.Report.hasGroupByInterviewer)
            {
                sb.AppendLine("       join     " + reportingTempDBName + ".dbo." + TempDateTableName + " DT   on  DT.DateId = AA.WUDate ");
            }
            sb.AppendLine("       Where    1=1 ");
            sb.AppendLine("       --and      AA.ProjectId in (" + projectIdList + ") ");
            if (InterviewerFilter != "") sb.AppendLine("       and      AA.Interviewer not in (" + InterviewerFilter + ") ");
            if (fromDateFilter != "")
            {
                if (toDateFilter != "")
                {
                    sb.AppendLine("       and      AA.WUDate >= '" + fromDateFilter + "' ");
                    sb.AppendLine("       and      AA.WUDate <= '" + toDateFilter + "' ");
                }
                else
                {
                    sb.AppendLine("       and      AA.WUDate >= '" + fromDateFilter + "' ");
                }
            }
            else
            {
                if (toDateFilter != "") sb.AppendLine("       and      AA.WUDate <= '" + toDateFilter + "' ");
            }
            if (FromTimeFilter != "")
            {
                if (ToTimeFilter != "" && ToTimeFilter != "00:00")
                {
                    sb.AppendLine("       and      AA.WUHourMin >= '" + FromTimeFilter + "' and AA.WUHourMin < '" + ToTimeFilter + "' ");
                }
                else
                {
                    sb.AppendLine("       and      AA.WUHourMin >= '" + FromTimeFilter + "' ");
                }
            }
            else
            {
                if (ToTimeFilter != "" && ToTimeFilter != "00:00") sb.AppendLine("       and      AA.WUHourMin < '" + ToTimeFilter + "' ");
            }
            sb.AppendLine("       Group by IT.InterviewerRank ");
            if (reportRequest.Report.hasGroupByInterviewer)
            {
                sb.AppendLine("       ,DT.DateRank ");
            }
            Data.Reporting.Manager.CreateTempTable(sb.ToString(), reportingTempDBName);

            sb.Length = 0;
            // Calls and call time per result code rank across all interviewers and dates. Here the
            // call's own ST.ResultCode is matched to the result code table. The final query uses
            // this table for the result-code total columns that end in RC.
            sb.AppendLine("if exists (select * from dbo.sysobjects where id = object_id('[" + ReportSessionId + "_" + currentUser.Trim() + "InterviewerTotalCallsRCTable]')) DROP TABLE [" + ReportSessionId + "_" + currentUser.Trim() + "InterviewerTotalCallsRCTable]; ");
            sb.AppendLine("Select RC.ResultCodeRank, ");
            sb.AppendLine("       sum(isnull(ST.CallTime,0)) as CallTime, ");
            sb.AppendLine("       convert(bigint,Count (*)) as NbCalls ");
            sb.AppendLine("       Into [" + ReportSessionId + "_" + currentUser.Trim() + "InterviewerTotalCallsRCTable] ");
            sb.AppendLine("       From     " + reportingTempDBName + ".dbo." + TempStatisticTableName + " ST ");
            sb.AppendLine("       join     " + reportingTempDBName + ".dbo." + TempRespondentTableName + " RT    on  RT.ResRespondent = ST.Respondent");
            sb.AppendLine("                                                                          and RT.ProjectId = ST.ProjectId");
            sb.AppendLine("       join    " + reportingTempDBName + ".dbo." + TempResultCodeTableName + " RC     on  RC.ResultCodeId = ST.ResultCode ");
            sb.AppendLine("       Where    1=1 ");
            sb.AppendLine("       --and      ST.ProjectId in (" + projectIdList + ") ");
            if (InterviewerFilter != "") sb.AppendLine("       and      ST.Interviewer not in (" + InterviewerFilter + ") ");
            if (ResultCodeFilter != "") sb.AppendLine("       and      ST.ResultCode not in (" + ResultCodeFilter + ") ");
            if (fromDateFilter != "")
            {
                if (toDateFilter != "")
                {
                    sb.AppendLine("       and      ST.CallDate >= '" + fromDateFilter + "' ");
                    sb.AppendLine("       and      ST.CallDate <= '" + toDateFilter + "' ");
                }
                else
                {
                    sb.AppendLine("       and      ST.CallDate >= '" + fromDateFilter + "' ");
                }
            }
            else
            {
                if (toDateFilter != "") sb.AppendLine("       and      ST.CallDate <= '" + toDateFilter + "' ");
            }
            if (FromTimeFilter != "")
            {
                if (ToTimeFilter != "" && ToTimeFilter != "00:00")
                {
                    sb.AppendLine("       and      ST.CallHourMin >= '" + FromTimeFilter + "' and ST.CallHourMin < '" + ToTimeFilter + "' ");
                }
                else
                {
                    sb.AppendLine("       and      ST.CallHourMin >= '" + FromTimeFilter + "' ");
                }
            }
            else
            {
                if (ToTimeFilter != "" && ToTimeFilter != "00:00") sb.AppendLine("       and      ST.CallHourMin < '" + ToTimeFilter + "' ");
            }
            sb.AppendLine("       Group by RC.ResultCodeRank ");
            Data.Reporting.Manager.CreateTempTable(sb.ToString(), reportingTempDBName);

            sb.Length = 0;
            // Respondents per result code rank across all interviewers and dates, grouped by the
            // respondent's ResCodeResult. It uses the same call-number pairing as the other
            // respondent tables.
            sb.AppendLine("if exists (select * from dbo.sysobjects where id = object_id('[" + ReportSessionId + "_" + currentUser.Trim() + "InterviewerTotalRespondentsRCTable]')) DROP TABLE [" + ReportSessionId + "_" + currentUser.Trim() + "InterviewerTotalRespondentsRCTable]; ");
            sb.AppendLine("Select RC.ResultCodeRank, ");
            sb.AppendLine("       convert(bigint,Count (*)) as NbRespondents, ");
            sb.AppendLine("       sum(isnull(RT.CaseCallTime,0)) as CaseCallTime, ");
            sb.AppendLine("       sum(isnull(RT.ResCallCount,0)) as CaseCallCount ");
            sb.AppendLine("       Into [" + ReportSessionId + "_" + currentUser.Trim() + "InterviewerTotalRespondentsRCTable] ");
            sb.AppendLine("       From    " + reportingTempDBName + ".dbo." + TempRespondentTableName + " RT ");
            sb.AppendLine("       join    " + reportingTempDBName + ".dbo." + TempStatisticTableName + " ST      on  ST.Respondent = RT.ResRespondent ");
            sb.AppendLine("                                                                          and ST.CallNumber = RT.ResCallCount ");
            sb.AppendLine("                                                                          and ST.ProjectId = RT.ProjectId");
            sb.AppendLine("       join    " + reportingTempDBName + ".dbo." + TempResultCodeTableName + " RC     on  RC.ResultCodeId = RT.ResCodeResult ");
            sb.AppendLine("       Where    1=1 ");
            sb.AppendLine("       --and      ST.ProjectId in (" + projectIdList + ") ");
            if (InterviewerFilter != "") sb.AppendLine("       and      ST.Interviewer not in (" + InterviewerFilter + ") ");
            if (ResultCodeFilter != "") sb.AppendLine("       and      RT.ResCodeResult not in (" + ResultCodeFilter + ") ");
            if (fromDateFilter != "")
            {
                if (toDateFilter != "")
                {
                    sb.AppendLine("       and      ST.CallDate >= '" + fromDateFilter + "' ");
                    sb.AppendLine("       and      ST.CallDate <= '" + toDateFilter + "' ");
                }
                else
                {
                    sb.AppendLine("       and      ST.CallDate >= '" + fromDateFilter + "' ");
                }
            }
            else
            {
                if (toDateFilter != "") sb.AppendLine("       and      ST.CallDate <= '" + toDateFilter + "' ");
            }
            if (FromTimeFilter != "")
            {
                if (ToTimeFilter != "" && ToTimeFilter != "00:00")
                {
                    sb.AppendLine("       and      ST.CallHourMin >= '" + FromTimeFilter + "' and ST.CallHourMin < '" + ToTimeFilter + "' ");
                }
                else
                {
                    sb.AppendLine("       and      ST.CallHourMin >= '" + FromTimeFilter + "' ");
                }
            }
            else
            {
                if (ToTimeFilter != "" && ToTimeFilter != "00:00") sb.AppendLine("       and      ST.CallHourMin < '" + ToTimeFilter + "' ");
            }
            sb.AppendLine("       Group by RC.ResultCodeRank ");
            Data.Reporting.Manager.CreateTempTable(sb.ToString(), reportingTempDBName);

            if (!string.IsNullOrEmpty(questionFilter))
            {

                sb.Length = 0;
                // Per-question answer statistics per result code rank across all interviewers. The
                // final query reads them through the TQkRC aliases.
                sb.AppendLine("if exists (select * from dbo.sysobjects where id = object_id('[" + ReportSessionId + "_" + currentUser.Trim() + "InterviewerTotalQuestionStatRCTable]')) DROP TABLE [" + ReportSessionId + "_" + currentUser.Trim() + "InterviewerTotalQuestionStatRCTable]; ");
                sb.AppendLine("Select RT.Question, ");
                sb.AppendLine("       RC.ResultCodeRank, ");
                sb.AppendLine("       sum(isnull(RT.Answer,0)) as SumAnswer, ");
                sb.AppendLine("       min(isnull(RT.Answer,0)) as MinAnswer, ");
                sb.AppendLine("       max(isnull(RT.Answer,0)) as MaxAnswer, ");
                sb.AppendLine("       avg(isnull(RT.Answer,0)) as AvgAnswer ");
                sb.AppendLine("       Into [" + ReportSessionId + "_" + currentUser.Trim() + "InterviewerTotalQuestionStatRCTable] ");
                sb.AppendLine("       From    " + reportingTempDBName + ".dbo." + TempResponseTableName + " RT ");
                sb.AppendLine("       join    " + reportingTempDBName + ".dbo." + TempResultCodeTableName + " RC     on  RC.ResultCodeId = RT.ResultCode ");
                sb.AppendLine("       Where    1=1 ");
                sb.AppendLine("       --and      RT.ProjectId in (" + projectIdList + ") ");
                if (InterviewerFilter != "") sb.AppendLine("       and      RT.Interviewer not in (" + InterviewerFilter + ") ");
                if (ResultCodeFilter != "") sb.AppendLine("       and      RT.ResultCode not in (" + ResultCodeFilter + ") ");
                if (fromDateFilter != "")
                {
                    if (toDateFilter != "")
                    {
                        sb.AppendLine("       and      RT.CallDate >= '" + fromDateFilter + "' ");
                        sb.AppendLine("       and      RT.CallDate <= '" + toDateFilter + "' ");
                    }
                    else
                    {
                        sb.AppendLine("       and      RT.CallDate >= '" + fromDateFilter + "' ");
                    }
                }
                else
                {
                    if (toDateFilter != "") sb.AppendLine("       and      RT.CallDate <= '" + toDateFilter + "' ");
                }
                if (FromTimeFilter != "")
                {
                    if (ToTimeFilter != "" && ToTimeFilter != "00:00")
                    {
                        sb.AppendLine("       and      RT.CallHourMin >= '" + FromTimeFilter + "' and RT.CallHourMin < '" + ToTimeFilter + "' ");
                    }
                    else
                    {
                        sb.AppendLine("       and      RT.CallHourMin >= '" + FromTimeFilter + "' ");
                    }
                }
                else
                {
                    if (ToTimeFilter != "" && ToTimeFilter != "00:00") sb.AppendLine("       and      RT.CallHourMin < '" + ToTimeFilter + "' ");
                }
                sb.AppendLine("       Group by RT.Question, RC.ResultCodeRank ");
                Data.Reporting.Manager.CreateTempTable(sb.ToString(), reportingTempDBName);

            }

            sb.Length = 0;
            // This aggregate has no Group by, so it returns exactly one row of overall call
            // totals. The final query reads it only through scalar subqueries.
            sb.AppendLine("if exists (select * from dbo.sysobjects where id = object_id('[" + ReportSessionId + "_" + currentUser.Trim() + "InterviewerGrandTotalCallsTable]')) DROP TABLE [" + ReportSessionId + "_" + currentUser.Trim() + "InterviewerGrandTotalCallsTable]; ");
            sb.AppendLine("Select sum(isnull(ST.CallTime,0)) as CallTime, ");
            sb.AppendLine("       sum(isnull(ST.PauseTime,0)) as PauseTime, ");
            sb.AppendLine("       sum(isnull(ST.WaitTime,0)) as WaitTime, ");
            sb.AppendLine("       sum(isnull(ST.CallTime,0) + isnull(ST.PauseTime,0) + isnull(ST.WaitTime,0)) as SumOfAllTimes, ");
            sb.AppendLine("       convert(bigint,Count (*)) as NbCalls ");
            sb.AppendLine("Into [" + ReportSessionId + "_" + currentUser.Trim() + "InterviewerGrandTotalCallsTable] ");
            sb.AppendLine("       From     " + reportingTempDBName + ".dbo." + TempStatisticTableName + " ST ");
            sb.AppendLine("       join     " + reportingTempDBName + ".dbo." + TempRespondentTableName + " RT     on  RT.ResRespondent = ST.Respondent");
            sb.AppendLine("                                                                           and RT.ProjectId = ST.ProjectId");
            sb.AppendLine("       Where    1=1 ");
            sb.AppendLine("       --and      ST.ProjectId in (" + projectIdList + ") ");
            if (InterviewerFilter != "") sb.AppendLine("       and      ST.Interviewer not in (" + InterviewerFilter + ") ");
            if (ResultCodeFilter != "") sb.AppendLine("       and      ST.ResultCode not in (" + ResultCodeFilter + ") ");
            if (fromDateFilter != "")
            {
                if (toDateFilter != "")
                {
                    sb.AppendLine("       and      ST.CallDate >= '" + fromDateFilter + "' ");
                    sb.AppendLine("       and      ST.CallDate <= '" + toDateFilter + "' ");
                }
                else
                {
                    sb.AppendLine("       and      ST.CallDate >= '" + fromDateFilter + "' ");
                }
            }
            else
            {
                if (toDateFilter != "") sb.AppendLine("       and      ST.CallDate <= '" + toDateFilter + "' ");
            }
            if (FromTimeFilter != "")
            {
                if (ToTimeFilter != "" && ToTimeFilter != "00:00")
                {
                    sb.AppendLine("       and      ST.CallHourMin >= '" + FromTimeFilter + "' and ST.CallHourMin < '" + ToTimeFilter + "' ");
                }
                else
                {
                    sb.AppendLine("       and      ST.CallHourMin >= '" + FromTimeFilter + "' ");
                }
            }
            else
            {
                if (ToTimeFilter != "" && ToTimeFilter != "00:00") sb.AppendLine("       and      ST.CallHourMin < '" + ToTimeFilter + "' ");
            }
            Data.Reporting.Manager.CreateTempTable(sb.ToString(), reportingTempDBName);

            sb.Length = 0;
            // Single-row overall respondent totals, built with the same call-number pairing and
            // filters as the per-interviewer respondent tables.
            sb.AppendLine("if exists (select * from dbo.sysobjects where id = object_id('[" + ReportSessionId + "_" + currentUser.Trim() + "InterviewerGrandTotalRespondentsTable]')) DROP TABLE [" + ReportSessionId + "_" + currentUser.Trim() + "InterviewerGrandTotalRespondentsTable]; ");
            sb.AppendLine("Select convert(bigint,Count (*)) as NbRespondents, ");
            sb.AppendLine("       sum(isnull(RT.CaseCallTime,0)) as CaseCallTime, ");
            sb.AppendLine("       sum(isnull(RT.ResCallCount,0)) as CaseCallCount ");
            sb.AppendLine("       Into [" + ReportSessionId + "_" + currentUser.Trim() + "InterviewerGrandTotalRespondentsTable] ");
            sb.AppendLine("       From    " + reportingTempDBName + ".dbo." + TempRespondentTableName + " RT ");
            sb.AppendLine("       join    " + reportingTempDBName + ".dbo." + TempStatisticTableName + " ST     on  ST.Respondent = RT.ResRespondent ");
            sb.AppendLine("                                                                         and ST.CallNumber = RT.ResCallCount ");
            sb.AppendLine("                                                                         and ST.ProjectId = RT.ProjectId");
            sb.AppendLine("       Where    1=1 ");
            sb.AppendLine("       --and      ST.ProjectId in (" + projectIdList + ") ");
            if (InterviewerFilter != "") sb.AppendLine("       and      ST.Interviewer not in (" + InterviewerFilter + ") ");
            if (ResultCodeFilter != "") sb.AppendLine("       and      RT.ResCodeResult not in (" + ResultCodeFilter + ") ");
            if (fromDateFilter != "")
            {
                if (toDateFilter != "")
                {
                    sb.AppendLine("       and      ST.CallDate >= '" + fromDateFilter + "' ");
                    sb.AppendLine("       and      ST.CallDate <= '" + toDateFilter + "' ");
                }
                else
                {
                    sb.AppendLine("       and      ST.CallDate >= '" + fromDateFilter + "' ");
                }
            }
            else
            {
                if (toDateFilter != "") sb.AppendLine("       and      ST.CallDate <= '" + toDateFilter + "' ");
            }
            if (FromTimeFilter != "")
            {
                if (ToTimeFilter != "" && ToTimeFilter != "00:00")
                {
                    sb.AppendLine("       and      ST.CallHourMin >= '" + FromTimeFilter + "' and ST.CallHourMin < '" + ToTimeFilter + "' ");
                }
                else
                {
                    sb.AppendLine("       and      ST.CallHourMin >= '" + FromTimeFilter + "' ");
                }
            }
            else
            {
                if (ToTimeFilter != "" && ToTimeFilter != "00:00") sb.AppendLine("       and      ST.CallHourMin < '" + ToTimeFilter + "' ");
            }
            Data.Reporting.Manager.CreateTempTable(sb.ToString(), reportingTempDBName);

            if (!string.IsNullOrEmpty(questionFilter))
            {

                sb.Length = 0;
                // One row per question holding the overall answer statistics. The final query
                // selects each question's row by its text.
                sb.AppendLine("if exists (select * from dbo.sysobjects where id = object_id('[" + ReportSessionId + "_" + currentUser.Trim() + "InterviewerGrandTotalQuestionStatTable]')) DROP TABLE [" + ReportSessionId + "_" + currentUser.Trim() + "InterviewerGrandTotalQuestionStatTable]; ");
                sb.AppendLine("Select RT.Question, ");
                sb.AppendLine("       sum(isnull(RT.Answer,0)) as SumAnswer, ");
                sb.AppendLine("       min(isnull(RT.Answer,0)) as MinAnswer, ");
                sb.AppendLine("       max(isnull(RT.Answer,0)) as MaxAnswer, ");
                sb.AppendLine("       avg(isnull(RT.Answer,0)) as AvgAnswer ");
                sb.AppendLine("       Into [" + ReportSessionId + "_" + currentUser.Trim() + "InterviewerGrandTotalQuestionStatTable] ");
                sb.AppendLine("       From    " + reportingTempDBName + ".dbo." + TempResponseTableName + " RT ");
                sb.AppendLine("       Where    1=1 ");
                sb.AppendLine("       --and      RT.ProjectId in (" + projectIdList + ") ");
                if (InterviewerFilter != "") sb.AppendLine("       and      RT.Interviewer not in (" + InterviewerFilter + ") ");
                if (ResultCodeFilter != "") sb.AppendLine("       and      RT.ResultCode not in (" + ResultCodeFilter + ") ");
                if (fromDateFilter != "")
                {
                    if (toDateFilter != "")
                    {
                        sb.AppendLine("       and      RT.CallDate >= '" + fromDateFilter + "' ");
                        sb.AppendLine("       and      RT.CallDate <= '" + toDateFilter + "' ");
                    }
                    else
                    {
                        sb.AppendLine("       and      RT.CallDate >= '" + fromDateFilter + "' ");
                    }
                }
                else
                {
                    if (toDateFilter != "") sb.AppendLine("       and      RT.CallDate <= '" + toDateFilter + "' ");
                }
                if (FromTimeFilter != "")
                {
                    if (ToTimeFilter != "" && ToTimeFilter != "00:00")
                    {
                        sb.AppendLine("       and      RT.CallHourMin >= '" + FromTimeFilter + "' and RT.CallHourMin < '" + ToTimeFilter + "' ");
                    }
                    else
                    {
                        sb.AppendLine("       and      RT.CallHourMin >= '" + FromTimeFilter + "' ");
                    }
                }
                else
                {
                    if (ToTimeFilter != "" && ToTimeFilter != "00:00") sb.AppendLine("       and      RT.CallHourMin < '" + ToTimeFilter + "' ");
                }
                sb.AppendLine("       Group by RT.Question ");
                Data.Reporting.Manager.CreateTempTable(sb.ToString(), reportingTempDBName);

            }

            sb.Length = 0;
            // Single-row overall wrap-up time, filtered the same way as the per-interviewer
            // wrap-up table.
            sb.AppendLine("if exists (select * from dbo.sysobjects where id = object_id('[" + ReportSessionId + "_" + currentUser.Trim() + "InterviewerGrandTotalWrapUpTimeTable]')) DROP TABLE [" + ReportSessionId + "_" + currentUser.Trim() + "InterviewerGrandTotalWrapUpTimeTable]; ");
            sb.AppendLine("Select sum(isnull(AA.WrapUpTime,0)) as WrapUpTime ");
            sb.AppendLine("       Into [" + ReportSessionId + "_" + currentUser.Trim() + "InterviewerGrandTotalWrapUpTimeTable] ");
            sb.AppendLine("       From    " + reportingTempDBName + ".dbo." + TempWrapUpTimeTableName + " AA ");
            sb.AppendLine("       Where    1=1 ");
            sb.AppendLine("       --and      AA.ProjectId in (" + projectIdList + ") ");
            if (InterviewerFilter != "") sb.AppendLine("       and      AA.Interviewer not in (" + InterviewerFilter + ") ");
            if (fromDateFilter != "")
            {
                if (toDateFilter != "")
                {
                    sb.AppendLine("       and      AA.WUDate >= '" + fromDateFilter + "' ");
                    sb.AppendLine("       and      AA.WUDate <= '" + toDateFilter + "' ");
                }
                else
                {
                    sb.AppendLine("       and      AA.WUDate >= '" + fromDateFilter + "' ");
                }
            }
            else
            {
                if (toDateFilter != "") sb.AppendLine("       and      AA.WUDate <= '" + toDateFilter + "' ");
            }
            if (FromTimeFilter != "")
            {
                if (ToTimeFilter != "" && ToTimeFilter != "00:00")
                {
                    sb.AppendLine("       and      AA.WUHourMin >= '" + FromTimeFilter + "' and AA.WUHourMin < '" + ToTimeFilter + "' ");
                }
                else
                {
                    sb.AppendLine("       and      AA.WUHourMin >= '" + FromTimeFilter + "' ");
                }
            }
            else
            {
                if (ToTimeFilter != "" && ToTimeFilter != "00:00") sb.AppendLine("       and      AA.WUHourMin < '" + ToTimeFilter + "' ");
            }
            Data.Reporting.Manager.CreateTempTable(sb.ToString(), reportingTempDBName);



            // The final query is built here but not executed; its text is appended to
            // reportTableQuery. Every table created above must still exist when that text
            // eventually runs.
            sb.Length = 0;
            sb.Append("SELECT ");

            // When result codes are part of the layout, each row carries the result code rank and
            // text from the cross-joined result code table. Otherwise all codes collapse into a
            // single constant bucket with rank 1 and text 'All Result Code'.
            if (ResultCodeInLayout)
            {
                sb.AppendLine("        RCT.ResultCodeRank as ResultCodeRank, ");
                // Text columns are not in the Group by, so they are wrapped in max() to be allowed
                // in the grouped select list.
                sb.AppendLine("        max(RCT.ResultCodeText) as ResultCodeText, ");
            }
            else
            {
                sb.AppendLine("        1 as ResultCodeRank, ");
                sb.AppendLine("        'All Result Code' as ResultCodeText, ");
            }
            // InterviewerCol and InterviewerRow decide whether interviewers are emitted as column
            // or row headers. ColRank, ColText, RowRank and RowText supply the output column
            // names. With the date breakdown, the date becomes SubColumn 1 or SubRow 1 alongside
            // the interviewer.
            if (InterviewerCol)
            {
                sb.AppendLine("        1 as ColumnObjectRank, ");
                sb.AppendLine("        IT.InterviewerRank as " + ColRank + ", ");
                sb.AppendLine("        max(IT.InterviewerText) as " + ColText + ", ");
                if (reportRequest.Report.hasGroupByInterviewer)
                {
                    sb.AppendLine("        DT.DateRank as SubColumnRank1, ");
                    sb.AppendLine("        max(DT.DateText) as SubColumnText1, ");
                }
            }
            if (InterviewerRow)
            {
                sb.AppendLine("        1 as RowObjectRank, ");
                sb.AppendLine("        IT.InterviewerRank as " + RowRank + ", ");
                sb.AppendLine("        max(IT.InterviewerText) as " + RowText + ", ");
                if (reportRequest.Report.hasGroupByInterviewer)
                {
                    sb.AppendLine("        DT.DateRank as SubRowRank1, ");
                    sb.AppendLine("        max(DT.DateText) as SubRowText1, ");
                }
            }
            // NC can hold several rows per interviewer (and date), one per result code. When
            // result codes are collapsed, sum adds those rows together; when result codes are in
            // the layout, the join has already narrowed NC to the matching code.
            sb.AppendLine("        sum(isnull(NC.NbCalls,0)) as NbCalls, ");
            sb.AppendLine("        sum(isnull(NC.CallTime,0)) AS CallTime, ");
            // These values come from tables holding one row per interviewer rank (and date rank).
            // The cross joins can repeat that row, so max returns its single value, and isnull
            // turns a missing row into 0.
            sb.AppendLine("        isnull(max(TNC.PauseTime),0) AS PauseTime, ");
            sb.AppendLine("        isnull(max(TNC.WaitTime),0) AS WaitTime, ");
            sb.AppendLine("        isnull(max(TNC.SumOfAllTimes),0) AS SumOfAllTimes, ");
            sb.AppendLine("        isnull(max(NR.NbRespondents),0) AS NbRespondents, ");
            sb.AppendLine("        isnull(max(NR.CaseCallTime),0) AS CaseCallTime, ");
            sb.AppendLine("        isnull(max(NR.CaseCallCount),0) AS CaseCallCount, ");
            sb.AppendLine("        isnull(max(CT.ConnTime),0) AS ConnTime, ");
            // unusedCount is written into the SQL text as a literal, so every output row carries
            // the same UnusedCaseCount.
            sb.AppendLine("        convert(bigint," + unusedCount.ToString() + ") AS UnusedCaseCount, ");
            sb.AppendLine("        isnull(max(TWU.WrapUpTime),0) AS WrapUpTime, ");
            // For each entry in questionSplit, counter k adds four columns read through alias Qk.
            // For example, questionSplit A, B gives SUMA, MINA, MAXA and AVGA from Q1, and SUMB,
            // MINB, MAXB and AVGB from Q2. The question text becomes part of the column name, so
            // it must be valid inside an SQL identifier.
            if (!string.IsNullOrEmpty(questionFilter))
            {
                questionCounter = 0;
                foreach (string qstring in questionSplit)
                {
                    questionCounter = questionCounter + 1;
                    sb.AppendLine("        isnull(max(Q" + questionCounter.ToString() + ".SumAnswer),0) AS SUM" + qstring + ", ");
                    sb.AppendLine("        isnull(max(Q" + questionCounter.ToString() + ".MinAnswer),0) AS MIN" + qstring + ", ");
                    sb.AppendLine("        isnull(max(Q" + questionCounter.ToString() + ".MaxAnswer),0) AS MAX" + qstring + ", ");
                    sb.AppendLine("        isnull(max(Q" + questionCounter.ToString() + ".AvgAnswer),0) AS AVG" + qstring + ", ");
                }
            }

            // Total columns per interviewer (and date) across all result codes, taken from TNC,
            // TNR, CT and TWU. They hold the same value on every result code row of that
            // interviewer.
            sb.AppendLine("        isnull(max(TNC.NbCalls),0) as TotalNbCalls, ");
            sb.AppendLine("        isnull(max(TNC.CallTime),0) AS TotalCallTime, ");
            sb.AppendLine("        isnull(max(TNC.PauseTime),0) AS TotalPauseTime, ");
            sb.AppendLine("        isnull(max(TNC.WaitTime),0) AS TotalWaitTime, ");
            sb.AppendLine("        isnull(max(TNC.SumOfAllTimes),0) AS TotalSumOfAllTimes, ");
            sb.AppendLine("        isnull(max(TNR.NbRespondents),0) AS TotalNbRespondents, ");
            sb.AppendLine("        isnull(max(TNR.CaseCallTime),0) AS TotalCaseCallTime, ");
            sb.AppendLine("        isnull(max(TNR.CaseCallCount),0) AS TotalCaseCallCount, ");
            sb.AppendLine("        convert(bigint," + unusedCount.ToString() + ") AS TotalUnusedCaseCount, ");
            sb.AppendLine("        isnull(max(TWU.WrapUpTime),0) AS TotalWrapUpTime, ");

            // Per-question totals per interviewer come from alias TQk, numbered in the same order
            // as Qk.
            if (!string.IsNullOrEmpty(questionFilter))
            {
                questionCounter = 0;
                foreach (string qstring in questionSplit)
                {
                    questionCounter = questionCounter + 1;
                    sb.AppendLine("        isnull(max(TQ" + questionCounter.ToString() + ".SumAnswer),0) AS TotalSUM" + qstring + ", ");
                    sb.AppendLine("        isnull(max(TQ" + questionCounter.ToString() + ".MinAnswer),0) AS TotalMIN" + qstring + ", ");
                    sb.AppendLine("        isnull(max(TQ" + questionCounter.ToString() + ".MaxAnswer),0) AS TotalMAX" + qstring + ", ");
                    sb.AppendLine("        isnull(max(TQ" + questionCounter.ToString() + ".AvgAnswer),0) AS TotalAVG" + qstring + ", ");
                }
            }

            // The per-result-code call and respondent totals come from TNCRC and TNRRC. Pause,
            // wait, sum-of-times and wrap-up have no per-result-code table. They are taken from
            // uncorrelated subqueries over the single-row grand total tables, so they carry the
            // overall value on every row.
            sb.AppendLine("        isnull(max(TNCRC.NbCalls),0) as TotalNbCallsRC, ");
            sb.AppendLine("        isnull(max(TNCRC.CallTime),0) AS TotalCallTimeRC, ");
            sb.AppendLine("        (Select sum(isnull(TNC.PauseTime,0)) as TotalPauseTimeRC");
            sb.AppendLine("                From    " + reportingTempDBName + ".dbo.[" + ReportSessionId.ToString() + "_" + currentUser.Trim() + "InterviewerGrandTotalCallsTable] TNC ");
            sb.AppendLine("        ) AS TotalPauseTimeRC, ");
            sb.AppendLine("        (Select sum(isnull(TNC.WaitTime,0)) as TotalWaitTimeRC");
            sb.AppendLine("                From    " + reportingTempDBName + ".dbo.[" + ReportSessionId.ToString() + "_" + currentUser.Trim() + "InterviewerGrandTotalCallsTable] TNC ");
            sb.AppendLine("        ) AS TotalWaitTimeRC, ");
            sb.AppendLine("        (Select sum(isnull(TNC.SumOfAllTimes,0)) as TotalSumOfAllTimesRC");
            sb.AppendLine("                From    " + reportingTempDBName + ".dbo.[" + ReportSessionId.ToString() + "_" + currentUser.Trim() + "InterviewerGrandTotalCallsTable] TNC ");
            sb.AppendLine("        ) AS TotalSumOfAllTimesRC, ");
            sb.AppendLine("        isnull(max(TNRRC.NbRespondents),0) AS TotalNbRespondentsRC, ");
            sb.AppendLine("        isnull(max(TNRRC.CaseCallTime),0) AS TotalCaseCallTimeRC, ");
            sb.AppendLine("        isnull(max(TNRRC.CaseCallCount),0) AS TotalCaseCallCountRC, ");
            sb.AppendLine("        (Select sum(isnull(TWURC.WrapUpTime,0)) as TotalWrapUpTimeRC");
            sb.AppendLine("                From    " + reportingTempDBName + ".dbo.[" + ReportSessionId.ToString() + "_" + currentUser.Trim() + "InterviewerGrandTotalWrapUpTimeTable] TWURC ");
            sb.AppendLine("        ) AS TotalWrapUpTimeRC, ");

            // Per-question totals per result code are read through alias TQkRC, with k numbered in
            // the same order as before.
            if (!string.IsNullOrEmpty(questionFilter))
            {
                questionCounter = 0;
                foreach (string qstring in questionSplit)
                {
                    questionCounter = questionCounter + 1;
                    sb.AppendLine("        isnull(max(TQ" + questionCounter.ToString() + "RC.SumAnswer),0) AS TotalSUM" + qstring + "RC, ");
                    sb.AppendLine("        isnull(max(TQ" + questionCounter.ToString() + "RC.MinAnswer),0) AS TotalMIN" + qstring + "RC, ");
                    sb.AppendLine("        isnull(max(TQ" + questionCounter.ToString() + "RC.MaxAnswer),0) AS TotalMAX" + qstring + "RC, ");
                    sb.AppendLine("        isnull(max(TQ" + questionCounter.ToString() + "RC.AvgAnswer),0) AS TotalAVG" + qstring + "RC, ");
                }
            }

            // TotalConnTime reuses the per-interviewer CT value. TotalConnTimeRC and
            // GrandTotalConnTime are two identical uncorrelated subqueries over the raw
            // connection-time table. They use the same start and end clipping as the
            // connection-time batch, so each output row gets the same overall figure.
            sb.AppendLine("        isnull(max(CT.ConnTime),0) AS TotalConnTime, ");
            sb.AppendLine("        (Select sum(convert(bigint,datediff(ss,");
            if (FromTimeFilter != "")
            {
                sb.AppendLine("           Case when substring(CT.LoginTime,1,5) >= '" + FromTimeFilter + "' ");
                sb.AppendLine("                     then convert(datetime,CT.LoginDate + ' ' + CT.LoginTime,101) ");
                sb.AppendLine("                when substring(CT.LoginTime,1,5) < '" + FromTimeFilter + "' ");
                sb.AppendLine("                     then convert(datetime,CT.LoginDate + ' " + FromTimeFilter + "',101) end ");
            }
            else
            {
                sb.AppendLine("           convert(datetime,CT.LoginDate + ' ' + CT.LoginTime,101) ");
            }
            sb.AppendLine("           , ");
            if (ToTimeFilter != "")
            {
                sb.AppendLine("           Case when substring(CT.LogoutTime,1,5) < '" + ToTimeFilter + "' ");
                sb.AppendLine("                     then convert(datetime,CT.LogoutDate + ' ' + CT.LogoutTime,101) ");
                sb.AppendLine("                when substring(CT.LogoutTime,1,5) >= '" + ToTimeFilter + "' ");
                sb.AppendLine("                     then convert(datetime,CT.LogoutDate + ' " + ToTimeFilter + "',101) end ");

            }
            else
            {
                sb.AppendLine("           convert(datetime,CT.LogoutDate + ' ' + CT.LogoutTime,101) ");
            }
            sb.AppendLine("          ))) as ConnTime ");
            sb.AppendLine("        From    " + reportingTempDBName + ".dbo." + TempConnTimeTableName + " CT ");
            // In these subqueries only the hour conditions are appended to the Where clause: login
            // before the to-time, with '00:00' meaning no limit, and logout after the from-time.
            sb.AppendLine("        Where  1=1 ");
            if (ToTimeFilter != "" && ToTimeFilter != "00:00")
            {
                sb.AppendLine("        and    substring(CT.LoginTime,1,5) < '" + ToTimeFilter + "' ");
            }
            if (FromTimeFilter != "")
            {
                sb.AppendLine("        and    substring(CT.LogoutTime,1,5) > '" + FromTimeFilter + "' ");
            }
            sb.AppendLine("        ) AS TotalConnTimeRC, ");
            sb.AppendLine("        (Select sum(convert(bigint,datediff(ss,");
            if (FromTimeFilter != "")
            {
                sb.AppendLine("           Case when substring(CT.LoginTime,1,5) >= '" + FromTimeFilter + "' ");
                sb.AppendLine("                     then convert(datetime,CT.LoginDate + ' ' + CT.LoginTime,101) ");
                sb.AppendLine("                when substring(CT.LoginTime,1,5) < '" + FromTimeFilter + "' ");
                sb.AppendLine("                     then convert(datetime,CT.LoginDate + ' " + FromTimeFilter + "',101) end ");
            }
            else
            {
                sb.AppendLine("           convert(datetime,CT.LoginDate + ' ' + CT.LoginTime,101) ");
            }
            sb.AppendLine("           , ");
            if (ToTimeFilter != "")
            {
                sb.AppendLine("           Case when substring(CT.LogoutTime,1,5) < '" + ToTimeFilter + "' ");
                sb.AppendLine("                     then convert(datetime,CT.LogoutDate + ' ' + CT.LogoutTime,101) ");
                sb.AppendLine("                when substring(CT.LogoutTime,1,5) >= '" + ToTimeFilter + "' ");
                sb.AppendLine("                     then convert(datetime,CT.LogoutDate + ' " + ToTimeFilter + "',101) end ");

            }
            else
            {
                sb.AppendLine("           convert(datetime,CT.LogoutDate + ' ' + CT.LogoutTime,101) ");
            }
            sb.AppendLine("          ))) as ConnTime ");
            sb.AppendLine("        From    " + reportingTempDBName + ".dbo." + TempConnTimeTableName + " CT ");
            sb.AppendLine("        Where  1=1 ");
            if (ToTimeFilter != "" && ToTimeFilter != "00:00")
            {
                sb.AppendLine("        and    substring(CT.LoginTime,1,5) < '" + ToTimeFilter + "' ");
            }
            if (FromTimeFilter != "")
            {
                sb.AppendLine("        and    substring(CT.LogoutTime,1,5) > '" + FromTimeFilter + "' ");
            }
            sb.AppendLine("        ) AS GrandTotalConnTime, ");
            // Every grand-total column is an uncorrelated subquery over a single-row grand total
            // table. Each output row therefore carries the same values, and the sum over that one
            // row simply returns it.
            sb.AppendLine("        convert(bigint," + unusedCount.ToString() + ") AS TotalUnusedCaseCountRC, ");
            sb.AppendLine("        (Select sum(isnull(GTNC.NbCalls,0)) as GrandTotalNbCalls ");
            sb.AppendLine("                From    " + reportingTempDBName + ".dbo.[" + ReportSessionId.ToString() + "_" + currentUser.Trim() + "InterviewerGrandTotalCallsTable] GTNC ");
            sb.AppendLine("        ) AS GrandTotalNbCalls, ");
            sb.AppendLine("        (Select sum(isnull(GTNC.CallTime,0)) as GrandTotalCallTime ");
            sb.AppendLine("                From    " + reportingTempDBName + ".dbo.[" + ReportSessionId.ToString() + "_" + currentUser.Trim() + "InterviewerGrandTotalCallsTable] GTNC ");
            sb.AppendLine("        ) AS GrandTotalCallTime, ");
            sb.AppendLine("        (Select sum(isnull(GTNC.PauseTime,0)) as GrandTotalPauseTime ");
            sb.AppendLine("                From    " + reportingTempDBName + ".dbo.[" + ReportSessionId.ToString() + "_" + currentUser.Trim() + "InterviewerGrandTotalCallsTable] GTNC ");
            sb.AppendLine("        ) AS GrandTotalPauseTime, ");
            sb.AppendLine("        (Select sum(isnull(GTNC.WaitTime,0)) as GrandTotalWaitTime ");
            sb.AppendLine("                From    " + reportingTempDBName + ".dbo.[" + ReportSessionId.ToString() + "_" + currentUser.Trim() + "InterviewerGrandTotalCallsTable] GTNC ");
            sb.AppendLine("        ) AS GrandTotalWaitTime, ");
            sb.AppendLine("        (Select sum(isnull(GTNC.SumOfAllTimes,0)) as GrandTotalSumOfAllTimes ");
            sb.AppendLine("                From    " + reportingTempDBName + ".dbo.[" + ReportSessionId.ToString() + "_" + currentUser.Trim() + "InterviewerGrandTotalCallsTable] GTNC ");
            sb.AppendLine("        ) AS GrandTotalSumOfAllTimes, ");
            sb.AppendLine("        (Select sum(isnull(GTNR.NbRespondents,0)) as GrandTotalNbRespondents ");
            sb.AppendLine("                From    " + reportingTempDBName + ".dbo.[" + ReportSessionId.ToString() + "_" + currentUser.Trim() + "InterviewerGrandTotalRespondentsTable] GTNR ");
            sb.AppendLine("        ) AS GrandTotalNbRespondents, ");
            sb.AppendLine("        (Select sum(isnull(GTNR.CaseCallTime,0)) AS GrandTotalCaseCallTime ");
            sb.AppendLine("                From    " + reportingTempDBName + ".dbo.[" + ReportSessionId.ToString() + "_" + currentUser.Trim() + "InterviewerGrandTotalRespondentsTable] GTNR ");
            sb.AppendLine("        ) AS GrandTotalCaseCallTime, ");
            sb.AppendLine("        (Select sum(isnull(GTNR.CaseCallCount,0)) AS GrandTotalCaseCallCount ");
            sb.AppendLine("                From    " + reportingTempDBName + ".dbo.[" + ReportSessionId.ToString() + "_" + currentUser.Trim() + "InterviewerGrandTotalRespondentsTable] GTNR ");
            sb.AppendLine("        ) AS GrandTotalCaseCallCount, ");
            sb.AppendLine("        (Select sum(isnull(GTWU.WrapUpTime,0)) as GrandTotalWrapUpTimeRC");
            sb.AppendLine("                From    " + reportingTempDBName + ".dbo.[" + ReportSessionId.ToString() + "_" + currentUser.Trim() + "InterviewerGrandTotalWrapUpTimeTable] GTWU ");
            sb.AppendLine("        ) AS GrandTotalWrapUpTime, ");

            // Each question gets four grand-total subqueries against the per-question grand total
            // table, filtered by the question's text. That table has one row per question, so sum,
            // min, max and avg all return that row's value.
            if (!string.IsNullOrEmpty(questionFilter))
            {
                foreach (string qstring in questionSplit)
                {
                    sb.AppendLine("        (Select sum(isnull(GTQ.SumAnswer,0)) AS GrandTotalSUM" + qstring + "  ");
                    sb.AppendLine("                From    " + reportingTempDBName + ".dbo.[" + ReportSessionId.ToString() + "_" + currentUser.Trim() + "InterviewerGrandTotalQuestionStatTable] GTQ ");
                    sb.AppendLine("                Where    GTQ.Question = '" + qstring + "' ");
                    sb.AppendLine("        ) AS GrandTotalSUM" + qstring + ", ");
                    sb.AppendLine("        (Select min(isnull(GTQ.MinAnswer,0)) AS GrandTotalMIN" + qstring + "  ");
                    sb.AppendLine("                From    " + reportingTempDBName + ".dbo.[" + ReportSessionId.ToString() + "_" + currentUser.Trim() + "InterviewerGrandTotalQuestionStatTable] GTQ ");
                    sb.AppendLine("                Where    GTQ.Question = '" + qstring + "' ");
                    sb.AppendLine("        ) AS GrandTotalMIN" + qstring + ", ");
                    sb.AppendLine("        (Select max(isnull(GTQ.MaxAnswer,0)) AS GrandTotalMAX" + qstring + "  ");
                    sb.AppendLine("                From    " + reportingTempDBName + ".dbo.[" + ReportSessionId.ToString() + "_" + currentUser.Trim() + "InterviewerGrandTotalQuestionStatTable] GTQ ");
                    sb.AppendLine("                Where    GTQ.Question = '" + qstring + "' ");
                    sb.AppendLine("        ) AS GrandTotalMAX" + qstring + ", ");
                    sb.AppendLine("        (Select avg(isnull(GTQ.AvgAnswer,0)) AS GrandTotalAVG" + qstring + "  ");
                    sb.AppendLine("                From    " + reportingTempDBName + ".dbo.[" + ReportSessionId.ToString() + "_" + currentUser.Trim() + "InterviewerGrandTotalQuestionStatTable] GTQ ");
                    sb.AppendLine("                Where    GTQ.Question = '" + qstring + "' ");
                    sb.AppendLine("        ) AS GrandTotalAVG" + qstring + ", ");
                }
            }
            // This is the last select item and has no trailing comma, which is why every item
            // added before it ends with one.
            sb.AppendLine("        convert(bigint," + unusedCount.ToString() + ") AS GrandTotalUnusedCaseCount ");

            // Only when reportTableQuery is still empty does the query get an Into clause creating
            // ReportTable for this session and user. Otherwise it is added without Into, as plain
            // select text after whatever reportTableQuery already holds.
            if (reportTableQuery.Length == 0)
            {
                sb.AppendLine("        Into [" + ReportSessionId + "_" + currentUser.Trim() + "ReportTable] ");
            }
            // Starting from the interviewer table and cross joining dates and result codes
            // produces a row for every combination, even one with no calls. The left joins then
            // fill in the measures, and missing matches become 0 through isnull.
            sb.AppendLine("        From        " + reportingTempDBName + ".dbo." + TempInterviewerTableName + " IT ");
            if (reportRequest.Report.hasGroupByInterviewer)
            {
                sb.AppendLine("        cross join  " + reportingTempDBName + ".dbo." + TempDateTableName + " DT ");
            }
            if (ResultCodeInLayout)
            {
                sb.AppendLine("        cross join  " + reportingTempDBName + ".dbo." + TempResultCodeTableName + " RCT ");
            }
            // NC is matched on raw ids (InterviewerId, DateId, ResultCodeId) because
            // InterviewerCallsTable kept ids. Every other intermediate table is matched on ranks.
            sb.AppendLine("        left join   " + reportingTempDBName + ".dbo.[" + ReportSessionId.ToString() + "_" + currentUser.Trim() + "InterviewerCallsTable] NC    on  NC.Interviewer = IT.InterviewerId ");
            if (reportRequest.Report.hasGroupByInterviewer)
            {
                sb.AppendLine("                            and NC.CallDate = DT.DateId ");
            }
            if (ResultCodeInLayout)
            {
                sb.AppendLine("                            and NC.ResultCode = RCT.ResultCodeId ");
            }
            // NR adds the date rank and result code rank conditions only when those dimensions are
            // part of the query, mirroring how the respondent table was grouped.
            sb.AppendLine("        left join   " + reportingTempDBName + ".dbo.[" + ReportSessionId.ToString() + "_" + currentUser.Trim() + "InterviewerRespondentsTable] NR    on  NR.InterviewerRank = IT.InterviewerRank ");
            if (reportRequest.Report.hasGroupByInterviewer)
            {
                sb.AppendLine("                            and NR.DateRank = DT.DateRank ");
            }
            if (ResultCodeInLayout)
            {
                sb.AppendLine("                            and NR.ResultCodeRank = RCT.ResultCodeRank ");
            }
            // CT, TNC, TNR and TWU are grouped per interviewer (and date), so their joins never
            // include a result code condition.
            sb.AppendLine("        left join   " + reportingTempDBName + ".dbo.[" + ReportSessionId.ToString() + "_" + currentUser.Trim() + "InterviewerConnTimeTable] CT    on  CT.InterviewerRank = IT.InterviewerRank ");
            if (reportRequest.Report.hasGroupByInterviewer)
            {
                sb.AppendLine("                            and CT.DateRank = DT.DateRank ");
            }
            sb.AppendLine("        left join   " + reportingTempDBName + ".dbo.[" + ReportSessionId.ToString() + "_" + currentUser.Trim() + "InterviewerTotalCallsTable] TNC   on TNC.InterviewerRank = IT.InterviewerRank ");
            if (reportRequest.Report.hasGroupByInterviewer)
            {
                sb.AppendLine("                            and TNC.DateRank = DT.DateRank ");
            }
            sb.AppendLine("        left join   " + reportingTempDBName + ".dbo.[" + ReportSessionId.ToString() + "_" + currentUser.Trim() + "InterviewerTotalRespondentsTable] TNR    on  TNR.InterviewerRank = IT.InterviewerRank ");
            if (reportRequest.Report.hasGroupByInterviewer)
            {
                sb.AppendLine("                            and TNR.DateRank = DT.DateRank ");
            }
            sb.AppendLine("        left join   " + reportingTempDBName + ".dbo.[" + ReportSessionId.ToString() + "_" + currentUser.Trim() + "InterviewerTotalWrapUpTimeTable] TWU    on  TWU.InterviewerRank = IT.InterviewerRank ");
            if (reportRequest.Report.hasGroupByInterviewer)
            {
                sb.AppendLine("                            and TWU.DateRank = DT.DateRank ");
            }
            // TNCRC and TNRRC are joined to the cross-joined result code table by result code rank
            // alone, with no interviewer or date condition.
            sb.AppendLine("        left join   " + reportingTempDBName + ".dbo.[" + ReportSessionId.ToString() + "_" + currentUser.Trim() + "InterviewerTotalCallsRCTable] TNCRC   on TNCRC.ResultCodeRank = RCT.ResultCodeRank ");
            sb.AppendLine("        left join   " + reportingTempDBName + ".dbo.[" + ReportSessionId.ToString() + "_" + currentUser.Trim() + "InterviewerTotalRespondentsRCTable] TNRRC    on  TNRRC.ResultCodeRank = RCT.ResultCodeRank ");


            // For each question k, three left joins are added with aliases Qk, TQk and TQkRC. Each
            // join also matches Question to the question's text, so each alias sees only that
            // question's rows. The counter restarts so k lines up with the select list.
            if (!string.IsNullOrEmpty(questionFilter))
            {
                questionCounter = 0;
                foreach (string qstring in questionSplit)
                {
                    questionCounter = questionCounter + 1;

                    sb.AppendLine("        left join   " + reportingTempDBName + ".dbo.[" + ReportSessionId.ToString() + "_" + currentUser.Trim() + "InterviewerQuestionStatTable] Q" + questionCounter.ToString() + "   on Q" + questionCounter.ToString() + ".InterviewerRank = IT.InterviewerRank ");
                    sb.AppendLine("                                                                           and Q" + questionCounter.ToString() + ".Question = '" + qstring + "' ");
                    if (reportRequest.Report.hasGroupByInterviewer)
                    {
                        sb.AppendLine("                                                                       and Q" + questionCounter.ToString() + ".DateRank = DT.DateRank ");
                    }
                    if (ResultCodeInLayout)
                    {
                        sb.AppendLine("                                                                       and Q" + questionCounter.ToString() + ".ResultCodeRank = RCT.ResultCodeRank ");
                    }

                    sb.AppendLine("        left join   " + reportingTempDBName + ".dbo.[" + ReportSessionId.ToString() + "_" + currentUser.Trim() + "InterviewerTotalQuestionStatTable] TQ" + questionCounter.ToString() + "   on TQ" + questionCounter.ToString() + ".InterviewerRank = IT.InterviewerRank ");
                    sb.AppendLine("                                                                           and TQ" + questionCounter.ToString() + ".Question = '" + qstring + "' ");
                    if (reportRequest.Report.hasGroupByInterviewer)
                    {
                        sb.AppendLine("                                                                       and TQ" + questionCounter.ToString() + ".DateRank = DT.DateRank ");
                    }

                    sb.AppendLine("        left join   " + reportingTempDBName + ".dbo.[" + ReportSessionId.ToString() + "_" + currentUser.Trim() + "InterviewerTotalQuestionStatRCTable] TQ" + questionCounter.ToString() + "RC   on TQ" + questionCounter.ToString() + "RC.ResultCodeRank = RCT.ResultCodeRank ");
                    sb.AppendLine("                                                                           and TQ" + questionCounter.ToString() + "RC.Question = '" + qstring + "' ");
                }
            }

            // The Group by mirrors the dimensions joined in above: result code rank when present,
            // interviewer rank always, and date rank with the date breakdown. All other select
            // items are these ranks, constants, aggregates or scalar subqueries.
            if (ResultCodeInLayout)
            {
                sb.AppendLine("        Group by RCT.ResultCodeRank,IT.InterviewerRank ");
                if (reportRequest.Report.hasGroupByInterviewer)
                {
                    sb.AppendLine(", DT.DateRank ");
                }
            }
            else
            {
                sb.AppendLine("        Group by IT.InterviewerRank ");
                if (reportRequest.Report.hasGroupByInterviewer)
                {
                    sb.AppendLine(", DT.DateRank ");
                }
            }

            // Appends rather than assigns, so any text already in reportTableQuery stays in front
            // of this query. Clear then empties the builder.
            reportTableQuery = reportTableQuery + sb.ToString();
            sb.Clear();

        }

        #endregion
    }
}
