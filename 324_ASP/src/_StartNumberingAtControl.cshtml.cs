/*
 * Renders a text box for ExtractTaskConfiguration.StartNumberingRespondentAt, labelled from the
 * resource of the same name, on an A4Survey TaskModel page.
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

    #line 2 "..\..\Areas\Project\Views\Extraction\ExtractionEditors\Controls\_StartNumberingAtControl.cshtml"
    using A4Survey.Helpers;

    #line default
    #line hidden

    #line 3 "..\..\Areas\Project\Views\Extraction\ExtractionEditors\Controls\_StartNumberingAtControl.cshtml"
    

    public class _Page_Areas_Project_Views_Extraction_ExtractionEditors_Controls__StartNumberingAtControl_cshtml : System.Web.Mvc.WebViewPage<A4Survey.Areas.Project.Models.TaskModel>
    {
        public _Page_Areas_Project_Views_Extraction_ExtractionEditors_Controls__StartNumberingAtControl_cshtml()
        {
        }
        /// <summary>
        /// Casts the current application to ASP.global_asax and throws for any other type.
        /// </summary>
        protected ASP.global_asax ApplicationInstance
        {
            get
            {
                return ((ASP.global_asax)(this.Context.ApplicationInstance));
            }
        }
        /// <summary>
        /// Writes one text box and nothing else when the page renders.
        /// </summary>
        public override void Execute()
        {
#line 15 "..\..\Areas\Project\Views\Extraction\ExtractionEditors\Controls\_StartNumberingAtControl.cshtml"
// This is the only control here that calls SectionTextBoxFor with three arguments. The
// "v-startNumberingRespondentAt" string and the read-only flag both go into GetHtmlAttributes,
// which needs a non-null Model.
Write(Html.SectionTextBoxFor(x => x.ExtractTaskConfiguration.StartNumberingRespondentAt, Resources.Labels.StartNumberingRespondentAt, ViewHelpers.GetHtmlAttributes(Html,"v-startNumberingRespondentAt", Model.ReadOnly)));

#line default
#line hidden

        }
    }
}
#pragma warning restore 1591
