/*
 * Writes one checkbox bound to ExtractTaskConfiguration.ExtractAllFields under the
 * ExtractAllQuestions label, using the A4Survey TaskModel and helpers.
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

    #line 2 "..\..\Areas\Project\Views\Extraction\ExtractionEditors\Controls\_ExportAllFieldsControl.cshtml"
    using A4Survey.Helpers;

    #line default
    #line hidden

    #line 3 "..\..\Areas\Project\Views\Extraction\ExtractionEditors\Controls\_ExportAllFieldsControl.cshtml"
    

    public class _Page_Areas_Project_Views_Extraction_ExtractionEditors_Controls__ExportAllFieldsControl_cshtml : System.Web.Mvc.WebViewPage<A4Survey.Areas.Project.Models.TaskModel>
    {
        public _Page_Areas_Project_Views_Extraction_ExtractionEditors_Controls__ExportAllFieldsControl_cshtml()
        {
        }
        protected ASP.global_asax ApplicationInstance
        {
            get
            {
                // The cast to ASP.global_asax throws InvalidCastException when the running
                // application object is a different type.
                return ((ASP.global_asax)(this.Context.ApplicationInstance));
            }
        }
        public override void Execute()
        {
#line 15 "..\..\Areas\Project\Views\Extraction\ExtractionEditors\Controls\_ExportAllFieldsControl.cshtml"
// Unlike the plain overload, this call passes the string "v-extractAllFields" to GetHtmlAttributes
// ahead of Model.ReadOnly, so the helper gets an extra value to build this checkbox's attributes
// from.
Write(Html.SectionCheckBoxFor(x => x.ExtractTaskConfiguration.ExtractAllFields, Resources.Labels.ExtractAllQuestions, null, ViewHelpers.GetHtmlAttributes(Html, "v-extractAllFields", Model.ReadOnly)));

#line default
#line hidden

        }
    }
}
#pragma warning restore 1591
