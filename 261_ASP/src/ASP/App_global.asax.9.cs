namespace ASP {
    
    
    /// <summary>
    /// _Page_Areas_Reporting_Views__ViewStart_cshtml
    /// </summary>
    [System.Runtime.CompilerServices.CompilerGlobalScopeAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Compilation.BuildProviderCore", "16.0.0.0")]
    public class _Page_Areas_Reporting_Views__ViewStart_cshtml : System.Web.Mvc.ViewStartPage {
        
        
        #line 1 "..\..\Areas\Reporting\Views\_ViewStart.cshtml"
        
        #line default
        #line hidden
        
#line 1 "..\..\Areas\Reporting\Views\_ViewStart.cshtml"
protected global_asax ApplicationInstance {
    get {
        return ((global_asax)(this.Context.ApplicationInstance));
    }
}
public override void Execute() {
 Layout = "~/Areas/Reporting/Views/Shared/_Layout.cshtml"; 
}
    }
}
