/*
 * Renders a single checkbox row bound to the IncludeHeader flag of a task's extraction
 * configuration, in a Razor view typed to TaskModel. Execute passes the property, a localized
 * label and attributes built from Model.ReadOnly to SectionHelpers and writes the markup it
 * returns.
 */
namespace ASP {
    using TelvoTia.Areas.Project.Models;
    using TelvoTia.Areas.Project.Web.UI;
    using TelvoTia.Helpers;
    using TelvoTia.Resources;
    using System.Web;
    using System.Web.Helpers;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    
    
    public class _Page_Areas_Project_Views_Extraction_ExtractionEditors_Controls__IncludeHeaderControl_cshtml : System.Web.Mvc.WebViewPage<TaskModel> {
        
        public _Page_Areas_Project_Views_Extraction_ExtractionEditors_Controls__IncludeHeaderControl_cshtml() {
        }
        
        /// <summary>
        /// Casts the running application object to global_asax; an application of any other type
        /// makes this getter throw InvalidCastException.
        /// </summary>
        protected global_asax ApplicationInstance {
            get {
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
        
        public override void Execute() {
            
            #line 6 "..\..\ExtractionEditors\Controls\IncludeHeaderControl.cshtml"
// Model is dereferenced for ReadOnly, so the view needs a non-null TaskModel before it renders.
Write(SectionHelpers.SectionCheckBoxFor<TaskModel>(Html, x => x.ExtractTaskConfiguration.IncludeHeader, Resources.Labels.IncludeHeader, null, ViewHelpers.GetHtmlAttributes(Html, Model.ReadOnly)));

#line default
#line hidden
            
            #line 6 "..\..\ExtractionEditors\Controls\IncludeHeaderControl.cshtml"
                                                                                                                   
            
        }
    }
}
#pragma warning restore 1591
