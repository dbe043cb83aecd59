/*
 * Renders one checkbox on a TaskModel page: Execute hands SectionHelpers.SectionCheckBoxFor the
 * Html helper, a lambda selecting ExtractTaskConfiguration.UseSEQSequentialNumbering, the label of
 * the same name and attributes from Model.ReadOnly, and writes the markup it returns.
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
    public class _Page_Areas_Project_Views_Extraction_ExtractionEditors_Controls__UseSequentialNumberingControl_cshtml : System.Web.Mvc.WebViewPage<A4Survey.Areas.Project.Models.TaskModel> {
        public _Page_Areas_Project_Views_Extraction_ExtractionEditors_Controls__UseSequentialNumberingControl_cshtml() {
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
            
 // Model must be set here, because Model.ReadOnly is read before the helper is called.
 Write(SectionHelpers.SectionCheckBoxFor(Html, m => m.ExtractTaskConfiguration.UseSEQSequentialNumbering, Resources.Labels.UseSEQSequentialNumbering, null, Html.GetHtmlAttributes(Model.ReadOnly)));

        }
    }
}
