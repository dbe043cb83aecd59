/*
 * Renders the open-end field size setting of a task's extraction configuration as a text box.
 * Execute binds the box to ExtractTaskConfiguration.SpssOpenEndFieldSize and captions it with
 * Labels.OpenEndFieldSize. Its attributes come from a fixed name string plus Model.ReadOnly, and
 * unlike the checkbox controls beside it, it goes through SectionTextBoxFor.
 */
#pragma warning disable 1591

namespace ASP
{
    #line hidden
    using A4Survey;
    
    using A4Survey.Helpers;
    
    using System.Data.Entity;
    using System.Data.Entity.SqlServer;
    using System.Web;
    using System.Web.Helpers;
    using System.Web.Mvc;
    using System.Web.UI;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Filters;
    using System.Web.Mvc.Html;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.WebPages;
    using A4Survey;
    
    #line 3 "..\..\Extraction\ExtractionEditors\Controls\_OpenEndFieldSizeControl.cshtml"
    using A4Survey.Areas.Project.Models;
    
    #line default
    #line hidden
    
    #line 5 "..\..\Extraction\ExtractionEditors\Controls\_OpenEndFieldSizeControl.cshtml"
    
    #line 4 "..\..\Extraction\ExtractionEditors\Controls\_OpenEndFieldSizeControl.cshtml"
    
    #line 7 "..\..\Extraction\ExtractionEditors\Controls\_OpenEndFieldSizeControl.cshtml"
    using System.Linq
    
    #line default
    #line hidden
    ;
    
    #line 9 "..\..\Extraction\ExtractionEditors\Controls\_OpenEndFieldSizeControl.cshtml"
    using Resources
    
    #line default
    #line hidden
    ;
    
    #line 8 "..\..\Extraction\ExtractionEditors\Controls\_OpenEndFieldSizeControl.cshtml"
    
    #line 10 "..\..\Extraction\ExtractionEditors\Controls\_OpenEndFieldSizeControl.cshtml"

    #line default
    #line hidden
    
    
    
    public class _Page_Areas_Project_Views_Extraction_ExtractionEditors_Controls__OpenEndFieldSizeControl_cshtml : System.Web.Mvc.WebViewPage<A4Survey.Areas.Project.Models.TaskModel>
    {
        public _Page_Areas_Project_Views_Extraction_ExtractionEditors_Controls__OpenEndFieldSizeControl_cshtml()
        {
        }
        /// <summary>
        /// Casts Context.ApplicationInstance to global_asax, throwing InvalidCastException on any
        /// other application type; no code here uses it.
        /// </summary>
        protected global_asax ApplicationInstance
        {
            get
            {
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
        /// <summary>
        /// Runs once per render of this partial and writes one text box, nothing else.
        /// </summary>
        public override void Execute()
        {
            
            #line 30 "..\..\Extraction\ExtractionEditors\Controls\_OpenEndFieldSizeControl.cshtml"
   // The "v-spssOpenEndFieldSize" argument is the only difference from the checkbox controls'
   // attribute call, and it is passed ahead of the read-only flag. A null Model throws
   // NullReferenceException at Model.ReadOnly.
   Write(Html.SectionTextBoxFor(
        x => x.ExtractTaskConfiguration.SpssOpenEndFieldSize,
        Labels.OpenEndFieldSize,
        htmlAttributes: Html.GetHtmlAttributes("v-spssOpenEndFieldSize", Model.ReadOnly)));

        
            #line default
            #line hidden
        }
    }
}
#pragma warning restore 1591
