/*
 * Lets the user choose open-ended questions for the session's report request by moving them
 * between an available grid and a selected grid. Adding appends each checked row's QuestionAlias
 * as an OpenQuestion code, and removing deletes matching codes; both then rebind the two grids.
 * Find and clear buttons store or remove each grid's search text in session under "FindVariable"
 * or "FindSelectedVariable" and rebind that grid only.
 */
using System;
using System.Drawing;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

using Torrira.Data.Reporting;
using Torrira.Reporting;
using Torrira.Reporting.DataSource;
using Torrira.Reporting.GenericReportRequest.xml;

using Telerik.Web.UI;
using Torrira.Reporting.Web.Common;

namespace Torrira.Reporting {
    public partial class OpenQuestionSelection : ReportSettingBasePage {
        #region Method Overload
        protected void Page_Load(object sender, System.EventArgs e) {
            // Runs on every request. A key press in either search box calls the client InputKeyUp
            // with the full client name of that box's find button; those names hard-code the
            // naming container path.
            FindVariableTxt.Attributes.Add("onkeypress", "InputKeyUp('ctl00:MainContent:FindVariableBt', event);");
            FindSelectedVariableTxt.Attributes.Add("onkeypress", "InputKeyUp('ctl00:MainContent:FindSelectedVariableBt', event);");

            if (IsPostBack == false) {
                //Clear Find Open Questions
                Session.Remove("FindVariable");
                Session.Remove("FindSelectedVariable");

                // The grids are bound only when the project selection passes validation.
                if (ValidateProjectSelection()) {
                    RefreshDisplay();
                }
            }
        }
        #endregion

        #region Supporting Methods
        void RefreshDisplay() {
            grdOpenQuestions.DataBind();
            gridSelectedOpen.DataBind();
        }
        #endregion

        #region Button and Selection
        protected void btnAddOpen_Click(System.Object sender, System.EventArgs e) {
            int id = grdOpenQuestions.Columns.FindByUniqueName("QuestionAlias").OrderIndex;
            // Each checked row's QuestionAlias cell text is appended as a new code, in the order
            // the selected items are listed.
            foreach (Telerik.Web.UI.GridItem item in grdOpenQuestions.SelectedItems) {
                OpenQuestion new_item = new OpenQuestion();
                new_item.code = item.Cells[id].Text;
                SessionInformation.CurrentGenericReportRequest.Report.OpenEnds.OpenQuestionCollection.Add(new_item);
            }
            RefreshDisplay();
        }
        protected void btnRemoveOpen_Click(System.Object sender, System.EventArgs e) {
            int id = gridSelectedOpen.Columns.FindByUniqueName("QuestionAlias").OrderIndex;
            foreach (Telerik.Web.UI.GridItem item in gridSelectedOpen.SelectedItems) {
                // For each checked row, only the first entry whose code equals the row's alias
                // text is removed.
                for (int idx = 0; idx < SessionInformation.CurrentGenericReportRequest.Report.OpenEnds.OpenQuestionCollection.Count; idx++) {
                    if (SessionInformation.CurrentGenericReportRequest.Report.OpenEnds.OpenQuestionCollection[idx].code == item.Cells[id].Text) {
                        SessionInformation.CurrentGenericReportRequest.Report.OpenEnds.OpenQuestionCollection.RemoveAt(idx);
                        break;
                    }
                }
            }
            RefreshDisplay();
        }
        protected void FindVariable_Click(System.Object sender, System.EventArgs e) {
            // Cast the sender to a button object.
            ImageButton ImageClicked = sender as ImageButton;

            // One handler serves both find buttons: the sender's ID picks which trimmed search
            // text is stored and which grid is rebound. An unknown ID does nothing.
            if (ImageClicked.ID == "FindVariableBt") {
                Session["FindVariable"] = FindVariableTxt.Text.Trim();
                //Rebind the grid
                grdOpenQuestions.DataBind();
            }
            else if (ImageClicked.ID == "FindSelectedVariableBt") {
                Session["FindSelectedVariable"] = FindSelectedVariableTxt.Text.Trim();
                //Rebind the grid
                gridSelectedOpen.DataBind();
            }
        }
        protected void ResetVariable_Click(System.Object sender, System.EventArgs e) {
            // Cast the sender to a button object.
            ImageButton ImageClicked = sender as ImageButton;

            // Likewise, the sender's ID decides which search text is removed, which box is emptied
            // and which grid is rebound.
            if (ImageClicked.ID == "ClearVariableBt") {
                Session.Remove("FindVariable");
                FindVariableTxt.Text = string.Empty;
                //Rebind the grid
                grdOpenQuestions.DataBind();
            }
            else if (ImageClicked.ID == "FindSelectedVariableClr") {
                Session.Remove("FindSelectedVariable");
                FindSelectedVariableTxt.Text = string.Empty;
                //Rebind the grid
                gridSelectedOpen.DataBind();
            }
        }

        protected void MainAjaxManager_OnAjaxRequest(object sender, Telerik.Web.UI.AjaxRequestEventArgs e) {
        }
        #endregion
        protected void RadAjaxPanel_OnAjaxRequest(object sender, Telerik.Web.UI.AjaxRequestEventArgs e) {
        }

        protected void grd_DataBound(object sender, EventArgs e) {
            //Highlight Invalid Variables
            RadGrid grid = ((RadGrid)sender);
            int IdxInvalid;
            IdxInvalid = grid.Columns.FindByUniqueName("Invalid").OrderIndex;
            foreach (GridItem item in grid.Items) {
                // A row whose Invalid cell text is "1" turns red. The grid then goes to
                // QuestionGridHelper.toggleRowSelectability, as in grdOpenQuestions_DataBound,
                // which skips the highlighting.
                if (item.Cells[IdxInvalid].Text == "1")
                    item.ForeColor = System.Drawing.Color.Red;
            }
            QuestionGridHelper.toggleRowSelectability((RadGrid)sender);
        }

        protected void grdOpenQuestions_DataBound(object sender, EventArgs e) {
            QuestionGridHelper.toggleRowSelectability((RadGrid)sender);
        }
    }
}
