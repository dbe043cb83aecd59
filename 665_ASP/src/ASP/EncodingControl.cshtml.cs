/*
 * Renders a drop-down for choosing the task's text encoding, bound to
 * ExtractTaskConfiguration.Encoding, with its options taken from the same configuration's
 * EncodingList.
 */
namespace ASP {
    using System.Text;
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
    
    #line 7 "..\..\Areas\Project\Views\Extraction\ExtractionEditors\Controls\EncodingControl.cshtml"
    using System.Web.Mvc.Html;
    
    #line default
    #line hidden
    using System.Web.UI;
    
    public class _Page_Areas_Project_Views_Extraction_ExtractionEditors_Controls__EncodingControl_cshtml : System.Web.Mvc.WebViewPage<A4Survey.Areas.Project.Models.TaskModel> {
        
        #line hidden
        public _Page_Areas_Project_Views_Extraction_ExtractionEditors_Controls__EncodingControl_cshtml() {
        }
        /// <summary>
        /// Casting the application object fails with InvalidCastException when it is not a
        /// global_asax.
        /// </summary>
        protected global_asax ApplicationInstance {
            get {
                return ((global_asax)(Context.ApplicationInstance));
            }
        }
        /// <summary>
        /// Both the model and its ExtractTaskConfiguration must be non-null, since EncodingList and
        /// ReadOnly are read directly here.
        /// </summary>
        public override void Execute() {
            
            #line 9 "..\..\Areas\Project\Views\Extraction\ExtractionEditors\Controls\EncodingControl.cshtml"
 // The option list is read from the model on every render, so changing EncodingList changes what
 // the drop-down offers without touching this view.
 Write(Html.SectionDropDownListFor(m => m.ExtractTaskConfiguration.Encoding, Model.ExtractTaskConfiguration.EncodingList, Resources.Labels.SelectEncoding, null, Html.GetHtmlAttributes(Model.ReadOnly)));

            
            #line default
            #line hidden
        }
    }
}
