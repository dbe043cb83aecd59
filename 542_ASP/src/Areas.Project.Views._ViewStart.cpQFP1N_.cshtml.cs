/*
 * Assigns the shared Project-area layout so the Razor views that this start page applies to render
 * inside it.
 */
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Web.Security;
using System.Web.Mvc;

namespace ASP
{
    public class _Page_Areas_Project_Views__ViewStart_cshtml : ViewStartPage
    {
        protected global_asax ApplicationInstance
        {
            get
            {
                // The cast throws if the running application instance is not a global_asax.
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
        public override void Execute()
        {
// The "~" makes the path app-root relative.
this.Layout = "~/Areas/Project/Views/Shared/_Layout.cshtml";
        }
    }
}
