/*
 * Sets the shared layout for the views this start page runs before, and exposes the running
 * application object cast to its concrete type. A separate factory class builds page instances
 * with a direct constructor call instead of reflection.
 */
namespace ASP
{
    using System;
    using System.Web;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.Profile;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using System.Web.UI.HtmlControls;

    
    public class _Page_Views__ViewStart_cshtml : System.Web.Mvc.ViewStartPage {
            public _Page_Views__ViewStart_cshtml() {
            }
            
            #line 6 "..\..\Home\Views\_ViewStart.cshtml"

protected global_asax ApplicationInstance {
	get {
		// The cast throws InvalidCastException if the current application instance is not a
		// global_asax.
		return ((global_asax)(Context.ApplicationInstance));
	}
}
#line default
#line hidden

        public override void Execute() {
        
        #line 5 "..\..\Home\Views\_ViewStart.cshtml"
      
	// The leading ~ resolves from the application root, and a view can still override this by
	// assigning Layout itself.
	Layout = "~/Home/Views/Shared/_Layout.cshtml";

#line default
#line hidden
        }
    }
}

namespace __ASP {
    #line hidden
    /// <summary>
    ///FastObjectFactory_app_web_ktzrfkbw 的 System.Activator 替換。
    /// </summary>
    internal class FastObjectFactory_app_web_ktzrfkbw {
        
        private FastObjectFactory_app_web_ktzrfkbw() {
        }
        
        /// <summary>
        ///類別 [ASP._Page_Views__ViewStart_cshtml] 的 Object 建立建構函式
        /// </summary>
        private static object Create_ASP__Page_Views__ViewStart_cshtml() {
            return new ASP._Page_Views__ViewStart_cshtml();
        }
    }
}
