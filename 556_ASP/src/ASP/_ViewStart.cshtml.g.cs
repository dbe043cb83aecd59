#pragma warning disable 1591

namespace ASP
{
    #line hidden
    using System.Web;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Routing;
    using System.Web.SessionState;
    using System.Web.UI;
    using System.Web.WebPages;
    
    public class _Page_Areas_Library_Views__ViewStart_cshtml : System.Web.Mvc.ViewStartPage
    {
        #line hidden
        
        public _Page_Areas_Library_Views__ViewStart_cshtml()
        {
        }
        
        protected global_asax ApplicationInstance
        {
            get
            {
                return ((global_asax)(base.Context.ApplicationInstance));
            }
        }
        
        public override void Execute()
        {
            #line 3 "..\..\Areas\Library\Views\_ViewStart.cshtml"
  
    this.Layout = "~/Areas/Library/Views/Shared/_Layout.cshtml";

#line default
#line hidden
        }
    }
}
#pragma warning restore 1591
