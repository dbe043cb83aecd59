#pragma warning disable 1591

namespace ASP
{
    using Brarivik.Infrastructure.Data.Terceros;
    using Brarivik.Infrastructure.Localization;
    using Brarivik.Infrastructure.Localization.Extensions;
    using App_Start;
    using System.Dynamic;
    using System.Runtime.CompilerServices;
    using System.Security.Cryptography;
    using System.Text.Encodings.Web;
    using System.Web;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Optimization;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.WebPages;
    
    #line 1 "..\..\Areas\Reporting\Views\_ViewStart.cshtml"
    using Malos;
    
    #line default
    #line hidden
    
    #line 2 "..\..\Areas\Reporting\Views\_ViewStart.cshtml"
    using Malos.Modules.Reporting.Areas.Reporting.Controllers;
    
    #line default
    #line hidden
    
    #line 3 "..\..\Areas\Reporting\Views\_ViewStart.cshtml"
    using Malos.ServiceReference1;
    
    #line default
    #line hidden
    
    #line 4 "..\..\Areas\Reporting\Views\_ViewStart.cshtml"
    using Malos.ServiceReference2;
    
    #line default
    #line hidden
    
    #line 5 "..\..\Areas\Reporting\Views\_ViewStart.cshtml"
    using Malos.Util;
    
    #line default
    #line hidden
    
    #line 6 "..\..\Areas\Reporting\Views\_ViewStart.cshtml"
    using Malos.Util.Constantes;
    
    #line default
    #line hidden
    
    #line 7 "..\..\Areas\Reporting\Views\_ViewStart.cshtml"
    using Malos.Util.Helper;
    
    #line default
    #line hidden
    
    #line 8 "..\..\Areas\Reporting\Views\_ViewStart.cshtml"
    using Brarivik.Security.Model;
    
    #line default
    #line hidden
    
    #line 9 "..\..\Areas\Reporting\Views\_ViewStart.cshtml"
    using Brarivik.Security.Model.Extensions;
    
    #line default
    #line hidden
    
    #line 10 "..\..\Areas\Reporting\Views\_ViewStart.cshtml"
    using Brarivik.Security.Web;
    
    #line default
    #line hidden
    
    #line 12 "..\..\Areas\Reporting\Views\_ViewStart.cshtml"
    using Brarivik.Web.MVC.Extensions;
    
    #line default
    #line hidden
    
    #line 11 "..\..\Areas\Reporting\Views\_ViewStart.cshtml"
    using Brarivik.Web.MVC.Layout.Extensions;
    
    #line default
    #line hidden
    
    /// <summary>
    ///Clase MVC/R plantilla de una página de vista web fuertemente tipada 'ASP._Page_Areas_Reporting_Views__ViewStart_cshtml'.
    ///</summary>
    [global::System.Web.WebPages.PageVirtualPathAttribute("~/Areas/Reporting/Views/_ViewStart.cshtml")]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    public class _Page_Areas_Reporting_Views__ViewStart_cshtml : System.Web.Mvc.ViewStartPage
    {
        #line hidden
        /// <summary>
        /// Contexto de aplicación nuevo de ASP.NET.
        /// </summary>
        protected global_asax ApplicationInstance
        {
            // Reads the current request's HttpApplication each time it is called, so no instance
            // is cached on the page.
            get
            {
                // A direct cast rather than "as", so an application object that is not global_asax
                // throws InvalidCastException instead of returning null.
                return ((global_asax)(Context.ApplicationInstance));
            }
        }
        /// <summary>
        /// Constructor predeterminado de ASP._Page_Areas_Reporting_Views__ViewStart_cshtml.
        /// </summary>
        public _Page_Areas_Reporting_Views__ViewStart_cshtml()
        {
        }
        /// <summary>
        /// ejecuta la página.
        /// </summary>
        public override void Execute()
        {
            
            #line 2 "..\..\Areas\Reporting\Views\_ViewStart.cshtml"
// The "~/" prefix makes the path relative to the application root, so it resolves the same way for
// any view depth in the area. Start pages run before the view body, so a view that assigns its own
// Layout replaces this value, and setting null renders the view without a layout.
Layout = "~/Areas/Reporting/Views/Shared/_Layout.cshtml";

            #line default
            #line hidden
        }
    }
}
#pragma warning restore 1591
