/*
 * Manages the question statistics of the session's current report request through a Telerik grid.
 * The add buttons copy selected grid rows into result-code groups through ReportRequesteHelper,
 * either into each destination group or into one new group. Grid commands and data-source events
 * guard insert and edit and report errors as JavaScript alerts, and each successful change queues
 * RefreshResultCodesSelection() for the browser.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

using Torrira.Reporting;
using Torrira.Data.Reporting;

using Telerik.Web.UI;

public partial class Report_ReportQuestionStatistic : ReportCreationPage
{
    protected ObjectDataSource VariablesDataSource;
    protected ObjectDataSource QuestionStatisticCreationOperationsDataSource;
    protected ObjectDataSource QuestionStatisticEditionOperationsDataSource;
    protected ObjectDataSource QuestionStatisticOptionsDataSource;
    protected ObjectDataSource QuestionStatistics;

    /// <summary>
    /// Directs the base page's group operations at the result-code groups of the session report.
    /// </summary>
    protected override Torrira.Reporting.ReportRequest.xml.ObjectGroupCollection CurrentGroupContainer
    {
        get { return SessionInformation.CurrentReportRequest.Report.ResultCodeGroups.GroupCollection; }
    }

    protected override int FilteredIdColumnIndex
    {
        get { return this.GetColumnIndex("Id", this.grdQuestionStatistic); }
    }

    protected void Page_Load(object sender, EventArgs e)
    {
        if (!this.IsPostBack)
        {
            // The variable table is loaded only on the first request, not on postbacks.
            Torrira.Reporting.DataSource.QuestionStatistics.LoadVariableTable();
            grdQuestionStatistic.MasterTableView.NoMasterRecordsText = ReportingBasePage.Translate("QuesitonStatistic_NoRecord");
        }
    }

    protected void AjaxPanel_AjaxRequest(object sender, AjaxRequestEventArgs e)
    {
    }

    protected void btnAddQuestionStatistic_Click(object sender, ImageClickEventArgs e)
    {
        int idColumn = this.grdQuestionStatistic.Columns.FindByUniqueName("Id").OrderIndex;
        int nameColumn = this.grdQuestionStatistic.Columns.FindByUniqueName("StatisticName").OrderIndex;

        // Every selected row is added to every destination group, so 2 rows and 3 groups make 6
        // calls. The id cell is parsed with int.Parse, so non-numeric text throws FormatException,
        // which this handler does not catch.
        foreach (GridItem gi in this.grdQuestionStatistic.SelectedItems)
        {
            foreach (int groupNbr in GetDestinationGroupNumbers())
            {
                // The statistic name is passed as both the name and the label argument.
                string name = gi.Cells[nameColumn].Text;
                ReportRequesteHelper.AddQuestionStatistic(int.Parse(gi.Cells[idColumn].Text), gi.Cells[nameColumn].Text, groupNbr,name, SessionInformation.CurrentReportRequest.Report);
            }
        }
        this.RadAjaxPanel1.ResponseScripts.Add("RefreshResultCodesSelection();");
        this.grdQuestionStatistic.Rebind();

    }

    protected void btnAddQuestionStatisticToNewGroup_Click(object sender, ImageClickEventArgs e)
    {
        int idColumn = this.grdQuestionStatistic.Columns.FindByUniqueName("Id").OrderIndex;
        int nameColumn = this.grdQuestionStatistic.Columns.FindByUniqueName("StatisticName").OrderIndex;

        // Fetched once before the loop, so every selected row lands in the same new group.
        int nextGroupNumber = this.GetNextGroupNumber();
        string name = "";
        if (this.grdQuestionStatistic.SelectedItems.Count > 0)
        {
            name = ((GridDataItem)this.grdQuestionStatistic.SelectedItems[0]).Cells[nameColumn].Text;
        }

        foreach (GridItem gi in this.grdQuestionStatistic.SelectedItems)
        {
            string label =gi.Cells[nameColumn].Text;
            ReportRequesteHelper.AddQuestionStatistic(int.Parse(gi.Cells[idColumn].Text), gi.Cells[nameColumn].Text, nextGroupNumber,label, SessionInformation.CurrentReportRequest.Report);
        }
        this.RadAjaxPanel1.ResponseScripts.Add("RefreshResultCodesSelection();");
        this.grdQuestionStatistic.Rebind();
    }

    /// <summary>
    /// Runs only for a row in edit mode. Each Controls[0] cast expects the column's editor as its
    /// first control, and a different control type throws InvalidCastException.
    /// </summary>
    protected void grdQuestionStatistic_ItemCreated(object sender, GridItemEventArgs e)
    {
        if (e.Item is GridEditableItem && e.Item.IsInEditMode)
        {
            GridEditableItem item = (GridEditableItem)e.Item;
            TextBox tb = (TextBox)item["StatisticName"].Controls[0];
            tb.Width = Unit.Pixel(100);

            TextBox decimalTextbox = (TextBox)item["NbOfDecimals"].Controls[0];
            decimalTextbox.Width = Unit.Pixel(25);
            // MaxLength 1 allows a single typed character for the number of decimals, such as 0 to
            // 9.
            decimalTextbox.MaxLength = 1;
            tb = (TextBox)item["HighDelimiter"].Controls[0];
            tb.Width = Unit.Pixel(25);
            tb = (TextBox)item["LowDelimiter"].Controls[0];
            tb.Width = Unit.Pixel(25);

            DropDownList ddl = item["Variable"].Controls[0] as DropDownList;
            // AutoPostBack makes a change of variable post back at once, and the attached
            // PreRender handler runs before the list renders.
            ddl.AutoPostBack = true;

            ddl.PreRender += new EventHandler(DropDownList1_PreRender);
        }
    }

    protected void QuestionStatistics_Inserted(object sender, ObjectDataSourceStatusEventArgs _args)
    {
        // An error from the data method is shown by its inner exception's message and marked
        // handled, so it is not thrown again; the refresh script is then skipped. An exception
        // without an inner one throws NullReferenceException here.
        if (_args.Exception != null)
        {
            this.DisplayMessage(_args.Exception.InnerException.Message);
            _args.ExceptionHandled = true;
            return;
        }
        RadAjaxPanel1.ResponseScripts.Add("RefreshResultCodesSelection();");
    }
    protected void QuestionStatistics_Updated(object sender, ObjectDataSourceStatusEventArgs _args)
    {
        if (_args.Exception != null)
        {
            this.DisplayMessage(_args.Exception.InnerException.Message);
            _args.ExceptionHandled = true;
            return;
        }
        RadAjaxPanel1.ResponseScripts.Add("RefreshResultCodesSelection();");
    }

    protected void QuestionStatistics_Deleted(object sender, ObjectDataSourceStatusEventArgs _args)
    {
        if (_args.Exception != null)
        {
            this.DisplayMessage(_args.Exception.InnerException.Message);
            _args.ExceptionHandled = true;
            return;
        }
        RadAjaxPanel1.ResponseScripts.Add("RefreshResultCodesSelection();");
    }

    protected string TranslateForJS(string _key)
    {
        // Doubles single quotes, so "l'option" becomes "l''option".
        return SessionInformation.Translate(_key).Replace("'", "''");
    }

    public void DisplayMessage(string _message)
    {
        // Backslashes are escaped first, so the backslashes added for newlines and quotes are not
        // doubled again. The message it's is sent as alert('it\'s');.
        RadAjaxPanel1.ResponseScripts.Add("alert('" + _message.Replace("\\", "\\\\").Replace("\r", "\\r").Replace("\n", "\\n").Replace("'", "\\'") + "');");
    }

    protected void QuestionStatisticGrid_ItemCommand(object sender, GridCommandEventArgs e)
    {
        if (e.CommandName == "InitInsert")  //when the add new to toolbar click
        {
            // Adding is cancelled when the report has no projects, and also when the variable
            // table has one row or none. Editing, below, is cancelled only when the table has no
            // rows.
            e.Canceled = SessionInformation.CurrentReportRequest.Report.Projects.Count == 0;  //if proj selected
            if (!e.Canceled)
            {
                DataTable variables = Torrira.Reporting.DataSource.QuestionStatistics.GetVariables();
                if (variables.Rows.Count <= 1)
                {
                    e.Canceled = true;
                    DisplayMessage(ReportingBasePage.Translate("QuestionStatistic_Error_NoVariable"));
                }
            }
            else
                DisplayMessage(ReportingBasePage.Translate("NoProjectSelected"));
        }
        else if (e.CommandName == "EditSelected") //if edit seleced
        {
            e.Canceled = SessionInformation.CurrentReportRequest.Report.Projects.Count == 0;
            if (!e.Canceled)
            {
                DataTable variables = Torrira.Reporting.DataSource.QuestionStatistics.GetVariables();
                if (variables.Rows.Count == 0)
                {
                    e.Canceled = true;
                    DisplayMessage(ReportingBasePage.Translate("QuestionStatistic_Error_NoVariable"));
                }
            }
            else
                DisplayMessage(ReportingBasePage.Translate("NoProjectSelected"));
        }
    }
}
