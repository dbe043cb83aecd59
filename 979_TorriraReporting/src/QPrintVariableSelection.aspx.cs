/*
 * Lets a user build the list of questions for a QPrint report, kept in the session's current
 * report request. grdQuestions shows the available questions and grdRows the chosen ones. The add
 * and remove handlers edit the request's question collection, then RefreshDisplay rebinds both
 * grids and sets what is visible from the optQuestions radio choice. Search boxes store their
 * trimmed text in session keys and rebind the matching grid. Before a save, the radio choice is
 * copied into the request's selection mode.
 */
using System;
using System.Data;
using Torrira.Reporting.GenericReportRequest.xml;

namespace Torrira.Reporting
{
    public partial class QPrintVariableSelection : ReportSettingBasePage
    {
        protected void Page_Load(object sender, System.EventArgs e)
        {
            // Each search box passes its button's client name and the key event to the client-side
            // InputKeyUp function.
            FindVariableTxt.Attributes.Add("onkeypress", "InputKeyUp('ctl00:MainContent:FindVariableBt', event);");
            FindSelectedVariableTxt.Attributes.Add("onkeypress", "InputKeyUp('ctl00:MainContent:FindSelectedVariableBt', event);");
            if (!IsPostBack)
            {
                // Only on the first request, so search text stored by an earlier visit to the page
                // is gone; postbacks keep the current filters.
                Session.Remove("FindVariable");
                Session.Remove("FindSelectedVariable");
                ValidateProjectSelection();
                // The radio list starts from the selection mode already stored in the request, and
                // RefreshDisplay then shows the panels that match it.
                optQuestions.SelectedValue = SessionInformation.CurrentGenericReportRequest.Report.QPrintRequest.QPQuestions.selection.ToString();
                RefreshDisplay();
            }
        }

        protected void btnAddAllOpen_Click(object _sender, System.EventArgs _e)
        {
            try
            {
                // Adds every open question not yet in the list, using CheckExistingQuestion to
                // skip aliases already chosen; for example, with three open rows of which one is
                // already selected, two entries are added.
                DataSet ds = DataSource.QuestionsDS.GetGenericAvailableOpen();
                if (ds != null && ds.Tables[0] != null && ds.Tables[0].Rows.Count > 0)
                {
                    foreach (DataRow row in ds.Tables[0].Rows)
                    {
                        string alias = (string)row["Alias"];
                        if (!CheckExistingQuestion(alias))
                        {
                            QPQuestion _QPQuestion = new QPQuestion();
                            _QPQuestion.alias = alias;
                            SessionInformation.CurrentGenericReportRequest.Report.QPrintRequest.QPQuestions.QPQuestionCollection.Add(_QPQuestion);
                        }
                    }
                    RefreshDisplay();
                }
                else
                {
                    // No open questions: an alert is queued and the request is left unchanged.
                    DisplayAjaxMessage(Translate("MessageNoOpenEnd"));
                }
            }
            catch (Exception ex)
            {
                // Errors are stored on the session error object instead of being rethrown.
                SessionInformation.CurrentError.ErrorException = ex;
            }
        }

        public void DisplayAjaxMessage(string _message)
        {
            // Newlines become the two characters backslash and n, so the message stays on one line
            // inside the alert script.
            VariablesRadAjaxPanel.ResponseScripts.Add(string.Format("alert('{0}');", _message.Replace("\n", @"\n")));
        }

        /// <summary>
        /// Linear scan comparing aliases exactly; an empty collection returns false.
        /// </summary>
        protected bool CheckExistingQuestion(string _alias)
        {
            bool isExist = false;
            int count = SessionInformation.CurrentGenericReportRequest.Report.QPrintRequest.QPQuestions.QPQuestionCollection.Count;
            for (int i = 0; i < count; i++)
            {
                string alias = SessionInformation.CurrentGenericReportRequest.Report.QPrintRequest.QPQuestions.QPQuestionCollection[i].alias.ToString();
                if (_alias == alias)
                {
                    isExist = true;
                    break;
                }
            }
            return isExist;
        }

        protected void optQuestions_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Same visibility rules as the end of RefreshDisplay: "List" shows the splitter with
            // both grids, "All" shows only the include-all label, and any other value shows the
            // logical-questions label.
            if (optQuestions.SelectedValue == "List")
            {
                RadSplitter1.Visible = true;
                IncludeAllQuestionsLabel.Visible = false;
                IncludeAllLogicalQuestionsLabel.Visible = false;
            }
            else
            {
                RadSplitter1.Visible = false;
                if (optQuestions.SelectedValue == "All")
                {
                    IncludeAllQuestionsLabel.Visible = true;
                    IncludeAllLogicalQuestionsLabel.Visible = false;
                }
                else
                {
                    IncludeAllQuestionsLabel.Visible = false;
                    IncludeAllLogicalQuestionsLabel.Visible = true;
                }
            }
        }


        protected void btnAddRows_Click(object sender, EventArgs e)
        {
            // The alias is read from the cell at the QuestionAlias column's order index, not from
            // a data key.
            int index = grdQuestions.Columns.FindByUniqueName("QuestionAlias").OrderIndex;

            #region "check for ExistingQuestion"
            // All selected rows are checked before any is added; if the check matches, an alert is
            // shown and the method returns, so nothing is added.
            foreach (Telerik.Web.UI.GridItem _gridItem in grdQuestions.SelectedItems)
            {
                if (SessionInformation.CurrentGenericReportRequest.Report.QPrintRequest.QPQuestions.QPQuestionCollection.IndexOf(((System.Web.UI.WebControls.TableRow)(_gridItem)).Cells[index].Text) > 0)
                {
                    BuildShowAlertOnLoadScript(((System.Web.UI.Control)(this.VariablesRadAjaxPanel)), string.Concat(Translate("VariableAlreadySelected"), ": ", ((System.Web.UI.WebControls.TableRow)(_gridItem)).Cells[index].Text));
                    return;
                }
            }
            #endregion
            // Each selected row becomes a new entry holding only its alias.
            foreach (Telerik.Web.UI.GridItem _gridItem in grdQuestions.SelectedItems)
            {
                QPQuestion _QPQuestion = new QPQuestion();
                _QPQuestion.alias = ((System.Web.UI.WebControls.TableRow)(_gridItem)).Cells[index].Text;
                SessionInformation.CurrentGenericReportRequest.Report.QPrintRequest.QPQuestions.QPQuestionCollection.Add(_QPQuestion);
            }
            RefreshDisplay();
        }

        protected void btnRemoveRows_Click(object sender, EventArgs e)
        {
            // Rows are matched by the alias text shown in grdRows.
            int index = grdRows.Columns.FindByUniqueName("QuestionAlias").OrderIndex;
            foreach (Telerik.Web.UI.GridItem _gridItem in grdRows.SelectedItems)
            {
                // Only the first entry with a matching alias is removed per selected row, so if an
                // alias appears twice, one copy stays.
                for (int i = 0; i < SessionInformation.CurrentGenericReportRequest.Report.QPrintRequest.QPQuestions.QPQuestionCollection.Count; i++)
                {
                    if (SessionInformation.CurrentGenericReportRequest.Report.QPrintRequest.QPQuestions.QPQuestionCollection[i].alias == ((System.Web.UI.WebControls.TableRow)(_gridItem)).Cells[index].Text)
                    {
                        SessionInformation.CurrentGenericReportRequest.Report.QPrintRequest.QPQuestions.QPQuestionCollection.RemoveAt(i);
                        break;
                    }
                }
            }
            RefreshDisplay();
        }

        protected void FindVariable_Click(object sender, EventArgs e)
        {
            // One handler serves both search buttons, told apart by the ID of the clicked
            // ImageButton.
            System.Web.UI.WebControls.ImageButton btn = sender as System.Web.UI.WebControls.ImageButton;
            if (btn.ID == "FindVariableBt")
            {
                Session["FindVariable"] = FindVariableTxt.Text.Trim();
                grdQuestions.DataBind();
            }
            else if (btn.ID == "FindSelectedVariableBt")
            {
                Session["FindSelectedVariable"] = FindSelectedVariableTxt.Text.Trim();
                grdRows.DataBind();
            }
        }

        /// <summary>
        /// Clears both the stored filter and the text box before rebinding, so the grid shows its
        /// unfiltered rows again.
        /// </summary>
        protected void ResetVariable_Click(object sender, EventArgs e)
        {
            System.Web.UI.WebControls.ImageButton btn = sender as System.Web.UI.WebControls.ImageButton;
            if (btn.ID == "FindVariableClr")
            {
                Session.Remove("FindVariable");
                FindVariableTxt.Text = string.Empty;
                grdQuestions.DataBind();
            }
            else if (btn.ID == "FindSelectedVariableClr")
            {
                Session.Remove("FindSelectedVariable");
                FindSelectedVariableTxt.Text = string.Empty;
                grdRows.DataBind();
            }
        }

        protected void MainAjaxManager_OnAjaxRequest(object sender, Telerik.Web.UI.AjaxRequestEventArgs e)
        {
        }

        protected void RadAjaxPanel_OnAjaxRequest(object sender, Telerik.Web.UI.AjaxRequestEventArgs e)
        {
        }

        /// <summary>
        /// Reads the alias cell of a grid row the same way the add and remove handlers do.
        /// </summary>
        private string GetIdValue(Telerik.Web.UI.RadGrid _grid, Telerik.Web.UI.GridItem _gridItem)
        {
            int index = _grid.Columns.FindByUniqueName("QuestionAlias").OrderIndex;
            string questionAlias = ((System.Web.UI.WebControls.TableRow)(_gridItem)).Cells[index].Text;
            // An empty grid cell renders as the non-breaking space entity, which is turned into an
            // empty string here.
            if (questionAlias == "&nbsp;")
            {
                return "";
            }
            return questionAlias;
        }

        /// <summary>
        /// Called after every change to the question list so both grids reflect the session
        /// request.
        /// </summary>
        private void RefreshDisplay()
        {
            grdQuestions.DataBind();
            grdRows.DataBind();
            if (optQuestions.SelectedValue == "List")
            {
                RadSplitter1.Visible = true;
                IncludeAllQuestionsLabel.Visible = false;
                IncludeAllLogicalQuestionsLabel.Visible = false;
            }
            else
            {
                RadSplitter1.Visible = false;
                if (optQuestions.SelectedValue == "All")
                {
                    IncludeAllQuestionsLabel.Visible = true;
                    IncludeAllLogicalQuestionsLabel.Visible = false;
                }
                else
                {
                    IncludeAllQuestionsLabel.Visible = false;
                    IncludeAllLogicalQuestionsLabel.Visible = true;
                }
            }
        }        

        /// <summary>
        /// Copies the radio choice into the request before the base class check; on any exception
        /// the error is recorded and false is returned.
        /// </summary>
        public override bool OnBeforeSaveReport(GenericReportRequest.xml.ReportRequest _reportRequest)
        {
            try
            {
                UpdateReportRequest();
                return base.OnBeforeSaveReport(_reportRequest);
            }
            catch (Exception e)
            {
                SessionInformation.CurrentError.ErrorException = e;
                return false;
            }
        }        

        private void UpdateReportRequest()
        {
            SetSelectedQuestions(SessionInformation.CurrentGenericReportRequest);
        }

        private void SetSelectedQuestions(GenericReportRequest.xml.ReportRequest _request)
        {
            // Values are compared with the enum names; a value matching none of the three leaves
            // the stored selection unchanged.
            if (optQuestions.SelectedItem.Value == QuestionsSelection.all.ToString())
            {
                _request.Report.QPrintRequest.QPQuestions.selection = QuestionsSelection.all;
            }
            else if (optQuestions.SelectedItem.Value == QuestionsSelection.logical.ToString())
            {
                _request.Report.QPrintRequest.QPQuestions.selection = QuestionsSelection.logical;
            }
            else if (optQuestions.SelectedItem.Value == QuestionsSelection.list.ToString())
            {
                _request.Report.QPrintRequest.QPQuestions.selection = QuestionsSelection.list;
            }
        }

        /// <summary>
        /// Both grids share the same helper after each bind.
        /// </summary>
        protected void grdQuestions_DataBound(object sender, EventArgs e)
        {
            Torrira.Reporting.Web.Common.QuestionGridHelper.toggleRowSelectability((Telerik.Web.UI.RadGrid)sender);
        }

        protected void grdRows_DataBound(object sender, EventArgs e)
        {
            Torrira.Reporting.Web.Common.QuestionGridHelper.toggleRowSelectability((Telerik.Web.UI.RadGrid)sender);
        }

        /// <summary>
        /// Empties the session's destination groups collection.
        /// </summary>
        private void RefreshSelectionTree()
        {
            SessionInformation.CurrentDestinationGroups.Clear();
        }
    }
}
