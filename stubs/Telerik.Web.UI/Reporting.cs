// Stand-in for the Telerik UI for ASP.NET AJAX controls the reporting web app uses (not served, paid):
// AJAX panels, tree view, time picker, calendar, menu and splitter, built on the plain System.Web
// controls. The tree keeps its nodes and binds a data source; the client-side (AJAX) behaviour is not
// rebuilt, so the scripts queued for the client are kept in a list.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Telerik.Web.UI
{
    /// <summary>
    /// Tree nodes get their parent node and their tree when they are added through a node
    /// collection. Lookups and the checked or selected lists walk the whole tree depth-first.
    /// DataBind builds the nodes in two passes: it first indexes each row's node by id, then
    /// attaches every node under its parent, or at the root when the parent is not found. The
    /// partial classes add members to grid, AJAX manager and date picker types.
    /// </summary>
    public enum GridPagerStyleMode { NextPrev, NumericPages, NextPrevAndNumeric, Advanced, Slider, NextPrevNumericAndAdvanced }
    public enum TreeNodeExpandMode { ClientSide, ServerSide, ServerSideCallBack, WebService }
    public enum RadTreeViewDropPosition { Over, Above, Below }
    public enum GridItemSelectableMode { None, ServerAndClientSide, ServerSide }
    public enum GridItemType { Item, AlternatingItem, SelectedItem, EditItem, Header, Footer, Pager, CommandItem, GroupHeader, NoRecordsItem, FilteringItem }

    public class AjaxRequestEventArgs : EventArgs
    {
        public AjaxRequestEventArgs(string _argument) { Argument = _argument; }
        public string Argument { get; }
    }

    public delegate void RadAjaxControlAjaxRequestEventHandler(object sender, AjaxRequestEventArgs e);

    public class RadAjaxControl : Panel
    {
        public List<string> ResponseScripts { get; } = new List<string>();
        public bool IsAjaxRequest { get; set; }
        public bool EnableAJAX { get; set; } = true;
        public string LoadingPanelID { get; set; }
        public string ClientEvents { get; set; }
        public event RadAjaxControlAjaxRequestEventHandler AjaxRequest;

        public void Alert(string _message)
        {
            ResponseScripts.Add("alert('" + (_message ?? "").Replace("\\", "\\\\").Replace("'", "\\'").Replace("\r", "").Replace("\n", "\\n") + "');");
        }

        public void RaisePostBackEvent(string _argument)
        {
            AjaxRequest?.Invoke(this, new AjaxRequestEventArgs(_argument));
        }
    }

    public class RadAjaxPanel : RadAjaxControl { }

    public class RadAjaxLoadingPanel : Panel
    {
        public string Skin { get; set; }
        public int InitialDelayTime { get; set; }
    }

    public class RadTreeNodeCollection : List<RadTreeNode>
    {
        private readonly RadTreeNode owner;
        private readonly RadTreeView tree;

        public RadTreeNodeCollection(RadTreeView _tree, RadTreeNode _owner)
        {
            tree = _tree;
            owner = _owner;
        }

        public new void Add(RadTreeNode _node)
        {
            _node.ParentNode = owner;
            _node.TreeView = tree ?? owner?.TreeView;
            base.Add(_node);
        }

        public RadTreeNode FindNodeByValue(string _value)
        {
            foreach (RadTreeNode node in this)
            {
                RadTreeNode found = node.Value == _value ? node : node.Nodes.FindNodeByValue(_value);
                if (found != null)
                {
                    return found;
                }
            }
            return null;
        }
    }

    /// <summary>An item of a navigation control: its text, value and style.</summary>
    public class ControlItem
    {
        public string Text { get; set; }
        public string Value { get; set; }
        public string CssClass { get; set; }
        public object DataItem { get; set; }
    }

    public class RadTreeNode : ControlItem
    {
        private RadTreeNodeCollection nodes;

        public RadTreeNode() { }
        public RadTreeNode(string _text) { Text = _text; }
        public RadTreeNode(string _text, string _value) { Text = _text; Value = _value; }

        public string Category { get; set; }
        public string ImageUrl { get; set; }
        public string ToolTip { get; set; }
        public bool Expanded { get; set; }
        public bool Checked { get; set; }
        public bool Checkable { get; set; } = true;
        public bool Selected { get; set; }
        public bool Visible { get; set; } = true;
        public bool AllowDrag { get; set; } = true;
        public bool AllowDrop { get; set; } = true;
        public bool AllowEdit { get; set; } = true;
        public TreeNodeExpandMode ExpandMode { get; set; }
        public RadTreeNode ParentNode { get; internal set; }
        public object Parent { get { return (object)ParentNode ?? TreeView; } }
        public RadTreeView TreeView { get; internal set; }
        public AttributeCollection Attributes { get; } = new AttributeCollection(new StateBag());
        public RadTreeNodeCollection Nodes { get { return nodes ?? (nodes = new RadTreeNodeCollection(TreeView, this)); } }

        public IEnumerable<RadTreeNode> GetAllNodes()
        {
            foreach (RadTreeNode node in Nodes)
            {
                yield return node;
                foreach (RadTreeNode child in node.GetAllNodes())
                {
                    yield return child;
                }
            }
        }

        public override string ToString()
        {
            return Text;
        }
    }

    public class RadTreeNodeEventArgs : EventArgs
    {
        public RadTreeNodeEventArgs(RadTreeNode _node) { Node = _node; }
        public RadTreeNode Node { get; }
    }

    public class RadTreeNodeEditEventArgs : RadTreeNodeEventArgs
    {
        public RadTreeNodeEditEventArgs(RadTreeNode _node, string _text) : base(_node) { Text = _text; }
        public string Text { get; }
    }

    public class RadTreeNodeDragDropEventArgs : EventArgs
    {
        public RadTreeNode SourceDragNode { get; set; }
        public RadTreeNode DestDragNode { get; set; }
        public List<RadTreeNode> DraggedNodes { get; } = new List<RadTreeNode>();
        public RadTreeViewDropPosition DropPosition { get; set; }
        public string HtmlElementID { get; set; }
    }

    public delegate void RadTreeViewEventHandler(object sender, RadTreeNodeEventArgs e);
    public delegate void RadTreeViewEditEventHandler(object sender, RadTreeNodeEditEventArgs e);
    public delegate void RadTreeViewDragDropEventHandler(object sender, RadTreeNodeDragDropEventArgs e);

    /// <summary>
    /// A tree of nodes; DataBind builds the nodes from a data source's rows by id and parent id.
    /// </summary>
    public class RadTreeView : DataBoundControl
    {
        private RadTreeNodeCollection nodes;

        public RadTreeNodeCollection Nodes { get { return nodes ?? (nodes = new RadTreeNodeCollection(this, null)); } }
        public string DataFieldID { get; set; }
        public string DataFieldParentID { get; set; }
        public string DataTextField { get; set; }
        public string DataValueField { get; set; }
        public bool CheckBoxes { get; set; }
        public bool CheckChildNodes { get; set; }
        public bool MultipleSelect { get; set; }
        public bool EnableDragAndDrop { get; set; }
        public string Skin { get; set; }
        public string OnClientNodeClicked { get; set; }

        public event RadTreeViewEventHandler NodeClick;
        public event RadTreeViewEventHandler NodeExpand;
        public event RadTreeViewEventHandler NodeDataBound;
        public event RadTreeViewEditEventHandler NodeEdit;
        public event RadTreeViewDragDropEventHandler NodeDrop;

        public IList<RadTreeNode> GetAllNodes()
        {
            List<RadTreeNode> all = new List<RadTreeNode>();
            foreach (RadTreeNode node in Nodes)
            {
                all.Add(node);
                all.AddRange(node.GetAllNodes());
            }
            return all;
        }

        public IList<RadTreeNode> CheckedNodes { get { return GetAllNodes().Where(n => n.Checked).ToList(); } }
        public IList<RadTreeNode> SelectedNodes { get { return GetAllNodes().Where(n => n.Selected).ToList(); } }
        public RadTreeNode SelectedNode { get { return GetAllNodes().FirstOrDefault(n => n.Selected); } }

        public RadTreeNode FindNodeByValue(string _value)
        {
            return Nodes.FindNodeByValue(_value);
        }

        public RadTreeNode FindNodeByText(string _text)
        {
            return GetAllNodes().FirstOrDefault(n => n.Text == _text);
        }

        public void ClearCheckedNodes()
        {
            foreach (RadTreeNode node in GetAllNodes()) node.Checked = false;
        }

        public void ClearSelectedNodes()
        {
            foreach (RadTreeNode node in GetAllNodes()) node.Selected = false;
        }

        protected override void PerformDataBinding(IEnumerable _data)
        {
            Nodes.Clear();
            if (_data == null)
            {
                return;
            }
            Dictionary<string, RadTreeNode> byId = new Dictionary<string, RadTreeNode>();
            List<KeyValuePair<string, RadTreeNode>> withParent = new List<KeyValuePair<string, RadTreeNode>>();
            foreach (object item in _data)
            {
                string id = Field(item, DataFieldID);
                RadTreeNode node = new RadTreeNode(Field(item, DataTextField), Field(item, DataValueField ?? DataFieldID)) { DataItem = item };
                if (id != null) byId[id] = node;
                withParent.Add(new KeyValuePair<string, RadTreeNode>(Field(item, DataFieldParentID), node));
            }
            foreach (KeyValuePair<string, RadTreeNode> entry in withParent)
            {
                RadTreeNode parent;
                if (!string.IsNullOrEmpty(entry.Key) && byId.TryGetValue(entry.Key, out parent) && parent != entry.Value)
                    parent.Nodes.Add(entry.Value);
                else
                    Nodes.Add(entry.Value);
                NodeDataBound?.Invoke(this, new RadTreeNodeEventArgs(entry.Value));
            }
        }

        private static string Field(object _item, string _field)
        {
            if (string.IsNullOrEmpty(_field)) return null;
            object value = DataBinder.GetPropertyValue(_item, _field);
            return value == null || value == DBNull.Value ? null : Convert.ToString(value, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Only each visible node's encoded text is written, as nested ul and li lists. There are
        /// no checkboxes, images, styles or client script, unlike Telerik's RadTreeView, which
        /// renders these as its settings ask.
        /// </summary>
        protected override void RenderContents(HtmlTextWriter _writer)
        {
            RenderNodes(_writer, Nodes);
        }

        private static void RenderNodes(HtmlTextWriter _writer, RadTreeNodeCollection _nodes)
        {
            if (_nodes.Count == 0) return;
            _writer.RenderBeginTag(HtmlTextWriterTag.Ul);
            foreach (RadTreeNode node in _nodes.Where(n => n.Visible))
            {
                _writer.RenderBeginTag(HtmlTextWriterTag.Li);
                _writer.WriteEncodedText(node.Text ?? "");
                RenderNodes(_writer, node.Nodes);
                _writer.RenderEndTag();
            }
            _writer.RenderEndTag();
        }
    }

    public class TimeView
    {
        public TimeSpan StartTime { get; set; }
        public TimeSpan EndTime { get; set; } = new TimeSpan(23, 59, 59);
        public TimeSpan Interval { get; set; } = new TimeSpan(1, 0, 0);
    }

    public class RadTimePicker : RadDatePicker
    {
        public TimeView TimeView { get; } = new TimeView();
    }

    public class RadDate
    {
        public RadDate(DateTime _date) { Date = _date; }
        public DateTime Date { get; }
    }

    public class RadCalendar : WebControl
    {
        public List<RadDate> SelectedDates { get; } = new List<RadDate>();
        public CultureInfo CultureInfo { get; set; } = CultureInfo.CurrentCulture;
        public DateTime SelectedDate { get; set; }
    }

    public class RadMenuItem : WebControl
    {
        private List<RadMenuItem> items;

        public string Text { get; set; }
        public string Value { get; set; }
        public string NavigateUrl { get; set; }
        public List<RadMenuItem> Items { get { return items ?? (items = new List<RadMenuItem>()); } }
    }

    public class RadMenu : WebControl
    {
        public List<RadMenuItem> Items { get; } = new List<RadMenuItem>();

        public RadMenuItem FindItemByValue(string _value)
        {
            Stack<RadMenuItem> pending = new Stack<RadMenuItem>(Items);
            while (pending.Count > 0)
            {
                RadMenuItem item = pending.Pop();
                if (item.Value == _value) return item;
                foreach (RadMenuItem child in item.Items) pending.Push(child);
            }
            return null;
        }
    }

    /// <summary>
    /// These have empty bodies, so none of the orientation, sizing or collapsing settings of
    /// Telerik's splitter, pane and split bar exist here.
    /// </summary>
    public class RadSplitter : WebControl { }
    public class RadPane : WebControl { }
    public class RadSplitBar : WebControl { }

    public class RadToolBarButton : RadToolBarItem
    {
        public string CommandName { get; set; }
        public string CommandArgument { get; set; }
    }

    public class RadToolBarButtonEventArgs : EventArgs
    {
        public RadToolBarButtonEventArgs(RadToolBarButton _button) { Button = _button; }
        public RadToolBarButton Button { get; }
        public RadToolBarItem Item { get { return Button; } }
    }

    /// <summary>The script queue and alert of the page's AJAX manager.</summary>
    public partial class RadAjaxManager
    {
        public List<string> ResponseScripts { get; } = new List<string>();
        public bool IsAjaxRequest { get; set; }

        public void Alert(string _message)
        {
            ResponseScripts.Add("alert('" + (_message ?? "").Replace("\\", "\\\\").Replace("'", "\\'").Replace("\r", "").Replace("\n", "\\n") + "');");
        }
    }

    public partial class RadDatePicker
    {
        public CultureInfo Culture { get; set; } = CultureInfo.CurrentCulture;
    }

    public partial class GridSortExpressionCollection
    {
        public void AddSortExpression(GridSortExpression _expression)
        {
            RemoveAll(e => e.FieldName == _expression.FieldName);
            Add(_expression);
        }
    }

    public partial class GridColumn
    {
        /// <summary>The column's position among the grid's columns, set when it is looked up by name.</summary>
        public int OrderIndex { get; set; } = -1;
    }

    public partial class GridItem
    {
        public GridItemType ItemType { get; set; } = GridItemType.Item;
        public bool Edit { get; set; }
        public bool IsInEditMode { get { return Edit; } }
        public GridItemSelectableMode SelectableMode { get; set; } = GridItemSelectableMode.ServerAndClientSide;
        public string GroupIndex { get { return ItemIndex.ToString(CultureInfo.InvariantCulture); } }
    }

    public class GridEditableItem : GridItem { }
    public class GridCommandItem : GridItem { }

    public partial class GridTableView
    {
        public void ClearSelectedItems()
        {
            foreach (GridItem item in Items) item.Selected = false;
        }
    }

    public partial class RadGrid
    {
        public const string EditSelectedCommandName = "EditSelected";

        /// <summary>The first data key value of the selected item, null when none is selected.</summary>
        public object SelectedValue
        {
            get
            {
                GridItem item = SelectedItems.Cast<GridItem>().FirstOrDefault();
                if (item == null || MasterTableView.DataKeyNames == null || MasterTableView.DataKeyNames.Length == 0) return null;
                return MasterTableView.DataKeyValues[item.ItemIndex][MasterTableView.DataKeyNames[0]];
            }
        }

        public List<int> SelectedIndexes { get { return SelectedItems.Cast<GridItem>().Select(i => i.ItemIndex).ToList(); } }
    }
}
