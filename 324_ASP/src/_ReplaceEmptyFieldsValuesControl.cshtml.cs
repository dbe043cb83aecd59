/*
 * Writes one checkbox for the ReplaceEmptyWithMinus9999And9998 flag of the extract configuration,
 * with the label resource of the same name.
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

    #line 2 "..\..\Areas\Project\Views\Extraction\ExtractionEditors\Controls\_ReplaceEmptyFieldsValuesControl.cshtml"
    using TelvoTia.Helpers;

    #line default
    #line hidden

    #line 3 "..\..\Areas\Project\Views\Extraction\ExtractionEditors\Controls\_ReplaceEmptyFieldsValuesControl.cshtml"
    

    /// <summary>
    /// One Write per render; the class keeps no state of its own beyond what the WebViewPage base
    /// holds.
    /// </summary>
    public class _Page_Areas_Project_Views_Extraction_ExtractionEditors_Controls__ReplaceEmptyFieldsValuesControl_cshtml : System.Web.Mvc.WebViewPage<TelvoTia.Areas.Project.Models.TaskModel>
    {
        public _Page_Areas_Project_Views_Extraction_ExtractionEditors_Controls__ReplaceEmptyFieldsValuesControl_cshtml()
        {
        }
        protected ASP.global_asax ApplicationInstance
        {
            get
            {
                // Casts Context.ApplicationInstance to ASP.global_asax; an application object of
                // another type makes this throw.
                return ((ASP.global_asax)(this.Context.ApplicationInstance));
            }
        }
        public override void Execute()
        {
#line 15 "..\..\Areas\Project\Views\Extraction\ExtractionEditors\Controls\_ReplaceEmptyFieldsValuesControl.cshtml"
// The read-only state comes from Model.ReadOnly through GetHtmlAttributes, and the null third
// argument is the same as in the other checkbox controls.
Write(Html.SectionCheckBoxFor(x => x.ExtractTaskConfiguration.ReplaceEmptyWithMinus9999And9998, Resources.Labels.ReplaceEmptyWithMinus9999And9998, null, ViewHelpers.GetHtmlAttributes(Html, Model.ReadOnly)));

#line default
#line hidden

        }
    }
}
#pragma warning restore 1591
