/*
 * Renders the shared main header of the Messaging area as an MVC view page. Execute asks an
 * HtmlHelper extension to build the header from the current session state, then ends the output
 * with a line break. A separate factory class in a second namespace exposes a static method that
 * builds a new instance of the page.
 */
namespace ASP {
    using A4Survey;
    using A4Survey.Models.StateData;
    using System;
    using System.Web;
    using System.Web.Caching;
    using System.Web.DynamicData;
    using System.Web.Helpers;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Async;
    using System.Web.Mvc.Html;
    using System.Web.Optimization;
    using System.Web.Profile;
    using System.Web.Routing;
    using System.Web.SessionState;
    using System.Web.WebPages;
    using A4Survey.Attributes;
    using A4Survey.Core.Extentions;
    using A4Survey.DBHelper.DAL;
    using A4Survey.DBHelper.Models;
    using A4Survey.DBHelper.Models.Accounting;
    using A4Survey.DBHelper.Models.CommITM;
    using A4Survey.DBHelper.Models.CommTinyITM;
    using A4Survey.DBHelper.Models.Core;
    using A4Survey.DBHelper.Models.Core.Grid;
    using A4Survey.DBHelper.Models.Integration;
    using A4Survey.DBHelper.Models.LabelObj;
    using A4Survey.DBHelper.Models.ProjLabel;
    using A4Survey.DBHelper.Models.Project;
    using A4Survey.DBHelper.Models.Project.Designer;
    using A4Survey.DBHelper.Models.Project.Grid;
    using A4Survey.DBHelper.Models.WizardRpt;
    using A4Survey.Helper;
    using A4Survey.Models;
    using A4Survey.Models.StateData.BaseData;
    using A4Survey.Models.StateData.Configuration;
    using A4Survey.Models.StateData.ProjData;
    using A4Survey.Models.StateData.ProjDesgnr;
    using A4Survey.Models.StateData.RptData;
    using A4Survey.Models.StateData.Single;
    using A4Survey.Models.StateData.Tree;
    using A4Survey.Models.ViewRender;
    using A4Survey.Models.ViewRender.Tree;
    using A4Survey.Resources.Traid;
    using A4Survey.StateManagement;
    using A4Survey.Structs.Others;
    using A4Survey.ViewModels.Project.FileAssociation;
    using Helper = A4Survey.Helper.DisplayHelper;
    
    
    /// <summary>
    /// The debugger steps over members marked DebuggerNonUserCode, and DynamicAttribute marks the
    /// object model type as dynamic, so Model members bind at run time.
    /// </summary>
    [System.Runtime.CompilerServices.CompilerGlobalScopeAttribute()]
    [System.CLSCompliantAttribute(false)]
    [System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [System.Runtime.CompilerServices.DynamicAttribute()]
    public class _Page_Areas_Messaging_Views_Shared__MainHeader_cshtml : System.Web.Mvc.WebViewPage<object> {
        
        public _Page_Areas_Messaging_Views_Shared__MainHeader_cshtml() {
        }
        
        /// <summary>
        /// The cast throws InvalidCastException if the running HttpApplication is not a
        /// global_asax, so this property is only usable inside that application.
        /// </summary>
        protected global_asax ApplicationInstance {
            get {
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
        
        /// <summary>
        /// The header must be written before the trailing line break, because the two writes go to
        /// the same response output in call order.
        /// </summary>
        public override void Execute() {
            
            #line 17 "..\..\Areas\Messaging\Views\Shared\_MainHeader.cshtml"
            // The session comes from the static Context.Current, so the header reflects whichever
            // request context is current at render time. Write emits an IHtmlString as it is and
            // HTML-encodes any other value, so RenderPageHeader's return type decides whether its
            // markup survives.
            Write(Html.RenderPageHeader(A4Survey.StateManagement.Context.Current.Session));
            
            #line default
            #line hidden
            
            #line 17 "..\..\Areas\Messaging\Views\Shared\_MainHeader.cshtml"
                                                                                 
            
            #line default
            #line hidden
            // WriteLiteral emits the carriage return and line feed without encoding.
            WriteLiteral("\r\n");
        }
    }
}
namespace __ASP {
    using A4Survey;
    using A4Survey.Models.StateData;
    using System;
    using System.Web;
    using System.Web.Caching;
    using System.Web.DynamicData;
    using System.Web.Helpers;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Async;
    using System.Web.Mvc.Html;
    using System.Web.Optimization;
    using System.Web.Profile;
    using System.Web.Routing;
    using System.Web.SessionState;
    using System.Web.WebPages;
    using A4Survey.Attributes;
    using A4Survey.Core.Extentions;
    using A4Survey.DBHelper.DAL;
    using A4Survey.DBHelper.Models;
    using A4Survey.DBHelper.Models.Accounting;
    using A4Survey.DBHelper.Models.CommITM;
    using A4Survey.DBHelper.Models.CommTinyITM;
    using A4Survey.DBHelper.Models.Core;
    using A4Survey.DBHelper.Models.Core.Grid;
    using A4Survey.DBHelper.Models.Integration;
    using A4Survey.DBHelper.Models.LabelObj;
    using A4Survey.DBHelper.Models.ProjLabel;
    using A4Survey.DBHelper.Models.Project;
    using A4Survey.DBHelper.Models.Project.Designer;
    using A4Survey.DBHelper.Models.Project.Grid;
    using A4Survey.DBHelper.Models.WizardRpt;
    using A4Survey.Helper;
    using A4Survey.Models;
    using A4Survey.Models.StateData.BaseData;
    using A4Survey.Models.StateData.Configuration;
    using A4Survey.Models.StateData.ProjData;
    using A4Survey.Models.StateData.ProjDesgnr;
    using A4Survey.Models.StateData.RptData;
    using A4Survey.Models.StateData.Single;
    using A4Survey.Models.StateData.Tree;
    using A4Survey.Models.ViewRender;
    using A4Survey.Models.ViewRender.Tree;
    using A4Survey.Resources.Traid;
    using A4Survey.StateManagement;
    using A4Survey.Structs.Others;
    using A4Survey.ViewModels.Project.FileAssociation;
    using Helper = A4Survey.Helper.DisplayHelper;

    
    /// <summary>
    /// This class is internal, so only code in the same assembly can reach its factory method.
    /// </summary>
    internal class FastObjectFactory_app_web_55p4eti4 {
        
        /// <summary>
        /// With the only constructor private, no instance of the factory can be made, and its
        /// static method is the sole entry point.
        /// </summary>
        private FastObjectFactory_app_web_55p4eti4() {
        }
        
        /// <summary>
        /// Each call returns a new page object with no caching, so every render gets its own
        /// instance and no per-page state carries over between requests.
        /// </summary>
        private static object Create_ASP__Page_Areas_Messaging_Views_Shared__MainHeader_cshtml() {
            return new ASP._Page_Areas_Messaging_Views_Shared__MainHeader_cshtml();
        }
    }
}
#pragma warning restore 1591
