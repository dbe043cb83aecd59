namespace ASP {
    using System.Data.Entity;
    using System.Linq;
    using System.Linq.Expressions;
    using System.Runtime.CompilerServices;
    using System.Web;
    using System.Web.Helpers;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Optimization;
    using System.Web.Routing;
    using System.Web.WebPages;
    
    
    public class _Page_Areas_Messaging_Views__ViewStart_cshtml : System.Web.Mvc.ViewStartPage {
        
        public _Page_Areas_Messaging_Views__ViewStart_cshtml() {
        }
        
        protected global_asax ApplicationInstance {
            get {
                // The cast assumes the running application object is global_asax and throws if it
                // is not.
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
        
        public override void Execute() {
            
            #line 2 "..\..\Areas\Messaging\Views\_ViewStart.cshtml"
  
    // Every view in this area inherits this layout, so pages here render inside the settings
    // section's shared layout rather than one of their own; a view can still override it by
    // setting its own layout.
    Layout = "~/Areas/Settings/Views/Shared/_Layout.cshtml"; 

            
            #line default
            #line hidden
        }
    }
}
namespace __ASP {
    /// <summary>
    ///FastObjectFactory_app_web_2rq32nue class.
    ///This class contains methods to create instances of a type very quickly by avoiding reflection calls.
    ///This is a static class that contains only static methods and these methods
    ///are referenced from generated files at runtime. Types are added into this class
    ///at compile time based on the types instantiated in the source code that
    ///requires precompilation. Fully qualified names are used to avoid conflicts with user code.
    ///</summary>
    internal class FastObjectFactory_app_web_2rq32nue {
        
        /// <summary>
        /// Private so the class is never instantiated; only its static members are used.
        /// </summary>
        private FastObjectFactory_app_web_2rq32nue() {
        }

		/// <summary>
		/// Calls the constructor directly so the runtime can create this view without reflection.
		/// </summary>
		private static object Create_ASP__Page_Areas_Messaging_Views__ViewStart_cshtml() {
				return new ASP._Page_Areas_Messaging_Views__ViewStart_cshtml();
		} 
    }
}
