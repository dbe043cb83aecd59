/*
 * Writes a single checkbox for the COSI flag of the task's extract configuration, labelled from
 * the Cosi resource, whenever the view engine runs Execute on this TaskModel page.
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

    #line 2 "..\..\Areas\Project\Views\Extraction\ExtractionEditors\Controls\_COSIControl.cshtml"
    using TelvoTia.Helpers;

    #line default
    #line hidden

    #line 3 "..\..\Areas\Project\Views\Extraction\ExtractionEditors\Controls\_COSIControl.cshtml"
    

    public class _Page_Areas_Project_Views_Extraction_ExtractionEditors_Controls__COSIControl_cshtml : System.Web.Mvc.WebViewPage<TelvoTia.Areas.Project.Models.TaskModel>
    {
        public _Page_Areas_Project_Views_Extraction_ExtractionEditors_Controls__COSIControl_cshtml()
        {
        }
        /// <summary>
        /// Gives typed access to the application object; the explicit cast throws an exception if
        /// Context.ApplicationInstance is not an ASP.global_asax.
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
#line 15 "..\..\Areas\Project\Views\Extraction\ExtractionEditors\Controls\_COSIControl.cshtml"
// The third argument is null here, as in the other checkbox controls; the attributes come from
// GetHtmlAttributes with the task's ReadOnly value, which needs a non-null Model.
Write(Html.SectionCheckBoxFor(x => x.ExtractTaskConfiguration.COSI, Resources.Labels.Cosi, null, ViewHelpers.GetHtmlAttributes(Html, Model.ReadOnly)));

#line default
#line hidden

        }
    }
}
#pragma warning restore 1591
