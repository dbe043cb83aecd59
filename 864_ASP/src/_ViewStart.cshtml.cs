/*
 * Makes views under the SystemNotification area render inside the Settings area's shared layout by
 * default. The view-start page sets that layout when it runs. A separate factory class can build a
 * fresh instance of that page with a plain constructor call.
 */
namespace ASP {
    using ALTATIA;
    using ALTATIA.ClassExtensions;
    using ALTATIA.ClassExtensions.StringExtensions;
    using ALTATIA.Controllers;
    using ALTATIA.Data;
    using ALTATIA.DataAnnotations;
    using ALTATIA.Helpers;
    using ALTATIA.Metadata;
    using ALTATIA.Utilities;
    using ALTATIA.Utilities.Excel;
    using ALTATIA.Utilities.PDF;
    using ALTATIA.ValueProviders;
    using OfficeOpenXml;
    using StructureMap;
    using System.Activities.Expressions;
    using System.Collections.Concurrent;
    using System.Linq.Expressions;
    using System.Net.Mail;
    using System.Reflection.Emit;
    using System.Web;
    using System.Web.Compilation;
    using System.Web.ModelBinding;
    using System.Web.Mvc;
    using System.Web.Mvc.Html;
    using System.Web.Optimization;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using System.Web.WebPages;
    using System.Web.WebPages.Html;
    using Helpers;
    
    
    /// <summary>
    /// ASP.NET MVC runs a view-start page's Execute before the views it governs. The Layout it
    /// assigns becomes their default unless a view sets its own.
    /// </summary>
    public class _Page_Areas_SystemNotification_Views__ViewStart_cshtml : System.Web.Mvc.ViewStartPage {
        
        public _Page_Areas_SystemNotification_Views__ViewStart_cshtml() {
        }
        
        /// <summary>
        /// Casts the running HttpApplication to global_asax, so a different application type here
        /// would raise an InvalidCastException on access.
        /// </summary>
        protected global_asax ApplicationInstance {
            get {
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
        
        public override void Execute() {
            // The path points into the Settings area rather than SystemNotification, so
            // notification pages share the Settings chrome. A wrong path only fails when a view is
            // rendered, not when this runs.
            Layout = "~/Areas/Settings/Views/Shared/_Layout.cshtml";
        }
    }
}
namespace __ASP {
    using ALTATIA;
    using ALTATIA.ClassExtensions;
    using ALTATIA.ClassExtensions.StringExtensions;
    using ALTATIA.Controllers;
    using ALTATIA.Data;
    using ALTATIA.DataAnnotations;
    using ALTATIA.Helpers;
    using ALTATIA.Metadata;
    using ALTATIA.Utilities;
    using ALTATIA.Utilities.Excel;
    using ALTATIA.Utilities.PDF;
    using ALTATIA.ValueProviders;
    using OfficeOpenXml;
    using StructureMap;
    using System.Activities.Expressions;
    using System.Collections.Concurrent;
    using System.Linq.Expressions;
    using System.Net.Mail;
    using System.Reflection.Emit;
    using System.Web;
    using System.Web.Compilation;
    using System.Web.ModelBinding;
    using System.Web.Mvc;
    using System.Web.Mvc.Html;
    using System.Web.Optimization;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using System.Web.WebPages;
    using System.Web.WebPages.Html;
    using Helpers;
    
    
    /// <summary>
    /// Has only a private constructor and static members, so it is never instantiated.
    /// </summary>
    internal class FastObjectFactory_app_web_lya1d404 {
        
        private FastObjectFactory_app_web_lya1d404() {
        }
        
        /// <summary>Create an instance of a type with a single constructor that has 0 parameter(s) without using reflection</summary>
        private static object Create_ASP__Page_Areas_SystemNotification_Views__ViewStart_cshtml() {
            // Each call returns a new page object, and nothing is cached or shared between calls.
            return new ASP._Page_Areas_SystemNotification_Views__ViewStart_cshtml();
        }
    }
}
