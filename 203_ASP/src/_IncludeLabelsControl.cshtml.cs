namespace ASP
{
    using A4Survey;
    using A4Survey.Areas.Project;
    using System.Web;
    using System.Web.Helpers;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Optimization;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.WebPages;
    
    #line 1 "..\..\Areas\Project\Views\Extraction\ExtractionEditors\Controls\_IncludeLabelsControl.cshtml"
    using A4Survey.Areas.Project.Models;
    
    #line default
    #line hidden
    
    #line 2 "..\..\Areas\Project\Views\Extraction\ExtractionEditors\Controls\_IncludeLabelsControl.cshtml"
    using A4Survey.Helpers;
    
    #line default
    #line hidden
    using Resources;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Razor", "6.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Areas/Project/Views/Extraction/ExtractionEditors/Controls/_IncludeLabelsControl.cshtml" +
        "")]
    public class _Page_Areas_Project_Views_Extraction_ExtractionEditors_Controls__IncludeLabelsControl_cshtml : System.Web.Mvc.WebViewPage<A4Survey.Areas.Project.Models.TaskModel>
    {
        public _Page_Areas_Project_Views_Extraction_ExtractionEditors_Controls__IncludeLabelsControl_cshtml()
        {
        }
        protected global_asax ApplicationInstance
        {
            get
            {
                return ((global_asax)(Context.ApplicationInstance));
            }
        }
        public override void Execute()
        {
            
            #line 4 "..\..\Areas\Project\Views\Extraction\ExtractionEditors\Controls\_IncludeLabelsControl.cshtml"
Write(Html.SectionCheckBoxFor(x => x.ExtractTaskConfiguration.IncludeLabelAccess,
       Labels.IncludeLabel,
       htmlAttributes: Html.GetHtmlAttributes(Model.ReadOnly)));

            
            #line default
            #line hidden
        }
    }
}
