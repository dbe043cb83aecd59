/*
 * Renders the Respondent Quit view as a bare page: it disables any layout and writes only two CRLF
 * line breaks as the whole response body.
 */
namespace ASP {
    /// <summary>
    /// _Page_Views_Respondent_Quit_cshtml
    /// </summary>
    public class _Page_Views_Respondent_Quit_cshtml : System.Web.Mvc.WebViewPage<dynamic> {

        public _Page_Views_Respondent_Quit_cshtml() {
        }

        protected global_asax ApplicationInstance {
            get {
                // Casts the current request's application object to global_asax; the cast throws
                // if the application is another type.
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }

        public override void Execute() {

    #line 2 "..\..\Views\Respondent\Quit.cshtml"
            
            
            #line default
            #line hidden
            
    #line 2 "..\..\Views\Respondent\Quit.cshtml"
             
            // A null layout keeps this output from being wrapped in a shared layout page.
            Layout = null;

        
            #line default
            #line hidden
WriteLiteral("\r\n\r\n");




        }
    }
}


#pragma warning restore 1591
