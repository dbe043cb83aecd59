/*
 * Lets the user edit the layout and display options of the report request held in
 * SessionInformation.CurrentReportRequest. On first load, InitializeControls copies the report's
 * settings into the controls, and RefreshObjectTypeGrid hides from the object-type grid every type
 * already placed in columns or rows. The add, remove and swap buttons change the layout's
 * ColumnTypes and RowTypes collections directly, then refresh the three grids. The scalar options
 * travel back to the report only in UpdateReportRequest, which runs on an Ajax request, through
 * the page's before-unload hook, and from OnBeforeSaveReport. Until then, edits to those options
 * exist only in the controls.
 */
using System;
using System.Collections.Generic;

using System.Web.UI.WebControls;
using System.Web.UI;



using Torrira.Reporting.ReportRequest.xml;
using Torrira.Reporting.DataSource;
using RadAjaxPanel = Telerik.Web.UI.RadAjaxPanel;
using GridNavigationModel = Telerik.Web.UI.GridPagerStyleMode;
using Telerik.Web.UI;
using System.Linq;
using ObjectType = Torrira.Reporting.ReportRequest.xml.ObjectType;

namespace Torrira.Reporting
{
public partial  class Report_ReportLayout : ReportCreationPage
{

#region control field declarations

protected Telerik.Web.UI.RadScriptBlock test;
/// <summary>
/// Its FilterExpression is rewritten by RefreshObjectTypeGrid, so grdObjectType lists only object
/// types not yet used in the layout.
/// </summary>
protected System.Web.UI.WebControls.ObjectDataSource ObjectTypeDataSource;
protected System.Web.UI.WebControls.ObjectDataSource StatisticDataSource;
protected System.Web.UI.WebControls.ObjectDataSource SelectedColumnsDataSource;
protected System.Web.UI.WebControls.ObjectDataSource SelectedRowsDataSource;
protected System.Web.UI.WebControls.ObjectDataSource SelectedStatisticDataSource;

protected Telerik.Web.UI.RadAjaxPanel RadAjaxPanel2;
protected System.Web.UI.WebControls.Label lbReportTitle;
protected Telerik.Web.UI.RadTextBox TxtReportTitle;
protected System.Web.UI.WebControls.Label lbReportDescription;
protected Telerik.Web.UI.RadTextBox TxtReportDescription;

protected System.Web.UI.WebControls.Label GroupACol1;
    
/// <summary>
/// Source grid for the add buttons; the handlers read the id and name of selected rows from its
/// cells by column position.
/// </summary>
protected Telerik.Web.UI.RadGrid grdObjectType;
protected System.Web.UI.WebControls.ImageButton btnAddObjectTypeToColumns;
protected System.Web.UI.WebControls.ImageButton btnRemoveObjectTypeFromColumns;
    
protected System.Web.UI.WebControls.Label Panel2;
    
protected Telerik.Web.UI.RadGrid grdSelectedColumns;
protected System.Web.UI.WebControls.ImageButton btnSwapColumnRows;
protected System.Web.UI.WebControls.ImageButton btnAddObjectTypeToRows;
protected System.Web.UI.WebControls.ImageButton btnRemoveObjectTypeFromRows;


protected System.Web.UI.WebControls.Label Panel3;
    
protected Telerik.Web.UI.RadGrid grdSelectedRows;

protected System.Web.UI.WebControls.Label TitleGroupBy;
protected System.Web.UI.WebControls.CheckBox ChkInterviewers;
protected System.Web.UI.WebControls.CheckBox chkProject;

protected System.Web.UI.WebControls.Label panTotalOption;
protected System.Web.UI.WebControls.CheckBox totalFilterH;
protected System.Web.UI.WebControls.CheckBox totalFilterV;
protected System.Web.UI.WebControls.CheckBox chkGrandTotalFilter;

protected System.Web.UI.WebControls.Label panDisplayOption;
protected System.Web.UI.WebControls.Label lblLanguageChoice;
protected System.Web.UI.WebControls.DropDownList cbLanuageChoice;
protected System.Web.UI.WebControls.CheckBox chkDisplayEmptyLines;
protected System.Web.UI.WebControls.CheckBox chkVerticalStatistic;

protected System.Web.UI.WebControls.Label lblRndOption;
protected System.Web.UI.WebControls.DropDownList cbRndOption;
protected System.Web.UI.WebControls.Label lblDecimal;
protected System.Web.UI.WebControls.TextBox txtDecimal;
protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidatorDecimal;
protected System.Web.UI.WebControls.RangeValidator RangeValidatorDecimal;

protected System.Web.UI.WebControls.Label lblFormatTime;
protected System.Web.UI.WebControls.DropDownList cbFormatTime;


protected System.Web.UI.WebControls.Label PanelPageLayout;
protected System.Web.UI.WebControls.Label DisplayFilterDefinitionLabel;
protected System.Web.UI.WebControls.DropDownList cbDisplayFilterOptions;
protected System.Web.UI.WebControls.CheckBox chkDisplayDateFilter;
protected System.Web.UI.WebControls.CheckBox chkDisplayTimeFilter;
protected System.Web.UI.WebControls.CheckBox chkDisplayRespondentsFilter;
#endregion

#region initialisation & viewState
protected void Page_Load(object sender, System.EventArgs e)
{
    // Runs only on the first request, because on postbacks the controls carry the user's posted
    // values and reloading them from the report would overwrite those edits.
    if (!IsPostBack)
    {
        ValidateProjectSelection();
        InitializeControls();
        // The before-unload hook added next makes the browser call the client-side
        // UpdateReportRequest when the user leaves, so unsaved option changes are pushed back.
        RefreshObjectTypeGrid();
        ((MasterPage)Master).MasterpageBodyTag.Attributes.Add("onBeforeUnload", "return UpdateReportRequest();");
    }
    // Assigned on every request, postbacks included, not only on first load.
    AjaxManager = RadAjaxPanel2;
}

private void InitializeControls()
{
    // The report object is read from session; controls are filled from it, and the two defaults
    // below are also written back into it.
    Torrira.Reporting.ReportRequest.xml.Report report = SessionInformation.CurrentReportRequest.Report;
    // labels
    TxtReportTitle.Text = report.title;
    TxtReportDescription.Text = report.description;
    totalFilterH.Checked = report.hasTotalFilterHorizontal;
    totalFilterV.Checked = report.hasTotalFilterVertical;
    chkGrandTotalFilter.Checked = report.hasGrandTotalFilter;
    // A grand total forces both sub-totals, so the horizontal and vertical checkboxes are locked,
    // matching chkGrandTotalFilter_OnCheckedChanged.
    if (chkGrandTotalFilter.Checked)
    {
        totalFilterH.Enabled = false;
        totalFilterV.Enabled = false;
    }

    // An empty label language falls back to the application language and is stored in the report,
    // so the drop-down always gets a value to select.
    if (string.IsNullOrEmpty(report.labelLanguage))
    {
        report.labelLanguage = SessionInformation.ApplicationLanguage;
    }

    cbLanuageChoice.SelectedValue = report.labelLanguage;
    chkDisplayEmptyLines.Checked = report.hasEmptyLines;
    chkDisplayDateFilter.Checked = report.hasDateFilter;
    chkDisplayTimeFilter.Checked = report.hasTimeFilter;
    chkDisplayRespondentsFilter.Checked = report.hasRespondentsFilter;
    // An empty filter-display option defaults to "InReportHeader" and is also stored back in the
    // report.
    if (string.IsNullOrEmpty(report.displayFilterOptions))
    {
        report.displayFilterOptions = "InReportHeader";
    }
    cbDisplayFilterOptions.SelectedValue = report.displayFilterOptions;
    // With "None", no filter definition is shown, so the three per-filter checkboxes are disabled,
    // as in cbDisplayFilterOptions_OnSelectedIndexChanged.
    if(cbDisplayFilterOptions.SelectedValue.ToString() == "None")
    {
        chkDisplayDateFilter.Enabled = false;
        chkDisplayTimeFilter.Enabled = false;
        chkDisplayRespondentsFilter.Enabled = false;
    }
    chkVerticalStatistic.Checked = report.hasVerticalStatistics;
    ChkInterviewers.Checked = report.hasGroupByInterviewer;
    chkProject.Checked = report.hasGroupByProject;


    cbFormatTime.SelectedValue = report.timeFormat;
    txtDecimal.Text = report.NumberOfDecimal.ToString();
    cbRndOption.SelectedValue = report.RoundOption;
}



/// <summary>
/// Builds an exclusion list from the ids already placed in columns and rows and applies it as the
/// source grid's filter. For example, columns 3 and 5 plus row 7 give "3,5,7," which is trimmed to
/// "ObjectTypeId not in (3,5,7)". When both collections are empty, no filter is set on this
/// request.
/// </summary>
private void RefreshObjectTypeGrid()
{
    string strNotIn = "";
    foreach (ObjectType col in SessionInformation.CurrentReportRequest.Report.ReportLayout.ColumnTypes)
    {
        strNotIn += col.id + ",";
    }

    foreach (ObjectType row in SessionInformation.CurrentReportRequest.Report.ReportLayout.RowTypes)
    {
        strNotIn += row.id + ",";
    }

    if (strNotIn != "")
    {
        // Drops the trailing comma left by the loops.
        strNotIn = strNotIn.Remove(strNotIn.Length - 1);
        ObjectTypeDataSource.FilterExpression = "ObjectTypeId not in (" + strNotIn + ")";
    }

    // All three grids are rebound, because any layout change affects both the source list and the
    // selected lists.
    grdObjectType.Rebind();
    grdSelectedColumns.Rebind();
    grdSelectedRows.Rebind();


}

#endregion

#region ObjectType Management

    
/// <summary>
/// Adds the selected object types to the report columns, with result codes handled as a special
/// case. When the helper reports that the layout already uses result codes, a true containsResult
/// blocks the add with a message; otherwise the whole selection is added. When result codes are not
/// used yet, a selection that includes them is accepted only if it is a single item and no columns
/// exist. Nothing happens, not even a refresh, when nothing is selected.
/// </summary>
protected void btnAddObjectTypeToColumns_Click(object sender, System.Web.UI.ImageClickEventArgs e)
{

    bool containsResult = false;
    bool isSourceContainsResult = ReportRequesteHelper.ReportLayoutUsesObjectType(Torrira.Data.Reporting.ObjectType.Types.ResultCode, SessionInformation.CurrentReportRequest.Report, ref containsResult);


    if (grdObjectType.SelectedItems.Count != 0)
    {
        if (isSourceContainsResult)
        {
            if (containsResult)
            {
                DisplayMessage(Translate("CannotAddWithResultCodes"));
                return;
            }
           AddSelectionToColumn();
        }
        else
        {
            if (SelectionContainsResultCodes())
            {
                // A result-code type may start the column axis only alone: exactly one selected
                // item and zero existing columns. Selecting it together with others, or adding it
                // to non-empty columns, shows SelectResultCodesAlone.
                if (grdObjectType.SelectedItems.Count == 1 && SessionInformation.CurrentReportRequest.Report.ReportLayout.ColumnTypes.Count == 0)
                {
                    int objectTypeIdColumn = grdObjectType.Columns.FindByUniqueName("ObjectTypeId").OrderIndex;
                    int objectTypeNameColumn = grdObjectType.Columns.FindByUniqueName("ObjectTypeName").OrderIndex;

                    AddColumnObjectType(int.Parse(grdObjectType.SelectedItems[0].Cells[objectTypeIdColumn].Text), grdObjectType.SelectedItems[0].Cells[objectTypeNameColumn].Text);
                }
                else
                {
                    DisplayMessage(Translate("SelectResultCodesAlone"));
                    return;
                }
            }
            else
            {
                AddSelectionToColumn();
            }
        }

        // Refreshing reapplies the exclusion filter, so the types just added disappear from the
        // source grid.
        RefreshObjectTypeGrid();
    }
}

/// <summary>
/// Adds every selected row of the source grid as a column, reading id and name by the grid's column
/// order. Duplicates are not checked here; the exclusion filter keeps ids already placed out of the
/// source grid.
/// </summary>
private void AddSelectionToColumn()
{
    int objectTypeIdColumn = grdObjectType.Columns.FindByUniqueName("ObjectTypeId").OrderIndex;
    int objectTypeNameColumn = grdObjectType.Columns.FindByUniqueName("ObjectTypeName").OrderIndex;
    foreach (GridItem item in grdObjectType.SelectedItems)
    {
        // int.Parse throws if the id cell does not hold an integer.
        AddColumnObjectType(int.Parse(item.Cells[objectTypeIdColumn].Text), item.Cells[objectTypeNameColumn].Text);
        
    }
}
private void AddColumnObjectType(int _id, string _name)
{
    // The collection's Add returns the added item, which is cast back and filled in after
    // insertion.
    ObjectType newObjectType = (ObjectType)(SessionInformation.CurrentReportRequest.Report.ReportLayout.ColumnTypes.Add(new ObjectType()));
    newObjectType.id = _id;
    newObjectType.name = _name;
}

/// <summary>
/// Returns true as soon as any selected item's id equals the ResultCode type value; returns false
/// for an empty selection.
/// </summary>
private bool SelectionContainsResultCodes()
{
    int objectTypeIdColumn = grdObjectType.Columns.FindByUniqueName("ObjectTypeId").OrderIndex;
    foreach (GridItem item in grdObjectType.SelectedItems)
    {
        if (Int32.Parse(item.Cells[objectTypeIdColumn].Text) == (int)Torrira.Data.Reporting.ObjectType.Types.ResultCode)
            return true;
    }
    return false;
}

/// <summary>
/// Removes from the columns every type selected in grdSelectedColumns, matched by id. The null
/// check on SelectedValue skips the work, including the refresh, when nothing is selected.
/// </summary>
protected void btnRemoveObjectTypeFromColumns_Click(object sender, System.Web.UI.ImageClickEventArgs e)
{
    if (grdSelectedColumns.SelectedValue != null)
    {
        int objectTypeIdColumn = grdSelectedColumns.Columns.FindByUniqueName("ObjectTypeId").OrderIndex;
        int objectTypeNameColumn = grdSelectedColumns.Columns.FindByUniqueName("ObjectTypeName").OrderIndex;
        foreach (GridItem item in grdSelectedColumns.SelectedItems)
        {
            RemoveSelectedColumnObjectType(int.Parse(item.Cells[objectTypeIdColumn].Text));
        }

        RefreshObjectTypeGrid();
    }
}

/// <summary>
/// Removes only the first column type with this id. Returning right after Remove means the loop
/// never continues over the changed collection.
/// </summary>
private void RemoveSelectedColumnObjectType(int _id)
{
    foreach (ObjectType SelectedObjectType in SessionInformation.CurrentReportRequest.Report.ReportLayout.ColumnTypes)
    {
        if (SelectedObjectType.id == _id)
        {
            SessionInformation.CurrentReportRequest.Report.ReportLayout.ColumnTypes.Remove(SelectedObjectType);
            return;
        }
    }
}

/// <summary>
/// Swaps the underlying collections of RowTypes and ColumnTypes through a temporary, so columns
/// become rows and rows become columns with their order kept.
/// </summary>
protected void btnSwapColumnRows_Click(object sender, System.Web.UI.ImageClickEventArgs e)
{
    ObjectTypeCollection swaper = SessionInformation.CurrentReportRequest.Report.ReportLayout.RowTypes.ObjectTypeCollection;
    SessionInformation.CurrentReportRequest.Report.ReportLayout.RowTypes.ObjectTypeCollection = SessionInformation.CurrentReportRequest.Report.ReportLayout.ColumnTypes.ObjectTypeCollection;
    SessionInformation.CurrentReportRequest.Report.ReportLayout.ColumnTypes.ObjectTypeCollection = swaper;

    RefreshObjectTypeGrid();        
}

/// <summary>
/// Mirrors the column handler for the row axis, with one difference: when the layout already uses
/// result codes, the message is shown when containsResult is false, and the selection is added when
/// it is true.
/// </summary>
protected void btnAddObjectTypeToRows_Click(object sender, System.Web.UI.ImageClickEventArgs e)
{
    bool containsResult = false;
    bool isSourceContainsResult = ReportRequesteHelper.ReportLayoutUsesObjectType(Torrira.Data.Reporting.ObjectType.Types.ResultCode, SessionInformation.CurrentReportRequest.Report, ref containsResult);
    if (grdObjectType.SelectedItems.Count != 0)
    {
        if (isSourceContainsResult)
        {
            if (!containsResult)
            {
                DisplayMessage(Translate("CannotAddWithResultCodes"));
                return;
            }
            else
            {
                AddSelectionToRow();
            }
        }
        else
        {
            if (SelectionContainsResultCodes())
            {
                // As for columns, a result-code type is accepted only as the single selected item
                // when no rows exist yet.
                if (grdObjectType.SelectedItems.Count == 1 && SessionInformation.CurrentReportRequest.Report.ReportLayout.RowTypes.Count == 0)
                {
                    int objectTypeIdColumn = grdObjectType.Columns.FindByUniqueName("ObjectTypeId").OrderIndex;
                    int objectTypeNameColumn = grdObjectType.Columns.FindByUniqueName("ObjectTypeName").OrderIndex;

                    AddRowObjectType(int.Parse(grdObjectType.SelectedItems[0].Cells[objectTypeIdColumn].Text), grdObjectType.SelectedItems[0].Cells[objectTypeNameColumn].Text);
                }
                else
                {
                    DisplayMessage(Translate("SelectResultCodesAlone"));
                    return;
                }
            }
            else
            {
                AddSelectionToRow();
            }
        }

        RefreshObjectTypeGrid();
    }
}

/// <summary>
/// Row counterpart of AddSelectionToColumn: each selected source-grid item is added to RowTypes in
/// selection order.
/// </summary>
private void AddSelectionToRow()
{
    int objectTypeIdColumn = grdObjectType.Columns.FindByUniqueName("ObjectTypeId").OrderIndex;
    int objectTypeNameColumn = grdObjectType.Columns.FindByUniqueName("ObjectTypeName").OrderIndex;
    foreach (GridItem item in grdObjectType.SelectedItems)
    {
        AddRowObjectType(int.Parse(item.Cells[objectTypeIdColumn].Text), item.Cells[objectTypeNameColumn].Text);
    }
}

private void AddRowObjectType(int _id, string _name)
{
    ObjectType newObjectType = (ObjectType)(SessionInformation.CurrentReportRequest.Report.ReportLayout.RowTypes.Add(new ObjectType()));
    newObjectType.id = _id;
    newObjectType.name = _name;
}

/// <summary>
/// Row counterpart of the column remove handler, driven by grdSelectedRows.
/// </summary>
protected void btnRemoveObjectTypeFromRows_Click(object sender, System.Web.UI.ImageClickEventArgs e)
{
    if (grdSelectedRows.SelectedValue != null)
    {
        int objectTypeIdColumn = grdSelectedRows.Columns.FindByUniqueName("ObjectTypeId").OrderIndex;
        int objectTypeNameColumn = grdSelectedRows.Columns.FindByUniqueName("ObjectTypeName").OrderIndex;
        foreach (GridItem item in grdSelectedRows.SelectedItems)
        {
            RemoveSelectedRowObjectType(int.Parse(item.Cells[objectTypeIdColumn].Text));
        }

        RefreshObjectTypeGrid();
    }
}

/// <summary>
/// Removes only the first row type with this id, and returns immediately after changing the
/// collection.
/// </summary>
private void RemoveSelectedRowObjectType(int _id)
{
    foreach (ObjectType SelectedObjectType in SessionInformation.CurrentReportRequest.Report.ReportLayout.RowTypes)
    {
        if (SelectedObjectType.id == _id)
        {
            SessionInformation.CurrentReportRequest.Report.ReportLayout.RowTypes.Remove(SelectedObjectType);
            return;
        }
    }
}

#endregion

#region Report parameters

/// <summary>
/// Checking the grand total forces both sub-totals on and locks them. Unchecking unlocks them but
/// leaves them checked. Only the controls change; the report is updated later by
/// UpdateReportRequest.
/// </summary>
protected void chkGrandTotalFilter_OnCheckedChanged(object sender, EventArgs e)
{
    if (chkGrandTotalFilter.Checked)
    {
        totalFilterH.Checked = true;
        totalFilterV.Checked = true;
        totalFilterH.Enabled = false;
        totalFilterV.Enabled = false;
    }
    else
    {
        totalFilterH.Enabled = true;
        totalFilterV.Enabled = true;
    }
}


/// <summary>
/// Enables the per-filter checkboxes unless "None" is selected; their checked state is kept either
/// way.
/// </summary>
protected void cbDisplayFilterOptions_OnSelectedIndexChanged(object sender, EventArgs e)
{
    if(cbDisplayFilterOptions.SelectedValue.ToString() == "None")
    {
        chkDisplayDateFilter.Enabled = false;
        chkDisplayTimeFilter.Enabled = false;
        chkDisplayRespondentsFilter.Enabled = false;
    }
    else
    {
        chkDisplayDateFilter.Enabled = true;
        chkDisplayTimeFilter.Enabled = true;
        chkDisplayRespondentsFilter.Enabled = true;
    }
    
}

#endregion

#region Handles Ajax calls
/// <summary>
/// If there are no projects seleceted, then show a message.
/// </summary>
private void ValidateProjectSelection()
{
    if (SessionInformation.CurrentReportRequest.Report.Projects.Count == 0)
    {
        DisplayMessage(Translate("NoProjectSelected"));
    }
}

/// <summary>
/// Any argument other than "UpdateReportRequest" is ignored.
/// </summary>
protected void MainAjaxManager_OnAjaxRequest(object sender, AjaxRequestEventArgs e)
{
    if(e.Argument == "UpdateReportRequest")
    { 
        UpdateReportRequest();
    }
}

/// <summary>
/// This methods updated the report request object with the changes that the user has
/// made or chose on this page.
/// </summary>
private void UpdateReportRequest()
{
    // Locks on the shared session report request, so these field writes do not interleave with
    // other code locking the same object.
    lock (SessionInformation.CurrentReportRequest)
    {
        SessionInformation.CurrentReportRequest.Report.title = TxtReportTitle.Text;
        SessionInformation.CurrentReportRequest.Report.description = TxtReportDescription.Text;

        //Total (Sub-total)
        SessionInformation.CurrentReportRequest.Report.hasTotalFilterHorizontal = totalFilterH.Checked;
        SessionInformation.CurrentReportRequest.Report.hasTotalFilterVertical = totalFilterV.Checked;
        //Total (Grand-total)
        SessionInformation.CurrentReportRequest.Report.hasGrandTotalFilter = chkGrandTotalFilter.Checked;

        //Language
        SessionInformation.CurrentReportRequest.Report.labelLanguage = cbLanuageChoice.SelectedValue;

        //Display empty lines
        SessionInformation.CurrentReportRequest.Report.hasEmptyLines = chkDisplayEmptyLines.Checked;

        //Display filter definition
        SessionInformation.CurrentReportRequest.Report.displayFilterOptions = cbDisplayFilterOptions.SelectedValue;

        SessionInformation.CurrentReportRequest.Report.hasDateFilter = chkDisplayDateFilter.Checked;
        SessionInformation.CurrentReportRequest.Report.hasTimeFilter = chkDisplayTimeFilter.Checked;
        SessionInformation.CurrentReportRequest.Report.hasRespondentsFilter = chkDisplayRespondentsFilter.Checked;

        //Vertical statistics
        SessionInformation.CurrentReportRequest.Report.hasVerticalStatistics = chkVerticalStatistic.Checked;

        // Group by interviewer/project
        SessionInformation.CurrentReportRequest.Report.hasGroupByInterviewer = ChkInterviewers.Checked;
        SessionInformation.CurrentReportRequest.Report.hasGroupByProject = chkProject.Checked;

        SessionInformation.CurrentReportRequest.Report.timeFormat = cbFormatTime.SelectedValue;

        SessionInformation.CurrentReportRequest.Report.RoundOption = cbRndOption.SelectedValue;

        // string.Contains tests for a substring, so the text must appear contiguously inside
        // "0123456789". For example, "3" gives 3 and "34" gives 34, while "35", "x" or an empty
        // box give 0.
        if(txtDecimal.Text.Length == 0 || !"0123456789".Contains(txtDecimal.Text))
        {
            SessionInformation.CurrentReportRequest.Report.NumberOfDecimal = 0;
        }
        else
        {
            SessionInformation.CurrentReportRequest.Report.NumberOfDecimal = Convert.ToInt32(txtDecimal.Text);
        }
    }
}

/// <summary>
/// Pushes the current control values into the session report request before a save, and always
/// returns true.
/// </summary>
public override bool OnBeforeSaveReport(ReportRequest.xml.ReportRequest _reportRequest)
{
    UpdateReportRequest();
    return true;
}


#endregion
}
}
