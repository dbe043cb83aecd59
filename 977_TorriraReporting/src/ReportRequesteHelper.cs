using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Torrira.Reporting.ReportRequest.xml;
using Torrira.Business.Project;

namespace Torrira.Reporting
{
    /// <summary>
    /// Provides helper methods for managing and interacting with reporting requests and layouts.
    /// </summary>
    public class ReportRequesteHelper
    {
        /// <summary>
        /// Specifies status flags for reporting display groups.
        /// </summary>
        public enum GroupStatus
        {
            /// <summary>
            /// The group is displayed on the report.
            /// </summary>
            Visible = 0,

            /// <summary>
            /// The group is hidden in the report.
            /// </summary>
            Notvisible = 1,
        }

        /// <summary>
        /// Defines special identifiers for custom statistics in reporting.
        /// </summary>
        public static int CustomStatisticDefaultId = 26;

        /// <summary>
        /// Represents various types of question statistic errors.
        /// </summary>
        public enum QuestionStatisticError
        {
            /// <summary>
            /// The specified question statistic name already exists.
            /// </summary>
            NameExists,

            /// <summary>
            /// The question statistic name cannot be empty.
            /// </summary>
            EmptyName,

            /// <summary>
            /// A statistic for this variable and operation already exists.
            /// </summary>
            VariableOperationExists,

            /// <summary>
            /// The provided delimiters are invalid or out of range.
            /// </summary>
            InvalidDelimiters,

            /// <summary>
            /// The specified question statistic was not found.
            /// </summary>
            QuestionStatisticNotFound,
            NameExist,
            VariableOperationAlleadyExist
        }

        /// <summary>
        /// Represents possible statistic status types for reporting elements.
        /// </summary>
        public enum StatisticStatus
        {
            /// <summary>
            /// Standard vertical statistic (normal).
            /// </summary>
            Vertical,

            /// <summary>
            /// Vertically total statistic.
            /// </summary>
            VerticalTotal,

            /// <summary>
            /// Horizontal total statistic.
            /// </summary>
            HorizontalTotal,

            /// <summary>
            /// Grand total statistic used to aggregate values.
            /// </summary>
            GrandTotal,

            /// <summary>
            /// Invalid or unsupported statistic type.
            /// </summary>
            Notvalid,
            AllResultCodesTotal,
            AllResultCodesTotalAndPercentage,
            None,
            Nothing,
            PercentageForColumn,
            horizontal,
            horizontaltotal,
            invalid,
            vertical,
            verticaltotal
        }

        /// <summary>
        /// Initializes a new instance of the ReportRequesteHelper class.
        /// </summary>
        public ReportRequesteHelper()
        {
        }

        #region ** CreateNewReport **

        /// <summary>
        /// Creates a new report with default settings based on the provided group ID.
        /// </summary>
        /// <param name="_currentGroupId">The ID of the current group assigned to the report.</param>
        /// <returns>A new instance of the <see cref="Report"/> class with default configurations.</returns>
        public static Report CreateNewReport(int _currentGroupId)
        {
            // Builds an unsaved definition: result codes as columns, interviewers as rows, both
            // totals on, no date, time or respondent filters, times shown as HHMMSS, 3 decimals
            // rounded, and every interviewer displayed.
            Data.Reporting.ReportLog.Logger.Trace("ReportRequestHelper: CreateNewReport started. ");
            var xml = new Report();

            // The layout needs one column and one row type before a report can render, so these
            // two are added before any other setting.
            AddColumnObjectType(xml, Data.Reporting.ObjectType.Types.ResultCode);
            AddRowObjectType(xml, Data.Reporting.ObjectType.Types.Interviewer);
            // The caller's current group owns the report; SaveReport uses this group when checking
            // name clashes.
            xml.reportGroupId = _currentGroupId;
            xml.hasTotalFilterHorizontal = true;
            xml.hasTotalFilterVertical = true;
            xml.respondentFilter = Data.Reporting.Report.RespondentFilters.None.ToString();
            xml.DateFilter.filterOption = Data.Reporting.Report.DateFilter.AllDates.ToString();
            xml.hasEmptyLines = false;
            xml.hasDateFilter = false;
            xml.hasTimeFilter = false;
            xml.hasRespondentsFilter = false;
            xml.hasVerticalStatistics = true;
            xml.VariableFilter.equation = "";
            xml.hasGroupByInterviewer = false;
            xml.timeFormat = "HHMMSS";
            xml.hasGrandTotalFilter = false;
            xml.NumberOfDecimal = 3;
            xml.RoundOption = "Round";
            xml.displayAllInterviewers = true;

            Data.Reporting.ReportLog.Logger.Trace("ReportRequestHelper: CreateNewReport done. ");
            return xml;
        }

        #endregion

        #region ** Save methods **

        /// <summary>
        /// Saves the specified report layout to the system or updates it if it already exists.
        /// </summary>
        /// <param name="_xmlReportLayout">The XML representation of the report layout to save.</param>
        /// <param name="_reportLayout">The report layout object to update or null to create a new layout.</param>
        public static void SaveReportLayout(ReportLayout _xmlReportLayout, Data.Reporting.ReportLayout _reportLayout)
        {
            Data.Reporting.ReportLog.Logger.Trace("ReportRequestHelper: SaveReportLayout started. ");
            // A null layout means a new one. It is created under the given name first, and its id
            // is copied back so later saves update the same record.
            if (_reportLayout == null)
            {
                _reportLayout = Data.Reporting.Manager.ReportLayouts.Create(_xmlReportLayout.name, Data.Reporting.Manager.CurrentUser);
                _xmlReportLayout.id = _reportLayout.Id;

            }
            // Update runs on both paths, so a new layout also passes through the same write as an
            // existing one.
            _reportLayout.Update(_xmlReportLayout.name, Data.Reporting.Manager.CurrentUser);
            // Column and row types are cleared and rebuilt from the XML, so the stored order and
            // content always match the request. No merge takes place.
            _reportLayout.ClearColumnsTypes();
            _reportLayout.ClearRowTypes();
            foreach (Torrira.Reporting.ReportRequest.xml.ObjectType type in _xmlReportLayout.ColumnTypes)
            {
                _reportLayout.AssignColumnType(type.id);
            }

            foreach (Torrira.Reporting.ReportRequest.xml.ObjectType type in _xmlReportLayout.RowTypes)
            {
                _reportLayout.AssignRowType(type.id);
            }
            Data.Reporting.ReportLog.Logger.Trace("ReportRequestHelper: SaveReportLayout done. ");
        }

        /// <summary>
        /// Saves the specified report to the system based on the provided request and current user information.
        /// </summary>
        /// <remarks>The method updates the report's XML structure, assigns projects, and maintains
        /// report groups in accordance with the provided request. The flag  <paramref name="_updatingExistingReport"/>
        /// indicates whether an existing report was updated  or a new report was created. Ensure that the current user
        /// has the necessary permissions to save or update the report.</remarks>
        /// <param name="_reportRequest">The report request containing the details of the report to be saved. This includes the report's XML structure, projects
        /// to be assigned, and other metadata.</param>
        /// <param name="_updatingExistingReport">When this method returns, contains <see langword="true"/> if an existing
        /// report was updated; otherwise, <see langword="false"/> if a new report was created.</param>
        /// <param name="_currentGroupId">The ID of the current group to which the report belongs.</param>
        /// <param name="_portalUserId">The ID of the portal user creating or updating the report.</param>
        /// <param name="_portalId">The ID of the portal to which the report belongs.</param>
        public static void SaveReport(ReportRequest.xml.ReportRequest _reportRequest, out bool _updatingExistingReport, int _currentGroupId, int _portalUserId, int _portalId)
        {
            // Needs a live HTTP request. Outside one, HttpContext.Current is null and this line
            // throws before anything is saved.
            string ipAddress = System.Web.HttpContext.Current.Request.UserHostAddress;
            Data.Reporting.ReportLog.Logger.Info($"ReportRequestHelper: SaveReport started. Report Name: {_reportRequest.Report.name} User: {Data.Reporting.Manager.CurrentUser} from {ipAddress} Context: {Data.Reporting.Manager.CurrentContext} Session: {Data.Reporting.Manager.CurrentSessionId}");
            // Set before any throw, so the out value is defined on every path. It only becomes
            // true once an existing report has been updated.
            _updatingExistingReport = false;

            // A name equal to "" is rejected before anything is written, so a failed save leaves
            // the store unchanged.
            if (_reportRequest.Report.name == "")
            {
                throw new Exception(Data.Reporting.Manager.SessionInformationProvider.Translate("SaveErrorReportHasNoName"));
            }

            if (_reportRequest.Report.title == null)
            {
                // Title is made non-null first, because the next step may copy it into the
                // description.
                _reportRequest.Report.title = "";
            }

            if (_reportRequest.Report.description == null)
            {
                // A missing description takes the title, which is never null at this point, so the
                // stored description is never null.
                _reportRequest.Report.description = _reportRequest.Report.title;
            }

            // The XML is serialized before a new report gets its id. LoadReport overwrites
            // Report.id from the stored row, so the id inside the XML is not relied on.
            string xmlReport = RequestHelper.SerializeRequest(_reportRequest);
            Data.Reporting.Report report = Data.Reporting.Manager.Reports.GetReport(_reportRequest.Report.id);

            if (report == null)
            {
                if (string.IsNullOrEmpty(_reportRequest.Report.labelLanguage))
                {
                    // The label language is filled in only for new reports. An existing report
                    // keeps whatever language is in its request.
                    _reportRequest.Report.labelLanguage = Data.Reporting.Manager.CurrentApplicationLanguage;
                }

                // Names must be unique within the current group, and for personal reports (group
                // 0) within the same owner. Single quotes are doubled because DataTable.Select
                // parses this string as an expression. For example, O'Hara becomes 'O''Hara'. The
                // report's own id is excluded from the check.
                string filter = $"ReportName='{_reportRequest.Report.name?.Replace("'", "''")}' AND ReportId<>{_reportRequest.Report.id} AND (ReportGroupId={_currentGroupId} OR (ReportGroupId=0 AND ReportPortalUserOwnerId={_portalUserId}))";
                if (Data.Reporting.Manager.Reports.DataSet.Tables[0].Select(filter).Length > 0)
                {
                    // The name is blanked before throwing, so the caller's form shows an empty
                    // name to be re-entered.
                    _reportRequest.Report.name = "";
                    throw new Exception(Data.Reporting.Manager.SessionInformationProvider.Translate("SaveErrorReportNameAlreadyExists"));
                }

                report = Data.Reporting.Manager.Reports.Create(_currentGroupId, _reportRequest.Report.name, _reportRequest.Report.title, _reportRequest.Report.description, Data.Reporting.Manager.CurrentUser, _reportRequest.Report.DateFilter.filterOption, xmlReport, _portalUserId, _portalId);
                // The new id is written back into the request, so a second save of the same
                // request updates this report instead of creating a copy.
                _reportRequest.Report.id = report.Id;
            }
            else
            {
                report.Update(_reportRequest.Report.name, _reportRequest.Report.title, _reportRequest.Report.description, Data.Reporting.Manager.CurrentUser, xmlReport);
                // Project links are cleared and then re-added from the request below. A project
                // left out of the request is unlinked.
                report.ClearProjects();
                // This flag tells the caller that stored groups exist and may need to be updated
                // rather than created.
                _updatingExistingReport = true;
            }

            // On a new report the projects are linked after creation, because the link needs the
            // new report id.
            foreach (Torrira.Reporting.ReportRequest.xml.Project project in _reportRequest.Report.Projects)
            {
                report.AssignProject(project.id);
            }

            Data.Reporting.ReportLog.Logger.Trace("ReportRequestHelper: SaveReport done. ");
        }

        /// <summary>
        /// Writes the date groups to storage. Only whole groups are replaced; their member objects
        /// are never merged.
        /// </summary>
        private static void SaveDates(Report _xmlReport, Data.Reporting.Report _report, bool _updatingExisting)
        {
            Data.Reporting.ReportLog.Logger.Trace("ReportRequestHelper: SaveDates started. ");
            // Removals are collected and applied after the loop, because removing from a
            // collection while a foreach walks it throws.
            List<ObjectGroup> toBeremoved = new List<ObjectGroup>();
            foreach (ObjectGroup group in _xmlReport.DateGroups)
            {
                if (group.deleted)
                {
                    // Deleted groups are dropped only when updating. On a new report they stay in
                    // the XML and nothing is written for them.
                    if (_updatingExisting)
                    {
                        // Id 0 means the group was never stored, so there is no stored row to
                        // delete; it is only dropped from the XML.
                        if (group.id != 0)
                        {
                            Data.Reporting.ObjectGroup objGroup = _report.GetObjectGroup(group.id, Data.Reporting.ObjectType.Types.Date);
                            // Members are cleared before the group row is deleted.
                            objGroup.ClearReportObjects();
                            Data.Reporting.Manager.ObjectGroups.Delete(objGroup.Id);
                        }
                        toBeremoved.Add(group);
                    }
                }
                else
                {
                    Data.Reporting.ObjectGroup objGroup = null;
                    // A stored group keeps its id. It is renamed or renumbered, and its members
                    // are cleared so the loop below re-adds exactly the current set.
                    if (group.id != 0 && _updatingExisting)
                    {
                        objGroup = _report.GetObjectGroup(group.id, Data.Reporting.ObjectType.Types.Date);
                        objGroup.Update(group.number, group.name);
                        objGroup.ClearReportObjects();
                    }
                    else
                    {
                        objGroup = _report.CreateGroup(group.ObjectType.id, group.number, group.name);
                        // The new id is copied back so a later save updates this group instead of
                        // creating another.
                        group.id = objGroup.Id;
                    }

                    foreach (ReportObject reportObject in group.ReportObjects)
                    {
                        objGroup.AddReportObject(reportObject.value, reportObject.text);
                    }
                }
            }
            foreach (ObjectGroup group in toBeremoved)
            {
                _xmlReport.DateGroups.Remove(group);
            }
            Data.Reporting.ReportLog.Logger.Trace("ReportRequestHelper: SaveDates done. ");
        }

        /// <summary>
        /// Same rules as SaveDates, applied to the time slice groups.
        /// </summary>
        private static void SaveTimes(Report _xmlReport, Data.Reporting.Report _report, bool _updatingExisting)
        {
            Data.Reporting.ReportLog.Logger.Trace("ReportRequestHelper: SaveTimes started. ");
            List<ObjectGroup> toBeremoved = new List<ObjectGroup>();
            foreach (ObjectGroup group in _xmlReport.TimeSliceGroups)
            {
                if (group.deleted)
                {
                    if (_updatingExisting)
                    {
                        if (group.id != 0)
                        {
                            Data.Reporting.ObjectGroup objGroup = _report.GetObjectGroup(group.id, Data.Reporting.ObjectType.Types.Time);
                            objGroup.ClearReportObjects();
                            Data.Reporting.Manager.ObjectGroups.Delete(objGroup.Id);
                        }
                        toBeremoved.Add(group);
                    }
                }
                else
                {
                    Data.Reporting.ObjectGroup objGroup = null;
                    if (group.id != 0 && _updatingExisting)
                    {
                        objGroup = _report.GetObjectGroup(group.id, Data.Reporting.ObjectType.Types.Time);
                        objGroup.Update(group.number, group.name);
                        objGroup.ClearReportObjects();
                    }
                    else
                    {
                        objGroup = _report.CreateGroup(group.ObjectType.id, group.number, group.name);
                        group.id = objGroup.Id;
                    }

                    foreach (ReportObject reportObject in group.ReportObjects)
                    {
                        objGroup.AddReportObject(reportObject.value, reportObject.text);
                    }
                }
            }
            foreach (ObjectGroup group in toBeremoved)
            {
                _xmlReport.TimeSliceGroups.Remove(group);
            }
            Data.Reporting.ReportLog.Logger.Trace("ReportRequestHelper: SaveTimes done. ");
        }

        /// <summary>
        /// Same rules as SaveDates, applied to the interviewer groups.
        /// </summary>
        private static void SaveInterviewers(Report _xmlReport, Data.Reporting.Report _report, bool _updatingExisting)
        {
            Data.Reporting.ReportLog.Logger.Trace("ReportRequestHelper: SaveInterviewers started. ");
            List<ObjectGroup> toBeremoved = new List<ObjectGroup>();
            foreach (ObjectGroup group in _xmlReport.InterviewerGroups)
            {
                if (group.deleted)
                {
                    if (_updatingExisting)
                    {
                        if (group.id != 0)
                        {
                            Data.Reporting.ObjectGroup objGroup = _report.GetObjectGroup(group.id, Data.Reporting.ObjectType.Types.Interviewer);
                            objGroup.ClearReportObjects();
                            Data.Reporting.Manager.ObjectGroups.Delete(objGroup.Id);
                        }
                        toBeremoved.Add(group);
                    }
                }
                else
                {
                    Data.Reporting.ObjectGroup objGroup = null;
                    if (group.id != 0 && _updatingExisting)
                    {
                        objGroup = _report.GetObjectGroup(group.id, Data.Reporting.ObjectType.Types.Interviewer);
                        objGroup.Update(group.number, group.name);
                        objGroup.ClearReportObjects();
                    }
                    else
                    {
                        objGroup = _report.CreateGroup(group.ObjectType.id, group.number, group.name);
                        group.id = objGroup.Id;
                    }

                    foreach (ReportObject reportObject in group.ReportObjects)
                    {
                        // Interviewer objects are added with false as the third argument; the
                        // other group types use the two-argument call.
                        objGroup.AddReportObject(reportObject.value, reportObject.text, false);
                    }
                }
            }
            foreach (ObjectGroup group in toBeremoved)
            {
                _xmlReport.InterviewerGroups.Remove(group);
            }
            Data.Reporting.ReportLog.Logger.Trace("ReportRequestHelper: SaveInterviewers done. ");
        }

        /// <summary>
        /// Same rules as SaveDates, plus statistic links: result code groups are the only ones that
        /// carry statistics.
        /// </summary>
        private static void SaveResultCodes(Report _xmlReport, Data.Reporting.Report _report, bool _updatingExisting)
        {
            Data.Reporting.ReportLog.Logger.Trace("ReportRequestHelper: SaveResultCodes started. ");
            List<ObjectGroup> toBeremoved = new List<ObjectGroup>();
            foreach (ObjectGroup group in _xmlReport.ResultCodeGroups)
            {
                if (group.deleted)
                {
                    if (_updatingExisting)
                    {
                        if (group.id != 0)
                        {
                            Data.Reporting.ObjectGroup objGroup = _report.GetObjectGroup(group.id, Data.Reporting.ObjectType.Types.ResultCode);
                            objGroup.ClearReportObjects();
                            // Statistic links are cleared together with the members, before the
                            // group row is deleted.
                            objGroup.ClearStatistics();
                            Data.Reporting.Manager.ObjectGroups.Delete(objGroup.Id);
                        }
                        toBeremoved.Add(group);
                    }
                }
                else
                {
                    Data.Reporting.ObjectGroup objGroup = null;
                    if (group.id != 0 && _updatingExisting)
                    {
                        objGroup = _report.GetObjectGroup(group.id, Data.Reporting.ObjectType.Types.ResultCode);
                        objGroup.Update(group.number, group.name);
                        objGroup.ClearReportObjects();
                        // Statistic links are rebuilt from the request below, so a statistic left
                        // out of the request is unlinked from the group.
                        objGroup.ClearStatistics();
                    }
                    else
                    {
                        objGroup = _report.CreateGroup(group.ObjectType.id, group.number, group.name);
                        group.id = objGroup.Id;
                    }

                    foreach (ReportObject reportObject in group.ReportObjects)
                    {
                        objGroup.AddReportObject(reportObject.value, reportObject.text);
                    }

                    foreach (Torrira.Reporting.ReportRequest.xml.Statistic stat in group.Statistics)
                    {
                        objGroup.AssignStatistic(stat.id);
                    }
                }
            }
            foreach (ObjectGroup group in toBeremoved)
            {
                _xmlReport.ResultCodeGroups.Remove(group);
            }
            Data.Reporting.ReportLog.Logger.Trace("ReportRequestHelper: SaveResultCodes done. ");
        }
      #endregion

        #region ** Load methods **

        /// <summary>
        /// Loads the report layout from the specified layout object and populates the XML representation.
        /// </summary>
        /// <param name="_xmlReportLayout">The XML object where the report layout will be loaded.</param>
        /// <param name="_reportLayout">The source layout object containing the report layout data.</param>
        public static void LoadReportLayout(ReportLayout _xmlReportLayout, Data.Reporting.ReportLayout _reportLayout)
        {
            // A null layout leaves the XML layout as it is.
            Data.Reporting.ReportLog.Logger.Trace("ReportRequestHelper: LoadReportLayout started. ");
            if (_reportLayout == null)
            {
                return;
            }

            _xmlReportLayout.id = _reportLayout.Id;
            _xmlReportLayout.name = _reportLayout.ReportLayoutName;

            // Row and column types are appended to the XML collections, so the target is expected
            // to start empty.
            foreach (KeyValuePair<int, string> item in _reportLayout.RowTypes)
            {
                ObjectType objType = _xmlReportLayout.RowTypes.Add(new ObjectType());
                objType.id = item.Key;
                objType.name = item.Value;
            }

            foreach (KeyValuePair<int, string> item in _reportLayout.ColumnTypes)
            {
                ObjectType objType = _xmlReportLayout.ColumnTypes.Add(new ObjectType());
                objType.id = item.Key;
                objType.name = item.Value;
            }
            Data.Reporting.ReportLog.Logger.Trace("ReportRequestHelper: LoadReportLayout done. ");
        }

        /// <summary>
        /// Loads a report into the specified report request, populating its configuration and associated data.
        /// </summary>
        /// <remarks>If the <paramref name="_report"/> or <paramref name="_reportRequest"/> parameter is
        /// <see langword="null"/>, the method will return immediately without performing any operations. The method
        /// also validates interviewer selections and report groups to ensure consistency.</remarks>
        /// <param name="_report">The source report to load.</param>
        /// <param name="_reportRequest">The target report request to populate.</param>
        /// <param name="_dsAllInterviewers">A dataset containing all available interviewers. Used to populate the reports interviewer configuration.</param>
        /// <param name="_dsAllResultCodes">A dataset containing all available result codes. Used to populate the reports result code configuration.</param>
        /// <param name="_filteredAgents">A dictionary of agents to filter interviewers by. Keys represent agent identifiers, and values represent filter
        /// criteria. This parameter is optional and can be <see langword="null"/> if no filtering is required.</param>
        /// <param name="_filteredCodes">A dictionary of result codes to filter result codes by. Keys represent result codes, and values represent the
        /// filtered names for each result code. This parameter is optional and can be <see langword="null"/> if no
        /// filtering is required.</param>
        public static void LoadReport(Data.Reporting.Report _report, ReportRequest.xml.ReportRequest _reportRequest, DataSet _dsAllInterviewers, DataSet _dsAllResultCodes, Dictionary<string, string> _filteredAgents, Dictionary<string, string> _filteredCodes)
        {
            // Either argument being null makes this a no-op and leaves the request unchanged.
            Data.Reporting.ReportLog.Logger.Trace("ReportRequestHelper: LoadReport started. ");
            if (_report == null)
                return;
            if (_reportRequest == null)
                return;

            // A stored request is preferred. Its XML becomes the request, and only id, name and
            // description are refreshed from the stored row.
            if (!string.IsNullOrEmpty(_report.Request))
            {
                var ser = RequestHelper.DeserializeRequest(_report.Request, typeof(ReportRequest.xml.ReportRequest));
                if (ser is ReportRequest.xml.ReportRequest deserialized)
                {
                    _reportRequest.Report = deserialized.Report;
                    // The row id replaces any id stored in the XML. This matters for new reports,
                    // whose XML was serialized before the id existed.
                    _reportRequest.Report.id = _report.Id;
                    // Requests stored without a time format get the same HHMMSS default that new
                    // reports use.
                    if (_reportRequest.Report.timeFormat == null || _reportRequest.Report.timeFormat == string.Empty)
                    {
                        _reportRequest.Report.timeFormat = "HHMMSS";
                    }
                    // The row's name and description win over the copies in the XML, so a rename
                    // done on the row shows up here.
                    if (_reportRequest.Report.name != _report.Name)
                    {
                        _reportRequest.Report.name = _report.Name;
                    }

                    if (_reportRequest.Report.description != _report.Description)
                    {
                        _reportRequest.Report.description = _report.Description;
                    }
                    // Validate that the stored interviewer selection still  exists.
                    ValidateInterviewerSelection(_reportRequest, _filteredAgents);
                    //Validate that the stored result code selection still  exists.
                    ValidateResultCodeSelection(_reportRequest, _filteredCodes);

                    // Date and time groups have no availability check; they are only renumbered so
                    // the numbers are contiguous from 1.
                    RenumberReportGroup(_reportRequest.Report.DateGroups);
                    RenumberReportGroup(_reportRequest.Report.TimeSliceGroups);

                    if (_reportRequest.Report.Projects != null && _reportRequest.Report.Projects.Count > 0)
                    {
                        foreach (Torrira.Reporting.ReportRequest.xml.Project project in _reportRequest.Report.Projects)
                        {
                            // Project names are looked up again on every load, so a renamed
                            // project shows its current name. The id is cast to uint for the
                            // directory lookup.
                            project.name = Data.Reporting.Manager.DirectoryServerClient.GetProject(((uint)project.id)).Name;
                        }
                    }
                }
            }
            else
            {
                // Without a stored request, the definition is rebuilt from the row's columns and
                // from its stored groups.
                _reportRequest.Report = new Report();
                _reportRequest.Report.id = _report.Id;
                _reportRequest.Report.name = _report.Name;
                _reportRequest.Report.title = _report.Title;
                _reportRequest.Report.description = _report.Description;
                _reportRequest.Report.interviewerFilter = _report.InterviewerFilter;
                _reportRequest.Report.resultCodeFilter = _report.ResultCodeFilter;
                _reportRequest.Report.DateFilter.startDate = _report.ReportStartDateFilter;
                _reportRequest.Report.DateFilter.endDate = _report.ReportEndDateFilter;
                _reportRequest.Report.TimeFilter.startTime = _report.ReportStartTimeFilter;
                _reportRequest.Report.TimeFilter.endTime = _report.ReportEndTimeFilter;
                _reportRequest.Report.DateFilter.filterOption = _report.ReportDateFilterOption;
                _reportRequest.Report.hasTotalFilterHorizontal = _report.HasTotalFilterHorizontal;
                _reportRequest.Report.hasTotalFilterVertical = _report.HasTotalFilterVertical;
                _reportRequest.Report.respondentFilter = _report.RespondentFilter;
                _reportRequest.Report.VariableFilter.equation = _report.EquationFilter;
                _reportRequest.Report.hasEmptyLines = _report.HasEmptyLines;
                _reportRequest.Report.hasDateFilter = _report.HasDateFilter;
                _reportRequest.Report.hasTimeFilter = _report.HasTimeFilter;
                _reportRequest.Report.hasRespondentsFilter = _report.HasRespondentsFilter;
                _reportRequest.Report.hasVerticalStatistics = _report.HasVerticalStatistics;
                _reportRequest.Report.hasGroupByInterviewer = _report.HasGroupByInterviewers;
                _reportRequest.Report.hasGroupByProject = _report.HasGroupByProject;
                // Times are always shown as HHMMSS in this branch; the row carries no time format.
                _reportRequest.Report.timeFormat = "HHMMSS";
                _reportRequest.Report.hasGrandTotalFilter = _report.HasGrandTotalFilter;
                _reportRequest.Report.NumberOfDecimal = _report.NumberOfDecimals;
                _reportRequest.Report.RoundOption = _report.RoundOption;

                LoadReportLayout(_reportRequest.Report.ReportLayout, _report.ReportLayout);

                foreach (Data.Reporting.Project project in _report.Projects)
                {
                    Torrira.Reporting.ReportRequest.xml.Project newProject = _reportRequest.Report.Projects.Add(new Torrira.Reporting.ReportRequest.xml.Project());
                    newProject.id = project.Id;
                    // The directory name is written onto the stored project object as well as onto
                    // the XML copy.
                    project.Name = Data.Reporting.Manager.DirectoryServerClient.GetProject(((uint)project.Id)).Name;
                    newProject.name = project.Name;
                }

                if (_reportRequest.Report.Projects != null && _reportRequest.Report.Projects.Count > 0)
                {
                    foreach (Torrira.Reporting.ReportRequest.xml.Project project in _reportRequest.Report.Projects)
                    {
                        project.name = Data.Reporting.Manager.DirectoryServerClient.GetProject(((uint)project.id)).Name;
                    }
                }

                foreach (Data.Reporting.ObjectGroup group in _report.Interviewers)
                {
                    LoadObjectGroup(Data.Reporting.ObjectType.Types.Interviewer, group, _reportRequest, _dsAllInterviewers);
                }

                foreach (Data.Reporting.ObjectGroup group in _report.ResultCodes)
                {
                    LoadObjectGroup(Data.Reporting.ObjectType.Types.ResultCode, group, _reportRequest, _dsAllResultCodes);
                }

                foreach (Data.Reporting.ObjectGroup group in _report.Dates)
                {
                    // Date and time groups get no dataset, so their members keep the text saved
                    // with them.
                    LoadObjectGroup(Data.Reporting.ObjectType.Types.Date, group, _reportRequest, null);
                }

                foreach (Data.Reporting.ObjectGroup group in _report.TimeSlices)
                {
                    LoadObjectGroup(Data.Reporting.ObjectType.Types.Time, group, _reportRequest, null);
                }
            }
            Data.Reporting.ReportLog.Logger.Trace("ReportRequestHelper: LoadReport done. ");
        }

        /// <summary>
        /// Sets the member's display text. For interviewers and result codes it comes from the
        /// current dataset; otherwise it falls back to the saved text.
        /// </summary>
        private static void LoadReportObjectText(ReportObject _xmlReportObject, string _savedText, DataSet _ds)
        {
            Data.Reporting.ReportLog.Logger.Trace("ReportRequestHelper: LoadReportObjectText started. ");
            if (_ds != null)
            {
                if (_xmlReportObject.ObjectType.id == (int)Data.Reporting.ObjectType.Types.Interviewer)
                {
                    // The value is quoted with doubled single quotes for the Select expression.
                    // The current name is used only when exactly one row matches; zero or several
                    // matches keep the saved text.
                    DataRow[] rows = _ds.Tables[0].Select("ID='" + _xmlReportObject.value?.Replace("'", "''") + "'");
                    if (rows.Length == 1)
                    {
                        _xmlReportObject.text = rows[0]["Name"] as string;
                    }
                }
                else if (_xmlReportObject.ObjectType.id == (int)Data.Reporting.ObjectType.Types.ResultCode)
                {
                    DataRow[] rows = _ds.Tables[0].Select("Code='" + _xmlReportObject.value?.Replace("'", "''") + "'");
                    if (rows.Length == 1)
                    {
                        // The "as string" cast gives null for DBNull, and that case falls back to
                        // the saved text below.
                        _xmlReportObject.text = rows[0]["CodeText"] as string;
                    }
                }
                else
                {
                    _xmlReportObject.text = _savedText;
                }

                // A lookup that found nothing or returned null falls back to the saved text, so
                // text is null only if the saved text is null.
                if (_xmlReportObject.text == null)
                {
                    _xmlReportObject.text = _savedText;
                }
            }
            else
            {
                _xmlReportObject.text = _savedText;
            }
            Data.Reporting.ReportLog.Logger.Trace("ReportRequestHelper: LoadReportObjectText done. ");
        }

        private static void LoadObjectGroup(Data.Reporting.ObjectType.Types _objectType, Data.Reporting.ObjectGroup _group, ReportRequest.xml.ReportRequest _reportRequest, DataSet _ds)
        {
            Data.Reporting.ReportLog.Logger.Trace("ReportRequestHelper: LoadObjectGroup started. ");
            ObjectGroup xmlGroup = null;
            if (_objectType == Data.Reporting.ObjectType.Types.Interviewer)
            {
                xmlGroup = _reportRequest.Report.InterviewerGroups.Add(new ObjectGroup());
            }
            else if (_objectType == Data.Reporting.ObjectType.Types.ResultCode)
            {
                xmlGroup = _reportRequest.Report.ResultCodeGroups.Add(new ObjectGroup());
                // Only result code groups carry statistics, so they are copied only in this
                // branch.
                foreach (KeyValuePair<int, string> stat in _group.Statistics)
                {
                    Statistic xmlStat = xmlGroup.Statistics.Add(new Statistic());
                    xmlStat.id = stat.Key;
                    xmlStat.name = stat.Value;
                }
            }
            else if (_objectType == Data.Reporting.ObjectType.Types.Time)
            {
                xmlGroup = _reportRequest.Report.TimeSliceGroups.Add(new ObjectGroup());
            }
            else if (_objectType == Data.Reporting.ObjectType.Types.Date)
            {
                xmlGroup = _reportRequest.Report.DateGroups.Add(new ObjectGroup());
            }

            // The stored group id is kept so a later save updates the same group.
            xmlGroup.id = _group.Id;
            xmlGroup.name = _group.Name;
            xmlGroup.number = _group.Number;

            xmlGroup.ObjectType.id = (int)_objectType;
            xmlGroup.ObjectType.name = _objectType.ToString();

            Dictionary<string, string> collection = _group.ReportObjects;

            foreach (string value in collection.Keys)
            {
                ReportObject reportObject = xmlGroup.ReportObjects.Add(new ReportObject());
                reportObject.ObjectType.id = (int)_objectType;
                reportObject.ObjectType.name = _objectType.ToString();
                reportObject.value = value;
                LoadReportObjectText(reportObject, collection[value], _ds);
                // Loaded members start valid. LoadReport's validation is what marks members
                // invalid against the current filters.
                reportObject.valid = true;
            }

            Data.Reporting.ReportLog.Logger.Trace("ReportRequestHelper: LoadObjectGroup done. ");
        }
       #endregion

        #region ** Validate and Reset methods **

        /// <summary>
        /// Resets the interviewer selection in the specified report to include all available interviewers.
        /// </summary>
        /// <param name="_report">The report whose interviewer display selection will be updated. Must not be <see langword="null"/> and  must have a
        /// valid <see cref="ReportRequest.xml.Report.displayAllInterviewers"/> property.</param>
        /// <param name="_dsFilteredInterviewers">A filtered dataset containing the interviewers to display. Must not be <see langword="null"/> and  must
        /// contain a table with interviewer information, including their IDs and names.</param>
        public static void ResetInterviewerDisplaySelectionToAll(Report _report, DataSet _dsFilteredInterviewers)
        {
            // Replaces all interviewer groups with one group per interviewer, but only while
            // displayAllInterviewers is set. Otherwise the selection is left untouched.
            Data.Reporting.ReportLog.Logger.Trace("ReportRequestHelper: ResetInterviewerDisplaySelectionToAll started. ");
            if (_report.displayAllInterviewers)
            {
                _report.InterviewerGroups.Clear();
                int number = 1;
                // Setting the sort changes the DefaultView of the caller's table, not a copy, and
                // this persists after the call.
                _dsFilteredInterviewers.Tables[0].DefaultView.Sort = "Name ASC";
                foreach (DataRowView dr in _dsFilteredInterviewers.Tables[0].DefaultView)
                {
                    // Each interviewer gets its own group, named after the interviewer and
                    // numbered from 1 in name order. For example, Ann, Bo and Cy become groups 1,
                    // 2 and 3.
                    AddInterviewer(dr["Id"].ToString(), dr["Name"].ToString(), number, dr["Name"].ToString(), _report);
                    number += 1;
                }
            }
            Data.Reporting.ReportLog.Logger.Trace("ReportRequestHelper: ResetInterviewerDisplaySelectionToAll done. ");
        }

        /// <summary>
        /// Validates interviewer selections within the specified report request. Updates the validity status of
        /// interviewers based on filtered attributes.
        /// </summary>
        /// <remarks>This method ensures that all interviewer groups and their associated items in the
        /// report request are valid according to the filtering criteria.</remarks>
        /// <param name="_reportRequest">The report request containing interviewer groups to validate. Each group and its associated items are updated
        /// to reflect their validity based on the filtering criteria.</param>
        /// <param name="_filteredAgents">A dictionary of filtered agents (keyed by identifier and valued by names) to be used as validation criteria
        /// for interviewer selection. Only values present in this collection are considered valid.</param>
        public static void ValidateInterviewerSelection(ReportRequest.xml.ReportRequest _reportRequest, Dictionary<string, string> _filteredAgents)
        {
            Data.Reporting.ReportLog.Logger.Trace("ReportRequestHelper: ValidateInterviewerSelection started. ");
            ValidateReportGroup(_reportRequest.Report.InterviewerGroups, _filteredAgents);
            Data.Reporting.ReportLog.Logger.Trace("ReportRequestHelper: ValidateInterviewerSelection done. ");
        }

        /// <summary>
        /// Validates the result code selections within the specified report request.
        /// </summary>
        /// <remarks>This method ensures that all result codes in the report request are valid by checking
        /// them against the provided filtered collection of allowed result codes.</remarks>
        /// <param name="_reportRequest">The report request containing result code groups to validate. This parameter cannot be null.</param>
        /// <param name="_filteredCodes">A dictionary of filtered result codes, where the key represents the code and the value represents additional
        /// information about the code. If <see langword="null"/>, all result codes are marked as not valid.</param>
        public static void ValidateResultCodeSelection(ReportRequest.xml.ReportRequest _reportRequest, Dictionary<string, string> _filteredCodes)
        {
            Data.Reporting.ReportLog.Logger.Trace("ReportRequestHelper: ValidateResultCodeSelection started. ");
            ValidateReportGroup(_reportRequest.Report.ResultCodeGroups, _filteredCodes);
            Data.Reporting.ReportLog.Logger.Trace("ReportRequestHelper: ValidateResultCodeSelection done. ");
        }

        /// <summary>
        /// Validates all groups in the specified report group collection and updates their attributes based on the
        /// provided filter.
        /// </summary>
        /// <remarks>This method processes non-deleted groups, updates their numbering, and validates their
        /// report objects against the provided filter. It is primarily used to prepare report groups for further
        /// processing or validation.</remarks>
        /// <param name="_groupToValidate">The collection of report groups to validate. Only non-deleted groups are processed.</param>
        /// <param name="_filteredAttibut">A dictionary of filtered attributes used to validate report objects within the groups. Only report objects
        /// whose value is a key of the dictionary are valid. If <see langword="null"/>, all report objects are marked as not valid.</param>
        private static void ValidateReportGroup(ReportGroups _groupToValidate, Dictionary<string, string> _filteredAttibut)
        {
            // Drops deleted groups, renumbers the rest from 1 in their existing order, and flags
            // each member as valid or not.
            Data.Reporting.ReportLog.Logger.Trace("ReportRequestHelper: ValidateReportGroup started. ");
            List<ObjectGroup> toBeAdded = new List<ObjectGroup>();
            foreach (ObjectGroup group in _groupToValidate)
            {
                if (!group.deleted)
                {
                    toBeAdded.Add(group);
                }
            }

            // The collection is cleared and refilled so that deleted groups are removed and
            // numbers become contiguous. For example, groups 1, 2 (deleted) and 3 become 1 and 2.
            _groupToValidate.Clear();

            int number = 1;
            foreach (ObjectGroup group in toBeAdded)
            {
                group.number = number;
                _groupToValidate.Add(group);

                foreach (ReportObject reportObject in group.ReportObjects)
                {
                    // A member is valid only if its value is a key of the filter. A null filter
                    // marks every member invalid; the members are flagged, not removed.
                    if (_filteredAttibut != null && _filteredAttibut.ContainsKey(reportObject.value))
                    {
                        reportObject.valid = true;
                    }
                    else
                    {
                        reportObject.valid = false;
                    }
                }
                number += 1;
            }
            Data.Reporting.ReportLog.Logger.Trace("ReportRequestHelper: ValidateReportGroup done. ");
        }

        /// <summary>
        /// Renumbers the report groups in the specified collection, ensuring that each group is assigned a unique,
        /// sequential number.
        /// </summary>
        /// <remarks>This method excludes groups marked as deleted from the collection. The resulting
        /// collection is cleared and repopulated with the renumbered groups in ascending order, starting from 1. This
        /// operation modifies the input collection in place.</remarks>
        /// <param name="_groupToValidate">The collection of report groups to renumber. Must not be <see langword="null"/>, and groups marked as
        /// deleted will be excluded from renumbering.</param>
        public static void RenumberReportGroup(ReportGroups _groupToValidate)
        {
            // Same drop-and-renumber as ValidateReportGroup, without touching member validity.
            Data.Reporting.ReportLog.Logger.Trace("ReportRequestHelper: RenumberReportGroup started. ");
            List<ObjectGroup> toBeAdded = new List<ObjectGroup>();
            foreach (ObjectGroup group in _groupToValidate)
            {
                if (!group.deleted)
                {
                    toBeAdded.Add(group);
                }
            }
            _groupToValidate.Clear();

            int number = 1;
            foreach (ObjectGroup group in toBeAdded)
            {
                group.number = number;
                _groupToValidate.Add(group);
                number += 1;
            }
            Data.Reporting.ReportLog.Logger.Trace("ReportRequestHelper: RenumberReportGroup done. ");
        }
       #endregion

        #region ** Add/Remove methods **

        /// <summary>
        /// Adds a new project to the specified report by its identifier and name.
        /// </summary>
        /// <param name="_projectId">The unique identifier of the project to add.</param>
        /// <param name="_projectName">The name of the project to add.</param>
        /// <param name="_reportRequest">The report request to which the project will be added.</param>
        public static void AddProject(int _projectId, string _projectName, ReportRequest.xml.ReportRequest _reportRequest)
        {
            // No duplicate check is made; adding the same id twice gives two entries.
            Data.Reporting.ReportLog.Logger.Trace("ReportRequestHelper: AddProject started. ");
            Torrira.Reporting.ReportRequest.xml.Project xmlProject = _reportRequest.Report.Projects.Add(new Torrira.Reporting.ReportRequest.xml.Project());
            xmlProject.id = _projectId;
            xmlProject.name = _projectName;
            Data.Reporting.ReportLog.Logger.Trace("ReportRequestHelper: AddProject done. ");
        }

        /// <summary>
        /// Removes a project with the specified identifier from the given report request.
        /// </summary>
        /// <remarks>If no project with the specified identifier exists, the method performs no action.</remarks>
        /// <param name="_projectId">The identifier of the project to remove from the report request.</param>
        /// <param name="_reportRequest">The report request from which the project will be removed.</param>
        public static void RemoveProject(int _projectId, ReportRequest.xml.ReportRequest _reportRequest)
        {
            Data.Reporting.ReportLog.Logger.Trace("ReportRequestHelper: RemoveProject started. ");
            // Only the first project with the id is removed. The loop stops right after Remove,
            // because changing the collection while a foreach walks it throws.
            foreach (Torrira.Reporting.ReportRequest.xml.Project project in _reportRequest.Report.Projects)
            {
                if (project.id == _projectId)
                {
                    _reportRequest.Report.Projects.Remove(project);
                    break;
                }
            }
            Data.Reporting.ReportLog.Logger.Trace("ReportRequestHelper: RemoveProject done. ");
        }

        /// <summary>
        /// Deletes the specified group from the report based on its object type.
        /// </summary>
        /// <param name="_report">The report from which the group will be deleted.</param>
        /// <param name="_group">The report group to delete. The group's ObjectType determines the removal method.</param>
        public static void DeleteGroup(Report _report, ObjectGroup _group)
        {
            Data.Reporting.ReportLog.Logger.Trace($"ReportRequestHelper: DeleteGroup started. Object Type Id : {_group.ObjectType.id}");
            // Groups of the four known types are removed from the request outright. Any other type
            // is only emptied and flagged as deleted.
            if (_group.ObjectType.id == (int)Data.Reporting.ObjectType.Types.Interviewer)
            {
                _report.InterviewerGroups.Remove(_group);
            }
            else if (_group.ObjectType.id == (int)Data.Reporting.ObjectType.Types.ResultCode)
            {
                _report.ResultCodeGroups.Remove(_group);
            }
            else if (_group.ObjectType.id == (int)Data.Reporting.ObjectType.Types.Time)
            {
                _report.TimeSliceGroups.Remove(_group);
            }
            else if (_group.ObjectType.id == (int)Data.Reporting.ObjectType.Types.Date)
            {
                _report.DateGroups.Remove(_group);
            }
            else
            {
                _group.ReportObjects.Clear();
                _group.Statistics.Clear();
                _group.deleted = true;
            }
            Data.Reporting.ReportLog.Logger.Trace("ReportRequestHelper: DeleteGroup done.");
        }

        #region Remove
        /// <summary>
        /// Retrieves the report object within the specified group that matches the given report object value.
        /// </summary>
        /// <param name="_reportObjectValue">The value of the report object to search for within the group.</param>
        /// <param name="_group">The report group containing the objects to search.</param>
        /// <returns>The report object that matches the specified value within the given group, or null if no match is found.</returns>
        public static ReportObject GetObjectInGroup(string _reportObjectValue, ObjectGroup _group)
        {
            // Both sides are trimmed before comparing, so "12 " matches "12". The comparison is
            // case-sensitive.
            Data.Reporting.ReportLog.Logger.Trace("ReportRequestHelper: GetObjectInGroup started.");
            foreach (ReportObject reportObject in _group.ReportObjects)
            {
                if (reportObject.value.Trim() == _reportObjectValue.Trim())
                {
                    Data.Reporting.ReportLog.Logger.Trace("ReportRequestHelper: GetObjectInGroup done.");
                    return reportObject;
                }
            }
            Data.Reporting.ReportLog.Logger.Trace("ReportRequestHelper: GetObjectInGroup done. No Group found.");
            return null;
        }

        /// <summary>
        /// Removes a specific report object from the specified group based on its value.
        /// </summary>
        /// <remarks>If the group is empty (has no objects or statistics), it is marked as deleted.</remarks>
        /// <param name="_reportObjectValue">The value of the report object to remove from the group. This parameter cannot be null or empty.</param>
        /// <param name="_group">The group from which the report object will be removed. If <paramref name="_group"/> is <see langword="null"/>,
        /// the method returns <see langword="false"/>.</param>
        /// <returns><see langword="true"/> if the report object was successfully removed from the group; otherwise, <see
        /// langword="false"/>.</returns>
        public static bool RemoveReportObjectFromGroup(string _reportObjectValue, ObjectGroup _group)
        {
            Data.Reporting.ReportLog.Logger.Trace("ReportRequestHelper: RemoveReportObjectFromGroup started.");
            if (_group == null)
            {
                Data.Reporting.ReportLog.Logger.Trace("ReportRequestHelper: RemoveReportObjectFromGroup done. Group is empty therefore not removed.");
                return false;
            }

            ReportObject reportObject = GetObjectInGroup(_reportObjectValue, _group);
            if (reportObject != null)
            {
                _group.ReportObjects.Remove(reportObject);

                // The group is flagged as deleted once it has neither members nor statistics.
                // Custom and question statistics do not count in this check.
                if (_group.ReportObjects.Count == 0 && _group.Statistics.Count == 0)
                {
                    _group.deleted = true;
                }
                Data.Reporting.ReportLog.Logger.Trace("ReportRequestHelper: RemoveReportObjectFromGroup done.");
                return true;
            }

            Data.Reporting.ReportLog.Logger.Trace("ReportRequestHelper: RemoveReportObjectFromGroup done. Group not removed");
            return false;
        }

        /// <summary>
        /// Removes a statistic with the specified identifier from the given object group.
        /// </summary>
        /// <remarks>If the removal of the statistic results in the group being empty (no report objects
        /// and no statistics), the group is marked as deleted. If the specified group is null or the statistic is not
        /// found, the method returns false without making any changes.</remarks>
        /// <param name="_statisticId">The unique identifier of the statistic to remove from the group.</param>
        /// <param name="_group">The object group from which the statistic will be removed. If the group is null, no action is taken.</param>
        /// <returns>true if the statistic was found and removed from the group; otherwise, false.</returns>
        public static bool RemoveStatisticFromGroup(int _statisticId, ObjectGroup _group)
        {
            Data.Reporting.ReportLog.Logger.Trace("ReportRequestHelper: RemoveStatisticFromGroup started.");
            if (_group == null)
            {
                return false;
            }

            Torrira.Reporting.ReportRequest.xml.Statistic stat = GetStatisticInGroup(_statisticId, _group);
            if (stat != null)
            {
                _group.Statistics.Remove(stat);

                // Same emptiness rule as for members: no members and no statistics means the group
                // is flagged as deleted.
                if (_group.ReportObjects.Count == 0 && _group.Statistics.Count == 0)
                {
                    _group.deleted = true;
                }
                Data.Reporting.ReportLog.Logger.Trace("ReportRequestHelper: RemoveStatisticFromGroup done.");
                return true;
            }

            Data.Reporting.ReportLog.Logger.Trace("ReportRequestHelper: RemoveStatisticFromGroup done. Statistic not removed");
            return false;
        }

        /// <summary>
        /// Removes a custom statistic with the specified identifier from the given report request group.
        /// </summary>
        /// <remarks>If the specified group is empty after the custom statistic is removed, the group is
        /// marked as deleted. If the group is <see langword="null"/>, or the custom statistic is not found, the method
        /// returns <see langword="false"/>.</remarks>
        /// <param name="_statisticId">The unique identifier of the custom statistic to remove from the group.</param>
        /// <param name="_group">The report request group from which the custom statistic will be removed.</param>
        /// <returns><see langword="true"/> if the custom statistic was successfully removed from the group; otherwise, <see
        /// langword="false"/>.</returns>
        public static bool RemoveCustomStatisticFromGroup(int _statisticId, ObjectGroup _group)
        {
            Data.Reporting.ReportLog.Logger.Trace("ReportRequestHelper: RemoveCustomStatisticFromGroup started.");
            if (_group == null)
            {
                Data.Reporting.ReportLog.Logger.Trace("ReportRequestHelper: RemoveCustomStatisticFromGroup done. Group is empty therefore not removed.");
                return false;
            }

            CustomStatistic customStat = GetCustomStatisticInGroup(_statisticId, _group);
            if (customStat != null)
            {
                _group.customStatistics.Remove(customStat);

                // Here custom statistics also count toward whether the group is empty.
                if (_group.ReportObjects.Count == 0 && _group.customStatistics.Count == 0 && _group.Statistics.Count == 0)
                {
                    _group.deleted = true;
                }
                Data.Reporting.ReportLog.Logger.Trace("ReportRequestHelper: RemoveCustomStatisticFromGroup done.");
                return true;
            }

            Data.Reporting.ReportLog.Logger.Trace("ReportRequestHelper: RemoveCustomStatisticFromGroup done. Custom Statistic not removed");
            return false;
        }

        /// <summary>
        /// Removes a question statistic with the specified identifier from the given object group.
        /// </summary>
        /// <remarks>If the specified group has no report objects and no statistics after removing the question statistic,
        /// it is marked as deleted. This method does not throw an exception if the group is <see langword="null"/> or the
        /// question statistic is not found.</remarks>
        /// <param name="_statisticId">The unique identifier of the question statistic to remove.</param>
        /// <param name="_group">The object group from which the question statistic will be removed. If <paramref name="_group"/> is <see
        /// langword="null"/>, the method returns <see langword="false"/> without performing any action.</param>
        /// <returns><see langword="true"/> if the question statistic was successfully removed from the group; otherwise, <see
        /// langword="false"/>.</returns>
        public static bool RemoveQuestionStatisticFromGroup(int _statisticId, ObjectGroup _group)
        {
            Data.Reporting.ReportLog.Logger.Trace("ReportRequestHelper: RemoveQuestionStatisticFromGroup started.");
            if (_group == null)
            {
                Data.Reporting.ReportLog.Logger.Trace("ReportRequestHelper: RemoveQuestionStatisticFromGroup done. Group is empty therefore not removed.");
                return false;
            }

            QuestionStatisticUse questionStat = GetQuestionStatisticInGroup(_statisticId, _group);
            if (questionStat != null)
            {
                _group.questionStatisticsUse.Remove(questionStat);

                // Question statistics do not take part in this emptiness check.
                if (_group.ReportObjects.Count == 0 && _group.Statistics.Count == 0)
                {
                    _group.deleted = true;
                }
                Data.Reporting.ReportLog.Logger.Trace("ReportRequestHelper: RemoveQuestionStatisticFromGroup done.");
                return true;
            }

            Data.Reporting.ReportLog.Logger.Trace("ReportRequestHelper: RemoveQuestionStatisticFromGroup done. Question Statistic not removed");
            return false;
        }
        #endregion

        #region Get Statistic
        /// <summary>
        /// Retrieves a statistic by its unique identifier from the specified group.
        /// </summary>
        /// <param name="_statisticId">The unique identifier of the statistic to retrieve.</param>
        /// <param name="_group">The group containing the statistics to search. Must not be <see langword="null"/>.</param>
        /// <returns>The statistic with the specified identifier, or <see langword="null"/> if no matching statistic is found.</returns>
        public static Statistic GetStatisticInGroup(int _statisticId, ObjectGroup _group)
        {
            Data.Reporting.ReportLog.Logger.Trace("ReportRequestHelper: GetStatisticInGroup started.");
            foreach (Torrira.Reporting.ReportRequest.xml.Statistic stat in _group.Statistics)
            {
                if (stat.id == _statisticId)
                {
                    Data.Reporting.ReportLog.Logger.Trace("ReportRequestHelper: GetStatisticInGroup done.");
                    return stat;
                }
            }
            Data.Reporting.ReportLog.Logger.Trace("ReportRequestHelper: GetStatisticInGroup done. No Statistics found.");
            return null;
        }

        /// <summary>
        /// Retrieves a custom statistic by its unique identifier from the specified group.
        /// </summary>
        /// <param name="_statisticId">The identifier of the custom statistic to locate.</param>
        /// <param name="_group">The group containing the custom statistics to search. Cannot be <see langword="null"/>.</param>
        /// <returns>The custom statistic with the specified identifier, or <see langword="null"/> if no matching statistic is
        /// found.</returns>
        public static CustomStatistic GetCustomStatisticInGroup(int _statisticId, ObjectGroup _group)
        {
            Data.Reporting.ReportLog.Logger.Trace("ReportRequestHelper: GetCustomStatisticInGroup started.");
            foreach (CustomStatistic customStatistic in _group.customStatistics)
            {
                if (customStatistic.id == _statisticId)
                {
                    Data.Reporting.ReportLog.Logger.Trace("ReportRequestHelper: GetCustomStatisticInGroup done.");
                    return customStatistic;
                }
            }
            Data.Reporting.ReportLog.Logger.Trace("ReportRequestHelper: GetCustomStatisticInGroup done. No Custom Statistics found.");
            return null;
        }

        /// <summary>
        /// Retrieves the group containing the specified statistic from all result code groups in the report.
        /// </summary>
        /// <remarks>The returned group is a new group with the number and name of the group holding the
        /// statistic, and contains only the specified statistic.</remarks>
        /// <param name="_statisticId">The unique identifier of the statistic to search for within the report's result code groups.</param>
        /// <param name="_report">The report to search for the specified statistic. Cannot be <see langword="null"/>.</param>
        /// <returns>An ObjectGroup containing the specified statistic if found; otherwise, <see langword="null"/>.</returns>
        public static ObjectGroup GetStatisticInAllGroup(int _statisticId, Report _report)
        {
            // Searches every result code group, deleted ones included, and stops at the first
            // match.
            Data.Reporting.ReportLog.Logger.Trace("ReportRequestHelper: GetStatisticInAllGroup started.");
            foreach (ObjectGroup group in _report.ResultCodeGroups.GroupCollection)
            {
                foreach (Torrira.Reporting.ReportRequest.xml.Statistic stat in group.Statistics)
                {
                    if (stat.id == _statisticId)
                    {
                        // The result is a new detached group that copies the number and name and
                        // holds only the matching statistic. It is not the stored group.
                        ObjectGroup newGroup = CreateGroup(Data.Reporting.ObjectType.Types.ResultCode, group.number, group.name);
                        newGroup.Statistics.Add(stat);

                        Data.Reporting.ReportLog.Logger.Trace("ReportRequestHelper: GetStatisticInAllGroup done.");
                        return newGroup;
                    }
                }
            }
            Data.Reporting.ReportLog.Logger.Trace("ReportRequestHelper: GetStatisticInAllGroup done. No Statistics found.");
            return null;
        }

        /// <summary>
        /// Retrieves the QuestionStatisticUse with the specified identifier from the given group.
        /// </summary>
        /// <remarks>If no question statistic with the specified identifier exists within the group, the
        /// method returns null. This method does not perform a deep search through nested groups.</remarks>
        /// <param name="_statisticId">The unique identifier of the question statistic to locate within the specified group.</param>
        /// <param name="_group">The group to search for the question statistic. Cannot be null.</param>
        /// <returns>The QuestionStatisticUse whose identifier matches the specified value, or null if no matching statistic is
        /// found in the group.</returns>
        public static QuestionStatisticUse GetQuestionStatisticInGroup(int _statisticId, ObjectGroup _group)
        {
            Data.Reporting.ReportLog.Logger.Trace("ReportRequestHelper: GetQuestionStatisticInGroup started.");
            foreach (QuestionStatisticUse questionStat in _group.questionStatisticsUse)
            {
                if (questionStat.id == _statisticId)
                {
                    Data.Reporting.ReportLog.Logger.Trace("ReportRequestHelper: GetQuestionStatisticInGroup started.");
                    return questionStat;
                }
            }
            Data.Reporting.ReportLog.Logger.Trace("ReportRequestHelper: GetQuestionStatisticInGroup started.");
            return null;
        }
       #endregion

        #region Add ReportObject
        /// <summary>
        /// Adds an interviewer to the specified report with the provided object value, text, group number, and group name.
        /// </summary>
        /// <param name="_objectValue">The value of the interviewer to add.</param>
        /// <param name="_objectText">The display text for the interviewer.</param>
        /// <param name="_groupNumber">The group number to which the interviewer should be added.</param>
        /// <param name="_groupName">The name of the group to which the interviewer should be added.</param>
        /// <param name="_report">The report to which the interviewer will be added.</param>
        /// <returns>The added ReportObject representing the interviewer.</returns>
        public static ReportObject AddInterviewer(string _objectValue, string _objectText, int _groupNumber, string _groupName, Report _report)
        {
            return AddReportObject(Data.Reporting.ObjectType.Types.Interviewer, _objectValue, _objectText, _groupNumber, _groupName, _report);
        }

        /// <summary>
        /// Adds a result code to the specified report by associating it with a group and object value.
        /// </summary>
        /// <param name="_objectValue">The value of the result code to add.</param>
        /// <param name="_objectText">The description or text associated with the result code.</param>
        /// <param name="_groupNumber">The group number to which the result code should be assigned.</param>
        /// <param name="_groupName">The name of the group to which the result code should be assigned.</param>
        /// <param name="_report">The report to which the result code will be added.</param>
        /// <returns>The report object representing the added result code.</returns>
        public static ReportObject AddResultCode(string _objectValue, string _objectText, int _groupNumber, string _groupName, Report _report)
        {
            return AddReportObject(Data.Reporting.ObjectType.Types.ResultCode, _objectValue, _objectText, _groupNumber, _groupName, _report);
        }

        /// <summary>
        /// Adds a date object to the specified report and associates it with a group and text information.
        /// </summary>
        /// <param name="_objectValue">The value of the date object to add.</param>
        /// <param name="_objectText">The display text for the date object.</param>
        /// <param name="_groupNumber">The group number to which the date object belongs.</param>
        /// <param name="_groupName">The name of the group to which the date object belongs.</param>
        /// <param name="_report">The report to which the date object will be added.</param>
        /// <returns>The report object representing the added date entry.</returns>
        public static ReportObject AddDate(string _objectValue, string _objectText, int _groupNumber, string _groupName, Report _report)
        {
            return AddReportObject(Data.Reporting.ObjectType.Types.Date, _objectValue, _objectText, _groupNumber, _groupName, _report);
        }

        /// <summary>
        /// Adds a time slice to the specified report with the given object value, text, group number, and group name.
        /// </summary>
        /// <param name="_objectValue">The value of the time slice to add.</param>
        /// <param name="_objectText">The display text for the time slice.</param>
        /// <param name="_groupNumber">The group number to which the time slice belongs.</param>
        /// <param name="_groupName">The name of the group to which the time slice belongs.</param>
        /// <param name="_report">The report to which the time slice will be added.</param>
        /// <returns>The report object representing the added time slice.</returns>
        public static ReportObject AddTimeSlice(string _objectValue, string _objectText, int _groupNumber, string _groupName, Report _report)
        {
            return AddReportObject(Data.Reporting.ObjectType.Types.Time, _objectValue, _objectText, _groupNumber, _groupName, _report);
        }

        /// <summary>
        /// Adds a statistic to the specified report, creating a new result code group if necessary.
        /// </summary>
        /// <remarks>If a group with the specified group number does not exist, a new result code group
        /// is created and the statistic is added to it. The group number must be greater than zero, as zero is
        /// reserved for totals during rendering.</remarks>
        /// <param name="_id">The unique identifier of the statistic to add.</param>
        /// <param name="_name">The name of the statistic to add.</param>
        /// <param name="_groupNumber">The group number to which the statistic should be assigned. Must be greater than zero.</param>
        /// <param name="_groupName">The name of the group to which the statistic should be assigned.</param>
        /// <param name="_report">The report to which the statistic will be added.</param>
        /// <returns>A Statistic object representing the added statistic.</returns>
        /// <exception cref="Exception">Thrown if the group number is less than or equal to zero.</exception>
        public static Statistic AddStatistic(int _id, string _name, int _groupNumber, string _groupName, Report _report)
        {
            Data.Reporting.ReportLog.Logger.Trace("ReportRequestHelper: AddStatistic started.");
            // Group number 0 is reserved for totals, so numbers start at 1.
            if (_groupNumber <= 0)
            {
                throw new Exception("The group Number must be greater then 0 because the value 0 is used for totals during Rendering");
            }

            // Deleted groups are skipped by number lookup, so a deleted group's number can be used
            // again by a new group.
            ObjectGroup group = GetGroupByNumber(Data.Reporting.ObjectType.Types.ResultCode, _groupNumber, _report);

            if (group == null)
            {
                ObjectGroupCollection objGroupType = GetObjectTypeGroupCollection(Data.Reporting.ObjectType.Types.ResultCode, _report);
                group = CreateGroup(Data.Reporting.ObjectType.Types.ResultCode, _groupNumber, _groupName);
                objGroupType.Add(group);
            }

            Data.Reporting.ReportLog.Logger.Trace("ReportRequestHelper: AddStatistic done.");
            return AddNewStatisticToGroup(_id, _name, group);
        }

        /// <summary>
        /// Adds a custom statistic to the specified report with the given group number, name, and group name.
        /// </summary>
        /// <remarks>If a group with the specified number does not exist, a new result code group is
        /// created and used. The group number must be greater than zero.</remarks>
        /// <param name="_name">The name of the custom statistic to add.</param>
        /// <param name="_groupNumber">The group number to associate with the custom statistic. Must be greater than zero.</param>
        /// <param name="_groupName">The name of the group to associate with the custom statistic.</param>
        /// <param name="_report">The report to which the custom statistic will be added.</param>
        /// <returns>A CustomStatistic object representing the added custom statistic.</returns>
        /// <exception cref="Exception">Thrown if the group number is less than or equal to zero.</exception>
        public static CustomStatistic AddCustomStatistic(string _name, int _groupNumber, string _groupName, Report _report)
        {
            Data.Reporting.ReportLog.Logger.Trace("ReportRequestHelper: AddCustomStatistic started.");
            if (_groupNumber <= 0)
            {
                throw new Exception("The group Number must be greater then 0 because the value 0 is used for totals during Rendering");
            }

            ObjectGroup group = GetGroupByNumber(Data.Reporting.ObjectType.Types.ResultCode, _groupNumber, _report);

            if (group == null)
            {
                ObjectGroupCollection objGroupType = GetObjectTypeGroupCollection(Data.Reporting.ObjectType.Types.ResultCode, _report);
                group = CreateGroup(Data.Reporting.ObjectType.Types.ResultCode, _groupNumber, _groupName);
                objGroupType.Add(group);
            }

            Data.Reporting.ReportLog.Logger.Trace("ReportRequestHelper: AddCustomStatistic done.");
            return AddNewCustomStatisticToGroup(_name, group, _report);
        }

        /// <summary>
        /// Adds a question statistic to the specified report, optionally creating a new group if one does not exist.
        /// </summary>
        /// <remarks>If the specified statistic is not defined among the report's question statistics, no
        /// question statistic is added. If a group with the specified number does not exist, a new result code group
        /// is created and used. The group number must be greater than zero.</remarks>
        /// <param name="_id">The unique identifier of the statistic to add.</param>
        /// <param name="_name">The display name of the statistic to add.</param>
        /// <param name="_groupNumber">The group number to which the statistic should be assigned. Must be greater than zero.</param>
        /// <param name="_groupName">The name of the group to which the statistic should be assigned.</param>
        /// <param name="_report">The report to which the statistic will be added.</param>
        /// <returns>An instance of QuestionStatisticUse representing the added statistic, or null if the statistic could not be
        /// added.</returns>
        /// <exception cref="Exception">Thrown if the group number is less than or equal to zero.</exception>
        public static QuestionStatisticUse AddQuestionStatistic(int _id, string _name, int _groupNumber, string _groupName, Report _report)
        {
            Data.Reporting.ReportLog.Logger.Trace("ReportRequestHelper: AddQuestionStatistic started.");
            if (_groupNumber <= 0)
            {
                throw new Exception("The group Number must be greater then 0 because the value 0 is used for totals during Rendering");
            }

            // A question statistic can be used in a group only after its definition exists in the
            // report. Otherwise null is returned and nothing is created.
            if (!RequestContainsQuestionStat(_report, _id))
            {
                Data.Reporting.ReportLog.Logger.Trace("ReportRequestHelper: AddQuestionStatistic done. Question Statistic was not added.");
                return null;
            }

            ObjectGroup group = GetGroupByNumber(Data.Reporting.ObjectType.Types.ResultCode, _groupNumber, _report);

            if (group == null)
            {
                ObjectGroupCollection objGroupType = GetObjectTypeGroupCollection(Data.Reporting.ObjectType.Types.ResultCode, _report);
                group = CreateGroup(Data.Reporting.ObjectType.Types.ResultCode, _groupNumber, _groupName);
                objGroupType.Add(group);
            }

            Data.Reporting.ReportLog.Logger.Trace("ReportRequestHelper: AddQuestionStatistic done.");
            return AddNewQuestionStatisticToGroup(_id, _name, group);
        }

        private static Statistic AddNewStatisticToGroup(int _id, string _name, ObjectGroup _group)
        {
            Data.Reporting.ReportLog.Logger.Trace("ReportRequestHelper: AddNewStatisticToGroup started.");
            Statistic newStat = new Statistic();
            newStat.id = _id;
            newStat.name = _name;

            // Returns null when the group already holds this id; the existing entry is kept.
            if (AddStatisticToGroup(newStat, _group))
            {
                Data.Reporting.ReportLog.Logger.Trace("ReportRequestHelper: AddNewStatisticToGroup done.");
                return newStat;
            }

            Data.Reporting.ReportLog.Logger.Trace("ReportRequestHelper: AddNewStatisticToGroup done. Add New Statistic To Group failed.");
            return null;
        }

        /// <summary>
        /// Returns one more than the highest custom statistic id across all result code groups,
        /// deleted ones included. For example, ids 2 and 5 give 6, and no custom statistics give 1.
        /// </summary>
        private static int GenerateCustomStatisticId(Report _report)
        {
            Data.Reporting.ReportLog.Logger.Trace("ReportRequestHelper: GenerateCustomStatisticId started.");
            int id = 0;
            foreach (ObjectGroup group in _report.ResultCodeGroups.GroupCollection)
            {
                foreach (CustomStatistic customStat in group.customStatistics)
                {
                    if (customStat.id >= id)
                    {
                        id = customStat.id;
                    }
                }
            }
            id++;
            Data.Reporting.ReportLog.Logger.Trace("ReportRequestHelper: GenerateCustomStatisticId done.");
            return id;
        }

        private static CustomStatistic AddNewCustomStatisticToGroup(string _name, ObjectGroup _group, Report _report)
        {
            Data.Reporting.ReportLog.Logger.Trace("ReportRequestHelper: AddNewCustomStatisticToGroup started.");
            CustomStatistic newStat = new CustomStatistic();
            // The id is generated before the duplicate check, and since it is above every existing
            // id, the add below cannot meet a duplicate.
            newStat.id = GenerateCustomStatisticId(_report);
            newStat.name = _name;

            if (AddCustomStatisticToGroup(newStat, _group))
            {
                Data.Reporting.ReportLog.Logger.Trace("ReportRequestHelper: AddNewCustomStatisticToGroup done.");
                return newStat;
            }

            Data.Reporting.ReportLog.Logger.Trace("ReportRequestHelper: AddNewCustomStatisticToGroup done. Add New Custom Statistic To Group failed.");
            return null;
        }

        private static QuestionStatisticUse AddNewQuestionStatisticToGroup(int _id, string _name, ObjectGroup _group)
        {
            Data.Reporting.ReportLog.Logger.Trace("ReportRequestHelper: AddNewQuestionStatisticToGroup started.");
            QuestionStatisticUse newStat = new QuestionStatisticUse();
            newStat.id = _id;
            newStat.name = _name;

            if (AddQuestionStatisticToGroup(newStat, _group))
            {
                Data.Reporting.ReportLog.Logger.Trace("ReportRequestHelper: AddNewQuestionStatisticToGroup done.");
                return newStat;
            }

            Data.Reporting.ReportLog.Logger.Trace("ReportRequestHelper: AddNewQuestionStatisticToGroup done. Add New Question Statistic To Group failed.");
            return null;
        }

        /// <summary>
        /// Adds a statistic to the specified group if it is not already present.
        /// </summary>
        /// <param name="_statistic">The statistic to add to the group. The statistic's unique identifier is used to determine if it is already
        /// present.</param>
        /// <param name="_group">The group to which the statistic will be added. If the statistic is already present in the group, it will not
        /// be added again.</param>
        /// <returns>true if the statistic was successfully added to the group; false if the statistic was already present.</returns>
        public static bool AddStatisticToGroup(Statistic _statistic, ObjectGroup _group)
        {
            Data.Reporting.ReportLog.Logger.Trace("ReportRequestHelper: AddStatisticToGroup started.");

            foreach (Statistic stat in _group.Statistics)
            {
                if (stat.id == _statistic.id)
                {
                    Data.Reporting.ReportLog.Logger.Trace("ReportRequestHelper: AddStatisticToGroup done. Statistic already in group.");
                    return false;
                }
            }

            _group.Statistics.Add(_statistic);
            Data.Reporting.ReportLog.Logger.Trace("ReportRequestHelper: AddStatisticToGroup done.");
            return true;
        }

        /// <summary>
        /// Adds a custom statistic to the specified report request group if it does not already exist.
        /// </summary>
        /// <param name="_statistic">The custom statistic to add to the group. The Id property is used to determine uniqueness.</param>
        /// <param name="_group">The report request group to which the custom statistic will be added if it is not already present.</param>
        /// <returns>true if the custom statistic was successfully added to the group; otherwise, false if a statistic with the
        /// same Id already exists in the group.</returns>
        public static bool AddCustomStatisticToGroup(CustomStatistic _statistic, ObjectGroup _group)
        {
            Data.Reporting.ReportLog.Logger.Trace("ReportRequestHelper: AddCustomStatisticToGroup started.");

            foreach (CustomStatistic stat in _group.customStatistics)
            {
                if (stat.id == _statistic.id)
                {
                    Data.Reporting.ReportLog.Logger.Trace("ReportRequestHelper: AddCustomStatisticToGroup done. Statistic already in group");
                    return false;
                }
            }

            _group.customStatistics.Add(_statistic);
            Data.Reporting.ReportLog.Logger.Trace("ReportRequestHelper: AddCustomStatisticToGroup done.");
            return true;
        }

        /// <summary>
        /// Adds a question statistic to the specified group if it is not already present.
        /// </summary>
        /// <param name="_statistic">The question statistic to add to the group. The statistic's unique identifier is used to determine if it is already
        /// present in the group.</param>
        /// <param name="_group">The group to which the question statistic will be added. If the group already contains a statistic with the same
        /// identifier, the operation is not performed.</param>
        /// <returns>true if the question statistic was successfully added to the group; false if the statistic was already
        /// present in the group.</returns>
        public static bool AddQuestionStatisticToGroup(QuestionStatisticUse _statistic, ObjectGroup _group)
        {
            Data.Reporting.ReportLog.Logger.Trace("ReportRequestHelper: AddQuestionStatisticToGroup started.");

            foreach (QuestionStatisticUse questionStat in _group.questionStatisticsUse)
            {
                if (questionStat.id == _statistic.id)
                {
                    Data.Reporting.ReportLog.Logger.Trace("ReportRequestHelper: AddQuestionStatisticToGroup done. Statistic already in group");
                    return false;
                }
            }

            // Added through the inner collection, while the duplicate check reads the wrapper.
            _group.questionStatisticsUse.QuestionStatisticUseCollection.Add(_statistic);
            Data.Reporting.ReportLog.Logger.Trace("ReportRequestHelper: AddQuestionStatisticToGroup done.");
            return true;
        }

        /// <summary>
        /// Adds a report object to the specified group within the report, creating a new group if necessary.
        /// </summary>
        /// <remarks>If a group with the specified group number does not exist, a new group is created
        /// and added to the report. The group number must be greater than zero, as zero is reserved for totals during
        /// rendering.</remarks>
        /// <param name="_objectType">The type of the object to add to the report group.</param>
        /// <param name="_objectValue">The value associated with the object to be added.</param>
        /// <param name="_objectText">The display text for the object to be added.</param>
        /// <param name="_groupNumber">The number identifying the group to which the object should be added. Must be greater than zero.</param>
        /// <param name="_groupName">The name of the group to which the object should be added.</param>
        /// <param name="_report">The report in which the object will be added.</param>
        /// <returns>A ReportObject representing the added or existing object in the specified group.</returns>
        /// <exception cref="Exception">Thrown if the group number is less than or equal to zero.</exception>
        public static ReportObject AddReportObject(Data.Reporting.ObjectType.Types _objectType, string _objectValue, string _objectText, int _groupNumber, string _groupName, Report _report)
        {
            Data.Reporting.ReportLog.Logger.Trace("ReportRequestHelper: AddReportObject started.");
            if (_groupNumber <= 0)
            {
                throw new Exception("The group Number must be greater then 0 because the value 0 is used for totals during Rendering");
            }

            // The group is reused when its number exists; a given group name is applied only when
            // a new group is created.
            var group = GetGroupByNumber(_objectType, _groupNumber, _report);

            if (group == null)
            {
                ObjectGroupCollection objGroupType = GetObjectTypeGroupCollection(_objectType, _report);
                group = CreateGroup(_objectType, _groupNumber, _groupName);
                objGroupType.Add(group);
            }

            Data.Reporting.ReportLog.Logger.Trace("ReportRequestHelper: AddReportObject done.");
            return AddNewReportObjectToGroup(_objectType, _objectValue, _objectText, group);
        }

        /// <summary>
        /// Adds a new report object to the specified group, or returns the existing object if it already exists in the
        /// group.
        /// </summary>
        /// <param name="_objectType">The type of object to add to the report group.</param>
        /// <param name="_objectValue">The value of the object to add. If an object with this value already exists in the group, it will be
        /// returned instead of adding a new one.</param>
        /// <param name="_objectText">The display text for the object to add to the report group.</param>
        /// <param name="_group">The report group to which the object will be added. If an object with the specified value already exists, it
        /// will not be duplicated.</param>
        /// <returns>The existing report object if an object with the specified value is already present in the group; otherwise,
        /// the newly added report object.</returns>
        public static ReportObject AddNewReportObjectToGroup(Data.Reporting.ObjectType.Types _objectType, string _objectValue, string _objectText, ObjectGroup _group)
        {
            Data.Reporting.ReportLog.Logger.Trace("ReportRequestHelper: AddNewReportObjectToGroup started.");
            foreach (ReportObject reportObject in _group.ReportObjects)
            {
                // An existing member is returned unchanged, so a new text is not applied. Unlike
                // GetObjectInGroup, the match is exact and untrimmed.
                if (reportObject.value == _objectValue)
                {
                    Data.Reporting.ReportLog.Logger.Trace("ReportRequestHelper: AddNewReportObjectToGroup started. Object already in group.");
                    return reportObject;
                }
            }

            ReportObject newReportObject = new ReportObject();
            newReportObject.value = _objectValue;
            newReportObject.text = _objectText;
            newReportObject.ObjectType.id = (int)_objectType;
            newReportObject.ObjectType.name = _objectType.ToString();
            // New members start valid; validation against filters happens on load.
            newReportObject.valid = true;
            _group.ReportObjects.Add(newReportObject);

            Data.Reporting.ReportLog.Logger.Trace("ReportRequestHelper: AddNewReportObjectToGroup done.");
            return newReportObject;
        }

        /// <summary>
        /// Adds a report object to the specified report group if it does not already exist in the group.
        /// </summary>
        /// <param name="_reportObject">The report object to add to the group. Cannot be null and must have a unique value within the group.</param>
        /// <param name="_group">The report group to which the report object will be added. Cannot be null.</param>
        /// <returns>true if the report object was successfully added to the group; false if an object with the same value already
        /// exists in the group.</returns>
        public static bool AddReportObjectToGroup(ReportObject _reportObject, ObjectGroup _group)
        {
            Data.Reporting.ReportLog.Logger.Trace("ReportRequestHelper: AddReportObjectToGroup started.");
            foreach (ReportObject reportObject in _group.ReportObjects)
            {
                // Duplicates are matched by exact value. False means the destination already has
                // the value.
                if (reportObject.value == _reportObject.value)
                {
                    Data.Reporting.ReportLog.Logger.Trace("ReportRequestHelper: AddReportObjectToGroup done. Object already in group.");
                    return false;
                }
            }
            _group.ReportObjects.Add(_reportObject);
            Data.Reporting.ReportLog.Logger.Trace("ReportRequestHelper: AddReportObjectToGroup done.");
            return true;
        }
       #endregion

        #endregion

        /// <summary>
        /// Retrieves the collection of report object groups associated with the specified object type from the given
        /// report.
        /// </summary>
        /// <remarks>The method returns the group collection for supported object types. For
        /// <c>Types.ResultCode</c>, <c>Types.Date</c>, and <c>Types.Time</c>, the corresponding group collections are
        /// returned. For <c>Types.Interviewer</c>, the interviewer groups are returned.</remarks>
        /// <param name="_objectType">The type of object whose group collection is required. Must be a valid value from the <see cref="Data.Reporting.ObjectType.Types"/> enumeration.</param>
        /// <param name="_report">The report from which to retrieve the group collection. Cannot be <see langword="null"/>.</param>
        /// <returns>An <see cref="ObjectGroupCollection"/> containing the groups for the specified object type.</returns>
        /// <exception cref="Exception">Thrown if <paramref name="_objectType"/> is not a supported <see cref="Data.Reporting.ObjectType.Types"/> value.</exception>
        private static ObjectGroupCollection GetObjectTypeGroupCollection(Data.Reporting.ObjectType.Types _objectType, Report _report)
        {
            Data.Reporting.ReportLog.Logger.Trace($"ReportRequestHelper: GetObjectTypeGroupCollection started. Object Type : {_objectType}");
            ObjectGroupCollection groupCollection = null;
            if (_objectType == Data.Reporting.ObjectType.Types.Interviewer)
            {
                groupCollection = _report.InterviewerGroups.GroupCollection;
            }
            else if (_objectType == Data.Reporting.ObjectType.Types.ResultCode)
            {
                groupCollection = _report.ResultCodeGroups.GroupCollection;
            }
            else if (_objectType == Data.Reporting.ObjectType.Types.Date)
            {
                groupCollection = _report.DateGroups.GroupCollection;
            }
            else if (_objectType == Data.Reporting.ObjectType.Types.Time)
            {
                groupCollection = _report.TimeSliceGroups.GroupCollection;
            }
            else
            {
                // Any type other than these four throws, so every caller that resolves a
                // collection depends on this set of types.
                throw new Exception("Unhandled Torrira Reporting ObjectType");
            }
            Data.Reporting.ReportLog.Logger.Trace("ReportRequestHelper: GetObjectTypeGroupCollection done.");
            return groupCollection;
        }

        /// <summary>
        /// Retrieves a group from the specified report based on the group's object type and unique group number.
        /// </summary>
        /// <param name="_objectType">The type of object group to search for within the report.</param>
        /// <param name="_groupNumber">The unique number identifying the group to retrieve. Must correspond to a group of the specified object
        /// type.</param>
        /// <param name="_report">The report instance from which to retrieve the group. Cannot be null.</param>
        /// <returns>An ObjectGroup instance representing the group with the specified type and number if found; otherwise,
        /// null.</returns>
        public static ObjectGroup GetGroupByNumber(Data.Reporting.ObjectType.Types _objectType, int _groupNumber, Report _report)
        {
            Data.Reporting.ReportLog.Logger.Trace("ReportRequestHelper: GetGroupByNumber started.");
            foreach (ObjectGroup group in GetObjectTypeGroupCollection(_objectType, _report))
            {
                // Deleted groups are ignored, so after a soft delete the number resolves to a live
                // group, or to nothing.
                if (!group.deleted && group.number == _groupNumber)
                {
                    Data.Reporting.ReportLog.Logger.Trace("ReportRequestHelper: GetGroupByNumber done.");
                    return group;
                }
            }
            Data.Reporting.ReportLog.Logger.Trace("ReportRequestHelper: GetGroupByNumber done. Group not found.");
            return null;
        }

        /// <summary>
        /// Retrieves the report object group that matches the specified object type and group name from the given
        /// report.
        /// </summary>
        /// <remarks>The method performs a case-sensitive comparison when matching group names. If no
        /// group with the specified name and object type exists in the report, the method returns
        /// null.</remarks>
        /// <param name="_objectType">The type of object group to search for within the report. This determines which object group collection is
        /// examined.</param>
        /// <param name="_groupName">The name of the group to locate within the specified object group collection. The search is
        /// case-sensitive.</param>
        /// <param name="_report">The report containing the object groups to search. Cannot be null.</param>
        /// <returns>An ObjectGroup instance representing the group with the specified name and type if found; otherwise,
        /// null.</returns>
        public static ObjectGroup GetGroupByName(Data.Reporting.ObjectType.Types _objectType, string _groupName, Report _report)
        {
            Data.Reporting.ReportLog.Logger.Trace("ReportRequestHelper: GetGroupByName started.");
            foreach (ObjectGroup group in GetObjectTypeGroupCollection(_objectType, _report))
            {
                // Unlike GetGroupByNumber, deleted groups are not skipped here, and the first
                // match by exact name wins.
                if (group.name == _groupName)
                {
                    Data.Reporting.ReportLog.Logger.Trace("ReportRequestHelper: GetGroupByName done.");
                    return group;
                }
            }
            Data.Reporting.ReportLog.Logger.Trace("ReportRequestHelper: GetGroupByName done. Group not found.");
            return null;
        }

        /// <summary>
        /// Moves specified report objects to a target group and removes them from their original groups.
        /// </summary>
        /// <param name="_objectType">The type of object to be moved. Determines which group collection is searched for the objects.</param>
        /// <param name="_objectValues">A dictionary mapping object values to their group numbers. Each key is the object value, and each value is the
        /// group number from which the object will be moved.</param>
        /// <param name="_destGroup">The destination group to which the objects will be moved. Must not be null.</param>
        /// <param name="_report">The report containing the groups and objects to be moved. Must not be null.</param>
        public static void MoveObjectsToGroup(Data.Reporting.ObjectType.Types _objectType, Dictionary<string, int> _objectValues, ObjectGroup _destGroup, Report _report)
        {
            Data.Reporting.ReportLog.Logger.Trace("ReportRequestHelper: MoveObjectsToGroup started.");
            // The dictionary key is the object value and the entry is its source group number.
            foreach (string groupNumber in _objectValues.Keys)
            {
                ObjectGroup sourceGroup = GetGroupByNumber(_objectType, _objectValues[groupNumber], _report);
                ReportObject reportObject = GetObjectInGroup(groupNumber, sourceGroup);
                if (reportObject != null)
                {
                    // The member is added to the destination first and removed from the source
                    // only if that add worked. If the destination already holds the value, the
                    // source keeps it. An emptied source group becomes flagged as deleted.
                    if (AddReportObjectToGroup(reportObject, _destGroup))
                    {
                        RemoveReportObjectFromGroup(groupNumber, sourceGroup);
                    }
                }
            }
            Data.Reporting.ReportLog.Logger.Trace("ReportRequestHelper: MoveObjectsToGroup done.");
        }

        /// <summary>
        /// Moves statistics groups to the specified destination group, updating group membership as needed.
        /// </summary>
        /// <param name="_statisticValues">A dictionary mapping statistic identifiers to their source group numbers. Each key represents a statistic ID, and
        /// each value specifies the group number from which the statistic is moved.</param>
        /// <param name="_destGroup">The ObjectGroup that will receive the moved statistics.</param>
        /// <param name="_report">The report containing the groups and statistics to be moved.</param>
        public static void MoveStatisticsToGroup(Dictionary<int, int> _statisticValues, ObjectGroup _destGroup, Report _report)
        {
            Data.Reporting.ReportLog.Logger.Trace("ReportRequestHelper: MoveStatisticsToGroup started.");
            foreach (int statisticId in _statisticValues.Keys)
            {
                ObjectGroup sourceGroup = GetGroupByNumber(Data.Reporting.ObjectType.Types.ResultCode, _statisticValues[statisticId], _report);
                Statistic stat = GetStatisticInGroup(statisticId, sourceGroup);
                if (stat != null)
                {
                    // Same add-then-remove order as for members, so a statistic is never lost when
                    // the destination already has it.
                    if (AddStatisticToGroup(stat, _destGroup))
                    {
                        RemoveStatisticFromGroup(statisticId, sourceGroup);
                    }
                }
            }
            Data.Reporting.ReportLog.Logger.Trace("ReportRequestHelper: MoveStatisticsToGroup done.");
        }

        /// <summary>
        /// Creates a new group instance of the specified object type within the given report, using the provided group
        /// number and name.
        /// </summary>
        /// <param name="_objectType">The type of object group to create. Specifies the category of the group.</param>
        /// <param name="_groupNumber">The unique numeric identifier for the group. Must be greater than zero; a value of zero is reserved for
        /// totals during rendering.</param>
        /// <param name="_groupName">The name of the group to create.</param>
        /// <returns>An ObjectGroup instance representing the newly created group with the specified type, number, and name.</returns>
        /// <exception cref="Exception">Thrown if the group number is less than or equal to zero.</exception>
        public static ObjectGroup CreateGroup(Data.Reporting.ObjectType.Types _objectType, int _groupNumber, string _groupName)
        {
            Data.Reporting.ReportLog.Logger.Trace("ReportRequestHelper: CreateGroup started.");
            if (_groupNumber <= 0)
            {
                throw new Exception("The group Number must be greater then 0 because the value 0 is used for totals during Rendering");
            }

            // Only builds the group; the caller must add it to a collection.
            ObjectGroup group = new ObjectGroup();
            group.ObjectType.id = (int)_objectType;
            group.ObjectType.name = _objectType.ToString();
            group.number = _groupNumber;
            group.name = _groupName;
            Data.Reporting.ReportLog.Logger.Trace("ReportRequestHelper: CreateGroup done.");
            return group;
        }

        /// <summary>
        /// Retrieves an existing result code group by group number, or creates a new one if it does not already
        /// exist.
        /// </summary>
        /// <param name="_objectType">The type of object group requested. The group is always looked up and created as a result code group.</param>
        /// <param name="_groupNumber">The unique number that identifies the group. Must be greater than zero.</param>
        /// <param name="_groupName">The name to assign to the group if a new group is created.</param>
        /// <param name="_report">The report instance used to locate or add the group.</param>
        /// <returns>An ObjectGroup instance representing the group with the specified number. A new group is created
        /// and added if one does not already exist.</returns>
        /// <exception cref="Exception">Thrown if the group number is less than or equal to zero.</exception>
        public static ObjectGroup CreateHiddenGroup(Data.Reporting.ObjectType.Types _objectType, int _groupNumber, string _groupName, Report _report)
        {
            Data.Reporting.ReportLog.Logger.Trace("ReportRequestHelper: CreateHiddenGroup started.");
            if (_groupNumber <= 0)
            {
                throw new Exception("The group Number must be greater then 0 because the value 0 is used for totals during Rendering");
            }

            // The lookup and the created group are always of the result code type.
            ObjectGroup group = GetGroupByNumber(Data.Reporting.ObjectType.Types.ResultCode, _groupNumber, _report);

            if (group == null)
            {
                ObjectGroupCollection objGroupType = GetObjectTypeGroupCollection(Data.Reporting.ObjectType.Types.ResultCode, _report);
                group = CreateGroup(Data.Reporting.ObjectType.Types.ResultCode, _groupNumber, _groupName);
                objGroupType.Add(group);
            }

            Data.Reporting.ReportLog.Logger.Trace("ReportRequestHelper: CreateHiddenGroup done.");
            return group;
        }

        /// <summary>
        /// Determines whether the specified object type is used in the report's column or row layout, and identifies
        /// the layout in which it appears.
        /// </summary>
        /// <remarks>This method searches both the column and row layouts of the report for the specified
        /// object type. The parameter <paramref name="_isColumn"/> is set to true if the object type is used in the
        /// column layout, and false if it is used in the row layout. If the object type is not found in either layout,
        /// the method returns false and <paramref name="_isColumn"/> is not modified.</remarks>
        /// <param name="_objectType">The object type to search for in the report layout. Must be a valid <see cref="Data.Reporting.ObjectType.Types"/>
        /// value.</param>
        /// <param name="_report">The report whose column and row layouts are evaluated for the presence of the specified object type.</param>
        /// <param name="_isColumn">Set to true if the object type is found in the column layout, or false if it is found in the row layout.</param>
        /// <returns>true if the specified object type is present in either the report's column or row layout; otherwise, false.</returns>
        public static bool ReportLayoutUsesObjectType(Data.Reporting.ObjectType.Types _objectType, Report _report, ref bool _isColumn)
        {
            Data.Reporting.ReportLog.Logger.Trace("ReportRequestHelper: ReportLayoutUsesObjectType started.");
            // Columns are checked before rows, so a type present in both reports as a column.
            foreach (Torrira.Reporting.ReportRequest.xml.ObjectType type in _report.ReportLayout.ColumnTypes)
            {
                if (type.id == (int)_objectType)
                {
                    _isColumn = true;
                    Data.Reporting.ReportLog.Logger.Trace("ReportRequestHelper: ReportLayoutUsesObjectType done. In column.");
                    return true;
                }
            }

            foreach (Torrira.Reporting.ReportRequest.xml.ObjectType type in _report.ReportLayout.RowTypes)
            {
                if (type.id == (int)_objectType)
                {
                    _isColumn = false;
                    Data.Reporting.ReportLog.Logger.Trace("ReportRequestHelper: ReportLayoutUsesObjectType done. In row.");
                    return true;
                }
            }
            Data.Reporting.ReportLog.Logger.Trace("ReportRequestHelper: ReportLayoutUsesObjectType done. Not found.");
            return false;
        }

        /// <summary>
        /// Determines whether the specified object type is used as a column or row object in the given report's layout.
        /// </summary>
        /// <param name="_objectType">The object type to check for usage in the report layout. Must be a valid value from the <see
        /// cref="Data.Reporting.ObjectType.Types"/> enumeration.</param>
        /// <param name="_report">The report whose column and row object types are examined to determine if the specified object type is present.</param>
        /// <returns>true if the specified object type is used in the report's column or row object types; otherwise, false.</returns>
        public static bool ReportLayoutUsesObjectType(Data.Reporting.ObjectType.Types _objectType, Report _report)
        {
            Data.Reporting.ReportLog.Logger.Trace("ReportRequestHelper: ReportLayoutUsesObjectType started.");
            foreach (Torrira.Reporting.ReportRequest.xml.ObjectType type in _report.ReportLayout.ColumnTypes)
            {
                if (type.id == (int)_objectType)
                {
                    Data.Reporting.ReportLog.Logger.Trace("ReportRequestHelper: ReportLayoutUsesObjectType done. In column.");
                    return true;
                }
            }

            foreach (Torrira.Reporting.ReportRequest.xml.ObjectType type in _report.ReportLayout.RowTypes)
            {
                if (type.id == (int)_objectType)
                {
                    Data.Reporting.ReportLog.Logger.Trace("ReportRequestHelper: ReportLayoutUsesObjectType done. In row.");
                    return true;
                }
            }
            Data.Reporting.ReportLog.Logger.Trace("ReportRequestHelper: ReportLayoutUsesObjectType done. Not found.");
            return false;
        }

        /// <summary>
        /// Adds a new object type to the report's column layout.
        /// </summary>
        /// <param name="_report">The report to which the column object type will be added. Cannot be null.</param>
        /// <param name="_type">The type of object to add as a column in the report. Must be a valid value from the Types enumeration.</param>
        /// <returns>An ObjectType instance representing the column object that was added to the report.</returns>
        public static ObjectType AddColumnObjectType(Report _report, Data.Reporting.ObjectType.Types _type)
        {
            Data.Reporting.ReportLog.Logger.Trace("ReportRequestHelper: AddColumnObjectType started.");
            ObjectType type = _report.ReportLayout.ColumnTypes.Add(new ObjectType());
            type.id = (int)_type;
            type.name = _type.ToString();
            Data.Reporting.ReportLog.Logger.Trace("ReportRequestHelper: AddColumnObjectType done..");
            return type;
        }

        /// <summary>
        /// Adds a new object type to the specified report's row layout.
        /// </summary>
        /// <remarks>Use this method to customize the structure of the report by specifying which row object
        /// types should be included. The method does not validate for duplicate object types; adding the same type
        /// multiple times may result in duplicate rows in the report output.</remarks>
        /// <param name="_report">The report to which the row object type will be added. Cannot be null.</param>
        /// <param name="_type">The type of object to add to the report's row layout. Specifies the category of data to be displayed as rows in
        /// the report.</param>
        /// <returns>An ObjectType instance representing the newly added row layout entry in the report.</returns>
        public static ObjectType AddRowObjectType(Report _report, Data.Reporting.ObjectType.Types _type)
        {
            Data.Reporting.ReportLog.Logger.Trace("ReportRequestHelper: AddRowObjectType started.");
            ObjectType type = _report.ReportLayout.RowTypes.Add(new ObjectType());
            type.id = (int)_type;
            type.name = _type.ToString();
            Data.Reporting.ReportLog.Logger.Trace("ReportRequestHelper: AddRowObjectType done.");
            return type;
        }

        /// <summary>
        /// "Accepting" a value removes it from the filtered-out list, and
        /// RemoveInterviewerFilterAcceptedValues adds it back. The filter string lists excluded
        /// values.
        /// </summary>
        public static void AddInterviewerFilterAcceptedValues(List<string> _values, ReportRequest.xml.ReportRequest _reportRequest)
        {
            _reportRequest.Report.interviewerFilter = RemoveValuesFromFilteredOutList(_values, _reportRequest.Report.interviewerFilter);
        }

        public static void RemoveInterviewerFilterAcceptedValues(List<string> _values, ReportRequest.xml.ReportRequest _reportRequest)
        {
            _reportRequest.Report.interviewerFilter = AddValuesToFilteredOutList(_values, _reportRequest.Report.interviewerFilter);
        }

        public static void AddResultCodeFilterAcceptedValues(List<string> _values, ReportRequest.xml.ReportRequest _reportRequest)
        {
            _reportRequest.Report.resultCodeFilter = RemoveValuesFromFilteredOutList(_values, _reportRequest.Report.resultCodeFilter);
        }

        public static void RemoveResultCodeFilterAcceptedValues(List<string> _values, ReportRequest.xml.ReportRequest _reportRequest)
        {
            _reportRequest.Report.resultCodeFilter = AddValuesToFilteredOutList(_values, _reportRequest.Report.resultCodeFilter);
        }

        /// <summary>
        /// The filter is a comma-separated string. A value is appended only when IndexOf finds no
        /// occurrence of it anywhere in the string. For example, with "12" already listed, "1" is
        /// not appended.
        /// </summary>
        private static string AddValuesToFilteredOutList(List<string> _values, string _filteredList)
        {
            Data.Reporting.ReportLog.Logger.Trace("ReportRequestHelper: AddValuesToFilteredOutList started.");
            if (_filteredList == null)
            {
                _filteredList = "";
            }

            foreach (string val in _values)
            {
                // IndexOf is a substring test, not a match on whole entries.
                if (_filteredList.IndexOf(val) == -1)
                {
                    if (_filteredList != "")
                    {
                        _filteredList += ",";
                    }
                    _filteredList += val;
                }
            }
            Data.Reporting.ReportLog.Logger.Trace("ReportRequestHelper: AddValuesToFilteredOutList done.");
            return _filteredList;
        }

        /// <summary>
        /// Removes the first occurrence of each value, then tidies the commas. For example,
        /// removing "2" from "1,2,3" gives "1,,3", which becomes "1,3". A null list stays null.
        /// </summary>
        private static string RemoveValuesFromFilteredOutList(List<string> _values, string _filteredList)
        {
            Data.Reporting.ReportLog.Logger.Trace("ReportRequestHelper: RemoveValuesFromFilteredOutList started.");
            if (_filteredList != null)
            {
                foreach (string val in _values)
                {
                    int index = _filteredList.IndexOf(val);
                    if (index != -1)
                    {
                        _filteredList = _filteredList.Remove(index, val.Length);
                        _filteredList = _filteredList.Replace(",,", ",");

                        // The empty check comes first, because indexing [0] on an empty string
                        // throws.
                        if (_filteredList != "")
                        {
                            if (_filteredList[0] == ',')
                            {
                                _filteredList = _filteredList.Remove(0, 1);
                            }

                            if (_filteredList[_filteredList.Length - 1] == ',')
                            {
                                _filteredList = _filteredList.Remove(_filteredList.Length - 1, 1);
                            }
                        }
                    }
                }
            }
            Data.Reporting.ReportLog.Logger.Trace("ReportRequestHelper: RemoveValuesFromFilteredOutList done.");
            return _filteredList;
        }

        public static void AddDateTimeFilter(string _startDateFilter, string _endDateFilter, string _startTimeFilter, string _endTimeFilter, Report _report)
        {
            Data.Reporting.ReportLog.Logger.Trace("ReportRequestHelper: AddDateTimeFilter started.");
            _report.DateFilter.startDate = _startDateFilter;
            _report.DateFilter.endDate = _endDateFilter;
            _report.TimeFilter.startTime = _startTimeFilter;
            _report.TimeFilter.endTime = _endTimeFilter;
            Data.Reporting.ReportLog.Logger.Trace("ReportRequestHelper: AddDateTimeFilter done.");
        }

        public static void AddQuestionStatisticItem(string _name, string _operation, string _variable, string _variableType
                                                   , string _option, int _nbOfDecimals, double? _lowDelimiter, double? _highDelimiter, Report _report)
        {
            Data.Reporting.ReportLog.Logger.Trace("ReportRequestHelper: AddQuestionStatisticItem started.");

            if (string.IsNullOrEmpty(_name))
            {
                throw new Exception(QuestionStatisticError.EmptyName.ToString());
            }

            // Checks run name first, then variable plus operation, so when both clash the error
            // reported is NameExists.
            if (!QuestionStatisticNameExists(_report, _name, -1))
            {
                if (!QuestionStatisticVariableOperationExists(_report, _operation, _variable))
                {
                    QuestionStatistic qStat = new QuestionStatistic();
                    qStat.name = _name;
                    qStat.variable = _variable;
                    qStat.type = _variableType;
                    qStat.option = _option;
                    qStat.operation = _operation;
                    qStat.nbOfDecimals = _nbOfDecimals;

                    if (!FetchQuestionStatisticDelimiter(qStat, _variable, _report))
                    {
                        // New delimiters are required only when no other statistic on the same
                        // variable exists. Otherwise the existing ones are copied and the
                        // arguments are ignored, so all statistics on a variable share the same
                        // bounds.
                        if (_lowDelimiter == null || _highDelimiter == null || _highDelimiter < _lowDelimiter)
                        {
                            throw new Exception(QuestionStatisticError.InvalidDelimiters.ToString());
                        }
                        else
                        {
                            qStat.highDelimiter = _highDelimiter.Value;
                            qStat.lowDelimiter = _lowDelimiter.Value;
                        }
                    }

                    // The id is taken only after every check has passed, so a rejected add does
                    // not use up an id.
                    qStat.id = GenerateQuestionStatisticId(_report);
                    _report.QuestionStatisticGroup.QuestionStatisticCollection.Add(qStat);
                    // Uses that were stored with this name are relinked to the new id.
                    AssociateQuestionStatisticUseAndName(qStat.id, qStat.name, _report);
                }
                else
                {
                    throw new Exception(QuestionStatisticError.VariableOperationExists.ToString());
                }
            }
            else
            {
                throw new Exception(QuestionStatisticError.NameExists.ToString());
            }
            Data.Reporting.ReportLog.Logger.Trace("ReportRequestHelper: AddQuestionStatisticItem done.");
        }

        /// <summary>
        /// Within each group only the first use with a matching name is relinked.
        /// </summary>
        private static void AssociateQuestionStatisticUseAndName(int _id, string _name, Report _report)
        {
            Data.Reporting.ReportLog.Logger.Trace("ReportRequestHelper: AssociateQuestionStatisticUseAndName started.");
            foreach (ObjectGroup group in _report.ResultCodeGroups.GroupCollection)
            {
                foreach (QuestionStatisticUse stat in group.questionStatisticsUse.QuestionStatisticUseCollection)
                {
                    if (stat.name == _name)
                    {
                        stat.id = _id;
                        break;
                    }
                }
            }
            Data.Reporting.ReportLog.Logger.Trace("ReportRequestHelper: AssociateQuestionStatisticUseAndName done.");
        }

        public static void UpdateQuestionStatisticItem(int _id, string _name, string _operation, string _variable, string _variableType
                                                      , string _option, int _nbOfDecimals, double? _lowDelimiter, double? _highDelimiter
                                                      , bool _presentInRequest, Report _report)
        {
            Data.Reporting.ReportLog.Logger.Trace("ReportRequestHelper: UpdateQuestionStatisticItem started.");
            if (string.IsNullOrEmpty(_name))
            {
                throw new Exception(QuestionStatisticError.EmptyName.ToString());
            }

            // The statistic's own id is excluded, so keeping its current name is not a clash.
            if (QuestionStatisticNameExists(_report, _name, _id))
            {
                throw new Exception(QuestionStatisticError.NameExists.ToString());
            }

            QuestionStatistic qStat = GetQuestionStatById(_report, _id);
            if (qStat == null)
            {
                throw new Exception(QuestionStatisticError.QuestionStatisticNotFound.ToString());
            }

            if (QuestionStatisticVariableOperationExists(_report, _operation, _variable, _id))
            {
                throw new Exception(QuestionStatisticError.VariableOperationExists.ToString());
            }

            // All checks run before any change, so a thrown error leaves the report unchanged.
            if (_lowDelimiter == null || _highDelimiter == null || _highDelimiter < _lowDelimiter)
            {
                throw new Exception(QuestionStatisticError.InvalidDelimiters.ToString());
            }

            // Uses already placed in groups are renamed only when the caller says the statistic is
            // present in the request.
            if (_presentInRequest && _name != qStat.name)
            {
                RenameQuestionStatInReport(_report, qStat.id, _name);
            }

            // The new bounds are written to every statistic on the target variable, keeping shared
            // bounds in step. This runs before the variable itself is changed below.
            UpdateQuestionStatisticDelimiter(_variable, _lowDelimiter.Value, _highDelimiter.Value, _report);

            qStat.name = _name;
            qStat.variable = _variable;
            qStat.type = _variableType;
            qStat.option = _option;
            qStat.operation = _operation;
            qStat.nbOfDecimals = _nbOfDecimals;
            qStat.lowDelimiter = _lowDelimiter.Value;
            qStat.highDelimiter = _highDelimiter.Value;
            Data.Reporting.ReportLog.Logger.Trace("ReportRequestHelper: UpdateQuestionStatisticItem done.");
        }

        private static void UpdateQuestionStatisticDelimiter(string _variable, double _lowDelimiter, double _highDelimiter, Report _report)
        {
            Data.Reporting.ReportLog.Logger.Trace("ReportRequestHelper: UpdateQuestionStatisticDelimiter started.");
            // Applies to all definitions with this variable, including the one being edited.
            foreach (QuestionStatistic qStat in _report.QuestionStatisticGroup.QuestionStatisticCollection)
            {
                if (qStat.variable == _variable)
                {
                    qStat.lowDelimiter = _lowDelimiter;
                    qStat.highDelimiter = _highDelimiter;
                }
            }
            Data.Reporting.ReportLog.Logger.Trace("ReportRequestHelper: UpdateQuestionStatisticDelimiter done.");
        }

        /// <summary>
        /// Copies the bounds from the first definition on the same variable. False means the
        /// variable has no definition yet.
        /// </summary>
        private static bool FetchQuestionStatisticDelimiter(QuestionStatistic _newStat, string _variable, Report _report)
        {
            Data.Reporting.ReportLog.Logger.Trace("ReportRequestHelper: FetchQuestionStatisticDelimiter started.");
            foreach (QuestionStatistic qStat in _report.QuestionStatisticGroup.QuestionStatisticCollection)
            {
                if (qStat.variable == _variable)
                {
                    _newStat.highDelimiter = qStat.highDelimiter;
                    _newStat.lowDelimiter = qStat.lowDelimiter;
                    Data.Reporting.ReportLog.Logger.Trace("ReportRequestHelper: FetchQuestionStatisticDelimiter done.");
                    return true;
                }
            }
            Data.Reporting.ReportLog.Logger.Trace("ReportRequestHelper: FetchQuestionStatisticDelimiter done. Failed.");
            return false;
        }

        public static void DeleteQuestionStatisticItem(int _id, Report _report)
        {
            Data.Reporting.ReportLog.Logger.Trace("ReportRequestHelper: DeleteQuestionStatisticItem started.");
            QuestionStatistic qStat = GetQuestionStatById(_report, _id);
            if (qStat == null)
            {
                throw new Exception(QuestionStatisticError.QuestionStatisticNotFound.ToString());
            }
            // Only the definition is removed. Its uses in result code groups are left in place.
            _report.QuestionStatisticGroup.QuestionStatisticCollection.Remove(qStat);
            Data.Reporting.ReportLog.Logger.Trace("ReportRequestHelper: DeleteQuestionStatisticItem done.");
        }

        private static bool QuestionStatisticNameExists(Report _report, string _nameToCheck, int _id)
        {
            Data.Reporting.ReportLog.Logger.Trace("ReportRequestHelper: QuestionStatisticNameExists started.");
            foreach (QuestionStatistic stat in _report.QuestionStatisticGroup.QuestionStatisticCollection)
            {
                // Passing -1 as the id compares against every definition.
                if (stat.name == _nameToCheck && stat.id != _id)
                {
                    Data.Reporting.ReportLog.Logger.Trace("ReportRequestHelper: QuestionStatisticNameExists done. Exists.");
                    return true;
                }
            }
            Data.Reporting.ReportLog.Logger.Trace("ReportRequestHelper: QuestionStatisticNameExists done. Does not exists.");
            return false;
        }

        private static bool QuestionStatisticVariableOperationExists(Report _report, string _operation, string _variable)
        {
            return QuestionStatisticVariableOperationExists(_report, _operation, _variable, -1);
        }

        private static bool QuestionStatisticVariableOperationExists(Report _report, string _operation, string _variable, int _id)
        {
            Data.Reporting.ReportLog.Logger.Trace("ReportRequestHelper: QuestionStatisticVariableOperationExists started.");
            foreach (QuestionStatistic stat in _report.QuestionStatisticGroup.QuestionStatisticCollection)
            {
                if (stat.operation == _operation && stat.variable == _variable && stat.id != _id)
                {
                    Data.Reporting.ReportLog.Logger.Trace("ReportRequestHelper: QuestionStatisticVariableOperationExists done. Exists.");
                    return true;
                }
            }
            Data.Reporting.ReportLog.Logger.Trace("ReportRequestHelper: QuestionStatisticVariableOperationExists done. Does not exists.");
            return false;
        }

        internal static QuestionStatistic GetQuestionStatById(Report _report, int _id)
        {
            Data.Reporting.ReportLog.Logger.Trace("ReportRequestHelper: QuestionStatisticVariableOperationExists started.");
            foreach (QuestionStatistic stat in _report.QuestionStatisticGroup.QuestionStatisticCollection)
            {
                if (stat.id == _id)
                {
                    Data.Reporting.ReportLog.Logger.Trace("ReportRequestHelper: QuestionStatisticVariableOperationExists done. Exists.");
                    return stat;
                }
            }
            Data.Reporting.ReportLog.Logger.Trace("ReportRequestHelper: QuestionStatisticVariableOperationExists done. Does not exists.");
            return null;
        }

        private static int GenerateQuestionStatisticId(Report _report)
        {
            Data.Reporting.ReportLog.Logger.Trace("ReportRequestHelper: GenerateQuestionStatisticId started.");
            // The counter is read and then advanced, so ids are never reused after a delete.
            int nextId = _report.QuestionStatisticGroup.nextId;
            _report.QuestionStatisticGroup.nextId++;
            Data.Reporting.ReportLog.Logger.Trace("ReportRequestHelper: GenerateQuestionStatisticId done.");
            return nextId;
        }

        /// <summary>
        /// Determines whether the specified report contains a question statistic with the given identifier.
        /// </summary>
        /// <param name="_report">The report to search for the question statistic. Cannot be null.</param>
        /// <param name="_id">The unique identifier of the question statistic to locate within the report.</param>
        /// <returns>true if the report contains a question statistic with the specified identifier; otherwise, false.</returns>
        public static bool RequestContainsQuestionStat(Report _report, int _id)
        {
            // Checks the report's definitions, not the uses in groups; ReportContainsQuestionStat
            // checks the uses.
            return GetQuestionStatById(_report, _id) != null;
        }

        public static bool ReportContainsQuestionStat(Report _report, int _id)
        {
            Data.Reporting.ReportLog.Logger.Trace("ReportRequestHelper: ReportContainsQuestionStat started.");
            foreach (ObjectGroup group in _report.ResultCodeGroups.GroupCollection)
            {
                foreach (QuestionStatisticUse stat in group.questionStatisticsUse.QuestionStatisticUseCollection)
                {
                    if (stat.id == _id)
                    {
                        Data.Reporting.ReportLog.Logger.Trace("ReportRequestHelper: ReportContainsQuestionStat done. Exists.");
                        return true;
                    }
                }
            }
            Data.Reporting.ReportLog.Logger.Trace("ReportRequestHelper: ReportContainsQuestionStat done. Does not exists.");
            return false;
        }

        private static void RenameQuestionStatInReport(Report _report, int _id, string _newName)
        {
            Data.Reporting.ReportLog.Logger.Trace("ReportRequestHelper: RenameQuestionStatInReport started.");
            foreach (ObjectGroup group in _report.ResultCodeGroups.GroupCollection)
            {
                foreach (QuestionStatisticUse stat in group.questionStatisticsUse.QuestionStatisticUseCollection)
                {
                    if (stat.id == _id)
                    {
                        stat.name = _newName;
                    }
                }
            }
            Data.Reporting.ReportLog.Logger.Trace("ReportRequestHelper: RenameQuestionStatInReport done.");
        }

        public static Dictionary<string, double> GetQuestionStatisticDelimiterInformation(string _variableName, Report _report)
        {
            Data.Reporting.ReportLog.Logger.Trace("ReportRequestHelper: RenameQuestionStatInReport started.");
            foreach (QuestionStatistic stat in _report.QuestionStatisticGroup.QuestionStatisticCollection)
            {
                if (stat.variable == _variableName)
                {
                    // The keys are "LowDelimiter" and "HighDelimiter". Null is returned when no
                    // definition uses the variable.
                    Dictionary<string, double> delimiters = new Dictionary<string, double>();
                    delimiters.Add("LowDelimiter", stat.lowDelimiter);
                    delimiters.Add("HighDelimiter", stat.highDelimiter);
                    Data.Reporting.ReportLog.Logger.Trace("ReportRequestHelper: RenameQuestionStatInReport done.");
                    return delimiters;
                }
            }
            Data.Reporting.ReportLog.Logger.Trace("ReportRequestHelper: RenameQuestionStatInReport done. Question Statistics not found.");
            return null;
        }

        public static string GetInterviewerFromPartialString(string _partialName, Report _report)
        {
            Data.Reporting.ReportLog.Logger.Trace("ReportRequestHelper: GetInterviewerFromPartialString started.");
            foreach (ObjectGroup group in _report.InterviewerGroups.GroupCollection)
            {
                // Case-insensitive partial match on the group name, skipping deleted groups. The
                // first match wins, in collection order.
                if (group.name.ToUpper().Contains(_partialName.ToUpper()) && !group.deleted)
                {
                    Data.Reporting.ReportLog.Logger.Trace("ReportRequestHelper: GetInterviewerFromPartialString done.");
                    return group.name;
                }
            }
            Data.Reporting.ReportLog.Logger.Trace("ReportRequestHelper: GetInterviewerFromPartialString done. Interviewer not found.");
            return null;
        }

        public static int GetInterviewerNumberFromName(string _name, Report _report)
        {
            Data.Reporting.ReportLog.Logger.Trace("ReportRequestHelper: GetInterviewerNumberFromName started.");
            foreach (ObjectGroup group in _report.InterviewerGroups.GroupCollection)
            {
                if (group.name == _name && !group.deleted)
                {
                    Data.Reporting.ReportLog.Logger.Trace("ReportRequestHelper: GetInterviewerNumberFromName done.");
                    return group.number;
                }
            }
            Data.Reporting.ReportLog.Logger.Trace("ReportRequestHelper: GetInterviewerNumberFromName done. Interviewer not found");
            // -1 means no live group has this exact name; real group numbers start at 1.
            return -1;
        }

        /// <summary>
        /// Retrieves the personally identifiable information (PII) variables of the specified projects that must be
        /// excluded because the current user lacks the permission to read PII.
        /// </summary>
        /// <param name="projectIds">A collection of unique identifiers for projects for which excluded questions should be retrieved. Cannot be
        /// null.</param>
        /// <returns>An enumerable collection of strings representing the names of excluded questions; empty when the user may read PII.</returns>
        public static IEnumerable<string> GetExcludedQuestions(IEnumerable<int> projectIds)
        {
            Data.Reporting.ReportLog.Logger.Trace("ReportRequestHelper: GetExcludedQuestions started.");
            var excludedQuestion = new List<string>();
            // Permission is read once per call; without it, every listed project's PII variables
            // are excluded.
            bool userHasPiiPermission = Torrira.Data.Reporting.Manager.HasPermissionOnFeature("CAN_READ_PII");

            foreach (var id in projectIds)
            {
                // The PII variables are fetched for each project even when the user has the
                // permission.
                var hiddenVariables = Installation.GetPiiVariables(id);
                if (!userHasPiiPermission)
                {
                    excludedQuestion.AddRange(hiddenVariables);
                }
            }
            Data.Reporting.ReportLog.Logger.Trace("ReportRequestHelper: GetExcludedQuestions done.");
            return excludedQuestion;
        }

        /// <summary>
        /// Sets the custom statistic status to "Notvalid" for custom statistics whose numerator or denominator uses
        /// the given statistic ID.
        /// </summary>
        /// <remarks>This method updates the numerator and denominator statistics of custom statistics
        /// in all result code groups if they match the provided statistic ID. The statistics' status is set to
        /// "Notvalid" to indicate they are no longer valid.</remarks>
        /// <param name="_statisticId">The unique identifier of the statistic to be checked and updated.</param>
        /// <param name="_group">The object group that must contain the statistic.</param>
        /// <param name="_report">The report containing result code groups and custom statistics. Must not be <see langword="null"/>.</param>
        /// <returns><see langword="true"/> if the statistic was found in the group and updated; otherwise, <see
        /// langword="false"/>.</returns>
        public static bool SetCustomStatisticStatusForRemovedStatistic(int _statisticId, ObjectGroup _group, Report _report)
        {
            Data.Reporting.ReportLog.Logger.Trace("ReportRequestHelper: SetCustomStatisticStatusForRemovedStatistic started.");
            if (_group == null)
            {
                return false;
            }

            // Nothing is changed unless the statistic is in the given group. The group only gates
            // the action; custom statistics in every result code group are then checked.
            Torrira.Reporting.ReportRequest.xml.Statistic stat = GetStatisticInGroup(_statisticId, _group);
            if (stat != null)
            {
                foreach (ObjectGroup resultGroups in _report.ResultCodeGroups.GroupCollection)
                {
                    foreach (CustomStatistic customStat in resultGroups.customStatistics)
                    {
                        // Only the first statistic of a numerator or denominator is compared. A
                        // match clears that side and marks it Notvalid.
                        if (customStat.numerator.Statistics.Count >= 1 && customStat.numerator.Statistics.StatisticCollection[0].id == _statisticId)
                        {
                            customStat.numerator.Statistics.Clear();
                            customStat.numeratorStatus = StatisticStatus.Notvalid.ToString();
                        }
                        if (customStat.denominator.Statistics.Count >= 1 && customStat.denominator.Statistics.StatisticCollection[0].id == _statisticId)
                        {
                            customStat.denominator.Statistics.Clear();
                            customStat.denominatorStatus = StatisticStatus.Notvalid.ToString();
                        }
                    }
                }
                Data.Reporting.ReportLog.Logger.Trace("ReportRequestHelper: SetCustomStatisticStatusForRemovedStatistic done.");
                return true;
            }
            Data.Reporting.ReportLog.Logger.Trace("ReportRequestHelper: SetCustomStatisticStatusForRemovedStatistic done. Statistics is null.");
            return false;
        }

        /// <summary>
        /// Updates the status of custom statistics associated with a specified report group by marking statistics as
        /// invalid if they reference the statistics of that group.
        /// </summary>
        /// <remarks>This method iterates through all statistics in the specified group and calls
        /// <see cref="SetCustomStatisticStatusForRemovedStatisticAndGroup"/> for each of them. It is typically used to
        /// mark statistics as invalid when a report group is removed.</remarks>
        /// <param name="_groupNumber">The number of the removed group.</param>
        /// <param name="_group">The report group containing statistics whose status may require updating.</param>
        /// <param name="_report">The report containing the custom statistics to be updated.</param>
        public static void SetCustomStatisticStatusForRemovedGroup(int _groupNumber, ObjectGroup _group, Report _report)
        {
            Data.Reporting.ReportLog.Logger.Trace("ReportRequestHelper: SetCustomStatisticStatusForRemovedGroup started.");
            // Each statistic of the group is handled with the group-aware check, so only custom
            // statistics that point at this group's number are invalidated.
            foreach (Torrira.Reporting.ReportRequest.xml.Statistic stat in _group.Statistics)
            {
                SetCustomStatisticStatusForRemovedStatisticAndGroup(stat.id, _group, _report);
            }
            Data.Reporting.ReportLog.Logger.Trace("ReportRequestHelper: SetCustomStatisticStatusForRemovedGroup done.");
        }

        /// <summary>
        /// Sets the custom statistic status to "Notvalid" for custom statistics whose numerator or denominator uses
        /// the given statistic ID from the specified group.
        /// </summary>
        /// <remarks>This method updates the numerator and denominator statistics of custom statistics
        /// if they match the provided statistic ID and the number of the specified group. The statistics' status is set to
        /// "Notvalid" to indicate they are no longer valid for the given group.</remarks>
        /// <param name="_statisticId">The unique identifier of the statistic to be checked and updated.</param>
        /// <param name="_group">The object group containing the statistics to check and update.</param>
        /// <param name="_report">The report containing result code groups and custom statistics. Must not be <see langword="null"/>.</param>
        /// <returns><see langword="true"/> if the statistic was found in the group and updated; otherwise, <see
        /// langword="false"/>.</returns>
        public static bool SetCustomStatisticStatusForRemovedStatisticAndGroup(int _statisticId, ObjectGroup _group, Report _report)
        {
            Data.Reporting.ReportLog.Logger.Trace("ReportRequestHelper: SetCustomStatisticStatusForRemovedStatisticAndGroup started.");

            if (_group == null)
            {
                return false;
            }

            Torrira.Reporting.ReportRequest.xml.Statistic stat = GetStatisticInGroup(_statisticId, _group);
            if (stat != null)
            {
                foreach (ObjectGroup resultGroups in _report.ResultCodeGroups.GroupCollection)
                {
                    foreach (CustomStatistic customStat in resultGroups.customStatistics)
                    {
                        // In addition to the id, the part must point at this group's number. The
                        // same statistic used through another group stays valid.
                        if (customStat.numerator.Statistics.Count >= 1 && customStat.numerator.Statistics.StatisticCollection[0].id == _statisticId
                            && customStat.numerator.number == _group.number)
                        {
                            customStat.numerator.Statistics.Clear();
                            customStat.numeratorStatus = StatisticStatus.Notvalid.ToString();
                        }
                        if (customStat.denominator.Statistics.Count >= 1 && customStat.denominator.Statistics.StatisticCollection[0].id == _statisticId
                            && customStat.denominator.number == _group.number)
                        {
                            customStat.denominator.Statistics.Clear();
                            customStat.denominatorStatus = StatisticStatus.Notvalid.ToString();
                        }
                    }
                }
                Data.Reporting.ReportLog.Logger.Trace("ReportRequestHelper: SetCustomStatisticStatusForRemovedStatisticAndGroup done.");
                return true;
            }
            Data.Reporting.ReportLog.Logger.Trace("ReportRequestHelper: SetCustomStatisticStatusForRemovedStatisticAndGroup done. Statistics is null.");
            return false;
        }
    }
}
