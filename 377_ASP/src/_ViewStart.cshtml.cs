#pragma warning disable 1591

namespace ASP
{
    
    
    /// <summary>
    /// _Page_Areas_Survey_Views__ViewStart_cshtml
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Web.Razor", "3.0.0.0")]
    [System.Runtime.CompilerServices.CompilerGlobalScopeAttribute()]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Areas/Survey/Views/Shared/_ViewStart.cshtml")]
    public class _Page_Areas_Survey_Views__ViewStart_cshtml : System.Web.Mvc.ViewStartPage
    {
        #line hidden

        public _Page_Areas_Survey_Views__ViewStart_cshtml()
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
        
        #line 1 "..\..\Areas\Survey\Views\Shared\_ViewStart.cshtml"
  
    Layout = "~/Areas/Survey/Views/Shared/_Layout.cshtml";

        
        #line default
        #line hidden
        }
    }
}

#pragma warning restore 1591
