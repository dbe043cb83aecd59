/*
 * Renders a checkbox for the extract configuration's SAS flag, labelled with the Sas resource, on
 * an A4Survey TaskModel page.
 */
#pragma warning disable 1591
namespace ASP
{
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

    #line 2 "..\..\Areas\Project\Views\Extraction\ExtractionEditors\Controls\_SASControl.cshtml"
    using A4Survey.Helpers;

    #line default
    #line hidden

    #line 3 "..\..\Areas\Project\Views\Extraction\ExtractionEditors\Controls\_SASControl.cshtml"
    

    /// <summary>
    /// Typed to TaskModel, so the lambda below resolves ExtractTaskConfiguration.SAS at compile
    /// time.
    /// </summary>
    public class _Page_Areas_Project_Views_Extraction_ExtractionEditors_Controls__SASControl_cshtml : System.Web.Mvc.WebViewPage<A4Survey.Areas.Project.Models.TaskModel>
    {
        public _Page_Areas_Project_Views_Extraction_ExtractionEditors_Controls__SASControl_cshtml()
        {
        }
        /// <summary>
        /// Explicit cast of the application object to ASP.global_asax; any other type there throws
        /// InvalidCastException.
        /// </summary>
        protected ASP.global_asax ApplicationInstance
        {
            get
            {
                return ((ASP.global_asax)(this.Context.ApplicationInstance));
            }
        }
        /// <summary>
        /// The whole output of Execute is the one checkbox below.
        /// </summary>
        public override void Execute()
        {
#line 15 "..\..\Areas\Project\Views\Extraction\ExtractionEditors\Controls\_SASControl.cshtml"
// The flag is passed as an expression, but Model.ReadOnly is read right away, so a missing model
// fails on that read.
Write(Html.SectionCheckBoxFor(x => x.ExtractTaskConfiguration.SAS, Resources.Labels.Sas, null, ViewHelpers.GetHtmlAttributes(Html, Model.ReadOnly)));

#line default
#line hidden

        }
    }
}
#pragma warning restore 1591
