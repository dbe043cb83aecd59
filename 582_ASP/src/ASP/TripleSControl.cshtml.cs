/*
 * Renders one checkbox row bound to the TripleS flag of the extraction configuration, in a Razor
 * view typed to TaskModel. Execute hands the property, its localized label and attributes derived
 * from Model.ReadOnly to SectionHelpers and writes the result to the output.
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
    
    
    public class _Page_Areas_Project_Views_Extraction_ExtractionEditors_Controls__TripleSControl_cshtml : System.Web.Mvc.WebViewPage<TaskModel> {
        
        public _Page_Areas_Project_Views_Extraction_ExtractionEditors_Controls__TripleSControl_cshtml() {
        }
        
        protected global_asax ApplicationInstance {
            get {
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
        
        public override void Execute() {
            
            #line 6 "..\..\ExtractionEditors\Controls\TripleSControl.cshtml"
// The lambda names ExtractTaskConfiguration.TripleS, so that object must be reachable from Model,
// and Model itself cannot be null.
Write(SectionHelpers.SectionCheckBoxFor<TaskModel>(Html, x => x.ExtractTaskConfiguration.TripleS, Resources.Labels.TripleS, null, ViewHelpers.GetHtmlAttributes(Html, Model.ReadOnly)));

#line default
#line hidden
            
            #line 6 "..\..\ExtractionEditors\Controls\TripleSControl.cshtml"
                                                                                                     
            
        }
    }
}
#pragma warning restore 1591
