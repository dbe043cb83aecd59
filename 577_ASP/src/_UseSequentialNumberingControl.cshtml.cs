/*
 * Renders the UseSEQSequentialNumbering option of a task's extraction configuration as a single
 * checkbox. Execute passes the property expression, the Labels.UseSEQSequentialNumbering caption
 * and attributes built from Model.ReadOnly to SectionCheckBoxFor, then writes the result. The page
 * has no fields, so nothing carries over from one render to the next.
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
    
    #line 2 "..\..\Extraction\ExtractionEditors\Controls\_UseSequentialNumberingControl.cshtml"
    using A4Survey.Areas.Project.Models;
    
    #line default
    #line hidden
    
    #line 3 "..\..\Extraction\ExtractionEditors\Controls\_UseSequentialNumberingControl.cshtml"
    using A4Survey.Helpers.Html
    
    #line default
    #line hidden
    ;
    
    #line 4 "..\..\Extraction\ExtractionEditors\Controls\_UseSequentialNumberingControl.cshtml"
    using Resources
    
    #line default
    #line hidden
    ;
    
    #line 5 "..\..\Extraction\ExtractionEditors\Controls\_UseSequentialNumberingControl.cshtml"
    using System.Linq
    
    #line default
    #line hidden
    ;
    
    #line 6 "..\..\Extraction\ExtractionEditors\Controls\_UseSequentialNumberingControl.cshtml"

    #line default
    #line hidden
    
    
    
    /// <summary>
    /// Model is a TaskModel through the base class, so the property lambda is type-checked against
    /// it.
    /// </summary>
    public class _Page_Areas_Project_Views_Extraction_ExtractionEditors_Controls__UseSequentialNumberingControl_cshtml : System.Web.Mvc.WebViewPage<A4Survey.Areas.Project.Models.TaskModel>
    {
        public _Page_Areas_Project_Views_Extraction_ExtractionEditors_Controls__UseSequentialNumberingControl_cshtml()
        {
        }
        /// <summary>
        /// Casts Context.ApplicationInstance to global_asax, throwing InvalidCastException for any
        /// other application type; it is unused in this view.
        /// </summary>
        protected global_asax ApplicationInstance
        {
            get
            {
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
        public override void Execute()
        {
            
            #line 9 "..\..\Extraction\ExtractionEditors\Controls\_UseSequentialNumberingControl.cshtml"
   // Model.ReadOnly is read directly, so a null model throws NullReferenceException before the
   // checkbox is written. The lambda only tells the helper which property to bind.
   Write(Html.SectionCheckBoxFor(
            x => x.ExtractTaskConfiguration.UseSEQSequentialNumbering,
            Labels.UseSEQSequentialNumbering,
            htmlAttributes: Html.GetHtmlAttributes(Model.ReadOnly)));

        
            #line default
            #line hidden
        }
    }
}
#pragma warning restore 1591
