/*
 * Declares the release notes view page. Its Execute method writes nothing and sets no layout, so
 * rendering this page produces empty output.
 */
namespace ASP {
    
    
    /// <summary>
    ///_Page_Areas_Admin_Views_General_ReleaseNotes_cshtml
    /// </summary>
    public class _Page_Areas_Admin_Views_General_ReleaseNotes_cshtml : System.Web.Mvc.WebViewPage<object> {
        
        public _Page_Areas_Admin_Views_General_ReleaseNotes_cshtml() {
        }
        
        protected global_asax ApplicationInstance {
            get {
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
        
        public override void Execute() {
        }
    }
}
#pragma warning restore 1591
