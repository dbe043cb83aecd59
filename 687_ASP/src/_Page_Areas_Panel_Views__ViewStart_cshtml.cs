/*
 * Gives views in the Panel area a shared layout: MVC runs this view-start page before each such
 * view, and its Execute sets the layout path.
 */
namespace ASP {
    using System.Web;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using System.Web.Script.Serialization;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Routing;
    
    
    /// <summary>
    ///_Page_Areas_Panel_Views__ViewStart_cshtml
    ///</summary>
    public class _Page_Areas_Panel_Views__ViewStart_cshtml : System.Web.Mvc.ViewStartPage {
        protected global_asax ApplicationInstance {
            get {
                // The explicit cast throws if the application instance isn't a global_asax.
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
        public override void Execute() {
            // Tilde paths resolve from the application root.
            Layout = "~/Areas/Panel/Views/Shared/_Layout.cshtml";
        }
    }
}
