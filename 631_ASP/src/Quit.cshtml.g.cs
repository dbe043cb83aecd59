#pragma warning disable 1591

namespace ASP
{
    using System.Web;
    using System.Web.Helpers;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Optimization;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.WebPages;
    
    #line 1 "C:\Projects\Survey-Managment-SurveyKit-Local\Views\Respondent\Quit.cshtml"
    using Microsoft.SqlServer.Management.Smo.Wmi;
    
    #line default
    #line hidden
    
    #line 3 "C:\Projects\Survey-Managment-SurveyKit-Local\Views\Respondent\Quit.cshtml"
    using SurveyKit.DataLayer.Model;
    
    #line default
    #line hidden
    using System.ComponentModel.DataAnnotations;
    using System.Security.Principal;
    using System.Transactions;
    using System.Web;
    using System.Web.Configuration;
    using System.Web.DynamicData;
    using System.Web.Http;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Optimization;
    using System.Web.Routing;
    using System.Web.SessionState;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using System.Web.WebPages;
    using SurveyKit;
    using SurveyKit.DataLayer;
    
    #line 4 "C:\Projects\Survey-Managment-SurveyKit-Local\Views\Respondent\Quit.cshtml"
    using SurveyKit.Handler;
    
    #line default
    #line hidden
    using System.Net.Http;
    
    
    #line 2 "C:\Projects\Survey-Managment-SurveyKit-Local\Views\Respondent\Quit.cshtml"
    using WebDBSync;
    
    #line default
    #line hidden
    
    #line 5 "C:\Projects\Survey-Managment-SurveyKit-Local\Views\Respondent\Quit.cshtml"
    
    #line default
    #line hidden
    using System.Net.Http;
    using System.Net.Http.Headers;
    using SurveyKit;
    using System.Web.Helpers;
    using Microsoft.Win32.SafeHandles;
    using SurveyKit.DataLayer.Model;
    using SurveyKit.Handler;
    using Microsoft.SqlServer.Management.Smo.Wmi;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Razor", "3.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/Respondent/Quit.cshtml")]
    public partial class _Page_Views_Respondent_Quit_cshtml : System.Web.Mvc.WebViewPage<dynamic>
    {
        public _Page_Views_Respondent_Quit_cshtml()
        {
        }
        protected global_asax ApplicationInstance
        {
            get
            {
                return ((global_asax)(Context.ApplicationInstance));
            }
        }
        public override void Execute()
        {
            
            #line 12 "C:\Projects\Survey-Managment-SurveyKit-Local\Views\Respondent\Quit.cshtml"
  
    Layout = null;

#line default
#line hidden
WriteLiteral("\r\n\r\n");

        }
    }
}
#pragma warning restore 1591
