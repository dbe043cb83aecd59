// Stand-in for the Telerik UI for ASP.NET AJAX controls the agent console uses (not served, paid):
// grid, combo box, windows, tab strip, tool bar, pickers and script blocks, built on the plain
// System.Web controls. The grid binds its data source and renders its rows as an HTML table through
// its columns' item templates; the client-side (AJAX) behaviour is not rebuilt.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Telerik.Web.UI
{
    /// <summary>Script manager: the page's script references are its business; it renders nothing itself.</summary>
    public class RadScriptManager : Control { }

    /// <summary>A block of markup with code expressions, rendered as is.</summary>
    public class RadCodeBlock : Control { }

    /// <summary>A block of script, rendered as is.</summary>
    public class RadScriptBlock : Control { }

    public partial class RadAjaxManager : Control { }

    public enum WindowBehaviors { None = 0, Resize = 1, Minimize = 2, Close = 4, Pin = 8, Maximize = 16, Move = 32, Reload = 64, Default = 127 }

    /// <summary>A pop-up window opened on the client at NavigateUrl.</summary>
    public class RadWindow : WebControl
    {
        /// <summary>
        /// None of these settings reach the output. This stub renders only the empty span of a
        /// plain WebControl and opens no window, while Telerik renders a client-side pop-up.
        /// </summary>
        public string NavigateUrl { get; set; }
        public string Title { get; set; }
        public bool VisibleOnPageLoad { get; set; }
        public bool VisibleStatusbar { get; set; }
        public bool Modal { get; set; }
        public bool ReloadOnShow { get; set; }
        public bool ShowContentDuringLoad { get; set; }
        public bool DestroyOnClose { get; set; }
        public string OnClientClose { get; set; }
        public string OnClientShow { get; set; }
        public string OffsetElementID { get; set; }
        public WindowBehaviors Behaviors { get; set; } = WindowBehaviors.Default;
    }

    public class WindowCollection : List<RadWindow> { }

    /// <summary>Holds the page's pop-up windows.</summary>
    public class RadWindowManager : RadWindow
    {
        public WindowCollection Windows { get; } = new WindowCollection();
    }

    public class RadComboBoxItem
    {
        private string value;
        public RadComboBoxItem() { }
        public RadComboBoxItem(string text) { Text = text; }
        public RadComboBoxItem(string text, string value) { Text = text; this.value = value; }
        public string Text { get; set; }
        /// <summary>The text when no value is set.</summary>
        public string Value { get { return value ?? Text; } set { this.value = value; } }
        public bool Selected { get; set; }
        public bool Enabled { get; set; } = true;
        public string ToolTip { get; set; }
    }

    public class RadComboBoxItemCollection : List<RadComboBoxItem>
    {
        public RadComboBoxItem FindItemByText(string text) { return Find(i => i.Text == text); }
        public RadComboBoxItem FindItemByValue(string value) { return Find(i => i.Value == value); }
    }

    public class RadComboBoxSelectedIndexChangedEventArgs : EventArgs
    {
        public RadComboBoxSelectedIndexChangedEventArgs(string text, string oldText, string value, string oldValue)
        {
            Text = text; OldText = oldText; Value = value; OldValue = oldValue;
        }
        public string Text { get; private set; }
        public string OldText { get; private set; }
        public string Value { get; private set; }
        public string OldValue { get; private set; }
    }

    public delegate void RadComboBoxSelectedIndexChangedEventHandler(object sender, RadComboBoxSelectedIndexChangedEventArgs e);

    public class RadComboBoxItemsRequestedEventArgs : EventArgs
    {
        public string Text { get; set; }
        public string Message { get; set; }
        public int NumberOfItems { get; set; }
        public bool EndOfItems { get; set; }
    }

    public delegate void RadComboBoxItemsRequestedEventHandler(object sender, RadComboBoxItemsRequestedEventArgs e);

    /// <summary>A drop-down list of items.</summary>
    public class RadComboBox : WebControl
    {
        public RadComboBoxItemCollection Items { get; } = new RadComboBoxItemCollection();
        public bool AutoPostBack { get; set; }
        public bool AllowCustomText { get; set; }
        public bool EnableLoadOnDemand { get; set; }
        public string Text { get; set; }
        public string EmptyMessage { get; set; }
        public string OnClientSelectedIndexChanged { get; set; }
        public string DataTextField { get; set; }
        public string DataValueField { get; set; }
        public bool ShowToggleImage { get; set; } = true;
        public string Skin { get; set; }
        public bool MarkFirstMatch { get; set; }
        public event EventHandler TextChanged;
        public event RadComboBoxSelectedIndexChangedEventHandler SelectedIndexChanged;
        public event RadComboBoxItemsRequestedEventHandler ItemsRequested;

        public int SelectedIndex
        {
            get { return Items.FindIndex(i => i.Selected); }
            set { for (int i = 0; i < Items.Count; i++) Items[i].Selected = i == value; }
        }

        public RadComboBoxItem SelectedItem { get { int i = SelectedIndex; return i < 0 ? null : Items[i]; } }

        public string SelectedValue
        {
            get { var item = SelectedItem; return item == null ? string.Empty : item.Value; }
            set { SelectedIndex = Items.FindIndex(i => i.Value == value); }
        }

        public void ClearSelection() { SelectedIndex = -1; }

        /// <summary>
        /// SelectedIndexChanged, TextChanged and ItemsRequested are never raised in this stub,
        /// which reads no posted value and serves no load-on-demand request. Telerik raises them on
        /// postback or callback.
        /// </summary>
        protected virtual void OnSelectedIndexChanged(RadComboBoxSelectedIndexChangedEventArgs e)
        {
            if (SelectedIndexChanged != null) SelectedIndexChanged(this, e);
        }

        protected virtual void OnTextChanged(EventArgs e)
        {
            if (TextChanged != null) TextChanged(this, e);
        }

        protected virtual void OnItemsRequested(RadComboBoxItemsRequestedEventArgs e)
        {
            if (ItemsRequested != null) ItemsRequested(this, e);
        }

        /// <summary>
        /// Renders a plain select with one option per item, and Text, EmptyMessage and the client
        /// settings are not written out. Telerik renders its own input and drop-down markup.
        /// </summary>
        protected override HtmlTextWriterTag TagKey { get { return HtmlTextWriterTag.Select; } }

        protected override void AddAttributesToRender(HtmlTextWriter writer)
        {
            writer.AddAttribute(HtmlTextWriterAttribute.Name, UniqueID);
            base.AddAttributesToRender(writer);
        }

        protected override void RenderContents(HtmlTextWriter writer)
        {
            foreach (var item in Items)
            {
                writer.AddAttribute(HtmlTextWriterAttribute.Value, item.Value);
                if (item.Selected) writer.AddAttribute(HtmlTextWriterAttribute.Selected, "selected");
                writer.RenderBeginTag(HtmlTextWriterTag.Option);
                writer.WriteEncodedText(item.Text);
                writer.RenderEndTag();
            }
        }
    }

    /// <summary>A text box.</summary>
    public class RadTextBox : TextBox
    {
        public string EmptyMessage { get; set; }
    }

    public class DateInput
    {
        public string DateFormat { get; set; }
        public string DisplayDateFormat { get; set; }
    }

    /// <summary>A date box: the date is typed as text.</summary>
    public partial class RadDatePicker : WebControl
    {
        /// <summary>
        /// The picker renders only an empty span and reads no posted date. SelectedDate keeps what
        /// code sets, and SelectedDateChanged is never raised, unlike Telerik, which renders a date
        /// input and updates the date on postback.
        /// </summary>
        public DateTime? SelectedDate { get; set; }
        public DateTime? DbSelectedDate { get { return SelectedDate; } set { SelectedDate = value; } }
        public DateTime MinDate { get; set; } = new DateTime(1980, 1, 1);
        public DateTime MaxDate { get; set; } = new DateTime(2099, 12, 31);
        public bool AutoPostBack { get; set; }
        public DateInput DateInput { get; } = new DateInput();
        public event Calendar.SelectedDateChangedEventHandler SelectedDateChanged;

        protected virtual void OnSelectedDateChanged(Calendar.SelectedDateChangedEventArgs e)
        {
            if (SelectedDateChanged != null) SelectedDateChanged(this, e);
        }

        public void Clear() { SelectedDate = null; }
    }

    public class RadDateTimePicker : RadDatePicker { }

    public class RadTab : WebControl
    {
        public RadTab() { }
        public RadTab(string text) { Text = text; }
        public RadTab(string text, string value) { Text = text; Value = value; }
        public string Text { get; set; }
        public string Value { get; set; }
        public string NavigateUrl { get; set; }
        public string PageViewID { get; set; }
        public bool Selected { get; set; }
        public int Index { get; internal set; }
        public RadTabStrip TabStrip { get; internal set; }

        /// <summary>The page view named by PageViewID, looked up beside the tab strip.</summary>
        public RadPageView PageView
        {
            get
            {
                if (TabStrip == null || string.IsNullOrEmpty(PageViewID)) return null;
                Control container = TabStrip.NamingContainer ?? TabStrip.Page;
                return container == null ? null : container.FindControl(PageViewID) as RadPageView;
            }
        }
    }

    public class RadTabCollection : System.Collections.ObjectModel.Collection<RadTab>
    {
        private readonly RadTabStrip owner;
        public RadTabCollection() { }
        internal RadTabCollection(RadTabStrip owner) { this.owner = owner; }

        protected override void InsertItem(int index, RadTab item)
        {
            item.TabStrip = owner;
            base.InsertItem(index, item);
            for (int i = 0; i < Count; i++) this[i].Index = i;
        }

        public RadTab Find(Predicate<RadTab> match) { foreach (var t in this) if (match(t)) return t; return null; }
        public RadTab FindTabByValue(string value) { return Find(t => t.Value == value); }
        public RadTab FindTabByText(string text) { return Find(t => t.Text == text); }
    }

    public class RadTabStripEventArgs : EventArgs
    {
        public RadTabStripEventArgs(RadTab tab) { Tab = tab; }
        public RadTab Tab { get; private set; }
    }

    public delegate void RadTabStripEventHandler(object sender, RadTabStripEventArgs e);

    /// <summary>A row of tabs; the selected tab picks the page view of the multi-page.</summary>
    public class RadTabStrip : WebControl
    {
        public RadTabStrip() { Tabs = new RadTabCollection(this); }
        public RadTabCollection Tabs { get; private set; }
        public RadTab FindTabByValue(string value) { return Tabs.FindTabByValue(value); }
        public RadTab FindTabByText(string text) { return Tabs.FindTabByText(text); }
        public string MultiPageID { get; set; }
        /// <summary>
        /// SelectedIndex is a plain number, not tied to the tabs' Selected flags or to the
        /// multi-page. The tabs are not rendered, so TabClick is never raised, while in Telerik
        /// selecting a tab also selects its page view.
        /// </summary>
        public int SelectedIndex { get; set; }
        public RadTab SelectedTab { get { return SelectedIndex >= 0 && SelectedIndex < Tabs.Count ? Tabs[SelectedIndex] : null; } }
        public event RadTabStripEventHandler TabClick;

        protected virtual void OnTabClick(RadTabStripEventArgs e)
        {
            if (TabClick != null) TabClick(this, e);
        }
    }

    public class RadPageView : WebControl
    {
        public bool Selected { get; set; }
    }

    public class RadMultiPageEventArgs : EventArgs
    {
        public RadMultiPageEventArgs(RadPageView pageView) { PageView = pageView; }
        public RadPageView PageView { get; private set; }
    }

    public delegate void RadMultiPageEventHandler(object sender, RadMultiPageEventArgs e);

    /// <summary>Adding a page view puts it in the multi-page and raises PageViewCreated.</summary>
    public class RadPageViewCollection : System.Collections.ObjectModel.Collection<RadPageView>
    {
        private readonly RadMultiPage owner;
        internal RadPageViewCollection(RadMultiPage owner) { this.owner = owner; }

        protected override void InsertItem(int index, RadPageView item)
        {
            base.InsertItem(index, item);
            owner.Created(item);
        }
    }

    /// <summary>Shows one of its page views at a time.</summary>
    public class RadMultiPage : WebControl
    {
        /// <summary>
        /// SelectedIndex and RadPageView.Selected hide nothing here. Each page view added through
        /// PageViews becomes a child control and is rendered, while Telerik shows only the selected
        /// view.
        /// </summary>
        public int SelectedIndex { get; set; }
        public RadMultiPage() { PageViews = new RadPageViewCollection(this); }
        public RadPageViewCollection PageViews { get; private set; }

        internal void Created(RadPageView pageView)
        {
            Controls.Add(pageView);
            OnPageViewCreated(new RadMultiPageEventArgs(pageView));
        }
        public event RadMultiPageEventHandler PageViewCreated;

        protected virtual void OnPageViewCreated(RadMultiPageEventArgs e)
        {
            if (PageViewCreated != null) PageViewCreated(this, e);
        }
    }

    public class RadToolBarItem : WebControl
    {
        public string Text { get; set; }
        public string Value { get; set; }
        public string NavigateUrl { get; set; }
        public string ImageUrl { get; set; }
    }

    public class RadToolBar : WebControl
    {
        public List<RadToolBarItem> Items { get; } = new List<RadToolBarItem>();
    }
}

namespace Telerik.Web.UI.Calendar
{
    public class SelectedDateChangedEventArgs : EventArgs
    {
        public SelectedDateChangedEventArgs(DateTime? oldDate, DateTime? newDate) { OldDate = oldDate; NewDate = newDate; }
        public DateTime? OldDate { get; private set; }
        public DateTime? NewDate { get; private set; }
    }

    public delegate void SelectedDateChangedEventHandler(object sender, SelectedDateChangedEventArgs e);
}

namespace Telerik.Web.UI
{
    public enum GridSortOrder { None = 0, Ascending = 1, Descending = 2 }
    public enum GridPagerMode { NextPrev, NumericPages, NextPrevAndNumeric, Advanced, NextPrevNumericAndAdvanced, Slider }
    public enum GridKnownFunction { NoFilter, Contains, DoesNotContain, StartsWith, EndsWith, EqualTo, NotEqualTo, GreaterThan, LessThan, GreaterThanOrEqualTo, LessThanOrEqualTo, Between, NotBetween, IsEmpty, NotIsEmpty, IsNull, NotIsNull, Custom }
    public enum GridGroupsChangingAction { Group, Ungroup, Sort }

    public class GridSortExpression
    {
        public string FieldName { get; set; }
        public GridSortOrder SortOrder { get; set; }
        public override string ToString() { return FieldName + (SortOrder == GridSortOrder.Descending ? " DESC" : SortOrder == GridSortOrder.Ascending ? " ASC" : ""); }
    }

    public partial class GridSortExpressionCollection : List<GridSortExpression>
    {
        public string GetSortString() { return string.Join(", ", ConvertAll(s => s.ToString()).ToArray()); }
    }

    public class GridGroupByField
    {
        public string FieldName { get; set; }
        public string FieldAlias { get; set; }
        public string HeaderText { get; set; } = string.Empty;
        public GridSortOrder SortOrder { get; set; }
    }

    public class GridGroupByExpression
    {
        public List<GridGroupByField> GroupByFields { get; } = new List<GridGroupByField>();
        public List<GridGroupByField> SelectFields { get; } = new List<GridGroupByField>();
    }

    public class GridTableItemStyle : TableItemStyle { }

    public class GridPagerStyle : GridTableItemStyle
    {
        public bool AlwaysVisible { get; set; }
        public GridPagerMode Mode { get; set; }
        public string PageSizeLabelText { get; set; }
        public string PagerTextFormat { get; set; }
        public bool ShowPagerText { get; set; } = true;
        public string FirstPageToolTip { get; set; }
        public string LastPageToolTip { get; set; }
        public string NextPagesToolTip { get; set; }
        public string PrevPagesToolTip { get; set; }
    }

    public class GridClientEvents
    {
        public string OnRowSelected { get; set; }
        public string OnRowDeselected { get; set; }
        public string OnRowDblClick { get; set; }
        public string OnRowClick { get; set; }
        public string OnGridCreated { get; set; }
    }

    public class GridSelecting { public bool AllowRowSelect { get; set; } }

    public class GridScrolling
    {
        public bool AllowScroll { get; set; }
        public bool UseStaticHeaders { get; set; }
        public Unit ScrollHeight { get; set; }
    }

    public class GridClientMessages { public string DragToGroupOrReorder { get; set; } }

    public class GridClientSettings
    {
        public GridSelecting Selecting { get; } = new GridSelecting();
        public GridScrolling Scrolling { get; } = new GridScrolling();
        public GridClientEvents ClientEvents { get; } = new GridClientEvents();
        public GridClientMessages ClientMessages { get; } = new GridClientMessages();
        public bool AllowColumnsReorder { get; set; }
        public bool AllowDragToGroup { get; set; }
        public bool ReorderColumnsOnClient { get; set; }
        public bool EnableRowHoverStyle { get; set; }
        public bool AllowGroupExpandCollapse { get; set; }
        public bool EnableAlternatingItems { get; set; } = true;
    }

    public class GridGroupingSettings
    {
        public string UnGroupTooltip { get; set; }
        public string UnGroupButtonTooltip { get; set; }
    }

    public class GridSortingSettings
    {
        public string SortToolTip { get; set; }
        public string SortedAscToolTip { get; set; }
        public string SortedDescToolTip { get; set; }
    }

    public class GridGroupPanel { public string Text { get; set; } }

    /// <summary>
    /// A grid column: its header, its cell per data item (from ItemTemplate or DataField), and its
    /// cell in the filter row (from FilterTemplate).
    /// </summary>
    public partial class GridColumn
    {
        public string UniqueName { get; set; }
        public string HeaderText { get; set; } = string.Empty;
        public string HeaderTooltip { get; set; } = string.Empty;
        public string DataField { get; set; }
        public string SortExpression { get; set; }
        public string GroupByExpression { get; set; }
        public string DataFormatString { get; set; }
        public bool Visible { get; set; } = true;
        public bool Display { get; set; } = true;
        public bool Groupable { get; set; } = true;
        public bool Reorderable { get; set; } = true;
        public bool Resizable { get; set; } = true;
        public bool AllowFiltering { get; set; } = true;
        public bool AllowSorting { get; set; } = true;
        public bool AutoPostBackOnFilter { get; set; }
        public bool ShowFilterIcon { get; set; } = true;
        public bool ShowSortIcon { get; set; } = true;
        public Unit FilterControlWidth { get; set; }
        public GridKnownFunction CurrentFilterFunction { get; set; }
        public string CurrentFilterValue { get; set; }
        public GridTableItemStyle HeaderStyle { get; } = new GridTableItemStyle();
        public GridTableItemStyle ItemStyle { get; } = new GridTableItemStyle();
        public GridTableItemStyle FilterItemStyle { get; } = new GridTableItemStyle();
        public GridTableView Owner { get; internal set; }

        /// <summary>Fills the column's cell of a data row.</summary>
        public virtual void InitializeCell(TableCell cell, int columnIndex, GridItem inItem)
        {
            if (inItem is GridFilteringItem)
            {
                SetupFilterControls(cell);
                SetCurrentFilterValueToControl(cell);
            }
            else if (inItem is GridHeaderItem)
            {
                cell.Text = HeaderText;
            }
        }

        protected virtual void SetupFilterControls(TableCell cell) { }
        protected virtual void SetCurrentFilterValueToControl(TableCell cell) { }
        protected virtual void SetCurrentFilterValueFromControl(TableCell cell) { }
    }

    public class GridBoundColumn : GridColumn
    {
        public override void InitializeCell(TableCell cell, int columnIndex, GridItem inItem)
        {
            base.InitializeCell(cell, columnIndex, inItem);
            // DataFormatString is ignored: the value is only converted to a string and
            // HTML-encoded. Telerik formats it with DataFormatString.
            if (inItem is GridDataItem && !string.IsNullOrEmpty(DataField))
                cell.DataBinding += (s, e) => cell.Text = System.Web.HttpUtility.HtmlEncode(Convert.ToString(DataBinder.Eval(inItem.DataItem, DataField)));
        }
    }

    public class GridTemplateColumn : GridColumn
    {
        public ITemplate ItemTemplate { get; set; }
        public ITemplate HeaderTemplate { get; set; }
        public ITemplate FilterTemplate { get; set; }
        public ITemplate EditItemTemplate { get; set; }

        public override void InitializeCell(TableCell cell, int columnIndex, GridItem inItem)
        {
            if (inItem is GridDataItem && ItemTemplate != null) ItemTemplate.InstantiateIn(cell);
            else if (inItem is GridHeaderItem && HeaderTemplate != null) HeaderTemplate.InstantiateIn(cell);
            else if (inItem is GridFilteringItem && FilterTemplate != null)
            {
                FilterTemplate.InstantiateIn(cell);
                SetCurrentFilterValueToControl(cell);
            }
            else base.InitializeCell(cell, columnIndex, inItem);
        }
    }

    public class GridButtonColumn : GridColumn
    {
        /// <summary>
        /// No button is added, so the data cells stay empty and send no command. Telerik renders a
        /// link, push or image button that fires CommandName.
        /// </summary>
        public string CommandName { get; set; }
        public string Text { get; set; }
        public string ImageUrl { get; set; }
        public string ConfirmText { get; set; }
        public string ButtonType { get; set; }
    }

    public class GridExpandColumn : GridColumn { }
    public class GridRowIndicatorColumn : GridColumn { }
    public class GridClientSelectColumn : GridColumn { }

    public class GridColumnCollection : List<GridColumn>
    {
        /// <summary>
        /// A name that matches no column gives null from both methods here. In Telerik only the
        /// Safe form returns null, and FindByUniqueName throws.
        /// </summary>
        public GridColumn FindByUniqueName(string name) { GridColumn column = Find(c => c.UniqueName == name); if (column != null) column.OrderIndex = IndexOf(column); return column; }
        public GridColumn FindByUniqueNameSafe(string name) { return FindByUniqueName(name); }
    }

    /// <summary>A row of the grid; DataItem is the bound row for data items.</summary>
    public partial class GridItem : TableRow, INamingContainer, IDataItemContainer
    {
        public object DataItem { get; set; }
        public int ItemIndex { get; internal set; } = -1;
        public int DataSetIndex { get { return ItemIndex; } }
        public int DataItemIndex { get { return ItemIndex; } }
        public int DisplayIndex { get { return ItemIndex; } }
        public bool Expanded { get; set; }
        public virtual bool Selected { get; set; }
        public GridTableView OwnerTableView { get; internal set; }
        public string ItemIndexHierarchical { get { return ItemIndex.ToString(); } }

        public TableCell this[string columnUniqueName]
        {
            get
            {
                int i = OwnerTableView == null ? -1 : OwnerTableView.Columns.FindIndex(c => c.UniqueName == columnUniqueName);
                return i < 0 || i >= Cells.Count ? null : Cells[i];
            }
        }

        public TableCell this[GridColumn column] { get { return this[column.UniqueName]; } }

        public object GetDataKeyValue(string keyName)
        {
            // Reads any property of the bound row, not only the DataKeyNames, and gives null once
            // DataItem is null. Telerik reads from the stored data key values.
            return DataItem == null ? null : DataBinder.Eval(DataItem, keyName);
        }

        public void FireCommandEvent(string commandName, object commandArgument)
        {
            // The command bubbles through the table view to RadGrid.OnBubbleEvent, which raises
            // ItemCommand only. Built-in names such as Sort or Page neither sort nor page here,
            // and they do not raise SortCommand or PageIndexChanged as in Telerik.
            RaiseBubbleEvent(this, new GridCommandEventArgs(this, null, new CommandEventArgs(commandName, commandArgument)));
        }
    }

    public class GridDataItem : GridItem { }
    public class GridHeaderItem : GridItem { }
    public class GridFilteringItem : GridItem { }
    public class GridPagerItem : GridItem { }

    public class GridItemCollection : List<GridItem>
    {
        public GridItem this[string index] { get { return this[int.Parse(index)]; } }
    }

    public class GridDataItemCollection : List<GridDataItem>
    {
        public GridDataItem this[string index] { get { return this[int.Parse(index)]; } }
    }

    /// <summary>The grid's table: its columns, sort and filter, data keys and rows.</summary>
    public partial class GridTableView : GridTableViewBase
    {
        internal RadGrid owner;

        public GridColumnCollection Columns { get; } = new GridColumnCollection();
        public GridSortExpressionCollection SortExpressions { get; } = new GridSortExpressionCollection();
        public List<GridGroupByExpression> GroupByExpressions { get; } = new List<GridGroupByExpression>();
        public GridDataItemCollection Items { get; } = new GridDataItemCollection();
        /// <summary>The DataKeyNames values of each data item, by item index.</summary>
        public List<Hashtable> DataKeyValues { get; } = new List<Hashtable>();
        public string[] DataKeyNames { get; set; }
        public string[] ClientDataKeyNames { get; set; }
        public string FilterExpression { get; set; }
        public string NoDetailRecordsText { get; set; }
        public string NoMasterRecordsText { get; set; }
        public string DataMember { get; set; }
        public bool AllowNaturalSort { get; set; } = true;
        public bool AllowMultiColumnSorting { get; set; }
        public bool AllowFilteringByColumn { get; set; }
        public bool AllowPaging { get; set; }
        public bool AllowSorting { get; set; }
        public bool AllowCustomPaging { get; set; }
        public bool AllowCustomSorting { get; set; }
        public bool ShowHeader { get; set; } = true;
        public bool ShowFooter { get; set; }
        public bool ShowGroupFooter { get; set; }
        public string GroupLoadMode { get; set; }
        public int PageSize { get; set; } = 10;
        public int CurrentPageIndex { get; set; }
        public int VirtualItemCount { get; set; }
        /// <summary>
        /// Counts pages from VirtualItemCount alone, even without custom paging, rounding up. For
        /// example, 25 items at 10 a page give (25 + 9) / 10 = 3, and zero items or a page size of
        /// zero or less give 1.
        /// </summary>
        public int PageCount { get { return PageSize <= 0 ? 1 : Math.Max(1, (VirtualItemCount + PageSize - 1) / PageSize); } }
        public GridTableItemStyle HeaderStyle { get; } = new GridTableItemStyle();
        public GridTableItemStyle ItemStyle { get; } = new GridTableItemStyle();
        public GridTableItemStyle AlternatingItemStyle { get; } = new GridTableItemStyle();
        public GridPagerStyle PagerStyle { get; } = new GridPagerStyle();
        public GridRowIndicatorColumn RowIndicatorColumn { get; set; } = new GridRowIndicatorColumn();
        public GridExpandColumn ExpandCollapseColumn { get; set; } = new GridExpandColumn();

        /// <summary>Asks the grid for its data again and binds it.</summary>
        public void Rebind() { if (owner != null) owner.Rebind(); }

        public GridItem[] GetItems(params Type[] itemTypes)
        {
            var items = new List<GridItem>();
            foreach (Control c in Controls)
                if (c is GridItem && Array.Exists(itemTypes, t => t.IsInstanceOfType(c))) items.Add((GridItem)c);
            return items.ToArray();
        }
    }

    public class GridTableViewBase : Table
    {
        public RadGrid OwnerGrid { get; internal set; }
    }

    public class GridNeedDataSourceEventArgs : EventArgs
    {
        public GridNeedDataSourceEventArgs(bool isFromDetailTable) { IsFromDetailTable = isFromDetailTable; }
        public bool IsFromDetailTable { get; private set; }
    }

    public class GridItemEventArgs : EventArgs
    {
        public GridItemEventArgs(GridItem item) { Item = item; }
        public GridItem Item { get; private set; }
    }

    public class GridCommandEventArgs : CommandEventArgs
    {
        public GridCommandEventArgs(GridItem item, object commandSource, CommandEventArgs originalArgs) : base(originalArgs)
        {
            Item = item; CommandSource = commandSource;
        }
        public GridItem Item { get; private set; }
        public object CommandSource { get; private set; }
        public bool Canceled { get; set; }
    }

    public class GridSortCommandEventArgs : GridCommandEventArgs
    {
        public GridSortCommandEventArgs(string sortExpression, GridSortOrder oldSortOrder, GridSortOrder newSortOrder)
            : base(null, null, new CommandEventArgs("Sort", sortExpression))
        {
            SortExpression = sortExpression; OldSortOrder = oldSortOrder; NewSortOrder = newSortOrder;
        }
        public string SortExpression { get; private set; }
        public GridSortOrder OldSortOrder { get; private set; }
        public GridSortOrder NewSortOrder { get; private set; }
    }

    public class GridPageChangedEventArgs : GridCommandEventArgs
    {
        public GridPageChangedEventArgs(int newPageIndex) : base(null, null, new CommandEventArgs("Page", newPageIndex)) { NewPageIndex = newPageIndex; }
        public int NewPageIndex { get; private set; }
    }

    public class GridPageSizeChangedEventArgs : GridCommandEventArgs
    {
        public GridPageSizeChangedEventArgs(int newPageSize) : base(null, null, new CommandEventArgs("ChangePageSize", newPageSize)) { NewPageSize = newPageSize; }
        public int NewPageSize { get; private set; }
    }

    public class GridGroupsChangingEventArgs : EventArgs
    {
        public GridGroupsChangingEventArgs(GridGroupByExpression expression, GridGroupsChangingAction action) { Expression = expression; Action = action; }
        public GridSortExpression SortedField { get; set; }
        public GridGroupByExpression Expression { get; private set; }
        public GridGroupsChangingAction Action { get; private set; }
        public bool Canceled { get; set; }
    }

    public class GridColumnsReorderEventArgs : EventArgs
    {
        public GridColumnsReorderEventArgs(GridColumn source, GridColumn target) { Source = source; Target = target; }
        public GridColumn Source { get; private set; }
        public GridColumn Target { get; private set; }
        public bool Canceled { get; set; }
    }

    public delegate void GridNeedDataSourceEventHandler(object sender, GridNeedDataSourceEventArgs e);
    public delegate void GridItemEventHandler(object sender, GridItemEventArgs e);
    public delegate void GridCommandEventHandler(object sender, GridCommandEventArgs e);
    public delegate void GridSortCommandEventHandler(object sender, GridSortCommandEventArgs e);
    public delegate void GridPageChangedEventHandler(object sender, GridPageChangedEventArgs e);
    public delegate void GridPageSizeChangedEventHandler(object sender, GridPageSizeChangedEventArgs e);
    public delegate void GridGroupsChangingEventHandler(object sender, GridGroupsChangingEventArgs e);
    public delegate void GridColumnsReorderEventHandler(object sender, GridColumnsReorderEventArgs e);

    /// <summary>
    /// The data grid: asks for its data (NeedDataSource or DataSource/DataSourceID), then builds a
    /// header row, a filter row and one item per data row through its columns, raising ItemCreated
    /// and ItemDataBound for each, and renders them as an HTML table.
    /// </summary>
    public partial class RadGrid : DataBoundControl, INamingContainer
    {
        private readonly GridTableView masterTableView = new GridTableView();

        public RadGrid() { masterTableView.owner = this; masterTableView.OwnerGrid = this; }

        public GridTableView MasterTableView { get { return masterTableView; } }
        public GridColumnCollection Columns { get { return masterTableView.Columns; } }
        public GridDataItemCollection Items { get { return masterTableView.Items; } }
        public GridClientSettings ClientSettings { get; } = new GridClientSettings();
        public GridGroupingSettings GroupingSettings { get; } = new GridGroupingSettings();
        public GridSortingSettings SortingSettings { get; } = new GridSortingSettings();
        public GridGroupPanel GroupPanel { get; } = new GridGroupPanel();
        public GridTableItemStyle HeaderStyle { get { return masterTableView.HeaderStyle; } }
        public GridTableItemStyle ItemStyle { get { return masterTableView.ItemStyle; } }
        public GridTableItemStyle AlternatingItemStyle { get { return masterTableView.AlternatingItemStyle; } }
        public GridPagerStyle PagerStyle { get { return masterTableView.PagerStyle; } }
        public GridLines GridLines { get; set; }
        public string Skin { get; set; }
        public bool EnableEmbeddedSkins { get; set; }
        /// <summary>
        /// Defaults to false and is never read, so only declared columns appear. In Telerik it
        /// defaults to true and adds a column per field.
        /// </summary>
        public bool AutoGenerateColumns { get; set; }
        public bool AllowSorting { get { return masterTableView.AllowSorting; } set { masterTableView.AllowSorting = value; } }
        public bool AllowPaging { get { return masterTableView.AllowPaging; } set { masterTableView.AllowPaging = value; } }
        public bool AllowMultiRowSelection { get; set; }
        public bool AllowFilteringByColumn { get { return masterTableView.AllowFilteringByColumn; } set { masterTableView.AllowFilteringByColumn = value; } }
        public bool ShowGroupPanel { get; set; }
        public bool ShowFooter { get { return masterTableView.ShowFooter; } set { masterTableView.ShowFooter = value; } }
        public bool ShowStatusBar { get; set; }
        public bool EnableLinqExpressions { get; set; }
        public virtual int PageSize { get { return masterTableView.PageSize; } set { masterTableView.PageSize = value; } }
        public int CurrentPageIndex { get { return masterTableView.CurrentPageIndex; } set { masterTableView.CurrentPageIndex = value; } }
        public bool AllowCustomPaging { get { return masterTableView.AllowCustomPaging; } set { masterTableView.AllowCustomPaging = value; } }
        public GridItemCollection SelectedItems
        {
            get { var items = new GridItemCollection(); items.AddRange(Items.FindAll(i => i.Selected)); return items; }
        }

        public event GridNeedDataSourceEventHandler NeedDataSource;
        public event GridItemEventHandler ItemCreated;
        public event GridItemEventHandler ItemDataBound;
        public event GridCommandEventHandler ItemCommand;
        public event GridSortCommandEventHandler SortCommand;
        public event GridPageChangedEventHandler PageIndexChanged;
        public event GridPageSizeChangedEventHandler PageSizeChanged;
        public event GridGroupsChangingEventHandler GroupsChanging;
        public event GridColumnsReorderEventHandler ColumnsReorder;

        /// <summary>Asks for the data again and binds it.</summary>
        public void Rebind()
        {
            // NeedDataSource is raised only from here. Telerik also raises it itself when the grid
            // needs data, as on first load or after paging or sorting.
            OnNeedDataSource(new GridNeedDataSourceEventArgs(false));
            DataBind();
        }

        protected virtual void OnNeedDataSource(GridNeedDataSourceEventArgs e) { if (NeedDataSource != null) NeedDataSource(this, e); }
        protected virtual void OnItemCreated(GridItemEventArgs e) { if (ItemCreated != null) ItemCreated(this, e); }
        protected virtual void OnItemDataBound(GridItemEventArgs e) { if (ItemDataBound != null) ItemDataBound(this, e); }
        protected virtual void OnItemCommand(GridCommandEventArgs e) { if (ItemCommand != null) ItemCommand(this, e); }
        protected virtual void OnSortCommand(GridSortCommandEventArgs e) { if (SortCommand != null) SortCommand(this, e); }
        protected virtual void OnPageIndexChanged(GridPageChangedEventArgs e) { if (PageIndexChanged != null) PageIndexChanged(this, e); }
        protected virtual void OnPageSizeChanged(GridPageSizeChangedEventArgs e) { if (PageSizeChanged != null) PageSizeChanged(this, e); }
        protected virtual void OnGroupsChanging(GridGroupsChangingEventArgs e) { if (GroupsChanging != null) GroupsChanging(this, e); }
        protected virtual void OnColumnsReorder(GridColumnsReorderEventArgs e) { if (ColumnsReorder != null) ColumnsReorder(this, e); }

        protected override bool OnBubbleEvent(object source, EventArgs args)
        {
            var e = args as GridCommandEventArgs;
            if (e == null) return false;
            OnItemCommand(e);
            return true;
        }

        protected override void CreateChildControls()
        {
            if (!ChildControlsCreated && Controls.Count == 0) Controls.Add(masterTableView);
        }

        /// <summary>
        /// Every bound row becomes an item. Paging, SortExpressions, FilterExpression and groups
        /// are not applied, no pager or footer row is built, and nothing is kept in view state, so
        /// the rows are gone after a postback unless the grid is bound again.
        /// </summary>
        protected override void PerformDataBinding(IEnumerable data)
        {
            EnsureChildControls();
            masterTableView.Rows.Clear();
            masterTableView.Items.Clear();
            masterTableView.DataKeyValues.Clear();
            foreach (var column in Columns) column.Owner = masterTableView;
            if (masterTableView.ShowHeader) AddItem(new GridHeaderItem(), null, -1);
            if (masterTableView.AllowFilteringByColumn) AddItem(new GridFilteringItem(), null, -1);
            if (data == null) return;
            int index = 0;
            foreach (object row in data)
            {
                var item = new GridDataItem();
                masterTableView.Items.Add(item);
                var keys = new Hashtable();
                if (masterTableView.DataKeyNames != null)
                    foreach (string key in masterTableView.DataKeyNames) keys[key] = DataBinder.Eval(row, key);
                masterTableView.DataKeyValues.Add(keys);
                AddItem(item, row, index++);
            }
            // The empty row appears only when NoMasterRecordsText is set, since it has no default
            // text here. Telerik shows a default message.
            if (index == 0 && !string.IsNullOrEmpty(masterTableView.NoMasterRecordsText))
            {
                var empty = new GridItem();
                empty.Cells.Add(new TableCell { Text = masterTableView.NoMasterRecordsText, ColumnSpan = Math.Max(1, Columns.Count) });
                masterTableView.Rows.Add(empty);
            }
        }

        private void AddItem(GridItem item, object dataItem, int index)
        {
            item.OwnerTableView = masterTableView;
            item.ItemIndex = index;
            item.DataItem = dataItem;
            for (int i = 0; i < Columns.Count; i++)
            {
                var cell = new TableCell();
                item.Cells.Add(cell);
                // A column with Visible false still gets a hidden cell, so cell indexes keep
                // matching column indexes. Display false is not applied at all.
                if (Columns[i].Visible) Columns[i].InitializeCell(cell, i, item);
                else cell.Visible = false;
            }
            masterTableView.Rows.Add(item);
            OnItemCreated(new GridItemEventArgs(item));
            // Only data rows are bound and raise ItemDataBound, and a null row is skipped. Header
            // and filter items raise ItemCreated only, while Telerik raises ItemDataBound for them
            // too.
            if (dataItem != null)
            {
                item.DataBind();
                OnItemDataBound(new GridItemEventArgs(item));
            }
        }
    }
}
