/*
 * Sets the default layout for views under the Messaging area's Views folder; the MVC view engine
 * runs this start page before rendering each such view, so those views use this layout unless they
 * assign their own.
 */
using System.Web;
using System.Web.Caching;
using System.Web.SessionState;
using System.Web.Security;
using System.Web.Profile;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;


namespace ASP
{
    using System.Web;
    using System.Web.Helpers;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.WebPages;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Routing;
    
    public class _Page_Areas_Messaging_Views__ViewStart_cshtml : System.Web.Mvc.ViewStartPage {
        public _Page_Areas_Messaging_Views__ViewStart_cshtml() {
        }
        
        public override void Execute() {
            
    // The app-relative path points into the Settings area's shared folder, so Messaging views
    // render inside that layout.
    Layout = "~/Areas/Settings/Views/Shared/_Layout.cshtml";

        }
    }
}
