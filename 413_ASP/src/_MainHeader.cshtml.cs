/*
 * Renders a shared messaging page header: Execute writes the markup that
 * PageHeaderHelper.RenderPageHeader builds from the view's Html helper and the current session,
 * then a line break. A separate class holds a private static method that constructs this view.
 */
namespace ASP
{
    public class _Page_Areas_Messaging_Views_Shared__MainHeader_cshtml : System.Web.Mvc.WebViewPage<System.Object>
    {
        public _Page_Areas_Messaging_Views_Shared__MainHeader_cshtml()
        {
        }
        protected global_asax ApplicationInstance
        {
            get
            {
                // A direct cast, so it throws InvalidCastException if the running application is
                // not global_asax.
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
        public override void Execute()
        {
            Write(System.Web.Mvc.Html.PageHeaderHelper.RenderPageHeader(Html, A4Survey.StateManagement.Context.Current.Session));
            
            WriteLiteral("\r\n");
            
        }
    }
}
namespace __ASP
{
#line hidden
    class FastObjectFactory_app_web_bj2bmszh
    {
        private FastObjectFactory_app_web_bj2bmszh()
        {
        }
        private static object Create_ASP__Page_Areas_Messaging_Views_Shared__MainHeader_cshtml()
        {
            // Each call returns a new view instance.
            return new ASP._Page_Areas_Messaging_Views_Shared__MainHeader_cshtml();
        }
    }
}
#pragma warning restore 1591
