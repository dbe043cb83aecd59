/*
 * Renders the respondent Quit page as a view with a dynamic model, and sends back nothing but
 * blank lines. Execute first clears the layout so that no outer page wraps the output, then writes
 * its literal text. ApplicationInstance gives typed access to the running application object.
 */
namespace ASP {
    #line 2 "..\..\Views\Respondent\Quit.cshtml"
    
    #line default
    #line hidden
    using System.Web;
    using System.Web.Helpers;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.WebPages;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Optimization;
    using System.Web.Routing;
    
    #line 3 "..\..\Views\Respondent\Quit.cshtml"
    using RespondentOnly.Extensions;
    
    #line default
    #line hidden
    
    #line 4 "..\..\Views\Respondent\Quit.cshtml"
    using RespondentOnly.Models;
    
    #line default
    #line hidden
    
    #line 5 "..\..\Views\Respondent\Quit.cshtml"
    using Umbraco.Core.Models;
    
    #line default
    #line hidden
    using Umbraco.Web;
    
    #line 6 "..\..\Views\Respondent\Quit.cshtml"
    using Umbraco.Web.Mvc;
    
    #line default
    #line hidden
    using Umbraco.Web.Templates;
    
    #line 1 "..\..\Views\Respondent\Quit.cshtml"
    
    #line default
    #line hidden
    using Umbraco.Web.PublishedModels;
    
    #line default
    #line hidden
    
    #line 7 "..\..\Views\Respondent\Quit.cshtml"
    using ContentModels = Umbraco.Web.PublishedModels;
    
    #line default
    #line hidden
    
    /// <summary>
    /// _Page_Views_Respondent_Quit_cshtml.
    ///</summary>
    public class _Page_Views_Respondent_Quit_cshtml : System.Web.Mvc.WebViewPage<dynamic> {
        /// <summary>
        /// Takes no arguments and sets no state, so the page can be created with a plain new call.
        /// </summary>
        public _Page_Views_Respondent_Quit_cshtml() {
        }
        
        ///<summary>
        /// ApplicationInstance
        ///</summary>
        protected global_asax ApplicationInstance {
            get {
                // The cast throws InvalidCastException if the running application object is not a
                // global_asax.
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
        
        /// <summary>
        ///Execute method
        /// </summary>
        public override void Execute() {
            
            #line 10 "..\..\Views\Respondent\Quit.cshtml"
    // A null Layout makes this page render on its own, without a layout page around it.
    Layout = null;

    #line default
    #line hidden
            // The whole response body is these two CRLF pairs.
            this.WriteLiteral("\r\n\r\n");
        }
    }
}
#pragma warning restore 1591
