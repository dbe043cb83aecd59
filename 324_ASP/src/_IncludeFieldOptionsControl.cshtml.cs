/*
 * Renders the IncludeFieldOptions checkbox of the task's extract configuration under the matching
 * resource label. Execute does a single Write.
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

    #line 2 "..\..\Areas\Project\Views\Extraction\ExtractionEditors\Controls\_IncludeFieldOptionsControl.cshtml"
    using TelvoTia.Helpers;

    #line default
    #line hidden

    #line 3 "..\..\Areas\Project\Views\Extraction\ExtractionEditors\Controls\_IncludeFieldOptionsControl.cshtml"
    

    /// <summary>
    /// Strongly typed over TaskModel, so the lambda expressions below are checked against TaskModel
    /// members at compile time.
    /// </summary>
    public class _Page_Areas_Project_Views_Extraction_ExtractionEditors_Controls__IncludeFieldOptionsControl_cshtml : System.Web.Mvc.WebViewPage<TelvoTia.Areas.Project.Models.TaskModel>
    {
        public _Page_Areas_Project_Views_Extraction_ExtractionEditors_Controls__IncludeFieldOptionsControl_cshtml()
        {
        }
        protected ASP.global_asax ApplicationInstance
        {
            get
            {
                // Throws if the application instance is not an ASP.global_asax, because the cast
                // is explicit.
                return ((ASP.global_asax)(this.Context.ApplicationInstance));
            }
        }
        public override void Execute()
        {
#line 15 "..\..\Areas\Project\Views\Extraction\ExtractionEditors\Controls\_IncludeFieldOptionsControl.cshtml"
// Write receives whatever SectionCheckBoxFor returns. The read-only state reaches the helper
// through GetHtmlAttributes, which reads Model.ReadOnly and so needs a model.
Write(Html.SectionCheckBoxFor(x => x.ExtractTaskConfiguration.IncludeFieldOptions, Resources.Labels.IncludeFieldOptions, null, ViewHelpers.GetHtmlAttributes(Html, Model.ReadOnly)));

#line default
#line hidden

        }
    }
}
#pragma warning restore 1591
