using System.Web;
using System.Web.Mvc;
using System.Web.Mvc.Ajax;
using System.Web.Mvc.Html;
using System.Web.Routing;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.WebPages;

namespace ASP
{
    #line hidden
    using System.Web;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.WebPages;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    

public class _Page_Areas_Settings_Views__ViewStart_cshtml : System.Web.Mvc.ViewStartPage
{
    public _Page_Areas_Settings_Views__ViewStart_cshtml()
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
            
            #line 2 "..\..\Areas\Settings\Views\_ViewStart.cshtml"
  
    Layout = "~/Areas/Settings/Views/Shared/_Layout.cshtml";

            
            #line default
            #line hidden
}
}
}
#pragma warning restore 1591
