/*
 * Extends the Telerik RadGrid into a grid that keeps its page, page size, sort order, filter
 * values and selected row ids in the user's session, under keys prefixed by the page type and grid
 * ID, and builds a SQL-style where clause from its own filter controls. Init configures the grid,
 * translates its texts through VATranslator and subscribes the sort, paging, grouping, command and
 * item handlers. As items are created, filter controls in the filtering row are registered as
 * filter keys and wired so their values go into session on change and come back on PreRender,
 * while controls in data rows receive a row id read from the UniqueDataKey column. Filter
 * commands, paging and DataBind call GenerateFilter to turn the stored filter values into a filter
 * expression, and the sort and grouping handlers rebuild SortOrder from group fields and column
 * sorts. SetUniqueGridId must run before any session property is read or written, because it fixes
 * their key prefix.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Web.UI;
using System.Web.UI.WebControls;
using Telerik.Web.UI;
using Torrira.Agent.Controls;
using Torrira.Resources.Translator;
using Torrira.Agent.UIHelper;
using System.Data;


namespace Torrira.Agent.Controls
{
    /// <summary>
    /// Design-surface and toolbox metadata; ControlValueProperty names SelectedValue as the
    /// control's value, and DefaultEvent makes NeedDataSource the event a designer wires up by
    /// default.
    /// </summary>
    [ToolboxData("<{0}:TorriraGrid runat=server></{0}:TorriraGrid>")]
    [Designer("Telerik.Web.Design.RadGridDesigner, Telerik.Web.Design, Version=2009.01.0527.20, Culture=neutral, PublicKeyToken=121fae78165ba3d4")]
    [Description("Torrira Grid")]
    [ToolboxBitmap(typeof(RadGrid), "Telerik.Web.UI.Grid.bmp")]
    [DefaultProperty("")]
    [ControlValueProperty("SelectedValue")]
    [DefaultEvent("NeedDataSource")]
    public class TorriraGrid : RadGrid
    {
        #region Constants definition
        /// <summary>
        /// Names under which grid state is kept in session; GetPageProperty and SetPageProperty
        /// prefix each one with UniqueGridId and a colon, so the stored key reads '&lt;page
        /// type&gt;:&lt;grid ID&gt;:&lt;name&gt;'.
        /// </summary>
        private const string pageRowEndIndex = "PageRowEndIndex";
        private const string pageRowStartIndex = "PageRowStartIndex";
        private const string sortExpression = "SortOrder";
        private const string pageIndex = "PageIndex";
        private const string pageDataSize = "PageDataSize";
        private const string gridFilterKeys = "GridFilterKeys";
        /// <summary>
        /// Suffix added to a column name to form a filter value key in GetFilterValue and
        /// SetFilterValue; TorriraGrid_ItemCommand also compares it with the command name, so a
        /// command named 'Filter' applies the filters.
        /// </summary>
        private const string filterKey = "Filter";
        private const string filterExpression = "FilterExpression";
        private const string defaultSortExpresion = "DefaultSortExpression";
        private const string selectedRowIdsPropertyKey = "SelectedRowIds";
        #endregion

        #region Properties definition

        /// <summary>
        /// Prefix for every session key of this grid; it stays empty until SetUniqueGridId runs in
        /// TorriraGrid_Init, so a session property touched before that uses a bare ':' prefix.
        /// </summary>
        public string UniqueGridId { get { return this.uniqueGridId; } }
        protected string uniqueGridId = string.Empty;

        /// <summary>
        /// This is the Sort Expression hat will be applied to the grid
        /// </summary>
        public string DefaultSortExpression
        {
            // Throws whenever the setting is null or empty, so the default sort must be set in
            // markup or code before Init, where SetDefaultSortExpression reads it.
            get
            {
                if (string.IsNullOrEmpty(this.TorriraSettings.DefaultSortExpression))
                    throw new Exception("The default sort Expression cannot be null or empty.");

                return this.TorriraSettings.DefaultSortExpression;
            }
            set
            {
                this.TorriraSettings.DefaultSortExpression = value;
            }
        }
        private string uniqueDataKey = string.Empty;
        /// <summary>
        /// This is the column name that has to be passed as data key name for the grid.
        /// this is required only when the gird has buttons that are to act upon a row and forse a datakey
        /// set for the MasterTableView.
        /// For example a button in the grid to delete the row
        /// </summary>
        public string UniqueDataKey
        {
            // Names the column whose value is cast to int and used as RowId for Torrira controls
            // in data rows; the getter throws when it is empty, and ItemCreated reads it for each
            // data row holding such a control.
            get
            {
                if (String.IsNullOrEmpty(this.TorriraSettings.UniqueDataKey))
                    throw new Exception("The editor param property cannot be empty.");

                return this.TorriraSettings.UniqueDataKey;
            }
            set
            {
                this.TorriraSettings.UniqueDataKey = value;
            }
        }

        private string uniqueParentDataKey = string.Empty;
        public string UniqueParentDataKey
        {
            // Optional, with no empty check; ItemCreated sets a delete button's ParentRowId only
            // when this is set and the bound table has a column of that name.
            get { return this.TorriraSettings.UniqueParentKey; }
            set { this.TorriraSettings.UniqueParentKey = value; }
        }


        #region StartEnd index settings for pager

        public int PageRowEndIndex
        {
            get
            {
                // -1 means nothing has been stored yet and falls back to PageSize;
                // CalculateDataRowRange stores the real value, e.g. 30 for the third page at 10
                // rows.
                int ret = this.GetPageIntProperty(pageRowEndIndex, -1);
                if (ret != -1)
                    return ret;
                return base.PageSize;
            }
            set { this.SetPageProperty(pageRowEndIndex, value); }
        }

        public int PageRowStartIndex
        {
            // Row numbers are 1-based, so an unset start defaults to 1.
            get { return this.GetPageIntProperty(pageRowStartIndex, 1); }
            set { this.SetPageProperty(pageRowStartIndex, value); }
        }

        #endregion

        /// <summary>
        /// This is the sort expression for the grid.
        /// we will use this to enhance it with the sorting fpr each column
        /// </summary>
        public string SortOrder
        {
            get
            {
                // Session holds the sort built by the sort and grouping handlers; when none is
                // stored yet the default expression is returned instead, and an empty default
                // throws.
                string sortExp = this.GetPageStringProperty(sortExpression, string.Empty);

                if (string.IsNullOrEmpty(sortExp))
                {
                    if (this.DefaultSortExpression == null || this.DefaultSortExpression == string.Empty)
                        throw new Exception("The default sort expression cannot be empty, please initialize it in the page constructor.");
                    sortExp = this.DefaultSortExpression;
                }

                return sortExp;
            }
            set { this.SetPageProperty(sortExpression, value); }
        }

        /// <summary>
        /// Zero-based page index kept in session; the setter also moves the grid's CurrentPageIndex
        /// so the stored page and the displayed page stay the same.
        /// </summary>
        protected int PageIndex
        {
            get { return this.GetPageIntProperty(pageIndex, 0); }
            set
            {
                this.SetPageProperty(pageIndex, value);
                base.CurrentPageIndex = value;
            }
        }

        protected int PageDataSize
        {
            // Page size chosen by the user, defaulting to the grid's current PageSize until
            // TorriraGrid_PageSizeChanged stores one; Init copies it back into PageSize on each
            // request.
            get { return this.GetPageIntProperty(pageDataSize, this.PageSize); }
            set { this.SetPageProperty(pageDataSize, value); }
        }

        /// <summary>
        /// Maps a filter key, which is a column name or a comma-separated list of column names, to
        /// the type that picks how GenerateFilter builds its condition; AddFilterKey fills it as
        /// filter controls are created.
        /// </summary>
        protected Dictionary<string, Type> GridFilterKeys
        {
            get
            {
                var keys = this.GetPageProperty<Dictionary<string, Type>>(gridFilterKeys, null);
                // When nothing is stored, or null is stored, an empty dictionary is created and
                // written to session before it is returned.
                if (keys == null)
                {
                    keys = new Dictionary<string, Type>();
                    this.SetPageProperty(gridFilterKeys, keys);
                }
                return keys;
            }
            set { this.SetPageProperty(gridFilterKeys, value); }
        }


        /// <summary>
        /// InnerProperty lets page markup declare these settings as a nested element inside the
        /// grid tag; the backing field starts as a new instance.
        /// </summary>
        [PersistenceMode(PersistenceMode.InnerProperty)]
        public TorriraGridSettings TorriraSettings
        {
            get { return torriraGridSettings; }
            set { torriraGridSettings = value; }
        }


        #endregion

        #region Properties Member
        private TorriraGridSettings torriraGridSettings = new TorriraGridSettings();
        #endregion

        #region Constructors
        /// <summary>
        /// Only the Init handler is attached here; every other handler is attached inside
        /// TorriraGrid_Init.
        /// </summary>
        public TorriraGrid()
        {
            this.Init += new EventHandler(TorriraGrid_Init);
        }
        #endregion

        #region Events

        protected void TorriraGrid_Init(object sender, EventArgs e)
        {
            // Must run first: the unique id is the prefix of every session key, so the default
            // sort, page size and page index below would otherwise be read and written under
            // another key.
            this.SetUniqueGridId();

            // Reads DefaultSortExpression, so Init throws when no default sort was configured.
            this.SetDefaultSortExpression();

            // Restores the user's page size and page from session, so paging carries over between
            // requests within the same session.
            this.PageSize = this.PageDataSize;
            base.CurrentPageIndex = PageIndex;


            ((Control)this).EnableViewState = true;
            // Markup properties are applied before Init, so these assignments override anything
            // declared on the tag: built-in column filtering, sorting and paging are forced on,
            // custom paging and multi-row selection off, columns must be declared, and client-side
            // drag grouping is disabled.
            AllowFilteringByColumn = true;
            AllowSorting = true;
            AllowPaging = true;
            AllowCustomPaging = false;
            AllowMultiRowSelection = false;
            AutoGenerateColumns = false;
            ClientSettings.AllowGroupExpandCollapse = false;
            ClientSettings.AllowDragToGroup = false;
            ClientSettings.EnableRowHoverStyle = true;
            ClientSettings.Selecting.AllowRowSelect = true;
            ClientSettings.Scrolling.UseStaticHeaders = true;

            // Translations use the application's configured source and the language stored in the
            // current login session, so the grid needs a logged-in user session when it
            // initializes.
            var _translator = new VATranslator(ApplicationInformation.VADBConnectionString, ApplicationInformation.UseLinguisticsXMLFile);

            string _language = UserSession.UsrSession.loginSession.Language;

            // Each '##...##' string is a key handed to the translator, and the returned text
            // becomes the tooltip or label.
            this.ClientSettings.ClientMessages.DragToGroupOrReorder = _translator.GetStringTranslated("##PH_Tooltip_DragToGroupOrReorder##", _language);
            this.GroupingSettings.UnGroupTooltip = _translator.GetStringTranslated("##PH_Tooltip_ClickXToUnGroup##", _language);
            this.GroupingSettings.UnGroupButtonTooltip = _translator.GetStringTranslated("##PH_Tooltip_ClickXToUnGroup##", _language);
            this.SortingSettings.SortToolTip = _translator.GetStringTranslated("##PH_Tooltip_ClickHereToSort##", _language);
            this.SortingSettings.SortedAscToolTip = _translator.GetStringTranslated("##PH_Tooltip_SortAsc##", _language);
            this.SortingSettings.SortedDescToolTip = _translator.GetStringTranslated("##PH_Tooltip_SortDesc##", _language);
            this.GroupPanel.Text = _translator.GetStringTranslated("##PH_Message_DragColumnToGroup##", _language);

            //Pager Settings
            PagerStyle.AlwaysVisible = true;
            PagerStyle.ShowPagerText = true;
            PagerStyle.FirstPageToolTip = _translator.GetStringTranslated("##PH_Tooltip_FirstPage##", _language);
            PagerStyle.LastPageToolTip = _translator.GetStringTranslated("##PH_Tooltip_LastPage##", _language);
            PagerStyle.NextPagesToolTip = _translator.GetStringTranslated("##PH_Tooltip_NextPages##", _language);
            PagerStyle.PrevPagesToolTip = _translator.GetStringTranslated("##PH_Tooltip_PrevPages##", _language);

            // Builds the pager text from translated labels placed around RadGrid's numbered
            // placeholders {0} to {5}, which the grid fills at render time; the fixed HTML only
            // adds spacing and bold numbers.
            string pagerTextFormat = _translator.GetStringTranslated("##PH_PagerLabel_ChangePage##", _language);
            pagerTextFormat += ": {4} &nbsp;";
            pagerTextFormat += _translator.GetStringTranslated("##PH_PagerLabel_Page##", _language);
            pagerTextFormat += " <strong>{0}</strong> ";
            pagerTextFormat += _translator.GetStringTranslated("##PH_PagerLabel_Of##", _language);
            pagerTextFormat += " <strong>{1}</strong>, ";
            pagerTextFormat += _translator.GetStringTranslated("##PH_PagerLabel_Items##", _language);
            pagerTextFormat += " <strong>{2}</strong> ";
            pagerTextFormat += _translator.GetStringTranslated("##PH_PagerLabel_To##", _language);
            pagerTextFormat += " <strong>{3}</strong>, ";
            pagerTextFormat += _translator.GetStringTranslated("##PH_PagerLabel_Of##", _language);
            pagerTextFormat += " <strong>{5}</strong>.";
            PagerStyle.PagerTextFormat = pagerTextFormat;
            PagerStyle.AlwaysVisible = true;
            PagerStyle.Mode = GridPagerMode.NextPrevAndNumeric;

            this.MasterTableView.AllowNaturalSort = false;
            this.MasterTableView.NoDetailRecordsText = "";
            // An empty master table shows the translated message wrapped in line breaks; an empty
            // detail table shows nothing.
            this.MasterTableView.NoMasterRecordsText = "<br />" + _translator.GetStringTranslated("##PH_Message_NoItemFound##", _language) + "<br /><br />";

            // Header text and tooltip declared in markup are themselves treated as translation
            // keys and replaced by their translations.
            foreach (GridColumn column in MasterTableView.Columns)
            {
                column.HeaderText = _translator.GetStringTranslated(column.HeaderText, _language);
                column.HeaderTooltip = _translator.GetStringTranslated(column.HeaderTooltip, _language);
            }

            // Handlers attached during Init are in place before postback events are raised later
            // in the page lifecycle, so sort, paging, grouping and command events of the same
            // request reach them.
            SortCommand += new GridSortCommandEventHandler(TorriraGrid_SortCommand);
            PageIndexChanged += new GridPageChangedEventHandler(TorriraGrid_PageIndexChanged);
            PageSizeChanged += new GridPageSizeChangedEventHandler(TorriraGrid_PageSizeChanged);

            GroupsChanging += new GridGroupsChangingEventHandler(TorriraGrid_GroupsChanging);
            ColumnsReorder += new GridColumnsReorderEventHandler(TorriraGrid_ColumnsReorder);

            // Load registers the client row scripts; ItemCreated wires filter and row controls as
            // each grid item is built.
            Load += new EventHandler(TorriraGrid_Load);
            ItemCreated += new GridItemEventHandler(TorriraGrid_ItemCreated);

            ItemCommand += new GridCommandEventHandler(TorriraGrid_ItemCommand);
        }
        /// <summary>
        /// Recursively translates a control tree: the matching branch replaces ToolTip and, where
        /// the control has one, Text with their translations, treating the current values as keys,
        /// and then every child control is visited whatever the parent's type. A new translator is
        /// created on each call, including each recursive one.
        /// </summary>
        public void TranslateControl(Control _ctrl)
        {
            VATranslator _translator = new VATranslator(ApplicationInformation.VADBConnectionString, ApplicationInformation.UseLinguisticsXMLFile);
            string _language = UserSession.UsrSession.loginSession.Language;

            // Tests run in order, so a control matching an earlier test is handled only by that
            // branch; controls of types not listed are left unchanged, but their children are
            // still visited.
            if (_ctrl is TorriraGridButton || _ctrl is Button)
            {
                if (_ctrl is TorriraGridButton)
                {
                    var c = (TorriraGridButton)_ctrl;
                    c.ToolTip = _translator.GetStringTranslated(c.ToolTip, _language);
                    c.Text = _translator.GetStringTranslated(c.Text, _language);
                }
                else
                {
                    var c = (Button)_ctrl;
                    c.ToolTip = _translator.GetStringTranslated(c.ToolTip, _language);
                    c.Text = _translator.GetStringTranslated(c.Text, _language);
                }
            }
            else if (_ctrl is TorriraGridCheckBox || _ctrl is CheckBox)
            {
                if (_ctrl is TorriraGridCheckBox)
                {
                    var c = (TorriraGridCheckBox)_ctrl;
                    c.ToolTip = _translator.GetStringTranslated(c.ToolTip, _language);
                    c.Text = _translator.GetStringTranslated(c.Text, _language);
                }
                else
                {
                    var c = (CheckBox)_ctrl;
                    c.ToolTip = _translator.GetStringTranslated(c.ToolTip, _language);
                    c.Text = _translator.GetStringTranslated(c.Text, _language);
                }
            }
            else if (_ctrl is TorriraGridDatePicker || _ctrl is RadDatePicker)
            {
                if (_ctrl is TorriraGridDatePicker)
                {
                    var c = (TorriraGridDatePicker)_ctrl;
                    c.ToolTip = _translator.GetStringTranslated(c.ToolTip, _language);
                }
                else
                {
                    var c = (RadDatePicker)_ctrl;
                    c.ToolTip = _translator.GetStringTranslated(c.ToolTip, _language);
                }
            }
            else if (_ctrl is TorriraGridComboBox || _ctrl is RadComboBox)
            {
                if (_ctrl is TorriraGridComboBox)
                {
                    var c = (TorriraGridComboBox)_ctrl;
                    c.ToolTip = _translator.GetStringTranslated(c.ToolTip, _language);
                    c.Text = _translator.GetStringTranslated(c.Text, _language);
                }
                else
                {
                    var c = (RadComboBox)_ctrl;
                    c.ToolTip = _translator.GetStringTranslated(c.ToolTip, _language);
                    c.Text = _translator.GetStringTranslated(c.Text, _language);
                }
            }
            else if (_ctrl is TorriraGridImageButton || _ctrl is ImageButton)
            {
                if (_ctrl is TorriraGridImageButton)
                {
                    var c = (TorriraGridImageButton)_ctrl;
                    c.ToolTip = _translator.GetStringTranslated(c.ToolTip, _language);
                }
                else
                {
                    var c = (ImageButton)_ctrl;
                    c.ToolTip = _translator.GetStringTranslated(c.ToolTip, _language);
                }
            }
            else if (_ctrl is TorriraGridTextBox || _ctrl is TextBox)
            {
                if (_ctrl is TorriraGridTextBox)
                {
                    var c = (TorriraGridTextBox)_ctrl;
                    c.ToolTip = _translator.GetStringTranslated(c.ToolTip, _language);
                }
                else
                {
                    var c = (TextBox)_ctrl;
                    c.ToolTip = _translator.GetStringTranslated(c.ToolTip, _language);
                }
            }
            else if (_ctrl is TorriraGridDeleteButton)
            {
                var c = (TorriraGridDeleteButton)_ctrl;
                c.ToolTip = _translator.GetStringTranslated(c.ToolTip, _language);
            }
            else if (_ctrl is TorriraGridSendEmailButton)
            {
                var c = (TorriraGridSendEmailButton)_ctrl;
                c.ToolTip = _translator.GetStringTranslated(c.ToolTip, _language);
            }
            else if (_ctrl is Label)
            {
                var c = (Label)_ctrl;
                c.Text = _translator.GetStringTranslated(c.Text, _language);
                c.ToolTip = _translator.GetStringTranslated(c.ToolTip, _language);
            }
            else if (_ctrl is TorriraGrid || _ctrl is RadGrid)
            {
                if (_ctrl is TorriraGrid)
                {
                    // For a nested grid only the column header texts and tooltips are translated,
                    // the same way Init does for this grid.
                    var c = (TorriraGrid)_ctrl;

                    foreach (GridColumn column in c.MasterTableView.Columns)
                    {
                        column.HeaderText = _translator.GetStringTranslated(column.HeaderText, _language);
                        column.HeaderTooltip = _translator.GetStringTranslated(column.HeaderTooltip, _language);
                    }
                }
                else
                {
                    var c = (RadGrid)_ctrl;

                    foreach (GridColumn column in c.MasterTableView.Columns)
                    {
                        column.HeaderText = _translator.GetStringTranslated(column.HeaderText, _language);
                        column.HeaderTooltip = _translator.GetStringTranslated(column.HeaderTooltip, _language);
                    }
                }
            }
            else if (_ctrl is LiteralControl)
            {
                var c = (LiteralControl)_ctrl;
                c.Text = _translator.GetStringTranslated(c.Text, _language);
            }


            // Recursion covers the whole subtree, so calling this on a row reaches every control
            // inside its cells.
            foreach (Control _controlChild in _ctrl.Controls)
            {
                this.TranslateControl(_controlChild);
            }
        }
        /// <summary>
        /// Runs for each item the grid creates, both during data binding and when items are rebuilt
        /// on postback; the branch is chosen by item type, and the data row branch runs only while
        /// a DataItem is present, which is during binding.
        /// </summary>
        protected void TorriraGrid_ItemCreated(object sender, GridItemEventArgs e)
        {
            string _language = UserSession.UsrSession.loginSession.Language;

            // Header cells hold sort links and labels, which the recursive TranslateControl
            // translates.
            if (e.Item is GridHeaderItem)
            {
                foreach (Control _control in e.Item.Controls)
                {
                    this.TranslateControl(_control);
                }
            }
            else if (e.Item is GridPagerItem)
            {
                // The pager's page size label is found by its RadGrid control ID and given a
                // translated text; the other pager controls are translated recursively.
                VATranslator _translator = new VATranslator(ApplicationInformation.VADBConnectionString, ApplicationInformation.UseLinguisticsXMLFile);
                Label lblPageSize = (Label)e.Item.FindControl("ChangePageSizeLabel");

                if (lblPageSize != null)
                {
                    lblPageSize.Text = _translator.GetStringTranslated("##PH_PagerLabel_PageSize##", _language);
                }

                foreach (Control _control in e.Item.Controls)
                {
                    this.TranslateControl(_control);
                }
            }
            else if (e.Item is GridFilteringItem)
            {
                foreach (Control _control in e.Item.Controls)
                {
                    this.TranslateControl(_control);
                }

                // Walks each cell to wire the Torrira filter controls: each gets this grid's ID,
                // stores its value in session when it changes, shows the stored value again on
                // PreRender, and is registered as a filter key for GenerateFilter.
                foreach (TableCell _cell in ((TableRow)e.Item).Cells)
                {
                    foreach (Control _control in _cell.Controls)
                    {
                        this.TranslateControl(_control);
                        if (_control is TorriraGridCheckBox)
                        {
                            // A check box filter stores '1' or '0' on change, which
                            // GenerateFilter's Boolean branch turns into 'column = 1' or 'column =
                            // 0'.
                            TorriraGridCheckBox filter = (TorriraGridCheckBox)_control;
                            filter.TorriraGridId = this.ID;
                            filter.CheckedChanged += new EventHandler(Filter_ValueChanged);
                            filter.PreRender += new EventHandler(Filter_PreRender);
                            AddFilterKey(filter);
                        }
                        else if (_control is TorriraGridDeleteButton)
                        {
                            // The sender is cast to TorriraGrid without a null check. This only
                            // works when the event comes from a TorriraGrid.
                            TorriraGrid grid = sender as TorriraGrid;
                            TorriraGridDeleteButton btn = _control as TorriraGridDeleteButton;
                            // RowId comes from the UniqueDataKey column of the bound row, which
                            // must hold an int for the cast to succeed.
                            btn.RowId = (int)((DataRowView)e.Item.DataItem)[grid.UniqueDataKey];
                            
                            if (!String.IsNullOrEmpty(grid.UniqueParentDataKey) && ((DataRowView)e.Item.DataItem).Row.Table.Columns.Contains(grid.UniqueParentDataKey))
                                btn.ParentRowId = (int)((DataRowView)e.Item.DataItem)[grid.UniqueParentDataKey];
                        }
                        else if (_control is TorriraGridTextBox)
                        {
                            // Registered as a String key, so the text typed here becomes a LIKE
                            // condition.
                            TorriraGridTextBox txtBox = (TorriraGridTextBox)_control;
                            txtBox.TorriraGridId = this.ID;
                            txtBox.TextChanged += new EventHandler(Filter_ValueChanged);
                            txtBox.PreRender += new EventHandler(Filter_PreRender);

                            AddFilterKey(txtBox);
                        }
                        else if (_control is TorriraGridComboBox)
                        {
                            // Registered as an Int32 key; the SelectedValue is parsed as an
                            // integer when the filter is generated.
                            TorriraGridComboBox cBox = (TorriraGridComboBox)_control;
                            cBox.TorriraGridId = this.ID;
                            cBox.SelectedIndexChanged += new RadComboBoxSelectedIndexChangedEventHandler(Filter_ValueChanged);
                            cBox.PreRender += new EventHandler(Filter_PreRender);

                            AddFilterKey(cBox);
                        }
                        else if (_control is TorriraGridButton)
                        {
                            TorriraGridButton cBox = (TorriraGridButton)_control;
                            cBox.TorriraGridId = this.ID;
                            // Making this the form's DefaultButton means pressing Enter in the
                            // form submits the filter button.
                            if (cBox.ButtonType == TorriraGridButtonType.FilterButtonType)
                                this.Page.Form.DefaultButton = cBox.UniqueID;
                        }
                        else if (_control is TorriraGridDatePicker)
                        {
                            TorriraGridDatePicker dp = (TorriraGridDatePicker)_control;
                            dp.ID = this.ID;

                            // Date changes go to a separate handler because RadDatePicker raises
                            // SelectedDateChanged with its own event arguments.
                            dp.SelectedDateChanged += new Telerik.Web.UI.Calendar.SelectedDateChangedEventHandler(Filter_SelectedDateChanged);
                            dp.PreRender += new EventHandler(Filter_PreRender);

                            AddFilterKey(dp);
                        }
                    }
                }
            }
            else if (e.Item.DataItem != null && e.Item is GridDataItem)
            {
                // Controls in data rows are translated first, then wired to the bound row below.
                foreach (Control _control in e.Item.Controls)
                {
                    this.TranslateControl(_control);
                }

                foreach (TableCell _cell in ((TableRow)e.Item).Cells)
                {
                    foreach (Control _control in _cell.Controls)
                    {
                        // Each branch reads the row id from the UniqueDataKey column, so rows
                        // bound with these controls need that column as an int.
                        if (_control is TorriraGridCheckBox)
                        {
                            ((TorriraGridCheckBox)_control).TorriraGridId = this.ID;
                            int id = (int)((DataRowView)e.Item.DataItem)[this.UniqueDataKey];
                            ((TorriraGridCheckBox)_control).RowId = id;
                            // The checked state is set just before rendering from the session's
                            // selected row ids; see Value_PreRender.
                            _control.PreRender += new EventHandler(Value_PreRender);
                        }
                        else if (_control is TorriraGridDeleteButton)
                        {
                            TorriraGrid grid = sender as TorriraGrid;
                            TorriraGridDeleteButton btn = _control as TorriraGridDeleteButton;
                            btn.RowId = (int)((DataRowView)e.Item.DataItem)[grid.UniqueDataKey];

                            if (!String.IsNullOrEmpty(grid.UniqueParentDataKey) && ((DataRowView)e.Item.DataItem).Row.Table.Columns.Contains(grid.UniqueParentDataKey))
                                btn.ParentRowId = (int)((DataRowView)e.Item.DataItem)[grid.UniqueParentDataKey];
                        }
                        else if (_control is TorriraGridTextBox)
                        {
                            TorriraGridTextBox txtBox = (TorriraGridTextBox)_control;
                            txtBox.TorriraGridId = this.ID;
                            int id = (int)((DataRowView)e.Item.DataItem)[this.UniqueDataKey];
                            ((TorriraGridTextBox)_control).RowId = id;
                            // The text box shows the value of the column named by ColumUniqueName;
                            // null and DBNull leave its declared text unchanged.
                            object _data = ((DataRowView)e.Item.DataItem)[txtBox.ColumUniqueName];
                            if (_data != null && _data != DBNull.Value)
                            {
                                ((TorriraGridTextBox)_control).Text = _data.ToString();
                            }

                            // Edits go to Data_ValueChanged, which records selection changes for
                            // check boxes.
                            txtBox.TextChanged += new EventHandler(Data_ValueChanged);
                        }
                        else if (_control is TorriraGridComboBox)
                        {
                            TorriraGridComboBox cBox = (TorriraGridComboBox)_control;
                            cBox.TorriraGridId = this.ID;
                            int id = (int)((DataRowView)e.Item.DataItem)[this.UniqueDataKey];
                            cBox.RowId = id;
                            // Selects the item whose value equals the column's value as text; null
                            // and DBNull leave the selection as declared.
                            object _data = ((DataRowView)e.Item.DataItem)[cBox.ColumUniqueName];
                           if (_data != null && _data != DBNull.Value)
                            {
                                cBox.SelectedValue = _data.ToString();
                            }
                            cBox.SelectedIndexChanged += new RadComboBoxSelectedIndexChangedEventHandler(Data_ValueChanged);
                        }
                        else if (_control is TorriraGridImageButton)
                        {
                            ((TorriraGridImageButton)_control).TorriraGridId = this.ID;
                            int id = (int)((DataRowView)e.Item.DataItem)[this.UniqueDataKey];
                            ((TorriraGridImageButton)_control).RowId = id;
                        }
                        else if (_control is TorriraGridButton)
                        {
                            ((TorriraGridButton)_control).TorriraGridId = this.ID;
                            int id = (int)((DataRowView)e.Item.DataItem)[this.UniqueDataKey];
                        }
                        else if (_control is TorriraGridDatePicker)
                        {
                            TorriraGridDatePicker dp = (TorriraGridDatePicker)_control;
                            dp.ID = this.ID;
                            int id = (int)((DataRowView)e.Item.DataItem)[this.UniqueDataKey];
                            ((TorriraGridDatePicker)_control).RowId = id;
                            // The date column is converted through its string form, and a null,
                            // DBNull or empty value leaves SelectedDate unset.
                            object _data = ((DataRowView)e.Item.DataItem)[((TorriraGridDatePicker)_control).ColumUniqueName];
                            if (_data != null && _data != DBNull.Value)
                            {
                                string date = _data.ToString();
                                if (!String.IsNullOrEmpty(date))
                                {
                                    ((TorriraGridDatePicker)_control).SelectedDate = Convert.ToDateTime(date);
                                }
                            }
                            // Filter_PreRender runs for this picker too: when a non-empty filter
                            // value is stored under the picker's ColumUniqueName, it becomes the
                            // displayed date.
                            dp.PreRender += new EventHandler(Filter_PreRender);
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Handles command buttons by name: 'ClearFilter' resets all filters, while 'AddFilter' and
        /// 'Filter' apply the filter values in session; change events are raised before the command
        /// in a postback, so the new values are already stored here. Other commands are ignored.
        /// </summary>
        protected void TorriraGrid_ItemCommand(Object source, GridCommandEventArgs e)
        {
            if (e.CommandName == "ClearFilter")
            {
                // Built-in column filters are reset so that the grid itself applies no filter on
                // top of the generated expression.
                foreach (GridColumn _column in this.MasterTableView.Columns)
                {
                    _column.CurrentFilterFunction = GridKnownFunction.NoFilter;
                    _column.CurrentFilterValue = string.Empty;
                }

                // ClearGridFilters empties every stored filter value, returns to the first page
                // and binds once; the view's expression is then cleared and the view rebound.
                this.ClearGridFilters();
                this.MasterTableView.FilterExpression = string.Empty;
                this.MasterTableView.Rebind();
            }
            else if (e.CommandName == "AddFilter" || e.CommandName == TorriraGrid.filterKey)
            {
                foreach (GridColumn _column in e.Item.OwnerTableView.Columns)
                {
                    // The clear filter will disable the filters so if any filter remains enable we need to disble it.
                    // Also the filter is done by the DB so the grid does not need to filter again.
                    _column.CurrentFilterValue = string.Empty;
                    _column.CurrentFilterFunction = GridKnownFunction.NoFilter;
                }

                // Builds the where clause from the session filter values and hands it to the
                // master view before rebinding.
                this.MasterTableView.FilterExpression = this.GenerateFilter();
                this.MasterTableView.Rebind();
            }
        }
        /// <summary>
        /// Registers one client script per configured callback; each binds a click handler to
        /// elements with the class GridRowEditItem or GridRowExecuteItem and passes parts of the
        /// clicked element's id, split on ':'.
        /// </summary>
        protected void TorriraGrid_Load(object sender, EventArgs e)
        {
            if (this.TorriraSettings != null && this.TorriraSettings.ClientSettings != null)
            {
                if (!String.IsNullOrEmpty(this.TorriraSettings.ClientSettings.OnRowEdit))
                {
                    // For an element id such as 'edit:42' the script calls the OnRowEdit function
                    // with '42'; the execute script passes the second and third parts, so
                    // 'run:42:7' gives '42' and '7'.
                    string script = "<script language=\"javascript\">$(document).ready(function(){ $(\".GridRowEditItem\").click( function() { " + this.TorriraSettings.ClientSettings.OnRowEdit + "( $(this).attr( \"id\" ).split(\":\")[1] ); } ) } )</script>";
                    // The script key is fixed, so the block is registered once per page for this
                    // control type even when several grids on the page set different callbacks.
                    this.Page.ClientScript.RegisterClientScriptBlock(this.GetType(), "TorriraSettings_OnClientRowEdit", script);
                }

                if (!String.IsNullOrEmpty(this.TorriraSettings.ClientSettings.OnRowExecute))
                {
                    string script = "<script language=\"javascript\">$(document).ready(function(){ $(\".GridRowExecuteItem\").click( function() { " + this.TorriraSettings.ClientSettings.OnRowExecute + "( $(this).attr( \"id\" ).split(\":\")[1], $(this).attr( \"id\" ).split(\":\")[2] ); } ) } )</script>";
                    this.Page.ClientScript.RegisterClientScriptBlock(this.GetType(), "TorriraSettings_OnClientRowExecute", script);
                }

            }
        }
        /// <summary>
        /// Rebuilds SortOrder when a column header is clicked: group-by fields come first so rows
        /// stay ordered within their groups, then the clicked column. For a grid grouped by Country
        /// descending, a click sorting Name ascending gives 'Country DESC,Name ASC'.
        /// </summary>
        protected void TorriraGrid_SortCommand(Object source, GridSortCommandEventArgs e)
        {
            string sortString = string.Empty;
            // Only the first field of each group expression is used, and a field already present
            // in the string is skipped.
            for (int i = 0; i < MasterTableView.GroupByExpressions.Count; i++)
            {
                GridGroupByField field = MasterTableView.GroupByExpressions[i].GroupByFields[0];
                if (MasterTableView.GroupByExpressions[i].GroupByFields.Count > 0 && !FindSortFieldFromExpresion(sortString, field.FieldAlias))
                {
                    if (!string.IsNullOrEmpty(sortString))
                        sortString += ",";
                    sortString += field.FieldAlias;
                    sortString += field.SortOrder == GridSortOrder.Descending ? " DESC" : " ASC";
                }
            }

            // The comma separates the group fields from the clicked column.
            if (!string.IsNullOrEmpty(sortString))
                sortString += ",";

            sortString += e.SortExpression;
            // Any order other than Descending, including None, is written as ASC.
            sortString += e.NewSortOrder == GridSortOrder.Descending ? " DESC" : " ASC";

            // Storing the string in session is this handler's only effect; it does not rebind.
            this.SortOrder = sortString;
        }
        /// <summary>
        /// Stores the new page, recomputes the row range for it, regenerates the filter expression
        /// from session and rebinds.
        /// </summary>
        protected void TorriraGrid_PageIndexChanged(object source, GridPageChangedEventArgs e)
        {
            this.PageIndex = e.NewPageIndex;

            CalculateDataRowRange();
            MasterTableView.FilterExpression = GenerateFilter();
            MasterTableView.Rebind();
        }
        protected void TorriraGrid_PageSizeChanged(object source, GridPageSizeChangedEventArgs e)
        {
            this.PageDataSize = e.NewPageSize;
            // A new page size restarts at the first page, so with 25 rows per page the range
            // becomes rows 1 to 25.
            this.PageIndex = 0;

            CalculateDataRowRange();
            MasterTableView.FilterExpression = GenerateFilter();
            MasterTableView.Rebind();
        }
        private void CalculateDataRowRange()
        {
            // 1-based inclusive row numbers of the current page: page index 2 with 10 rows per
            // page gives rows 21 to 30.
            this.PageRowStartIndex = this.PageIndex * this.PageDataSize + 1;
            PageRowEndIndex = this.PageRowStartIndex + this.PageDataSize - 1;
        }
        /// <summary>
        /// Intercepts grouping changes so the stored sort lists group fields before column sorts;
        /// an ungroup is carried out here and RadGrid's own handling of it is cancelled.
        /// </summary>
        protected void TorriraGrid_GroupsChanging(object source, GridGroupsChangingEventArgs e)
        {
            // Expanded rows are recorded before the grid rebuilds its items, so OnDataBound can
            // expand them again.
            RememberExpandedRows();
            string sortString = string.Empty;
            if (e.Action == GridGroupsChangingAction.Ungroup && MasterTableView.GroupByExpressions.Contains(e.Expression))
            {
                MasterTableView.GroupByExpressions.Remove(e.Expression);
                e.Canceled = true;
                if (e.Expression.GroupByFields.Count > 0)
                {
                    // The column's SortExpression, blanked when the column was grouped, is
                    // restored from the group's field alias through the column mapping.
                    string columnName = this.GetColumnNameFromExpression(e.Expression.GroupByFields[0].FieldAlias);
                    MasterTableView.Columns.FindByUniqueName(columnName).SortExpression = e.Expression.GroupByFields[0].FieldAlias;
                }
            }


            // Remaining group fields lead the sort string; for a Sort action on a group field the
            // order flips: Ascending is written as DESC, while Descending and None are written as
            // ASC.
            for (int i = 0; i < MasterTableView.GroupByExpressions.Count; i++)
            {
                if (MasterTableView.GroupByExpressions[i].GroupByFields.Count > 0)
                {
                    GridGroupByField field = MasterTableView.GroupByExpressions[i].GroupByFields[0];
                    if (!FindSortFieldFromExpresion(sortString, field.FieldAlias))
                    {
                        if (!string.IsNullOrEmpty(sortString))
                            sortString += ",";

                        if (e.Action == GridGroupsChangingAction.Sort && string.Compare(e.SortedField.FieldName, field.FieldAlias, true) == 0)
                            switch (e.SortedField.SortOrder)
                            {
                                case GridSortOrder.None:
                                    sortString += e.SortedField.FieldName + " ASC";
                                    break;
                                case GridSortOrder.Ascending:
                                    sortString += e.SortedField.FieldName + " DESC";
                                    break;
                                case GridSortOrder.Descending:
                                    sortString += e.SortedField.FieldName + " ASC";
                                    break;
                                default:
                                    break;
                            }
                        else
                        {
                            sortString += field.FieldAlias;
                            sortString += field.SortOrder == GridSortOrder.Descending ? " DESC" : " ASC";
                        }
                    }
                }
            }

            // A newly added group field is appended after the existing groups, with None and
            // Ascending written as ASC.
            if (e.Action == GridGroupsChangingAction.Group && e.Expression.GroupByFields.Count > 0)
            {
                GridGroupByField group = e.Expression.GroupByFields[0];
                if (!FindSortFieldFromExpresion(sortString, e.Expression.GroupByFields[0].FieldAlias))
                {
                    if (!string.IsNullOrEmpty(sortString))
                        sortString += ",";

                    switch (group.SortOrder)
                    {
                        case GridSortOrder.None:
                            sortString += group.FieldAlias + " ASC";
                            break;
                        case GridSortOrder.Ascending:
                            sortString += group.FieldAlias + " ASC";
                            break;
                        case GridSortOrder.Descending:
                            sortString += group.FieldAlias + " DESC";
                            break;
                        default:
                            break;
                    }
                }

                // The mapping is looked up before the SortExpression is blanked, so if it is first
                // built here it still holds this column's expression and the alias can be mapped
                // back on ungroup.
                string columnName = this.GetColumnNameFromExpression(group.FieldAlias);
                MasterTableView.Columns.FindByUniqueName(columnName).SortExpression = string.Empty;
            }

            // Column sorts already set on the view come last, skipping any field the group part
            // already lists.
            for (int i = 0; i < MasterTableView.SortExpressions.Count; i++)
            {
                GridSortExpression sort = MasterTableView.SortExpressions[i];
                if (!FindSortFieldFromExpresion(sortString, sort.FieldName))
                {
                    if (!string.IsNullOrEmpty(sortString))
                        sortString += ",";

                    sortString += sort.FieldName;
                    sortString += sort.SortOrder == GridSortOrder.Descending ? " DESC" : " ASC";
                }
            }

            this.SortOrder = sortString;
            // The ungroup was cancelled above, so the grid is rebound here to show the group
            // removed.
            if (e.Action == GridGroupsChangingAction.Ungroup)
                this.DataBind();
        }
        protected void TorriraGrid_ColumnsReorder(object source, GridColumnsReorderEventArgs e)
        {
            RememberExpandedRows();
        }
        public void CountDataBind()
        {
            Page page = this.Page;
        }
        /// <summary>
        /// Hierarchical indexes of expanded top-level rows, held in this instance between
        /// OnDataBinding and OnDataBound of the same request.
        /// </summary>
        private List<string> expandedRowIndexes = new List<string>();
        private void RememberExpandedRows()
        {
            int _displayedDataRowCount = this.PageSize;
            this.expandedRowIndexes.Clear();
            foreach (GridItem item in this.Items)
            {
                if (item.Expanded)
                {
                    int i = 0;
                    // Only indexes that parse as an int and are below the page size are kept: '3'
                    // is stored, while a nested row such as '3:0' fails to parse and is skipped.
                    if (int.TryParse(item.ItemIndexHierarchical, out i) && i < _displayedDataRowCount
                        && !this.expandedRowIndexes.Contains(item.ItemIndexHierarchical))
                        this.expandedRowIndexes.Add(item.ItemIndexHierarchical);
                }
            }
        }
        private void RestoreExpandedRows()
        {
            foreach (string _expandedIndex in this.expandedRowIndexes)
            {
                int index = 0;
                // An index is restored only when the master view has more items than that index,
                // so rows beyond a smaller rebind are ignored.
                if (int.TryParse(_expandedIndex, out index) && this.MasterTableView.Items.Count > index)
                    this.Items[_expandedIndex].Expanded = true;
            }
        }
        /// <summary>
        /// Expansion is recorded before base binding rebuilds the items and restored after base
        /// OnDataBound has created them.
        /// </summary>
        protected override void OnDataBinding(EventArgs e)
        {
            RememberExpandedRows();
            base.OnDataBinding(e);
        }
        protected override void OnDataBound(EventArgs e)
        {
            base.OnDataBound(e);
            RestoreExpandedRows();
        }

        #endregion

        #region Methodes implimentation
        /// <summary>
        /// Before binding, the row range and the filter expression are recomputed from session, and
        /// the expression is stored where GetFilterExpression reads it.
        /// </summary>
        public override void DataBind()
        {
            this.CalculateDataRowRange();
            string filterExpresion = this.GenerateFilter();
            this.SetFilterExpression(filterExpresion);

            this.CountDataBind();


            base.DataBind();
        }
        /// <summary>
        /// Case-insensitive check whether the field already appears followed by ' ASC' or ' DESC';
        /// 'name' is found in 'Country DESC,Name ASC'.
        /// </summary>
        private bool FindSortFieldFromExpresion(string _expresion, string _field)
        {
            if (_expresion.ToUpper().IndexOf(_field.ToUpper() + " ASC") != -1 || _expresion.ToUpper().IndexOf(_field.ToUpper() + " DESC") != -1)
                return true;

            return false;
        }
        /// <summary>
        /// Maps each column's sort expression to its UniqueName; kept in ViewState so it survives
        /// postbacks and still resolves a column after its SortExpression was blanked for grouping.
        /// </summary>
        private Dictionary<string, string> ColumnManping { get { return (Dictionary<string, string>)this.ViewState["ColumnManping"]; } set { this.ViewState["ColumnManping"] = value; } }
        /// <summary>
        /// Returns an empty string for an expression with no mapped column.
        /// </summary>
        private string GetColumnNameFromExpression(string _expression)
        {
            this.InitColumnNameExpression();

            if (this.ColumnManping.ContainsKey(_expression))
                return this.ColumnManping[_expression];

            return string.Empty;
        }
        private void AddColumnNameExpression(string _expression, string _columnName)
        {
            this.InitColumnNameExpression();

            // Columns without a sort expression are left out of the mapping.
            if (string.IsNullOrEmpty(_expression))
                return;

            if (!this.ColumnManping.ContainsKey(_expression))
            {
                this.ColumnManping.Add(_expression, _columnName);
                return;
            }

            // A duplicate sort expression throws, since one expression could not map back to a
            // single column.
            throw new Exception("Two columns with the same sort expression are not supported.");
        }
        private void InitColumnNameExpression()
        {
            if (this.ColumnManping == null)
            {
                // The dictionary is assigned before the loop because AddColumnNameExpression calls
                // this method again; finding a non-null mapping there, the nested call returns at
                // once instead of rebuilding it.
                this.ColumnManping = new Dictionary<string, string>();
                foreach (GridColumn _tableColumn in this.MasterTableView.Columns)
                {
                    this.AddColumnNameExpression(_tableColumn.SortExpression, _tableColumn.UniqueName);
                }
            }
        }
        /// <summary>
        /// This function generates a where clause of all the filter values present in the grid.
        /// If a filter key holds several fields separated by ',' (for example "Field1,Field2"),
        /// the conditions for these fields are combined with OR, like (if value is "Hello")
        /// "( Field1 LIKE '%Hello%' OR Field2 LIKE '%Hello%' )".
        /// Different filter keys are combined with AND.
        /// </summary>
        /// <returns></returns>
        public string GenerateFilter()
        {
            string whereClause = string.Empty;

            #region Where Clause Generation
            // Keys are visited in dictionary order and each adds at most one parenthesised group;
            // a key whose value is empty or does not parse for its type adds nothing.
            foreach (KeyValuePair<string, Type> filter in this.GridFilterKeys)
            {
                //To Generate sql filter for string type fields
                if (filter.Value == Type.GetType("System.String"))
                {
                    // Single quotes in the value are doubled before it goes inside the LIKE
                    // pattern, so it's becomes it''s.
                    string v = GetFilterValue(filter.Key);
                    if (!string.IsNullOrEmpty(v))
                    {
                        string[] fieldNames = filter.Key.Split(new char[] { ',' });
                        string localCondition = string.Empty;
                        foreach (string f in fieldNames)
                        {
                            if (!string.IsNullOrEmpty(localCondition))
                                localCondition += " OR ";

                            //Filter condition for string and nvarchar feilds.
                            localCondition += string.Format(" {0} LIKE '%{1}%' ", f, v.Replace("'", "''"));
                        }

                        if (!string.IsNullOrEmpty(localCondition))
                            whereClause += "AND ( " + localCondition + " ) ";
                    }
                }
                else if (filter.Value == Type.GetType("System.Int32") && int.TryParse(GetFilterValue(filter.Key), out int intValue))//To Generate Sql Filter for integer type fields
                {
                    // An int key adds 'column = n' for n of 0 or more and 'column IS NULL' for -2;
                    // -1 and other negatives add nothing, so such a value leaves the key out of
                    // the clause.
                    string[] fieldNames = filter.Key.Split(new char[] { ',' });
                    string localCondition = string.Empty;
                    foreach (string f in fieldNames)
                    {
                        if (!string.IsNullOrEmpty(localCondition))
                            localCondition += " OR ";

                        if (intValue > -1)//Filter condition for Integer type fields if value is greater than or equals to 0.
                            localCondition += string.Format(" {0} = {1} ", f, intValue);
                        else if (intValue == -2)//Filter condition for Integer type fields if value= -2 then it is considered as empty value.
                            localCondition += string.Format(" {0} IS NULL ", f);
                    }

                    if (!string.IsNullOrEmpty(localCondition))
                        whereClause += "AND ( " + localCondition + " ) ";
                }
                // This test is a separate if, not part of the chain above, so String and Int32
                // keys reach it too, fail it, and then fail the DateTime test in its else branch.
                if (filter.Value == Type.GetType("System.Boolean"))//To Generate Sql Filter for Boolean type fields
                {
                    int v = GetFilterValue(filter.Key) == "1" || GetFilterValue(filter.Key).ToLower() == "true" ? 1 : 0;
                    // A condition is added only when the stored value parses as an int, and that
                    // number is written: the check box filter's '1' gives 'column = 1' and '0'
                    // gives 'column = 0'.
                    if (int.TryParse(GetFilterValue(filter.Key), out v))
                    {
                        string[] fieldNames = filter.Key.Split(new char[] { ',' });
                        string localCondition = string.Empty;
                        foreach (string f in fieldNames)
                        {
                            if (!string.IsNullOrEmpty(localCondition))
                                localCondition += " OR ";

                            //Filter condition for Boolean type fields
                            localCondition += string.Format(" {0} = {1} ", f, v);
                        }

                        if (!string.IsNullOrEmpty(localCondition))
                            whereClause += "AND ( " + localCondition + " ) ";
                    }
                }
                else if (filter.Value == Type.GetType("System.DateTime"))//To Generate Sql Filter for Datetime type fields
                {
                    string v = GetFilterValue(filter.Key);
                    if (!string.IsNullOrEmpty(v))
                    {
                        string[] fieldNames = filter.Key.Split(new char[] { ',' });
                        string localCondition = string.Empty;
                        foreach (string f in fieldNames)
                        {
                            if (!string.IsNullOrEmpty(localCondition))
                                localCondition += " OR ";

                            //Filter condition for Datetime type fields
                            DateTime fromDate = Convert.ToDateTime(v.Replace("'", "''"));
                            // A date matches its whole day: the stored value is the start, and
                            // 23:59:59 is added for the end, so a value at midnight covers
                            // 00:00:00 to 23:59:59 of that day inclusive.
                            DateTime toDate = fromDate.AddSeconds(59);
                            toDate = toDate.AddMinutes(59);
                            toDate = toDate.AddHours(23);

                            // Both bounds are written inside quotes with DateTime.ToString(), so
                            // they follow the current culture's date format.
                            localCondition += "((" + f + " >= '" + fromDate.ToString() + "') and (" + f + " <= '" + toDate.ToString() + "'))";
                        }

                        if (!string.IsNullOrEmpty(localCondition))
                            whereClause += "AND ( " + localCondition + " ) ";
                    }
                }
            }
            #endregion

            // If anything gets generated , we need to remove the initial AND
            if (whereClause.StartsWith("AND"))
                whereClause = whereClause.Substring(4);

            // An empty string means no key had a usable value.
            return whereClause;
        }
        /// <summary>
        /// Registers a filter control's ColumUniqueName with the type that picks its GenerateFilter
        /// branch: text box String, combo box Int32, check box Boolean and date picker DateTime.
        /// Empty names are skipped, and the first type registered for a name is kept.
        /// </summary>
        protected void AddFilterKey(System.Web.UI.WebControls.WebControl _control)
        {
            if (_control is TorriraGridTextBox)
            {
                TorriraGridTextBox field = (TorriraGridTextBox)_control;
                if (!string.IsNullOrEmpty(field.ColumUniqueName) && !this.GridFilterKeys.ContainsKey(field.ColumUniqueName))
                    this.GridFilterKeys.Add(field.ColumUniqueName, Type.GetType("System.String"));
            }
            else if (_control is TorriraGridComboBox)
            {
                TorriraGridComboBox field = (TorriraGridComboBox)_control;
                if (!string.IsNullOrEmpty(field.ColumUniqueName) && !this.GridFilterKeys.ContainsKey(field.ColumUniqueName))
                    this.GridFilterKeys.Add(field.ColumUniqueName, Type.GetType("System.Int32"));
            }
            else if (_control is TorriraGridCheckBox)
            {
                TorriraGridCheckBox field = (TorriraGridCheckBox)_control;
                if (!string.IsNullOrEmpty(field.ColumUniqueName) && !this.GridFilterKeys.ContainsKey(field.ColumUniqueName))
                    this.GridFilterKeys.Add(field.ColumUniqueName, Type.GetType("System.Boolean"));
            }
            else if (_control is TorriraGridDatePicker)
            {
                TorriraGridDatePicker field = (TorriraGridDatePicker)_control;
                if (!string.IsNullOrEmpty(field.ColumUniqueName) && !this.GridFilterKeys.ContainsKey(field.ColumUniqueName))
                    this.GridFilterKeys.Add(field.ColumUniqueName, Type.GetType("System.DateTime"));
            }
        }
        public void ClearGridFilters()
        {
            // Only the per-column values are emptied, not the key list; the loop writes separate
            // session entries, so it does not change the dictionary being enumerated.
            foreach (string key in this.GridFilterKeys.Keys)
            {
                this.SetFilterValue(key, string.Empty);
            }

            // Page 0 and the empty stored expression are set before DataBind, which then generates
            // and stores an empty filter.
            this.PageIndex = 0;
            this.SetPageProperty(TorriraGrid.filterExpression, string.Empty);
            this.DataBind();
        }
        /// <summary>
        /// Filter values are kept under '&lt;page type&gt;:&lt;grid ID&gt;:&lt;column&gt;:Filter',
        /// and an unset value reads as an empty string.
        /// </summary>
        public string GetFilterValue(string _filterName)
        {
            return this.GetPageProperty<string>(_filterName + ":" + TorriraGrid.filterKey, "");
        }
        public void SetFilterValue(string _filterName, string _filterValue)
        {
            this.SetPageProperty(_filterName + ":" + TorriraGrid.filterKey, _filterValue);
        }
        public void SetFilterExpression(string filterExpresion)
        {
            this.SetPageProperty(TorriraGrid.filterExpression, filterExpresion);
        }
        public string GetFilterExpression()
        {
            return this.GetPageStringProperty(TorriraGrid.filterExpression, "");
        }
        /// <summary>
        /// Copies the configured default sort into session; throws when no default is set.
        /// </summary>
        public void SetDefaultSortExpression()
        {
            this.SetPageProperty(TorriraGrid.defaultSortExpresion, this.DefaultSortExpression);
        }
        public void SetUniqueGridId()
        {
            // The page's runtime type name plus the grid ID, as in '<page type>:Grid1', keeps
            // grids with different IDs, or on different pages, apart within one session.
            this.uniqueGridId = this.Page.GetType().ToString() + ":" + this.ID;
        }

        /// <summary>
        /// Active Row Ids, key used for Id's is '&lt;Page Full Type Name&gt;:&lt;Grid Id&gt;:SelectedRowIds'
        /// </summary>
        /// <returns></returns>
        public List<int> GetSelectedRowIds()
        {
            // An empty list is created and stored on first read, and again after
            // ClearSelectedRowIds has stored null.
            var ids = this.GetPageProperty<List<int>>(TorriraGrid.selectedRowIdsPropertyKey, null);
            if (ids == null)
            {
                ids = new List<int>();
                this.SetPageProperty(TorriraGrid.selectedRowIdsPropertyKey, ids);
            }
            return ids;
        }

        public void SetSelectedRowIds(List<int> _ids)
        {
            this.SetPageProperty(TorriraGrid.selectedRowIdsPropertyKey, _ids);
        }

        public void ClearSelectedRowIds()
        {
            // Stores null rather than an empty list; GetSelectedRowIds creates a new one on the
            // next read.
            this.SetPageProperty(TorriraGrid.selectedRowIdsPropertyKey, null);
        }

        public void AddSelectedRowId(int _id)
        {
            var ids = this.GetSelectedRowIds();
            // An id already in the list is not added again.
            if (!ids.Contains(_id))
                ids.Add(_id);
        }

        public void RemoveSelectedRowId(int _id)
        {
            var ids = this.GetSelectedRowIds();
            // Removing an id that is not in the list does nothing.
            if (ids.Contains(_id))
                ids.Remove(_id);
        }

        public string GetPageStringProperty(string _propertyName, string _defaultValue)
        {
            return this.GetPageProperty<string>(_propertyName, _defaultValue);
        }

        /// <summary>
        /// int is a value type, so a stored null or non-int value fails the cast in GetPageProperty
        /// and the default is returned.
        /// </summary>
        public int GetPageIntProperty(string _propertyName, int _defaultValue)
        {
            return this.GetPageProperty<int>(_propertyName, _defaultValue);
        }

        public T GetPageProperty<T>(string _propertyName, T _defaultValue)
        {
            var val = _defaultValue;

            // Any exception from the session lookup or from the cast to T is swallowed and the
            // default returned, so a value stored with another type, such as a string under an int
            // property, reads as the default.
            try
            {
                val = (T)UserSession.GetKeyValue(this.UniqueGridId + ":" + _propertyName, _defaultValue);
            }
            catch
            {
            }

            return val;
        }

        public void SetPageProperty(string _propertyName, object _propertyValue)
        {
            // Writes under the same '<UniqueGridId>:<name>' key that GetPageProperty reads.
            UserSession.SetKeyValue(this.UniqueGridId + ":" + _propertyName, _propertyValue);
        }

        #region Filter Evetn handlers

        /// <summary>
        /// Change handler for filter controls: the new value is stored in session under the
        /// control's ColumUniqueName; a check box stores '1' or '0', the form GenerateFilter's
        /// Boolean branch parses.
        /// </summary>
        public void Filter_ValueChanged(object sender, EventArgs e)
        {
            if (sender is TorriraGridTextBox)
            {
                TorriraGridTextBox txt = (TorriraGridTextBox)sender;
                this.SetFilterValue(txt.ColumUniqueName, txt.Text);
            }
            else if (sender is TorriraGridComboBox)
            {
                TorriraGridComboBox cbo = (TorriraGridComboBox)sender;
                this.SetFilterValue(cbo.ColumUniqueName, cbo.SelectedValue);
            }
            else if (sender is TorriraGridCheckBox)
            {
                TorriraGridCheckBox cbo = (TorriraGridCheckBox)sender;
                this.SetFilterValue(cbo.ColumUniqueName, cbo.Checked ? "1" : "0");
            }
        }
        protected void Filter_SelectedDateChanged(object sender, Telerik.Web.UI.Calendar.SelectedDateChangedEventArgs e)
        {
            if (sender is TorriraGridDatePicker)
            {
                TorriraGridDatePicker cbo = (TorriraGridDatePicker)sender;
                // Only a picked date is stored, as DateTime.ToString() text; clearing the picker
                // leaves the previously stored value in place.
                if (cbo.SelectedDate.HasValue)
                    this.SetFilterValue(cbo.ColumUniqueName, cbo.SelectedDate.Value.ToString());
            }
        }
        /// <summary>
        /// Restores each filter control from session just before rendering, so the inputs keep
        /// showing the active filter after paging, sorting or a rebind.
        /// </summary>
        public void Filter_PreRender(object sender, EventArgs e)
        {
            if (sender is TorriraGridTextBox)
            {
                TorriraGridTextBox txt = (TorriraGridTextBox)sender;
                txt.Text = this.GetFilterValue(txt.ColumUniqueName);
            }
            else if (sender is TorriraGridComboBox)
            {
                TorriraGridComboBox cbo = (TorriraGridComboBox)sender;
                cbo.SelectedValue = this.GetFilterValue(cbo.ColumUniqueName);
            }
            else if (sender is TorriraGridCheckBox)
            {
                TorriraGridCheckBox cbo = (TorriraGridCheckBox)sender;
                string filterVal = this.GetFilterValue(cbo.ColumUniqueName);
                // '1' or 'true' in any case checks the box; anything else, including an empty
                // value, unchecks it.
                cbo.Checked = filterVal == "1" || filterVal.ToLower() == "true" ? true : false;
            }
            else if (sender is TorriraGridDatePicker)
            {
                TorriraGridDatePicker cbo = (TorriraGridDatePicker)sender;
                string filterVal = this.GetFilterValue(cbo.ColumUniqueName);
                // An empty stored value leaves the picker's date as it is.
                if (!string.IsNullOrEmpty(filterVal))
                    cbo.SelectedDate = Convert.ToDateTime(filterVal);
            }
        }

        public void Value_PreRender(object sender, EventArgs e)
        {
            if (sender is TorriraGridTextBox)
            {
                TorriraGridTextBox valControl = (TorriraGridTextBox)sender;
            }
            else if (sender is TorriraGridComboBox)
            {
                TorriraGridComboBox valControl = (TorriraGridComboBox)sender;
            }
            else if (sender is TorriraGridCheckBox)
            {
                TorriraGridCheckBox valControl = (TorriraGridCheckBox)sender;
                // Only a check box whose ColumUniqueName is 'selected', in any case, is synced: it
                // is checked when its RowId is in the session's selected id list.
                if (valControl.ColumUniqueName != null && valControl.ColumUniqueName.ToLower() == "selected")
                    valControl.Checked = this.GetSelectedRowIds().Contains(valControl.RowId);
            }
            else if (sender is TorriraGridDatePicker)
            {
                TorriraGridDatePicker valControl = (TorriraGridDatePicker)sender;
            }
        }

        public void Data_ValueChanged(object sender, EventArgs e)
        {
            if (sender is TorriraGridTextBox)
            {
                TorriraGridTextBox valControl = (TorriraGridTextBox)sender;
            }
            else if (sender is TorriraGridComboBox)
            {
                TorriraGridComboBox valControl = (TorriraGridComboBox)sender;
            }
            else if (sender is TorriraGridCheckBox)
            {
                TorriraGridCheckBox valControl = (TorriraGridCheckBox)sender;
                // Checking adds the box's RowId to the session's selected ids and unchecking
                // removes it, which Value_PreRender then shows on the next render.
                if (valControl.Checked)
                    this.AddSelectedRowId(valControl.RowId);
                else
                    this.RemoveSelectedRowId(valControl.RowId);
            }
            else if (sender is TorriraGridDatePicker)
            {
                TorriraGridDatePicker valControl = (TorriraGridDatePicker)sender;
            }
        }


        #endregion

        #endregion

    }//end of class
}//end of namespace
