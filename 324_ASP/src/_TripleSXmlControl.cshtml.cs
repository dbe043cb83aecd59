/*
 * Writes the TripleSXML checkbox of the task's extract configuration, labelled from the TripleSXML
 * resource.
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

    #line 2 "..\..\Areas\Project\Views\Extraction\ExtractionEditors\Controls\_TripleSXmlControl.cshtml"
    using A4Survey.Helpers;

    #line default
    #line hidden

    #line 3 "..\..\Areas\Project\Views\Extraction\ExtractionEditors\Controls\_TripleSXmlControl.cshtml"
    

    /// <summary>
    /// A partial page typed to the A4Survey TaskModel; the view engine creates it and calls Execute
    /// to render it.
    /// </summary>
    public class _Page_Areas_Project_Views_Extraction_ExtractionEditors_Controls__TripleSXmlControl_cshtml : System.Web.Mvc.WebViewPage<A4Survey.Areas.Project.Models.TaskModel>
    {
        public _Page_Areas_Project_Views_Extraction_ExtractionEditors_Controls__TripleSXmlControl_cshtml()
        {
        }
        protected ASP.global_asax ApplicationInstance
        {
            get
            {
                // Explicit cast: the getter throws InvalidCastException if the application object
                // is not an ASP.global_asax.
                return ((ASP.global_asax)(this.Context.ApplicationInstance));
            }
        }
        public override void Execute()
        {
#line 15 "..\..\Areas\Project\Views\Extraction\ExtractionEditors\Controls\_TripleSXmlControl.cshtml"
// As with the other plain checkboxes, the third argument is null and the attributes come from Html
// and Model.ReadOnly, which throws on a null model.
Write(Html.SectionCheckBoxFor(x => x.ExtractTaskConfiguration.TripleSXML, Resources.Labels.TripleSXML, null, ViewHelpers.GetHtmlAttributes(Html, Model.ReadOnly)));

#line default
#line hidden

        }
    }
}
#pragma warning restore 1591
