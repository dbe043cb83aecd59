/*
 * Sets the shared layout for views under Areas/Home before each view renders, and gives a private
 * static method that builds a new instance of that start page.
 */
namespace ASP {
    using System.Web;
    using System.Web.WebPages;
    using System.Web.Mvc;
    
    public class _Page_Areas_Home_Views__ViewStart_cshtml : System.Web.Mvc.ViewStartPage {
        
protected global_asax ApplicationInstance
{
                    get
                    {
                        // The explicit cast throws InvalidCastException if the running application
                        // object is not a global_asax.
                        return ((global_asax)(Context.ApplicationInstance));
                    }
        }

        public override void Execute() {
            
    		// Views run under this start page get this layout unless they set Layout themselves.
    		Layout = "~/Areas/Home/Views/Shared/_Layout.cshtml";
    	
        }
    }
}
namespace __ASP {
    internal class FastObjectFactory_app_web_riwolhj3 {
        
        private FastObjectFactory_app_web_riwolhj3() {
        }
        
        private static object Create_ASP__Page_Areas_Home_Views__ViewStart_cshtml() {
            return new ASP._Page_Areas_Home_Views__ViewStart_cshtml();
        }
    }
}
