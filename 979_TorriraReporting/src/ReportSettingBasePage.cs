/*
 * Serves as the base for report settings pages, which arrange report objects, statistics and
 * groups shown as tree nodes. Each node's Value starts with one of the prefix constants, and the
 * static parsers turn these values back into ids and group numbers. The move methods parse the
 * selected nodes, hand the moves to the report request helpers, and then renumber the groups. They
 * work on report data held in SessionInformation. Derived pages must override
 * CurrentGroupContainer, CurrentObjectTypeSelection and FilteredIdColumnIndex before any member
 * that reads them is used, because the base getters throw.
 */
namespace Torrira.Reporting
{

    using System;
    using System.Web;
    using System.Collections;
    using Torrira.Reporting;

    using Torrira.Reporting.GenericReportRequest.xml;
    using static Torrira.Data.Reporting.ObjectType;
    using Telerik.Web.UI;
    using System.Collections.Generic;
    using Torrira.Data.Reporting;
    using ObjectGroup = Torrira.Reporting.GenericReportRequest.xml.ObjectGroup;
    using ObjectGroupCollection = Torrira.Reporting.GenericReportRequest.xml.ObjectGroupCollection;
    using Project = Torrira.Reporting.GenericReportRequest.xml.Project;

    public class ReportSettingBasePage : ReportingBasePage
    {
        /// <summary>
        /// Prefix of group node values; the text after it is the group number, so "OG:3" refers to
        /// group 3.
        /// </summary>
        public static string GroupNodePrefix = "OG:";
        /// <summary>
        /// Object node values hold the id between this prefix and the first underscore.
        /// </summary>
        public static string ObjectNodePrefix = "O:";
        public static string StatisticNodePrefix = "S:";
        public static string QuestionStatisticNodePrefix = "QS:";


        public ReportSettingBasePage()
        {
        }

       

        protected override void OnLoad(EventArgs e)
        {
            if (!IsPostBack)
            {

                // The grid cache is dropped only on the first request to the page, so postbacks
                // keep the cached grid data.
                Session.Remove("ReportGridCollectionCache");
            }
            base.OnLoad(e);
        }

        /// <summary>
        /// Get the Current Group Container
        /// </summary>
        protected virtual Torrira.Reporting.GenericReportRequest.xml.ObjectGroupCollection CurrentGroupContainer
        {
            get { throw new Exception("You must override this method to use it!"); }
        }

        /// <summary>
        /// Get the index of the items's Filtered Id column when multiple items are shoed
        /// </summary>
        protected virtual int FilteredIdColumnIndex
        {
            get { throw new Exception("You must override this method to use it!"); }
        }

        protected virtual Torrira.Data.Reporting.ObjectType.Types CurrentObjectTypeSelection
        {
            get { throw new Exception("You must override this method to use it!"); }
        }

        /// <summary>
        /// Returns false and queues a translated alert when the current generic report has no
        /// projects. It also returns false when, for a report whose type is not Survey, looking up
        /// any project's questionnaire throws. Survey reports skip the lookup, so for them only the
        /// project count is checked.
        /// </summary>
        protected bool ValidateProjectSelection()
        {
            // Check if any project is selected
            if (SessionInformation.CurrentGenericReportRequest.Report.Projects.Count == 0)
            {
                BuildShowAlertOnLoadScript(Translate("NoProjectSelected"));
                return false;
            }
            // Check if all projects have associated questionnaire
            foreach (Project project in SessionInformation.CurrentGenericReportRequest.Report.Projects)
            {
                try
                {
                    if (SessionInformation.CurrentGenericReportRequest.Report.reportType != Torrira.Data.Reporting.Report.ReportTypes.Survey.ToString())
                    {
                        // The result is not used; only whether the lookup throws decides the
                        // outcome.
                        Torrira.Data.Reporting.Object qObj = Manager.Questionnaires.GetObject(Manager.GetQuestionnaireId(project.id));
                    }

                }
                catch
                {
                    BuildShowAlertOnLoadScript(Translate("EmptyModuleError"));

                    return false;
                }

            }

            return true;

        }

        /// <summary>
        /// Get the next available group number
        /// </summary>
        /// <returns></returns>
        protected int GetNextGroupNumber()
        {
            // Takes the highest number among non-deleted groups and adds one, so numbers 1 and 3
            // plus a deleted 5 give 4, and an empty or fully deleted container gives 1.
            int _nextGroupNumber = 0;
            foreach (ObjectGroup _objectGroup in CurrentGroupContainer)
            {
                if (_objectGroup.deleted == false && _objectGroup.number > _nextGroupNumber)
                {
                    _nextGroupNumber = _objectGroup.number;
                }
            }
            return _nextGroupNumber + 1;
        }

        /// <summary>
        /// Move report objects from the search tree to a destination group
        /// </summary>
        /// <param name="_destNode"></param>
        /// <param name="_selectedItems"></param>
        protected void MoveReportObjects(RadTreeNode _destNode, ArrayList _selectedItems)
        {
            // Destination node must be a grp
            if (_destNode == null || !_destNode.Value.StartsWith(GroupNodePrefix))
                return;
            // No item selected, return
            if (_selectedItems.Count == 0)
                return;

            // Works on the current ReportRequest rather than the generic one, and uses the derived
            // page's object type selection to find the target group.
            int _destGroupNumber = int.Parse(GetGroupNodeId(_destNode.Value));
            Torrira.Reporting.ReportRequest.xml.ObjectGroup _destGroup = ReportRequesteHelper.GetGroupByNumber(CurrentObjectTypeSelection, _destGroupNumber, SessionInformation.CurrentReportRequest.Report);
            Dictionary<string, int> _objectsToMove = new Dictionary<string, int>();
            foreach (RadTreeNode _node in _selectedItems)
            {
                if (_node.Category == "Object")
                {
                    string _objectId = GetObjectNodeId(_node.Value);
                    // An object id is moved once even when it is selected several times; the
                    // source group kept is the one from the first matching node.
                    if (_objectsToMove.ContainsKey(_objectId) == false)
                        _objectsToMove.Add(_objectId, int.Parse(GetGroupNodeId(_node.ParentNode.Value)));
                }

            }

            ReportRequesteHelper.MoveObjectsToGroup(CurrentObjectTypeSelection, _objectsToMove, _destGroup, SessionInformation.CurrentReportRequest.Report);

            Dictionary<int, int> _statiscticsToMove = new Dictionary<int, int>();
            foreach (RadTreeNode _node in _selectedItems)
            {
                if (_node.Category == "Statistic")
                {
                    int _statisticId = GetStatisticNodeId(_node.Value);
                    _statiscticsToMove.Add(_statisticId, int.Parse(GetGroupNodeId(_node.ParentNode.Value)));
                }
            }

            ReportRequesteHelper.MoveStatisticsToGroup(_statiscticsToMove, _destGroup, SessionInformation.CurrentReportRequest.Report);

            // Renumbering after the moves closes any gaps left in the active group numbers.
            RecalculateGroupNumbers();
        }


        /// <summary>
        /// Orders the non-deleted groups by their current number and gives them 1, 2, 3, and so on,
        /// so 2, 5 and 7 become 1, 2 and 3. Deleted groups keep their numbers. Two active groups
        /// that share a number make SortedList.Add throw.
        /// </summary>
        protected void RecalculateGroupNumbers()
        {
            SortedList<int, Torrira.Reporting.ReportRequest.xml.ObjectGroup> _activeGroups = new SortedList<int, Torrira.Reporting.ReportRequest.xml.ObjectGroup>();
            foreach (Torrira.Reporting.ReportRequest.xml.ObjectGroup _objectGroup in CurrentGroupContainer)
            {
                if (_objectGroup.deleted)
                    continue;
                _activeGroups.Add(_objectGroup.number, _objectGroup);
            }

            int _newNumber = 1;
            foreach (Torrira.Reporting.ReportRequest.xml.ObjectGroup _objGroup in _activeGroups.Values)
            {
                _objGroup.number = _newNumber;
                _newNumber++;
            }
        }

        public static string GetObjectNodeId(string _value)
        {
            // Takes the text between the prefix and the first underscore and trims it, so "O:42_x"
            // gives "42". The value must contain an underscore after the prefix, or Substring gets
            // a negative length and throws.
            return _value.Substring(ObjectNodePrefix.Length, _value.IndexOf("_") - ObjectNodePrefix.Length).Trim();
        }

        public static string GetGroupNodeId(string _value)
        {
            // Does not check the prefix; it simply drops as many characters as GroupNodePrefix
            // has.
            return _value.Substring(GroupNodePrefix.Length);
        }

        protected int GetColumnIndex(string _colName, RadGrid _grid)
        {
            return _grid.Columns.FindByUniqueName(_colName).OrderIndex;
        }


        /// <summary>
        /// Uses the destination groups stored in the session when there are any. Otherwise it
        /// returns a single new group number computed from the result code groups.
        /// </summary>
        protected List<int> GetDestinationGroupNumbers()
        {

            if (SessionInformation.CurrentDestinationGroups.Count != 0)
                return SessionInformation.CurrentDestinationGroups;
            else
                return new List<int>(new int[] { (GenericReportRequestHelper.GetNextGroupNumber(SessionInformation.CurrentGenericReportRequest.Report.ResultCodeGroups.ResultCodeGroupCollection)) });
        }

        /// <summary>
        /// Same as the overload above, but falls back to an available number in the given object
        /// group collection.
        /// </summary>
        protected List<int> GetDestinationGroupNumbers(ObjectGroupCollection _groupCollection)
        {

            if (SessionInformation.CurrentDestinationGroups.Count != 0)
                return SessionInformation.CurrentDestinationGroups;
            else
                return new List<int>(new int[] { (GenericReportRequestHelper.GetAvailableGroupNumber(_groupCollection)) });
        }


        public static int GetStatisticNodeId(string _value)
        {
            // Parsed like GetObjectNodeId but returns an int, so the text before the underscore
            // must be numeric.
            return int.Parse(_value.Substring(StatisticNodePrefix.Length, _value.IndexOf("_") - StatisticNodePrefix.Length).Trim());

        }

        /// <summary>
        /// Moves the objects to the given group
        /// </summary>
        /// <param name="_destNode">the destination group</param>
        /// <param name="_selectedItems">the items to move</param>
        protected void MoveReportObjects(RadTreeNode _destNode, ArrayList _selectedItems, ObjectGroupCollection _destGroupCollection)
        {
            // Destination node must be a grp
            if (_destNode == null || !_destNode.Value.StartsWith(GroupNodePrefix))
                return;
            // No item selected, return
            if (_selectedItems.Count == 0)
                return;

            int _destGroupNumber = int.Parse(GetGroupNodeId(_destNode.Value));
            ObjectGroup _destGroup = GenericReportRequestHelper.GetGroupByNumber(_destGroupCollection, _destGroupNumber);
            Dictionary<string, int> _objectsToMove = new Dictionary<string, int>();
            foreach (RadTreeNode _node in _selectedItems)
            {
                if (_node.Category == "Object")
                {
                    string _objectId = GetObjectNodeId(_node.Value);
                    if (_objectsToMove.ContainsKey(_objectId) == false)
                        _objectsToMove.Add(_objectId, int.Parse(GetGroupNodeId(_node.ParentNode.Value)));
                }

            }
            GenericReportRequestHelper.MoveObjectsToGroup(_objectsToMove, _destGroup, _destGroupCollection);

            GenericReportRequestHelper.RecalculateGroupNumbers(_destGroupCollection);
        }

        /// <summary>
        /// A hook that derived pages can extend; the base version only clears the new report flag
        /// and always allows the save.
        /// </summary>
        public virtual bool OnBeforeSaveReport(Torrira.Reporting.GenericReportRequest.xml.ReportRequest _reportRequest)
        {
            if (SessionInformation.IsNewReport)
                SessionInformation.IsNewReport = false;
            return true;
        }

        /// <summary>
        /// Moves the checked group nodes up or down by _count positions and then rewrites _groups
        /// in the new order, numbered from 1. The moved groups are added to _groupsToMove so the
        /// caller can re-check them. Example with groups A to E numbered 1 to 5, moving C down by
        /// 1: C is removed, leaving [A,B,D,E], then inserted at index 3, giving [A,B,D,C,E].
        /// </summary>
        public static void MoveItemInTree(bool _up, int _count, RadTreeView _treeViewSelected, ObjectGroupCollection _groups, List<ObjectGroup> _groupsToMove)
        {

            List<ObjectGroup> _validGroups = new List<ObjectGroup>();

            Dictionary<int, ObjectGroup> _groupNumberDictionnary = new Dictionary<int, ObjectGroup>();

            // Add only the valid groupst o the list
            foreach (ObjectGroup _group in _groups)
            {
                if (!_group.deleted)
                {
                    _validGroups.Add(_group);
                    // Group numbers must be unique among non-deleted groups, or Dictionary.Add
                    // throws.
                    _groupNumberDictionnary.Add(_group.number, _group);
                }
            }
            /*
             * Cannot ignore when selecting all items
             */
            if (_treeViewSelected.CheckedNodes.Count == _groupNumberDictionnary.Count)
                return;

            //get all groups to move
            foreach (RadTreeNode _node in _treeViewSelected.CheckedNodes)
            {
                if (_node.Category == "ObjectGroup")
                {
                    int _groupNumber = int.Parse(GetGroupNodeId(_node.Value));
                    _groupsToMove.Add(_groupNumberDictionnary[_groupNumber]);
                    _validGroups.Remove(_groupNumberDictionnary[_groupNumber]);
                }
            }
            // Only proceed if any grp is selected to be moved
            if (_groupsToMove.Count > 0)
            {
                // Upward moves are limited by the first group to move, so C (number 3) moved up by
                // 5 moves only 2 places and ends up first.
                if (_up && _count > _groupsToMove[0].number - 1)
                    _count = _groupsToMove[0].number - 1;
            }

            foreach (ObjectGroup _grp in _groupsToMove)
            {
                // The target index is based on the group's number before the move. It is inserted
                // into a list that already has the removals and the earlier insertions applied.
                int _index = _grp.number - 1;
                int _newIndex = _index + _count;
                //up
                if (_up)
                {
                    _newIndex = _index - _count;
                }

                // if the move down and we want to the last index then while be mover to the last position
                if (_newIndex >= _validGroups.Count)
                {
                    // An index past the end is clamped to Count, which appends the group at the
                    // bottom.
                    _newIndex = _validGroups.Count;
                }

                /* 
                 * And the case where we are trying to up and the index is already at top most while be skipped
                 */
                if (_newIndex < 0)
                    return;

                _validGroups.Insert(_newIndex, _grp);
            }

            // Only non-deleted groups are added back, so deleted groups leave the collection from
            // this point on.
            _groups.Clear();

            int _actualNumber = 1;

            // Recalulate Group Number
            foreach (ObjectGroup _grp in _validGroups)
            {
                _grp.number = _actualNumber;
                _groups.Add(_grp);
                _actualNumber++;
            }
        }

        /// <summary>
        /// Checks the tree node whose value matches each moved group's current number, which
        /// MoveItemInTree has already updated. Groups that have no matching node are skipped.
        /// </summary>
        public static void CheckedTreeWithGroupsMove(RadTreeView _treeViewSelected, List<ObjectGroup> _groupsToMove)
        {
            // Only proceed if any grp is selected to be moved
            if (_groupsToMove.Count > 0)
            {
                foreach (ObjectGroup _group in _groupsToMove)
                {
                    RadTreeNode _node = _treeViewSelected.FindNodeByValue(ReportSettingBasePage.GroupNodePrefix + _group.number.ToString());

                    if (_node != null)
                        _node.Checked = true;
                }
            }
        }

    }
}
