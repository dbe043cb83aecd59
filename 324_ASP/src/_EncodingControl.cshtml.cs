/*
 * Renders a drop-down for choosing the extract configuration's Encoding, filled from the
 * EncodingList that the same configuration object carries, with SelectEncoding as its label text.
 */
#pragma warning disable 1591
namespace ASP
{
    using System.Text;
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

    #line 2 "..\..\Areas\Project\Views\Extraction\ExtractionEditors\Controls\_EncodingControl.cshtml"
    using TelvoTia.Helpers;

    #line default
    #line hidden

    #line 3 "..\..\Areas\Project\Views\Extraction\ExtractionEditors\Controls\_EncodingControl.cshtml"
    

    public class _Page_Areas_Project_Views_Extraction_ExtractionEditors_Controls__EncodingControl_cshtml : System.Web.Mvc.WebViewPage<TelvoTia.Areas.Project.Models.TaskModel>
    {
        public _Page_Areas_Project_Views_Extraction_ExtractionEditors_Controls__EncodingControl_cshtml()
        {
        }
        protected ASP.global_asax ApplicationInstance
        {
            get
            {
                return ((ASP.global_asax)(this.Context.ApplicationInstance));
            }
        }
        /// <summary>
        /// Writes the drop-down's markup into the page output, and emits nothing else.
        /// </summary>
        public override void Execute()
        {
#line 15 "..\..\Areas\Project\Views\Extraction\ExtractionEditors\Controls\_EncodingControl.cshtml"
// Model.ExtractTaskConfiguration.EncodingList is read while the call is built, so a null Model or
// a null ExtractTaskConfiguration throws here. The lambda that selects Encoding is only passed
// along and is not run at this point.
Write(Html.SectionDropDownListFor(x => x.ExtractTaskConfiguration.Encoding, Model.ExtractTaskConfiguration.EncodingList, Resources.Labels.SelectEncoding, null, ViewHelpers.GetHtmlAttributes(Html, Model.ReadOnly)));

#line default
#line hidden

        }
    }
}
#pragma warning restore 1591
