/*
 * Builds the date-based layout of a call-statistics report as SQL Server SQL. It reads the
 * session's temporary call, respondent, response, connection-time and wrap-up tables and
 * aggregates them into a series of helper tables. There are three levels: per date (with or
 * without result code), per result code, and a single grand-total row. Each helper table is
 * created straight away through Manager.CreateTempTable. The method then assembles one final
 * SELECT that joins all of these helpers onto the date table. That SELECT is not run here; it is
 * appended to reportTableQuery for later use, so the helper tables must already exist when it
 * runs. The shared filter fields (interviewer, result code, date range, time window, question
 * list) are applied the same way in almost every helper, so a change to one filter usually has to
 * be repeated in every block.
 */
using System;
using Torrira.Data.Reporting;

namespace Torrira.Reporting {
    /* 7.0.1.2. This class is responsible for building SQL strings that extract report data 
     * from multiple sources and merge them into the generic report view layout.
     * The code is spread over multiple sections responsible for different parts of a report layout.
     */
    public partial class SQLGenerator {
        /// <summary>
        /// Runs in a fixed order: every helper table is created before the final SELECT text that
        /// reads them is built. Each helper is dropped and recreated under a name made from
        /// ReportSessionId and the trimmed currentUser, so repeated runs for the same session and
        /// user replace the earlier tables instead of failing. The question-statistics helpers are
        /// created only when questionFilter is non-empty. The final query uses the same test before
        /// it references them, so the two conditions must stay in step.
        /// </summary>
        private void CreateDateSQL() {
            // One StringBuilder is reused for every statement. Each block resets it with Length =
            // 0 before appending, so a block never carries text left over from the one before.
            System.Text.StringBuilder builder = new System.Text.StringBuilder();

            // SELECT ... INTO fails in SQL Server when the target table already exists, so the
            // table is dropped first if sysobjects lists it. As an example, a session id that
            // prints as 1234 and a currentUser of " user1 " give the name
            // [1234_user1DateCallsTable], because Trim removes the spaces. The brackets are needed
            // because the name starts with digits and may contain other characters that plain
            // identifiers do not allow.
            builder.AppendLine("if exists (select * from dbo.sysobjects where id = object_id('[" + ReportSessionId.ToString() + "_" + currentUser.Trim() + "DateCallsTable]')) DROP TABLE [" + ReportSessionId.ToString() + "_" + currentUser.Trim() + "DateCallsTable]; ");
            // DateCallsTable holds one row per call result code and call date. It is the only call
            // helper that keeps the raw CallDate and ResultCode values, and the final query joins
            // it on those raw values rather than on ranks.
            builder.AppendLine("Select ST.ResultCode, ");
            builder.AppendLine("       ST.CallDate, ");
            // isnull turns missing call times into 0 before summing, so a group whose calls all
            // lack a time shows 0 instead of NULL. Count(*) is widened to bigint so it has the
            // same type as the other bigint counts in the final layout.
            builder.AppendLine("       sum(isnull(ST.CallTime,0)) as CallTime, ");
            builder.AppendLine("       convert(bigint,Count (*)) as NbCalls ");
            builder.AppendLine("       Into [" + ReportSessionId.ToString() + "_" + currentUser.Trim() + "DateCallsTable] ");
            builder.AppendLine("       From    " + reportingTempDBName + ".dbo." + TempStatisticTableName + " ST ");
            // The inner join keeps only call rows whose respondent and project appear in the
            // respondent temp table. Calls of respondents that are not in that table never reach
            // the counts.
            builder.AppendLine("       join    " + reportingTempDBName + ".dbo." + TempRespondentTableName + " RT     on  RT.ResRespondent = ST.Respondent");
            builder.AppendLine("                                                                          and RT.ProjectId = ST.ProjectId");
            // The always-true condition lets each optional filter below begin with "and",
            // whichever of them end up being appended.
            builder.AppendLine("       Where    1=1 ");
            builder.AppendLine("       --and      ST.ProjectId in (" + projectIdList + ") ");
            // InterviewerFilter is pasted between the parentheses unchanged, so it must already be
            // a valid SQL IN-list body. The "not in" excludes the listed interviewers. An empty
            // string means no interviewer is excluded.
            if (InterviewerFilter != "") {
                builder.AppendLine("       and      ST.Interviewer not in (" + InterviewerFilter + ") ");
            }
            // In the call helpers the result code filter is tested against ST.ResultCode, the code
            // of each individual call. The respondent helpers test the case's RT.ResCodeResult
            // instead.
            if (ResultCodeFilter != "") {
                builder.AppendLine("       and      ST.ResultCode not in (" + ResultCodeFilter + ") ");
            }
            // Both date bounds are inclusive and are compared as quoted literals, so their format
            // must be one SQL Server can compare with CallDate. With from '01/03/2024' and to
            // '01/05/2024', calls on both end dates are kept. When only one bound is set, only
            // that side is limited.
            if (fromDateFilter != "") {
                if (toDateFilter != "") {
                    builder.AppendLine("       and      ST.CallDate >= '" + fromDateFilter + "' ");
                    builder.AppendLine("       and      ST.CallDate <= '" + toDateFilter + "' ");
                } else {
                    builder.AppendLine("       and      ST.CallDate >= '" + fromDateFilter + "' ");
                }
            } else if (toDateFilter != "") {
                builder.AppendLine("       and      ST.CallDate <= '" + toDateFilter + "' ");
            }
            // The time-of-day window is half-open: from is inclusive, to is exclusive. From
            // '08:00' and to '12:00' keep CallHourMin '08:00' through '11:59' and drop '12:00'. A
            // to value of "00:00" is handled the same as an empty one, so a window that ends at
            // midnight has only its lower bound.
            if (FromTimeFilter != "") {
                if (ToTimeFilter != "" && ToTimeFilter != "00:00") {
                    builder.AppendLine("       and      ST.CallHourMin >= '" + FromTimeFilter + "' and ST.CallHourMin < '" + ToTimeFilter + "' ");
                } else {
                    builder.AppendLine("       and      ST.CallHourMin >= '" + FromTimeFilter + "' ");
                }
            } else if (ToTimeFilter != "" && ToTimeFilter != "00:00") {
                builder.AppendLine("       and      ST.CallHourMin < '" + ToTimeFilter + "' ");
            }
            // Grouping by raw result code and date gives at most one row per pair. The final query
            // depends on this when it joins on CallDate and ResultCode.
            builder.AppendLine("       Group by ST.ResultCode, ST.CallDate ");
            // The statement is run at once rather than collected. Later helpers and the final
            // SELECT read this table by name, so it has to exist before they run.
            Manager.CreateTempTable(builder.ToString(), reportingTempDBName);
            builder.Length = 0;

            // DateRespondentsTable counts respondents per result-code rank and date rank. Unlike
            // DateCallsTable, it is keyed by ranks taken from the result code and date lookup
            // tables.
            builder.AppendLine("if exists (select * from dbo.sysobjects where id = object_id('[" + ReportSessionId.ToString() + "_" + currentUser.Trim() + "DateRespondentsTable]')) DROP TABLE [" + ReportSessionId.ToString() + "_" + currentUser.Trim() + "DateRespondentsTable]; ");
            builder.AppendLine("Select RC.ResultCodeRank, ");
            builder.AppendLine("       DT.DateRank, ");
            // Each joined row stands for one respondent. NbRespondents counts them, and
            // CaseCallTime and CaseCallCount add up the respondents' own case totals, with nulls
            // counted as 0.
            builder.AppendLine("       convert(bigint,Count (*)) as NbRespondents, ");
            builder.AppendLine("       sum(isnull(RT.CaseCallTime,0)) as CaseCallTime, ");
            builder.AppendLine("       sum(isnull(RT.ResCallCount,0)) as CaseCallCount ");
            builder.AppendLine("       Into [" + ReportSessionId.ToString() + "_" + currentUser.Trim() + "DateRespondentsTable] ");
            builder.AppendLine("       From     " + reportingTempDBName + ".dbo." + TempRespondentTableName + " RT ");
            builder.AppendLine("       join     " + reportingTempDBName + ".dbo." + TempStatisticTableName + " ST     on  ST.Respondent = RT.ResRespondent ");
            // Matching CallNumber to the respondent's ResCallCount picks the call whose number
            // equals the respondent's call count. That call's date, interviewer and time decide
            // where and whether the respondent is counted, not every call it had.
            builder.AppendLine("                                                                          and ST.CallNumber = RT.ResCallCount ");
            builder.AppendLine("                                                                          and ST.ProjectId = RT.ProjectId");
            // Joining the date table turns CallDate into DateRank. Calls whose date has no row in
            // that table drop out of this helper.
            builder.AppendLine("       join     " + reportingTempDBName + ".dbo." + TempDateTableName + " DT   on  DT.DateId = ST.CallDate ");
            // The result code here is the case result RT.ResCodeResult, mapped to its rank. A
            // respondent is therefore grouped by its case outcome, not by the code of the call
            // that was matched.
            builder.AppendLine("       join     " + reportingTempDBName + ".dbo." + TempResultCodeTableName + " RC   on  RC.ResultCodeId = RT.ResCodeResult ");
            builder.AppendLine("       Where    1=1 ");
            builder.AppendLine("       --and      ST.ProjectId in (" + projectIdList + ") ");
            if (InterviewerFilter != "") {
                builder.AppendLine("       and      ST.Interviewer not in (" + InterviewerFilter + ") ");
            }
            if (ResultCodeFilter != "") {
                // The result code exclusion is applied to the case result, so a respondent whose
                // final code is excluded disappears from every respondent helper.
                builder.AppendLine("       and      RT.ResCodeResult not in (" + ResultCodeFilter + ") ");
            }
            if (fromDateFilter != "") {
                if (toDateFilter != "") {
                    builder.AppendLine("       and      ST.CallDate >= '" + fromDateFilter + "' ");
                    builder.AppendLine("       and      ST.CallDate <= '" + toDateFilter + "' ");
                } else {
                    builder.AppendLine("       and      ST.CallDate >= '" + fromDateFilter + "' ");
                }
            } else if (toDateFilter != "") {
                builder.AppendLine("       and      ST.CallDate <= '" + toDateFilter + "' ");
            }
            if (FromTimeFilter != "") {
                if (ToTimeFilter != "" && ToTimeFilter != "00:00") {
                    builder.AppendLine("       and      ST.CallHourMin >= '" + FromTimeFilter + "' and ST.CallHourMin < '" + ToTimeFilter + "' ");
                } else {
                    builder.AppendLine("       and      ST.CallHourMin >= '" + FromTimeFilter + "' ");
                }
            } else if (ToTimeFilter != "" && ToTimeFilter != "00:00") {
                builder.AppendLine("       and      ST.CallHourMin < '" + ToTimeFilter + "' ");
            }
            // Grouping by both ranks gives at most one row per result code and date, provided each
            // code has a single rank in the result code table.
            builder.AppendLine("       Group by RC.ResultCodeRank, DT.DateRank ");
            Manager.CreateTempTable(builder.ToString(), reportingTempDBName);

            // Question statistics are built only when questionFilter has content. The final SELECT
            // uses the same test before it adds the Q, TQ and GTQ columns and joins, so both
            // places refer to tables that exist.
            if (!string.IsNullOrEmpty(questionFilter)) {
                builder.Length = 0;

                builder.AppendLine("if exists (select * from dbo.sysobjects where id = object_id('[" + ReportSessionId.ToString() + "_" + currentUser.Trim() + "DateQuestionStatTable]')) DROP TABLE [" + ReportSessionId.ToString() + "_" + currentUser.Trim() + "DateQuestionStatTable]; ");
                // The question helpers read the response temp table alias RT, which carries its
                // own CallDate, ResultCode, Interviewer and CallHourMin. So the same filters are
                // applied to the response columns instead of to call rows.
                builder.AppendLine("Select RT.Question, ");
                builder.AppendLine("       RC.ResultCodeRank, ");
                builder.AppendLine("       DT.DateRank, ");
                // isnull inside each aggregate counts a missing answer as 0. For answers 4, NULL
                // and 8, SumAnswer is 12, MinAnswer 0, MaxAnswer 8 and AvgAnswer 4, since the
                // average is taken over all three rows.
                builder.AppendLine("       sum(isnull(RT.Answer,0)) as SumAnswer, ");
                builder.AppendLine("       min(isnull(RT.Answer,0)) as MinAnswer, ");
                builder.AppendLine("       max(isnull(RT.Answer,0)) as MaxAnswer, ");
                builder.AppendLine("       avg(isnull(RT.Answer,0)) as AvgAnswer ");
                builder.AppendLine("       Into [" + ReportSessionId.ToString() + "_" + currentUser.Trim() + "DateQuestionStatTable] ");
                builder.AppendLine("       From     " + reportingTempDBName + ".dbo." + TempResponseTableName + " RT ");
                builder.AppendLine("       join     " + reportingTempDBName + ".dbo." + TempDateTableName + " DT   on  DT.DateId = RT.CallDate ");
                builder.AppendLine("       join     " + reportingTempDBName + ".dbo." + TempResultCodeTableName + " RC   on  RC.ResultCodeId = RT.ResultCode ");
                builder.AppendLine("       Where    1=1 ");
                builder.AppendLine("       --and      RT.ProjectId in (" + projectIdList + ") ");
                if (InterviewerFilter != "") {
                    builder.AppendLine("       and      RT.Interviewer not in (" + InterviewerFilter + ") ");
                }
                if (ResultCodeFilter != "") {
                    builder.AppendLine("       and      RT.ResultCode not in (" + ResultCodeFilter + ") ");
                }
                if (fromDateFilter != "") {
                    if (toDateFilter != "") {
                        builder.AppendLine("       and      RT.CallDate >= '" + fromDateFilter + "' ");
                        builder.AppendLine("       and      RT.CallDate <= '" + toDateFilter + "' ");
                    } else {
                        builder.AppendLine("       and      RT.CallDate >= '" + fromDateFilter + "' ");
                    }
                } else if (toDateFilter != "") {
                    builder.AppendLine("       and      RT.CallDate <= '" + toDateFilter + "' ");
                }
                if (FromTimeFilter != "") {
                    if (ToTimeFilter != "" && ToTimeFilter != "00:00") {
                        builder.AppendLine("       and      RT.CallHourMin >= '" + FromTimeFilter + "' and RT.CallHourMin < '" + ToTimeFilter + "' ");
                    } else {
                        builder.AppendLine("       and      RT.CallHourMin >= '" + FromTimeFilter + "' ");
                    }
                } else if (ToTimeFilter != "" && ToTimeFilter != "00:00") {
                    builder.AppendLine("       and      RT.CallHourMin < '" + ToTimeFilter + "' ");
                }
                // One row per question, result-code rank and date rank. Each question's statistics
                // stay separate, so the final query can pick a single question with a Question =
                // '...' join condition.
                builder.AppendLine("       Group by RT.Question, RC.ResultCodeRank, DT.DateRank ");
                Manager.CreateTempTable(builder.ToString(), reportingTempDBName);
            }

            builder.Length = 0;
            // DateConnTimeTable adds up login-to-logout connection time in seconds per date rank,
            // clipped to the time-of-day window when one is set.
            builder.AppendLine("if exists (select * from dbo.sysobjects where id = object_id('[" + ReportSessionId.ToString() + "_" + currentUser.Trim() + "DateConnTimeTable]')) DROP TABLE [" + ReportSessionId.ToString() + "_" + currentUser.Trim() + "DateConnTimeTable]; ");
            builder.AppendLine("Select DT.DateRank, ");
            // datediff(ss, ...) gives each session's length in seconds. Converting each value to
            // bigint before the sum keeps the total from overflowing int on long ranges.
            builder.AppendLine("       sum(convert(bigint,datediff(ss,");
            // With a from-time, a session that started earlier is treated as starting at the
            // from-time on its login date. Login 07:45 with from '08:00' starts the count at
            // 08:00; login 09:10 keeps 09:10. Only the first five characters of LoginTime, the
            // hour and minute part, are compared.
            if (FromTimeFilter != "") {
                builder.AppendLine("           Case when substring(CT.LoginTime,1,5) >= '" + FromTimeFilter + "' ");
                // Date and time strings are joined with a space and converted with style 101, the
                // US month/day/year format. The stored date strings must be in that form for the
                // conversion to work.
                builder.AppendLine("                     then convert(datetime,CT.LoginDate + ' ' + CT.LoginTime,101) ");
                builder.AppendLine("                when substring(CT.LoginTime,1,5) < '" + FromTimeFilter + "' ");
                builder.AppendLine("                     then convert(datetime,CT.LoginDate + ' " + FromTimeFilter + "',101) end ");
            } else {
                builder.AppendLine("           convert(datetime,CT.LoginDate + ' ' + CT.LoginTime,101) ");
            }
            builder.AppendLine("           , ");
            // With a to-time, a session that ends later is cut at the to-time on its logout date.
            // Login 08:00 and logout 17:10 with to '17:00' count 17:00 minus 08:00, which is 32400
            // seconds.
            if (ToTimeFilter != "") {
                builder.AppendLine("           Case when substring(CT.LogoutTime,1,5) < '" + ToTimeFilter + "' ");
                builder.AppendLine("                     then convert(datetime,CT.LogoutDate + ' ' + CT.LogoutTime,101) ");
                builder.AppendLine("                when substring(CT.LogoutTime,1,5) >= '" + ToTimeFilter + "' ");
                builder.AppendLine("                     then convert(datetime,CT.LogoutDate + ' " + ToTimeFilter + "',101) end ");
            } else {
                builder.AppendLine("           convert(datetime,CT.LogoutDate + ' ' + CT.LogoutTime,101) ");
            }
            // The three closing parentheses end datediff, convert and sum, in that order, matching
            // the openings added before the CASE blocks.
            builder.AppendLine("          ))) as ConnTime ");
            builder.AppendLine("       Into [" + ReportSessionId.ToString() + "_" + currentUser.Trim() + "DateConnTimeTable] ");
            builder.AppendLine("       From    " + reportingTempDBName + ".dbo." + TempConnTimeTableName + " CT ");
            // Sessions are assigned to the date of their login, so a session that runs past
            // midnight counts entirely on the day it began.
            builder.AppendLine("       join     " + reportingTempDBName + ".dbo." + TempDateTableName + " DT   on  DT.DateId = CT.LoginDate ");
            builder.AppendLine("       Where    1=1 ");
            // The date range is checked on LoginDate, inclusive at both ends, in line with the
            // join above.
            if (fromDateFilter != "") {
                if (toDateFilter != "") {
                    builder.AppendLine("       and      CT.LoginDate >= '" + fromDateFilter + "' ");
                    builder.AppendLine("       and      CT.LoginDate <= '" + toDateFilter + "' ");
                } else {
                    builder.AppendLine("       and      CT.LoginDate >= '" + fromDateFilter + "' ");
                }
            } else if (toDateFilter != "") {
                builder.AppendLine("       and      CT.LoginDate <= '" + toDateFilter + "' ");
            }
            // A session is kept when it overlaps the window: it must log in before the to-time and
            // log out at or after the from-time. Login 07:00 and logout 09:00 against a window of
            // '08:00' to '12:00' pass and are then clipped to one hour by the CASE blocks.
            if (FromTimeFilter != "") {
                if (ToTimeFilter != "" && ToTimeFilter != "00:00") {
                    builder.AppendLine("       and      substring(CT.Logintime,1,5) < '" + ToTimeFilter + "' and substring(CT.Logouttime,1,5) >= '" + FromTimeFilter + "' ");
                } else {
                    builder.AppendLine("       and      substring(CT.Logouttime,1,5) >= '" + FromTimeFilter + "' ");
                }
            } else if (ToTimeFilter != "" && ToTimeFilter != "00:00") {
                builder.AppendLine("       and      substring(CT.Logintime,1,5) < '" + ToTimeFilter + "' ");
            }
            // One row per date rank. Connection time is not split by result code, so the final
            // query joins it on date only.
            builder.AppendLine("       Group by DT.DateRank ");
            Manager.CreateTempTable(builder.ToString(), reportingTempDBName);

            builder.Length = 0;
            // DateTotalCallsTable holds per-date totals across all result codes, including pause
            // and wait time, which the per-code DateCallsTable does not carry.
            builder.AppendLine("if exists (select * from dbo.sysobjects where id = object_id('[" + ReportSessionId.ToString() + "_" + currentUser.Trim() + "DateTotalCallsTable]')) DROP TABLE [" + ReportSessionId.ToString() + "_" + currentUser.Trim() + "DateTotalCallsTable]; ");
            builder.AppendLine("Select DT.DateRank, ");
            builder.AppendLine("       sum(isnull(ST.CallTime,0)) as CallTime, ");
            builder.AppendLine("       sum(isnull(ST.PauseTime,0)) as PauseTime, ");
            builder.AppendLine("       sum(isnull(ST.WaitTime,0)) as WaitTime, ");
            // SumOfAllTimes adds the three times row by row with nulls as 0. A call with CallTime
            // 120, PauseTime 30 and WaitTime NULL adds 150.
            builder.AppendLine("       sum(isnull(ST.CallTime,0) + isnull(ST.PauseTime,0) + isnull(ST.WaitTime,0)) as SumOfAllTimes, ");
            builder.AppendLine("       convert(bigint,Count (*)) as NbCalls ");
            builder.AppendLine("       Into [" + ReportSessionId.ToString() + "_" + currentUser.Trim() + "DateTotalCallsTable] ");
            builder.AppendLine("       From     " + reportingTempDBName + ".dbo." + TempStatisticTableName + " ST ");
            builder.AppendLine("       join     " + reportingTempDBName + ".dbo." + TempRespondentTableName + " RT     on  RT.ResRespondent = ST.Respondent");
            builder.AppendLine("                                                                           and RT.ProjectId = ST.ProjectId");
            // Unlike DateCallsTable, this helper is keyed by DateRank, so calls on dates missing
            // from the date table are dropped here.
            builder.AppendLine("       join    " + reportingTempDBName + ".dbo." + TempDateTableName + " DT            on  DT.DateId = ST.CallDate ");
            builder.AppendLine("       Where    1=1 ");
            builder.AppendLine("       --and      ST.ProjectId in (" + projectIdList + ") ");
            if (InterviewerFilter != "") {
                builder.AppendLine("       and      ST.Interviewer not in (" + InterviewerFilter + ") ");
            }
            if (ResultCodeFilter != "") {
                builder.AppendLine("       and      ST.ResultCode not in (" + ResultCodeFilter + ") ");
            }
            if (fromDateFilter != "") {
                if (toDateFilter != "") {
                    builder.AppendLine("       and      ST.CallDate >= '" + fromDateFilter + "' ");
                    builder.AppendLine("       and      ST.CallDate <= '" + toDateFilter + "' ");
                } else {
                    builder.AppendLine("       and      ST.CallDate >= '" + fromDateFilter + "' ");
                }
            } else if (toDateFilter != "") {
                builder.AppendLine("       and      ST.CallDate <= '" + toDateFilter + "' ");
            }
            if (FromTimeFilter != "") {
                if (ToTimeFilter != "" && ToTimeFilter != "00:00") {
                    builder.AppendLine("       and      ST.CallHourMin >= '" + FromTimeFilter + "' and ST.CallHourMin < '" + ToTimeFilter + "' ");
                } else {
                    builder.AppendLine("       and      ST.CallHourMin >= '" + FromTimeFilter + "' ");
                }
            } else if (ToTimeFilter != "" && ToTimeFilter != "00:00") {
                builder.AppendLine("       and      ST.CallHourMin < '" + ToTimeFilter + "' ");
            }
            builder.AppendLine("       Group by DT.DateRank ");
            Manager.CreateTempTable(builder.ToString(), reportingTempDBName);

            builder.Length = 0;
            // DateTotalRespondentsTable counts respondents per date over all result codes. It uses
            // the same call-number match and filters as DateRespondentsTable, without grouping by
            // code.
            builder.AppendLine("if exists (select * from dbo.sysobjects where id = object_id('[" + ReportSessionId.ToString() + "_" + currentUser.Trim() + "DateTotalRespondentsTable]')) DROP TABLE [" + ReportSessionId.ToString() + "_" + currentUser.Trim() + "DateTotalRespondentsTable]; ");
            builder.AppendLine("Select DT.DateRank, ");
            builder.AppendLine("       convert(bigint,Count (*)) as NbRespondents, ");
            builder.AppendLine("       sum(isnull(RT.CaseCallTime,0)) as CaseCallTime, ");
            builder.AppendLine("       sum(isnull(RT.ResCallCount,0)) as CaseCallCount ");
            builder.AppendLine("       Into [" + ReportSessionId.ToString() + "_" + currentUser.Trim() + "DateTotalRespondentsTable] ");
            builder.AppendLine("       From    " + reportingTempDBName + ".dbo." + TempRespondentTableName + " RT ");
            builder.AppendLine("       join    " + reportingTempDBName + ".dbo." + TempStatisticTableName + " ST     on  ST.Respondent = RT.ResRespondent ");
            builder.AppendLine("                                                                         and ST.CallNumber = RT.ResCallCount ");
            builder.AppendLine("                                                                         and ST.ProjectId = RT.ProjectId");
            builder.AppendLine("       join    " + reportingTempDBName + ".dbo." + TempDateTableName + " DT   on  DT.DateId = ST.CallDate ");
            builder.AppendLine("       Where    1=1 ");
            builder.AppendLine("       --and      ST.ProjectId in (" + projectIdList + ") ");
            if (InterviewerFilter != "") {
                builder.AppendLine("       and      ST.Interviewer not in (" + InterviewerFilter + ") ");
            }
            if (ResultCodeFilter != "") {
                builder.AppendLine("       and      RT.ResCodeResult not in (" + ResultCodeFilter + ") ");
            }
            if (fromDateFilter != "") {
                if (toDateFilter != "") {
                    builder.AppendLine("       and      ST.CallDate >= '" + fromDateFilter + "' ");
                    builder.AppendLine("       and      ST.CallDate <= '" + toDateFilter + "' ");
                } else {
                    builder.AppendLine("       and      ST.CallDate >= '" + fromDateFilter + "' ");
                }
            } else if (toDateFilter != "") {
                builder.AppendLine("       and      ST.CallDate <= '" + toDateFilter + "' ");
            }
            if (FromTimeFilter != "") {
                if (ToTimeFilter != "" && ToTimeFilter != "00:00") {
                    builder.AppendLine("       and      ST.CallHourMin >= '" + FromTimeFilter + "' and ST.CallHourMin < '" + ToTimeFilter + "' ");
                } else {
                    builder.AppendLine("       and      ST.CallHourMin >= '" + FromTimeFilter + "' ");
                }
            } else if (ToTimeFilter != "" && ToTimeFilter != "00:00") {
                builder.AppendLine("       and      ST.CallHourMin < '" + ToTimeFilter + "' ");
            }
            builder.AppendLine("       Group by DT.DateRank ");
            Manager.CreateTempTable(builder.ToString(), reportingTempDBName);

            if (!string.IsNullOrEmpty(questionFilter)) {
                builder.Length = 0;

                // DateTotalQuestionStatTable gives answer statistics per question and date over
                // all result codes. Because there is no result code join, responses whose code is
                // missing from the result code table are still counted here.
                builder.AppendLine("if exists (select * from dbo.sysobjects where id = object_id('[" + ReportSessionId.ToString() + "_" + currentUser.Trim() + "DateTotalQuestionStatTable]')) DROP TABLE [" + ReportSessionId.ToString() + "_" + currentUser.Trim() + "DateTotalQuestionStatTable]; ");
                builder.AppendLine("Select RT.Question, ");
                builder.AppendLine("       DT.DateRank, ");
                builder.AppendLine("       sum(isnull(RT.Answer,0)) as SumAnswer, ");
                builder.AppendLine("       min(isnull(RT.Answer,0)) as MinAnswer, ");
                builder.AppendLine("       max(isnull(RT.Answer,0)) as MaxAnswer, ");
                builder.AppendLine("       avg(isnull(RT.Answer,0)) as AvgAnswer ");
                builder.AppendLine("       Into [" + ReportSessionId.ToString() + "_" + currentUser.Trim() + "DateTotalQuestionStatTable] ");
                builder.AppendLine("       From    " + reportingTempDBName + ".dbo." + TempResponseTableName + " RT ");
                builder.AppendLine("       join     " + reportingTempDBName + ".dbo." + TempDateTableName + " DT   on  DT.DateId = RT.CallDate ");
                builder.AppendLine("       Where    1=1 ");
                builder.AppendLine("       --and      RT.ProjectId in (" + projectIdList + ") ");
                if (InterviewerFilter != "") {
                    builder.AppendLine("       and      RT.Interviewer not in (" + InterviewerFilter + ") ");
                }
                if (ResultCodeFilter != "") {
                    builder.AppendLine("       and      RT.ResultCode not in (" + ResultCodeFilter + ") ");
                }
                if (fromDateFilter != "") {
                    if (toDateFilter != "") {
                        builder.AppendLine("       and      RT.CallDate >= '" + fromDateFilter + "' ");
                        builder.AppendLine("       and      RT.CallDate <= '" + toDateFilter + "' ");
                    } else {
                        builder.AppendLine("       and      RT.CallDate >= '" + fromDateFilter + "' ");
                    }
                } else if (toDateFilter != "") {
                    builder.AppendLine("       and      RT.CallDate <= '" + toDateFilter + "' ");
                }
                if (FromTimeFilter != "") {
                    if (ToTimeFilter != "" && ToTimeFilter != "00:00") {
                        builder.AppendLine("       and      RT.CallHourMin >= '" + FromTimeFilter + "' and RT.CallHourMin < '" + ToTimeFilter + "' ");
                    } else {
                        builder.AppendLine("       and      RT.CallHourMin >= '" + FromTimeFilter + "' ");
                    }
                } else if (ToTimeFilter != "" && ToTimeFilter != "00:00") {
                    builder.AppendLine("       and      RT.CallHourMin < '" + ToTimeFilter + "' ");
                }
                builder.AppendLine("       Group by RT.Question, DT.DateRank ");
                Manager.CreateTempTable(builder.ToString(), reportingTempDBName);
            }

            builder.Length = 0;
            // DateTotalWrapUpTimeTable adds up wrap-up time per date rank from the wrap-up temp
            // table alias AA.
            builder.AppendLine("if exists (select * from dbo.sysobjects where id = object_id('[" + ReportSessionId.ToString() + "_" + currentUser.Trim() + "DateTotalWrapUpTimeTable]')) DROP TABLE [" + ReportSessionId.ToString() + "_" + currentUser.Trim() + "DateTotalWrapUpTimeTable]; ");
            builder.AppendLine("Select DT.DateRank, ");
            if (reportRequest.Report.hasGroupByInterviewer) {
                builder.AppendLine("       DT.DateRank, ");
            }
            // Wrap-up rows carry no result code in this query, so the result code filter is never
            // applied to them. Only the interviewer, date and time filters limit wrap-up time.
            builder.AppendLine("       sum(isnull(AA.WrapUpTime,0)) as WrapUpTime ");
            builder.AppendLine("       Into [" + ReportSessionId.ToString() + "_" + currentUser.Trim() + "DateTotalWrapUpTimeTable] ");
            builder.AppendLine("       From    " + reportingTempDBName + ".dbo." + TempWrapUpTimeTableName + " AA ");
            // Wrap-up rows are matched to dates through WUDate, and their time-of-day test below
            // uses WUHourMin with the same half-open window as calls.
            builder.AppendLine("       join    " + reportingTempDBName + ".dbo." + TempDateTableName + " DT   on  DT.DateId = AA.WUDate ");
            builder.AppendLine("       Where    1=1 ");
            builder.AppendLine("       --and      AA.ProjectId in (" + projectIdList + ") ");
            if (InterviewerFilter != "") {
                builder.AppendLine("       and      AA.Interviewer not in (" + InterviewerFilter + ") ");
            }
            if (fromDateFilter != "") {
                if (toDateFilter != "") {
                    builder.AppendLine("       and      AA.WUDate >= '" + fromDateFilter + "' ");
                    builder.AppendLine("       and      AA.WUDate <= '" + toDateFilter + "' ");
                } else {
                    builder.AppendLine("       and      AA.WUDate >= '" + fromDateFilter + "' ");
                }
            } else if (toDateFilter != "") {
                builder.AppendLine("       and      AA.WUDate <= '" + toDateFilter + "' ");
            }
            if (FromTimeFilter != "") {
                if (ToTimeFilter != "" && ToTimeFilter != "00:00") {
                    builder.AppendLine("       and      AA.WUHourMin >= '" + FromTimeFilter + "' and AA.WUHourMin < '" + ToTimeFilter + "' ");
                } else {
                    builder.AppendLine("       and      AA.WUHourMin >= '" + FromTimeFilter + "' ");
                }
            } else if (ToTimeFilter != "" && ToTimeFilter != "00:00") {
                builder.AppendLine("       and      AA.WUHourMin < '" + ToTimeFilter + "' ");
            }
            builder.AppendLine("       Group by DT.DateRank ");
            Manager.CreateTempTable(builder.ToString(), reportingTempDBName);

            builder.Length = 0;

            // DateTotalCallsRCTable gives call totals per result-code rank over the whole filtered
            // date range. It feeds the Total...RC columns, which are the same on every date row of
            // a given code.
            builder.AppendLine("if exists (select * from dbo.sysobjects where id = object_id('[" + ReportSessionId.ToString() + "_" + currentUser.Trim() + "DateTotalCallsRCTable]')) DROP TABLE [" + ReportSessionId.ToString() + "_" + currentUser.Trim() + "DateTotalCallsRCTable]; ");
            builder.AppendLine("Select RC.ResultCodeRank, ");
            builder.AppendLine("       sum(isnull(ST.CallTime,0)) as CallTime, ");
            builder.AppendLine("       convert(bigint,Count (*)) as NbCalls ");
            builder.AppendLine("       Into [" + ReportSessionId.ToString() + "_" + currentUser.Trim() + "DateTotalCallsRCTable] ");
            builder.AppendLine("       From     " + reportingTempDBName + ".dbo." + TempStatisticTableName + " ST ");
            builder.AppendLine("       join     " + reportingTempDBName + ".dbo." + TempRespondentTableName + " RT     on  RT.ResRespondent = ST.Respondent");
            builder.AppendLine("                                                                           and RT.ProjectId = ST.ProjectId");
            // Here the rank comes from the call's own ST.ResultCode, in line with DateCallsTable
            // and unlike the respondent helpers.
            builder.AppendLine("       join     " + reportingTempDBName + ".dbo." + TempResultCodeTableName + " RC     on  RC.ResultCodeId = ST.ResultCode ");
            builder.AppendLine("       Where    1=1 ");
            builder.AppendLine("       --and      ST.ProjectId in (" + projectIdList + ") ");
            if (InterviewerFilter != "") {
                builder.AppendLine("       and      ST.Interviewer not in (" + InterviewerFilter + ") ");
            }
            if (ResultCodeFilter != "") {
                builder.AppendLine("       and      ST.ResultCode not in (" + ResultCodeFilter + ") ");
            }
            if (fromDateFilter != "") {
                if (toDateFilter != "") {
                    builder.AppendLine("       and      ST.CallDate >= '" + fromDateFilter + "' ");
                    builder.AppendLine("       and      ST.CallDate <= '" + toDateFilter + "' ");
                } else {
                    builder.AppendLine("       and      ST.CallDate >= '" + fromDateFilter + "' ");
                }
            } else if (toDateFilter != "") {
                builder.AppendLine("       and      ST.CallDate <= '" + toDateFilter + "' ");
            }
            if (FromTimeFilter != "") {
                if (ToTimeFilter != "" && ToTimeFilter != "00:00") {
                    builder.AppendLine("       and      ST.CallHourMin >= '" + FromTimeFilter + "' and ST.CallHourMin < '" + ToTimeFilter + "' ");
                } else {
                    builder.AppendLine("       and      ST.CallHourMin >= '" + FromTimeFilter + "' ");
                }
            } else if (ToTimeFilter != "" && ToTimeFilter != "00:00") {
                builder.AppendLine("       and      ST.CallHourMin < '" + ToTimeFilter + "' ");
            }
            builder.AppendLine("       Group by RC.ResultCodeRank ");
            Manager.CreateTempTable(builder.ToString(), reportingTempDBName);

            builder.Length = 0;
            // DateTotalRespondentsRCTable counts respondents per case result-code rank over the
            // whole date range, using the same call-number match as the other respondent helpers.
            builder.AppendLine("if exists (select * from dbo.sysobjects where id = object_id('[" + ReportSessionId.ToString() + "_" + currentUser.Trim() + "DateTotalRespondentsRCTable]')) DROP TABLE [" + ReportSessionId.ToString() + "_" + currentUser.Trim() + "DateTotalRespondentsRCTable]; ");
            builder.AppendLine("Select RC.ResultCodeRank, ");
            builder.AppendLine("       convert(bigint,Count (*)) as NbRespondents, ");
            builder.AppendLine("       sum(isnull(RT.CaseCallTime,0)) as CaseCallTime, ");
            builder.AppendLine("       sum(isnull(RT.ResCallCount,0)) as CaseCallCount ");
            builder.AppendLine("       Into [" + ReportSessionId.ToString() + "_" + currentUser.Trim() + "DateTotalRespondentsRCTable] ");
            builder.AppendLine("       From    " + reportingTempDBName + ".dbo." + TempRespondentTableName + " RT ");
            builder.AppendLine("       join    " + reportingTempDBName + ".dbo." + TempStatisticTableName + " ST     on  ST.Respondent = RT.ResRespondent ");
            builder.AppendLine("                                                                         and ST.CallNumber = RT.ResCallCount ");
            builder.AppendLine("                                                                         and ST.ProjectId = RT.ProjectId");
            builder.AppendLine("       join    " + reportingTempDBName + ".dbo." + TempResultCodeTableName + " RC    on  RC.ResultCodeId = RT.ResCodeResult ");
            builder.AppendLine("       Where    1=1 ");
            builder.AppendLine("       --and      ST.ProjectId in (" + projectIdList + ") ");
            if (InterviewerFilter != "") {
                builder.AppendLine("       and      ST.Interviewer not in (" + InterviewerFilter + ") ");
            }
            if (ResultCodeFilter != "") {
                builder.AppendLine("       and      RT.ResCodeResult not in (" + ResultCodeFilter + ") ");
            }
            if (fromDateFilter != "") {
                if (toDateFilter != "") {
                    builder.AppendLine("       and      ST.CallDate >= '" + fromDateFilter + "' ");
                    builder.AppendLine("       and      ST.CallDate <= '" + toDateFilter + "' ");
                } else {
                    builder.AppendLine("       and      ST.CallDate >= '" + fromDateFilter + "' ");
                }
            } else if (toDateFilter != "") {
                builder.AppendLine("       and      ST.CallDate <= '" + toDateFilter + "' ");
            }
            if (FromTimeFilter != "") {
                if (ToTimeFilter != "" && ToTimeFilter != "00:00") {
                    builder.AppendLine("       and      ST.CallHourMin >= '" + FromTimeFilter + "' and ST.CallHourMin < '" + ToTimeFilter + "' ");
                } else {
                    builder.AppendLine("       and      ST.CallHourMin >= '" + FromTimeFilter + "' ");
                }
            } else if (ToTimeFilter != "" && ToTimeFilter != "00:00") {
                builder.AppendLine("       and      ST.CallHourMin < '" + ToTimeFilter + "' ");
            }
            builder.AppendLine("       Group by RC.ResultCodeRank ");
            Manager.CreateTempTable(builder.ToString(), reportingTempDBName);

            if (!string.IsNullOrEmpty(questionFilter)) {
                builder.Length = 0;

                // DateTotalQuestionStatRCTable gives answer statistics per question and
                // result-code rank over all dates. It has no date join, so responses are not
                // limited to dates present in the date table.
                builder.AppendLine("if exists (select * from dbo.sysobjects where id = object_id('[" + ReportSessionId.ToString() + "_" + currentUser.Trim() + "DateTotalQuestionStatRCTable]')) DROP TABLE [" + ReportSessionId.ToString() + "_" + currentUser.Trim() + "DateTotalQuestionStatRCTable]; ");
                builder.AppendLine("Select RT.Question, ");
                builder.AppendLine("       RC.ResultCodeRank, ");
                builder.AppendLine("       sum(isnull(RT.Answer,0)) as SumAnswer, ");
                builder.AppendLine("       min(isnull(RT.Answer,0)) as MinAnswer, ");
                builder.AppendLine("       max(isnull(RT.Answer,0)) as MaxAnswer, ");
                builder.AppendLine("       avg(isnull(RT.Answer,0)) as AvgAnswer ");
                builder.AppendLine("       Into [" + ReportSessionId.ToString() + "_" + currentUser.Trim() + "DateTotalQuestionStatRCTable] ");
                builder.AppendLine("       From    " + reportingTempDBName + ".dbo." + TempResponseTableName + " RT ");
                builder.AppendLine("       join    " + reportingTempDBName + ".dbo." + TempResultCodeTableName + " RC     on  RC.ResultCodeId = RT.ResultCode ");
                builder.AppendLine("       Where    1=1 ");
                builder.AppendLine("       --and      RT.ProjectId in (" + projectIdList + ") ");
                if (InterviewerFilter != "") {
                    builder.AppendLine("       and      RT.Interviewer not in (" + InterviewerFilter + ") ");
                }
                if (ResultCodeFilter != "") {
                    builder.AppendLine("       and      RT.ResultCode not in (" + ResultCodeFilter + ") ");
                }
                if (fromDateFilter != "") {
                    if (toDateFilter != "") {
                        builder.AppendLine("       and      RT.CallDate >= '" + fromDateFilter + "' ");
                        builder.AppendLine("       and      RT.CallDate <= '" + toDateFilter + "' ");
                    } else {
                        builder.AppendLine("       and      RT.CallDate >= '" + fromDateFilter + "' ");
                    }
                } else if (toDateFilter != "") {
                    builder.AppendLine("       and      RT.CallDate <= '" + toDateFilter + "' ");
                }
                if (FromTimeFilter != "") {
                    if (ToTimeFilter != "" && ToTimeFilter != "00:00") {
                        builder.AppendLine("       and      RT.CallHourMin >= '" + FromTimeFilter + "' and RT.CallHourMin < '" + ToTimeFilter + "' ");
                    } else {
                        builder.AppendLine("       and      RT.CallHourMin >= '" + FromTimeFilter + "' ");
                    }
                } else if (ToTimeFilter != "" && ToTimeFilter != "00:00") {
                    builder.AppendLine("       and      RT.CallHourMin < '" + ToTimeFilter + "' ");
                }
                builder.AppendLine("       Group by RT.Question, RC.ResultCodeRank ");
                Manager.CreateTempTable(builder.ToString(), reportingTempDBName);
            }

            builder.Length = 0;
            // There is no Group by, so this always yields exactly one row. If no call matches,
            // NbCalls is 0 and the sums are NULL. The final query reads this single row through
            // scalar subqueries.
            builder.AppendLine("if exists (select * from dbo.sysobjects where id = object_id('[" + ReportSessionId.ToString() + "_" + currentUser.Trim() + "DateGrandTotalCallsTable]')) DROP TABLE [" + ReportSessionId.ToString() + "_" + currentUser.Trim() + "DateGrandTotalCallsTable]; ");
            builder.AppendLine("Select sum(isnull(ST.CallTime,0)) as CallTime, ");
            builder.AppendLine("       sum(isnull(ST.PauseTime,0)) as PauseTime, ");
            builder.AppendLine("       sum(isnull(ST.WaitTime,0)) as WaitTime, ");
            builder.AppendLine("       sum(isnull(ST.CallTime,0) + isnull(ST.PauseTime,0) + isnull(ST.WaitTime,0)) as SumOfAllTimes, ");
            builder.AppendLine("       convert(bigint,Count (*)) as NbCalls ");
            // The grand-total calls statement has no result code or date join. It counts every
            // filtered call whose respondent is in the respondent table, whether or not its date
            // or code appears in the lookup tables.
            builder.AppendLine("Into [" + ReportSessionId.ToString() + "_" + currentUser.Trim() + "DateGrandTotalCallsTable] ");
            builder.AppendLine("       From     " + reportingTempDBName + ".dbo." + TempStatisticTableName + " ST ");
            builder.AppendLine("       join     " + reportingTempDBName + ".dbo." + TempRespondentTableName + " RT     on  RT.ResRespondent = ST.Respondent");
            builder.AppendLine("                                                                           and RT.ProjectId = ST.ProjectId");
            builder.AppendLine("       Where    1=1 ");
            builder.AppendLine("       --and      ST.ProjectId in (" + projectIdList + ") ");
            if (InterviewerFilter != "") {
                builder.AppendLine("       and      ST.Interviewer not in (" + InterviewerFilter + ") ");
            }
            if (ResultCodeFilter != "") {
                builder.AppendLine("       and      ST.ResultCode not in (" + ResultCodeFilter + ") ");
            }
            if (fromDateFilter != "") {
                if (toDateFilter != "") {
                    builder.AppendLine("       and      ST.CallDate >= '" + fromDateFilter + "' ");
                    builder.AppendLine("       and      ST.CallDate <= '" + toDateFilter + "' ");
                } else {
                    builder.AppendLine("       and      ST.CallDate >= '" + fromDateFilter + "' ");
                }
            } else if (toDateFilter != "") {
                builder.AppendLine("       and      ST.CallDate <= '" + toDateFilter + "' ");
            }
            if (FromTimeFilter != "") {
                if (ToTimeFilter != "" && ToTimeFilter != "00:00") {
                    builder.AppendLine("       and      ST.CallHourMin >= '" + FromTimeFilter + "' and ST.CallHourMin < '" + ToTimeFilter + "' ");
                } else {
                    builder.AppendLine("       and      ST.CallHourMin >= '" + FromTimeFilter + "' ");
                }
            } else if (ToTimeFilter != "" && ToTimeFilter != "00:00") {
                builder.AppendLine("       and      ST.CallHourMin < '" + ToTimeFilter + "' ");
            }

            Manager.CreateTempTable(builder.ToString(), reportingTempDBName);

            builder.Length = 0;
            // Single-row grand total of respondents, again counted through the call whose number
            // equals the respondent's call count and filtered on the case result code.
            builder.AppendLine("if exists (select * from dbo.sysobjects where id = object_id('[" + ReportSessionId.ToString() + "_" + currentUser.Trim() + "DateGrandTotalRespondentsTable]')) DROP TABLE [" + ReportSessionId.ToString() + "_" + currentUser.Trim() + "DateGrandTotalRespondentsTable]; ");
            builder.AppendLine("Select convert(bigint,Count (*)) as NbRespondents, ");
            builder.AppendLine("       sum(isnull(RT.CaseCallTime,0)) as CaseCallTime, ");
            builder.AppendLine("       sum(isnull(RT.ResCallCount,0)) as CaseCallCount ");
            builder.AppendLine("       Into [" + ReportSessionId.ToString() + "_" + currentUser.Trim() + "DateGrandTotalRespondentsTable] ");
            builder.AppendLine("       From    " + reportingTempDBName + ".dbo." + TempRespondentTableName + " RT ");
            builder.AppendLine("       join    " + reportingTempDBName + ".dbo." + TempStatisticTableName + " ST     on  ST.Respondent = RT.ResRespondent ");
            builder.AppendLine("                                                                         and ST.CallNumber = RT.ResCallCount ");
            builder.AppendLine("                                                                         and ST.ProjectId = RT.ProjectId");
            builder.AppendLine("       Where    1=1 ");
            builder.AppendLine("       --and      ST.ProjectId in (" + projectIdList + ") ");
            if (InterviewerFilter != "") {
                builder.AppendLine("       and      ST.Interviewer not in (" + InterviewerFilter + ") ");
            }
            if (ResultCodeFilter != "") {
                builder.AppendLine("       and      RT.ResCodeResult not in (" + ResultCodeFilter + ") ");
            }
            if (fromDateFilter != "") {
                if (toDateFilter != "") {
                    builder.AppendLine("       and      ST.CallDate >= '" + fromDateFilter + "' ");
                    builder.AppendLine("       and      ST.CallDate <= '" + toDateFilter + "' ");
                } else {
                    builder.AppendLine("       and      ST.CallDate >= '" + fromDateFilter + "' ");
                }
            } else if (toDateFilter != "") {
                builder.AppendLine("       and      ST.CallDate <= '" + toDateFilter + "' ");
            }
            if (FromTimeFilter != "") {
                if (ToTimeFilter != "" && ToTimeFilter != "00:00") {
                    builder.AppendLine("       and      ST.CallHourMin >= '" + FromTimeFilter + "' and ST.CallHourMin < '" + ToTimeFilter + "' ");
                } else {
                    builder.AppendLine("       and      ST.CallHourMin >= '" + FromTimeFilter + "' ");
                }
            } else if (ToTimeFilter != "" && ToTimeFilter != "00:00") {
                builder.AppendLine("       and      ST.CallHourMin < '" + ToTimeFilter + "' ");
            }
            Manager.CreateTempTable(builder.ToString(), reportingTempDBName);

            if (!string.IsNullOrEmpty(questionFilter)) {
                builder.Length = 0;

                // One row per question over everything the filters leave in the response table.
                // The final query reads one question at a time with a Question = '...' condition.
                builder.AppendLine("if exists (select * from dbo.sysobjects where id = object_id('[" + ReportSessionId.ToString() + "_" + currentUser.Trim() + "DateGrandTotalQuestionStatTable]')) DROP TABLE [" + ReportSessionId.ToString() + "_" + currentUser.Trim() + "DateGrandTotalQuestionStatTable]; ");
                builder.AppendLine("Select RT.Question, ");
                builder.AppendLine("       sum(isnull(RT.Answer,0)) as SumAnswer, ");
                builder.AppendLine("       min(isnull(RT.Answer,0)) as MinAnswer, ");
                builder.AppendLine("       max(isnull(RT.Answer,0)) as MaxAnswer, ");
                builder.AppendLine("       avg(isnull(RT.Answer,0)) as AvgAnswer ");
                builder.AppendLine("       Into [" + ReportSessionId.ToString() + "_" + currentUser.Trim() + "DateGrandTotalQuestionStatTable] ");
                builder.AppendLine("       From    " + reportingTempDBName + ".dbo." + TempResponseTableName + " RT ");
                builder.AppendLine("       Where    1=1 ");
                builder.AppendLine("       --and      RT.ProjectId in (" + projectIdList + ") ");
                if (InterviewerFilter != "") {
                    builder.AppendLine("       and      RT.Interviewer not in (" + InterviewerFilter + ") ");
                }
                if (ResultCodeFilter != "") {
                    builder.AppendLine("       and      RT.ResultCode not in (" + ResultCodeFilter + ") ");
                }
                if (fromDateFilter != "") {
                    if (toDateFilter != "") {
                        builder.AppendLine("       and      RT.CallDate >= '" + fromDateFilter + "' ");
                        builder.AppendLine("       and      RT.CallDate <= '" + toDateFilter + "' ");
                    } else {
                        builder.AppendLine("       and      RT.CallDate >= '" + fromDateFilter + "' ");
                    }
                } else if (toDateFilter != "") {
                    builder.AppendLine("       and      RT.CallDate <= '" + toDateFilter + "' ");
                }
                if (FromTimeFilter != "") {
                    if (ToTimeFilter != "" && ToTimeFilter != "00:00") {
                        builder.AppendLine("       and      RT.CallHourMin >= '" + FromTimeFilter + "' and RT.CallHourMin < '" + ToTimeFilter + "' ");
                    } else {
                        builder.AppendLine("       and      RT.CallHourMin >= '" + FromTimeFilter + "' ");
                    }
                } else if (ToTimeFilter != "" && ToTimeFilter != "00:00") {
                    builder.AppendLine("       and      RT.CallHourMin < '" + ToTimeFilter + "' ");
                }
                builder.AppendLine("       Group by RT.Question ");
                Manager.CreateTempTable(builder.ToString(), reportingTempDBName);
            }

            builder.Length = 0;
            // Single-row grand total of wrap-up time. Like the per-date version, it ignores the
            // result code filter.
            builder.AppendLine("if exists (select * from dbo.sysobjects where id = object_id('[" + ReportSessionId.ToString() + "_" + currentUser.Trim() + "DateGrandTotalWrapUpTimeTable]')) DROP TABLE [" + ReportSessionId.ToString() + "_" + currentUser.Trim() + "DateGrandTotalWrapUpTimeTable]; ");
            builder.AppendLine("Select sum(isnull(AA.WrapUpTime,0)) as WrapUpTime ");
            builder.AppendLine("       Into [" + ReportSessionId.ToString() + "_" + currentUser.Trim() + "DateGrandTotalWrapUpTimeTable] ");
            builder.AppendLine("       From    " + reportingTempDBName + ".dbo." + TempWrapUpTimeTableName + " AA ");
            builder.AppendLine("       Where    1=1 ");
            builder.AppendLine("       --and      AA.ProjectId in (" + projectIdList + ") ");
            if (InterviewerFilter != "") {
                builder.AppendLine("       and      AA.Interviewer not in (" + InterviewerFilter + ") ");
            }
            if (fromDateFilter != "") {
                if (toDateFilter != "") {
                    builder.AppendLine("       and      AA.WUDate >= '" + fromDateFilter + "' ");
                    builder.AppendLine("       and      AA.WUDate <= '" + toDateFilter + "' ");
                } else {
                    builder.AppendLine("       and      AA.WUDate >= '" + fromDateFilter + "' ");
                }
            } else if (toDateFilter != "") {
                builder.AppendLine("       and      AA.WUDate <= '" + toDateFilter + "' ");
            }
            if (FromTimeFilter != "") {
                if (ToTimeFilter != "" && ToTimeFilter != "00:00") {
                    builder.AppendLine("       and      AA.WUHourMin >= '" + FromTimeFilter + "' and AA.WUHourMin < '" + ToTimeFilter + "' ");
                } else {
                    builder.AppendLine("       and      AA.WUHourMin >= '" + FromTimeFilter + "' ");
                }
            } else if (ToTimeFilter != "" && ToTimeFilter != "00:00") {
                builder.AppendLine("       and      AA.WUHourMin < '" + ToTimeFilter + "' ");
            }
            Manager.CreateTempTable(builder.ToString(), reportingTempDBName);

            builder.Length = 0;

            // From here the builder holds the final layout SELECT. It produces one row per date,
            // or per result code and date, and puts detail, per-date totals, per-code totals and
            // grand totals side by side on each row.
            builder.Append("SELECT ");
            if (ResultCodeInLayout) {
                // max() only satisfies GROUP BY here. Every row of a group has the same result
                // code rank, so max returns its single text.
                builder.AppendLine("        RCT.ResultCodeRank as ResultCodeRank, ");
                builder.AppendLine("        max(RCT.ResultCodeText) as ResultCodeText, ");
            } else {
                // Without result codes in the layout, every row gets the constant rank 1 and the
                // text 'All Result Code', so the consumer still finds both columns.
                builder.AppendLine("        1 as ResultCodeRank, ");
                builder.AppendLine("        'All Result Code' as ResultCodeText, ");
            }

            // ColRank and ColText supply the column names under which the date is exposed. DateCol
            // puts the date on the column axis and tags it with object rank 2.
            if (DateCol) {
                builder.AppendLine("        2 as ColumnObjectRank, ");
                builder.AppendLine("        DT.DateRank as " + ColRank + ", ");
                builder.AppendLine("        max(DT.DateText) as " + ColText + ", ");
            }
            // Same as the column case, but the date is placed on the row axis under the RowRank
            // and RowText names.
            if (DateRow) {
                builder.AppendLine("        2 as RowObjectRank, ");
                builder.AppendLine("        DT.DateRank as " + RowRank + ", ");
                builder.AppendLine("        max(DT.DateText) as " + RowText + ", ");
            }

            // NC is the only detail source added with sum(). The other per-date values come from
            // helpers that hold one row per key, so max() and isnull simply pick the value, or 0
            // when the left join found nothing.
            builder.AppendLine("        sum(isnull(NC.NbCalls,0)) as NbCalls, ");
            builder.AppendLine("        sum(isnull(NC.CallTime,0)) AS CallTime, ");
            // PauseTime, WaitTime and SumOfAllTimes in the detail part come from the per-date
            // totals table TNC, because DateCallsTable holds only call time and counts.
            builder.AppendLine("        isnull(max(TNC.PauseTime),0) AS PauseTime, ");
            builder.AppendLine("        isnull(max(TNC.WaitTime),0) AS WaitTime, ");
            builder.AppendLine("        isnull(max(TNC.SumOfAllTimes),0) AS SumOfAllTimes, ");
            builder.AppendLine("        isnull(max(NR.NbRespondents),0) AS NbRespondents, ");
            builder.AppendLine("        isnull(max(NR.CaseCallTime),0) AS CaseCallTime, ");
            builder.AppendLine("        isnull(max(NR.CaseCallCount),0) AS CaseCallCount, ");
            builder.AppendLine("        isnull(max(CT.ConnTime),0) AS ConnTime, ");
            // unusedCount is written into the SQL as a literal number, so every row and every
            // total level shows the same unused-case figure.
            builder.AppendLine("        convert(bigint," + unusedCount.ToString() + ") AS UnusedCaseCount, ");
            builder.AppendLine("        isnull(max(TWU.WrapUpTime),0) AS WrapUpTime, ");

            // intQuestionCounter restarts at 0 in each question loop, and each loop walks
            // questionSplit in the same order. That keeps Q1, Q2 and so on in the select list
            // matched to the aliases created in the join loop further down.
            if (!string.IsNullOrEmpty(questionFilter)) {
                int intQuestionCounter = 0;
                foreach (string currQuestion in questionSplit) {
                    intQuestionCounter++;
                    // Each question adds four columns named from the question text, for example
                    // SUMQ5, MINQ5, MAXQ5 and AVGQ5 for a question Q5. The text must therefore be
                    // valid inside an unbracketed column alias.
                    builder.AppendLine("        isnull(max(Q" + intQuestionCounter.ToString() + ".SumAnswer),0) AS SUM" + currQuestion + ", ");
                    builder.AppendLine("        isnull(max(Q" + intQuestionCounter.ToString() + ".MinAnswer),0) AS MIN" + currQuestion + ", ");
                    builder.AppendLine("        isnull(max(Q" + intQuestionCounter.ToString() + ".MaxAnswer),0) AS MAX" + currQuestion + ", ");
                    builder.AppendLine("        isnull(max(Q" + intQuestionCounter.ToString() + ".AvgAnswer),0) AS AVG" + currQuestion + ", ");
                }
            }

            // The Total columns come from the per-date helpers joined on date rank only. Every
            // result-code row of the same date repeats the same date total.
            builder.AppendLine("        isnull(max(TNC.NbCalls),0) as TotalNbCalls, ");
            builder.AppendLine("        isnull(max(TNC.CallTime),0) AS TotalCallTime, ");
            builder.AppendLine("        isnull(max(TNC.PauseTime),0) AS TotalPauseTime, ");
            builder.AppendLine("        isnull(max(TNC.WaitTime),0) AS TotalWaitTime, ");
            builder.AppendLine("        isnull(max(TNC.SumOfAllTimes),0) AS TotalSumOfAllTimes, ");
            builder.AppendLine("        isnull(max(TNR.NbRespondents),0) AS TotalNbRespondents, ");
            builder.AppendLine("        isnull(max(TNR.CaseCallTime),0) AS TotalCaseCallTime, ");
            builder.AppendLine("        isnull(max(TNR.CaseCallCount),0) AS TotalCaseCallCount, ");
            builder.AppendLine("        convert(bigint," + unusedCount.ToString() + ") AS TotalUnusedCaseCount, ");
            builder.AppendLine("        isnull(max(TWU.WrapUpTime),0) AS TotalWrapUpTime, ");

            if (!string.IsNullOrEmpty(questionFilter)) {
                int intQuestionCounter = 0;
                foreach (string currQuestion in questionSplit) {
                    intQuestionCounter++;
                    builder.AppendLine("        isnull(max(TQ" + intQuestionCounter.ToString() + ".SumAnswer),0) AS TotalSUM" + currQuestion + ", ");
                    builder.AppendLine("        isnull(max(TQ" + intQuestionCounter.ToString() + ".MinAnswer),0) AS TotalMIN" + currQuestion + ", ");
                    builder.AppendLine("        isnull(max(TQ" + intQuestionCounter.ToString() + ".MaxAnswer),0) AS TotalMAX" + currQuestion + ", ");
                    builder.AppendLine("        isnull(max(TQ" + intQuestionCounter.ToString() + ".AvgAnswer),0) AS TotalAVG" + currQuestion + ", ");
                }
            }

            // The RC-suffixed totals come from the per-result-code helpers. Every date row of the
            // same code repeats the same value.
            builder.AppendLine("        isnull(max(TNCRC.NbCalls),0) as TotalNbCallsRC, ");
            builder.AppendLine("        isnull(max(TNCRC.CallTime),0) AS TotalCallTimeRC, ");
            // The pause, wait and combined-time RC totals are uncorrelated subqueries over the
            // one-row grand-total table. They give the same value on every output row and do not
            // depend on the result code.
            builder.AppendLine("        (Select sum(isnull(TNC.PauseTime,0)) as TotalPauseTimeRC");
            builder.AppendLine("                From    " + reportingTempDBName + ".dbo.[" + ReportSessionId.ToString() + "_" + currentUser.Trim() + "DateGrandTotalCallsTable] TNC ");
            builder.AppendLine("        ) AS TotalPauseTimeRC, ");
            builder.AppendLine("        (Select sum(isnull(TNC.WaitTime,0)) as TotalWaitTimeRC");
            builder.AppendLine("                From    " + reportingTempDBName + ".dbo.[" + ReportSessionId.ToString() + "_" + currentUser.Trim() + "DateGrandTotalCallsTable] TNC ");
            builder.AppendLine("        ) AS TotalWaitTimeRC, ");
            builder.AppendLine("        (Select sum(isnull(TNC.SumOfAllTimes,0)) as TotalSumOfAllTimesRC");
            builder.AppendLine("                From    " + reportingTempDBName + ".dbo.[" + ReportSessionId.ToString() + "_" + currentUser.Trim() + "DateGrandTotalCallsTable] TNC ");
            builder.AppendLine("        ) AS TotalSumOfAllTimesRC, ");
            builder.AppendLine("        isnull(max(TNRRC.NbRespondents),0) AS TotalNbRespondentsRC, ");
            builder.AppendLine("        isnull(max(TNRRC.CaseCallTime),0) AS TotalCaseCallTimeRC, ");
            builder.AppendLine("        isnull(max(TNRRC.CaseCallCount),0) AS TotalCaseCallCountRC, ");
            builder.AppendLine("        (Select sum(isnull(TWURC.WrapUpTime,0)) as TotalWrapUpTimeRC");
            builder.AppendLine("                From    " + reportingTempDBName + ".dbo.[" + ReportSessionId.ToString() + "_" + currentUser.Trim() + "DateGrandTotalWrapUpTimeTable] TWURC ");
            builder.AppendLine("        ) AS TotalWrapUpTimeRC, ");

            if (!string.IsNullOrEmpty(questionFilter)) {
                int intQuestionCounter = 0;
                foreach (string currQuestion in questionSplit) {
                    intQuestionCounter++;
                    builder.AppendLine("        isnull(max(TQ" + intQuestionCounter.ToString() + "RC.SumAnswer),0) AS TotalSUM" + currQuestion + "RC, ");
                    builder.AppendLine("        isnull(max(TQ" + intQuestionCounter.ToString() + "RC.MinAnswer),0) AS TotalMIN" + currQuestion + "RC, ");
                    builder.AppendLine("        isnull(max(TQ" + intQuestionCounter.ToString() + "RC.MaxAnswer),0) AS TotalMAX" + currQuestion + "RC, ");
                    builder.AppendLine("        isnull(max(TQ" + intQuestionCounter.ToString() + "RC.AvgAnswer),0) AS TotalAVG" + currQuestion + "RC, ");
                }
            }

            // TotalConnTime repeats the per-date connection time. Connection time has no per-code
            // split, so the date figure serves as its total.
            builder.AppendLine("        isnull(max(CT.ConnTime),0) AS TotalConnTime, ");
            // This subquery's own From clause brings in the raw connection table as CT, which
            // hides the outer CT alias inside the parentheses. Its CASE expressions therefore read
            // LoginTime and LogoutTime from raw sessions, not from DateConnTimeTable.
            builder.AppendLine("        (Select sum(convert(bigint,datediff(ss,");
            if (FromTimeFilter != "") {
                builder.AppendLine("           Case when substring(CT.LoginTime,1,5) >= '" + FromTimeFilter + "' ");
                builder.AppendLine("                     then convert(datetime,CT.LoginDate + ' ' + CT.LoginTime,101) ");
                builder.AppendLine("                when substring(CT.LoginTime,1,5) < '" + FromTimeFilter + "' ");
                builder.AppendLine("                     then convert(datetime,CT.LoginDate + ' " + FromTimeFilter + "',101) end ");
            } else {
                builder.AppendLine("           convert(datetime,CT.LoginDate + ' ' + CT.LoginTime,101) ");
            }
            builder.AppendLine("           , ");
            if (ToTimeFilter != "") {
                builder.AppendLine("           Case when substring(CT.LogoutTime,1,5) < '" + ToTimeFilter + "' ");
                builder.AppendLine("                     then convert(datetime,CT.LogoutDate + ' ' + CT.LogoutTime,101) ");
                builder.AppendLine("                when substring(CT.LogoutTime,1,5) >= '" + ToTimeFilter + "' ");
                builder.AppendLine("                     then convert(datetime,CT.LogoutDate + ' " + ToTimeFilter + "',101) end ");
            } else {
                builder.AppendLine("           convert(datetime,CT.LogoutDate + ' ' + CT.LogoutTime,101) ");
            }
            builder.AppendLine("          ))) as ConnTime ");
            builder.AppendLine("        From    " + reportingTempDBName + ".dbo." + TempConnTimeTableName + " CT ");
            builder.AppendLine("        Where  1=1 ");
            // These subqueries apply only the time-of-day overlap test and no date range. The
            // total covers every session in the connection temp table that overlaps the window.
            if (ToTimeFilter != "" && ToTimeFilter != "00:00") {
                builder.AppendLine("        and    substring(CT.LoginTime,1,5) < '" + ToTimeFilter + "' ");
            }
            if (FromTimeFilter != "") {
                builder.AppendLine("        and    substring(CT.LogoutTime,1,5) > '" + FromTimeFilter + "' ");
            }
            builder.AppendLine("        ) AS TotalConnTimeRC, ");
            // GrandTotalConnTime is built from the same expression and conditions as
            // TotalConnTimeRC, so the two columns always carry the same number.
            builder.AppendLine("        (Select sum(convert(bigint,datediff(ss,");
            if (FromTimeFilter != "") {
                builder.AppendLine("           Case when substring(CT.LoginTime,1,5) >= '" + FromTimeFilter + "' ");
                builder.AppendLine("                     then convert(datetime,CT.LoginDate + ' ' + CT.LoginTime,101) ");
                builder.AppendLine("                when substring(CT.LoginTime,1,5) < '" + FromTimeFilter + "' ");
                builder.AppendLine("                     then convert(datetime,CT.LoginDate + ' " + FromTimeFilter + "',101) end ");
            } else {
                builder.AppendLine("           convert(datetime,CT.LoginDate + ' ' + CT.LoginTime,101) ");
            }
            builder.AppendLine("           , ");
            if (ToTimeFilter != "") {
                builder.AppendLine("           Case when substring(CT.LogoutTime,1,5) < '" + ToTimeFilter + "' ");
                builder.AppendLine("                     then convert(datetime,CT.LogoutDate + ' ' + CT.LogoutTime,101) ");
                builder.AppendLine("                when substring(CT.LogoutTime,1,5) >= '" + ToTimeFilter + "' ");
                builder.AppendLine("                     then convert(datetime,CT.LogoutDate + ' " + ToTimeFilter + "',101) end ");
            } else {
                builder.AppendLine("           convert(datetime,CT.LogoutDate + ' ' + CT.LogoutTime,101) ");
            }
            builder.AppendLine("          ))) as ConnTime ");
            builder.AppendLine("        From    " + reportingTempDBName + ".dbo." + TempConnTimeTableName + " CT ");
            builder.AppendLine("        Where  1=1 ");
            if (ToTimeFilter != "" && ToTimeFilter != "00:00") {
                builder.AppendLine("        and    substring(CT.LoginTime,1,5) < '" + ToTimeFilter + "' ");
            }
            if (FromTimeFilter != "") {
                builder.AppendLine("        and    substring(CT.LogoutTime,1,5) > '" + FromTimeFilter + "' ");
            }
            builder.AppendLine("        ) AS GrandTotalConnTime, ");
            builder.AppendLine("        convert(bigint," + unusedCount.ToString() + ") AS TotalUnusedCaseCountRC, ");
            // Each grand total is a scalar subquery over a one-row grand-total table. The outer
            // sum() returns that row's value and adds no rows to the grouped result.
            builder.AppendLine("        (Select sum(isnull(GTNC.NbCalls,0)) as GrandTotalNbCalls ");
            builder.AppendLine("                From    " + reportingTempDBName + ".dbo.[" + ReportSessionId.ToString() + "_" + currentUser.Trim() + "DateGrandTotalCallsTable] GTNC ");
            builder.AppendLine("        ) AS GrandTotalNbCalls, ");
            builder.AppendLine("        (Select sum(isnull(GTNC.CallTime,0)) as GrandTotalCallTime ");
            builder.AppendLine("                From    " + reportingTempDBName + ".dbo.[" + ReportSessionId.ToString() + "_" + currentUser.Trim() + "DateGrandTotalCallsTable] GTNC ");
            builder.AppendLine("        ) AS GrandTotalCallTime, ");
            builder.AppendLine("        (Select sum(isnull(GTNC.PauseTime,0)) as GrandTotalPauseTime ");
            builder.AppendLine("                From    " + reportingTempDBName + ".dbo.[" + ReportSessionId.ToString() + "_" + currentUser.Trim() + "DateGrandTotalCallsTable] GTNC ");
            builder.AppendLine("        ) AS GrandTotalPauseTime, ");
            builder.AppendLine("        (Select sum(isnull(GTNC.WaitTime,0)) as GrandTotalWaitTime ");
            builder.AppendLine("                From    " + reportingTempDBName + ".dbo.[" + ReportSessionId.ToString() + "_" + currentUser.Trim() + "DateGrandTotalCallsTable] GTNC ");
            builder.AppendLine("        ) AS GrandTotalWaitTime, ");
            builder.AppendLine("        (Select sum(isnull(GTNC.SumOfAllTimes,0)) as GrandTotalSumOfAllTimes ");
            builder.AppendLine("                From    " + reportingTempDBName + ".dbo.[" + ReportSessionId.ToString() + "_" + currentUser.Trim() + "DateGrandTotalCallsTable] GTNC ");
            builder.AppendLine("        ) AS GrandTotalSumOfAllTimes, ");
            builder.AppendLine("        (Select sum(isnull(GTNR.NbRespondents,0)) as GrandTotalNbRespondents ");
            builder.AppendLine("                From    " + reportingTempDBName + ".dbo.[" + ReportSessionId.ToString() + "_" + currentUser.Trim() + "DateGrandTotalRespondentsTable] GTNR ");
            builder.AppendLine("        ) AS GrandTotalNbRespondents, ");
            builder.AppendLine("        (Select sum(isnull(GTNR.CaseCallTime,0)) AS GrandTotalCaseCallTime ");
            builder.AppendLine("                From    " + reportingTempDBName + ".dbo.[" + ReportSessionId.ToString() + "_" + currentUser.Trim() + "DateGrandTotalRespondentsTable] GTNR ");
            builder.AppendLine("        ) AS GrandTotalCaseCallTime, ");
            builder.AppendLine("        (Select sum(isnull(GTNR.CaseCallCount,0)) AS GrandTotalCaseCallCount ");
            builder.AppendLine("                From    " + reportingTempDBName + ".dbo.[" + ReportSessionId.ToString() + "_" + currentUser.Trim() + "DateGrandTotalRespondentsTable] GTNR ");
            builder.AppendLine("        ) AS GrandTotalCaseCallCount, ");
            // The inner alias says GrandTotalWrapUpTimeRC, but only the outer AS name,
            // GrandTotalWrapUpTime, becomes the column name.
            builder.AppendLine("        (Select sum(isnull(GTWU.WrapUpTime,0)) as GrandTotalWrapUpTimeRC");
            builder.AppendLine("                From    " + reportingTempDBName + ".dbo.[" + ReportSessionId.ToString() + "_" + currentUser.Trim() + "DateGrandTotalWrapUpTimeTable] GTWU ");
            builder.AppendLine("        ) AS GrandTotalWrapUpTime, ");

            if (!string.IsNullOrEmpty(questionFilter)) {
                foreach (string currQuestion in questionSplit) {
                    // DateGrandTotalQuestionStatTable has one row per question, so each subquery
                    // returns that question's stored figure. If the question had no responses
                    // after filtering, it returns NULL, because no isnull wraps the subquery
                    // result.
                    builder.AppendLine("        (Select sum(isnull(GTQ.SumAnswer,0)) AS GrandTotalSUM" + currQuestion + "  ");
                    builder.AppendLine("                From    " + reportingTempDBName + ".dbo.[" + ReportSessionId.ToString() + "_" + currentUser.Trim() + "DateGrandTotalQuestionStatTable] GTQ ");
                    builder.AppendLine("                Where    GTQ.Question = '" + currQuestion + "' ");
                    builder.AppendLine("        ) AS GrandTotalSUM" + currQuestion + ", ");
                    builder.AppendLine("        (Select min(isnull(GTQ.MinAnswer,0)) AS GrandTotalMIN" + currQuestion + "  ");
                    builder.AppendLine("                From    " + reportingTempDBName + ".dbo.[" + ReportSessionId.ToString() + "_" + currentUser.Trim() + "DateGrandTotalQuestionStatTable] GTQ ");
                    builder.AppendLine("                Where    GTQ.Question = '" + currQuestion + "' ");
                    builder.AppendLine("        ) AS GrandTotalMIN" + currQuestion + ", ");
                    builder.AppendLine("        (Select max(isnull(GTQ.MaxAnswer,0)) AS GrandTotalMAX" + currQuestion + "  ");
                    builder.AppendLine("                From    " + reportingTempDBName + ".dbo.[" + ReportSessionId.ToString() + "_" + currentUser.Trim() + "DateGrandTotalQuestionStatTable] GTQ ");
                    builder.AppendLine("                Where    GTQ.Question = '" + currQuestion + "' ");
                    builder.AppendLine("        ) AS GrandTotalMAX" + currQuestion + ", ");
                    builder.AppendLine("        (Select avg(isnull(GTQ.AvgAnswer,0)) AS GrandTotalAVG" + currQuestion + "  ");
                    builder.AppendLine("                From    " + reportingTempDBName + ".dbo.[" + ReportSessionId.ToString() + "_" + currentUser.Trim() + "DateGrandTotalQuestionStatTable] GTQ ");
                    builder.AppendLine("                Where    GTQ.Question = '" + currQuestion + "' ");
                    builder.AppendLine("        ) AS GrandTotalAVG" + currQuestion + ", ");
                }
            }

            // This is the last select-list item and the only one without a trailing comma. Every
            // earlier line ends in ", ", so any new column must be added above it.
            builder.AppendLine("        convert(bigint," + unusedCount.ToString() + ") AS GrandTotalUnusedCaseCount ");

            /* 2014-10-14. Have to create empty table for the day that there is no data, thus use full table view instead.
             */
            if (reportTableQuery.Length == 0) {
                // The Into clause is added only when reportTableQuery is still empty. The
                // statement then creates ReportTable from the layout. Otherwise the text is simply
                // concatenated onto what reportTableQuery already holds.
                builder.AppendLine("        Into [" + ReportSessionId.ToString() + "_" + currentUser.Trim() + "ReportTable] ");
            }
            // The date table drives the query, so every date it contains produces a row. All other
            // sources are left-joined and show 0 through isnull where they have no data.
            builder.AppendLine("        From        " + reportingTempDBName + ".dbo." + TempDateTableName + " DT ");
            if (ResultCodeInLayout) {
                // With result codes in the layout, the cross join makes one row for every result
                // code and date pair. A code that had no calls on a date still gets a zero row.
                builder.AppendLine("        cross join  " + reportingTempDBName + ".dbo." + TempResultCodeTableName + " RCT ");
            }
            // NC is the only join on the raw date and result code values, because DateCallsTable
            // keeps CallDate and ResultCode rather than ranks.
            builder.AppendLine("        left join   " + reportingTempDBName + ".dbo.[" + ReportSessionId.ToString() + "_" + currentUser.Trim() + "DateCallsTable] NC    on  NC.CallDate = DT.DateId ");
            if (ResultCodeInLayout) {
                builder.AppendLine("                            and NC.ResultCode = RCT.ResultCodeId ");
            }
            // NR is joined on date rank and, when result codes are in the layout, on result code
            // rank, matching the two keys DateRespondentsTable is grouped by.
            builder.AppendLine("        left join   " + reportingTempDBName + ".dbo.[" + ReportSessionId.ToString() + "_" + currentUser.Trim() + "DateRespondentsTable] NR    on  NR.DateRank = DT.DateRank ");
            if (ResultCodeInLayout) {
                builder.AppendLine("                            and NR.ResultCodeRank = RCT.ResultCodeRank ");
            }
            // Connection time, per-date totals and wrap-up time are keyed only by date rank, so
            // each of these joins adds at most one row per date.
            builder.AppendLine("        left join   " + reportingTempDBName + ".dbo.[" + ReportSessionId.ToString() + "_" + currentUser.Trim() + "DateConnTimeTable] CT    on  CT.DateRank = DT.DateRank ");
            builder.AppendLine("        left join   " + reportingTempDBName + ".dbo.[" + ReportSessionId.ToString() + "_" + currentUser.Trim() + "DateTotalCallsTable] TNC   on TNC.DateRank = DT.DateRank ");
            builder.AppendLine("        left join   " + reportingTempDBName + ".dbo.[" + ReportSessionId.ToString() + "_" + currentUser.Trim() + "DateTotalRespondentsTable] TNR    on  TNR.DateRank = DT.DateRank ");
            builder.AppendLine("        left join   " + reportingTempDBName + ".dbo.[" + ReportSessionId.ToString() + "_" + currentUser.Trim() + "DateTotalWrapUpTimeTable] TWU    on  TWU.DateRank = DT.DateRank ");
            // The per-code totals are joined on the result code rank from RCT, so the same totals
            // repeat on every date row of that code.
            builder.AppendLine("        left join   " + reportingTempDBName + ".dbo.[" + ReportSessionId.ToString() + "_" + currentUser.Trim() + "DateTotalCallsRCTable] TNCRC   on TNCRC.ResultCodeRank = RCT.ResultCodeRank ");
            builder.AppendLine("        left join   " + reportingTempDBName + ".dbo.[" + ReportSessionId.ToString() + "_" + currentUser.Trim() + "DateTotalRespondentsRCTable] TNRRC    on  TNRRC.ResultCodeRank = RCT.ResultCodeRank ");

            if (!string.IsNullOrEmpty(questionFilter)) {
                int intQuestionCounter = 0;
                foreach (string currQuestion in questionSplit) {
                    intQuestionCounter++;
                    // Each question gets its own alias set: Qn for detail, TQn for date totals and
                    // TQnRC for code totals. Each alias is narrowed by Question = the question
                    // text, so only that question's row is matched.
                    builder.AppendLine("        left join   " + reportingTempDBName + ".dbo.[" + ReportSessionId.ToString() + "_" + currentUser.Trim() + "DateQuestionStatTable] Q" + intQuestionCounter.ToString() + "   on Q" + intQuestionCounter.ToString() + ".DateRank = DT.DateRank ");
                    builder.AppendLine("                                                                              and Q" + intQuestionCounter.ToString() + ".Question = '" + currQuestion + "' ");
                    if (ResultCodeInLayout) {
                        builder.AppendLine("                                                                       and Q" + intQuestionCounter.ToString() + ".ResultCodeRank = RCT.ResultCodeRank ");
                    }
                    builder.AppendLine("        left join   " + reportingTempDBName + ".dbo.[" + ReportSessionId.ToString() + "_" + currentUser.Trim() + "DateTotalQuestionStatTable] TQ" + intQuestionCounter.ToString() + "   on TQ" + intQuestionCounter.ToString() + ".DateRank = DT.DateRank ");
                    builder.AppendLine("                                                                              and TQ" + intQuestionCounter.ToString() + ".Question = '" + currQuestion + "' ");
                    builder.AppendLine("        left join   " + reportingTempDBName + ".dbo.[" + ReportSessionId.ToString() + "_" + currentUser.Trim() + "DateTotalQuestionStatRCTable] TQ" + intQuestionCounter.ToString() + "RC   on TQ" + intQuestionCounter.ToString() + "RC.ResultCodeRank = RCT.ResultCodeRank ");
                    builder.AppendLine("                                                                              and TQ" + intQuestionCounter.ToString() + "RC.Question = '" + currQuestion + "' ");
                }
            }

            // With result codes, each group is one result code and date pair; without them, each
            // group is one date. This matches the two shapes of the select list above.
            if (ResultCodeInLayout) {
                builder.AppendLine("        Group by RCT.ResultCodeRank,DT.DateRank ");
            } else {
                builder.AppendLine("        Group by DT.DateRank ");
            }

            // The finished SELECT is appended to reportTableQuery and is not run here. Whoever
            // runs reportTableQuery must do so while the helper tables created above still exist.
            reportTableQuery += builder.ToString();
            // Clear empties the builder once its text has been copied into reportTableQuery.
            builder.Clear();
            
        }     //Close Create DATE SQL Code
    }
}
