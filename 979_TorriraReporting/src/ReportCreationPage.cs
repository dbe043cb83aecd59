using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Web.UI;
using System.Web.UI.WebControls;

using Telerik.Web.UI;

using Torrira.Data.Reporting;
using Torrira.Service;
using Torrira.Reporting.DataSource;
using Torrira.Reporting.ReportRenderer;
using Torrira.Reporting.ReportRequest.xml;
using Syncfusion.XlsIO;
using ObjectType = Torrira.Data.Reporting.ObjectType;
using ObjectGroup = Torrira.Reporting.ReportRequest.xml.ObjectGroup;
using ObjectGroupCollection = Torrira.Reporting.ReportRequest.xml.ObjectGroupCollection;
using ReportObject = Torrira.Reporting.ReportRequest.xml.ReportObject;
using Project = Torrira.Reporting.ReportRequest.xml.Project;
using ProjectCollection = Torrira.Reporting.ReportRequest.xml.ProjectCollection;

namespace Torrira.Reporting
{
    public class ReportCreationPage : ReportingBasePage
    {
        #region IDs
        public static string GroupNodePrefix = "OG:";
        public static string ObjectNodePrefix = "O:";
        public static string StatisticNodePrefix = "S:";
        public static string StatisticTotalNodePrefix = "TS:";
        public static string QuestionStatisticNodePrefix = "QS:";
        public static string CustomStatisticNodePrefix = "CS:";
        #endregion

        public ReportCreationPage()
            : base() { }

        /// <summary>
        /// This method provides a hookup to change the view state persister. Put this in a ReportCreationPage when you need to use another type of persistency.
        /// To do this, return a SessionPageStatePersister, a CentralizedPageStatePersister, a HiddenFieldPageStatePersister or an annother persister.
        /// Here, we return a HiddenFieldPageStatePersister when StoreViewStateInSession is on false in the web.config
        /// </summary>
        protected override PageStatePersister PageStatePersister
        {
            get
            {
                if (((IConfiguration)ConfigService.Instance).GetBoolean("StoreViewStateInSession", true))
                {
                    return new SessionPageStatePersister(this);
                }
                else
                {
                    return new HiddenFieldPageStatePersister(this);
                }
            }
        }

        public virtual bool OnBeforeSaveReport(Torrira.Reporting.ReportRequest.xml.ReportRequest _reportRequest)
        {
            return true;
        }

        #region Properties

        protected virtual ObjectType.Types CurrentObjectTypeSelection
        {
            get { throw new Exception("You must override this method to use it!"); }
        }

        protected virtual ObjectGroupCollection CurrentGroupContainer
        {
            get { throw new Exception("You must override this method to use it!"); }
        }

        /// <summary>
        /// Returns the index of a RadGrid column. Use this only when you can't use FindByUniqueName or FindByDataField.
        /// </summary>
        /// <param name="_colName">Column UniqueName</param>
        /// <param name="_grid">Grid containing the column</param>
        /// <returns></returns>
        protected int GetColumnIndex(String _colName, RadGrid _grid)
        {
            return _grid.Columns.FindByUniqueName(_colName).OrderIndex;
        }

        /// <summary>
        /// Index of the column containing the Id field.
        /// </summary>
        protected virtual int FilteredIdColumnIndex
        {
            get { throw new Exception("You must override this method to use it!"); }
        }
        #endregion

        #region Useful methods
        /// <summary>
        /// Returns the destination group number for a ReportObject transfer.
        /// If none is specified, a new group is created.
        /// </summary>
        /// <returns></returns>
        protected List<int> GetDestinationGroupNumbers()
        {
            ReportLog.Logger.Trace("ReportCreationPage.GetDestinationGroupNumbers");
            DateTime startTime = DateTime.Now;

            if (SessionInformation.CurrentDestinationGroups.Count > 0)
            {
                ReportLog.Logger.Trace("ReportCreationPage.GetDestinationGroupNumbers duration: " + Manager.GetEllapsedTimeString(startTime));
                return SessionInformation.CurrentDestinationGroups;
            }

            List<int> _groups = new List<int>();
            _groups.Add(GetNextGroupNumber());
            ReportLog.Logger.Trace("ReportCreationPage.GetDestinationGroupNumbers duration: " + Manager.GetEllapsedTimeString(startTime));
            return _groups;
        }

        /// <summary>
        /// Retrieve the next unique group number in the report
        /// </summary>
        /// <returns>The group number</returns>
        protected int GetNextGroupNumber()
        {
            ReportLog.Logger.Trace("ReportCreationPage.GetNextGroupNumber");
            DateTime startTime = DateTime.Now;

            int _groupNumber = 0;
            foreach (ObjectGroup _group in CurrentGroupContainer)
            {
                if (!_group.deleted && _group.number > _groupNumber)
                {
                    _groupNumber = _group.number;
                }
            }

            ReportLog.Logger.Trace("ReportCreationPage.GetNextGroupNumber duration: " + Manager.GetEllapsedTimeString(startTime));
            return _groupNumber + 1;
        }

        protected virtual int GetNextGroupNumber(ObjectType.Types _objectType)
        {
            throw new Exception("You need to override this methode in your page to use it.");
        }

        /// <summary>
        /// Returns the object reference for a specific object within a specific group.
        /// </summary>
        /// <param name="_groupNumber">Destination group number.</param>
        /// <param name="_objectValue">Object Value.</param>
        /// <returns>The proper Report Object.</returns>
        protected ReportObject GetReportObject(int _groupNumber, string _objectValue)
        {
            ReportLog.Logger.Trace("ReportCreationPage.GetReportObject");
            DateTime startTime = DateTime.Now;

            foreach (ObjectGroup _group in CurrentGroupContainer)
            {
                if (_group.number == _groupNumber)
                {
                    foreach (ReportObject _obj in _group.ReportObjects)
                    {
                        if (_obj.value == _objectValue)
                        {
                            return _obj;
                        }
                    }
                }
            }
            ReportLog.Logger.Trace("ReportCreationPage.GetReportObject duration: " + Manager.GetEllapsedTimeString(startTime));
            return null;
        }

        /// <summary>
        /// Used to recalculate group numbers according to the last action made by the user.
        /// If, for exemple, user removes a group, then there are gaps in return.
        /// This method fill those gaps to keep the numbers sequencial. The new order remains firmly established on screen.
        /// </summary>
        protected void RecalculateGroupNumbers()
        {
            ReportLog.Logger.Trace("ReportCreationPage.RecalculateGroupNumbers");
            DateTime startTime = DateTime.Now;

            SortedList<int, ObjectGroup> _sortedGroups = new SortedList<int, ObjectGroup>();
            foreach (ObjectGroup _group in CurrentGroupContainer)
            {
                if (!_group.deleted)
                {
                    _sortedGroups.Add(_group.number, _group);
                }
            }

            int _recalculatedValue = 1;
            foreach (ObjectGroup _group in _sortedGroups.Values)
            {
                _group.number = _recalculatedValue;
                _recalculatedValue++;
            }
            ReportLog.Logger.Trace("ReportCreationPage.RecalculateGroupNumbers duration: " + Manager.GetEllapsedTimeString(startTime));
        }
        #endregion

        #region Groupings
        /// <summary>
        /// Move selected items from the from the left grid (unassigned objects) to the destination group.
        /// If _destinationGroupNumber = -1, one needs to be created.
        /// </summary>
        /// <param name="_destinationGroupNumber">Number of the destination group</param>
        /// <param name="_selectedItems">List of grid's selected items</param>
        protected void GroupReportObjects(
            int _destinationGroupNumber,
            GridItemCollection _selectedItems)
        {
            ReportLog.Logger.Trace("ReportCreationPage.GroupReportObjects");
            DateTime startTime = DateTime.Now;

            //Get a reference to the group
            ObjectGroup _group = null;
            foreach (ObjectGroup _aGroup in CurrentGroupContainer)
            {
                if (_aGroup.number == _destinationGroupNumber)
                {
                    _group = _aGroup;
                    break;
                }
            }

            //build a list of ObjectId to assign
            Dictionary<string, int> _objectsToMove = new Dictionary<string, int>();
            foreach (GridItem _item in _selectedItems)
            {
                _objectsToMove.Add(_item.Cells[FilteredIdColumnIndex].Text, int.Parse(_item.Cells[FilteredIdColumnIndex].Text));
            }

            //Move the selected objects to the group
            ReportRequesteHelper.MoveObjectsToGroup(CurrentObjectTypeSelection, _objectsToMove, _group, SessionInformation.CurrentReportRequest.Report);
            RecalculateGroupNumbers();
            ReportLog.Logger.Trace("ReportCreationPage.GroupReportObjects duration: " + Manager.GetEllapsedTimeString(startTime));
        }

        /// <summary>
        /// Move selected items (Objects or Statistics) from the from one node to another.
        /// </summary>
        /// <param name="_destNode">The new location of the node</param>
        /// <param name="_selectedItems">List of the selected nodes to move</param>
        protected void MoveReportObjects(
            RadTreeNode _destNode,
            ArrayList _selectedItems)
        {
            ReportLog.Logger.Trace("ReportCreationPage.MoveReportObjects");
            DateTime startTime = DateTime.Now;

            //**** Objects ****
            if (_destNode == null || !_destNode.Value.StartsWith(GroupNodePrefix))
            {
                return;
            }

            if (_selectedItems.Count == 0)
            {
                return;
            }

            int _groupNumber = int.Parse(GetGroupNodeId(_destNode.Value));
            ObjectGroup _group = ReportRequesteHelper.GetGroupByNumber(CurrentObjectTypeSelection, _groupNumber, SessionInformation.CurrentReportRequest.Report);

            //Build the objects list to move
            Dictionary<string, int> _objectsToMove = new Dictionary<string, int>();
            foreach (RadTreeNode _node in _selectedItems)
            {
                if (_node.Category == "Object")
                {
                    //it is only the object node that we want, not every child
                    //that is, only childnodes of a grouping node.
                    string _objectValue = GetObjectNodeId(_node.Value);
                    if (!_objectsToMove.ContainsKey(_objectValue))
                    {
                        _objectsToMove.Add(_objectValue, int.Parse(GetGroupNodeId(_node.ParentNode.Value)));
                    }
                }
            }

            //Move the selected objects to the proper group (down to the Report Object level)
            ReportRequesteHelper.MoveObjectsToGroup(CurrentObjectTypeSelection, _objectsToMove, _group, SessionInformation.CurrentReportRequest.Report);

            //**** Statistics ****/
            //build a list of StatisticsId to assign
            Dictionary<int, int> _statisticsToMove = new Dictionary<int, int>();
            foreach (RadTreeNode _node in _selectedItems)
            {
                if (_node.Category == "Statistic")
                {
                    string _statisticNodeValue = _node.Value;
                    int _statisticValue = GetStatisticNodeId(_statisticNodeValue);
                    int _groupValue = int.Parse(GetGroupNodeId(_node.ParentNode.Value));
                    if (!_statisticsToMove.ContainsKey(_statisticValue))
                    {
                        _statisticsToMove.Add(_statisticValue, _groupValue);
                    }
                }
            }

            //Move the selected statistics to the proper group (down to the Report Object level)
            ReportRequesteHelper.MoveStatisticsToGroup(_statisticsToMove, _group, SessionInformation.CurrentReportRequest.Report);

            //Recalculate group numbers
            RecalculateGroupNumbers();
            ReportLog.Logger.Trace("ReportCreationPage.MoveReportObjects duration: " + Manager.GetEllapsedTimeString(startTime));
        }

        /// <summary>
        /// Add a report object to a destination group.
        /// </summary>
        /// <param name="_destinationGroupNumber"></param>
        /// <param name="_value"></param>
        /// <param name="_text"></param>
        /// <param name="_projectId"></param>
        protected void AddSelectedObject(
            int _destinationGroupNumber,
            string _value,
            string _text,
            int _projectId)
        {
        }
        #endregion

        #region Static methods
        /** Get the object node id from a value **/
        public static string GetObjectNodeId(string _value)
        {
            return _value.Substring(ObjectNodePrefix.Length, _value.IndexOf("_") - ObjectNodePrefix.Length).Trim();
        }

        /** Get the custom statistic node id from a value **/
        public static string GetStatisticCustomNodeId(string _value)
        {
            return _value.Substring(StatisticTotalNodePrefix.Length, _value.IndexOf("_") - StatisticTotalNodePrefix.Length).Trim();
        }

        /** Get the statistic node id from a value **/
        public static int GetStatisticNodeId(string _value)
        {
            return int.Parse(_value.Substring(StatisticNodePrefix.Length, _value.IndexOf("_") - StatisticNodePrefix.Length).Trim());
        }

        public static int GetQuestionStatisticNodeId(string _value)
        {
            return int.Parse(_value.Substring(QuestionStatisticNodePrefix.Length, _value.IndexOf("_") - QuestionStatisticNodePrefix.Length).Trim());
        }

        /** Get the group node id from a value **/
        public static string GetGroupNodeId(string _value)
        {
            return _value.Substring(GroupNodePrefix.Length);
        }
        #endregion

        #region Generating report
        /// <summary>
        /// Generation of report as excel format
        /// </summary>
        /// <returns></returns>
        public static IWorkbook GenerateExcelReport()
        {
            ReportLog.Logger.Trace("ReportCreationPage.GenerateExcelReport");
            DateTime startTime = DateTime.Now;

            string _xml = RequestHelper.SerializeRequest(SessionInformation.CurrentReportRequest);
            ReportLog.Logger.Trace(_xml);

            try
            {
                Manager.ObjectCachingEnabled = false;

                ReportRequest.xml.ReportRequest _reportRequest = null;
                DateTime _startTime = DateTime.Now;
                ReportLog.Logger.Trace(string.Format("Start Execution for User: {0} UserId: {1} Timezone: {2} Report Type: {3}", SessionInformation.CurrentUser, SessionInformation.CurrentUserID.ToString(), SessionInformation.CurrentTimeZoneId.ToString(), "Productivity (Excel)"));
                //Some error accurs when we are using many threads while generating report
                lock (SessionInformation.CurrentReportRequest)
                {
                    //object data to change without cosequences
                    _reportRequest = SessionInformation.CurrentReportRequest;

                    //Security check
                    if (_reportRequest.Report.name != null)
                    {
                        if (!Manager.HasPermission("REPORT2", _reportRequest.Report.id.ToString(), Manager.SecurityAction.Export))
                        {
                            ReportLog.Logger.Trace("ReportCreationPage.GenerateExcelReport duration: " + Manager.GetEllapsedTimeString(startTime));
                            throw new Exception(Translate("InsufficientRights"));
                        }
                    }
                    else
                    {
                        if (!Manager.HasPermission("REPORT2", "REPORT2_CTNR", SessionInformation.CurrentGroupId.ToString(), Manager.SecurityAction.Export))
                        {
                            ReportLog.Logger.Trace("ReportCreationPage.GenerateExcelReport duration: " + Manager.GetEllapsedTimeString(startTime));
                            throw new Exception(Translate("InsufficientRights"));
                        }
                    }

                    if (HasInvalidQuestionStatistics(_reportRequest))
                    {
                        ReportLog.Logger.Trace("ReportCreationPage.GenerateExcelReport duration: " + Manager.GetEllapsedTimeString(startTime));
                        throw new Exception(Translate("InvalidQuestionStat"));
                    }

                    ArrayList _allprojects = new ProjectCollection();
                    _allprojects.AddRange(_reportRequest.Report.Projects.ProjectCollection);
                    _reportRequest.Report.Projects.Clear();

                    // Changing output
                    _reportRequest.Report.output = outputType.Excel;

                    // Changing DataSource ProjectDataSourceId to Local mode
                    _reportRequest.Report.DataSource.dataSource = Manager.ReturnDecryptedConnectionString(((IConfiguration)ReportingConfigServices.ConfigService).GetString("TorriraSystemDB"));
                    _reportRequest.Report.DataSource.initialCatalog = ((IConfiguration)ReportingConfigServices.ConfigService).GetString("TorriraSystemCatalog");
                    IWorkbook _resultPackage = null;
                    List<String> worksheetNames = new List<String>();

                    foreach (Project _tempProject in _allprojects)
                    {
                        _reportRequest.Report.Projects.Clear();
                        _reportRequest.Report.Projects.Add(_tempProject);

                        //Reset interviewer display selection to all if "DisplayAllInterviewers" option is on.
                        if (_reportRequest.Report.displayAllInterviewers)
                        {
                            ReportRequesteHelper.ResetInterviewerDisplaySelectionToAll(_reportRequest.Report, Interviewers.GetFiltered());
                        }
                        else
                        {
                            //Validate that interviewer selection still contains valid id
                            ReportRequesteHelper.ValidateInterviewerSelection(_reportRequest, Interviewers.GetFilteredDictionnary());
                        }
                        ReportRequesteHelper.ValidateResultCodeSelection(_reportRequest, ResultCodes.GetFilteredDictionnary());

                        if (String.IsNullOrEmpty(_reportRequest.Report.displayFilterOptions))
                        {
                            _reportRequest.Report.displayFilterOptions = "InHeader";
                        }
                        if (String.IsNullOrEmpty(_reportRequest.Report.labelLanguage)) //needed when user press generateExcelClick or read in export scheduling
                        {
                            _reportRequest.Report.labelLanguage = SessionInformation.ApplicationLanguage;
                        }
                        //generate report
                        ReportBuilder _builder = new ReportBuilder(_reportRequest, SessionInformation.CurrentUser, SessionInformation.CurrentUserID, SessionInformation.CurrentTimeZoneId, _reportRequest.Report.labelLanguage);

                        IWorkbook _tablePackage = ((((ReportRendererFactory.GetRenderer(ReportRendererFactory.RenderType.EXCEL)) as ExcelRenderer)
                            .GetWorkbook(_builder.BuildReport()))
                            as IWorkbook);

                        _tablePackage.Worksheets[0].Name = _reportRequest.Report.name + "_" + _tempProject.name;

                        if (_resultPackage == null)
                        {
                            _resultPackage = _tablePackage;
                            worksheetNames.Add(_tablePackage.Worksheets[0].Name);
                        }
                        else
                        {
                            var siffex = 1;
                            var worksheetName = _tablePackage.Worksheets[0].Name;
                            while (worksheetNames.Contains(worksheetName) && siffex < 100)
                            {
                                worksheetName = _tablePackage.Worksheets[0].Name + "_" + siffex;
                                siffex++;
                            }
                            _tablePackage.Worksheets[0].Name = worksheetName;
                            worksheetNames.Add(worksheetName);
                            _resultPackage.Worksheets.AddCopy(_tablePackage.Worksheets[0], ExcelWorksheetCopyFlags.CopyAll);
                        }
                    }
                    TimeSpan _diff = DateTime.Now - _startTime;
                    ReportLog.Logger.Trace(string.Format("Took {4} minutes {5} seconds to prepare data for report requested by User: {0} UserId: {1} Timezone: {2} Report Type: {3}", SessionInformation.CurrentUser, SessionInformation.CurrentUserID.ToString(), SessionInformation.CurrentTimeZoneId.ToString(), "Productivity (Excel)", Math.Floor(_diff.TotalMinutes), _diff.Seconds));
                    ReportLog.Logger.Trace("ReportCreationPage.GenerateExcelReport duration: " + Manager.GetEllapsedTimeString(startTime));
                    return _resultPackage;
                }
            }
            catch (Exception ex)
            {
                ReportLog.Logger.Error(ex.Message);
                ReportLog.Logger.Trace("ReportCreationPage.GenerateExcelReport duration: " + Manager.GetEllapsedTimeString(startTime));
                throw new Exception(Translate("CannotDisplayReportMessage") + ex.Message);
            }
            finally
            {
                //restore the last request generated
                ReportRequest.xml.ReportRequest _restoredRequest = RequestHelper.DeserializeRequest(_xml, typeof(ReportRequest.xml.ReportRequest)) as ReportRequest.xml.ReportRequest;
                SessionInformation.CurrentReportRequest = _restoredRequest;

                //object caching needs to be re-enabled
                Manager.ObjectCachingEnabled = true;
            }
        }

        /// <summary>
        /// Check if a report has invalid question statistics Ex. Is it Disposition
        /// </summary>
        /// <param name="_request"></param>
        /// <returns></returns>
        private static bool HasInvalidQuestionStatistics(ReportRequest.xml.ReportRequest _request)
        {
            ReportLog.Logger.Trace("ReportCreationPage.HasInvalidQuestionStatistics");
            DateTime startTime = DateTime.Now;

            bool _hasInvalid = false;
            QuestionStatistics.LoadVariableTable();

            foreach (ObjectGroup _group in _request.Report.ResultCodeGroups.GroupCollection)
            {
                if (!_group.deleted && _group.ReportObjects.ReportObjectCollection.Count > 0)
                {
                    //Do not test if objectCount = 0
                    foreach (QuestionStatisticUse _stat in _group.questionStatisticsUse)
                    {
                        DataRow[] _row = QuestionStatistics.Get().Tables[0].Select("Id='" + _stat.id + "'");
                        if (_row.Length > 0)
                        {
                            if (_row[0]["Variable"].ToString() == "ZInvalid")
                            {
                                _hasInvalid = true;
                            }
                        }
                    }
                }
            }
            ReportLog.Logger.Trace("ReportCreationPage.HasInvalidQuestionStatistics duration: " + Manager.GetEllapsedTimeString(startTime));
            return _hasInvalid;
        }
        #endregion

        /// <summary>
        /// Returns the next unique group number in the report
        /// </summary>
        /// <returns>The custom statistic group number</returns>
        protected int GetNextCustomStatisticNumber()
        {
            ReportLog.Logger.Trace("ReportCreationPage.GetNextCustomStatisticNumber");
            DateTime startTime = DateTime.Now;

            int _groupNumber = 0;
            foreach (ObjectGroup _group in CurrentGroupContainer)
            {
                if (!_group.deleted && _group.number > _groupNumber)
                {
                    _groupNumber = _group.number;
                }
            }

            ReportLog.Logger.Trace("ReportCreationPage.GetNextCustomStatisticNumber duration: " + Manager.GetEllapsedTimeString(startTime));
            return _groupNumber + 1;
        }

        public static void MoveItemInGrid(bool _up, int _count, RadGrid _grid, ObjectGroupCollection _groups, List<ObjectGroup> _groupsToMove)
        {
            ReportLog.Logger.Trace("ReportCreationPage.MoveItemInGrid");
            DateTime startTime = DateTime.Now;

            //Fill a list with groups that are not deleted
            List<ObjectGroup> _tempGroupCollection = new List<ObjectGroup>();
            Dictionary<int, ObjectGroup> _tempDictionary = new Dictionary<int, ObjectGroup>();
            foreach (ObjectGroup _temp in _groups)
            {
                if (!_temp.deleted)
                {
                    _tempGroupCollection.Add(_temp);
                    _tempDictionary.Add(_temp.number, _temp);
                }
            }

            //Check if all groups are selected
            if (_grid.SelectedItems.Count == _tempDictionary.Count)
            {
                return;
            }

            //Move up the goups which are in _tempGroupCollection
            if (_grid.SelectedItems.Count > 0)
            {
                for (int i = 0; i < _grid.Items.Count; i++)
                {
                    if (_grid.Items[i].Selected)
                    {
                        int _selectedItemNumber = i + 1;
                        _groupsToMove.Add(_tempDictionary[_selectedItemNumber]);
                        _tempGroupCollection.Remove(_tempDictionary[_selectedItemNumber]);
                    }
                }
            }

            //Move the selected groups _count time
            if (_groupsToMove.Count > 0)
            {
                if (_up)
                {
                    if (_count > _groupsToMove[0].number - 1)
                    {
                        _count = _groupsToMove[0].number - 1;
                    }
                }
            }
            foreach (ObjectGroup _temp in _groupsToMove)
            {
                int _originalIndex = _temp.number - 1;
                int _newIndex = _originalIndex + _count;
                if (_up)
                {
                    _newIndex = _originalIndex - _count;
                }
                if (_newIndex >= _tempGroupCollection.Count)
                {
                    _newIndex = _tempGroupCollection.Count;
                }
                if (_newIndex < 0)
                {
                    return;
                }
                _tempGroupCollection.Insert(_newIndex, _temp);
            }

            //Fill again the property groups back
            _groups.Clear();

            //Renumber the group numbers
            int _renumberedValue = 1;
            foreach (ObjectGroup _tempRenumber in _tempGroupCollection)
            {
                _tempRenumber.number = _renumberedValue;
                _groups.Add(_tempRenumber);
                _renumberedValue++;
            }

            ReportLog.Logger.Trace("ReportCreationPage.MoveItemInGrid duration: " + Manager.GetEllapsedTimeString(startTime));
        }
        public static void CheckedGridWithGroupsMove(RadGrid _gridSelected, List<ObjectGroup> _groupsToMove)
        {
            ReportLog.Logger.Trace("ReportCreationPage.CheckedGridWithGroupsMove");
            DateTime startTime = DateTime.Now;

            //Select the concern groups that are in _groupsToMove
            if (_groupsToMove.Count > 0)
            {
                foreach (ObjectGroup _temp in _groupsToMove)
                {
                    //groups are ordered by its group number and the arrayIndex starts at 0
                    _gridSelected.Items[_temp.number - 1].Selected = true;
                }
            }

            ReportLog.Logger.Trace("ReportCreationPage.CheckedGridWithGroupsMove duration: " + Manager.GetEllapsedTimeString(startTime));
        }
        public static void MoveItemInTree(bool _up, int _count, RadTreeView _treeViewSelected, ObjectGroupCollection _groups, List<ObjectGroup> _groupsToMove)
        {
            ReportLog.Logger.Trace("ReportCreationPage.MoveItemInTree");
            DateTime startTime = DateTime.Now;

            //Fill a list with groups that are not deleted
            List<ObjectGroup> _tempGroupCollection = new List<ObjectGroup>();
            Dictionary<int, ObjectGroup> _tempDictionary = new Dictionary<int, ObjectGroup>();
            foreach (ObjectGroup _temp in _groups)
            {
                if (!_temp.deleted)
                {
                    _tempGroupCollection.Add(_temp);
                    _tempDictionary.Add(_temp.number, _temp);
                }
            }

            //Check if all groups are selected
            if (_treeViewSelected.CheckedNodes.Count == _tempDictionary.Count)
            {
                return;
            }

            //Move up the goups which are in _tempGroupCollection
            foreach (RadTreeNode _selected in _treeViewSelected.CheckedNodes)
            {
                if (_selected.Category == "ObjectGroup")
                {
                    int _selectedGroupValue = int.Parse(GetGroupNodeId(_selected.Value));
                    _groupsToMove.Add(_tempDictionary[_selectedGroupValue]);
                    _tempGroupCollection.Remove(_tempDictionary[_selectedGroupValue]);
                }
            }

            //Move the selected groups _count time
            if (_groupsToMove.Count > 0)
            {
                if (_up)
                {
                    if (_count > _groupsToMove[0].number - 1)
                    {
                        _count = _groupsToMove[0].number - 1;
                    }
                }
            }
            List<int[]> _toRecallculateCustomStatistics = new List<int[]>();
            foreach (ObjectGroup _temp in _groupsToMove)
            {
                int _originalIndex = _temp.number - 1;
                int _newIndex = _originalIndex + _count;
                if (_up)
                {
                    _newIndex = _originalIndex - _count;
                }
                if (_newIndex >= _tempGroupCollection.Count)
                {
                    _newIndex = _tempGroupCollection.Count;
                }
                if (_newIndex < 0)
                {
                    return;
                }
                _tempGroupCollection.Insert(_newIndex, _temp);
            }
            //Fill again the property groups back
            _groups.Clear();

            //Renumber the group numbers
            int _renumberedValue = 1;
            foreach (ObjectGroup _tempRenumber in _tempGroupCollection)
            {
                int[] _statGroupValue = { _tempRenumber.number, _renumberedValue - 1 };
                _toRecallculateCustomStatistics.Add(_statGroupValue);
                _tempRenumber.number = _renumberedValue;
                _groups.Add(_tempRenumber);
                _renumberedValue++;
            }

            //Recalculate customStatistics group number
            foreach (ObjectGroup _tempGroup in _groups)
            {
                foreach (CustomStatistic _temp in _tempGroup.customStatistics)
                {
                    bool _numeratorDone = false;
                    bool _denominatorDone = false;
                    foreach (int[] _statGroupValue in _toRecallculateCustomStatistics)
                    {
                        if (!_numeratorDone && _temp.numerator.number == _statGroupValue[0])
                        {
                            _temp.numerator.number = _groups[_statGroupValue[1]].number;
                            _numeratorDone = true;
                        }
                        if (!_denominatorDone && _temp.denominator.number == _statGroupValue[0])
                        {
                            _temp.denominator.number = _groups[_statGroupValue[1]].number;
                            _denominatorDone = true;
                        }
                    }
                }
            }

            ReportLog.Logger.Trace("ReportCreationPage.MoveItemInTree duration: " + Manager.GetEllapsedTimeString(startTime));
        }
        public static void CheckedTreeWithGroupsMove(RadTreeView _treeViewSelected, List<ObjectGroup> _groupsToMove)
        {
            ReportLog.Logger.Trace("ReportCreationPage.CheckedTreeWithGroupsMove");
            DateTime startTime = DateTime.Now;

            //Select the concern groups that are in _groupsToMove
            if (_groupsToMove.Count > 0)
            {
                foreach (ObjectGroup _temp in _groupsToMove)
                {
                    RadTreeNode _node = _treeViewSelected.FindNodeByValue(ReportSettingBasePage.GroupNodePrefix + _temp.number.ToString());
                    if (_node != null)
                    {
                        _node.Checked = true;
                    }
                }
            }

            ReportLog.Logger.Trace("ReportCreationPage.CheckedTreeWithGroupsMove duration: " + Manager.GetEllapsedTimeString(startTime));
        }
    }
}
