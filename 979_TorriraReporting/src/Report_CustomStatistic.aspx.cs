/*
 * Edits one custom statistic, a ratio of a numerator and a denominator statistic, inside a
 * statistic group of the report request held in session, from a dialog page. The group number and
 * statistic id are read from the query string on every access. On first load the tree of
 * selectable result codes is bound and the form is filled from the stored statistic; while the
 * dialog is open, numerator and denominator picks from checked tree nodes go into a pending
 * CustomStatistic in view state, not into the report. OK validates the form and copies it, plus
 * any pending picks, into the session report, then closes the window by script. Cancel removes the
 * statistic if it still lacks a numerator, denominator or name, and closes.
 */
using System;
using System.Collections;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

using Telerik.Web.UI;

using static Torrira.Data.Reporting.ReportLog;
using Torrira.Reporting.ReportRequest.xml;
using static Torrira.Data.Reporting.ObjectType;
using ObjectType = Torrira.Data.Reporting.ObjectType;

namespace Torrira.Reporting
{
    /// <summary>
    /// Report Statistic
    /// </summary>
    public partial class Report_CustomStatistic : Torrira.Reporting.ReportCreationPage
    {
        #region Fields

        /// <summary>
        /// Mirror of the view-state object. A new page instance serves each request, so after a
        /// postback this stays null unless the property's setter runs or its getter has to create a
        /// new object; read the property, not this field.
        /// </summary>
        private Torrira.Reporting.ReportRequest.xml.CustomStatistic customStatisticDenominatorNumerator;
        /// <summary>
        /// Backing value, returned only when the query string has no GroupStatisticId.
        /// </summary>
        private int groupStatisticNumber;
        /// <summary>
        /// Backing value, returned only when the query string has no StatisticCustomID.
        /// </summary>
        private int statisticId;

        #endregion
    
        #region Properties

        /// <summary>
        /// statistics in denominator and numerator
        /// </summary>
        public Torrira.Reporting.ReportRequest.xml.CustomStatistic CustomStatisticDenominatorNumerator
        {
            // Creates and stores an empty pending object on first use. The same instance is
            // returned on later reads in the request, so changes made through the returned object
            // stay in view state.
            get
            {
                // ReSharper disable RedundantNameQualifier
                if (ViewState["CustomStatistic"] == null)
                {
                    customStatisticDenominatorNumerator = new Torrira.Reporting.ReportRequest.xml.CustomStatistic();
                    ViewState["CustomStatistic"] = customStatisticDenominatorNumerator;

                }
                return (Torrira.Reporting.ReportRequest.xml.CustomStatistic) this.ViewState["CustomStatistic"];
                // ReSharper restore RedundantNameQualifier
             }

            // The incoming value replaces whatever is stored, and the field is kept in step with
            // it.
            set
            {
                if (ViewState["CustomStatistic"] == null)
                {
                    customStatisticDenominatorNumerator = new Torrira.Reporting.ReportRequest.xml.CustomStatistic();
                    ViewState["CustomStatistic"] = customStatisticDenominatorNumerator;

                }
                ViewState["CustomStatistic"] = value;
                
                customStatisticDenominatorNumerator = value;
            }
        }

        /// <summary>
        /// number of the statistic group, read from the query string
        /// </summary>
        public int GroupStatisticNumber
        {
            get
            {
                // The query string wins over any value set earlier. int.Parse throws a
                // FormatException for text such as "abc".
                if (Request.QueryString["GroupStatisticId"] != null) groupStatisticNumber = int.Parse(Request.QueryString["GroupStatisticId"].ToString());
                return groupStatisticNumber;
            }
            set
            {
                groupStatisticNumber = value;
            }
        }
        /// <summary>
        /// id of the custom statistic, read from the query string
        /// </summary>
        public int StatisticId
        {
            get
            {
                // Same rule as GroupStatisticNumber: the query string overrides the setter, and
                // non-numeric text throws.
                if (Request.QueryString["StatisticCustomID"] != null) statisticId = int.Parse(Request.QueryString["StatisticCustomID"].ToString());
                return statisticId;
            }
            set
            {
                statisticId = value;
            }
        }
        #endregion

        #region Methods

        /// <summary>
        /// The checks run in order, and the first failure shows its message and returns, so one
        /// click gives at most one alert. Numerator and denominator text is compared untrimmed,
        /// while the name is trimmed, so a name made only of spaces is rejected.
        /// </summary>
        private Boolean SaveValidate()
        {
            var group = Torrira.Reporting.ReportRequesteHelper.GetGroupByNumber(ObjectType.Types.Statistic, GroupStatisticNumber, SessionInformation.CurrentReportRequest.Report);
            if (txtNumerator.Text == "")
            {
                DisplayAjaxMessage(Translate("NoNumeratorSelected"));
                return false;
            }
            if (txtDenominator.Text == "")
            {
                DisplayAjaxMessage(Translate("NoDenominatorSelected"));
                return false;
            }
            if (txtStatisticsName.Text.Trim() == "") 
            {
                DisplayAjaxMessage(Translate("CustomStatistic_Error_EmptyName"));
                return false;
            }
            return true;
        }

        /// <summary>
        /// Shows a message in a message box after completing an ajax request
        /// </summary>
        /// <param name="_message">The message to display to the user.</param>
        public void DisplayAjaxMessage(string _message)
        {
            // The script runs in the browser once the ajax response arrives. Newlines become \n
            // and single quotes are backslash-escaped so the message fits inside the single-quoted
            // literal; for example, "it's" becomes alert('it\'s').
            RadAjaxPanel2.ResponseScripts.Add("alert('" + _message.Replace("\n", "\\n").Replace("'", "\\'") + "');");
        }

        private void UpdateReportRequest()
        {
            // If validation fails, nothing is written and the window stays open for correction.
            if (!SaveValidate()) return;
            ObjectGroup group = Torrira.Reporting.ReportRequesteHelper.GetGroupByNumber(ObjectType.Types.Statistic, GroupStatisticNumber, SessionInformation.CurrentReportRequest.Report);
            // The statistic is changed in place inside the session report, so the edits take
            // effect without any separate save step here.
            CustomStatistic contextCustomStatistic = Torrira.Reporting.ReportRequesteHelper.GetCustomStatisticInGroup(StatisticId, group);
            contextCustomStatistic.name = txtStatisticsName.Text;
            contextCustomStatistic.displayPercentage = chkDisplayPercentage.Checked;
            // The option and decimal count are written together, matching InitializeControls,
            // which reads them back only when an option is stored.
            contextCustomStatistic.option = DataStastisticOptions.SelectedValue;
            if (txtNumberOfDecimal.Text.Length == 0 || !("0123456789".Contains(txtNumberOfDecimal.Text)))
            {
                contextCustomStatistic.numberDecimal = 0;
            }
            else
            {
                contextCustomStatistic.numberDecimal = Convert.ToInt32(txtNumberOfDecimal.Text);
            }
            // This page sets numeratorStatus only when a numerator is picked in
            // AddNumeratorAndDenominator. While it is null, the statistic's existing numerator is
            // left unchanged.
            if (CustomStatisticDenominatorNumerator.numeratorStatus != null)
            {
                // Clearing before adding leaves exactly one statistic. The pending object also
                // holds one, because each pick clears before it adds.
                contextCustomStatistic.numerator.Statistics.Clear();
                contextCustomStatistic.numerator.Statistics.Add(CustomStatisticDenominatorNumerator.numerator.Statistics[0]);
                contextCustomStatistic.numerator.number = CustomStatisticDenominatorNumerator.numerator.number;
                contextCustomStatistic.numerator.name = CustomStatisticDenominatorNumerator.numerator.name;
                contextCustomStatistic.numeratorStatus = CustomStatisticDenominatorNumerator.numeratorStatus;
            }
            // Same rule as for the numerator: the denominator is replaced only if one was picked.
            if (CustomStatisticDenominatorNumerator.denominatorStatus != null)
            {
                contextCustomStatistic.denominator.Statistics.Clear();
                contextCustomStatistic.denominator.Statistics.Add(CustomStatisticDenominatorNumerator.denominator.Statistics[0]);
                contextCustomStatistic.denominator.number = CustomStatisticDenominatorNumerator.denominator.number;
                contextCustomStatistic.denominator.name = CustomStatisticDenominatorNumerator.denominator.name;
                contextCustomStatistic.denominatorStatus = CustomStatisticDenominatorNumerator.denominatorStatus;
            }
            // Reached only after validation has passed, so the dialog closes only on a successful
            // save.
            RadAjaxPanel2.ResponseScripts.Add("CloseWnd();");

        }
        /// <summary>
        /// Fills the form from the stored statistic. If the group or the statistic is not found,
        /// the controls keep their markup defaults.
        /// </summary>
        private void InitializeControls()
        {
            Torrira.Reporting.ReportRequest.xml.ObjectGroup group = Torrira.Reporting.ReportRequesteHelper.GetGroupByNumber(ObjectType.Types.Statistic, GroupStatisticNumber, SessionInformation.CurrentReportRequest.Report);
            Torrira.Reporting.ReportRequest.xml.CustomStatistic contextCustomStatistic = null;
            if(group != null)
                contextCustomStatistic = Torrira.Reporting.ReportRequesteHelper.GetCustomStatisticInGroup(StatisticId, group);
            if (contextCustomStatistic != null)
            {
                if (contextCustomStatistic.numerator.Statistics.Count > 0)
                {
                    // For example, a status of "AllResultCodesTotalAndPercentage" shows
                    // Translate("AllResultCodesTotal") + ". " + the first statistic's name, and
                    // then the translated status is appended by the check below.
                    if (contextCustomStatistic.numeratorStatus == Torrira.Reporting.ReportRequesteHelper.StatisticStatus.AllResultCodesTotal.ToString() || contextCustomStatistic.numeratorStatus == Torrira.Reporting.ReportRequesteHelper.StatisticStatus.AllResultCodesTotalAndPercentage.ToString())
                    {
                        txtNumerator.Text = Translate(Torrira.Reporting.ReportRequesteHelper.StatisticStatus.AllResultCodesTotal.ToString()) + ". " + contextCustomStatistic.numerator.Statistics.StatisticCollection[0].name;
                    }
                    else if (contextCustomStatistic.numeratorStatus == Torrira.Reporting.ReportRequesteHelper.StatisticStatus.Nothing.ToString())
                    {
                        txtNumerator.Text = "";
                    }
                    else
                    {
                        txtNumerator.Text = contextCustomStatistic.numerator.name + ". " + contextCustomStatistic.numerator.Statistics.StatisticCollection[0].name;
                    }

                    // The translated status is appended directly, with no separator.
                    if (contextCustomStatistic.numeratorStatus == Torrira.Reporting.ReportRequesteHelper.StatisticStatus.PercentageForColumn.ToString() || contextCustomStatistic.numeratorStatus == Torrira.Reporting.ReportRequesteHelper.StatisticStatus.AllResultCodesTotalAndPercentage.ToString())
                    {
                        txtNumerator.Text =  txtNumerator.Text + Translate(contextCustomStatistic.numeratorStatus);
                    }
                }

                if (contextCustomStatistic.denominator.Statistics.Count > 0)
                {
                    if (contextCustomStatistic.denominatorStatus == Torrira.Reporting.ReportRequesteHelper.StatisticStatus.AllResultCodesTotal.ToString() || contextCustomStatistic.denominatorStatus == Torrira.Reporting.ReportRequesteHelper.StatisticStatus.AllResultCodesTotalAndPercentage.ToString())
                    {
                        txtDenominator.Text = Translate(Torrira.Reporting.ReportRequesteHelper.StatisticStatus.AllResultCodesTotal.ToString()) + ". " + contextCustomStatistic.denominator.Statistics.StatisticCollection[0].name;
                    }
                    else if (contextCustomStatistic.denominatorStatus == Torrira.Reporting.ReportRequesteHelper.StatisticStatus.Nothing.ToString())
                    {
                        txtDenominator.Text = "";
                    }
                    else
                    {
                        txtDenominator.Text = contextCustomStatistic.denominator.name + ". " + contextCustomStatistic.denominator.Statistics.StatisticCollection[0].name;
                    }

                    // Mirrors the numerator rule: the translated percentage status is appended for
                    // PercentageForColumn and AllResultCodesTotalAndPercentage.
                    if (contextCustomStatistic.denominatorStatus == Torrira.Reporting.ReportRequesteHelper.StatisticStatus.PercentageForColumn.ToString() || contextCustomStatistic.denominatorStatus == Torrira.Reporting.ReportRequesteHelper.StatisticStatus.AllResultCodesTotalAndPercentage.ToString())
                    {

                        txtDenominator.Text = txtDenominator.Text + Translate(contextCustomStatistic.denominatorStatus);
                    }
                }

                txtStatisticsName.Text = contextCustomStatistic.name;
                chkDisplayPercentage.Checked = contextCustomStatistic.displayPercentage;

                // Without a stored option, both the option list and the decimal box keep their
                // markup defaults.
                if (!string.IsNullOrEmpty(contextCustomStatistic.option))
                {
                    DataStastisticOptions.SelectedValue = contextCustomStatistic.option;
                    txtNumberOfDecimal.Text = contextCustomStatistic.numberDecimal.ToString();
                }
            }
        }

        #endregion

        #region Page Events

        protected void Page_Load(object sender, EventArgs e)
        {
            // No-cache headers and a past expiry make the dialog load fresh from the server each
            // time it opens, so it reflects the current session report.
            Response.CacheControl = "no-cache";
            Response.AddHeader("Pragma", "no-cache");
            Response.Expires = -1;
            Response.ExpiresAbsolute = DateTime.Now.AddDays(-1);
            // Only the first request binds the tree and fills the form. On postbacks the controls
            // keep their posted and view-state values, so pending edits are not overwritten.
            if (!IsPostBack)
            {
                RefreshSelectionTree();
                InitializeControls();
            }
        }

        protected void btnOk_clicked(object sender, EventArgs e)
        {
            UpdateReportRequest();
        }

        #endregion

        #region ReportCreationPage Members
        /// <summary>
        /// Overrides the base page's member and returns the result-code group collection of the
        /// session report.
        /// </summary>
        protected override ObjectGroupCollection CurrentGroupContainer
        {
            get { return SessionInformation.CurrentReportRequest.Report.ResultCodeGroups.GroupCollection; }
        }

        /// <summary>
        /// Tells the base page that this dialog works on statistics.
        /// </summary>
        protected override ObjectType.Types CurrentObjectTypeSelection
        {
            get { return ObjectType.Types.Statistic; }
        }

        private void RefreshSelectionTree()
        {
            treeSelectedResultCodes.DataBind();
            // Clears destination groups left from earlier use, so this dialog starts with none.
            SessionInformation.CurrentDestinationGroups.Clear();
        }

        #endregion

        /// <summary>
        /// Each tree node is bound to a data row with Icon, NodeType and Valid columns. The Valid
        /// cast throws if that column holds DBNull.
        /// </summary>
        protected void treeSelectedResultCodes_OnNodeBound(Object sender, RadTreeNodeEventArgs e)
        {
            DataRowView drv = (DataRowView)e.Node.DataItem;
            e.Node.ImageUrl = drv["Icon"].ToString();
            // The category stores the node type. AddNumeratorAndDenominator uses it to decide how
            // to read the node id and which group lookup to use.
            e.Node.Category = drv["NodeType"].ToString();
            if (!(Boolean)drv["Valid"])
            {
                e.Node.CssClass = "TreeNodeDeleted";
            }

            if (e.Node.Category == "ObjectGroup" || e.Node.Category == "ObjectGroupHorizontal")
            {
                // Group nodes cannot be checked, so checked nodes are always statistics with a
                // parent group node.
                e.Node.Checkable = false;
            }
        }
        protected void MainAjaxManager_OnAjaxRequest(object sender, AjaxRequestEventArgs e)
        {
            // StartsWith means any text after the prefix in the argument is ignored.
            if (e.Argument.StartsWith("SetSelectedNodes"))
            {
                // The list is rebuilt from scratch, so it always matches exactly the nodes checked
                // right now.
                SessionInformation.CurrentDestinationGroups.Clear();
                foreach (RadTreeNode node in treeSelectedResultCodes.CheckedNodes)
                {
                    int destinationId = 0;
                    // Values whose group id is not an integer are skipped without any message.
                    if (int.TryParse(GetGroupNodeId(node.Value), out destinationId))
                    {
                        SessionInformation.CurrentDestinationGroups.Add(destinationId);
                    }
                }

            }
        }
        protected void btnAddNumerator_Click(object sender, ImageClickEventArgs e)
        {
            AddNumeratorAndDenominator("AddNumerator");
        }
        /// <summary>
        /// "AddNumerator" fills the numerator. Any other command name fills the denominator.
        /// </summary>
        private void AddNumeratorAndDenominator(String _commandName)
        {
            Logger.Trace(string.Format("AddNumeratorAndDenominator. Command Type = {0}", _commandName));
            foreach (RadTreeNode node in treeSelectedResultCodes.CheckedNodes)
            {
                ObjectGroup group = null;
                Statistic contextStatistic = null;
                String contextText = "";
                int objectid;
                // Percentage-type nodes carry a custom-statistic id, and all other nodes carry an
                // object id, so each kind needs a different parser. int.Parse throws if the parsed
                // text is not numeric.
                if (node.Category == ReportRequesteHelper.StatisticStatus.PercentageForColumn.ToString() || node.Category == ReportRequesteHelper.StatisticStatus.AllResultCodesTotalAndPercentage.ToString())
                {
                    Logger.Trace(string.Format("Get Statistic Custom Node Id: {0}", node.Value));
                    objectid = int.Parse(GetStatisticCustomNodeId(node.Value));
                }
                else
                {
                    Logger.Trace(string.Format("Get Object Node Id: {0}", node.Value));
                    objectid = int.Parse(GetObjectNodeId(node.Value));
                }
                // Under a horizontal-total group, the statistic is looked up across all groups of
                // the report and labelled with the translated "HorizontalTotal".
                if (node.ParentNode.Category == "ObjectGroupHorizontal")
                {
                    group = Torrira.Reporting.ReportRequesteHelper.GetStatisticInAllGroup(objectid, SessionInformation.CurrentReportRequest.Report);
                    contextStatistic = Torrira.Reporting.ReportRequesteHelper.GetStatisticInGroup(objectid, group);
                    contextText = Translate("HorizontalTotal");
                }
                else if (node.Category == ReportRequesteHelper.StatisticStatus.PercentageForColumn.ToString() || node.Category == ReportRequesteHelper.StatisticStatus.None.ToString())
                {
                    Logger.Trace(string.Format("Get Group Node Id: {0}", node.ParentNode.Value));
                    int groupid = int.Parse(GetGroupNodeId(node.ParentNode.Value));
                    group = ReportRequesteHelper.GetGroupByNumber(ObjectType.Types.Statistic, groupid, SessionInformation.CurrentReportRequest.Report);
                    contextStatistic = Torrira.Reporting.ReportRequesteHelper.GetStatisticInGroup(objectid, group);
                    contextText = group.name;
                }

                if (group != null) // a statistic has been selected
                {
                    // This loop only confirms that the statistic being edited exists in a group
                    // with GroupStatisticNumber. The cast to ArrayList throws if the collection
                    // has another type.
                    foreach (ObjectGroup _group in (ArrayList)SessionInformation.CurrentReportRequest.Report.ResultCodeGroups.GroupCollection)
                    {
                        if (_group.number == this.GroupStatisticNumber)
                        {
                            foreach (CustomStatistic _customStatistic in _group.customStatistics)
                            {
                                if (_customStatistic.id == this.StatisticId)
                                {
                                    // The pick goes only into the pending view-state object; the
                                    // report changes only when OK is pressed. If several nodes are
                                    // checked, each one overwrites the last, so the last node
                                    // processed wins.
                                    if (_commandName == "AddNumerator")
                                    {
                                        CustomStatisticDenominatorNumerator.numerator.Statistics.Clear();
                                        CustomStatisticDenominatorNumerator.numerator.Statistics.Add(contextStatistic);
                                        CustomStatisticDenominatorNumerator.numerator.number = group.number;
                                        CustomStatisticDenominatorNumerator.numerator.name = group.name;
                                        CustomStatisticDenominatorNumerator.numeratorStatus = node.Category;
                                        // For example, a context "Sales" and a statistic "Calls"
                                        // show "Sales. Calls", plus the translated status for
                                        // percentage categories.
                                        txtNumerator.Text = contextText + ". " + CustomStatisticDenominatorNumerator.numerator.Statistics[0].name;
                                        if (CustomStatisticDenominatorNumerator.numeratorStatus == ReportRequesteHelper.StatisticStatus.PercentageForColumn.ToString() || CustomStatisticDenominatorNumerator.numeratorStatus == ReportRequesteHelper.StatisticStatus.AllResultCodesTotalAndPercentage.ToString())
                                        {
                                            txtNumerator.Text = txtNumerator.Text + Translate(CustomStatisticDenominatorNumerator.numeratorStatus);
                                        }
                                    }
                                    else
                                    {
                                        // Same steps as for the numerator, applied to the
                                        // denominator side.
                                        CustomStatisticDenominatorNumerator.denominator.Statistics.Clear();
                                        CustomStatisticDenominatorNumerator.denominator.Statistics.Add(contextStatistic);
                                        CustomStatisticDenominatorNumerator.denominator.number = group.number;
                                        CustomStatisticDenominatorNumerator.denominator.name = group.name;
                                        CustomStatisticDenominatorNumerator.denominatorStatus = node.Category;
                                        txtDenominator.Text = contextText + ". " + CustomStatisticDenominatorNumerator.denominator.Statistics[0].name;
                                        if (CustomStatisticDenominatorNumerator.denominatorStatus == ReportRequesteHelper.StatisticStatus.PercentageForColumn.ToString() || CustomStatisticDenominatorNumerator.denominatorStatus == ReportRequesteHelper.StatisticStatus.AllResultCodesTotalAndPercentage.ToString())
                                        {
                                            txtDenominator.Text = txtDenominator.Text + Translate(CustomStatisticDenominatorNumerator.denominatorStatus);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        protected void btnAddDenominator_Click(object sender, ImageClickEventArgs e)
        {
            AddNumeratorAndDenominator("AddDenominator");
        }
        /// <summary>
        /// Discards the pending picks, which were never copied into the report, and closes the
        /// dialog.
        /// </summary>
        protected void btnCancel_Click(object sender, EventArgs e)
        {
            ObjectGroup group = ReportRequesteHelper.GetGroupByNumber(ObjectType.Types.Statistic, GroupStatisticNumber, SessionInformation.CurrentReportRequest.Report);
            CustomStatistic customstatistic = ReportRequesteHelper.GetCustomStatisticInGroup(StatisticId, group);
            // A statistic with no numerator, no denominator or no name is treated as never
            // finished and is removed from its group. A statistic that already has all three is
            // kept unchanged.
            if (customstatistic.numerator.Statistics.Count < 1 || customstatistic.denominator.Statistics.Count < 1 || string.IsNullOrEmpty(customstatistic.name))
            {
                ReportRequesteHelper.RemoveCustomStatisticFromGroup(customstatistic.id, group);
            }
            RadAjaxPanel2.ResponseScripts.Add("CloseWnd();");
        }
    }
}
