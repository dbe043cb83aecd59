/*
 * Replaces a template column's standard filter controls with a load-on-demand combo box, whose
 * typed text or chosen item becomes the column's FilterValue.
 */
using Telerik.Web.UI;
using System.Web.UI.WebControls;

namespace Torrira.Agent.Controls
{
    public class TorriraSearchTemplateColumn : BaseTemplateColumn
    {
        protected override void SetupFilterControls(TableCell cell)
        {
            base.SetupFilterControls(cell);
            // If the base puts [A, B, C] in the cell, RemoveAt(0) leaves [B, C], AddAt then gives
            // [combo, B, C], and RemoveAt(1) leaves [combo, C]; the base's first two controls give
            // way to the combo.
            cell.Controls.RemoveAt(0);

            RadComboBox RadComboBoxFilter = new RadComboBox()
            {
                ID = this.UniqueName + "_SearchTemplateColumn_RadComboBox",
                ShowToggleImage = false,
                Skin = "Office2007",
                EnableLoadOnDemand = true,
                AutoPostBack = false,
                MarkFirstMatch = true,
                AllowCustomText = true,
                Height = Unit.Pixel(100)
            };

            RadComboBoxFilter.ItemsRequested += list_ItemsRequested;
            RadComboBoxFilter.SelectedIndexChanged += list_SelectedIndexChanged;
            RadComboBoxFilter.TextChanged += list_TextChanged;

            cell.Controls.AddAt(0, RadComboBoxFilter);
            cell.Controls.RemoveAt(1);
            // Keeps the current filter visible after the cell's controls are rebuilt.
            RadComboBoxFilter.Text = FilterValue;
        }

        private void list_ItemsRequested(object o, RadComboBoxItemsRequestedEventArgs e)
        {
            RadComboBox radComboBox = (RadComboBox)o;
            // Text and value both come from the column's DataField, so a selected item's value
            // equals its displayed text.
            radComboBox.DataTextField = DataField;
            radComboBox.DataValueField = DataField;
            radComboBox.DataBind();
        }

        private void list_SelectedIndexChanged(object o, RadComboBoxSelectedIndexChangedEventArgs e)
        {
            FilterValue = e.Value;
        }

        private void list_TextChanged(object o, System.EventArgs e)
        {
            FilterValue = ((RadComboBox)o).Text;
        }
    }
}
