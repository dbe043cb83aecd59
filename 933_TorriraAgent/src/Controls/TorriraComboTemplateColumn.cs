/*
 * Template column whose filter cell holds a RadComboBox, and which selects the item whose text
 * equals the column's current filter value.
 */
using System.Web.UI.WebControls;
using Telerik.Web.UI;

namespace Torrira.Agent.Controls
{
    public class TorriraComboTemplateColumn : BaseTemplateColumn
    {
        RadComboBox rcBox;

        public RadComboBox RadComboBox
        {
            get
            {
                if (rcBox == null)
                {
                    rcBox = new RadComboBox();
                    rcBox.ID = this.UniqueName + "_TorriraComboTemplateColumn_DropDownList";
                    rcBox.Width = Unit.Percentage(100);
                    rcBox.AutoPostBack = false;
                    // Text and value both bind to DataField, so each item's text is the value it
                    // filters on.
                    rcBox.DataTextField = DataField;
                    rcBox.DataValueField = DataField;
                }
                return rcBox;
            }
        }

        protected override void SetupFilterControls(TableCell _cell)
        {
            // Base setup is not called. SetCurrentFilterValueToControl later reads the combo at
            // index 0 of the cell.
            _cell.Controls.Add(RadComboBox);
        }

        protected override void SetCurrentFilterValueToControl(TableCell cell)
        {
            // An empty filter, or a text with no matching item, leaves the selection as it is.
            if (CurrentFilterValue != "")
            {
                RadComboBoxItem item = ((RadComboBox)cell.Controls[0]).Items.FindItemByText(CurrentFilterValue);
                if (item != null)
                    item.Selected = true;
            }
        }
    }
}
