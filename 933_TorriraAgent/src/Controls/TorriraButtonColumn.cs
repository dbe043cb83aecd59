/*
 * Grid button column whose filter cell shows this column's Button in place of the first filter
 * control the grid puts there.
 */
using System.Web.UI.WebControls;
using Telerik.Web.UI;

namespace Torrira.Agent.Controls
{
    public class TorriraButtonColumn : GridButtonColumn
    {

        Button button;
        public Button Button
        {
            get
            {

                if (button == null)
                {
                    button = new Button();
                    button.ID = this.UniqueName + "_TorriraButtonColumn_Button";
                }
                return button;

            }
        }

        protected override void SetupFilterControls(TableCell cell)
        {
            base.SetupFilterControls(cell);
            // Index 0 is swapped for the Button. After the insert, index 1 holds the base method's
            // second control, which is then dropped.
            cell.Controls.RemoveAt(0);
            cell.Controls.AddAt(0, Button);
            cell.Controls.RemoveAt(1);
        }
    }
}
