/*
 * Shows the include-label-access setting of a task's extraction configuration as a single
 * checkbox. Execute is the only entry point: it passes the IncludeLabelAccess property path, the
 * Labels.IncludeLabel caption and attributes built from Model.ReadOnly to SectionCheckBoxFor, then
 * writes the result. The page holds no fields, so every render starts fresh. Warning CS1591 for
 * missing XML doc comments stays off until the restore at the end of the file.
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
    
    #line 3 "..\..\Extraction\ExtractionEditors\Controls\_IncludeLabelsControl.cshtml"
    using A4Survey.Areas.Project.Models;
    
    #line default
    #line hidden
    
    #line 5 "..\..\Extraction\ExtractionEditors\Controls\_IncludeLabelsControl.cshtml"
    using A4Survey.Datalink.ExtractionParameters
    
    #line default
    #line hidden
    ;
    
    #line 4 "..\..\Extraction\ExtractionEditors\Controls\_IncludeLabelsControl.cshtml"
    using A4Survey.Setup
    
    #line default
    #line hidden
    ;
    
    #line 7 "..\..\Extraction\ExtractionEditors\Controls\_IncludeLabelsControl.cshtml"
    using System.Linq
    
    #line default
    #line hidden
    ;
    
    #line 9 "..\..\Extraction\ExtractionEditors\Controls\_IncludeLabelsControl.cshtml"
    using Resources
    
    #line default
    #line hidden
    ;
    
    #line 8 "..\..\Extraction\ExtractionEditors\Controls\_IncludeLabelsControl.cshtml"
    using A4Survey.Helpers.Html
    
    #line default
    #line hidden
    ;
    
    #line 10 "..\..\Extraction\ExtractionEditors\Controls\_IncludeLabelsControl.cshtml"

    #line default
    #line hidden
    
    
    
    /// <summary>
    /// Deriving from WebViewPage of TaskModel gives Model that type. MVC rejects a model of any
    /// other type passed to this partial before Execute runs.
    /// </summary>
    public class _Page_Areas_Project_Views_Extraction_ExtractionEditors_Controls__IncludeLabelsControl_cshtml : System.Web.Mvc.WebViewPage<A4Survey.Areas.Project.Models.TaskModel>
    {
        public _Page_Areas_Project_Views_Extraction_ExtractionEditors_Controls__IncludeLabelsControl_cshtml()
        {
        }
        protected global_asax ApplicationInstance
        {
            get
            {
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
        public override void Execute()
        {
            
            #line 27 "..\..\Extraction\ExtractionEditors\Controls\_IncludeLabelsControl.cshtml"
   // Write HTML-encodes plain strings but emits IHtmlString values as markup, so the helper's
   // return type decides whether its output is escaped.
   Write(Html.SectionCheckBoxFor(
        x => x.ExtractTaskConfiguration.IncludeLabelAccess,
        Labels.IncludeLabel,
        htmlAttributes: Html.GetHtmlAttributes(Model.ReadOnly)));

        
            #line default
            #line hidden
        }
    }
}
#pragma warning restore 1591
