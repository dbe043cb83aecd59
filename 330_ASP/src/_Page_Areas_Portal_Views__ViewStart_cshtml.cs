namespace ASP {
    using System.Web;
    using System.Web.Mvc;
    using System.Web.WebPages;

    public class _Page_Areas_Portal_Views__ViewStart_cshtml : System.Web.Mvc.ViewStartPage {

        public _Page_Areas_Portal_Views__ViewStart_cshtml() {
        }

        protected global::global_asax ApplicationInstance {
            get {
                // The cast throws when the running application object is not a global_asax.
                return ((global::global_asax)(this.Context.ApplicationInstance));
            }
        }
        public override void Execute() {
            // Every view under this area starts with this shared layout, since a start page runs
            // before each view; a view that sets Layout itself overrides it, and setting it to
            // null renders that view without a layout.
            Layout = "~/Views/Shared/_Layout.cshtml";
        }
    }
}
namespace __ASP {
    /// <summary>
    ///FastObjectFactory_app_web_lkknglth class.
    ///This class contains methods to create and initialize an instance of the specified type using the constructor that best matches the specified parameters.
    ///</summary>
    internal class FastObjectFactory_app_web_lkknglth {
        private FastObjectFactory_app_web_lkknglth() {
        }
        /// <summary>
        /// A direct constructor call, so the host gets the start page without reflection.
        /// </summary>
        private static object Create_ASP__Page_Areas_Portal_Views__ViewStart_cshtml() {
            return new ASP._Page_Areas_Portal_Views__ViewStart_cshtml();
        }
    }
}
