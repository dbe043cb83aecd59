/*
 * Assigns the shared layout that views in the Library area use before each one renders, and gives
 * a private static method that builds that start page.
 */
namespace ASP
{
    public class _Page_Areas_Library_Views__ViewStart_cshtml : System.Web.Mvc.ViewStartPage {

#line hidden
        
 /// <summary>
 /// The cast throws InvalidCastException if the running application object is not a global_asax.
 /// </summary>
 protected global_asax ApplicationInstance {
            get {
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }

        public override void Execute() {
            
            #line 4 "..\..\Areas\Library\Views\_ViewStart.cshtml"
  
    // The leading tilde resolves the layout path from the application root.
    Layout = "~/Areas/Library/Views/Shared/_Layout.cshtml";

            
            #line default
            #line hidden
        }
    }
}
namespace __ASP {
    internal class FastObjectFactory_app_web_stud3ehh {
        private FastObjectFactory_app_web_stud3ehh() {
        }

        private static object Create_ASP__Page_Areas_Library_Views__ViewStart_cshtml() {
            return new ASP._Page_Areas_Library_Views__ViewStart_cshtml();
        }
    }
}
#pragma warning restore 1591
