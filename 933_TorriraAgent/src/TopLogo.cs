/*
 * Page with no logic of its own; deriving from BasePage gives it BasePage's translated rendering
 * and helpers.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

namespace Torrira.Agent
{
    public partial class TopLogo : BasePage
    {
        protected System.Web.UI.HtmlControls.HtmlHead Head1;

        protected void Page_Load(object sender, EventArgs e)
        {
        }
    }
}
