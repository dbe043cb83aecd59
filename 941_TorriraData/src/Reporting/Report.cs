/*
 * Represents one stored report whose property getters read columns from its loaded row in Values.
 * Its setter-style methods write filters, totals and display options straight to the reporting
 * database through named stored procedures. LoadFromDatabase fetches the row by id and
 * HTML-encodes the name, title and description before keeping it, so those getters return encoded
 * text. Update checks modify permission and name uniqueness within the report's group before
 * saving, then flushes the report collection's cache. Projects, object groups and the layout are
 * fetched through Manager on each access rather than kept on the object.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Web;
using Torrira.Common.DataAccessLayer;
using Torrira.Service;

namespace Torrira.Data.Reporting
{
    [Serializable()]
    public class Report : Object
    {
        /// <summary>
        /// Only the first ten members are recognised by the Type getter; the rest are names used
        /// elsewhere. Matching against stored text is an exact, case-sensitive comparison with
        /// ToString(), so members that differ only in case are separate values: CallInbound and
        /// CallInBound, or CapiTracking, CAPITracking and CAPITRACKING.
        /// </summary>
        public enum ReportTypes
        {
            Productivity,
            Questionnaire,
            Quotas,
            CallResult,
            Monitoring,
            OpenEnd,
            CrossTab,
            CapiTracking,
            PauseTime,
            CallInbound,
            // Types the report builders and pages name besides the ones above.
            Audit,
            CallTimeDistribution,
            CrossTable,
            DailyTracking,
            Frequency,
            InboundCalls,
            Interviewer,
            MonitoringDetail,
            QPrint,
            Summary,
            Time,
            TimeSlice,
            AdvOpenEnd,
            Advanced,
            Basic,
            CAPITracking,
            CAPI_TRACKING,
            CUSTOM_CROSSTAB,
            CUSTOM_QUESTION_PRINT,
            CallBack,
            CallHistoryStat,
            CallInBound,
            Coding,
            Complaints,
            CrossTabs,
            CrossTabulation,
            Crosstabulation,
            CrosstabulationAdvanced,
            DQ,
            Dashboard,
            EXCEL_DASHBOARD,
            FrequencyAdvanced,
            InterviewPlayback,
            InterviewReport,
            List,
            Logs,
            OpenEnds,
            PauseTimeReport,
            QuestionPerformance,
            Regular,
            Report1,
            Report3,
            Report5,
            Report6,
            Report7,
            Report8,
            Report9,
            ReportPerformance,
            SimpleReport,
            Survey,
            TableWithGraph,
            Verbatim,
            Von,
            CAPITRACKING,
            INBOUND_CALL,
            XINTEGRATION,
            QUESTIONNAIRE
        }

        public enum DateFilter
        {
            Dates,
            CurrentDay,
            CurrentWeek,
            CurrentMonth,
            All,
            AllDates
        }

        /// <summary>
        /// All is the value SetRespondentFilter stores when it is given null.
        /// </summary>
        public enum RespondentFilters
        {
            All,
            Completed,
            Incomplete,
            Touched,
            Untouched,
            None,
            AllCases,
            AllContactedCases,
            AllCompletedCases,
            AllPartialCases,
            AllResultCases
        }

        /// <summary>
        /// Culture built lazily by the CultureInfo property; the Language setter resets it to null
        /// so the next read rebuilds it for the new language.
        /// </summary>
        private CultureInfo cultureInfo = null;
        /// <summary>
        /// Empty means no language was set on this object, in which case Language falls back to the
        /// manager's current data language.
        /// </summary>
        private string _language = "";

        internal Report(int _id, DataRow _dataRow) : base(_id, _dataRow) { }

        public string Language
        {
            get
            {
                if (_language == "")
                    return Manager.CurrentDataLanguage;

                return _language; 
            }
            set
            {
                _language = value;
                cultureInfo = null;
            }
        }

        public string Name
        {
            get { return Values["ReportName"] as string; }
        }

        public string Title
        {
            get { return Values["ReportTitle"] as string; }
        }

        public ReportTypes Type
        {
            get
            {
                // The stored ReportType text is compared with each recognised member's name in
                // turn. An exact match returns that member, and any other text, including null or
                // a name in different case, reaches the exception below.
                string currentReportTypeId = Values["ReportType"] as string;
                if (currentReportTypeId == ReportTypes.Productivity.ToString())
                    return ReportTypes.Productivity;
                if (currentReportTypeId == ReportTypes.Questionnaire.ToString())
                    return ReportTypes.Questionnaire;
                if (currentReportTypeId == ReportTypes.CallResult.ToString())
                    return ReportTypes.CallResult;
                if (currentReportTypeId == ReportTypes.CrossTab.ToString())
                    return ReportTypes.CrossTab;
                if (currentReportTypeId == ReportTypes.Monitoring.ToString())
                    return ReportTypes.Monitoring;
                if (currentReportTypeId == ReportTypes.PauseTime.ToString())
                    return ReportTypes.PauseTime;
                if (currentReportTypeId == ReportTypes.CallInbound.ToString())
                    return ReportTypes.CallInbound;
                if (currentReportTypeId == ReportTypes.OpenEnd.ToString())
                    return ReportTypes.OpenEnd;
                if (currentReportTypeId == ReportTypes.Quotas.ToString())
                    return ReportTypes.Quotas;
                if (currentReportTypeId == ReportTypes.CapiTracking.ToString())
                    return ReportTypes.CapiTracking;

                throw new Exception("Invalid report type. Or have you forgotten to add it here?");
            }
        }

        public string Request
        {
            get 
            {
                // Read fresh from the database on every access, in the current Language and
                // filtered by this report's id; nothing is cached on the object.
                DataSet ds = DbConnection.CreateReportingDbClient().ExecuteStoredProc("RPT_sp_GetReportRequest",
                                                                        new VxDbParameter[] {new VxDbParameter(VxDbType.Sql, "@vcLanguageId", Language),
                                                                        new VxDbParameter(VxDbType.Sql, "@nvcFilter", "ReportId = " + Id)});

                // When no row matches, an empty string is returned rather than null.
                if (ds.Tables[0].Rows.Count > 0)
                    return ds.Tables[0].Rows[0]["ReportRequest"] as string;

                return "";
            }
        }

        public string Description
        {
            get { return Values["ReportDescription"] as string; }
        }

        public DateTime CreatedDate
        {
            // The direct cast needs a DateTime in the row, so a DBNull value throws
            // InvalidCastException; the same holds for the bool and int getters below.
            get { return (DateTime)Values["ReportCreatedDate"]; }
        }

        public string InterviewerFilter
        {
            get { return Values["ReportInterviewerFilter"] as string; }
        }

        public string ResultCodeFilter
        {
            get { return Values["ReportResultCodeFilter"] as string; }
        }

        public string ReportStartDateFilter
        {
            get { return Values["ReportStartDateFilter"] as string; }
        }

        public string ReportEndDateFilter
        {
            get { return Values["ReportEndDateFilter"] as string; }
        }

        public string ReportStartTimeFilter
        {
            get { return Values["ReportStartTimeFilter"] as string; }
        }

        public string ReportEndTimeFilter
        {
            get { return Values["ReportEndTimeFilter"] as string; }
        }

        public string ReportDateFilterOption
        {
            get { return Values["ReportDateFilterOption"] as string; }
        }


        public bool HasTotalFilterHorizontal
        {
            get { return (bool)Values["ReportHasTotalFilterHorizontal"]; }
        }

        public bool HasTotalFilterVertical
        {
            get { return (bool)Values["ReportHasTotalFilterVertical"]; }
        }

        public bool HasGrandTotalFilter
        {
            get { return (bool)Values["ReportHasGrandTotalFilter"]; }
        }

        public int NumberOfDecimals
        {
            get { return (int)Values["ReportDecimal"]; }
        }

        public string RoundOption
        {
            get { return (string)Values["ReportRoundOption"]; }
        }

        public string RespondentFilter
        {
            get { return Values["ReportRespondentFilter"] as string; }
        }

        public bool HasEmptyLines
        {
            get { return (bool)Values["ReportHasEmptyLines"]; }
        }

        public bool HasDateFilter
        {
            get { return (bool)Values["ReportHasDateFilter"]; }
        }

        public bool HasTimeFilter
        {
            get { return (bool)Values["ReportHasTimeFilter"]; }
        }

        public bool HasRespondentsFilter
        {
            get { return (bool)Values["ReportHasRespondentsFilter"]; }
        }

        public bool HasVerticalStatistics
        {
            get { return (bool)Values["ReportHasVerticalStatistics"]; }
        }

        public string EquationFilter
        {
            get { return Values["ReportEquationFilter"] as string; }
        }

        public bool HasGroupByInterviewers
        {
            get { return (bool)Values["ReportHasGroupByInterviewers"]; }
        }

        public bool HasGroupByProject
        {
            get { return (bool)Values["ReportHasGroupByProject"]; }
        }

        private CultureInfo CultureInfo
        {
            get
            {
                // Built once per Language value, compared after lower-casing: "fr" gives fr-CA,
                // "de" gives de-DE and anything else gives en-CA. For example, "FR" lowers to "fr"
                // and yields fr-CA.
                if (cultureInfo == null)
                {
                    string language = "en-CA";
                    string _lang = Language.ToLower();
                    if ("fr" == _lang) language = "fr-CA";
                    else if ("de" == _lang) language = "de-DE";
                    cultureInfo = new CultureInfo(language);
                }
                return cultureInfo;
            }
        }

        public List<Project> Projects
        {
            get { return Manager.Projects.Get(this); }
        }

        public void AssignProject(int _projectId)
        {
            // The link is written with ExecuteStoredProc, and the returned data set is discarded.
            DbConnection.CreateReportingDbClient().ExecuteStoredProc("RPT_sp_AssignProjectToReport",
                                                                    new VxDbParameter[] {new VxDbParameter(VxDbType.Sql, "@iReportId", Id),
                                                                    new VxDbParameter(VxDbType.Sql, "@iProjectId", _projectId)});
        }

        public void SetDateFilterOption(string _filterOption)
        {
            // Null is sent as an empty string; the other filter setters below do the same, except
            // SetRespondentFilter.
            if (_filterOption == null) _filterOption = "";
            DbConnection.CreateReportingDbClient().ExecuteNonQueryStoredProc("RPT_sp_SetReportDateFilterOption",
                                                                    new VxDbParameter[] {new VxDbParameter(VxDbType.Sql, "@iReportId", Id),
                                                                    new VxDbParameter(VxDbType.Sql, "@nvcFilterOption", _filterOption)});
        }

        public void SetInterviewerFilter(string _filter)
        {
            if (_filter == null) _filter = "";
            DbConnection.CreateReportingDbClient().ExecuteNonQueryStoredProc("RPT_sp_SetReportInterviewerFilter",
                                                                    new VxDbParameter[] {new VxDbParameter(VxDbType.Sql, "@iReportId", Id),
                                                                    new VxDbParameter(VxDbType.Sql, "@nvcFilter", _filter)});
        }

        public void SetResultCodeFilter(string _filter)
        {
            if (_filter == null) _filter = "";
            DbConnection.CreateReportingDbClient().ExecuteNonQueryStoredProc("RPT_sp_SetReportResultCodeFilter",
                                                                    new VxDbParameter[] {new VxDbParameter(VxDbType.Sql, "@iReportId", Id),
                                                                    new VxDbParameter(VxDbType.Sql, "@nvcFilter", _filter)});
        }

        /// <summary>
        /// All four bounds are saved in one call, with any null sent as an empty string. The values
        /// are passed on as text without being parsed here.
        /// </summary>
        public void SetDateTimeFilter(string _startDateFilter, string _endDateFilter, string _startTimeFilter, string _endTimeFilter)
        {
            if (_startDateFilter == null) _startDateFilter = "";
            if (_endDateFilter == null) _endDateFilter = "";
            if (_startTimeFilter == null) _startTimeFilter = "";
            if (_endTimeFilter == null) _endTimeFilter = "";
            DbConnection.CreateReportingDbClient().ExecuteNonQueryStoredProc("RPT_sp_SetReportDateTimeFilter",
                                                                    new VxDbParameter[] {new VxDbParameter(VxDbType.Sql, "@iReportId", Id),
                                                                    new VxDbParameter(VxDbType.Sql, "@nvcStartDateFilter", _startDateFilter),
                                                                    new VxDbParameter(VxDbType.Sql, "@nvcEndDateFilter", _endDateFilter),
                                                                    new VxDbParameter(VxDbType.Sql, "@nvcStartTimeFilter", _startTimeFilter),
                                                                    new VxDbParameter(VxDbType.Sql, "@nvcEndTimeFilter", _endTimeFilter)});
        }

        public void SetReportTotalFilter(bool _hasTotalFilterH, bool _hasTotalFilterV, bool _hasGrandTotalFilter)
        {
            // The horizontal, vertical and grand-total flags are all sent in one call, each
            // exactly as passed.
            DbConnection.CreateReportingDbClient().ExecuteNonQueryStoredProc("RPT_sp_SetReportTotalFilter",
                                                                    new VxDbParameter[] {new VxDbParameter(VxDbType.Sql, "@iReportId", Id),
                                                                    new VxDbParameter(VxDbType.Sql, "@nvcHasTotalFilterHorizontal", _hasTotalFilterH),
                                                                    new VxDbParameter(VxDbType.Sql, "@nvcHasTotalFilterVertical", _hasTotalFilterV),
                                                                    new VxDbParameter(VxDbType.Sql, "@nvcHasGrandTotalFilter", _hasGrandTotalFilter)});
        }

        public void SetRespondentFilter(string _filter)
        {
            // Unlike the other setters, null falls back to the text of RespondentFilters.All
            // rather than an empty string.
            if (_filter == null) _filter = RespondentFilters.All.ToString();
            DbConnection.CreateReportingDbClient().ExecuteNonQueryStoredProc("RPT_sp_SetReportRespondentFilter",
                                                                    new VxDbParameter[] {new VxDbParameter(VxDbType.Sql, "@iReportId", Id),
                                                                    new VxDbParameter(VxDbType.Sql, "@nvcRepondentFilter", _filter)});
        }

        public void SetEquationFilter(string _filter)
        {
            if (_filter == null) _filter = "";
            DbConnection.CreateReportingDbClient().ExecuteNonQueryStoredProc("RPT_sp_SetReportEquationFilter",
                                                                    new VxDbParameter[] {new VxDbParameter(VxDbType.Sql, "@iReportId", Id),
                                                                    new VxDbParameter(VxDbType.Sql, "@nvcFilter", _filter)});
        }

        public void SetReportDisplayOptions(bool _hasEmptyLines, bool _hasDateFilter, bool _hasTimeFilter, bool _hasRespondentsFilter, bool _hasVerticalStatistics, bool _hasGroupByInterviewers, bool _hasGroupByProject, int _decimal, string _roundOption)
        {
            // All nine display options go in one call; _roundOption is passed as given, with no
            // null handling.
            DbConnection.CreateReportingDbClient().ExecuteNonQueryStoredProc("RPT_sp_SetReportDisplayOptions",
                                                                    new VxDbParameter[] {new VxDbParameter(VxDbType.Sql, "@iReportId", Id),
                                                                    new VxDbParameter(VxDbType.Sql, "@nvcHasEmptyLines", _hasEmptyLines),
                                                                    new VxDbParameter(VxDbType.Sql, "@nvcHasDateFilter", _hasDateFilter),
                                                                    new VxDbParameter(VxDbType.Sql, "@nvcHasTimeFilter", _hasTimeFilter),
                                                                    new VxDbParameter(VxDbType.Sql, "@nvcHasRespondentsFilter", _hasRespondentsFilter),
                                                                    new VxDbParameter(VxDbType.Sql, "@nvcHasVerticalStatistics", _hasVerticalStatistics),
                                                                    new VxDbParameter(VxDbType.Sql, "@nvcHasGroupByInterviewers", _hasGroupByInterviewers),
                                                                    new VxDbParameter(VxDbType.Sql, "@nvcHasGroupByProject", _hasGroupByProject),
                                                                    new VxDbParameter(VxDbType.Sql, "@nvcDecimal", _decimal),
                                                                    new VxDbParameter(VxDbType.Sql, "@nvcRoundOption", _roundOption)});
        }

        public void ClearProjects()
        {
            // A single call with only the report id is made to remove the project links.
            DbConnection.CreateReportingDbClient().ExecuteStoredProc("RPT_sp_ClearProjectsFromReport",
                                                                    new VxDbParameter[] {new VxDbParameter(VxDbType.Sql, "@iReportId", Id)});
        }

        public ObjectGroup ObjectGroup
        {
            // The cast needs a non-null ObjectGroupId in the row; the group is looked up through
            // Manager each time.
            get { return Manager.ObjectGroups.GetObject((int)Values["ObjectGroupId"]); }
        }

        public List<ObjectGroup> Interviewers
        {
            // Interviewers, ResultCodes, Dates and TimeSlices each ask Manager for this report's
            // object groups of one object type; nothing is stored on the report.
            get { return Manager.ObjectGroups.GetGroups(this, ObjectType.Types.Interviewer); }
        }

        public List<ObjectGroup> ResultCodes
        {
            get { return Manager.ObjectGroups.GetGroups(this, ObjectType.Types.ResultCode); }
        }

        public List<ObjectGroup> Dates
        {
            get { return Manager.ObjectGroups.GetGroups(this, ObjectType.Types.Date); }
        }

        public List<ObjectGroup> TimeSlices
        {
            get { return Manager.ObjectGroups.GetGroups(this, ObjectType.Types.Time); }
        }

        public ReportLayout ReportLayout
        {
            // The layout is looked up by the ReportLayoutId held in the loaded row.
            get { return Manager.ReportLayouts.GetReportLayout((int)Values["ReportLayoutId"]); }
        }

        public ObjectGroup GetObjectGroup(int _groupId, ObjectType.Types _objectType)
        {
            return Manager.ObjectGroups.GetGroup(_groupId, this, _objectType);
        }

        /// <summary>
        /// The group is created under this report's id; _objectTypeId is a raw id, not the
        /// ObjectType.Types value that GetObjectGroup takes.
        /// </summary>
        public ObjectGroup CreateGroup(int _objectTypeId, int _number, string _name)
        {
            return Manager.ObjectGroups.Create(Id, _objectTypeId, _number, _name);
        }

        public int PortalUserOwnerId
        {
            // The owner and group ids feed the name-uniqueness filter in Update.
            get { return (int)Values["ReportPortalUserOwnerId"]; }
        }

        public int ReportGroupId
        {
            get { return (int)Values["ReportGroupId"]; }
        }

        public void UpdateQPrint(string _name, string _request)
        {
            // Only questionnaire reports may be updated this way. The current title and
            // description are kept, and the session user is recorded as the modifier.
            if (Type != ReportTypes.Questionnaire) throw new Exception("Report is not a QPrint report!");
            Update(_name, Title, Description, Manager.SessionInformationProvider.User, _request);
        }

        public void Update(string _name, string _title, string _description, string _modifiedBy)
        {
            // Saves with an empty request text.
            Update(_name, _title, _description, _modifiedBy, "");
        }

        public void Update(string _name, string _title, string _description, string _modifiedBy, string _request)
        {
            // A report with id 0 is skipped without error.
            if (Id == 0) return;

            // The report is fetched again through the collection, and its Type, group and owner
            // drive the permission and uniqueness checks below.
            Report rep = Manager.Reports.GetReport(Id);

            // The user must have right to modify the report
            if (!Manager.HasPermission(Manager.GetReportObjectType(rep.Type.ToString()), Id.ToString(), Manager.SecurityAction.MODIFY)) throw new Exception(Manager.Translate("InsufficientRights"));

            // Check for debug mode
            if (ReportingConfigServices.ConfigService.GetBoolean("DebugMode", false))
            {
                // Everything from the character before the first "(" onward is cut, so "Sales
                // (12)" becomes "Sales". A "(" at index 0, or no "(" at all, leaves the name
                // whole.
                int i_idx = _name.IndexOf("(");
                if (i_idx > 0)
                    _name = _name.Substring(0, i_idx - 1);
            }

             // The report name must be unique; considering the report group
            string escapedName = _name == null ? null : _name.Replace("'", "''");
            // Single quotes are doubled so the name fits inside the DataTable.Select expression. A
            // clash is another report with the same name that is either in the same group, or has
            // no group and a different owner. For report 5 in group 3 owned by user 9, a
            // same-named report in group 3 blocks the save, as does one with group 0 and owner 4.
            string filter = string.Format("ReportName='{0}' AND ReportId<>{1} AND (ReportGroupId={2} OR (ReportGroupId=0 AND ReportPortalUserOwnerId<>{3}))", escapedName, Id, rep.ReportGroupId, rep.PortalUserOwnerId);
            // The check runs against the collection's loaded table, not a fresh query.
            if (Manager.Reports.DataSet.Tables[0].Select(filter).Length > 0) throw new Exception(Manager.Translate("SaveErrorReportNameAlreadyExists"));

            DbConnection.CreateReportingDbClient().ExecuteStoredProc("RPT_sp_UpdateReport",
                                                                        new VxDbParameter[] {new VxDbParameter(VxDbType.Sql, "@iReportId", Id),
                                                                        new VxDbParameter(VxDbType.Sql, "@nvcName", _name),
                                                                        new VxDbParameter(VxDbType.Sql, "@nvcTitle", _title),
                                                                        new VxDbParameter(VxDbType.Sql, "@nvcDescription", _description),
                                                                        new VxDbParameter(VxDbType.Sql, "@nvcRequest", _request),
                                                                        new VxDbParameter(VxDbType.Sql, "@nvcModifiedBy", _modifiedBy),
                                                                        new VxDbParameter(VxDbType.Sql, "@vcLanguageId", Language)});
            // Cached report data is dropped so later reads through Manager.Reports pick up the
            // saved values.
            Manager.Reports.FlushCaching();
        }

        protected override void LoadFromDatabase()
        {
            // With id 0, Values is left untouched.
            if (Id == 0) return;
            DataSet ds = DbConnection.CreateReportingDbClient().ExecuteStoredProc("RPT_sp_GetReport",
                                                                                    new VxDbParameter[] {new VxDbParameter(VxDbType.Sql, "@vcLanguageId", Language),
                                                                                    new VxDbParameter(VxDbType.Sql, "@nvcFilter", "ReportId = " + Id)});

            // Only the first returned row is used, so the query must return at least one.
            ds.Tables[0].Rows[0]["ReportTitle"] = HttpUtility.HtmlEncode(ds.Tables[0].Rows[0]["ReportTitle"]);
            ds.Tables[0].Rows[0]["ReportDescription"] = HttpUtility.HtmlEncode(ds.Tables[0].Rows[0]["ReportDescription"]);
            ds.Tables[0].Rows[0]["ReportName"] = HttpUtility.HtmlEncode(ds.Tables[0].Rows[0]["ReportName"]);
            Values = ConvertDataRow(ds.Tables[0].Rows[0]);
        }
    }
}
