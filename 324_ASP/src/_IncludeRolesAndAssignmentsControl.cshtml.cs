/*
 * Renders the IncludeRolesInfo checkbox of the extract configuration, labelled from the resource
 * of the same name, as a partial over TaskModel.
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

    #line 2 "..\..\Areas\Project\Views\Extraction\ExtractionEditors\Controls\_IncludeRolesAndAssignmentsControl.cshtml"
    using TelvoTia.Helpers;

    #line default
    #line hidden

    #line 3 "..\..\Areas\Project\Views\Extraction\ExtractionEditors\Controls\_IncludeRolesAndAssignmentsControl.cshtml"
    

    /// <summary>
    /// Derives from WebViewPage&lt;TaskModel&gt;, which supplies the Model, Html, Context and Write
    /// members this page uses.
    /// </summary>
    public class _Page_Areas_Project_Views_Extraction_ExtractionEditors_Controls__IncludeRolesAndAssignmentsControl_cshtml : System.Web.Mvc.WebViewPage<TelvoTia.Areas.Project.Models.TaskModel>
    {
        public _Page_Areas_Project_Views_Extraction_ExtractionEditors_Controls__IncludeRolesAndAssignmentsControl_cshtml()
        {
        }
        protected ASP.global_asax ApplicationInstance
        {
            get
            {
                // Explicit cast: any application object other than ASP.global_asax raises
                // InvalidCastException.
                return ((ASP.global_asax)(this.Context.ApplicationInstance));
            }
        }
        public override void Execute()
        {
#line 15 "..\..\Areas\Project\Views\Extraction\ExtractionEditors\Controls\_IncludeRolesAndAssignmentsControl.cshtml"
// The expression is passed, not the flag's value. The attributes are built from Html and the
// task's ReadOnly flag.
Write(Html.SectionCheckBoxFor(x => x.ExtractTaskConfiguration.IncludeRolesInfo, Resources.Labels.IncludeRolesInfo, null, ViewHelpers.GetHtmlAttributes(Html, Model.ReadOnly)));

#line default
#line hidden

        }
    }
}
#pragma warning restore 1591
