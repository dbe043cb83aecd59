/*
 * Presents the TripleS option of a task's extraction configuration as one checkbox. Execute is the
 * sole entry: it reads Model.ReadOnly for the attributes and points SectionCheckBoxFor at
 * ExtractTaskConfiguration.TripleS with the Labels.TripleS caption. It then writes the returned
 * control, and the page keeps no fields.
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
    
    #line 3 "..\..\Extraction\ExtractionEditors\Controls\_TripleSControl.cshtml"
    using A4Survey.Areas.Project.Models;
    
    #line default
    #line hidden
    
    #line 5 "..\..\Extraction\ExtractionEditors\Controls\_TripleSControl.cshtml"
    using A4Survey.Datalink.ExtractionParameters
    
    #line default
    #line hidden
    ;
    
    #line 4 "..\..\Extraction\ExtractionEditors\Controls\_TripleSControl.cshtml"
    using A4Survey.Setup
    
    #line default
    #line hidden
    ;
    
    #line 7 "..\..\Extraction\ExtractionEditors\Controls\_TripleSControl.cshtml"
    using System.Linq
    
    #line default
    #line hidden
    ;
    
    #line 9 "..\..\Extraction\ExtractionEditors\Controls\_TripleSControl.cshtml"
    using Resources
    
    #line default
    #line hidden
    ;
    
    #line 8 "..\..\Extraction\ExtractionEditors\Controls\_TripleSControl.cshtml"
    using A4Survey.Helpers.Html
    
    #line default
    #line hidden
    ;
    
    #line 10 "..\..\Extraction\ExtractionEditors\Controls\_TripleSControl.cshtml"

    #line default
    #line hidden
    
    
    
    /// <summary>
    /// The TaskModel type argument fixes the type of Model, and MVC rejects a model of another type
    /// passed to this partial before Execute runs.
    /// </summary>
    public class _Page_Areas_Project_Views_Extraction_ExtractionEditors_Controls__TripleSControl_cshtml : System.Web.Mvc.WebViewPage<A4Survey.Areas.Project.Models.TaskModel>
    {
        public _Page_Areas_Project_Views_Extraction_ExtractionEditors_Controls__TripleSControl_cshtml()
        {
        }
        /// <summary>
        /// Exposes the application object as global_asax. The cast fails with InvalidCastException
        /// for any other type, and nothing below uses it.
        /// </summary>
        protected global_asax ApplicationInstance
        {
            get
            {
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
        /// <summary>
        /// Runs on every render of this partial and emits nothing beyond the one Write.
        /// </summary>
        public override void Execute()
        {
            
            #line 30 "..\..\Extraction\ExtractionEditors\Controls\_TripleSControl.cshtml"
   // Write encodes plain strings but outputs IHtmlString values as markup, so escaping depends on
   // what the helper returns. Model.ReadOnly is read at once, so a null model throws
   // NullReferenceException.
   Write(Html.SectionCheckBoxFor(
        x => x.ExtractTaskConfiguration.TripleS,
        Labels.TripleS,
        htmlAttributes: Html.GetHtmlAttributes(Model.ReadOnly)));

        
            #line default
            #line hidden
        }
    }
}
#pragma warning restore 1591
