/*
 * Renders one checkbox bound to the SPSS flag in the task's extraction configuration, labelled
 * from Resources.Labels.SPSSSyntax and given HTML attributes derived from Model.ReadOnly.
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
    using A4Survey.Areas.Project.Controllers;
    using A4Survey.Areas.Project.Models;
    using A4Survey.Controllers;
    using A4Survey.Helpers;
    using A4Survey.Hubs;
    using A4Survey.Models;
    using A4Survey.Shared;
    using Evsano.API.Interfaces;
    using Evsano.API.Model;
    using Evsano.M1;
    using Evsano.M1.Attributes;
    using Evsano.M1.Logic;
    using Evsano.M1.Metadata;
    using Evsano.Resources;
    using Evsano.Resources.Fonts;
    using Evsano.Resources.Helpers;
    using Evsano.Resources.Localization;
    using Evsano.Services;
    using PagedList;
    using Evsano.BizLayer;
    
    #line 7 "..\..\Areas\Project\Views\Extraction\ExtractionEditors\Controls\SPSSSyntaxControl.cshtml"
    using System.Web.Mvc.Html;
    
    #line default
    #line hidden
    using System.Web.UI;
    
    /// <summary>
    /// Typed to TaskModel, so Model and the lambda parameter m are both TaskModel, and a model of
    /// another type fails when the page is given its model.
    /// </summary>
    public class _Page_Areas_Project_Views_Extraction_ExtractionEditors_Controls__SPSSSyntaxControl_cshtml : System.Web.Mvc.WebViewPage<A4Survey.Areas.Project.Models.TaskModel> {
        
        #line hidden
        /// <summary>
        /// Does nothing, so a new instance has no context or model until the caller supplies them.
        /// </summary>
        public _Page_Areas_Project_Views_Extraction_ExtractionEditors_Controls__SPSSSyntaxControl_cshtml() {
        }
        /// <summary>
        /// Throws InvalidCastException when the application object is not a global_asax.
        /// </summary>
        protected global_asax ApplicationInstance {
            get {
                return ((global_asax)(Context.ApplicationInstance));
            }
        }
        /// <summary>
        /// Writes only the checkbox; Model.ReadOnly is read directly, so a null Model throws
        /// NullReferenceException.
        /// </summary>
        public override void Execute() {
            
            #line 13 "..\..\Areas\Project\Views\Extraction\ExtractionEditors\Controls\SPSSSyntaxControl.cshtml"
 Write(Html.SectionCheckBoxFor(m => m.ExtractTaskConfiguration.SPSS, Resources.Labels.SPSSSyntax, null, Html.GetHtmlAttributes(Model.ReadOnly)));

            
            #line default
            #line hidden
        }
    }
}
