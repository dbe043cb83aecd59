/*
 * Builds and runs a chain of SQL Server SELECT ... INTO statements. They aggregate call,
 * respondent, answer, connection and wrap-up data from staging tables in the reporting temp
 * database into per-session tables. It then assembles one final SELECT that joins those tables
 * into the time-of-day report. Each intermediate table is keyed by time bucket, result code, or
 * both, or holds grand totals. The same interviewer, result-code, date and hour filters are
 * written into the statements for each one. Intermediate tables are created at once through the
 * data manager, but the final statement is only appended to reportTableQuery, so those tables must
 * still exist when that string is later run.
 */
using System;
using System.Text;

namespace Torrira.Reporting
{
    public partial class SQLGenerator
    {
        #region Script TemplateTime
        /// <summary>
        /// Works entirely through side effects. Each block empties the shared builder, writes a
        /// drop-if-exists plus SELECT INTO script, and passes it to CreateTempTable for the
        /// reporting temp database. Block order matters because the closing SELECT reads, by name,
        /// every table built above, including scalar subqueries over the grand-total tables. Every
        /// table name is ReportSessionId, an underscore, the trimmed currentUser and a fixed
        /// suffix. Different session ids or users therefore get different names, and a rerun for
        /// the same pair drops and replaces its own tables.
        /// </summary>
        private void CreateTimeSQL()
        {
            // Numbers the aliases Q1, TQ1, TQ1RC and so on in every question loop. It is reset to
            // zero before each loop, so the n-th question gets the same number in the select list
            // and in the join list.
            int i = 0;
            // One builder holds one script at a time. Setting Length to zero before each block
            // discards the previous script after it has been executed, and the final report SELECT
            // is the last thing built in it.
            StringBuilder sTab = new StringBuilder();
            //Create Select of calls, Time by result code

            sTab.AppendLine("if exists (select * from dbo.sysobjects where id = object_id('[" + ReportSessionId + "_" + currentUser.Trim() + "TimeCallsTable]')) DROP TABLE [" + ReportSessionId + "_" + currentUser.Trim() + "TimeCallsTable]; ");
            // Calls table: one row per time bucket and raw result code, holding the number of
            // calls and their summed CallTime, with null call times counted as zero.
            sTab.AppendLine("Select TT.TimeRank, ");
            sTab.AppendLine("       ST.ResultCode, ");
            sTab.AppendLine("       sum(isnull(ST.CallTime,0)) as CallTime, ");
            // Count(*) is converted to bigint so this column has the same type as the other counts
            // that the final SELECT combines with it.
            sTab.AppendLine("       convert(bigint,Count (*)) as NbCalls ");
            sTab.AppendLine("       Into [" + ReportSessionId + "_" + currentUser.Trim() + "TimeCallsTable] ");
            sTab.AppendLine("       From    " + reportingTempDBName + ".dbo." + TempStatisticTableName + " ST ");
            // Joining the respondent staging table on respondent and project keeps only calls
            // whose respondent appears there for the same project.
            sTab.AppendLine("       join    " + reportingTempDBName + ".dbo." + TempRespondentTableName + " RT     on  RT.ResRespondent = ST.Respondent");
            sTab.AppendLine("                                                                          and RT.ProjectId = ST.ProjectId");
            // Places each call in a time bucket. Characters 1-5 of TimeId hold the bucket start
            // and characters 7-11 its end, and a call matches when start <= CallHourMin < end.
            // These are text comparisons, which follow clock order for fixed-width zero-padded
            // HH:MM values. Example: a bucket from 08:00 to 09:00 takes a call at 08:59 but not
            // one at 09:00, which falls into the bucket starting at 09:00. A call outside every
            // bucket is dropped by this inner join.
            sTab.AppendLine("       join    " + reportingTempDBName + ".dbo." + TempTimeTableName + " TT  on  substring(TT.TimeId,1,5) <= ST.CallHourMin ");
            sTab.AppendLine("                                                                 and substring(TT.TimeId,7,5) > ST.CallHourMin ");
            // The always-true condition lets every optional filter below begin with "and", whether
            // or not another filter comes before it.
            sTab.AppendLine("       Where    1=1 ");
            sTab.AppendLine("       --and      ST.ProjectId in (" + projectIdList + ") ");

            // InterviewerFilter is placed verbatim inside "not in (...)", so it holds a ready-made
            // SQL list of values to exclude; an empty string means nobody is excluded.
            if (InterviewerFilter != "")
            {
                sTab.AppendLine("       and      ST.Interviewer not in (" + InterviewerFilter + ") ");
            }
            // ResultCodeFilter works the same way as an exclusion list, applied here to the call's
            // own result code.
            if (ResultCodeFilter != "")
            {
                sTab.AppendLine("       and      ST.ResultCode not in (" + ResultCodeFilter + ") ");
            }
            // Date bounds are inclusive at both ends, and each applies alone when the other is
            // empty. Example: only a from date gives a single ">=" line, only a to date a single
            // "<=" line, and both give two lines.
            if (fromDateFilter != "")
            {
                if (toDateFilter != "")
                {
                    sTab.AppendLine("       and      ST.CallDate >= '" + fromDateFilter + "' ");
                    sTab.AppendLine("       and      ST.CallDate <= '" + toDateFilter + "' ");
                }
                else
                {
                    sTab.AppendLine("       and      ST.CallDate >= '" + fromDateFilter + "' ");
                }
            }
            else if (toDateFilter != "")
            {
                sTab.AppendLine("       and      ST.CallDate <= '" + toDateFilter + "' ");
            }
            // The hour window includes its start and excludes its end, matching the bucket rule. A
            // ToTimeFilter of "00:00" is treated as no upper limit, because "< '00:00'" matches no
            // zero-padded time. Example: From 18:00 with To 00:00 keeps only CallHourMin >=
            // '18:00'. From 08:00 with To 12:00 keeps 08:00 through 11:59.
            if (FromTimeFilter != "")
            {
                if (ToTimeFilter != "" && ToTimeFilter != "00:00")
                {
                    sTab.AppendLine("       and      ST.CallHourMin >= '" + FromTimeFilter + "' and ST.CallHourMin < '" + ToTimeFilter + "' ");
                }
                else
                {
                    sTab.AppendLine("       and      ST.CallHourMin >= '" + FromTimeFilter + "' ");
                }
            }
            else if (ToTimeFilter != "" && ToTimeFilter != "00:00")
            {
                sTab.AppendLine("       and      ST.CallHourMin < '" + ToTimeFilter + "' ");
            }
            // Grouping by the raw ResultCode rather than its rank is why the final query joins
            // this table on RCT.ResultCodeId.
            sTab.AppendLine("       Group by ST.ResultCode, TT.TimeRank ");
            // Executes the script now in the temp database; the final SELECT depends on this table
            // existing.
            Torrira.Data.Reporting.Manager.CreateTempTable(sTab.ToString(), reportingTempDBName);

            //create temp tables NbRespondents,TimeSpent( CaseCallTime Converted ) by ResultCode
            sTab.Length = 0;
            sTab.AppendLine("if exists (select * from dbo.sysobjects where id = object_id('[" + ReportSessionId + "_" + currentUser.Trim() + "TimeRespondentsTable]')) DROP TABLE [" + ReportSessionId + "_" + currentUser.Trim() + "TimeRespondentsTable]; ");
            // Respondents table: one row per time bucket and result code rank, counting
            // respondents and summing their CaseCallTime and ResCallCount.
            sTab.AppendLine("Select TT.TimeRank, ");
            sTab.AppendLine("       RC.ResultCodeRank, ");
            sTab.AppendLine("       convert(bigint,Count (*)) as NbRespondents, ");
            sTab.AppendLine("       sum(isnull(RT.CaseCallTime,0)) as CaseCallTime, ");
            sTab.AppendLine("       sum(isnull(RT.ResCallCount,0)) as CaseCallCount ");
            sTab.AppendLine("       Into [" + ReportSessionId + "_" + currentUser.Trim() + "TimeRespondentsTable] ");
            sTab.AppendLine("       From     " + reportingTempDBName + ".dbo." + TempRespondentTableName + " RT ");
            sTab.AppendLine("       join     " + reportingTempDBName + ".dbo." + TempStatisticTableName + " ST     on  ST.Respondent = RT.ResRespondent ");
            // Matching CallNumber to ResCallCount keeps only the statistic rows whose call number
            // equals the respondent's call count. The respondent is therefore bucketed by that
            // call's time. Example: a respondent with ResCallCount 3 is placed by the time of call
            // number 3. If no statistic row carries that number, the respondent drops out of this
            // table.
            sTab.AppendLine("                                                                          and ST.CallNumber = RT.ResCallCount ");
            sTab.AppendLine("                                                                          and ST.ProjectId = RT.ProjectId");
            sTab.AppendLine("       join    " + reportingTempDBName + ".dbo." + TempTimeTableName + " TT           on  substring(TT.TimeId,1,5) <= ST.CallHourMin ");
            sTab.AppendLine("                                                                          and substring(TT.TimeId,7,5) > ST.CallHourMin ");
            // The result code comes from the respondent's ResCodeResult, not the call's
            // ResultCode, and is grouped by its rank. Respondents whose code has no row in the
            // result code table are dropped by this inner join.
            sTab.AppendLine("       join     " + reportingTempDBName + ".dbo." + TempResultCodeTableName + " RC    on  RC.ResultCodeId = RT.ResCodeResult ");
            sTab.AppendLine("       Where    1=1 ");
            sTab.AppendLine("       --and      ST.ProjectId in (" + projectIdList + ") ");

            if (InterviewerFilter != "")
            {
                sTab.AppendLine("       and      ST.Interviewer not in (" + InterviewerFilter + ") ");
            }
            if (ResultCodeFilter != "")
            {
                // The exclusion list is applied to the respondent's result code, in line with the
                // grouping. The interviewer, date and hour filters still apply to the matched
                // call.
                sTab.AppendLine("       and      RT.ResCodeResult not in (" + ResultCodeFilter + ") ");
            }
            if (fromDateFilter != "")
            {
                if (toDateFilter != "")
                {
                    sTab.AppendLine("       and      ST.CallDate >= '" + fromDateFilter + "' ");
                    sTab.AppendLine("       and      ST.CallDate <= '" + toDateFilter + "' ");
                }
                else
                {
                    sTab.AppendLine("       and      ST.CallDate >= '" + fromDateFilter + "' ");
                }
            }
            else if (toDateFilter != "")
            {
                sTab.AppendLine("       and      ST.CallDate <= '" + toDateFilter + "' ");
            }
            if (FromTimeFilter != "")
            {
                if (ToTimeFilter != "" && ToTimeFilter != "00:00")
                {
                    sTab.AppendLine("       and      ST.CallHourMin >= '" + FromTimeFilter + "' and ST.CallHourMin < '" + ToTimeFilter + "' ");
                }
                else
                {
                    sTab.AppendLine("       and      ST.CallHourMin >= '" + FromTimeFilter + "' ");
                }
            }
            else if (ToTimeFilter != "" && ToTimeFilter != "00:00")
            {
                sTab.AppendLine("       and      ST.CallHourMin < '" + ToTimeFilter + "' ");
            }
            // Grouping on the rank lets several result code ids that share a rank fold into one
            // row.
            sTab.AppendLine("       Group by RC.ResultCodeRank, TT.TimeRank ");
            Torrira.Data.Reporting.Manager.CreateTempTable(sTab.ToString(), reportingTempDBName);

            //Tab for Question
            if (!string.IsNullOrEmpty(questionFilter))
            {
                sTab.Length = 0;
                sTab.AppendLine("if exists (select * from dbo.sysobjects where id = object_id('[" + ReportSessionId + "_" + currentUser.Trim() + "TimeQuestionStatTable]')) DROP TABLE [" + ReportSessionId + "_" + currentUser.Trim() + "TimeQuestionStatTable]; ");
                // Per question, result code rank and time bucket: sum, minimum, maximum and
                // average of Answer. Nulls become zero before aggregating, so they lower the
                // minimum and the average rather than being skipped. Example: answers 4, null and
                // 8 give sum 12, min 0, max 8, and an average over three values.
                sTab.AppendLine("Select RT.Question, ");
                sTab.AppendLine("       RC.ResultCodeRank, ");
                sTab.AppendLine("       TT.TimeRank, ");
                sTab.AppendLine("       sum(isnull(RT.Answer,0)) as SumAnswer, ");
                sTab.AppendLine("       min(isnull(RT.Answer,0)) as MinAnswer, ");
                sTab.AppendLine("       max(isnull(RT.Answer,0)) as MaxAnswer, ");
                sTab.AppendLine("       avg(isnull(RT.Answer,0)) as AvgAnswer ");
                sTab.AppendLine("       Into [" + ReportSessionId + "_" + currentUser.Trim() + "TimeQuestionStatTable] ");
                // Response rows carry their own CallHourMin, CallDate, Interviewer and ResultCode,
                // so this block filters and buckets them directly without the statistic table.
                sTab.AppendLine("       From     " + reportingTempDBName + ".dbo." + TempResponseTableName + " RT ");
                sTab.AppendLine("       join    " + reportingTempDBName + ".dbo." + TempTimeTableName + " TT           on  substring(TT.TimeId,1,5) <= RT.CallHourMin ");
                sTab.AppendLine("                                                                          and substring(TT.TimeId,7,5) > RT.CallHourMin ");
                sTab.AppendLine("       join     " + reportingTempDBName + ".dbo." + TempResultCodeTableName + " RC   on  RC.ResultCodeId = RT.ResultCode ");
                sTab.AppendLine("       Where    1=1 ");
                sTab.AppendLine("       --and      RT.ProjectId in (" + projectIdList + ") ");

                if (InterviewerFilter != "")
                {
                    // All filters here read columns of the response table itself, with the same
                    // meaning as in the call tables.
                    sTab.AppendLine("       and      RT.Interviewer not in (" + InterviewerFilter + ") ");
                }
                if (ResultCodeFilter != "")
                {
                    sTab.AppendLine("       and      RT.ResultCode not in (" + ResultCodeFilter + ") ");
                }
                if (fromDateFilter != "")
                {
                    if (toDateFilter != "")
                    {
                        sTab.AppendLine("       and      RT.CallDate >= '" + fromDateFilter + "' ");
                        sTab.AppendLine("       and      RT.CallDate <= '" + toDateFilter + "' ");
                    }
                    else
                    {
                        sTab.AppendLine("       and      RT.CallDate >= '" + fromDateFilter + "' ");
                    }
                }
                else if (toDateFilter != "")
                {
                    sTab.AppendLine("       and      RT.CallDate <= '" + toDateFilter + "' ");
                }
                if (FromTimeFilter != "")
                {
                    if (ToTimeFilter != "" && ToTimeFilter != "00:00")
                    {
                        sTab.AppendLine("       and      RT.CallHourMin >= '" + FromTimeFilter + "' and RT.CallHourMin < '" + ToTimeFilter + "' ");
                    }
                    else
                    {
                        sTab.AppendLine("       and      RT.CallHourMin >= '" + FromTimeFilter + "' ");
                    }
                }
                else if (ToTimeFilter != "" && ToTimeFilter != "00:00")
                {
                    sTab.AppendLine("       and      RT.CallHourMin < '" + ToTimeFilter + "' ");
                }
                sTab.AppendLine("       Group by RT.Question, RC.ResultCodeRank, TT.TimeRank ");
                Torrira.Data.Reporting.Manager.CreateTempTable(sTab.ToString(), reportingTempDBName);
            }
            //Create Connection Time table by TimeId
            sTab.Length = 0;
            sTab.AppendLine("if exists (select * from dbo.sysobjects where id = object_id('[" + ReportSessionId + "_" + currentUser.Trim() + "TimeConnTimeTable]')) DROP TABLE [" + ReportSessionId + "_" + currentUser.Trim() + "TimeConnTimeTable]; ");
            // Connection time table: per time bucket, total seconds of interviewer sessions
            // overlapping that bucket. Each session is clipped to the bucket, and to the hour
            // filter when one is set, by choosing a clipped start and a clipped end. The datediff
            // of the two is summed in seconds as bigint.
            sTab.AppendLine("Select TT.TimeRank, ");
            sTab.AppendLine("       sum(convert(bigint,datediff(ss,");
            // The overlap starts at the latest of the login time, the bucket start and
            // FromTimeFilter. When login is at or after both others, the full login timestamp is
            // kept; otherwise the login date is combined with whichever HH:MM is later. Example:
            // login 08:40:15 in bucket 08:00 starts at 08:40:15. In bucket 09:00 it starts at
            // 09:00. With From 09:30 in bucket 09:00 it starts at 09:30.
            if (FromTimeFilter != "")
            {
                sTab.AppendLine("           Case when substring(CT.LoginTime,1,5) >= '" + FromTimeFilter + "' and substring(CT.LoginTime,1,5) >= substring(TT.TimeId,1,5) ");
                // Style 101 makes convert read the concatenated text with the date in mm/dd/yyyy
                // form.
                sTab.AppendLine("                     then convert(datetime,CT.LoginDate + ' ' + CT.LoginTime,101) ");
                sTab.AppendLine("                when substring(CT.LoginTime,1,5) >= '" + FromTimeFilter + "' and substring(CT.LoginTime,1,5) < substring(TT.TimeId,1,5) ");
                sTab.AppendLine("                     then convert(datetime,CT.LoginDate + ' ' + substring(TT.TimeId,1,5),101) ");
                sTab.AppendLine("                when substring(CT.LoginTime,1,5) < '" + FromTimeFilter + "' and '" + FromTimeFilter + "' >= substring(TT.TimeId,1,5) ");
                sTab.AppendLine("                     then convert(datetime,CT.LoginDate + ' " + FromTimeFilter + "',101) ");
                sTab.AppendLine("                when substring(CT.LoginTime,1,5) < '" + FromTimeFilter + "' and '" + FromTimeFilter + "' < substring(TT.TimeId,1,5) ");
                sTab.AppendLine("                     then convert(datetime,CT.LoginDate + ' ' + substring(TT.TimeId, 1, 5),101) end ");
            }
            else
            {
                // Without a From filter only the login time and the bucket start compete for the
                // start of the overlap.
                sTab.AppendLine("           Case when substring(CT.LoginTime,1,5) >= substring(TT.TimeId,1,5) ");
                sTab.AppendLine("                     then convert(datetime,CT.LoginDate + ' ' + CT.LoginTime,101) ");
                sTab.AppendLine("                when substring(CT.LoginTime,1,5) < substring(TT.TimeId,1,5) ");
                sTab.AppendLine("                     then convert(datetime,CT.LoginDate + ' ' + substring(TT.TimeId,1,5),101) end ");
            }
            sTab.AppendLine("           , ");
            // The overlap ends at the earliest of the logout time, the bucket end and
            // ToTimeFilter, mirroring the start logic. Example: logout 10:15:30 in bucket
            // 10:00-11:00 ends at 10:15:30. In bucket 09:00-10:00 it ends at 10:00. With To 10:05
            // in the 10:00 bucket it ends at 10:05.
            if (ToTimeFilter != "")
            {
                sTab.AppendLine("           Case when substring(CT.LogoutTime,1,5) < '" + ToTimeFilter + "' and substring(CT.LogoutTime,1,5) < substring(TT.TimeId,7,5) ");
                sTab.AppendLine("                     then convert(datetime,CT.LogoutDate + ' ' + CT.LogoutTime,101) ");
                sTab.AppendLine("                when substring(CT.LogoutTime,1,5) < '" + ToTimeFilter + "' and substring(CT.LogoutTime,1,5) >= substring(TT.TimeId,7,5) ");
                sTab.AppendLine("                     then convert(datetime,CT.LogoutDate + ' ' + substring(TT.TimeId,7,5),101) ");
                sTab.AppendLine("                when substring(CT.LogoutTime,1,5) >= '" + ToTimeFilter + "' and '" + ToTimeFilter + "' < substring(TT.TimeId,7,5) ");
                sTab.AppendLine("                     then convert(datetime,CT.LogoutDate + ' " + ToTimeFilter + "',101) ");
                sTab.AppendLine("                when substring(CT.LogoutTime,1,5) >= '" + ToTimeFilter + "' and '" + ToTimeFilter + "' >= substring(TT.TimeId,7,5) ");
                sTab.AppendLine("                     then convert(datetime,CT.LogoutDate + ' ' + substring(TT.TimeId, 7, 5),101) end ");
            }
            else
            {
                // Without a To filter only the logout time and the bucket end compete for the end
                // of the overlap.
                sTab.AppendLine("           Case when substring(CT.LogoutTime,1,5) < substring(TT.TimeId,7,5) ");
                sTab.AppendLine("                     then convert(datetime,CT.LogoutDate + ' ' + CT.LogoutTime,101) ");
                sTab.AppendLine("                when substring(CT.LogoutTime,1,5) >= substring(TT.TimeId,7,5) ");
                sTab.AppendLine("                     then convert(datetime,CT.LogoutDate + ' ' + substring(TT.TimeId,7,5),101) end ");
            }
            // Closes the datediff, the bigint conversion and the sum. Converting each difference
            // to bigint before summing keeps a large total of seconds from overflowing int.
            // Example: a session from 08:40:00 to 10:15:00 over hourly buckets gives 1200 s at
            // 08:00, 3600 s at 09:00 and 900 s at 10:00.
            sTab.AppendLine("          ))) as ConnTime ");
            sTab.AppendLine("       Into [" + ReportSessionId + "_" + currentUser.Trim() + "TimeConnTimeTable] ");
            sTab.AppendLine("       From    " + reportingTempDBName + ".dbo." + TempConnTimeTableName + " CT ");
            // A session joins every bucket it touches: the bucket start is at or before the logout
            // HH:MM, and the bucket end is after the login HH:MM.
            sTab.AppendLine("       join    " + reportingTempDBName + ".dbo." + TempTimeTableName + " TT           on  substring(TT.TimeId,1,5) <= substring(CT.LogoutTime,1,5) ");
            sTab.AppendLine("                                                                          and substring(TT.TimeId,7,5) > substring(CT.LoginTime,1,5) ");
            sTab.AppendLine("       Where    1=1 ");

            // Date bounds on connection rows are applied to LoginDate.
            if (fromDateFilter != "")
            {
                if (toDateFilter != "")
                {
                    sTab.AppendLine("       and      CT.LoginDate >= '" + fromDateFilter + "' ");
                    sTab.AppendLine("       and      CT.LoginDate <= '" + toDateFilter + "' ");
                }
                else
                {
                    sTab.AppendLine("       and      CT.LoginDate >= '" + fromDateFilter + "' ");
                }
            }
            else if (toDateFilter != "")
            {
                sTab.AppendLine("       and      CT.LoginDate <= '" + toDateFilter + "' ");
            }
            // Keeps sessions that overlap the hour window: login before To and logout at or after
            // From. With To empty or "00:00", only the From side applies.
            if (FromTimeFilter != "")
            {
                if (ToTimeFilter != "" && ToTimeFilter != "00:00")
                {
                    sTab.AppendLine("       and      substring(CT.Logintime,1,5) < '" + ToTimeFilter + "' and substring(CT.Logouttime,1,5) >= '" + FromTimeFilter + "' ");
                }
                else
                {
                    sTab.AppendLine("       and      substring(CT.Logouttime,1,5) >= '" + FromTimeFilter + "' ");
                }
            }
            else if (ToTimeFilter != "" && ToTimeFilter != "00:00")
            {
                sTab.AppendLine("       and      substring(CT.Logintime,1,5) < '" + ToTimeFilter + "' ");
            }
            sTab.AppendLine("       --and      CT.ProjectId in (" + projectIdList + ") ");
            sTab.AppendLine("       Group by TT.TimeRank ");
            Torrira.Data.Reporting.Manager.CreateTempTable(sTab.ToString(), reportingTempDBName);

            //Create Time Time table by TimeId
            sTab.Length = 0;
            sTab.AppendLine("if exists (select * from dbo.sysobjects where id = object_id('[" + ReportSessionId + "_" + currentUser.Trim() + "TimeTotalCallsTable]')) DROP TABLE [" + ReportSessionId + "_" + currentUser.Trim() + "TimeTotalCallsTable]; ");
            // Total calls per time bucket across all result codes, adding pause and wait time.
            sTab.AppendLine("Select TT.TimeRank, ");
            sTab.AppendLine("       sum(isnull(ST.CallTime,0)) as CallTime, ");
            sTab.AppendLine("       sum(isnull(ST.PauseTime,0)) as PauseTime, ");
            sTab.AppendLine("       sum(isnull(ST.WaitTime,0)) as WaitTime, ");
            // Each call's three times are added with nulls as zero before summing. Example:
            // CallTime 120, PauseTime null and WaitTime 30 add 150 to SumOfAllTimes.
            sTab.AppendLine("       sum(isnull(ST.CallTime,0) + isnull(ST.PauseTime,0) + isnull(ST.WaitTime,0)) as SumOfAllTimes, ");
            sTab.AppendLine("       convert(bigint,Count (*)) as NbCalls ");
            sTab.AppendLine("       Into [" + ReportSessionId + "_" + currentUser.Trim() + "TimeTotalCallsTable] ");
            sTab.AppendLine("       From     " + reportingTempDBName + ".dbo." + TempStatisticTableName + " ST ");
            sTab.AppendLine("       join     " + reportingTempDBName + ".dbo." + TempRespondentTableName + " RT     on  RT.ResRespondent = ST.Respondent");
            sTab.AppendLine("                                                                           and RT.ProjectId = ST.ProjectId");
            sTab.AppendLine("       join     " + reportingTempDBName + ".dbo." + TempTimeTableName + " TT           on  substring(TT.TimeId,1,5) <= ST.CallHourMin ");
            sTab.AppendLine("                                                                           and substring(TT.TimeId,7,5) > ST.CallHourMin ");
            sTab.AppendLine("       Where    1=1 ");
            sTab.AppendLine("       --and      ST.ProjectId in (" + projectIdList + ") ");

            if (InterviewerFilter != "")
            {
                sTab.AppendLine("       and      ST.Interviewer not in (" + InterviewerFilter + ") ");
            }
            if (ResultCodeFilter != "")
            {
                sTab.AppendLine("       and      ST.ResultCode not in (" + ResultCodeFilter + ") ");
            }
            if (fromDateFilter != "")
            {
                if (toDateFilter != "")
                {
                    sTab.AppendLine("       and      ST.CallDate >= '" + fromDateFilter + "' ");
                    sTab.AppendLine("       and      ST.CallDate <= '" + toDateFilter + "' ");
                }
                else
                {
                    sTab.AppendLine("       and      ST.CallDate >= '" + fromDateFilter + "' ");
                }
            }
            else if (toDateFilter != "")
            {
                sTab.AppendLine("       and      ST.CallDate <= '" + toDateFilter + "' ");
            }
            if (FromTimeFilter != "")
            {
                if (ToTimeFilter != "" && ToTimeFilter != "00:00")
                {
                    sTab.AppendLine("       and      ST.CallHourMin >= '" + FromTimeFilter + "' and ST.CallHourMin < '" + ToTimeFilter + "' ");
                }
                else
                {
                    sTab.AppendLine("       and      ST.CallHourMin >= '" + FromTimeFilter + "' ");
                }
            }
            else if (ToTimeFilter != "" && ToTimeFilter != "00:00")
            {
                sTab.AppendLine("       and      ST.CallHourMin < '" + ToTimeFilter + "' ");
            }
            sTab.AppendLine("       Group by TT.TimeRank ");
            Torrira.Data.Reporting.Manager.CreateTempTable(sTab.ToString(), reportingTempDBName);

            //create temp tables NbRespondents,TimeSpent(CaseCallTime Converted) by ResultCode
            sTab.Length = 0;
            sTab.AppendLine("if exists (select * from dbo.sysobjects where id = object_id('[" + ReportSessionId + "_" + currentUser.Trim() + "TimeTotalRespondentsTable]')) DROP TABLE [" + ReportSessionId + "_" + currentUser.Trim() + "TimeTotalRespondentsTable]; ");
            // Respondents per time bucket across all result codes, using the same call-number
            // match as the per-result-code respondent table.
            sTab.AppendLine("Select TT.TimeRank, ");
            sTab.AppendLine("       convert(bigint,Count (*)) as NbRespondents, ");
            sTab.AppendLine("       sum(isnull(RT.CaseCallTime,0)) as CaseCallTime, ");
            sTab.AppendLine("       sum(isnull(RT.ResCallCount,0)) as CaseCallCount ");
            sTab.AppendLine("       Into [" + ReportSessionId + "_" + currentUser.Trim() + "TimeTotalRespondentsTable] ");
            sTab.AppendLine("       From    " + reportingTempDBName + ".dbo." + TempRespondentTableName + " RT ");
            sTab.AppendLine("       join    " + reportingTempDBName + ".dbo." + TempStatisticTableName + " ST     on  ST.Respondent = RT.ResRespondent ");
            sTab.AppendLine("                                                                         and ST.CallNumber = RT.ResCallCount ");
            sTab.AppendLine("                                                                         and ST.ProjectId = RT.ProjectId");
            sTab.AppendLine("       join    " + reportingTempDBName + ".dbo." + TempTimeTableName + " TT          on  substring(TT.TimeId,1,5) <= ST.CallHourMin ");
            sTab.AppendLine("                                                                         and substring(TT.TimeId,7,5) > ST.CallHourMin ");
            sTab.AppendLine("       Where    1=1 ");
            sTab.AppendLine("       --and      ST.ProjectId in (" + projectIdList + ") ");

            if (InterviewerFilter != "")
            {
                sTab.AppendLine("       and      ST.Interviewer not in (" + InterviewerFilter + ") ");
            }
            if (ResultCodeFilter != "")
            {
                // As in the per-code table, the exclusion list applies to the respondent's result
                // code.
                sTab.AppendLine("       and      RT.ResCodeResult not in (" + ResultCodeFilter + ") ");
            }
            if (fromDateFilter != "")
            {
                if (toDateFilter != "")
                {
                    sTab.AppendLine("       and      ST.CallDate >= '" + fromDateFilter + "' ");
                    sTab.AppendLine("       and      ST.CallDate <= '" + toDateFilter + "' ");
                }
                else
                {
                    sTab.AppendLine("       and      ST.CallDate >= '" + fromDateFilter + "' ");
                }
            }
            else if (toDateFilter != "")
            {
                sTab.AppendLine("       and      ST.CallDate <= '" + toDateFilter + "' ");
            }
            if (FromTimeFilter != "")
            {
                if (ToTimeFilter != "" && ToTimeFilter != "00:00")
                {
                    sTab.AppendLine("       and      ST.CallHourMin >= '" + FromTimeFilter + "' and ST.CallHourMin < '" + ToTimeFilter + "' ");
                }
                else
                {
                    sTab.AppendLine("       and      ST.CallHourMin >= '" + FromTimeFilter + "' ");
                }
            }
            else if (ToTimeFilter != "" && ToTimeFilter != "00:00")
            {
                sTab.AppendLine("       and      ST.CallHourMin < '" + ToTimeFilter + "' ");
            }
            sTab.AppendLine("       Group by TT.TimeRank ");
            Torrira.Data.Reporting.Manager.CreateTempTable(sTab.ToString(), reportingTempDBName);

            //Tab for Question
            if (!string.IsNullOrEmpty(questionFilter))
            {
                sTab.Length = 0;
                sTab.AppendLine("if exists (select * from dbo.sysobjects where id = object_id('[" + ReportSessionId + "_" + currentUser.Trim() + "TimeTotalQuestionStatTable]')) DROP TABLE [" + ReportSessionId + "_" + currentUser.Trim() + "TimeTotalQuestionStatTable]; ");
                // Answer statistics per question and time bucket across all result codes, so no
                // result code table is joined.
                sTab.AppendLine("Select RT.Question, ");
                sTab.AppendLine("       TT.TimeRank, ");
                sTab.AppendLine("       sum(isnull(RT.Answer,0)) as SumAnswer, ");
                sTab.AppendLine("       min(isnull(RT.Answer,0)) as MinAnswer, ");
                sTab.AppendLine("       max(isnull(RT.Answer,0)) as MaxAnswer, ");
                sTab.AppendLine("       avg(isnull(RT.Answer,0)) as AvgAnswer ");
                sTab.AppendLine("       Into [" + ReportSessionId + "_" + currentUser.Trim() + "TimeTotalQuestionStatTable] ");
                sTab.AppendLine("       From    " + reportingTempDBName + ".dbo." + TempResponseTableName + " RT ");
                sTab.AppendLine("       join    " + reportingTempDBName + ".dbo." + TempTimeTableName + " TT          on  substring(TT.TimeId,1,5) <= RT.CallHourMin ");
                sTab.AppendLine("                                                                         and substring(TT.TimeId,7,5) > RT.CallHourMin ");
                sTab.AppendLine("       Where    1=1 ");
                sTab.AppendLine("       --and      RT.ProjectId in (" + projectIdList + ") ");

                if (InterviewerFilter != "")
                {
                    sTab.AppendLine("       and      RT.Interviewer not in (" + InterviewerFilter + ") ");
                }
                if (ResultCodeFilter != "")
                {
                    sTab.AppendLine("       and      RT.ResultCode not in (" + ResultCodeFilter + ") ");
                }
                if (fromDateFilter != "")
                {
                    if (toDateFilter != "")
                    {
                        sTab.AppendLine("       and      RT.CallDate >= '" + fromDateFilter + "' ");
                        sTab.AppendLine("       and      RT.CallDate <= '" + toDateFilter + "' ");
                    }
                    else
                    {
                        sTab.AppendLine("       and      RT.CallDate >= '" + fromDateFilter + "' ");
                    }
                }
                else if (toDateFilter != "")
                {
                    sTab.AppendLine("       and      RT.CallDate <= '" + toDateFilter + "' ");
                }
                if (FromTimeFilter != "")
                {
                    if (ToTimeFilter != "" && ToTimeFilter != "00:00")
                    {
                        sTab.AppendLine("       and      RT.CallHourMin >= '" + FromTimeFilter + "' and RT.CallHourMin < '" + ToTimeFilter + "' ");
                    }
                    else
                    {
                        sTab.AppendLine("       and      RT.CallHourMin >= '" + FromTimeFilter + "' ");
                    }
                }
                else if (ToTimeFilter != "" && ToTimeFilter != "00:00")
                {
                    sTab.AppendLine("       and      RT.CallHourMin < '" + ToTimeFilter + "' ");
                }
                sTab.AppendLine("       Group by RT.Question, TT.TimeRank ");
                Torrira.Data.Reporting.Manager.CreateTempTable(sTab.ToString(), reportingTempDBName);
            }
            //Create  Wrapup Time table by TimeId
            sTab.Length = 0;
            sTab.AppendLine("if exists (select * from dbo.sysobjects where id = object_id('[" + ReportSessionId + "_" + currentUser.Trim() + "TimeTotalWrapUpTimeTable]')) DROP TABLE [" + ReportSessionId + "_" + currentUser.Trim() + "TimeTotalWrapUpTimeTable]; ");
            // Wrap-up time summed per time bucket from the wrap-up staging table, bucketed by
            // WUHourMin with the same start-inclusive, end-exclusive rule as calls.
            sTab.AppendLine("Select TT.TimeRank, ");
            if (reportRequest.Report.hasGroupByInterviewer)
            {
                sTab.AppendLine("       DT.DateRank, ");
            }
            sTab.AppendLine("       sum(isnull(AA.WrapUpTime,0)) as WrapUpTime ");
            sTab.AppendLine("       Into [" + ReportSessionId + "_" + currentUser.Trim() + "TimeTotalWrapUpTimeTable] ");
            sTab.AppendLine("       From    " + reportingTempDBName + ".dbo." + TempWrapUpTimeTableName + " AA ");
            sTab.AppendLine("       join    " + reportingTempDBName + ".dbo." + TempTimeTableName + " TT   on  substring(TT.TimeId,1,5) <=  AA.WUHourMin ");
            sTab.AppendLine("                                                                         and substring(TT.TimeId,7,5) > AA.WUHourMin ");
            sTab.AppendLine("       Where    1=1 ");
            sTab.AppendLine("       --and      AA.ProjectId in (" + projectIdList + ") ");

            // Only the interviewer, date and hour filters apply to wrap-up rows; the result-code
            // exclusion list is not used for them.
            if (InterviewerFilter != "")
            {
                sTab.AppendLine("       and      AA.Interviewer not in (" + InterviewerFilter + ") ");
            }
            if (fromDateFilter != "")
            {
                if (toDateFilter != "")
                {
                    sTab.AppendLine("       and      AA.WUDate >= '" + fromDateFilter + "' ");
                    sTab.AppendLine("       and      AA.WUDate <= '" + toDateFilter + "' ");
                }
                else
                {
                    sTab.AppendLine("       and      AA.WUDate >= '" + fromDateFilter + "' ");
                }
            }
            else if (toDateFilter != "")
            {
                sTab.AppendLine("       and      AA.WUDate <= '" + toDateFilter + "' ");
            }
            if (FromTimeFilter != "")
            {
                if (ToTimeFilter != "" && ToTimeFilter != "00:00")
                {
                    sTab.AppendLine("       and      AA.WUHourMin >= '" + FromTimeFilter + "' and AA.WUHourMin < '" + ToTimeFilter + "' ");
                }
                else
                {
                    sTab.AppendLine("       and      AA.WUHourMin >= '" + FromTimeFilter + "' ");
                }
            }
            else if (ToTimeFilter != "" && ToTimeFilter != "00:00")
            {
                sTab.AppendLine("       and      AA.WUHourMin < '" + ToTimeFilter + "' ");
            }
            sTab.AppendLine("       Group by TT.TimeRank ");
            Torrira.Data.Reporting.Manager.CreateTempTable(sTab.ToString(), reportingTempDBName);

            //create temp tables call and calltime for each result code
            sTab.Length = 0;
            sTab.AppendLine("if exists (select * from dbo.sysobjects where id = object_id('[" + ReportSessionId + "_" + currentUser.Trim() + "TimeTotalCallsRCTable]')) DROP TABLE [" + ReportSessionId + "_" + currentUser.Trim() + "TimeTotalCallsRCTable]; ");
            // Calls and call time per result code rank over the whole filtered range, with no time
            // buckets.
            sTab.AppendLine("Select RC.ResultCodeRank, ");
            sTab.AppendLine("       sum(isnull(TNCRC.CallTime,0)) as CallTime, ");
            sTab.AppendLine("       sum(isnull(TNCRC.NbCalls,0)) as NbCalls ");
            sTab.AppendLine("       Into [" + ReportSessionId + "_" + currentUser.Trim() + "TimeTotalCallsRCTable] ");
            // The derived table first totals per result code, interviewer and respondent. Sums and
            // counts add up, so the outer sum per rank equals a direct grouping by code. Example:
            // inner groups with 3 and 2 calls for codes of the same rank give NbCalls 5. Pause and
            // wait are computed inside but not carried to the outer select.
            sTab.AppendLine("       From (Select ST.ResultCode, ");
            sTab.AppendLine("                    sum(isnull(ST.CallTime,0)) as CallTime, ");
            sTab.AppendLine("                    sum(isnull(ST.PauseTime,0)) as PauseTime, ");
            sTab.AppendLine("                    sum(isnull(ST.WaitTime,0)) as WaitTime, ");
            sTab.AppendLine("                    convert(bigint,Count (*)) as NbCalls ");
            sTab.AppendLine("                    From     " + reportingTempDBName + ".dbo." + TempStatisticTableName + " ST ");
            sTab.AppendLine("                    join     " + reportingTempDBName + ".dbo." + TempRespondentTableName + " RT     on  RT.ResRespondent = ST.Respondent");
            sTab.AppendLine("                                                                                        and RT.ProjectId = ST.ProjectId");
            sTab.AppendLine("                    Where    1=1 ");
            sTab.AppendLine("                    --and      ST.ProjectId in (" + projectIdList + ") ");

            if (InterviewerFilter != "")
            {
                sTab.AppendLine("                    and      ST.Interviewer not in (" + InterviewerFilter + ") ");
            }
            if (ResultCodeFilter != "")
            {
                sTab.AppendLine("                    and      ST.ResultCode not in (" + ResultCodeFilter + ") ");
            }
            if (fromDateFilter != "")
            {
                if (toDateFilter != "")
                {
                    sTab.AppendLine("                    and      ST.CallDate >= '" + fromDateFilter + "' ");
                    sTab.AppendLine("                    and      ST.CallDate <= '" + toDateFilter + "' ");
                }
                else
                {
                    sTab.AppendLine("                    and      ST.CallDate >= '" + fromDateFilter + "' ");
                }
            }
            else if (toDateFilter != "")
            {
                sTab.AppendLine("                    and      ST.CallDate <= '" + toDateFilter + "' ");
            }
            if (FromTimeFilter != "")
            {
                if (ToTimeFilter != "" && ToTimeFilter != "00:00")
                {
                    sTab.AppendLine("                    and      ST.CallHourMin >= '" + FromTimeFilter + "' and ST.CallHourMin < '" + ToTimeFilter + "' ");
                }
                else
                {
                    sTab.AppendLine("                    and      ST.CallHourMin >= '" + FromTimeFilter + "' ");
                }
            }
            else if (ToTimeFilter != "" && ToTimeFilter != "00:00")
            {
                sTab.AppendLine("                    and      ST.CallHourMin < '" + ToTimeFilter + "' ");
            }
            sTab.AppendLine("                    Group by ST.ResultCode, ST.Interviewer, ST.Respondent ");
            sTab.AppendLine("            ) TNCRC ");
            // Inner join: calls whose code has no row in the result code table are left out of
            // these totals.
            sTab.AppendLine("       join    " + reportingTempDBName + ".dbo." + TempResultCodeTableName + " RC     on  RC.ResultCodeId = TNCRC.ResultCode ");
            sTab.AppendLine("       Group by RC.ResultCodeRank ");
            Torrira.Data.Reporting.Manager.CreateTempTable(sTab.ToString(), reportingTempDBName);

            //create temp tables NbRespondents and CallTime Converted to TimeSpent by ResultCode
            sTab.Length = 0;
            sTab.AppendLine("if exists (select * from dbo.sysobjects where id = object_id('[" + ReportSessionId + "_" + currentUser.Trim() + "TimeTotalRespondentsRCTable]')) DROP TABLE [" + ReportSessionId + "_" + currentUser.Trim() + "TimeTotalRespondentsRCTable]; ");
            // Respondents per result code rank over the whole range, with the same call-number
            // match but no time buckets.
            sTab.AppendLine("Select RC.ResultCodeRank, ");
            sTab.AppendLine("       convert(bigint,Count (*)) as NbRespondents, ");
            sTab.AppendLine("       sum(isnull(RT.CaseCallTime,0)) as CaseCallTime, ");
            sTab.AppendLine("       sum(isnull(RT.ResCallCount,0)) as CaseCallCount ");
            sTab.AppendLine("       Into [" + ReportSessionId + "_" + currentUser.Trim() + "TimeTotalRespondentsRCTable] ");
            sTab.AppendLine("       From    " + reportingTempDBName + ".dbo." + TempRespondentTableName + " RT ");
            sTab.AppendLine("       join    " + reportingTempDBName + ".dbo." + TempStatisticTableName + " ST     on  ST.Respondent = RT.ResRespondent ");
            sTab.AppendLine("                                                                         and ST.CallNumber = RT.ResCallCount ");
            sTab.AppendLine("                                                                         and ST.ProjectId = RT.ProjectId");
            sTab.AppendLine("       join    " + reportingTempDBName + ".dbo." + TempResultCodeTableName + " RC    on  RC.ResultCodeId = RT.ResCodeResult ");
            sTab.AppendLine("       Where    1=1 ");
            sTab.AppendLine("       --and      ST.ProjectId in (" + projectIdList + ") ");

            if (InterviewerFilter != "")
            {
                sTab.AppendLine("       and      ST.Interviewer not in (" + InterviewerFilter + ") ");
            }
            if (ResultCodeFilter != "")
            {
                sTab.AppendLine("       and      RT.ResCodeResult not in (" + ResultCodeFilter + ") ");
            }
            if (fromDateFilter != "")
            {
                if (toDateFilter != "")
                {
                    sTab.AppendLine("       and      ST.CallDate >= '" + fromDateFilter + "' ");
                    sTab.AppendLine("       and      ST.CallDate <= '" + toDateFilter + "' ");
                }
                else
                {
                    sTab.AppendLine("       and      ST.CallDate >= '" + fromDateFilter + "' ");
                }
            }
            else if (toDateFilter != "")
            {
                sTab.AppendLine("       and      ST.CallDate <= '" + toDateFilter + "' ");
            }
            if (FromTimeFilter != "")
            {
                if (ToTimeFilter != "" && ToTimeFilter != "00:00")
                {
                    sTab.AppendLine("       and      ST.CallHourMin >= '" + FromTimeFilter + "' and ST.CallHourMin < '" + ToTimeFilter + "' ");
                }
                else
                {
                    sTab.AppendLine("       and      ST.CallHourMin >= '" + FromTimeFilter + "' ");
                }
            }
            else if (ToTimeFilter != "" && ToTimeFilter != "00:00")
            {
                sTab.AppendLine("       and      ST.CallHourMin < '" + ToTimeFilter + "' ");
            }
            sTab.AppendLine("       Group by RC.ResultCodeRank ");
            Torrira.Data.Reporting.Manager.CreateTempTable(sTab.ToString(), reportingTempDBName);
            //Tab for Question
            if (!string.IsNullOrEmpty(questionFilter))
            {
                sTab.Length = 0;
                sTab.AppendLine("if exists (select * from dbo.sysobjects where id = object_id('[" + ReportSessionId + "_" + currentUser.Trim() + "TimeTotalQuestionStatRCTable]')) DROP TABLE [" + ReportSessionId + "_" + currentUser.Trim() + "TimeTotalQuestionStatRCTable]; ");
                // Answer statistics per question and result code rank over the whole range, so the
                // time table is not joined.
                sTab.AppendLine("Select RT.Question, ");
                sTab.AppendLine("       RC.ResultCodeRank, ");
                sTab.AppendLine("       sum(isnull(RT.Answer,0)) as SumAnswer, ");
                sTab.AppendLine("       min(isnull(RT.Answer,0)) as MinAnswer, ");
                sTab.AppendLine("       max(isnull(RT.Answer,0)) as MaxAnswer, ");
                sTab.AppendLine("       avg(isnull(RT.Answer,0)) as AvgAnswer ");
                sTab.AppendLine("       Into [" + ReportSessionId + "_" + currentUser.Trim() + "TimeTotalQuestionStatRCTable] ");
                sTab.AppendLine("       From    " + reportingTempDBName + ".dbo." + TempResponseTableName + " RT ");
                sTab.AppendLine("       join    " + reportingTempDBName + ".dbo." + TempResultCodeTableName + " RC     on  RC.ResultCodeId = RT.ResultCode ");
                sTab.AppendLine("       Where    1=1 ");
                sTab.AppendLine("       --and      RT.ProjectId in (" + projectIdList + ") ");

                if (InterviewerFilter != "")
                {
                    sTab.AppendLine("       and      RT.Interviewer not in (" + InterviewerFilter + ") ");
                }
                if (ResultCodeFilter != "")
                {
                    sTab.AppendLine("       and      RT.ResultCode not in (" + ResultCodeFilter + ") ");
                }
                if (fromDateFilter != "")
                {
                    if (toDateFilter != "")
                    {
                        sTab.AppendLine("       and      RT.CallDate >= '" + fromDateFilter + "' ");
                        sTab.AppendLine("       and      RT.CallDate <= '" + toDateFilter + "' ");
                    }
                    else
                    {
                        sTab.AppendLine("       and      RT.CallDate >= '" + fromDateFilter + "' ");
                    }
                }
                else if (toDateFilter != "")
                {
                    sTab.AppendLine("       and      RT.CallDate <= '" + toDateFilter + "' ");
                }
                if (FromTimeFilter != "")
                {
                    if (ToTimeFilter != "" && ToTimeFilter != "00:00")
                    {
                        sTab.AppendLine("       and      RT.CallHourMin >= '" + FromTimeFilter + "' and RT.CallHourMin < '" + ToTimeFilter + "' ");
                    }
                    else
                    {
                        sTab.AppendLine("       and      RT.CallHourMin >= '" + FromTimeFilter + "' ");
                    }
                }
                else if (ToTimeFilter != "" && ToTimeFilter != "00:00")
                {
                    sTab.AppendLine("       and      RT.CallHourMin < '" + ToTimeFilter + "' ");
                }
                sTab.AppendLine("       Group by RT.Question, RC.ResultCodeRank ");
                Torrira.Data.Reporting.Manager.CreateTempTable(sTab.ToString(), reportingTempDBName);
            }
            //create temp total calls then group and create temp grand total calls
            sTab.Length = 0;
            sTab.AppendLine("if exists (select * from dbo.sysobjects where id = object_id('[" + ReportSessionId + "_" + currentUser.Trim() + "TimeGrandTotalCallsTable]')) DROP TABLE [" + ReportSessionId + "_" + currentUser.Trim() + "TimeGrandTotalCallsTable]; ");
            // Grand totals of calls. With no GROUP BY this yields exactly one row even when no
            // call passes the filters; then the sums are null and NbCalls is 0. The final SELECT
            // reads it through scalar subqueries.
            sTab.AppendLine("Select sum(isnull(ST.CallTime,0)) as CallTime, ");
            sTab.AppendLine("       sum(isnull(ST.PauseTime,0)) as PauseTime, ");
            sTab.AppendLine("       sum(isnull(ST.WaitTime,0)) as WaitTime, ");
            sTab.AppendLine("       sum(isnull(ST.CallTime,0) + isnull(ST.PauseTime,0) + isnull(ST.WaitTime,0)) as SumOfAllTimes, ");
            sTab.AppendLine("       convert(bigint,Count (*)) as NbCalls ");
            sTab.AppendLine("Into [" + ReportSessionId + "_" + currentUser.Trim() + "TimeGrandTotalCallsTable] ");
            sTab.AppendLine("       From     " + reportingTempDBName + ".dbo." + TempStatisticTableName + " ST ");
            sTab.AppendLine("       join     " + reportingTempDBName + ".dbo." + TempRespondentTableName + " RT     on  RT.ResRespondent = ST.Respondent");
            sTab.AppendLine("                                                                           and RT.ProjectId = ST.ProjectId");
            sTab.AppendLine("       Where    1=1 ");
            sTab.AppendLine("       --and      ST.ProjectId in (" + projectIdList + ") ");

            if (InterviewerFilter != "")
            {
                sTab.AppendLine("       and      ST.Interviewer not in (" + InterviewerFilter + ") ");
            }
            if (ResultCodeFilter != "")
            {
                sTab.AppendLine("       and      ST.ResultCode not in (" + ResultCodeFilter + ") ");
            }
            if (fromDateFilter != "")
            {
                if (toDateFilter != "")
                {
                    sTab.AppendLine("       and      ST.CallDate >= '" + fromDateFilter + "' ");
                    sTab.AppendLine("       and      ST.CallDate <= '" + toDateFilter + "' ");
                }
                else
                {
                    sTab.AppendLine("       and      ST.CallDate >= '" + fromDateFilter + "' ");
                }
            }
            else if (toDateFilter != "")
            {
                sTab.AppendLine("       and      ST.CallDate <= '" + toDateFilter + "' ");
            }
            if (FromTimeFilter != "")
            {
                if (ToTimeFilter != "" && ToTimeFilter != "00:00")
                {
                    sTab.AppendLine("       and      ST.CallHourMin >= '" + FromTimeFilter + "' and ST.CallHourMin < '" + ToTimeFilter + "' ");
                }
                else
                {
                    sTab.AppendLine("       and      ST.CallHourMin >= '" + FromTimeFilter + "' ");
                }
            }
            else if (ToTimeFilter != "" && ToTimeFilter != "00:00")
            {
                sTab.AppendLine("       and      ST.CallHourMin < '" + ToTimeFilter + "' ");
            }
            Torrira.Data.Reporting.Manager.CreateTempTable(sTab.ToString(), reportingTempDBName);
            //create temp tables NbRespondents,NbCasesCall,NbCasesTotCall by ResultCode
            sTab.Length = 0;
            sTab.AppendLine("if exists (select * from dbo.sysobjects where id = object_id('[" + ReportSessionId + "_" + currentUser.Trim() + "TimeGrandTotalRespondentsTable]')) DROP TABLE [" + ReportSessionId + "_" + currentUser.Trim() + "TimeGrandTotalRespondentsTable]; ");
            // One-row grand total of respondents, using the same call-number match and filters.
            sTab.AppendLine("Select convert(bigint,Count (*)) as NbRespondents, ");
            sTab.AppendLine("       sum(isnull(RT.CaseCallTime,0)) as CaseCallTime, ");
            sTab.AppendLine("       sum(isnull(RT.ResCallCount,0)) as CaseCallCount ");
            sTab.AppendLine("       Into [" + ReportSessionId + "_" + currentUser.Trim() + "TimeGrandTotalRespondentsTable] ");
            sTab.AppendLine("       From    " + reportingTempDBName + ".dbo." + TempRespondentTableName + " RT ");
            sTab.AppendLine("       join    " + reportingTempDBName + ".dbo." + TempStatisticTableName + " ST     on  ST.Respondent = RT.ResRespondent ");
            sTab.AppendLine("                                                                         and ST.CallNumber = RT.ResCallCount ");
            sTab.AppendLine("                                                                         and ST.ProjectId = RT.ProjectId");
            sTab.AppendLine("       Where    1=1 ");
            sTab.AppendLine("       --and      ST.ProjectId in (" + projectIdList + ") ");

            if (InterviewerFilter != "")
            {
                sTab.AppendLine("       and      ST.Interviewer not in (" + InterviewerFilter + ") ");
            }
            if (ResultCodeFilter != "")
            {
                sTab.AppendLine("       and      RT.ResCodeResult not in (" + ResultCodeFilter + ") ");
            }
            if (fromDateFilter != "")
            {
                if (toDateFilter != "")
                {
                    sTab.AppendLine("       and      ST.CallDate >= '" + fromDateFilter + "' ");
                    sTab.AppendLine("       and      ST.CallDate <= '" + toDateFilter + "' ");
                }
                else
                {
                    sTab.AppendLine("       and      ST.CallDate >= '" + fromDateFilter + "' ");
                }
            }
            else if (toDateFilter != "")
            {
                sTab.AppendLine("       and      ST.CallDate <= '" + toDateFilter + "' ");
            }
            if (FromTimeFilter != "")
            {
                if (ToTimeFilter != "" && ToTimeFilter != "00:00")
                {
                    sTab.AppendLine("       and      ST.CallHourMin >= '" + FromTimeFilter + "' and ST.CallHourMin < '" + ToTimeFilter + "' ");
                }
                else
                {
                    sTab.AppendLine("       and      ST.CallHourMin >= '" + FromTimeFilter + "' ");
                }
            }
            else if (ToTimeFilter != "" && ToTimeFilter != "00:00")
            {
                sTab.AppendLine("       and      ST.CallHourMin < '" + ToTimeFilter + "' ");
            }
            Torrira.Data.Reporting.Manager.CreateTempTable(sTab.ToString(), reportingTempDBName);
            //Tab for Question
            if (!string.IsNullOrEmpty(questionFilter))
            {
                sTab.Length = 0;
                sTab.AppendLine("if exists (select * from dbo.sysobjects where id = object_id('[" + ReportSessionId + "_" + currentUser.Trim() + "TimeGrandTotalQuestionStatTable]')) DROP TABLE [" + ReportSessionId + "_" + currentUser.Trim() + "TimeGrandTotalQuestionStatTable]; ");
                // Grand totals per question: one row for each question name, which the final
                // SELECT looks up by name.
                sTab.AppendLine("Select RT.Question, ");
                sTab.AppendLine("       sum(isnull(RT.Answer,0)) as SumAnswer, ");
                sTab.AppendLine("       min(isnull(RT.Answer,0)) as MinAnswer, ");
                sTab.AppendLine("       max(isnull(RT.Answer,0)) as MaxAnswer, ");
                sTab.AppendLine("       avg(isnull(RT.Answer,0)) as AvgAnswer ");
                sTab.AppendLine("       Into [" + ReportSessionId + "_" + currentUser.Trim() + "TimeGrandTotalQuestionStatTable] ");
                sTab.AppendLine("       From    " + reportingTempDBName + ".dbo." + TempResponseTableName + " RT ");
                sTab.AppendLine("       Where    1=1 ");
                sTab.AppendLine("       --and      RT.ProjectId in (" + projectIdList + ") ");

                if (InterviewerFilter != "")
                {
                    sTab.AppendLine("       and      RT.Interviewer not in (" + InterviewerFilter + ") ");
                }
                if (ResultCodeFilter != "")
                {
                    sTab.AppendLine("       and      RT.ResultCode not in (" + ResultCodeFilter + ") ");
                }
                if (fromDateFilter != "")
                {
                    if (toDateFilter != "")
                    {
                        sTab.AppendLine("       and      RT.CallDate >= '" + fromDateFilter + "' ");
                        sTab.AppendLine("       and      RT.CallDate <= '" + toDateFilter + "' ");
                    }
                    else
                    {
                        sTab.AppendLine("       and      RT.CallDate >= '" + fromDateFilter + "' ");
                    }
                }
                else if (toDateFilter != "")
                {
                    sTab.AppendLine("       and      RT.CallDate <= '" + toDateFilter + "' ");
                }
                if (FromTimeFilter != "")
                {
                    if (ToTimeFilter != "" && ToTimeFilter != "00:00")
                    {
                        sTab.AppendLine("       and      RT.CallHourMin >= '" + FromTimeFilter + "' and RT.CallHourMin < '" + ToTimeFilter + "' ");
                    }
                    else
                    {
                        sTab.AppendLine("       and      RT.CallHourMin >= '" + FromTimeFilter + "' ");
                    }
                }
                else if (ToTimeFilter != "" && ToTimeFilter != "00:00")
                {
                    sTab.AppendLine("       and      RT.CallHourMin < '" + ToTimeFilter + "' ");
                }
                sTab.AppendLine("       Group by RT.Question ");
                Torrira.Data.Reporting.Manager.CreateTempTable(sTab.ToString(), reportingTempDBName);
            }
            //create temp table grand total WrapUpTime
            sTab.Length = 0;
            sTab.AppendLine("if exists (select * from dbo.sysobjects where id = object_id('[" + ReportSessionId + "_" + currentUser.Trim() + "TimeGrandTotalWrapUpTimeTable]')) DROP TABLE [" + ReportSessionId + "_" + currentUser.Trim() + "TimeGrandTotalWrapUpTimeTable]; ");
            // One-row grand total of wrap-up time, under the same filters as the per-bucket
            // wrap-up table.
            sTab.AppendLine("Select sum(isnull(AA.WrapUpTime,0)) as WrapUpTime ");
            sTab.AppendLine("       Into [" + ReportSessionId + "_" + currentUser.Trim() + "TimeGrandTotalWrapUpTimeTable] ");
            sTab.AppendLine("       From    " + reportingTempDBName + ".dbo." + TempWrapUpTimeTableName + " AA ");
            sTab.AppendLine("       Where    1=1 ");
            sTab.AppendLine("       --and      AA.ProjectId in (" + projectIdList + ") ");

            if (InterviewerFilter != "")
            {
                sTab.AppendLine("       and      AA.Interviewer not in (" + InterviewerFilter + ") ");
            }
            if (fromDateFilter != "")
            {
                if (toDateFilter != "")
                {
                    sTab.AppendLine("       and      AA.WUDate >= '" + fromDateFilter + "' ");
                    sTab.AppendLine("       and      AA.WUDate <= '" + toDateFilter + "' ");
                }
                else
                {
                    sTab.AppendLine("       and      AA.WUDate >= '" + fromDateFilter + "' ");
                }
            }
            else if (toDateFilter != "")
            {
                sTab.AppendLine("       and      AA.WUDate <= '" + toDateFilter + "' ");
            }
            if (FromTimeFilter != "")
            {
                if (ToTimeFilter != "" && ToTimeFilter != "00:00")
                {
                    sTab.AppendLine("       and      AA.WUHourMin >= '" + FromTimeFilter + "' and AA.WUHourMin < '" + ToTimeFilter + "' ");
                }
                else
                {
                    sTab.AppendLine("       and      AA.WUHourMin >= '" + FromTimeFilter + "' ");
                }
            }
            else if (ToTimeFilter != "" && ToTimeFilter != "00:00")
            {
                sTab.AppendLine("       and      AA.WUHourMin < '" + ToTimeFilter + "' ");
            }
            Torrira.Data.Reporting.Manager.CreateTempTable(sTab.ToString(), reportingTempDBName);
            //End of tab grand total

            sTab.Length = 0;
            // The report SELECT is not run here but appended to reportTableQuery. It reads every
            // table created above by name.
            sTab.Append("SELECT ");

            // With result codes in the layout, each output row is a pair of result code and time
            // bucket. Otherwise every result code folds into one row per bucket, with rank 1 and
            // the text 'All Result Code'.
            if (ResultCodeInLayout)
            {
                sTab.AppendLine("        RCT.ResultCodeRank as ResultCodeRank, ");
                sTab.AppendLine("        max(RCT.ResultCodeText) as ResultCodeText, ");
            }
            else
            {
                sTab.AppendLine("        1 as ResultCodeRank, ");
                sTab.AppendLine("        'All Result Code' as ResultCodeText, ");
            }

            // TimeCol and TimeRow decide whether the time bucket rank and text are output as the
            // column or the row dimension. The names come from ColRank, ColText, RowRank or
            // RowText, and the constant 3 is written into ColumnObjectRank or RowObjectRank.
            if (TimeCol)
            {
                sTab.AppendLine("        3 as ColumnObjectRank, ");
                sTab.AppendLine("        TT.TimeRank as " + ColRank + ", ");
                sTab.AppendLine("        max(TT.TimeText) as " + ColText + ", ");
            }

            if (TimeRow)
            {
                sTab.AppendLine("        3 as RowObjectRank, ");
                sTab.AppendLine("        TT.TimeRank as " + RowRank + ", ");
                sTab.AppendLine("        max(TT.TimeText) as " + RowText + ", ");
            }
            // NC has one row per bucket and raw result code, so summing it per output row adds
            // every code mapped to that row. Without result codes in the layout, all codes in the
            // bucket are added. Example: code A with 5 calls and code B with 3 in one bucket give
            // NbCalls 8.
            sTab.AppendLine("        sum(isnull(NC.NbCalls,0)) as NbCalls, ");
            sTab.AppendLine("        sum(isnull(NC.CallTime,0)) AS CallTime, ");
            // Tables keyed only by TimeRank hold one row per bucket, but joining NC and the
            // question tables repeats that row. max returns the value once, where sum would
            // multiply it by the number of repeats. isnull turns buckets without data into 0.
            sTab.AppendLine("        isnull(max(TNC.PauseTime),0) AS PauseTime, ");
            sTab.AppendLine("        isnull(max(TNC.WaitTime),0) AS WaitTime, ");
            sTab.AppendLine("        isnull(max(TNC.SumOfAllTimes),0) AS SumOfAllTimes, ");
            sTab.AppendLine("        isnull(max(NR.NbRespondents),0) AS NbRespondents, ");
            sTab.AppendLine("        isnull(max(NR.CaseCallTime),0) AS CaseCallTime, ");
            sTab.AppendLine("        isnull(max(NR.CaseCallCount),0) AS CaseCallCount, ");
            sTab.AppendLine("        isnull(max(CT.ConnTime),0) AS ConnTime, ");
            // unusedCount is written into the SQL as a literal number, so this column and its
            // total variants below hold the same value in every row.
            sTab.AppendLine("        convert(bigint," + unusedCount.ToString() + ") AS UnusedCaseCount, ");
            sTab.AppendLine("        isnull(max(TWU.WrapUpTime),0) AS WrapUpTime, ");

            if (!string.IsNullOrEmpty(questionFilter))
            {
                i = 0;
                // Adds SUM, MIN, MAX and AVG columns for each question, named with the question
                // text and read from alias Q1, Q2 and so on. The join loop further down walks
                // questionSplit in the same order, so alias Qn names the same question in both
                // places.
                foreach (string item in questionSplit)
                {
                    i++;
                    sTab.AppendLine("        isnull(max(Q" + i + ".SumAnswer),0) AS SUM" + item + ", ");
                    sTab.AppendLine("        isnull(max(Q" + i + ".MinAnswer),0) AS MIN" + item + ", ");
                    sTab.AppendLine("        isnull(max(Q" + i + ".MaxAnswer),0) AS MAX" + item + ", ");
                    sTab.AppendLine("        isnull(max(Q" + i + ".AvgAnswer),0) AS AVG" + item + ", ");
                }
            }
            // Time-bucket totals across all result codes, repeated on every result-code row of a
            // bucket.
            sTab.AppendLine("        isnull(max(TNC.NbCalls),0) as TotalNbCalls, ");
            sTab.AppendLine("        isnull(max(TNC.CallTime),0) AS TotalCallTime, ");
            sTab.AppendLine("        isnull(max(TNC.PauseTime),0) AS TotalPauseTime, ");
            sTab.AppendLine("        isnull(max(TNC.WaitTime),0) AS TotalWaitTime, ");
            sTab.AppendLine("        isnull(max(TNC.SumOfAllTimes),0) AS TotalSumOfAllTimes, ");
            sTab.AppendLine("        isnull(max(TNR.NbRespondents),0) AS TotalNbRespondents, ");
            sTab.AppendLine("        isnull(max(TNR.CaseCallTime),0) AS TotalCaseCallTime, ");
            sTab.AppendLine("        isnull(max(TNR.CaseCallCount),0) AS TotalCaseCallCount, ");
            sTab.AppendLine("        convert(bigint," + unusedCount.ToString() + ") AS TotalUnusedCaseCount, ");
            sTab.AppendLine("        isnull(max(TWU.WrapUpTime),0) AS TotalWrapUpTime, ");

            if (!string.IsNullOrEmpty(questionFilter))
            {
                i = 0;
                foreach (string item in questionSplit)
                {
                    i++;
                    // TQn is the per-bucket, all-codes statistics table for the n-th question,
                    // numbered like Qn above.
                    sTab.AppendLine("        isnull(max(TQ" + i + ".SumAnswer),0) AS TotalSUM" + item + ", ");
                    sTab.AppendLine("        isnull(max(TQ" + i + ".MinAnswer),0) AS TotalMIN" + item + ", ");
                    sTab.AppendLine("        isnull(max(TQ" + i + ".MaxAnswer),0) AS TotalMAX" + item + ", ");
                    sTab.AppendLine("        isnull(max(TQ" + i + ".AvgAnswer),0) AS TotalAVG" + item + ", ");
                }
            }

            // Result-code totals across all time buckets, taken from the RC tables matched on the
            // result code rank and repeated on every bucket row of that code.
            sTab.AppendLine("        isnull(max(TNCRC.NbCalls),0) as TotalNbCallsRC, ");
            sTab.AppendLine("        isnull(max(TNCRC.CallTime),0) AS TotalCallTimeRC, ");
            // Pause, wait and combined times have no per-result-code table, so these columns read
            // the one-row grand total table and hold the same value in every row.
            sTab.AppendLine("        (Select sum(isnull(TNC.PauseTime,0)) as TotalPauseTimeRC");
            sTab.AppendLine("                From    " + reportingTempDBName + ".dbo.[" + ReportSessionId + "_" + currentUser.Trim() + "TimeGrandTotalCallsTable] TNC ");
            sTab.AppendLine("        ) AS TotalPauseTimeRC, ");
            sTab.AppendLine("        (Select sum(isnull(TNC.WaitTime,0)) as TotalWaitTimeRC");
            sTab.AppendLine("                From    " + reportingTempDBName + ".dbo.[" + ReportSessionId + "_" + currentUser.Trim() + "TimeGrandTotalCallsTable] TNC ");
            sTab.AppendLine("        ) AS TotalWaitTimeRC, ");
            sTab.AppendLine("        (Select sum(isnull(TNC.SumOfAllTimes,0)) as TotalSumOfAllTimesRC");
            sTab.AppendLine("                From    " + reportingTempDBName + ".dbo.[" + ReportSessionId + "_" + currentUser.Trim() + "TimeGrandTotalCallsTable] TNC ");
            sTab.AppendLine("        ) AS TotalSumOfAllTimesRC, ");

            sTab.AppendLine("        isnull(max(TNRRC.NbRespondents),0) AS TotalNbRespondentsRC, ");
            sTab.AppendLine("        isnull(max(TNRRC.CaseCallTime),0) AS TotalCaseCallTimeRC, ");
            sTab.AppendLine("        isnull(max(TNRRC.CaseCallCount),0) AS TotalCaseCallCountRC, ");
            // Wrap-up time has no result-code dimension, so its result-code total is the one-row
            // grand total.
            sTab.AppendLine("        (Select sum(isnull(TWU.WrapUpTime,0)) as TotalWrapUpTimeRC");
            sTab.AppendLine("                From    " + reportingTempDBName + ".dbo.[" + ReportSessionId + "_" + currentUser.Trim() + "TimeGrandTotalWrapUpTimeTable] TWU ");
            sTab.AppendLine("        ) AS TotalWrapUpTimeRC, ");
            if (!string.IsNullOrEmpty(questionFilter))
            {
                i = 0;
                foreach (string item in questionSplit)
                {
                    i++;
                    // TQnRC is the per-result-code, all-buckets statistics table for the n-th
                    // question.
                    sTab.AppendLine("        isnull(max(TQ" + i + "RC.SumAnswer),0) AS TotalSUM" + item + "RC, ");
                    sTab.AppendLine("        isnull(max(TQ" + i + "RC.MinAnswer),0) AS TotalMIN" + item + "RC, ");
                    sTab.AppendLine("        isnull(max(TQ" + i + "RC.MaxAnswer),0) AS TotalMAX" + item + "RC, ");
                    sTab.AppendLine("        isnull(max(TQ" + i + "RC.AvgAnswer),0) AS TotalAVG" + item + "RC, ");
                }
            }

            // Same value as the bucket's ConnTime column, because connection time has no
            // result-code dimension.
            sTab.AppendLine("        isnull(max(CT.ConnTime),0) AS TotalConnTime, ");
            // Whole-range connection time: each session is clipped only by the hour filter, not by
            // buckets. The start is the later of login and FromTimeFilter, and the end is the
            // earlier of logout and ToTimeFilter. Example: a session from 08:40 to 10:15 with From
            // 09:00 and To 10:00 counts 3600 seconds.
            sTab.AppendLine("        (Select sum(convert(bigint,datediff(ss,");

            if (FromTimeFilter != "")
            {
                sTab.AppendLine("           Case when substring(CT.LoginTime,1,5) >= '" + FromTimeFilter + "' ");
                sTab.AppendLine("                     then convert(datetime,CT.LoginDate + ' ' + CT.LoginTime,101) ");
                sTab.AppendLine("                when substring(CT.LoginTime,1,5) < '" + FromTimeFilter + "' ");
                sTab.AppendLine("                     then convert(datetime,CT.LoginDate + ' " + FromTimeFilter + "',101) end ");
            }
            else
            {
                // Without a From filter the full login timestamp is the start.
                sTab.AppendLine("           convert(datetime,CT.LoginDate + ' ' + CT.LoginTime,101) ");
            }
            sTab.AppendLine("           , ");
            if (ToTimeFilter != "")
            {
                sTab.AppendLine("           Case when substring(CT.LogoutTime,1,5) < '" + ToTimeFilter + "' ");
                sTab.AppendLine("                     then convert(datetime,CT.LogoutDate + ' ' + CT.LogoutTime,101) ");
                sTab.AppendLine("                when substring(CT.LogoutTime,1,5) >= '" + ToTimeFilter + "' ");
                sTab.AppendLine("                     then convert(datetime,CT.LogoutDate + ' " + ToTimeFilter + "',101) end ");
            }
            else
            {
                // Without a To filter the full logout timestamp is the end.
                sTab.AppendLine("           convert(datetime,CT.LogoutDate + ' ' + CT.LogoutTime,101) ");
            }
            sTab.AppendLine("          ))) as ConnTime ");
            sTab.AppendLine("        From    " + reportingTempDBName + ".dbo." + TempConnTimeTableName + " CT ");
            sTab.AppendLine("        Where  1=1 ");
            // Sessions are kept when login is before To and logout is strictly after From. A
            // session ending exactly at From is not counted here.
            if (ToTimeFilter != "" && ToTimeFilter != "00:00")
            {
                sTab.AppendLine("        and    substring(CT.LoginTime,1,5) < '" + ToTimeFilter + "' ");
            }
            if (FromTimeFilter != "")
            {
                sTab.AppendLine("        and    substring(CT.LogoutTime,1,5) > '" + FromTimeFilter + "' ");
            }
            sTab.AppendLine("        ) AS TotalConnTimeRC, ");
            // The same computation as TotalConnTimeRC, output again under the grand-total name.
            sTab.AppendLine("        (Select sum(convert(bigint,datediff(ss,");
            if (FromTimeFilter != "")
            {
                sTab.AppendLine("           Case when substring(CT.LoginTime,1,5) >= '" + FromTimeFilter + "' ");
                sTab.AppendLine("                     then convert(datetime,CT.LoginDate + ' ' + CT.LoginTime,101) ");
                sTab.AppendLine("                when substring(CT.LoginTime,1,5) < '" + FromTimeFilter + "' ");
                sTab.AppendLine("                     then convert(datetime,CT.LoginDate + ' " + FromTimeFilter + "',101) end ");
            }
            else
            {
                sTab.AppendLine("           convert(datetime,CT.LoginDate + ' ' + CT.LoginTime,101) ");
            }
            sTab.AppendLine("           , ");
            if (ToTimeFilter != "")
            {
                sTab.AppendLine("           Case when substring(CT.LogoutTime,1,5) < '" + ToTimeFilter + "' ");
                sTab.AppendLine("                     then convert(datetime,CT.LogoutDate + ' ' + CT.LogoutTime,101) ");
                sTab.AppendLine("                when substring(CT.LogoutTime,1,5) >= '" + ToTimeFilter + "' ");
                sTab.AppendLine("                     then convert(datetime,CT.LogoutDate + ' " + ToTimeFilter + "',101) end ");
            }
            else
            {
                sTab.AppendLine("           convert(datetime,CT.LogoutDate + ' ' + CT.LogoutTime,101) ");
            }
            sTab.AppendLine("          ))) as ConnTime ");
            sTab.AppendLine("        From    " + reportingTempDBName + ".dbo." + TempConnTimeTableName + " CT ");
            sTab.AppendLine("        Where  1=1 ");
            if (ToTimeFilter != "" && ToTimeFilter != "00:00")
            {
                sTab.AppendLine("        and    substring(CT.LoginTime,1,5) < '" + ToTimeFilter + "' ");
            }
            if (FromTimeFilter != "")
            {
                sTab.AppendLine("        and    substring(CT.LogoutTime,1,5) > '" + FromTimeFilter + "' ");
            }
            sTab.AppendLine("        ) AS GrandTotalConnTime, ");
            sTab.AppendLine("        convert(bigint," + unusedCount.ToString() + ") AS TotalUnusedCaseCountRC, ");
            // Grand totals come from the one-row tables through scalar subqueries, so each is a
            // constant across all report rows; summing a single row returns its value.
            sTab.AppendLine("        (Select sum(isnull(GTNC.NbCalls,0)) as GrandTotalNbCalls ");
            sTab.AppendLine("                From    " + reportingTempDBName + ".dbo.[" + ReportSessionId + "_" + currentUser.Trim() + "TimeGrandTotalCallsTable] GTNC ");
            sTab.AppendLine("        ) AS GrandTotalNbCalls, ");
            sTab.AppendLine("        (Select sum(isnull(GTNC.CallTime,0)) as GrandTotalCallTime ");
            sTab.AppendLine("                From    " + reportingTempDBName + ".dbo.[" + ReportSessionId + "_" + currentUser.Trim() + "TimeGrandTotalCallsTable] GTNC ");
            sTab.AppendLine("        ) AS GrandTotalCallTime, ");
            sTab.AppendLine("        (Select sum(isnull(GTNC.PauseTime,0)) as GrandTotalPauseTime ");
            sTab.AppendLine("                From    " + reportingTempDBName + ".dbo.[" + ReportSessionId + "_" + currentUser.Trim() + "TimeGrandTotalCallsTable] GTNC ");
            sTab.AppendLine("        ) AS GrandTotalPauseTime, ");
            sTab.AppendLine("        (Select sum(isnull(GTNC.WaitTime,0)) as GrandTotalWaitTime ");
            sTab.AppendLine("                From    " + reportingTempDBName + ".dbo.[" + ReportSessionId + "_" + currentUser.Trim() + "TimeGrandTotalCallsTable] GTNC ");
            sTab.AppendLine("        ) AS GrandTotalWaitTime, ");
            sTab.AppendLine("        (Select sum(isnull(GTNC.SumOfAllTimes,0)) as GrandTotalSumOfAllTimes ");
            sTab.AppendLine("                From    " + reportingTempDBName + ".dbo.[" + ReportSessionId + "_" + currentUser.Trim() + "TimeGrandTotalCallsTable] GTNC ");
            sTab.AppendLine("        ) AS GrandTotalSumOfAllTimes, ");
            sTab.AppendLine("        (Select sum(isnull(GTNR.NbRespondents,0)) as GrandTotalNbRespondents ");
            sTab.AppendLine("                From    " + reportingTempDBName + ".dbo.[" + ReportSessionId + "_" + currentUser.Trim() + "TimeGrandTotalRespondentsTable] GTNR ");
            sTab.AppendLine("        ) AS GrandTotalNbRespondents, ");
            sTab.AppendLine("        (Select sum(isnull(GTNR.CaseCallTime,0)) AS GrandTotalCaseCallTime ");
            sTab.AppendLine("                From    " + reportingTempDBName + ".dbo.[" + ReportSessionId + "_" + currentUser.Trim() + "TimeGrandTotalRespondentsTable] GTNR ");
            sTab.AppendLine("        ) AS GrandTotalCaseCallTime, ");
            sTab.AppendLine("        (Select sum(isnull(GTNR.CaseCallCount,0)) AS GrandTotalCaseCallCount ");
            sTab.AppendLine("                From    " + reportingTempDBName + ".dbo.[" + ReportSessionId + "_" + currentUser.Trim() + "TimeGrandTotalRespondentsTable] GTNR ");
            sTab.AppendLine("        ) AS GrandTotalCaseCallCount, ");
            sTab.AppendLine("        (Select sum(isnull(GTWURC.WrapUpTime,0)) as GrandTotalWrapUpTimeRC");
            sTab.AppendLine("                From    " + reportingTempDBName + ".dbo.[" + ReportSessionId + "_" + currentUser.Trim() + "TimeGrandTotalWrapUpTimeTable] GTWURC ");
            sTab.AppendLine("        ) AS GrandTotalWrapUpTime, ");

            if (!string.IsNullOrEmpty(questionFilter))
            {
                // For each question, the grand-total statistics are scalar subqueries filtered on
                // the question name. The question text serves both as a string literal and as part
                // of the column name. With one row per question, each subquery returns that row's
                // value.
                foreach (string itemString in questionSplit)
                {
                    sTab.AppendLine("        (Select sum(isnull(GTQ.SumAnswer,0)) AS GrandTotalSUM" + itemString + "  ");
                    sTab.AppendLine("                From    " + reportingTempDBName + ".dbo.[" + ReportSessionId + "_" + currentUser.Trim() + "TimeGrandTotalQuestionStatTable] GTQ ");
                    sTab.AppendLine("                Where    GTQ.Question = '" + itemString + "' ");
                    sTab.AppendLine("        ) AS GrandTotalSUM" + itemString + ", ");
                    sTab.AppendLine("        (Select min(isnull(GTQ.MinAnswer,0)) AS GrandTotalMIN" + itemString + "  ");
                    sTab.AppendLine("                From    " + reportingTempDBName + ".dbo.[" + ReportSessionId + "_" + currentUser.Trim() + "TimeGrandTotalQuestionStatTable] GTQ ");
                    sTab.AppendLine("                Where    GTQ.Question = '" + itemString + "' ");
                    sTab.AppendLine("        ) AS GrandTotalMIN" + itemString + ", ");
                    sTab.AppendLine("        (Select max(isnull(GTQ.MaxAnswer,0)) AS GrandTotalMAX" + itemString + "  ");
                    sTab.AppendLine("                From    " + reportingTempDBName + ".dbo.[" + ReportSessionId + "_" + currentUser.Trim() + "TimeGrandTotalQuestionStatTable] GTQ ");
                    sTab.AppendLine("                Where    GTQ.Question = '" + itemString + "' ");
                    sTab.AppendLine("        ) AS GrandTotalMAX" + itemString + ", ");
                    sTab.AppendLine("        (Select avg(isnull(GTQ.AvgAnswer,0)) AS GrandTotalAVG" + itemString + "  ");
                    sTab.AppendLine("                From    " + reportingTempDBName + ".dbo.[" + ReportSessionId + "_" + currentUser.Trim() + "TimeGrandTotalQuestionStatTable] GTQ ");
                    sTab.AppendLine("                Where    GTQ.Question = '" + itemString + "' ");
                    sTab.AppendLine("        ) AS GrandTotalAVG" + itemString + ", ");
                }
            }
            // The last column has no trailing comma, which closes the select list that every
            // earlier line leaves open with one.
            sTab.AppendLine("        convert(bigint," + unusedCount.ToString() + ") AS GrandTotalUnusedCaseCount ");
            // Only when reportTableQuery is still empty does this statement get the INTO clause
            // that creates the session's ReportTable. Otherwise the SELECT is appended without it.
            if (reportTableQuery.Length == 0)
            {
                sTab.AppendLine("        Into [" + ReportSessionId + "_" + currentUser.Trim() + "ReportTable] ");
            }
            // Time buckets drive the rows. Every bucket appears even with no activity, because all
            // measure tables are left-joined to it.
            sTab.AppendLine("        From        " + reportingTempDBName + ".dbo." + TempTimeTableName + " TT ");
            if (ResultCodeInLayout)
            {
                // The cross join pairs every result code with every bucket, so combinations
                // without calls still produce rows that the isnull wrappers fill with zeros.
                sTab.AppendLine("        cross join  " + reportingTempDBName + ".dbo." + TempResultCodeTableName + " RCT ");
            }
            sTab.AppendLine("        left join   " + reportingTempDBName + ".dbo.[" + ReportSessionId + "_" + currentUser.Trim() + "TimeCallsTable] NC    on  NC.TimeRank = TT.TimeRank ");
            if (ResultCodeInLayout)
            {
                // NC was grouped by the raw ResultCode, so it matches on ResultCodeId, while the
                // respondent and question tables match on ResultCodeRank.
                sTab.AppendLine("                            and NC.ResultCode = RCT.ResultCodeId ");
            }
            sTab.AppendLine("        left join   " + reportingTempDBName + ".dbo.[" + ReportSessionId + "_" + currentUser.Trim() + "TimeRespondentsTable] NR    on  NR.TimeRank = TT.TimeRank ");
            if (ResultCodeInLayout)
            {
                sTab.AppendLine("                            and NR.ResultCodeRank = RCT.ResultCodeRank ");
            }
            sTab.AppendLine("        left join   " + reportingTempDBName + ".dbo.[" + ReportSessionId + "_" + currentUser.Trim() + "TimeConnTimeTable] CT    on  CT.TimeRank = TT.TimeRank ");
            sTab.AppendLine("        left join   " + reportingTempDBName + ".dbo.[" + ReportSessionId + "_" + currentUser.Trim() + "TimeTotalCallsTable] TNC   on TNC.TimeRank = TT.TimeRank ");
            sTab.AppendLine("        left join   " + reportingTempDBName + ".dbo.[" + ReportSessionId + "_" + currentUser.Trim() + "TimeTotalRespondentsTable] TNR    on  TNR.TimeRank = TT.TimeRank ");
            sTab.AppendLine("        left join   " + reportingTempDBName + ".dbo.[" + ReportSessionId + "_" + currentUser.Trim() + "TimeTotalWrapUpTimeTable] TWU    on  TWU.TimeRank = TT.TimeRank ");
            sTab.AppendLine("        left join   " + reportingTempDBName + ".dbo.[" + ReportSessionId + "_" + currentUser.Trim() + "TimeTotalCallsRCTable] TNCRC   on TNCRC.ResultCodeRank = RCT.ResultCodeRank ");
            sTab.AppendLine("        left join   " + reportingTempDBName + ".dbo.[" + ReportSessionId + "_" + currentUser.Trim() + "TimeTotalRespondentsRCTable] TNRRC    on  TNRRC.ResultCodeRank = RCT.ResultCodeRank ");

            if (!string.IsNullOrEmpty(questionFilter))
            {
                i = 0;
                foreach (string item in questionSplit)
                {
                    i++;
                    // Each question gets its own aliases Qn, TQn and TQnRC. Each join is
                    // restricted to that question's rows, so statistics of different questions
                    // never mix.
                    sTab.AppendLine("        left join   " + reportingTempDBName + ".dbo.[" + ReportSessionId + "_" + currentUser.Trim() + "TimeQuestionStatTable] Q" + i + "   on Q" + i + ".TimeRank = TT.TimeRank ");
                    sTab.AppendLine("                                                                              and Q" + i + ".Question = '" + item + "' ");

                    if (ResultCodeInLayout)
                    {
                        sTab.AppendLine("                                                                       and Q" + i + ".ResultCodeRank = RCT.ResultCodeRank ");
                    }
                    sTab.AppendLine("        left join   " + reportingTempDBName + ".dbo.[" + ReportSessionId + "_" + currentUser.Trim() + "TimeTotalQuestionStatTable] TQ" + i + "   on TQ" + i + ".TimeRank = TT.TimeRank ");
                    sTab.AppendLine("                                                                              and TQ" + i + ".Question = '" + item + "' ");
                    sTab.AppendLine("        left join   " + reportingTempDBName + ".dbo.[" + ReportSessionId + "_" + currentUser.Trim() + "TimeTotalQuestionStatRCTable] TQ" + i + "RC   on TQ" + i + "RC.ResultCodeRank = RCT.ResultCodeRank ");
                    sTab.AppendLine("                                                                              and TQ" + i + "RC.Question = '" + item + "' ");
                }
            }
            if (ResultCodeInLayout)
            {
                // Grouping follows the layout: per result code and bucket, or per bucket only.
                sTab.AppendLine("        Group by RCT.ResultCodeRank,TT.TimeRank ");
            }
            else
            {
                sTab.AppendLine("        Group by TT.TimeRank ");
            }
            // Appends rather than replaces, so text already in reportTableQuery stays ahead of
            // this statement. The builder is then emptied.
            reportTableQuery += sTab.ToString();
            sTab.Clear();
        }
        #endregion
    }
}
