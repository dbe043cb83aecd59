/*
 * Code-behind for a back-link user control with no server-side logic.
 */
using System;

namespace Torrira.SurveyEngine.UserControls
{
    public partial class Backlink : System.Web.UI.UserControl
    {

        protected void Page_Load(object sender, EventArgs e)
        {

        }
    }
}
