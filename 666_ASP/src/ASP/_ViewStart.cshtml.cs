/*
 * Points every view in the Panel area at one shared layout by setting its path in Execute, which
 * runs before each view renders.
 */
namespace ASP
{
    using System.Web;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.WebPages;
    

    public class _Page_Areas_Panel_Views__ViewStart_cshtml : System.Web.Mvc.ViewStartPage
    {


    public _Page_Areas_Panel_Views__ViewStart_cshtml()
    {
    }
    protected global_asax ApplicationInstance
    {
    	get
    	{
    		// Casts the running application object to global_asax; an InvalidCastException follows
    		// if it is another type.
    		return ((global_asax)(this.Context.ApplicationInstance));
    	}
    }
    public override void Execute()
    {
    
    #line 5 "..\..\Areas\Panel\Views\_ViewStart.cshtml"
      
      // The ~ resolves from the application root.
      Layout = "~/Areas/Panel/Views/Shared/_Layout.cshtml";
     
    
    #line default
    #line hidden

    }
}
}
