/*
 * Renders one checkbox, bound to the AllowRenumbering flag of the task's extract configuration, as
 * a partial view over a TaskModel. The view engine calls Execute, which writes the control using
 * the page's Html helper and Model.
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

    #line 2 "..\..\Areas\Project\Views\Extraction\ExtractionEditors\Controls\_AllowRenumberingControl.cshtml"
    using TelvoTia.Helpers;

    #line default
    #line hidden

    #line 3 "..\..\Areas\Project\Views\Extraction\ExtractionEditors\Controls\_AllowRenumberingControl.cshtml"
    

    public class _Page_Areas_Project_Views_Extraction_ExtractionEditors_Controls__AllowRenumberingControl_cshtml : System.Web.Mvc.WebViewPage<TelvoTia.Areas.Project.Models.TaskModel>
    {
        public _Page_Areas_Project_Views_Extraction_ExtractionEditors_Controls__AllowRenumberingControl_cshtml()
        {
        }
        /// <summary>
        /// Casts the current request's application object to ASP.global_asax; the cast throws if
        /// the running application is of another type.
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
#line 15 "..\..\Areas\Project\Views\Extraction\ExtractionEditors\Controls\_AllowRenumberingControl.cshtml"
// Model.ReadOnly is read while the arguments are built, so a null Model throws before the checkbox
// helper runs.
Write(Html.SectionCheckBoxFor(x => x.ExtractTaskConfiguration.AllowRenumbering, Resources.Labels.AllowRenumbering, null, ViewHelpers.GetHtmlAttributes(Html, Model.ReadOnly)));

#line default
#line hidden

        }
    }
}
#pragma warning restore 1591
