#pragma warning disable 1591

namespace ASP
{
    using System.Data.Common;
    using System.Data.SqlClient;
    using System.Dynamic;
    using System.Net.Http;
    using System.Web;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using System.Web.WebPages;
    using System.Web.Helpers;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Optimization;
    using System.Web.Routing;
    using System.Web.Script.Serialization;
    using System.Web.WebPages.Html;
    using Newtonsoft.Json;
    
    #line 2 "..\..\Views\Respondent\Quit.cshtml"
    
    #line default
    #line hidden
    
    #line 3 "..\..\Views\Respondent\Quit.cshtml"
    using System.Web.Configuration;
    
    #line default
    #line hidden
    
    #line 4 "..\..\Views\Respondent\Quit.cshtml"
    using System.Web.UI.HtmlControls;
    
    #line default
    #line hidden
    
    #line 5 "..\..\Views\Respondent\Quit.cshtml"
    using WebMatrix.Data;
    
    #line default
    #line hidden
    
    #line 6 "..\..\Views\Respondent\Quit.cshtml"
    using ClassLibrary;
    
    #line default
    #line hidden
    
    using global::PT_MVC;
    
    public class _Page_Views_Respondent_Quit_cshtml : System.Web.Mvc.WebViewPage<object>
    {
        public _Page_Views_Respondent_Quit_cshtml()
        {
        }
        
        /// <summary>
        /// Casts the current request's application object to global_asax, so the cast throws if the
        /// running application is of another type.
        /// </summary>
        protected global_asax ApplicationInstance
        {
            get
            {
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
        public override void Execute()
        {
            
            #line 2 "..\..\Views\Respondent\Quit.cshtml"
           
    // Null means no layout page wraps this view, so the output is only what Execute writes below.
    Layout = null;
    
    
            #line default
            #line hidden
// WriteLiteral sends the two CRLF pairs unencoded.
WriteLiteral("\r\n\r\n");

        }
    }
}
#pragma warning restore 1591
