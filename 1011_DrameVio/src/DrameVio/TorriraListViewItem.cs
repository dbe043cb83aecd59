/*
 * Extends the WinForms list view so that each row shows one configuration field. AddItem wraps an
 * INIFilesSectionStruct in an item that holds the field's name and a sub-item that holds its
 * value, and bolds values that differ from the field's default. Items and sub-items report the
 * field's TYPE_DEF, and the list raises OnScrollEvent on scroll and paint messages.
 */
namespace DrameVio;

using System.Windows.Forms;

public class TorriraListViewItem : System.Windows.Forms.ListViewItem {
    public TorriraConfigDef.INIFilesSectionStruct dataField;
    /// <summary>
    /// Falls back to TYPE_STRING when no descriptor is attached, as with the string-only
    /// constructors.
    /// </summary>
    public TorriraConfigDef.TYPE_DEF FieldType {
        get {
            if ( dataField != null )
                return dataField.TypeDefinition;
            return fieldType;
        }
    }
    private TorriraConfigDef.TYPE_DEF fieldType = TorriraConfigDef.TYPE_DEF.TYPE_STRING;
    public bool inEditMode;
    public TorriraListViewItem() {
        ;
    }
    public TorriraListViewItem(string _name) {
        Name = _name;
        Text = _name;
    }
    public TorriraListViewItem(string _name, string _text) : base(_text) {
        Name = _name;
        Text = _text;
    }
    /// <summary>
    /// A null descriptor throws NullReferenceException when FieldName is read.
    /// </summary>
    public TorriraListViewItem(TorriraConfigDef.INIFilesSectionStruct _dataField) {
        dataField = _dataField;
        Name = dataField.FieldName;
        Text = dataField.FieldName;
    }

}
public class TorriraListViewSubItem : ListViewItem.ListViewSubItem {
    public TorriraConfigDef.INIFilesSectionStruct dataField;
    public TorriraConfigDef.TYPE_DEF FieldType {
        get {
            if ( dataField != null )
                return dataField.TypeDefinition;
            return fieldType;
        }
    }
    private TorriraConfigDef.TYPE_DEF fieldType = TorriraConfigDef.TYPE_DEF.TYPE_STRING;

    public TorriraListViewSubItem(string _name, string _text) {
        Name = _name;
        Text = _text;
    }
    public TorriraListViewSubItem(TorriraConfigDef.INIFilesSectionStruct _dataField, string _value) {
        dataField = _dataField;
        Name = dataField.FieldName;
        Text = _value;
    }

}
public class TorriraListView : System.Windows.Forms.ListView {
    private const int WM_HSCROLL = 0x0114;  //276
    private const int WM_VSCROLL = 0x0115;  //277
    private const int WM_SETCURSOR = 0x0020;  //32
    private const int WM_PAINT = 0x0F;  //15
    public event ScrollEventHandler OnScrollEvent;


    public TorriraListView() {
        InitializeComponent();
    }

    private void InitializeComponent() {
    }
    private TorriraListView(System.ComponentModel.IContainer container) {
        container.Add(this);
        InitializeComponent();
    }
    protected virtual void OnScroll(ScrollEventArgs e) {
        var handler = OnScrollEvent;
        handler?.Invoke(this, e);
    }
    /// <summary>
    /// WM_PAINT raises the event too, so handlers run on every repaint. The event fires before
    /// base.WndProc, so on a scroll message the view has not moved yet when handlers run.
    /// </summary>
    protected override void WndProc(ref System.Windows.Forms.Message msg) {
        switch ( msg.Msg ) {
            case WM_PAINT:
            case WM_HSCROLL:
            case WM_VSCROLL:
                OnScroll(new ScrollEventArgs((ScrollEventType) (msg.WParam.ToInt32() & 0xFFFF), 0));
                break;
        }
        base.WndProc(ref msg);
    }
    public void AddItem(TorriraConfigDef.INIFilesSectionStruct _dataField, string _value, bool _useInversionFont = false) {
        TorriraListViewItem voxListItem = new TorriraListViewItem(_dataField);
        TorriraListViewSubItem voxSubItem = new TorriraListViewSubItem(_dataField, _value);
        voxListItem.SubItems.Add(voxSubItem);
        // Without this, the item's own font would be applied to the sub-item and the bold/regular
        // choice below would not show.
        voxListItem.UseItemStyleForSubItems = false; // <- notice this line
        // The values are compared as exact strings. With a default of "5", the value "5" shows
        // Regular and "7" shows Bold; the flag swaps the two. "True" and "true" count as
        // different.
        if ( !_useInversionFont ) {
            if ( _value == _dataField.DefaultValue ) {
                voxSubItem.Font = new System.Drawing.Font(Font, System.Drawing.FontStyle.Regular);
            } else {
                voxSubItem.Font = new System.Drawing.Font(Font, System.Drawing.FontStyle.Bold);
            }
        } else {    // invertion of formatting used by Project expression.
            if ( _value != _dataField.DefaultValue ) {
                voxSubItem.Font = new System.Drawing.Font(Font, System.Drawing.FontStyle.Regular);
            } else {
                voxSubItem.Font = new System.Drawing.Font(Font, System.Drawing.FontStyle.Bold);
            }
        }
        voxListItem.ToolTipText = _dataField.HintText;
        Items.Add(voxListItem);
    }
}
public class TorriraNumericUpDown : System.Windows.Forms.NumericUpDown {
    public bool hideForScroll;
    public string parentRowColId;   // only for broadast filtering
    public TorriraNumericUpDown() {
        hideForScroll = false;
    }
    /// <summary>
    /// Value is set while Minimum and Maximum are still 0 and 100, so a value outside that range
    /// throws ArgumentOutOfRangeException.
    /// </summary>
    public TorriraNumericUpDown(string _name, decimal _value) {
        Name = _name;
        Value = _value;
        hideForScroll = false;
    }
}
