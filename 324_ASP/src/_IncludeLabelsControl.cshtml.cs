/*
 * Writes a checkbox for the IncludeLabelAccess flag of the task's extract configuration, labelled
 * with the IncludeLabel resource.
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
    using TelvoTia.Model;

    #line 2 "..\..\Areas\Project\Views\Extraction\ExtractionEditors\Controls\_IncludeLabelsControl.cshtml"
    using TelvoTia.Helpers;

    #line default
    #line hidden

    #line 3 "..\..\Areas\Project\Views\Extraction\ExtractionEditors\Controls\_IncludeLabelsControl.cshtml"
    

    public class _Page_Areas_Project_Views_Extraction_ExtractionEditors_Controls__IncludeLabelsControl_cshtml : System.Web.Mvc.WebViewPage<TelvoTia.Areas.Project.Models.TaskModel>
    {
        public _Page_Areas_Project_Views_Extraction_ExtractionEditors_Controls__IncludeLabelsControl_cshtml()
        {
        }
        /// <summary>
        /// Exposes the request's application object as ASP.global_asax through an explicit cast,
        /// which throws for any other application type.
        /// </summary>
        protected ASP.global_asax ApplicationInstance
        {
            get
            {
                return ((ASP.global_asax)(this.Context.ApplicationInstance));
            }
        }
        /// <summary>
        /// Runs once per render; its only output is the single checkbox written below.
        /// </summary>
        public override void Execute()
        {
#line 15 "..\..\Areas\Project\Views\Extraction\ExtractionEditors\Controls\_IncludeLabelsControl.cshtml"
// The bound member is IncludeLabelAccess while the label key is IncludeLabel, so renaming one does
// not rename the other. The null third argument matches the other checkbox controls.
Write(Html.SectionCheckBoxFor(x => x.ExtractTaskConfiguration.IncludeLabelAccess, Resources.Labels.IncludeLabel, null, ViewHelpers.GetHtmlAttributes(Html, Model.ReadOnly)));

#line default
#line hidden

        }
    }
}
#pragma warning restore 1591
