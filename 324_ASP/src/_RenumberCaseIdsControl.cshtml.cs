/*
 * Renders the UseStartNumberingRespondent checkbox of the task's extract configuration, while
 * _StartNumberingAtControl renders a text box for StartNumberingRespondentAt.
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

    #line 2 "..\..\Areas\Project\Views\Extraction\ExtractionEditors\Controls\_RenumberCaseIdsControl.cshtml"
    using A4Survey.Helpers;

    #line default
    #line hidden

    #line 3 "..\..\Areas\Project\Views\Extraction\ExtractionEditors\Controls\_RenumberCaseIdsControl.cshtml"
    

    public class _Page_Areas_Project_Views_Extraction_ExtractionEditors_Controls__RenumberCaseIdsControl_cshtml : System.Web.Mvc.WebViewPage<A4Survey.Areas.Project.Models.TaskModel>
    {
        public _Page_Areas_Project_Views_Extraction_ExtractionEditors_Controls__RenumberCaseIdsControl_cshtml()
        {
        }
        /// <summary>
        /// The explicit cast to ASP.global_asax throws when the running application object is some
        /// other type.
        /// </summary>
        protected ASP.global_asax ApplicationInstance
        {
            get
            {
                return ((ASP.global_asax)(this.Context.ApplicationInstance));
            }
        }
        public override void Execute()
        {
#line 15 "..\..\Areas\Project\Views\Extraction\ExtractionEditors\Controls\_RenumberCaseIdsControl.cshtml"
// GetHtmlAttributes is given "v-useStartNumberingRespondent" in addition to the read-only flag.
// This is the same overload the open-ends and export-all checkboxes use, each with its own string.
Write(Html.SectionCheckBoxFor(x => x.ExtractTaskConfiguration.UseStartNumberingRespondent, Resources.Labels.UseStartNumberingRespondent, null, ViewHelpers.GetHtmlAttributes(Html, "v-useStartNumberingRespondent", Model.ReadOnly)));

#line default
#line hidden

        }
    }
}
#pragma warning restore 1591
