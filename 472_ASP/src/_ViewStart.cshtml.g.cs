#pragma warning disable 1591

namespace ASP {
    #line hidden
    using StackExchange.Profiling.Mvc;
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
    using System.Web.WebPages.Html;
    
    public class _Page_Areas_Survey_Views__ViewStart_cshtml : System.Web.Mvc.ViewStartPage {
        
#line hidden
        
        public _Page_Areas_Survey_Views__ViewStart_cshtml() {
        }
        
        protected global_asax ApplicationInstance {
            get {
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
        
        public override void Execute() {
            
            #line 1 "D:\SurveyLink4\Survey\Areas\Survey\Views\_ViewStart.cshtml"
   Layout = "~/Areas/Survey/Views/Shared/_Layout.cshtml";

            
            #line default
            #line hidden
        }
    }
}

#pragma warning restore 1591
