/*
 * Renders one checkbox on a TaskModel page: Execute passes the Html helper, a lambda selecting
 * ExtractTaskConfiguration.IncludeTimeQuotas, the IncludeQuotas label and attributes from
 * Model.ReadOnly to SectionHelpers.SectionCheckBoxFor, then writes the result.
 */
namespace ASP {
    using A4Survey.Helpers;
    using System.Linq.Expressions;
    using System.Web;
    using System.Web.Helpers;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Optimization;
    using System.Web.Routing;
    using System.Web.Security;
    using A4Survey.Areas.Project.Models;
    using A4Survey;
    using System.Web.UI;
    using System.Web.WebPages;
    using System.Web.WebPages.Html;
    using System.Web.WebPages.Instrumentation;
    
    [System.Runtime.CompilerServices.CompilerGlobalScopeAttribute()]
    public class _Page_Areas_Project_Views_Extraction_ExtractionEditors_Controls__IncludeQuotasControl_cshtml : System.Web.Mvc.WebViewPage<A4Survey.Areas.Project.Models.TaskModel> {
        public _Page_Areas_Project_Views_Extraction_ExtractionEditors_Controls__IncludeQuotasControl_cshtml() {
        }

        /// <summary>
        /// The cast throws InvalidCastException if the running application object is not a
        /// global_asax.
        /// </summary>
        protected global_asax ApplicationInstance {
            get {
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
        public override void Execute() {
            
 // The label is IncludeQuotas while the bound property is IncludeTimeQuotas; Model must be set,
 // since ReadOnly is read from it directly.
 Write(SectionHelpers.SectionCheckBoxFor(Html, m => m.ExtractTaskConfiguration.IncludeTimeQuotas, Resources.Labels.IncludeQuotas, null, Html.GetHtmlAttributes(Model.ReadOnly)));

        }
    }
}
