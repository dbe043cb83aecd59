/*
 * Writes a single checkbox for ExtractTaskConfiguration.IncludeTimeSlots, labelled
 * IncludeTimeSlots, on a page typed to the A4Survey TaskModel.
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

    #line 2 "..\..\Areas\Project\Views\Extraction\ExtractionEditors\Controls\_IncludeTimeSlotsControl.cshtml"
    using A4Survey.Helpers;

    #line default
    #line hidden

    #line 3 "..\..\Areas\Project\Views\Extraction\ExtractionEditors\Controls\_IncludeTimeSlotsControl.cshtml"
    

    public class _Page_Areas_Project_Views_Extraction_ExtractionEditors_Controls__IncludeTimeSlotsControl_cshtml : System.Web.Mvc.WebViewPage<A4Survey.Areas.Project.Models.TaskModel>
    {
        public _Page_Areas_Project_Views_Extraction_ExtractionEditors_Controls__IncludeTimeSlotsControl_cshtml()
        {
        }
        /// <summary>
        /// Returns the current application cast to ASP.global_asax, and throws if the application
        /// object has another type.
        /// </summary>
        protected ASP.global_asax ApplicationInstance
        {
            get
            {
                return ((ASP.global_asax)(this.Context.ApplicationInstance));
            }
        }
        /// <summary>
        /// Called by the view engine at render time; by then the WebViewPage base has already set
        /// up Model and Html.
        /// </summary>
        public override void Execute()
        {
#line 15 "..\..\Areas\Project\Views\Extraction\ExtractionEditors\Controls\_IncludeTimeSlotsControl.cshtml"
// A null Model makes the Model.ReadOnly read throw before SectionCheckBoxFor is reached.
Write(Html.SectionCheckBoxFor(x => x.ExtractTaskConfiguration.IncludeTimeSlots, Resources.Labels.IncludeTimeSlots, null, ViewHelpers.GetHtmlAttributes(Html, Model.ReadOnly)));

#line default
#line hidden

        }
    }
}
#pragma warning restore 1591
