namespace ASP {
    using System.Web;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using System.Data.SqlClient;
    
    
    /// <summary>
    /// A view-start page for the Library area: MVC runs it before each view there, so the layout it
    /// sets becomes their default.
    /// </summary>
    public class _Page_Areas_Library_Views__ViewStart_cshtml : System.Web.Mvc.ViewStartPage {
        
        public _Page_Areas_Library_Views__ViewStart_cshtml() {
        }
        
        protected global_asax ApplicationInstance {
            get {
                // The cast throws InvalidCastException if the running application object is not a
                // global_asax.
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }

        public override void Execute () {
				// Views in this area can still override this layout by assigning their own Layout.
				Layout = "~/Areas/Library/Views/Shared/_Layout.cshtml";
		}
    }
}
namespace __ASP {
    using System.Web;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using System.Data.SqlClient;
    
    
    internal class FastObjectFactory_app_web_eizrrn0w {

        /// <summary>
        /// The private constructor keeps instances from being made; the class offers only static
        /// members.
        /// </summary>
        private FastObjectFactory_app_web_eizrrn0w() {
        }
        
        private static object Create_ASP__Page_Areas_Library_Views__ViewStart_cshtml() {
            // Each call builds a fresh, independent view-start page.
            return new ASP._Page_Areas_Library_Views__ViewStart_cshtml();
        }
    }
}
