/*
 * Sets the shared layout for the Survey area's views, and supplies a factory method that builds
 * that start page. The page does one thing when it runs: it assigns its Layout path. The factory
 * keeps no state and returns a new page on every call.
 */
namespace ASP {
    
    
    /// <summary>
    ///_Page_Areas_Survey_Views__ViewStart_cshtml 的派生类，来自 ViewStartPage 类型
    ///</summary>
    public class _Page_Areas_Survey_Views__ViewStart_cshtml : System.Web.Mvc.ViewStartPage {
        
        public _Page_Areas_Survey_Views__ViewStart_cshtml() {
        }
        
        protected global_asax ApplicationInstance {
            get {
                // A direct cast, so it throws InvalidCastException if the running application
                // object is not a global_asax.
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
        
        /// <summary>
        ///_Page_Areas_Survey_Views__ViewStart_cshtml 的默认执行接口，来自 RuntimeView 
        ///</summary>
        public override void Execute() {
            
            #line 1 "Areas/Survey/Views/_ViewStart.cshtml"
  
    // The leading "~" makes the path relative to the application root.
    Layout = "~/Areas/Survey/Views/Shared/_Layout.cshtml";

#line default
#line hidden
        }
    }
}
namespace __ASP {
    
    
    /// <summary>
    ///FastObjectFactory_app_web_vwm5cipj 类。此类提供方法 Create_ASP__Page_Areas_Survey_Views__ViewStart_cshtml() 并返回该类的一个新实例。
    ///</summary>
    internal class FastObjectFactory_app_web_vwm5cipj {
        
        private FastObjectFactory_app_web_vwm5cipj() {
        }
        
        /// <summary>
        ///返回 ASP._Page_Areas_Survey_Views__ViewStart_cshtml 类的一个新实例。
        ///</summary>
        private static object Create_ASP__Page_Areas_Survey_Views__ViewStart_cshtml() {
            // Returned as object, so callers must cast it back to the page type.
            return new ASP._Page_Areas_Survey_Views__ViewStart_cshtml();
        }
    }
}
