/*
 * Renders the COSI option of a task's extraction settings as one checkbox in a view typed to
 * TaskModel. Each render enters Execute, which reads Model.ReadOnly to build the control's
 * attributes. It then writes one checkbox bound to ExtractTaskConfiguration.COSI and captioned
 * with Labels.Cosi, and nothing is kept between renders.
 */
#pragma warning disable 1591

namespace ASP
{
    #line hidden
    using A4Survey;
    
    using Evsano.Resources;
    
    using System.Data.Entity;
    using System.Data.Entity.SqlServer;
    using System.Web;
    using System.Web.Helpers;
    using System.Web.Http;
    using System.Web.Mvc;
    using System.Web.UI;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Filters;
    using System.Web.Mvc.Html;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.WebPages;
    using A4Survey;
    
    #line 3 "..\..\Extraction\ExtractionEditors\Controls\_COSIControl.cshtml"
    using A4Survey.Areas.Project.Models;
    
    #line default
    #line hidden
    
    #line 5 "..\..\Extraction\ExtractionEditors\Controls\_COSIControl.cshtml"
    using A4Survey.Datalink.ExtractionParameters
    
    #line default
    #line hidden
    ;
    
    #line 4 "..\..\Extraction\ExtractionEditors\Controls\_COSIControl.cshtml"
    using A4Survey.Setup
    
    #line default
    #line hidden
    ;
    
    #line 7 "..\..\Extraction\ExtractionEditors\Controls\_COSIControl.cshtml"
    using System.Linq
    
    #line default
    #line hidden
    ;
    
    #line 9 "..\..\Extraction\ExtractionEditors\Controls\_COSIControl.cshtml"
    using Resources
    
    #line default
    #line hidden
    ;
    
    #line 8 "..\..\Extraction\ExtractionEditors\Controls\_COSIControl.cshtml"
    using A4Survey.Helpers.Html
    
    #line default
    #line hidden
    ;
    
    #line 10 "..\..\Extraction\ExtractionEditors\Controls\_COSIControl.cshtml"

    #line default
    #line hidden
    
    
    
    public class _Page_Areas_Project_Views_Extraction_ExtractionEditors_Controls__COSIControl_cshtml : System.Web.Mvc.WebViewPage<A4Survey.Areas.Project.Models.TaskModel>
    {
        public _Page_Areas_Project_Views_Extraction_ExtractionEditors_Controls__COSIControl_cshtml()
        {
        }
        /// <summary>
        /// Returns the running application as global_asax. The cast throws InvalidCastException if
        /// Context.ApplicationInstance is another type, and this class never reads the property.
        /// </summary>
        protected global_asax ApplicationInstance
        {
            get
            {
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
        /// <summary>
        /// Invoked by the view engine on each render of this partial; the Write below is its whole
        /// output.
        /// </summary>
        public override void Execute()
        {
            
            #line 29 "..\..\Extraction\ExtractionEditors\Controls\_COSIControl.cshtml"
   // Model.ReadOnly is read directly, so a null model throws NullReferenceException before
   // anything is written. The lambda only points the helper at the COSI property, and ReadOnly is
   // the one model value that shapes the attributes.
   Write(Html.SectionCheckBoxFor(
        x => x.ExtractTaskConfiguration.COSI,
        Labels.Cosi,
        htmlAttributes: Html.GetHtmlAttributes(Model.ReadOnly)));

        
            #line default
            #line hidden
        }
    }
}
#pragma warning restore 1591
