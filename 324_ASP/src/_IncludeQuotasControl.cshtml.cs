/*
 * Writes one checkbox, bound to ExtractTaskConfiguration.IncludeTimeQuotas and labelled with the
 * IncludeQuotas resource, for the task being edited.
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

    #line 2 "..\..\Areas\Project\Views\Extraction\ExtractionEditors\Controls\_IncludeQuotasControl.cshtml"
    using TelvoTia.Helpers;

    #line default
    #line hidden

    #line 3 "..\..\Areas\Project\Views\Extraction\ExtractionEditors\Controls\_IncludeQuotasControl.cshtml"
    

    public class _Page_Areas_Project_Views_Extraction_ExtractionEditors_Controls__IncludeQuotasControl_cshtml : System.Web.Mvc.WebViewPage<TelvoTia.Areas.Project.Models.TaskModel>
    {
        public _Page_Areas_Project_Views_Extraction_ExtractionEditors_Controls__IncludeQuotasControl_cshtml()
        {
        }
        /// <summary>
        /// Typed accessor for the application; the explicit cast to ASP.global_asax throws if
        /// Context.ApplicationInstance holds another type.
        /// </summary>
        protected ASP.global_asax ApplicationInstance
        {
            get
            {
                return ((ASP.global_asax)(this.Context.ApplicationInstance));
            }
        }
        /// <summary>
        /// The view engine calls this to render, and everything it outputs comes from the one Write
        /// call.
        /// </summary>
        public override void Execute()
        {
#line 15 "..\..\Areas\Project\Views\Extraction\ExtractionEditors\Controls\_IncludeQuotasControl.cshtml"
// The bound member IncludeTimeQuotas and the label key IncludeQuotas have different names.
// Model.ReadOnly is read before the helper is called, so a null Model fails here.
Write(Html.SectionCheckBoxFor(x => x.ExtractTaskConfiguration.IncludeTimeQuotas, Resources.Labels.IncludeQuotas, null, ViewHelpers.GetHtmlAttributes(Html, Model.ReadOnly)));

#line default
#line hidden

        }
    }
}
#pragma warning restore 1591
