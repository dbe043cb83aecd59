using System.Web;
using System.Web.Caching;
using System.Web.SessionState;
using System.Web.Security;
using System.Web.Profile;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
namespace ASP
{
    using System.Web;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Optimization;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.WebPages;
    using System.Web.WebPages.Html;
    
    [System.Runtime.CompilerServices.CompilerGlobalScopeAttribute()]
    [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("ReSharper", "InvalidXmlDocComment", Justification="Generated code.")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Areas/Panel/Views/_ViewStart.cshtml")]
    public class _Page_Areas_Panel_Views__ViewStart_cshtml : System.Web.Mvc.ViewStartPage
    {
        public _Page_Areas_Panel_Views__ViewStart_cshtml()
        {
        }
        protected global_asax ApplicationInstance
        {
            get
            {
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
        public override void Execute()
        {
    Layout = "~/Areas/Panel/Views/Shared/_Layout.cshtml";
        }
    }
}
namespace __ASP
{
    using System.Web;
    using System.Web.Helpers;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.WebPages;
    using System.Web.WebPages.Html;
    
    ///<summary>
    ///AutoFactory supporting the ability to create instances of the specified types, absent of any runtime reflection penalty.
    ///</summary>
    internal class FastObjectFactory_app_web_aikykef4
    {
        private FastObjectFactory_app_web_aikykef4()
        {
        }

        ///<summary>
        ///Create an instance of the ASP._Page_Areas_Panel_Views__ViewStart_cshtml type.
        ///</summary>
        ///<returns>A new instance of the ASP._Page_Areas_Panel_Views__ViewStart_cshtml type.</returns>
        private static object Create_ASP__Page_Areas_Panel_Views__ViewStart_cshtml()
        {
            // Instantiate the requested type.
            return new ASP._Page_Areas_Panel_Views__ViewStart_cshtml();
        }
    }
}
