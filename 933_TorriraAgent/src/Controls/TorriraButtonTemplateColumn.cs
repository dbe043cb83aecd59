using System.Web.UI.WebControls;

namespace Torrira.Agent.Controls
{
    public class TorriraButtonTemplateColumn : BaseTemplateColumn
    {
        Button button;
        public Button Button
        {
            get
            {

                if (button == null)
                {
                    button = new Button();
                    // The ID suffix matches the one in TorriraButtonColumn, so the two column
                    // types must not share a UniqueName in one grid.
                    button.ID = this.UniqueName + "_TorriraButtonColumn_Button";
                }
                return button;

            }
        }

        protected override void SetupFilterControls(TableCell cell)
        {
            // Same control swap as TorriraButtonColumn; it assumes the base method adds at least
            // two controls.
            base.SetupFilterControls(cell);
            cell.Controls.RemoveAt(0);
            cell.Controls.AddAt(0, Button);
            cell.Controls.RemoveAt(1);
        }

    }
}
