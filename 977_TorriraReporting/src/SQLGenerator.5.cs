using System;
using Torrira.Data.Reporting;
using Torrira.Parser;
using Torrira.Reporting.ReportRequest.xml;
using Torrira.Resources;
using Torrira.Common.Exceptions;
using ObjectGroup = Torrira.Reporting.ReportRequest.xml.ObjectGroup;
using ReportObject = Torrira.Reporting.ReportRequest.xml.ReportObject;

namespace Torrira.Reporting
{
    /// <summary>
    /// Class to create an SQLStatement from a ReportRequest Document
    /// </summary>
    public partial class SQLGenerator
    {
        /// <param name="_query">
        /// In _query is the query to run on the server side that will create the temp table with the statistics. Not all reports 
        /// need statistics if they are on counts only. In that case, the _query is empty and we only build the query to select 
        /// the report.
        /// </param>
        /// <returns>
        /// Returns the query that selects the report from the temp table, ordered as of the report layout.
        /// </returns>
        private string CreateReportTempTable(string _query)
        {
            // The table name joins the session id and the trimmed user name, so each user in each
            // session gets a separate result table. Doubling "]" keeps the name inside the square
            // brackets it is later wrapped in, for example "a]b" becomes "a]]b".
            string reportTableName = (ReportSessionId.ToString() + "_" + currentUser.Trim() + "ReportTable").Replace("]", "]]");

            //If there is statistics to do
            if (_query.Length > 0)
                Manager.CreateTempTable("if exists (select * from dbo.sysobjects where id = object_id('[" + reportTableName.Replace("'", "''") + "]')) DROP TABLE [" + reportTableName + "];" + _query, reportingTempDBName);


            //now select to pull the result from the temptable)
            _query = "Select * from " + reportingTempDBName + ".dbo.[" + reportTableName + "] ";

            // ResultCodeRank always sorts first, so rows for one result code stay together
            // whatever the layout puts on columns or rows.
            _query += " order by ResultCodeRank, ";

            //Joining InterviewerID or DateRank with the temp table is not necessary as it is already present in the temp table and it just creates overheads, #45427 
            if (InterviewerCol || DateCol || TimeCol)
            {
                // When interviewers, dates or time slices are on the columns, the column ranks set
                // the order and the row ranks are not used.
                _query += " ColumnObjectRank, ColumnRank ";
                // The extra sub-rank is added only when the report groups by interviewer, since
                // that column is used for ordering only in that case.
                if (reportRequest.Report.hasGroupByInterviewer)
                {
                    _query += ", SubColumnRank1 ";
                }
            }
            else
            {
                // Without interviewer, date or time columns, ordering falls back to the row ranks.
                _query += " RowObjectRank, RowRank ";

                if (reportRequest.Report.hasGroupByInterviewer)
                {
                    _query += ", SubRowRank1 ";
                }
            }

            // The returned text only reads the temp table; when the incoming query was empty, the
            // table has to exist already or this select fails.
            return _query;
        }

        /// <summary>
        /// This method checks that the request has at least a project selection. If a report does not have a project 
        /// selected, it throws an exception.
        /// </summary>
        /// <param name="_request">The report request to validate</param>
        /// <returns>
        /// Returns true if the project selection is included in the request.
        /// </returns>
        private bool HasProjectSelection(Torrira.Reporting.ReportRequest.xml.ReportRequest _request)
        {
            // Check that there is at least one project selected 
            if (_request.Report.Projects.Count == 0)
                throw new SQLGeneratorException(Manager.SessionInformationProvider.Translate("NoProjectSelected"));

            // The method never returns false: a missing project always throws, so the return value
            // carries no information.
            return true;
        }

        /// <summary>
        /// This method checks that the request has at least one interviewer selection. If a report does not have an 
        /// interviewer selected, throws an exception.
        /// </summary>
        /// <param name="_request">The report request to validate</param>
        /// <returns>
        /// Returns true if the interviewer selection is included in the request or not needed by the layout.
        /// </returns>
        private bool HasInterviewersSelection(Torrira.Reporting.ReportRequest.xml.ReportRequest _request)
        {
            // Interviewers are required only when the layout uses them; otherwise the check passes
            // even with no interviewer groups.
            if (!ReportRequesteHelper.ReportLayoutUsesObjectType(Torrira.Data.Reporting.ObjectType.Types.Interviewer, _request.Report))
                return true;

            // One valid report object in one group that is not deleted is enough. Deleted groups
            // are skipped even if they hold valid objects.
            bool foundOne = false;

            // Check that there is at least one selection in the interviewers groups 
            foreach (ObjectGroup obj in _request.Report.InterviewerGroups)
            {
                // Objects inside a deleted group do not count toward the selection.
                if (!obj.deleted)
                {
                    foreach (ReportObject ro in obj.ReportObjects)
                    {
                        if (ro.valid)
                        {
                            foundOne = true;
                            break;
                        }
                    }
                }

                // The inner break only leaves the object loop, so this second break is needed to
                // stop scanning the rest of the groups.
                if (foundOne == true)
                    break;
            }

            if (!foundOne)
                throw new SQLGeneratorException(Manager.SessionInformationProvider.Translate("NoInterviewerSelected"));

            return true;
        }

        /// <summary>
        /// This method checks that the request is valid to create an SQL statement on the Result Code - Statistics 
        /// basis or not. If a statistic is selected, there has to be a result code window present.
        /// </summary>
        /// <param name="_request">The report request to validate</param>
        /// <returns>
        /// Returns true if the request is valid.
        /// </returns>
        private bool HasResultCodeAnsStatsSelection(Torrira.Reporting.ReportRequest.xml.ReportRequest _request)
        {
            // foundOne is shared across all groups, so at least one valid result code anywhere in
            // the request satisfies the check.
            bool foundOne = false;

            // Determines if there is a group by result code. It must at least have one selection 
            foreach (ObjectGroup obj in _request.Report.ResultCodeGroups)
            {
                if (!obj.deleted)
                {
                    // Each group that is not deleted must carry its own statistic, unlike the
                    // result code selection, which only needs one group overall.
                    bool foundQuestion = false;

                    // tblProjectQuestionStatistic id 
                    foreach (QuestionStatisticUse qu in obj.questionStatisticsUse)
                    {
                        // A question statistic id counts only if it still resolves in the report,
                        // so stale ids with no definition do not satisfy the rule.
                        if (ReportRequesteHelper.GetQuestionStatById(_request.Report, qu.id) != null)
                        {
                            foundQuestion = true;
                            break;
                        }
                    }


                    // foundPreset is never set to true, so it never changes the outcome of the
                    // test below.
                    bool foundPreset = false;
                    // Any custom statistic counts as a statistic selection by setting
                    // foundQuestion, so a group with only custom statistics passes.
                    if (obj.customStatistics.Count > 0)
                        foundQuestion = true;

                    // If there is statistic selection in the current result code 
                    if (obj.Statistics.Count <= 0 && foundQuestion == false && foundPreset == false)
                        throw new SQLGeneratorException(Manager.SessionInformationProvider.Translate("NoStatisticSelected"));

                    // There is no break after this loop, so every group that is not deleted is
                    // still checked for a statistic even after a valid result code is found.
                    foreach (ReportObject ro in obj.ReportObjects)
                    {
                        if (ro.valid)
                        {
                            foundOne = true;
                            break;
                        }
                    }
                }
            }
            // This also throws when all result code groups are deleted or the collection is empty.
            if (!foundOne)
            {
                throw new SQLGeneratorException(Manager.SessionInformationProvider.Translate("NoResultCodeSelected"));
            }
            return true;
        }

        /// <summary>
        /// This method verifies if the date selection includes the necessary information. Checks the selection of dates.
        /// If there is no selection, the column or row layout does not support dates. If it is not the case, verifies 
        /// that the dates are not specified in the layout.
        /// </summary>
        /// <param name="_request">The report request to validate</param>
        /// <returns>
        /// Returns true if the date selection is included in the request or not needed by the layout.
        /// </returns>
        private bool HasDateSelection(Torrira.Reporting.ReportRequest.xml.ReportRequest _request)
        {
            // Dates are checked only when the layout uses them, and only when the filter option is
            // the exact string "Dates"; any other option skips the check.
            if (ReportRequesteHelper.ReportLayoutUsesObjectType(Torrira.Data.Reporting.ObjectType.Types.Date, _request.Report))
            {
                // The comparison is ordinal and case-sensitive.
                if (_request.Report.DateFilter.filterOption == "Dates")
                {
                    bool foundOne = false;

                    // Check that there is at least one selection in the date objects group
                    for (int i = 0; foundOne == false && i < _request.Report.DateGroups.Count; i++)
                    {
                        // Any date group that is not deleted satisfies the check; its contents are
                        // not inspected.
                        if (!_request.Report.DateGroups[i].deleted)
                        {
                            foundOne = true;
                        }
                    }

                    // With no date group, a start date and an end date that are both non-empty
                    // also count as a selection; one date alone does not.
                    if (foundOne == false && _request.Report.DateFilter.startDate != null && _request.Report.DateFilter.startDate.Length > 0 && _request.Report.DateFilter.endDate != null && _request.Report.DateFilter.endDate.Length > 0)
                    {
                        foundOne = true;
                    }

                    if (!foundOne)
                        throw new SQLGeneratorException(Manager.SessionInformationProvider.Translate("NoDatesSelected"));
                }
            }

            return true;
        }

        /// <summary>
        /// This method verifies if the time slice selection includes the necessary information. Checks the selection of time slices.
        /// If there is no selection, the column or row layout does not support time slices.
        /// </summary>
        /// <param name="_request">The report request to validate</param>
        /// <returns>
        /// Returns true if the time slice selection is included in the request or not needed by the layout.
        /// </returns>
        /// <exception cref="SQLGeneratorException">If there is no time slice selected in the report and the time slice is in the layout, throws an exception.</exception>
        private bool HasTimeSliceSelection(Torrira.Reporting.ReportRequest.xml.ReportRequest _request)
        {
            // The time slice check applies only when the layout uses time slices.
            if (ReportRequesteHelper.ReportLayoutUsesObjectType(Torrira.Data.Reporting.ObjectType.Types.Time, _request.Report))
            {
                bool foundOne = false;

                // Check that there is at least one selection in the time slices 
                for (int i = 0; foundOne == false && i < _request.Report.TimeSliceGroups.Count; i++)
                {
                    // As with dates, any time slice group that is not deleted is enough and its
                    // contents are not inspected.
                    if (!_request.Report.TimeSliceGroups[i].deleted)
                    {
                        foundOne = true;
                    }
                }

                if (!foundOne)
                    throw new SQLGeneratorException(Manager.SessionInformationProvider.Translate("NoTimeSliceSelected"));
            }

            return true;
        }

        /// <summary>
        /// This method verifies that the report includes a layout selection. Checks the column and row types. 
        /// If both are empty, it raises an exception.
        /// </summary>
        /// <param name="_request">The report request to validate</param>
        /// <returns>
        /// Returns true if the layout selection is included in the request.
        /// </returns>
        private bool HasLayoutSelection(Torrira.Reporting.ReportRequest.xml.ReportRequest _request)
        {
            // At least one object in the layout 
            if ((_request.Report.ReportLayout.ColumnTypes.Count == 0) &&
                (_request.Report.ReportLayout.RowTypes.Count == 0))
                throw new SQLGeneratorException(Manager.SessionInformationProvider.Translate
                                                   ("NoLayoutSelected"));

            // One object type on either axis is enough; rows alone or columns alone both pass.
            return true;
        }

        /// <summary>
        /// This method verifies that the report includes at least an interviewer layout and a date layout. Modern Browser #45427.
        /// </summary>
        /// <param name="_request">The report request to validate</param>
        /// <returns>
        /// Returns true if the report includes a valid combination for layout selection.
        /// </returns>
        private bool HasInterviewerDateLayout(Torrira.Reporting.ReportRequest.xml.ReportRequest _request)
        {
            // This layout requires interviewers and dates and forbids time slices. The checks run
            // in that order, so only the first problem found is reported.
            if (!ReportRequesteHelper.ReportLayoutUsesObjectType(Torrira.Data.Reporting.ObjectType.Types.Interviewer, _request.Report))
                throw new SQLGeneratorException(Manager.SessionInformationProvider.Translate("InterviewerInLayoutNeeded"));

            if (!ReportRequesteHelper.ReportLayoutUsesObjectType(Torrira.Data.Reporting.ObjectType.Types.Date, _request.Report))
                throw new SQLGeneratorException(Manager.SessionInformationProvider.Translate("DateInLayoutNeeded"));

            if (ReportRequesteHelper.ReportLayoutUsesObjectType(Torrira.Data.Reporting.ObjectType.Types.Time, _request.Report))
                throw new SQLGeneratorException(Manager.SessionInformationProvider.Translate("RemoveTimeSliceInLayout"));

            return true;
        }

        #region Parser Events

        /// <SUMMARY>
        /// This method is associated with the ErrorGenerated Event of the Parser.
        /// </SUMMARY>
        /// <param name="parser">A reference to the parser generating the error.</param>
        /// <param name="s">The string associated with the error</param>
        private void ParserErrorGenerated(VxParser parser, string s)
        {
        }

        /// <SUMMARY>
        /// This method is associated with the ParserExceptionGenerated Event of the Parser.
        /// </SUMMARY>
        /// <param name="parser">A reference to the parser generating the error.</param>
        /// <param name="ex">TThe exception associated with the error</param>
        private void ParserExceptionGenerated(VxParser parser, RecognitionExceptionWrapper ex)
        {
            // Only the most recent parser exception is kept, and each new one overwrites the
            // message and stack trace.
            errormessage = ex.Message;
            // The trace is taken from the wrapped recognition exception, not from the wrapper.
            errorstacktrace = ExceptionTracer.GetStackTrace(ex.RecognitionEx);
        }

        /// <SUMMARY>
        /// This method is associated with the WarningGenerated Event of the Parser.
        /// </SUMMARY>
        /// <param name="parser">A reference to the parser generating the error.</param>
        /// <param name="s">The string associated with the warning</param>
        private void ParserWarningGenerated(VxParser parser, String s)
        {
        }

        /// <summary>
        /// This method is associated with the ParserAliasRecognized Event of the Parser, which occurs when the parser 
        /// recognizes a question alias. 
        /// </summary>
        /// <param name="parser">A reference to the parser generating the event.</param>
        /// <param name="token">A reference to the VxToken the parser generated. It contains the question alias.</param>
        /// <param name="AliasIsValid">A reference to the external recognition sent by the user. By setting its value to true,
        /// the user indicates the parser that the alias or keyword has been recognized the external recognition.</param>
        private void QuestionAliasRecognized(VxParser parser, VxToken token, VxExternalRecognition AliasIsValid)
        {
            // Every question alias is accepted, so this handler never rejects an alias.
            AliasIsValid.Recognized = true;
        }

        /// <summary>
        /// This method is associated with the ParserQuestionChoiceRecognized Event of the Parser, which occurs when the 
        /// parser recognizes a question.choice 
        /// </summary>
        /// <param name="parser">A reference to the parser generating the event.</param>
        /// <param name="question">A reference to the question token the parser generated. It contains the question alias.</param>
        /// <param name="choice">A reference to the choice token the parser generated. It contains the choice name or number.</param>
        /// <param name="ChoiceIsValid">A reference to the external recognition sent by the user. By setting its value to 
        /// true,the user indicates the parser that the alias or keyword has been recognized the external recognition.</param>
        private void QuestionChoiceRecognized(VxParser parser, VxToken question, VxToken choice,
                                           VxExternalRecognition ChoiceIsValid)
        {
            // Every question.choice pair is accepted without any lookup.
            ChoiceIsValid.Recognized = true;
        }
        #endregion
    }
}
