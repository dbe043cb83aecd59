/*
 * Points views at a shared layout. When the view engine runs this start page ahead of a view,
 * Execute assigns the layout path, and a view that sets its own Layout afterwards overrides it.
 */
namespace ASP {
    using System.Security.Cryptography;
    using System.Transactions;
    using System.Web;
    using System.Web.Caching;
    using System.Web.DynamicData;
    using System.Web.Security;
    using System.Web.SessionState;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Optimization;
    using System.Web.Routing;
    
    /// <summary>
    /// _Page_Views__ViewStart_cshtml
    /// </summary>
    public class _Page_Views__ViewStart_cshtml : System.Web.Mvc.ViewStartPage {
        public _Page_Views__ViewStart_cshtml() {
        }
        protected global_asax ApplicationInstance {
            get {
                // Casts the current application object to global_asax; an application of any other
                // type makes this cast throw InvalidCastException.
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
        public override void Execute() {
#line 1 "..\..\Views\_ViewStart.cshtml"
  
    Layout = "~/Views/Shared/_Layout.cshtml";

#line default
#line hidden
        }
    }
}
