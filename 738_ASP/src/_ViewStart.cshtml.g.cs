namespace ASP {
public class _Page_Areas_Library_Views__ViewStart_cshtml : System.Web.Mvc.ViewStartPage {
public _Page_Areas_Library_Views__ViewStart_cshtml() {
}
protected global_asax ApplicationInstance {
    get {
        return ((global_asax)(Context.ApplicationInstance));
    }
}
public override void Execute() {
#line 1 "..\..\Areas\Library\Views\_ViewStart.cshtml"
  
    Layout = "~/Areas/Library/Views/Shared/_Layout.cshtml";

#line default
#line hidden
}
}
}
namespace __ASP
{
    internal class FastObjectFactory_app_web_gaurnvea
    {
        private FastObjectFactory_app_web_gaurnvea()
        {
        }

        private static object Create_ASP__Page_Areas_Library_Views__ViewStart_cshtml() => new ASP._Page_Areas_Library_Views__ViewStart_cshtml();
    }
}
