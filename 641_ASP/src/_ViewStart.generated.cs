namespace ASP {
    using System.Web;
    using System.Web.Helpers;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Optimization;
    using System.Web.Routing;
    using i_library;
    using i_library.Logic;
    using i_library.Model;
    using System.Data.Entity;
    using System.Security.Claims;
    using System.Security.Principal;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.AspNet.Web.Optimization.RazorPageGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Areas/Library/Views/_ViewStart.cshtml")]
    public class _Page_Areas_Library_Views__ViewStart_cshtml : System.Web.Mvc.ViewStartPage {

        protected global_asax ApplicationInstance {
            get {
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }

public override void Execute() {

    Layout = "~/Areas/Library/Views/Shared/_Layout.cshtml";

        }
    }
}
