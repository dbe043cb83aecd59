/*
 * Builds, edits, saves and reloads the XML report requests behind the reporting pages.
 * CreateNewReport gives a report its defaults, and the project, filter and group helpers then
 * change the request the user is editing. SaveReport checks and fills in that request, serializes
 * it and creates or updates the stored report. LoadReport reverses this: it reads the stored XML,
 * upgrading older QPrint requests through UpgradeQprintRequest. Interviewer, date and time-slice
 * values are kept in numbered groups; a number must be above 0, and an emptied group is flagged
 * deleted, so every lookup skips it until renumbering drops it.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Web;
using System.Collections;
using System.Text.RegularExpressions;

using Torrira.Data.Reporting;
using Torrira.Reporting.GenericReportRequest.xml;

using Report = Torrira.Reporting.GenericReportRequest.xml.Report;
using Project = Torrira.Reporting.GenericReportRequest.xml.Project;
using DataReport = Torrira.Data.Reporting.Report;
using ObjectGroup = Torrira.Reporting.GenericReportRequest.xml.ObjectGroup;
using ObjectGroupCollection = Torrira.Reporting.GenericReportRequest.xml.ObjectGroupCollection;
using ReportObject = Torrira.Reporting.GenericReportRequest.xml.ReportObject;
using Statistic = Torrira.Reporting.GenericReportRequest.xml.Statistic;

namespace Torrira.Reporting
{

    /// <summary> 
    /// For clearer server code. Contains helper methods that are used in report request buildning.
    /// Created as part of servercode refactoring and cleanup
    /// </summary>
    public class GenericReportRequestHelper : RequestHelper
    {

        /// <summary>
        /// Request format version written into reports that still carry Version 0. SaveReport
        /// stamps it before serializing, and LoadReport stamps it after deserializing or upgrading
        /// a request.
        /// </summary>
        private const int reportRequestVersion = 1;


        /// <summary />
        public static Report CreateNewReport(int _currentGroupId, string _reportType)
        {
            //Bind the current group id to every new report so developers don't forget to do it
            Report report = new Report();
            // The new report is tied to the caller's current group here, so callers never need to
            // set it themselves.
            report.reportGroupId = _currentGroupId;
            report.reportType = _reportType;

            // Every new report starts as HTML output with no restrictions: all cases, all
            // last-call dates, all DNIS, all interviewers and all result codes.
            report.output = outputType.HTML;

            //set filter defaults
            report.CaseFilter.LastCallFilter.dateFilterType = dateFilterType.All;
            report.CaseFilter.caseStatus = caseFilterStatus.All;
            report.DnisFilter.IncludeAll = true;
            report.InterviewersFilter.includeAll = true;

            //If the report is a daily tracking report, use 'Current Day' as the default date option
            //For all other reports, use 'Dates' as the default date option
            if (_reportType == Torrira.Data.Reporting.Report.ReportTypes.DailyTracking.ToString()) report.DateFilter.filterOption = "Current Day";
            else report.DateFilter.filterOption = dateFilterType.Dates.ToString();

            // The remaining defaults give an empty cross table with no tendency or page breakdown,
            // open ends on page 1, 50 rows per page, grouping by question, no percentages or
            // totals, empty rows and columns kept, and empty title, description and logo.
            report.ResultCodeFilter.includeAll = true;
            report.CrossTable.useTendency = false;
            report.CrossTable.usePageBreakdown = false;
            report.CrossTable.breakdownVariable = "";
            report.CrossTable.Tendency.duration = 1;
            report.CrossTable.Tendency.unit = tendencyUnit.Days;
            report.OpenEnds.pageIndex = 1;
            report.Layout.pageSize = 50;
            report.OpenEnds.indexPageIndex = 1;
            report.OpenEnds.indexValue = "";
            report.Layout.groupByType = groupBy.Question;
            report.Layout.hasVerticalPercentage = false;
            report.Layout.hasHorizontalPercentage = false;
            report.Layout.hasVerticalTotal = false;
            report.Layout.hasHorizontalTotal = false;
            report.Layout.hideQuotasDefinition = false;
            report.Layout.hasEmptyColumns = true;
            report.Layout.hasEmptyLines = true;
            report.Layout.description = "";
            report.Layout.title = "";
            report.Layout.logoImageUrl = "";
            report.Layout.filterDefinitionDisplay = displayStatus.None;
            report.Layout.crossTabLabelOption = variableLabelOption.None;
            report.Layout.htmlOption = HTMLOption.KeepText;
            report.Layout.tableBannerOrientation = orientation.Vertical;
            report.Layout.variableChoiceDisplay = "Label";
            report.Layout.replaceZeroValuesByBlanks = false;

            //DailyTracking-specific defaults
            report.Layout.DisplayDailyTracking = true;
            // These DailyTracking display switches are set on every new report whatever its type;
            // other report types carry them unchanged.
            report.Layout.DisplayTop5ResultCode = true;
            report.Layout.DisplayTop5Interviewer = true;
            report.Layout.DisplayBot5Interviewer = true;
            return report;
        }

        /// <summary />
        /// <param name="_report">report to be copied</param>
        /// <returns>deep copy of the report</returns>
        public static Report CopyReport(Report _report)
        {
            // Deep copy by round trip: the report is serialized to XML and deserialized into new
            // objects, so the copy shares no nested filters, groups or collections with the
            // source. The "as" cast returns null if the deserialized object is not a Report.
            return RequestHelper.DeserializeRequest(RequestHelper.SerializeRequest(_report), typeof(Report)) as Report;
        }

        /// <summary />
        public static void AddProject(int _projectId, string _projectName, GenericReportRequest.xml.ReportRequest _reportRequest)
        {
            // The collection's Add returns the item it was given, which is then filled in place.
            Project tempProject = _reportRequest.Report.Projects.Add(new Project());
            tempProject.id = _projectId;
            tempProject.name = _projectName;
        }

        /// <summary />
        public static void RemoveProject(int _projectId, GenericReportRequest.xml.ReportRequest _reportRequest)
        {
            // Only the first project with a matching id is removed. Leaving the loop right after
            // Remove means the enumeration does not continue over a collection that has just
            // changed.
            foreach (Project project in _reportRequest.Report.Projects)
            {
                if (project.id == _projectId)
                {
                    _reportRequest.Report.Projects.Remove(project);
                    break;
                }
            }

            //Set every filter in the report that use the specified project to be invalid
            foreach (ProjectFilter filter in _reportRequest.Report.ProjectFilters)
            {
                // Filters on the removed project stay in the request but are flagged invalid, so
                // their settings survive and can still be shown as no longer applicable.
                if (filter.projectId == _projectId)
                {
                    filter.valid = false;
                }
            }//foreach
        }//RemoveProject

        /// <summary />
        public static void AddProjectFilter(int _filterId, int _projectId, string _title, string _name, string _path, GenericReportRequest.xml.ReportRequest _reportRequest)
        {
            // A new filter always starts valid; RemoveProject is what later clears the flag.
            ProjectFilter tempFilter = _reportRequest.Report.ProjectFilters.Add(new ProjectFilter());
            tempFilter.filterId = _filterId;
            tempFilter.projectId = _projectId;
            tempFilter.valid = true;
            tempFilter.title = _title;
            tempFilter.name = _name;
            tempFilter.path = _path;
        }//AddProjectFilter

        /// <summary />
        public static void RemoveProjectFilter(int _filterId, int _projectId, GenericReportRequest.xml.ReportRequest _reportRequest)
        {
            foreach (ProjectFilter filter in _reportRequest.Report.ProjectFilters)
            {
                // A filter matches only when both the filter id and the project id agree, because
                // the same filter id can appear under different projects. Only the first match is
                // removed, and the loop stops before enumeration resumes.
                if (filter.filterId == _filterId && filter.projectId == _projectId)
                {
                    _reportRequest.Report.ProjectFilters.Remove(filter);
                    break;
                }
            }
        }//RemoveProjectFilter

        /// <summary />
        public static void ResetFiltredResultCodes(ResultCodeFilter _resultCodeFilter, DataSet _resultCodeDs)
        {
            // Resets the filter to "include all" and rebuilds its code list from scratch, so no
            // code from an earlier selection survives.
            _resultCodeFilter.includeAll = true;
            _resultCodeFilter.ResultCodeCollection.Clear();
            // When the dataset is null or has no table or no rows, the filter keeps includeAll and
            // an empty code list.
            if (_resultCodeDs != null && _resultCodeDs.Tables.Count > 0 && _resultCodeDs.Tables[0].Rows.Count  > 0)
            {
                foreach (DataRow resultCode in _resultCodeDs.Tables[0].Rows)
                {
                    ResultCode tempResultCode = new ResultCode();
                    // Only the "Code" column of the first table is read, as text. A DBNull value
                    // becomes an empty string through ToString.
                    tempResultCode.code = resultCode["Code"].ToString();
                    _resultCodeFilter.ResultCodeCollection.Add(tempResultCode);
                }
            }//if
        }//ResetFiltredResultCodes


        /// <summary />
        public static void SaveReport(GenericReportRequest.xml.ReportRequest _reportRequest, out bool _updatingExistingReport, int _currentGroupId, int _portalUserId, int _portalId)
        {
            // Reads the client address from the current HTTP request, so this method needs a live
            // request context.
            string clientIP = HttpContext.Current.Request.UserHostAddress;
            ReportLog.Logger.Info(String.Format("GenericReportRequestHelper: SaveReport started. Report Name: {0} Report Type: {5} User: {1} from {2} Context: {3} Session: {4}", _reportRequest.Report.name, Manager.CurrentUser, clientIP, Manager.CurrentContext, Manager.CurrentSessionId, _reportRequest.Report.reportType));
            // Set first so the out parameter is false on every exit that throws; it becomes true
            // only on the update path.
            _updatingExistingReport = false;
            // An empty name stops the save. The check uses == "", so a null name is not caught
            // here.
            if (_reportRequest.Report.name == "")
            {
                throw new Exception(Manager.SessionInformationProvider.Translate("SaveErrorReportHasNoName"));
            }//if

            // Title is normalized before description, so when both are null the description
            // becomes the now empty title, "".
            if (_reportRequest.Report.Layout.title == null) _reportRequest.Report.Layout.title = "";

            if (_reportRequest.Report.Layout.description == null) _reportRequest.Report.Layout.description = _reportRequest.Report.Layout.title;

            // A request still at Version 0 is stamped with the current version before serializing,
            // so the stored XML carries it.
            if (_reportRequest.Report.Version == 0) _reportRequest.Report.Version = GenericReportRequestHelper.reportRequestVersion;

            // Enum.IsDefined with a string checks for a member of that exact name, case-sensitive.
            // For example "Frequency" passes and "frequency" is rejected.
            if (!Enum.IsDefined(typeof(DataReport.ReportTypes), _reportRequest.Report.reportType))
            {
                _reportRequest.Report.reportType = HttpUtility.HtmlEncode(_reportRequest.Report.reportType);
                throw new Exception(Manager.SessionInformationProvider.Translate("SaveErrorReportInvalidReportType"));
            }

            // Serialized after all the normalizations above, so the stored XML holds the filled
            // title, description and version.
            string reportXML = SerializeRequest(_reportRequest);

            // The request id decides the path. When no stored report has that id, including a new
            // request, the report is created; otherwise the stored one is updated.
            DataReport report = Manager.Reports.GetObject(_reportRequest.Report.id);
            if (report == null)
            {//The user decides to save the report as a new one, so we create a new report object
                // Single quotes are doubled so the name can sit inside a quoted string literal of
                // a DataTable.Select filter expression. Example: O'Neil becomes 'O''Neil'.
                string escapedName = (_reportRequest.Report.name ?? "").Replace("'", "''");
                // A name clash is any other report with the same name, either in the current group
                // or personal to this user (group 0 and owned by this portal user). Example: name
                // "Weekly", id 0, group 7, user 12 gives ReportName='Weekly' AND ReportId<>0 AND
                // (ReportGroupId=7 OR (ReportGroupId=0 AND ReportPortalUserOwnerId=12)).
                string filter = string.Format("ReportName='{0}' AND ReportId<>{1} AND (ReportGroupId={2} OR (ReportGroupId=0 AND ReportPortalUserOwnerId={3}))", escapedName, _reportRequest.Report.id, _currentGroupId, _portalUserId);
                DataRow[] rows = (Manager.Reports as Collection).DataSet.Tables[0].Select(filter);
                if (rows.Length != 0)
                {
                    // The name is cleared before throwing, so the request the caller keeps no
                    // longer holds the clashing name.
                    _reportRequest.Report.name = "";
                    throw new Exception(Manager.SessionInformationProvider.Translate("SaveErrorReportNameAlreadyExists"));
                }//if

                // GetReportType converts the type name to the enum. It throws for any type it does
                // not list, even one that passed the Enum.IsDefined check above.
                report = Manager.Reports.Create(_currentGroupId, _reportRequest.Report.name, _reportRequest.Report.Layout.title, _reportRequest.Report.Layout.description, Manager.CurrentUser, "", GetReportType(_reportRequest.Report.reportType), reportXML, _portalUserId, _portalId);
                // The database id is copied back into the request, so a later save of the same
                // request takes the update path.
                _reportRequest.Report.id = report.Id;
            }
            else
            {//The user already has a report saved and is just updating it
                // On update the name, title, description, user and XML are overwritten. The
                // project links are cleared and then rebuilt below from the request.
                report.Update(_reportRequest.Report.name, _reportRequest.Report.Layout.title, _reportRequest.Report.Layout.description, Manager.CurrentUser, reportXML);

                report.ClearProjects();
                _updatingExistingReport = true;
            }

            // Both paths end here: the stored report gets one project link for each project in the
            // request.
            foreach (Project project in _reportRequest.Report.Projects)
            {
                report.AssignProject(project.id);
            }//foreach

            ReportLog.Logger.Trace("GenericReportRequestHelper: SaveReport done. ");
        }//SaveReport

        /// <summary />
        /// <param name="_type"></param>
        /// <returns></returns>
        private static DataReport.ReportTypes GetReportType(string _type)
        {
            // Maps a type name to its enum member by comparing with each member's ToString. Only
            // the ten types listed are accepted.
            if (_type == DataReport.ReportTypes.Frequency.ToString()) return DataReport.ReportTypes.Frequency;
            if (_type == DataReport.ReportTypes.QPrint.ToString()) return DataReport.ReportTypes.QPrint;
            if (_type == DataReport.ReportTypes.Time.ToString()) return DataReport.ReportTypes.Time;
            if (_type == DataReport.ReportTypes.TimeSlice.ToString()) return DataReport.ReportTypes.TimeSlice;
            if (_type == DataReport.ReportTypes.CrossTable.ToString()) return DataReport.ReportTypes.CrossTable;
            if (_type == DataReport.ReportTypes.Summary.ToString()) return DataReport.ReportTypes.Summary;
            if (_type == DataReport.ReportTypes.Interviewer.ToString()) return DataReport.ReportTypes.Interviewer;
            if (_type == DataReport.ReportTypes.OpenEnd.ToString()) return DataReport.ReportTypes.OpenEnd;
            if (_type == DataReport.ReportTypes.Audit.ToString()) return DataReport.ReportTypes.Audit;
            if (_type == DataReport.ReportTypes.DailyTracking.ToString()) return DataReport.ReportTypes.DailyTracking;
            throw new Exception("Invalid report type. Or have you forgotten to add it here?");
        }//GetReportType

        /// <summary />
        public static void LoadReport(DataReport _report, GenericReportRequest.xml.ReportRequest _reportRequest, DataSet _dsAllInterviewers, DataSet _dsAllResultCodes, Dictionary<string, string> _filteredAgents, Dictionary<string, string> _filteredCodes)
        {
            // With a null stored report or a null target request, nothing is loaded and the target
            // is left unchanged.
            if (_report == null) return;
            if (_reportRequest == null) return;

            //=== Load the XML of the report
            //Possible reportXML formats are:
            // 1. Saved Version 0 qprint report
            // 2. Saved Version 1+ report
            // 3. Default

            if (!string.IsNullOrEmpty(_report.Request))
            {
                GenericReportRequest.xml.ReportRequest request = new GenericReportRequest.xml.ReportRequest();

                // A request that mentions the QPrint schema file is the old standalone QPrint
                // format. It is read as a QPrintRequest, and its fields are copied into the fresh
                // generic request.
                if (_report.Request.Contains("QPrintRequest.xsd"))
                {
                    UpgradeQprintRequest(RequestHelper.DeserializeRequest(_report.Request, typeof(Torrira.Reporting.QPrintRequest.xml.QPrintRequest)) as Torrira.Reporting.QPrintRequest.xml.QPrintRequest, request);
                    request.Report.Version = GenericReportRequestHelper.reportRequestVersion;
                }
                else
                {
                    // Any other XML is taken to be a generic request and deserialized directly.
                    request = RequestHelper.DeserializeRequest(_report.Request, typeof(GenericReportRequest.xml.ReportRequest)) as GenericReportRequest.xml.ReportRequest;
                }

                // A Version 0 generic request of type QPrint is deserialized a second time from
                // the same XML as a QPrintRequest. Its fields are then copied over the generic one
                // before the version is raised.
                if (request.Report.Version == 0)
                {
                    //Older versions of reportRequest saved qPrint reports as
                    //version 0. Detect these, manually upgrade them, then
                    //update the Version field. This will enable us to write
                    //arbitrary upgrade code for future changes to the method of saving reports.
                    if (request.Report.reportType == DataReport.ReportTypes.QPrint.ToString())
                    {
                        UpgradeQprintRequest(RequestHelper.DeserializeRequest(_report.Request, typeof(Torrira.Reporting.QPrintRequest.xml.QPrintRequest)) as Torrira.Reporting.QPrintRequest.xml.QPrintRequest, request);
                    }
                    request.Report.Version = GenericReportRequestHelper.reportRequestVersion;
                }

                if (request != null)
                {
                    // The loaded Report replaces the target's Report object outright; nothing from
                    // the target's previous report is kept.
                    _reportRequest.Report = request.Report;
                    // The id, name and description come from the stored row rather than the XML,
                    // since the row's columns can be changed without rewriting the XML.
                    _reportRequest.Report.id = _report.Id;

                    if (_reportRequest.Report.name != _report.Name)
                    {
                        _reportRequest.Report.name = _report.Name;
                    }//if

                    if (_reportRequest.Report.Layout.description != _report.Description)
                    {
                        _reportRequest.Report.Layout.description = _report.Description;
                    }//if

                    // Synchronize the report projects with the directory server
                    if (_reportRequest.Report.Projects != null && _reportRequest.Report.Projects.Count > 0)
                    {
                        foreach (Project reportProject in _reportRequest.Report.Projects)
                        {
                            // Project names are fetched from the directory server on each load, so
                            // a renamed project shows its current name. Project ids are cast to
                            // UInt32 for that call.
                            reportProject.name = Manager.DirectoryServerClient.GetProject((UInt32)reportProject.id).Name;
                        }
                    }
                }//if
            }
            else
            {//Just copy the fields and ignore the XML because this report didn't have a XML
                // With no stored XML, a fresh Report with its own field defaults is built from the
                // row's id, name, title and description. Unlike CreateNewReport, none of the
                // filter defaults are set.
                _reportRequest.Report = new Report();
                _reportRequest.Report.id = _report.Id;
                _reportRequest.Report.name = _report.Name;
                _reportRequest.Report.Layout.title = _report.Title;
                _reportRequest.Report.Layout.description = _report.Description;

                foreach (Torrira.Data.Reporting.Project project in _report.Projects)
                {
                    Project tempProject = _reportRequest.Report.Projects.Add(new Project());
                    tempProject.id = project.Id;

                    // The fetched name is written to the data project object as well as to the
                    // request's copy.
                    project.Name = Manager.DirectoryServerClient.GetProject((UInt32)project.Id).Name;
                    tempProject.name = project.Name;
                }//for
            }//else
        }//LoadReport



        /// <summary />
        public static ObjectGroup GetGroupByNumber(ObjectGroupCollection _groups, int _groupNumber)
        {
            foreach (ObjectGroup group in _groups)
            {
                // Returns the first group that is not deleted and has the number. A deleted group
                // keeps its number but is never returned, so a number can be reused after its
                // group has been emptied.
                if (group.deleted == false && group.number == _groupNumber) return group;
            }//foreach
            return null;
        }//GetGroupByNumber

        /// <summary />
        public static bool AddReportObjectToGroup(ReportObject _reportObject, ObjectGroup _group)
        {
            foreach (ReportObject tempObj in _group.ReportObjects)
            {
                // Adding fails when the group already holds an object with the same value. The
                // comparison is exact, with no trimming.
                if (tempObj.value == _reportObject.value) return false;
            }//foreach

            _group.ReportObjects.Add(_reportObject);
            return true;
        }

        /// <summary />
        public static ReportObject AddNewReportObjectToGroup(string _objectValue, string _objectText, ObjectGroup _group)
        {
            foreach (ReportObject tempObj in _group.ReportObjects)
            {
                // When the value is already present, the existing object is returned unchanged and
                // the new text is ignored.
                if (tempObj.value == _objectValue) return tempObj;
            }//foreach

            ReportObject reportObject = new ReportObject();
            reportObject.value = _objectValue;
            reportObject.text = _objectText;
            reportObject.valid = true;
            _group.ReportObjects.Add(reportObject);
            return reportObject;
        }

        /// <summary />
        public static ReportObject AddReportObject(string _objectValue, string _objectText, int _groupNumber, string _groupName, ObjectGroupCollection _objectGroupCollection)
        {
            return AddReportObject(_objectGroupCollection, _objectValue, _objectText, _groupNumber, _groupName);
        }

        /// <summary />
        public static ReportObject AddReportObject(ObjectGroupCollection _groupCollection, string _objectValue, string _objectText, int _groupNumber, string _groupName)
        {
            // Number 0 is reserved for totals during rendering, so only numbers of 1 or more are
            // accepted.
            if (_groupNumber <= 0) throw (new Exception("The group Number must be greater then 0 because the value 0 is used for totals during Rendering"));

            // Adds to the live group with that number, creating and appending the group first when
            // there is none. Example: adding "A" to group 3 when only groups 1 and 2 exist creates
            // group 3 holding "A".
            ObjectGroup group = GetGroupByNumber(_groupCollection, _groupNumber);
            if (group == null)
            {
                group = CreateGroup(_groupNumber, _groupName);
                _groupCollection.Add(group);
            }//if

            return AddNewReportObjectToGroup(_objectValue, _objectText, group);
        }

        /// <summary />
        public static void DeleteGroup(ObjectGroupCollection _groupCollection, ObjectGroup _group)
        {
            // Removes the group object from the collection outright, without setting its deleted
            // flag, and leaves the other group numbers as they are.
            _groupCollection.Remove(_group);
        }

        /// <summary />
        public static ObjectGroup CreateGroup(int _groupNumber, string _groupName)
        {
            // A new group starts valid and not deleted, with value 0 and no objects.
            if (_groupNumber <= 0) throw (new Exception("The group Number must be greater then 0 because the value 0 is used for totals during Rendering"));

            ObjectGroup group = new ObjectGroup();
            group.number = _groupNumber;
            group.name = _groupName;
            group.value = 0;
            group.valid = true;
            group.deleted = false;
            return group;
        }

        /// <summary />
        public static ReportObject GetObjectInGroup(string _reportObjectValue, ObjectGroup _group)
        {
            foreach (ReportObject reportObject in _group.ReportObjects)
            {
                // Both sides are trimmed before comparing, so " 42" finds an object stored as
                // "42".
                if (reportObject.value.Trim() == _reportObjectValue.Trim())
                {
                    return reportObject;
                }//if
            }//for
            return null;
        }

        /// <summary />
        public static bool RemoveReportObjectFromGroup(string _reportObjectValue, ObjectGroup _group)
        {
            // A null group counts as nothing removed.
            if (_group == null) return false;

            //Find the reportObject in the group
            ReportObject reportObject = GetObjectInGroup(_reportObjectValue, _group);

            if (reportObject != null)
            {
                _group.ReportObjects.Remove(reportObject);

                // A group left with no objects is flagged deleted rather than removed. Lookups by
                // number skip it from then on, and renumbering discards it.
                if (_group.ReportObjects.Count == 0) _group.deleted = true;
                return true;
            }//if
            return false;
        }

        /// <summary />
        public static void MoveObjectsToGroup(Dictionary<string, int> _objectValues, ObjectGroup _destGroup, ObjectGroupCollection _destGroupCollection)
        {
            // Each key is an object value and its entry is the number of the group the object is
            // in now.
            foreach (string attibut in _objectValues.Keys)
            {
                ObjectGroup sourceGroup = GetGroupByNumber(_destGroupCollection, _objectValues[attibut]);
                ReportObject objectToMove = GetObjectInGroup(attibut, sourceGroup);
                if (objectToMove != null)
                {
                    // The object is added to the destination first and taken from its source only
                    // when that succeeds. When the destination already holds the value, the object
                    // stays in its source. Moving a group's last object marks that source group
                    // deleted.
                    if (AddReportObjectToGroup(objectToMove, _destGroup))
                        RemoveReportObjectFromGroup(attibut, sourceGroup);
                }//if
            }//foreach
        }//MoveObjectsToGroup

        /// <summary />
        /// <param name="_groupToValidate"></param>
        /// <param name="_filteredAttibut"></param>
        public static void ValidateReportGroup(ObjectGroupCollection _groupToValidate, Dictionary<string, string> _filteredAttibut)
        {
            //First put in a list only the group that are not deleted
            List<ObjectGroup> groups = new List<ObjectGroup>();
            // Live groups are marked valid and collected in their current order; deleted groups
            // are dropped for good by the Clear below.
            foreach (ObjectGroup fltrGroup in _groupToValidate)
            {
                if (fltrGroup.deleted == false)
                {
                    fltrGroup.valid = true;
                    groups.Add(fltrGroup);
                }//if
            }//foreach

            // Remove all the group
            _groupToValidate.Clear();

            //Then re-add once the best group (without hole in the numbering) and validate the objects
            int number = 1;
            // Groups are numbered 1, 2, 3 in collection order, whatever numbers they had. Example:
            // live groups numbered 2 and 5 after a deleted group 1 become 1 and 2.
            foreach (ObjectGroup group in groups)
            {
                group.number = number;
                _groupToValidate.Add(group);

                foreach (ReportObject reportObject in group.ReportObjects)
                {
                    // An object is valid only when its trimmed value is a key of the
                    // accepted-values dictionary; a null dictionary marks every object invalid.
                    // Example: keys {"7","9"} leave "7 " valid and "8" invalid.
                    if (_filteredAttibut != null && _filteredAttibut.ContainsKey(reportObject.value.Trim()))
                        reportObject.valid = true;
                    else
                        reportObject.valid = false;
                }//foreach

                number++;
            }//foreach
        }//ValidateReportGroup

        /// <summary />
        public static int GetNextGroupNumber(ObjectGroupCollection _groupCollection)
        {
            // Returns one more than the highest live number, ignoring gaps and deleted groups.
            // Example: live 1 and 3 with deleted 5 gives 4; an empty collection gives 1.
            int groupNumber = 0;
            foreach (ObjectGroup group in _groupCollection)
            {
                if (group.deleted == false)
                {
                    if (group.number > groupNumber) groupNumber = group.number;
                }
            }//foreach

            return groupNumber + 1;
        }

        /// <summary />
        public static int GetAvailableGroupNumber(ObjectGroupCollection _groupCollection)
        {
            // Returns the smallest number from 1 up that no live group uses, filling gaps.
            // Example: live 1 and 3 gives 2; an empty collection gives 1. Each candidate rescans
            // the whole collection.
            int groupNumber = 1;
            while (true)
            {
                bool numberFound = false;
                foreach (ObjectGroup group in _groupCollection)
                {
                    if (group.deleted == false)
                    {
                        if (group.number == groupNumber) numberFound = true;
                    }
                }//foreach
                if (numberFound == false) break;
                groupNumber++;
            }//while

            return groupNumber;
        }

        /// <summary />
        public static void RecalculateGroupNumbers(ObjectGroupCollection _groupCollection)
        {
            // Sorting is by current number, and SortedList.Add throws ArgumentException when two
            // live groups share a number.
            SortedList<int, ObjectGroup> sortedGroups = new SortedList<int, ObjectGroup>();
            foreach (ObjectGroup group in _groupCollection)
            {
                if (!group.deleted) sortedGroups.Add(group.number, group);
            }//foreach

            int number = 1;
            // Only the numbers change: they become 1, 2, 3 in ascending order of their old values,
            // for example 2, 5 and 9 become 1, 2 and 3. Collection order is unchanged, and deleted
            // groups keep their old numbers.
            foreach (ObjectGroup group in sortedGroups.Values)
            {
                group.number = number;
                number++;
            }//foreach
        }//RecalculateGroupNumbers

        /// <summary />
        public static void UpgradeQprintRequest(Torrira.Reporting.QPrintRequest.xml.QPrintRequest _tempQPrintReportRequest, GenericReportRequest.xml.ReportRequest _tempReportRequest)
        {

            // Copies an old standalone QPrint request into a generic request. It only writes to
            // the target, so fields not set here keep whatever the target already had.
            _tempReportRequest.Report.id = _tempQPrintReportRequest.id;
            _tempReportRequest.Report.name = _tempQPrintReportRequest.name;
            _tempReportRequest.Report.reportType = (DataReport.ReportTypes.QPrint).ToString();
            // The QPrint language code sets both the layout data language and the QPrint
            // additional options further down.
            _tempReportRequest.Report.Layout.dataLanguage = _tempQPrintReportRequest.AdditionalOptions.languageCode;

            //htmlOption
            if (_tempQPrintReportRequest.AdditionalOptions.htmlOption == Torrira.Reporting.QPrintRequest.xml.HTMLOption.KeepText)
            {
                // Each of the three HTML options maps to the option of the same name; any other
                // value leaves the target's option as it was.
                _tempReportRequest.Report.Layout.htmlOption = GenericReportRequest.xml.HTMLOption.KeepText;
            }
            else if (_tempQPrintReportRequest.AdditionalOptions.htmlOption == Torrira.Reporting.QPrintRequest.xml.HTMLOption.ConvertHTML)
            {
                _tempReportRequest.Report.Layout.htmlOption = (GenericReportRequest.xml.HTMLOption.ConvertHTML);
            }
            else if (_tempQPrintReportRequest.AdditionalOptions.htmlOption == Torrira.Reporting.QPrintRequest.xml.HTMLOption.RemoveHTML)
            {
                _tempReportRequest.Report.Layout.htmlOption = (GenericReportRequest.xml.HTMLOption.RemoveHTML);
            }

            _tempReportRequest.Report.CaseFilter.equationFilter = _tempQPrintReportRequest.AdditionalOptions.caseFilter;
            // The case status defaults to All. "Completed" respondents map to Completed and
            // "Touched" respondents map to Used.
            _tempReportRequest.Report.CaseFilter.caseStatus = caseFilterStatus.All;

            if (_tempQPrintReportRequest.Statistics.respondents == Torrira.Reporting.QPrintRequest.xml.Respondents.Completed)
            {
                _tempReportRequest.Report.CaseFilter.caseStatus = caseFilterStatus.Completed;
            }
            else if (_tempQPrintReportRequest.Statistics.respondents == Torrira.Reporting.QPrintRequest.xml.Respondents.Touched)
            {
                _tempReportRequest.Report.CaseFilter.caseStatus = caseFilterStatus.Used;
            }

            _tempReportRequest.Report.CaseFilter.LastCallFilter.dateFilterType = dateFilterType.All;

            //project
            _tempReportRequest.Report.Projects.ProjectCollection.Add();
            // The project is written to index 0, so the project filled is the first in the
            // collection. With a fresh request that is the one just added.
            _tempReportRequest.Report.Projects.ProjectCollection[0].id = _tempQPrintReportRequest.projectId;
            _tempReportRequest.Report.Projects.ProjectCollection[0].name = _tempQPrintReportRequest.projectName;

            //qprintrequest            
            _tempReportRequest.Report.QPrintRequest.questionnaireID = _tempQPrintReportRequest.questionnaireID;

            //qprintrequest AdditionalOptions            
            _tempReportRequest.Report.QPrintRequest.AdditionalOptions.languageCode = _tempQPrintReportRequest.AdditionalOptions.languageCode;
            _tempReportRequest.Report.QPrintRequest.AdditionalOptions.matrixLines = _tempQPrintReportRequest.AdditionalOptions.matrixLines;
            _tempReportRequest.Report.QPrintRequest.AdditionalOptions.printScreens = _tempQPrintReportRequest.AdditionalOptions.printScreens;
            _tempReportRequest.Report.QPrintRequest.AdditionalOptions.replaceINT = _tempQPrintReportRequest.AdditionalOptions.replaceINT;
            _tempReportRequest.Report.QPrintRequest.AdditionalOptions.respondentBase = _tempQPrintReportRequest.AdditionalOptions.respondentBase;

            //qprintrequest Options            
            foreach (Torrira.Reporting.QPrintRequest.xml.Option option in _tempQPrintReportRequest.Options.ChoiceOptions.OptionCollection)
            {
                // Only option names are carried over; each becomes a new generic Option appended
                // to the target list.
                Option tempOption = new Option();
                tempOption.name = option.name;

                _tempReportRequest.Report.QPrintRequest.Options.ChoiceOptions.Add(tempOption);
            }//foreach

            foreach (Torrira.Reporting.QPrintRequest.xml.Option option in _tempQPrintReportRequest.Options.QuestionOptions.OptionCollection)
            {
                Option tempOption = new Option();
                tempOption.name = option.name;

                _tempReportRequest.Report.QPrintRequest.Options.QuestionOptions.Add(tempOption);
            }//foreach

            //qprintrequest statistics            
            foreach (Torrira.Reporting.QPrintRequest.xml.Statistic statistic in _tempQPrintReportRequest.Statistics.StatisticCollection)
            {
                // Statistics are likewise copied by name only, appended after any already in the
                // target.
                Statistic tempStatistic = new Statistic();
                tempStatistic.name = statistic.name;

                _tempReportRequest.Report.QPrintRequest.Statistics.Add(tempStatistic);
            }//foreach

            //qprintrequest QPQuestions You have to copy all the questions in the case of a selection "all" to be deserialized
            //under the server, otherwise it would break the code everywhere it tries to access the list            
            if (_tempQPrintReportRequest.Questions.selection == Torrira.Reporting.QPrintRequest.xml.QuestionsSelection.All)
            {
                // With All or Logical selection only the mode is copied. Only a List selection
                // copies question aliases.
                _tempReportRequest.Report.QPrintRequest.QPQuestions.selection = QuestionsSelection.All;
            }
            else if (_tempQPrintReportRequest.Questions.selection == Torrira.Reporting.QPrintRequest.xml.QuestionsSelection.Logical)
            {
                _tempReportRequest.Report.QPrintRequest.QPQuestions.selection = (QuestionsSelection.Logical);
            }
            else
            {
                _tempReportRequest.Report.QPrintRequest.QPQuestions.selection = (QuestionsSelection.List);
                foreach (Torrira.Reporting.QPrintRequest.xml.Question question in _tempQPrintReportRequest.Questions.QuestionCollection)
                {
                    QPQuestion tempQuestion = new QPQuestion();
                    tempQuestion.alias = question.alias;
                    _tempReportRequest.Report.QPrintRequest.QPQuestions.Add(tempQuestion);
                }//foreach
            }//else

            //qprintrequest Statistics  
            if (_tempQPrintReportRequest.Statistics.elements == Torrira.Reporting.QPrintRequest.xml.Elements.CodesOnly)
                _tempReportRequest.Report.QPrintRequest.Statistics.elements = Elements.CodesOnly;
            else if (_tempQPrintReportRequest.Statistics.elements == Torrira.Reporting.QPrintRequest.xml.Elements.All)
                _tempReportRequest.Report.QPrintRequest.Statistics.elements = Elements.All;

            //This information does not exist in a qp request, so have this info to the default
            //choose all the interviewer by default because for a quick print you don't need to change this filter            
            _tempReportRequest.Report.InterviewersFilter.includeAll = true;
        }

        /// <summary>
        /// Adds to the report's interviewer groups through the Report overload below, creating the
        /// group when needed.
        /// </summary>
        public static ReportObject AddInterviewer(string _objectValue, string _objectText, int _groupNumber, string _groupName, Report _report)
        {
            return AddReportObject(_objectValue, _objectText, _groupNumber, _groupName, _report);
        }

        /// <summary>
        /// Same rules as the collection overload, but the target is the report's interviewer group
        /// collection.
        /// </summary>
        public static ReportObject AddReportObject(string _objectValue, string _objectText, int _groupNumber, string _groupName, Report _report)
        {
            if (_groupNumber <= 0) throw (new Exception("The group Number must be greater then 0 because the value 0 is used for totals during Rendering"));

            ObjectGroup group = GetInterviewerGroupByNumber(_groupNumber, _report);
            if (group == null)
            {
                ObjectGroupCollection groupCollection = _report.InterviewersGroups.GroupCollection;

                group = CreateGroup(_groupNumber, _groupName);
                groupCollection.Add(group);
            }//if

            return AddNewReportObjectToGroup(_objectValue, _objectText, group);
        }

        /// <summary>
        /// Same rules as for interviewers, but the group is looked up in and created in the
        /// report's date groups.
        /// </summary>
        public static ReportObject AddDateReportObject(string _objectValue, string _objectText, int _groupNumber, string _groupName, Report _report)
        {
            if (_groupNumber <= 0) throw (new Exception("The group Number must be greater then 0 because the value 0 is used for totals during Rendering"));

            ObjectGroup group = GetDateGroupByNumber(_groupNumber, _report);
            if (group == null)
            {
                ObjectGroupCollection groupCollection = _report.DateGroups.GroupCollection;

                group = CreateGroup(_groupNumber, _groupName);
                groupCollection.Add(group);
            }//if

            return AddNewReportObjectToGroup(_objectValue, _objectText, group);
        }

        /// <summary>
        /// Same rules again for time slices; the lookup uses the GetGroupByNumber overload that
        /// takes the number first.
        /// </summary>
        public static ReportObject AddTimeSliceReportObject(string _objectValue, string _objectText, int _groupNumber, string _groupName, Report _report)
        {
            if (_groupNumber <= 0) throw (new Exception("The group Number must be greater then 0 because the value 0 is used for totals during Rendering"));

            ObjectGroup group = GetGroupByNumber(_groupNumber, _report.TimeSliceGroups.GroupCollection);
            if (group == null)
            {
                ObjectGroupCollection groupCollection = _report.TimeSliceGroups.GroupCollection;

                group = CreateGroup(_groupNumber, _groupName);
                groupCollection.Add(group);
            }//if

            return AddNewReportObjectToGroup(_objectValue, _objectText, group);
        }

        /// <summary>
        /// First live interviewer group with the number, or null. Deleted groups are skipped
        /// exactly as in GetGroupByNumber.
        /// </summary>
        public static ObjectGroup GetInterviewerGroupByNumber(int _groupNumber, Report _report)
        {
            foreach (ObjectGroup group in _report.InterviewersGroups.GroupCollection)
            {
                if (group.deleted == false && group.number == _groupNumber) return group;
            }//foreach
            return null;
        }//GetInterviewerGroupByNumber

        /// <summary>
        /// First live date group with the number, or null.
        /// </summary>
        public static ObjectGroup GetDateGroupByNumber(int _groupNumber, Report _report)
        {
            foreach (ObjectGroup group in _report.DateGroups.GroupCollection)
            {
                if (group.deleted == false && group.number == _groupNumber) return group;
            }//foreach
            return null;
        }//GetDateGroupByNumber

        /// <summary>
        /// Same lookup as the overload taking the collection first, with the arguments in the other
        /// order.
        /// </summary>
        public static ObjectGroup GetGroupByNumber(int _groupNumber, ObjectGroupCollection _groups)
        {
            foreach (ObjectGroup group in _groups)
            {
                if (group.deleted == false && group.number == _groupNumber) return group;
            }//foreach
            return null;
        }//GetGroupByNumber

        /// <summary>
        /// Renumbers the report's interviewer groups and marks each interviewer valid or invalid
        /// against the accepted agent ids.
        /// </summary>
        public static void ValidateInterviewerSelection(GenericReportRequest.xml.ReportRequest _reportRequest, Dictionary<string, string> _filteredAgents)
        {
            ValidateReportGroup(_reportRequest.Report.InterviewersGroups, _filteredAgents);
        }

        private static void ValidateReportGroup(ReportGroups _groupToValidate, Dictionary<string, string> _filteredAttibut)
        {
            //First put in a list only the group that are not deleted
            List<ObjectGroup> groups = new List<ObjectGroup>();
            // Unlike the public ObjectGroupCollection overload, this version does not reset the
            // groups' own valid flags.
            foreach (ObjectGroup fltrGroup in _groupToValidate)
            {
                if (fltrGroup.deleted == false) groups.Add(fltrGroup);
            }//foreach

            _groupToValidate.Clear();

            //Then re-add once the best group (without hole in the numbering) and validate the objects
            int number = 1;
            foreach (ObjectGroup group in groups)
            {
                group.number = number;
                _groupToValidate.Add(group);

                foreach (ReportObject reportObject in group.ReportObjects)
                {
                    // Values are matched against the dictionary keys without trimming here, so "7
                    // " would not match a key "7".
                    if (_filteredAttibut != null && _filteredAttibut.ContainsKey(reportObject.value))
                        reportObject.valid = true;
                    else
                        reportObject.valid = false;
                }//foreach

                number++;
            }//foreach
        }//ValidateReportGroup

        /// <summary>
        /// Accepting values means taking them off the numeric and alphanumeric filtered-out lists;
        /// the filters are then assigned back to the report.
        /// </summary>
        public static void AddInterviewerFilterAcceptedValues(List<string> _values, GenericReportRequest.xml.ReportRequest _reportRequest)
        {
            //Keep in the list only the selected values
            _reportRequest.Report.InterviewersFilter =  RemoveValuesFromFilteredOutList(_values, _reportRequest);
            _reportRequest.Report.InterviewersAlphanumericFilter = RemoveValuesFromFilteredOutAlphanumericList(_values, _reportRequest);

        }//AddInterviewerFilterAcceptedValues

        private static InterviewersFilter RemoveValuesFromFilteredOutList(List<string> _values, GenericReportRequest.xml.ReportRequest _reportRequest)
        {
            //We remove the value from the filteredOut list instead of adding the value into the accept list becasue
            //like that we keep the newly created interviewerID created by the user            
            foreach(string value in _values)
            {
                // Each value removes at most one entry, the first whose numeric id equals it.
                // Every value must parse as an int, otherwise int.Parse throws before the
                // alphanumeric list is touched.
                for(int i=0; i < _reportRequest.Report.InterviewersFilter.InterviewerCollection.Count ; i++)
                {
                    if (_reportRequest.Report.InterviewersFilter.InterviewerCollection[i].id == int.Parse(value))                    
                    {
                        _reportRequest.Report.InterviewersFilter.InterviewerCollection.RemoveAt(i);
                        break;
                    }//if
                }//for
            }//foreach
            return _reportRequest.Report.InterviewersFilter;
        }//RemoveValuesFromFilteredOutList


        private static InterviewersAlphanumericFilter RemoveValuesFromFilteredOutAlphanumericList(List<string> _values, GenericReportRequest.xml.ReportRequest _reportRequest)
        {
            //We remove the value from the filteredOut list instead of adding the value into the accept list becasue
            //like that we keep the newly created interviewerID created by the user            
            foreach (string value in _values)
            {
                for (int i = 0; i < _reportRequest.Report.InterviewersAlphanumericFilter.InterviewerAlphanumericCollection.Count; i++)
                {
                    // Alphanumeric ids are compared as exact strings, and only the first match for
                    // each value is removed.
                    if (_reportRequest.Report.InterviewersAlphanumericFilter.InterviewerAlphanumericCollection[i].id == value)
                    {
                        _reportRequest.Report.InterviewersAlphanumericFilter.InterviewerAlphanumericCollection.RemoveAt(i);
                        break;
                    }//if
                }//for
            }//foreach
            return _reportRequest.Report.InterviewersAlphanumericFilter;
        }//RemoveValuesFromFilteredOutAlphanumericList

        public static void RemoveInterviewerFilterAcceptedValues(List<string> _values, GenericReportRequest.xml.ReportRequest _reportRequest)
        {
        }//RemoveInterviewerFilterAcceptedValues

        private static InterviewersFilter AddValuesToFilteredOutList(List<string> _values, GenericReportRequest.xml.ReportRequest _reportRequest)
        {
            return _reportRequest.Report.InterviewersFilter;
        }//AddValuesToFilteredOutList

        public static int GetInterviewerNumberFromName(string _name,Report _report)
        {
            foreach(ObjectGroup group in _report.InterviewersGroups.GroupCollection)
            {
                // Returns the number of the first live interviewer group with exactly this name.
                // Because group numbers are always 1 or more, the -1 returned when nothing matches
                // cannot be mistaken for a group.
                if (group.name == _name && group.deleted == false)
                {
                    return group.number;    
                }//if
            }//foreach

            return -1;
        }//GetInterviewerNumberFromName

        public static ReportObject AddDate(string _objectValue, string _objectText, int _groupNumber, string _groupName, Report _report)
        {
            // Adds to the report's date groups, creating the group when needed.
            return AddDateReportObject(_objectValue, _objectText, _groupNumber, _groupName, _report);
        }

        public static void DeleteDateGroup(Report _report, ObjectGroup _group)
        {
            // Removes the date group outright and leaves the remaining numbers as they are;
            // RenumberReportGroup closes any gap.
            _report.DateGroups.Remove(_group);
        }

        public static void DeleteTimeGroup(Report _report, ObjectGroup _group)
        {
            // Removes the time-slice group outright, with the same effect on numbering as for date
            // groups.
            _report.TimeSliceGroups.Remove(_group);
        }

        public static void RenumberReportGroup(ReportGroups _groupToValidate)
        {
            //First put in a list only the group that are not deleted
            List<ObjectGroup> groups = new List<ObjectGroup>();
            // Deleted groups are collected out and then dropped by the Clear below.
            foreach (ObjectGroup fltrGroup in _groupToValidate)
            {
                if (fltrGroup.deleted == false) groups.Add(fltrGroup);
            }//foreach

            _groupToValidate.Clear();

            //Then re-add once the best group (without hole in the numbering)
            int number = 1;
            // Live groups are numbered 1, 2, 3 in collection order without touching their objects.
            // Example: groups 1, 3 and 4 become 1, 2 and 3.
            foreach (ObjectGroup group in groups)
            {
                group.number = number;
                _groupToValidate.Add(group);
                number++;
            }//foreach
        }

        public static void AddDateTimeFilter(string _startDateFilter, string _endDateFilter, string _startTimeFilter, string _endTimeFilter, Report _report)
        {
            // The date and time bounds are stored as given strings, with no parsing or ordering
            // check here.
            _report.DateFilter.startDate = _startDateFilter;
            _report.DateFilter.endDate = _endDateFilter;

            _report.TimeFilter.startTime = _startTimeFilter;
            _report.TimeFilter.endTime = _endTimeFilter;
        }

        public static ReportObject AddTimeSlice(string _objectValue, string _objectText, int _groupNumber, string _groupName, Report _report)
        {
            // Adds to the report's time-slice groups, creating the group when needed.
            return AddTimeSliceReportObject(_objectValue, _objectText, _groupNumber, _groupName, _report);
        }
    }
}
