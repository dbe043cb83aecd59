/*
 * Sets the default layout for views by assigning the shared _Layout.cshtml path whenever Execute
 * runs.
 */
namespace ASP {
    
    
    /// <summary>
    ///_Page_Views__ViewStart_cshtml 的 ASP.NET MVC 视图。
    /// </summary>
    public class _Page_Views__ViewStart_cshtml : System.Web.Mvc.ViewStartPage {
        public _Page_Views__ViewStart_cshtml() {
        }

        protected global_asax ApplicationInstance {
            get {
                // The cast throws InvalidCastException if the running application is not a
                // global_asax.
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }

        public override void Execute() {
Layout = "~/Views/Shared/_Layout.cshtml";

        }
    }
}
