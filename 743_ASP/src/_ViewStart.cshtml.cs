/*
 * Sets the shared layout for views under Areas/Home/Views by assigning a Layout path when this
 * view-start page executes, so views rendered there use that layout unless they set their own.
 */
namespace ASP {
    using System.Transactions;
    using System.Web;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using System.Web.WebPages;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    
    #line hidden
    
    public class _Page_Areas_Home_Views__ViewStart_cshtml : System.Web.Mvc.ViewStartPage {
        
        public _Page_Areas_Home_Views__ViewStart_cshtml() {
        }

        protected global_asax ApplicationInstance {
            get {
                // The cast throws if the running application object is not a global_asax.
                return ((global_asax)(Context.ApplicationInstance));
            }
        }

        public override void Execute() {
            Layout = "~/Areas/Home/Views/Shared/_Layout.cshtml";
        }
    }
}
