namespace __ASP {
    using System.Web;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Optimization;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.WebPages;
    using Brarivik.Security.Model;
    using Brarivik.Infrastructure.Data.Terceros;
    using Brarivik.Infrastructure.Localization;
    using Brarivik.Infrastructure.Localization.Extensions;
    using Brarivik.Security.Web;
    using Brarivik.Web.MVC.Layout.Extensions;
    using Brarivik.Security.Model.Extensions;
    using Malos;
    using Malos.Modules.Reporting.Areas.Reporting.Controllers;
    using Malos.ServiceReference1;
    using Malos.ServiceReference2;
    using Malos.Util;
    using Malos.Util.Constantes;
    using Malos.Util.Helper;
    using Brarivik.Web.MVC.Extensions;

    
    [System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    internal class FastObjectFactory_app_web_pfenuphu {
        private FastObjectFactory_app_web_pfenuphu() {
        }

        private static object Create_ASP__Page_Areas_Reporting_Views__ViewStart_cshtml() {
            return new ASP._Page_Areas_Reporting_Views__ViewStart_cshtml();
        }

    }
}
