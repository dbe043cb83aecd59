/*
 * Lets the user build the DNIS list of the session's current report request, either by including
 * all DNIS or by moving entries between an available grid and a selected grid. Each grid keeps its
 * checked rows across pages in a RadGridPageState held in session state, saved before paging or
 * acting and reloaded after each bind. The add and remove buttons edit the request's DnisFilter
 * collection directly, then RefreshDisplay rebinds both grids, whose NeedDataSource handlers
 * reread the selected and available lists. When the request already has a project filter, the
 * whole selection panel is disabled.
 */
namespace Torrira.Reporting
{
    using System;
    using System.Drawing;
    using Telerik.Web.UI;
    using Torrira.Data.Reporting;
    using Torrira.Reporting;
    using Torrira.Reporting.GenericReportRequest.xml;
    using Torrira.Reporting.DataSource;

    /// <summary>
    /// Page to select Dnises.
    /// </summary>
    public partial class DnisFilter : ReportSettingBasePage
    {
        /// <summary>
        /// Checked rows of the selected grid, kept in session so they survive postbacks and paging;
        /// on first use the getter stores an empty state keyed by the Id and Name columns, so
        /// callers can use it without a null check.
        /// </summary>
        protected global::Torrira.Reporting.RadGridPageState SelectedGridState
        {
            get
            {
                if (Session["SelectedGridState"] == null)
                {
                    Session["SelectedGridState"] = new RadGridPageState("Id", "Name");
                }
                return Session["SelectedGridState"] as RadGridPageState;
            }
            set
            {
                Session["SelectedGridState"] = value;
            }
        }

        /// <summary>
        /// Same session-backed selection store as SelectedGridState, for the available grid, under
        /// its own session key so the two selections never mix.
        /// </summary>
        protected global::Torrira.Reporting.RadGridPageState AvailableGridState
        {
            get
            {
                if (Session["AvailableGridState"] == null)
                {
                    Session["AvailableGridState"] = new RadGridPageState("Id", "Name");
                }
                return Session["AvailableGridState"] as RadGridPageState;
            }
            set
            {
                Session["AvailableGridState"] = value;
            }
        }

        /// <summary>
        /// Handles the Load event of the Page control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        protected void Page_Load(object sender, System.EventArgs e)
        {
            // Only the first request sets up the page; later postbacks keep the grid and radio
            // state from view state and session.
            if (!this.IsPostBack)
            {
                this.ValidateProjectSelection();
                // With no project filter the DNIS choice is editable: the grids are bound, the
                // radio list mirrors IncludeAll (index 0 for all, 1 for a chosen list), and both
                // grid selections start empty so checks left from an earlier visit are dropped.
                if (SessionInformation.CurrentGenericReportRequest.Report.ProjectFilters.Count == 0)
                {
                    this.RefreshDisplay();
                    if (SessionInformation.CurrentGenericReportRequest.Report.DnisFilter.IncludeAll)
                    {
                        this.choiceSelectionType.SelectedIndex = 0;
                    }
                    else
                    {
                        this.choiceSelectionType.SelectedIndex = 1;
                    }

                    this.SelectedGridState = new RadGridPageState("Id", "Name");
                    this.AvailableGridState = new RadGridPageState("Id", "Name");
                }
                else
                {
                    // A project filter is present, so the DNIS selection panel is disabled rather
                    // than edited.
                    this.RadAjaxPanel2.Enabled = false;
                }
            }
        }

        /// <summary>
        /// Handles the PageIndexChanged event of the grdSelectedDnis control.
        /// </summary>
        /// <param name="source">The source of the event.</param>
        /// <param name="e">The <see cref="Telerik.Web.UI.GridPageChangedEventArgs"/> instance containing the event data.</param>
        protected void grdSelectedDnis_PageIndexChanged(object source, GridPageChangedEventArgs e)
        {
            // Stores the checks of the page being left before the grid moves, so they can be
            // restored when the user returns to it.
            this.SelectedGridState.SavePageSelection(this.grdSelectedDnis);
        }

        protected void grdSelectedDnis_OnDataBound(object sender, EventArgs e)
        {
            // Reapplies the stored checks to the rows now shown, pairing with the save done on
            // page change.
            this.SelectedGridState.LoadPageSelection(this.grdSelectedDnis);

            RadGrid myGrid = (RadGrid)sender;
            // The column's OrderIndex is used as the cell index; a row whose Invalid cell reads 1
            // is drawn in red, any other value leaves the row unchanged.
            int invalidReport = myGrid.Columns.FindByUniqueName("Invalid").OrderIndex;

            foreach (GridItem gridItem in myGrid.Items)
            {
                if (gridItem.Cells[invalidReport].Text == "1")
                {
                    gridItem.ForeColor = Color.Red;
                }
            }
        }

        /// <summary>
        /// Handles the PageIndexChanged event of the grdAvailableDnis control.
        /// </summary>
        /// <param name="source">The source of the event.</param>
        /// <param name="e">The <see cref="Telerik.Web.UI.GridPageChangedEventArgs"/> instance containing the event data.</param>
        protected void grdAvailableDnis_PageIndexChanged(object source, GridPageChangedEventArgs e)
        {
            this.AvailableGridState.SavePageSelection(this.grdAvailableDnis);
        }

        protected void grdAvailableDnis_OnDataBound(object sender, EventArgs e)
        {
            this.AvailableGridState.LoadPageSelection(this.grdAvailableDnis);
        }

        private void UpdateReportRequest()
        {
        }

        /// <summary>
        /// Called before saveReport.
        /// </summary>
        /// <param name="_reportRequest">The _report request.</param>
        /// <returns>
        /// The save result.
        /// </returns>
        public override bool OnBeforeSaveReport(Torrira.Reporting.GenericReportRequest.xml.ReportRequest _reportRequest)
        {
            this.UpdateReportRequest();
            return base.OnBeforeSaveReport(_reportRequest);
        }

        /// <summary>
        /// Handles the SelectedIndexChanged event of the choiceViewAllAgents control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        protected void choiceViewAllAgents_OnSelectedIndexChanged(object sender, EventArgs e)
        {
            this.grdSelectedDnis.DataBind();
        }

        protected void grdSelectedDnis_OnNeedDataSource(object sender, EventArgs e)
        {
            this.grdSelectedDnis.DataSource = Torrira.Reporting.DataSource.Dnis.GetGenericSelected();
        }

        protected void grdAvailableDnis_OnNeedDataSource(object sender, EventArgs e)
        {
            this.grdAvailableDnis.DataSource = Torrira.Reporting.DataSource.Dnis.GetGenericAvailable();
        }

        /// <summary>
        /// Handles the OnClick event of the btnAddDnis control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        protected void btnAddDnis_OnClick(object sender, EventArgs e)
        {
            // Captures checks on the visible page first, otherwise rows ticked since the last page
            // change would be missed.
            this.AvailableGridState.SavePageSelection(this.grdAvailableDnis);

            int key = 0;
            foreach (string id in AvailableGridState.SelectedItems.Keys)
            {
                // Selection keys are the Id column values; a key that is not an integer is
                // skipped. The stored value is the row's Name, copied into the new entry, which is
                // marked valid.
                if (int.TryParse(id, out key))
                {
                    Torrira.Reporting.GenericReportRequest.xml.Dnis dnisFilterListItem = new Torrira.Reporting.GenericReportRequest.xml.Dnis();
                    dnisFilterListItem.id = int.Parse(id);
                    dnisFilterListItem.name = AvailableGridState.SelectedItems[id];    // the value is name
                    dnisFilterListItem.valid = true;

                    SessionInformation.CurrentGenericReportRequest.Report.DnisFilter.Add(dnisFilterListItem);
                }
            }

            // Rebinds so both grids reflect the updated filter, then forgets the checks so the
            // same rows are not added again.
            this.RefreshDisplay();

            this.AvailableGridState.SelectedItems.Clear();
        }

        /// <summary>
        /// Handles the OnClick event of the btnRemoveDnis control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        protected void btnRemoveDnis_OnClick(object sender, EventArgs e)
        {
            // As with adding, the visible page's checks are saved before the selection is read.
            this.SelectedGridState.SavePageSelection(this.grdSelectedDnis);

            int key = 0;
            foreach (string id in SelectedGridState.SelectedItems.Keys)
            {
                if (int.TryParse(id, out key))
                {
                    // Removes the first entry whose id equals the checked key; the break stops the
                    // scan right after RemoveAt, so the shifted indices are not walked.
                    for (int i = 0; i < SessionInformation.CurrentGenericReportRequest.Report.DnisFilter.DnisCollection.Count; i++)
                    {
                        if (SessionInformation.CurrentGenericReportRequest.Report.DnisFilter.DnisCollection[i].id == int.Parse(id))
                        {
                            SessionInformation.CurrentGenericReportRequest.Report.DnisFilter.DnisCollection.RemoveAt(i);
                            break;
                        }
                    }
                }
            }

            this.RefreshDisplay();
            this.SelectedGridState.SelectedItems.Clear();
        }

        /// <summary>
        /// Switching between all and a chosen list discards the available-grid checks and every
        /// DNIS already chosen, so a later switch back starts from an empty list; index 0 means
        /// include all.
        /// </summary>
        protected void choiceSelectionType_OnSelectedIndexChanged(object sender, EventArgs e)
        {
            this.AvailableGridState.SelectedItems.Clear();
            SessionInformation.CurrentGenericReportRequest.Report.DnisFilter.DnisCollection.Clear();
            SessionInformation.CurrentGenericReportRequest.Report.DnisFilter.IncludeAll = (this.choiceSelectionType.SelectedIndex == 0);
            this.RefreshDisplay();
        }

        protected void PageAjaxManager_OnAjaxRequest(object sender, AjaxRequestEventArgs e)
        {
        }

        protected void RadAjaxPanel2_OnAjaxRequest(object sender, AjaxRequestEventArgs e)
        {
            // Select-all toggles act on every row of the full data table, not only the visible
            // page, then reapply the result to the rows shown; any other argument does nothing.
            if (e.Argument == "ToggleSelectAllFiltered")
            {
                this.SelectedGridState.ToggleSelectAllItems(Torrira.Reporting.DataSource.Dnis.GetGenericSelected().Tables[0]);
                this.SelectedGridState.LoadPageSelection(this.grdSelectedDnis);
            }

            if (e.Argument == "ToggleSelectAllAvailable")
            {
                this.AvailableGridState.ToggleSelectAllItems(Torrira.Reporting.DataSource.Dnis.GetGenericAvailable().Tables[0]);
                this.AvailableGridState.LoadPageSelection(this.grdAvailableDnis);
            }
        }

        protected string TranslateForJS(string _key)
        {
            // Doubles each single quote in the translated text, e.g. l'appel becomes l''appel.
            return SessionInformation.Translate(_key).Replace(@"'", @"''");
        }

        /// <summary>
        /// Refresh grids and the including all Dnis label.
        /// </summary>
        private void RefreshDisplay()
        {
            // Rebinding raises NeedDataSource on both grids, which reread the available and
            // selected DNIS lists.
            this.grdAvailableDnis.Rebind();
            this.grdSelectedDnis.Rebind();

            // Exactly one of the grid area and the include-all notice is visible, chosen by
            // IncludeAll.
            this.RadSplitter1.Visible = !SessionInformation.CurrentGenericReportRequest.Report.DnisFilter.IncludeAll;
            this.IncludeAllDnisLabel.Visible = SessionInformation.CurrentGenericReportRequest.Report.DnisFilter.IncludeAll;
        }
    }
}
