#pragma warning disable 1591

namespace ASP
{
    #line hidden
    using global::System;
    using global::System.Collections.Generic;
    using global::System.Linq;
    using global::System.Text;
    using global::System.Threading.Tasks;
    using global::System.Web;
    using global::System.Web.Mvc;
    using global::System.Web.Mvc.Ajax;
    using global::System.Web.Mvc.Html;
    using global::System.Web.Optimization;
    using global::System.Web.Routing;
    
    #line 1 "..\..\Areas\Admin\Views\_ViewStart.cshtml"
    using Voting;
    
    #line default
    #line hidden
    
    #line 7 "..\..\Areas\Admin\Views\_ViewStart.cshtml"
    using Voting.Models;
    
    #line default
    #line hidden
    
    public class _Page_Areas_Admin_Views__ViewStart_cshtml : System.Web.Mvc.ViewStartPage
    {
        public _Page_Areas_Admin_Views__ViewStart_cshtml()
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
            
            #line 3 "..\..\Areas\Admin\Views\_ViewStart.cshtml"
  
    Layout = "~/Areas/Admin/Views/Shared/_Layout.cshtml";

#line default
#line hidden
        }
    }
}
#pragma warning restore 1591
