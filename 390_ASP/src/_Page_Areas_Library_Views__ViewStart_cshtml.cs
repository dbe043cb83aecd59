/*
 * Gives views in the Library area a default layout page, since MVC runs this view-start page
 * before those views render.
 */
namespace ASP {
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.WebPages;
using System.Web.Mvc;
using eLearning;

using System.Web.Mvc.Html;

    using System.Web.Routing;
    
    public class _Page_Areas_Library_Views__ViewStart_cshtml : System.Web.Mvc.ViewStartPage {


        protected global_asax ApplicationInstance {
            get {
                return ((global_asax)(Context.ApplicationInstance));
            }
        }

        
        
        public override void Execute() {




  
    // The leading tilde makes the layout path relative to the application root.
    Layout = "~/Areas/Library/Views/Shared/_Layout.cshtml";

        }
    }
}
