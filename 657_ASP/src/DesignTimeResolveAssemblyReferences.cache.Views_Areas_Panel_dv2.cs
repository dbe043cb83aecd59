/*
 * Sets the shared layout for views in the Panel area. Before each view under /Areas/Panel/Views
 * renders, MVC runs this start page's Execute, which assigns the layout path those views inherit.
 * It also exposes the running application object, typed as the site's global application class.
 */
namespace ASP
{
#line 1 "/Areas/Panel/Views/_ViewStart.cshtml"
    
#line default
#line hidden
#line 2 "/Areas/Panel/Views/_ViewStart.cshtml"
    
#line default
#line hidden
#line 3 "/Areas/Panel/Views/_ViewStart.cshtml"
    
#line default
#line hidden
#line 4 "/Areas/Panel/Views/_ViewStart.cshtml"
    
#line default
#line hidden
#line 5 "/Areas/Panel/Views/_ViewStart.cshtml"
using System.Web;
    
#line default
#line hidden
#line 6 "/Areas/Panel/Views/_ViewStart.cshtml"
using System.Web.Helpers;
    
#line default
#line hidden
#line 7 "/Areas/Panel/Views/_ViewStart.cshtml"
using System.Web.Mvc;
    
#line default
#line hidden
#line 8 "/Areas/Panel/Views/_ViewStart.cshtml"
using System.Web.Mvc.Ajax;
    
#line default
#line hidden
#line 9 "/Areas/Panel/Views/_ViewStart.cshtml"
using System.Web.Mvc.Html;
    
#line default
#line hidden
#line 10 "/Areas/Panel/Views/_ViewStart.cshtml"
using System.Web.Optimization;
    
#line default
#line hidden
#line 11 "/Areas/Panel/Views/_ViewStart.cshtml"
using System.Web.Routing;
    
#line default
#line hidden
#line 12 "/Areas/Panel/Views/_ViewStart.cshtml"
using System.Web.Security;
    
#line default
#line hidden
#line 13 "/Areas/Panel/Views/_ViewStart.cshtml"
using System.Web.UI;
    
#line default
#line hidden
#line 14 "/Areas/Panel/Views/_ViewStart.cshtml"
using System.Web.WebPages;
    
#line default
#line hidden
#line 15 "/Areas/Panel/Views/_ViewStart.cshtml"
using System.Web.WebPages.Html;
    
#line default
#line hidden
using System.Web.Caching;
using System.Web.DynamicData;
using System.Web.Profile;
using System.Web.SessionState;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

    public class _Page_Areas_Panel_Views__ViewStart_cshtml : System.Web.Mvc.ViewStartPage
    {

protected global::ASP.global_asax ApplicationInstance
{
    get
    {
        // Casts the request's application instance to global_asax, so an application object of
        // another type throws InvalidCastException here.
        return ((global::ASP.global_asax)(this.Context.ApplicationInstance));
    }
}
public override void Execute()
{



    
    
    #line 8 "/Areas/Panel/Views/_ViewStart.cshtml"
  
    // The tilde makes the path app-relative. A view that assigns Layout itself overrides this
    // value, and assigning null there renders that view with no layout.
    Layout = "~/Areas/Panel/Views/Shared/_Layout.cshtml";

    
    #line default
    #line hidden

}
    }
}
