namespace ASP
{
    using System.Web;
    using System.Web.SessionState;
    using System.Web.Security;
    using System.Web.Profile;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using System.Web.UI.HtmlControls;
    using System.Web.WebPages;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Helpers;
    using System.Web.Mvc.Html;
    using System.Web.Routing;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Areas/Home/Views/_ViewStart.cshtml")]
    public class _Page_Areas_Home_Views__ViewStart_cshtml : System.Web.Mvc.ViewStartPage {
        
#line hidden

        public _Page_Areas_Home_Views__ViewStart_cshtml()
        {
        }

		/// <summary>
		/// Gets the ApplicationInstance.
		/// </summary>
		protected global_asax ApplicationInstance
		{
			get
			{
				return (global_asax)Context.ApplicationInstance;
			}
		}

        public override void Execute()
        {
#line 1 "..\..\Areas\Home\Views\_ViewStart.cshtml"
  
    Layout = "~/Areas/Home/Views/Shared/_Layout.cshtml";

#line default
#line hidden
        }
    }
}
namespace __ASP
{
    internal class FastObjectFactory_app_web_nn0mo1it
    {
        private FastObjectFactory_app_web_nn0mo1it()
        {
        }

        private static object Create_ASP__Page_Areas_Home_Views__ViewStart_cshtml()
        {
            return new ASP._Page_Areas_Home_Views__ViewStart_cshtml();
        }
    }
}
