/*
 * Draws the QuantumAxix option of a task's extraction settings as a checkbox in a view typed to
 * TaskModel. A render calls Execute, which hands SectionCheckBoxFor the QuantumAxix property
 * expression, the Labels.QuantumAxix text and attributes derived from Model.ReadOnly. It then
 * writes whatever the helper returns.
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
    
    #line 2 "..\..\Extraction\ExtractionEditors\Controls\_QuantumAxixControl.cshtml"
    using A4Survey.Areas.Project.Models;
    
    #line default
    #line hidden
    
    #line 4 "..\..\Extraction\ExtractionEditors\Controls\_QuantumAxixControl.cshtml"
    using A4Survey.Datalink.ExtractionParameters
    
    #line default
    #line hidden
    ;
    
    #line 3 "..\..\Extraction\ExtractionEditors\Controls\_QuantumAxixControl.cshtml"
    using A4Survey.Setup
    
    #line default
    #line hidden
    ;
    
    #line 6 "..\..\Extraction\ExtractionEditors\Controls\_QuantumAxixControl.cshtml"
    using System.Linq
    
    #line default
    #line hidden
    ;
    
    #line 8 "..\..\Extraction\ExtractionEditors\Controls\_QuantumAxixControl.cshtml"
    using Resources
    
    #line default
    #line hidden
    ;
    
    #line 7 "..\..\Extraction\ExtractionEditors\Controls\_QuantumAxixControl.cshtml"
    using A4Survey.Helpers.Html
    
    #line default
    #line hidden
    ;
    
    #line 9 "..\..\Extraction\ExtractionEditors\Controls\_QuantumAxixControl.cshtml"

    #line default
    #line hidden
    
    
    
    /// <summary>
    /// The base class types Model as TaskModel, so the property path in Execute is checked against
    /// that type when the view is built.
    /// </summary>
    public class _Page_Areas_Project_Views_Extraction_ExtractionEditors_Controls__QuantumAxixControl_cshtml : System.Web.Mvc.WebViewPage<A4Survey.Areas.Project.Models.TaskModel>
    {
        /// <summary>
        /// The constructor does nothing; the model, the Html helper and the context are all
        /// supplied by the framework before Execute runs.
        /// </summary>
        public _Page_Areas_Project_Views_Extraction_ExtractionEditors_Controls__QuantumAxixControl_cshtml()
        {
        }
        protected global_asax ApplicationInstance
        {
            get
            {
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
        /// <summary>
        /// Called by the view engine on each render, and it writes exactly one control.
        /// </summary>
        public override void Execute()
        {
            
            #line 25 "..\..\Extraction\ExtractionEditors\Controls\_QuantumAxixControl.cshtml"
   // Write escapes plain strings but not IHtmlString values, so whatever the helper returns as
   // markup reaches the page unescaped. ReadOnly is read directly, so a null model throws
   // NullReferenceException.
   Write(Html.SectionCheckBoxFor(
            x => x.ExtractTaskConfiguration.QuantumAxix,
            Labels.QuantumAxix,
            htmlAttributes: Html.GetHtmlAttributes(Model.ReadOnly)));

        
            #line default
            #line hidden
        }
    }
}
#pragma warning restore 1591
