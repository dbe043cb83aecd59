/*
 * Writes a checkbox for ExtractTaskConfiguration.SPSS, labelled from the SPSSSyntax resource, for
 * the task currently being edited.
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

    #line 2 "..\..\Areas\Project\Views\Extraction\ExtractionEditors\Controls\_SPSSSyntaxControl.cshtml"
    using TelvoTia.Helpers;

    #line default
    #line hidden

    #line 3 "..\..\Areas\Project\Views\Extraction\ExtractionEditors\Controls\_SPSSSyntaxControl.cshtml"
    

    /// <summary>
    /// Strongly typed to TaskModel; rendering it with a model of another type fails inside the view
    /// engine.
    /// </summary>
    public class _Page_Areas_Project_Views_Extraction_ExtractionEditors_Controls__SPSSSyntaxControl_cshtml : System.Web.Mvc.WebViewPage<TelvoTia.Areas.Project.Models.TaskModel>
    {
        public _Page_Areas_Project_Views_Extraction_ExtractionEditors_Controls__SPSSSyntaxControl_cshtml()
        {
        }
        protected ASP.global_asax ApplicationInstance
        {
            get
            {
                // Throws if the application object is not an ASP.global_asax, because the cast is
                // explicit.
                return ((ASP.global_asax)(this.Context.ApplicationInstance));
            }
        }
        public override void Execute()
        {
#line 15 "..\..\Areas\Project\Views\Extraction\ExtractionEditors\Controls\_SPSSSyntaxControl.cshtml"
// The bound member SPSS and the label key SPSSSyntax have different names. Here GetHtmlAttributes
// gets only Html and the read-only flag.
Write(Html.SectionCheckBoxFor(x => x.ExtractTaskConfiguration.SPSS, Resources.Labels.SPSSSyntax, null, ViewHelpers.GetHtmlAttributes(Html, Model.ReadOnly)));

#line default
#line hidden

        }
    }
}
#pragma warning restore 1591
