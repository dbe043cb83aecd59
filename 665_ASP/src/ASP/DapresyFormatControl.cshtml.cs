/*
 * Renders one labelled checkbox for the task's Dapresy data format setting. It is bound to a
 * TaskModel, drawn through the SectionCheckBoxFor helper, and given HTML attributes that depend on
 * whether the task is read-only.
 */
namespace ASP {
    using System.Web;
    using System.Web.Helpers;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.WebPages;
    using A4Survey;
    using A4Survey.Areas.Project;
    using A4Survey.Areas.Project.Models;
    using A4Survey.Controllers;
    using A4Survey.Helpers;
    using A4Survey.Models;
    using Evsano.API.Interfaces;
    using Evsano.Resources;
    
    #line 7 "..\..\Areas\Project\Views\Extraction\ExtractionEditors\Controls\DapresyFormatControl.cshtml"
    using System.Web.Mvc.Html;
    
    #line default
    #line hidden
    using System.Web.UI;
    
    public class _Page_Areas_Project_Views_Extraction_ExtractionEditors_Controls__DapresyFormatControl_cshtml : System.Web.Mvc.WebViewPage<A4Survey.Areas.Project.Models.TaskModel> {
        
        #line hidden
        public _Page_Areas_Project_Views_Extraction_ExtractionEditors_Controls__DapresyFormatControl_cshtml() {
        }
        /// <summary>
        /// Throws InvalidCastException if the running HttpApplication is not a global_asax.
        /// </summary>
        protected global_asax ApplicationInstance {
            get {
                return ((global_asax)(Context.ApplicationInstance));
            }
        }
        /// <summary>
        /// Model.ReadOnly is read directly here, so a null Model throws NullReferenceException
        /// before the helper is called.
        /// </summary>
        public override void Execute() {
            
            #line 12 "..\..\Areas\Project\Views\Extraction\ExtractionEditors\Controls\DapresyFormatControl.cshtml"
// The attributes are built from Model.ReadOnly, so the same markup serves both editable and
// read-only tasks.
Write(Html.SectionCheckBoxFor(m => m.ExtractTaskConfiguration.DapresyDataFormat, Resources.Labels.DapresyDataFormat, null, Html.GetHtmlAttributes(Model.ReadOnly)));

            
            #line default
            #line hidden
        }
    }
}
