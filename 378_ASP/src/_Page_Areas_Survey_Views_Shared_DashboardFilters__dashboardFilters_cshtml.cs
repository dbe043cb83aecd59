/*
 * Renders the dashboard filter side panel for an AdvancedFiltersModel and a script block that
 * publishes server values to the browser. Execute writes everything in one pass, in call order, to
 * the page output. The markup is a header with a localized title and a close icon, then a content
 * block of partial views plus a hidden DashboardType field, then a footer partial. After the
 * markup, top-level `var` declarations in a script element define global JavaScript objects. They
 * hold dashboard type names and localized error, confirmation, alert and label texts, which page
 * scripts can read by key in the current resource culture.
 */
namespace ASP
{
    using TelvoTia;
    using TelvoTia.Areas.Survey.Models;
    using Resources;
    using System.Runtime.CompilerServices;
    using System.Web;
    using System.Web.Caching;
    using System.Web.Instrumentation;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Profile;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.SessionState;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using System.Web.WebPages;

    /// <summary>
    /// Strongly typed view page whose Model is an AdvancedFiltersModel. Model is read directly for
    /// the hidden DashboardType field and its Filter property, and is handed on whole to the
    /// sentiment-type partial.
    /// </summary>
    public class _Page_Areas_Survey_Views_Shared_DashboardFilters__dashboardFilters_cshtml : WebViewPage<A4Survey.Areas.Survey.Models.AdvancedFiltersModel>
    {
        /// <summary>
        /// Gets the application instance.
        /// </summary>
        protected global_asax ApplicationInstance
        {
            get
            {
                return (global_asax)Context.ApplicationInstance;
            }
        }

        /// <summary>
        /// Writes the whole panel and script in document order, so moving a call moves its output.
        /// Literal pieces open and close elements across separate calls and must stay balanced.
        /// </summary>
        public override void Execute()
        {
            // The outer div opened here stays open through the content block and the footer
            // partial and is closed only in the literal just before the script tag.
            WriteLiteral("<div");

            WriteLiteral(" class=\"filter-configuration hideCollapsePanel\"");

            WriteLiteral(">\r\n    <div");

            WriteLiteral(" class=\"filterTopText\"");

            WriteLiteral(">\r\n        <span");

            WriteLiteral(" class=\"dashboardText\"");

            WriteLiteral(">");

#line 10 "..\..\Areas\Survey\Views\Shared\DashboardFilters\_dashboardFilters.cshtml"
                                          // Write HTML-encodes the label text. The resource values
                                          // inside the script below go through Html.Raw instead
                                          // and are written without encoding.
                                          Write(Resources.Labels.DashboardFilter);

#line default
#line hidden
            WriteLiteral("</span>\r\n        <i");

            WriteLiteral(" class=\"fa fa-angle-double-left pull-right closeFilterPanel\"");

            WriteLiteral(" aria-hidden=\"true\"");

            WriteLiteral("></i>\r\n    </div>\r\n\r\n    <div");

            WriteLiteral(" class=\"filterContent\"");

            WriteLiteral(">\r\n");

            WriteLiteral("        ");

#line 15 "..\..\Areas\Survey\Views\Shared\DashboardFilters\_dashboardFilters.cshtml"
   // Html.Partial with only a view name gives the partial the parent view's ViewData, so it sees
   // the same AdvancedFiltersModel as this page.
   Write(Html.Partial("Controls/_DashboardFilterChoser"));

#line default
#line hidden
            WriteLiteral("\r\n\r\n");

            WriteLiteral("        ");

#line 18 "..\..\Areas\Survey\Views\Shared\DashboardFilters\_dashboardFilters.cshtml"
   // Renders a hidden input named "DashboardType" holding Model.DashboardType, or the ModelState
   // value if one exists. The anonymous object replaces the default id "DashboardType" with the
   // lowercase-first "dashboardType".
   Write(Html.HiddenFor(x => x.DashboardType, new { id = "dashboardType" }));

#line default
#line hidden
            WriteLiteral("\r\n\r\n");

            WriteLiteral("        ");

#line 21 "..\..\Areas\Survey\Views\Shared\DashboardFilters\_dashboardFilters.cshtml"
   // Passes the current Model explicitly, so this partial gets the same model instance as the
   // page.
   Write(Html.Partial("Controls/_DashboardFilterSentimentType", Model));

#line default
#line hidden
            WriteLiteral("\r\n\r\n");

            WriteLiteral("        ");

#line 24 "..\..\Areas\Survey\Views\Shared\DashboardFilters\_dashboardFilters.cshtml"
   Write(Html.Partial("Controls/_DashboardLastActivity"));

#line default
#line hidden
            WriteLiteral("\r\n\r\n");

            WriteLiteral("        ");

#line 26 "..\..\Areas\Survey\Views\Shared\DashboardFilters\_dashboardFilters.cshtml"
   // Builds a fresh AdvancedFiltersModel that copies only Filter from the page model, leaving
   // every other property at its default. Reading Model.Filter throws NullReferenceException when
   // the page has no model.
   Write(Html.Partial("Controls/_DashboardSurveyData", new A4Survey.Areas.Survey.Models.AdvancedFiltersModel { Filter = Model.Filter }));

#line default
#line hidden
            WriteLiteral("\r\n    </div>\r\n\r\n");

            WriteLiteral("    ");

#line 29 "..\..\Areas\Survey\Views\Shared\DashboardFilters\_dashboardFilters.cshtml"
// The footer partial sits after the filterContent div has closed but still inside the outer
// filter-configuration div. Like the chooser partial, it receives the page's ViewData.
Write(Html.Partial("Controls/_DashboardFilterFooter"));

#line default
#line hidden
            WriteLiteral("\r\n</div>\r\n\r\n\r\n<script");

            WriteLiteral(" type=\"text/javascript\"");

            // Each entry's value is written with Write on an enum value, which outputs the
            // member's name via ToString, HTML-encoded, between double quotes. For example, the
            // NPS member renders as "NPS":"NPS", so client code compares names, not numeric
            // values.
            WriteLiteral(">\r\n    var dashboardTypeEnum =\r\n    {\r\n        \"TextAnalysis\":\"");

#line 35 "..\..\Areas\Survey\Views\Shared\DashboardFilters\_dashboardFilters.cshtml"
                    Write(Evsano.API.Enums.DashboardTypeEnum.TextAnalysis);

#line default
#line hidden
            WriteLiteral("\",\r\n        \"NPS\":\"");

#line 36 "..\..\Areas\Survey\Views\Shared\DashboardFilters\_dashboardFilters.cshtml"
            Write(Evsano.API.Enums.DashboardTypeEnum.NPS);

#line default
#line hidden
            WriteLiteral("\",\r\n        \"TextHighlight\":\"");

#line 37 "..\..\Areas\Survey\Views\Shared\DashboardFilters\_dashboardFilters.cshtml"
                   Write(Evsano.API.Enums.DashboardTypeEnum.TextHighlight);

#line default
#line hidden
            WriteLiteral("\",\r\n        \"HeatMap\":\"");

#line 38 "..\..\Areas\Survey\Views\Shared\DashboardFilters\_dashboardFilters.cshtml"
              Write(Evsano.API.Enums.DashboardTypeEnum.HeatMap);

#line default
#line hidden
            // The error texts below, like every later resource value in this script, are placed
            // between double quotes exactly as stored in the resource files, with no HTML
            // encoding.
            WriteLiteral("\"\r\n    }\r\n\r\n    var filterErrorsResources = {\r\n          \"FilterHasNoResponses\": \"");

#line 42 "..\..\Areas\Survey\Views\Shared\DashboardFilters\_dashboardFilters.cshtml"
                             Write(Html.Raw(Resources.ErrorMessages.FilterHasNoResponses));

#line default
#line hidden
            WriteLiteral("\",\r\n          \"EnterFilterName\": \"");

#line 43 "..\..\Areas\Survey\Views\Shared\DashboardFilters\_dashboardFilters.cshtml"
                          Write(Html.Raw(Resources.ErrorMessages.EnterFilterName));

#line default
#line hidden
            WriteLiteral("\",\r\n          \"FilterAlreadyExists\": \"");

#line 44 "..\..\Areas\Survey\Views\Shared\DashboardFilters\_dashboardFilters.cshtml"
                             Write(Html.Raw(Resources.ErrorMessages.FilterAlreadyExists));

#line default
#line hidden
            WriteLiteral("\",\r\n          \"FilterNameCreatedSuccessfully\": \"");

#line 45 "..\..\Areas\Survey\Views\Shared\DashboardFilters\_dashboardFilters.cshtml"
                                     Write(Html.Raw(Resources.ErrorMessages.FilterNameCreatedSuccessfully));

#line default
#line hidden
            WriteLiteral("\",\r\n          \"FilterNameDeletedSuccessfully\": \"");

#line 46 "..\..\Areas\Survey\Views\Shared\DashboardFilters\_dashboardFilters.cshtml"
                                     Write(Html.Raw(Resources.ErrorMessages.FilterNameDeletedSuccessfully));

#line default
#line hidden
            WriteLiteral("\",\r\n          \"FilterNameUpdatedSuccessfully\": \"");

#line 47 "..\..\Areas\Survey\Views\Shared\DashboardFilters\_dashboardFilters.cshtml"
                                     Write(Html.Raw(Resources.ErrorMessages.FilterNameUpdatedSuccessfully));

#line default
#line hidden
            WriteLiteral("\",\r\n          \"SomethingWentWrong\": \"");

#line 48 "..\..\Areas\Survey\Views\Shared\DashboardFilters\_dashboardFilters.cshtml"
                             Write(Html.Raw(Resources.ErrorMessages.SomethingWentWrong));

#line default
#line hidden
            WriteLiteral("\",\r\n          \"NoFilterConfigurationChosen\": \"");

#line 49 "..\..\Areas\Survey\Views\Shared\DashboardFilters\_dashboardFilters.cshtml"
                                     Write(Html.Raw(Resources.ErrorMessages.NoFilterConfigurationChosen));

#line default
#line hidden
            WriteLiteral("\",\r\n          \"NoFilterSelected\": \"");

#line 50 "..\..\Areas\Survey\Views\Shared\DashboardFilters\_dashboardFilters.cshtml"
                          Write(Html.Raw(Resources.ErrorMessages.NoFilterSelected));

#line default
#line hidden
            // The two string pieces joined with + form one continuous literal. The object keeps
            // the delete confirmation message as separate first-half and second-half keys,
            // alongside the title, confirm button and checkbox texts.
            WriteLiteral("\"\r\n    };\r\n\r\n    var confirmDeleteDashboardFilterResources = {\r\n          " +
"  \"Title\": \"");

#line 54 "..\..\Areas\Survey\Views\Shared\DashboardFilters\_dashboardFilters.cshtml"
                Write(Html.Raw(Resources.Titles.DeleteDashboardFilter));

#line default
#line hidden
            WriteLiteral("\",\r\n            \"MessageFirstHalf\": \"");

#line 55 "..\..\Areas\Survey\Views\Shared\DashboardFilters\_dashboardFilters.cshtml"
                            Write(Html.Raw(Resources.BlockTexts.DeleteDashboardCustomFilterMsgFirstHalf));

#line default
#line hidden
            WriteLiteral("\",\r\n            \"MessageSecondHalf\": \"");

#line 56 "..\..\Areas\Survey\Views\Shared\DashboardFilters\_dashboardFilters.cshtml"
                             Write(Html.Raw(Resources.BlockTexts.DeleteDashboardCustomFilterMsgSecondHalf));

#line default
#line hidden
            WriteLiteral("\",\r\n            \"ConfirmButton\": \"");

#line 57 "..\..\Areas\Survey\Views\Shared\DashboardFilters\_dashboardFilters.cshtml"
                          Write(Html.Raw(Resources.Labels.Delete));

#line default
#line hidden
            WriteLiteral("\",\r\n            \"CheckBoxText\": \"");

#line 58 "..\..\Areas\Survey\Views\Shared\DashboardFilters\_dashboardFilters.cshtml"
                         Write(Html.Raw(Resources.InlineTexts.DeleteDashboardCustomFilterCheckBoxMsg));

#line default
#line hidden
            // filterMessage holds four alert texts for an empty selection, a missing date
            // selection and the from and to dates. As elsewhere, the object is closed by a literal
            // written after its last value.
            WriteLiteral("\"\r\n    };\r\n\r\n     var filterMessage = {\r\n        \"FilterNoSelectionAlert" +
"\": \"");

#line 62 "..\..\Areas\Survey\Views\Shared\DashboardFilters\_dashboardFilters.cshtml"
                               Write(Html.Raw(Resources.InlineTexts.FilterNoSelectionAlert));

#line default
#line hidden
            WriteLiteral("\",\r\n        \"FilterDateSelectionAlert\": \"");

#line 63 "..\..\Areas\Survey\Views\Shared\DashboardFilters\_dashboardFilters.cshtml"
                                  Write(Html.Raw(Resources.InlineTexts.FilterDateSelectionAlert));

#line default
#line hidden
            WriteLiteral("\",\r\n        \"FromDateSelectionAlert\": \"");

#line 64 "..\..\Areas\Survey\Views\Shared\DashboardFilters\_dashboardFilters.cshtml"
                                 Write(Html.Raw(Resources.InlineTexts.FromDateSelectionAlert));

#line default
#line hidden
            WriteLiteral("\",\r\n        \"ToDateSelectionAlert\": \"");

#line 65 "..\..\Areas\Survey\Views\Shared\DashboardFilters\_dashboardFilters.cshtml"
                               Write(Html.Raw(Resources.InlineTexts.ToDateSelectionAlert));

#line default
#line hidden
            // dashboardFilterLocalizableTexts has a single key, the save filter title. Its closing
            // brace is the first part of the next literal.
            WriteLiteral("\"\r\n    };\r\n\r\n    var dashboardFilterLocalizableTexts = {\r\n            \"Sa" +
"veFilterTitle\": \"");

#line 69 "..\..\Areas\Survey\Views\Shared\DashboardFilters\_dashboardFilters.cshtml"
                   Write(Html.Raw(Resources.Titles.SaveFilter));

#line default
#line hidden
            // localizableTexts carries general labels (Yes, No, Name, Save, Cancel) taken from
            // Resources.Labels rather than the error or title resources.
            WriteLiteral("\"\r\n    };\r\n\r\n    var localizableTexts = {\r\n        \"Yes\": \"");

#line 73 "..\..\Areas\Survey\Views\Shared\DashboardFilters\_dashboardFilters.cshtml"
         Write(Html.Raw(Resources.Labels.Yes));

#line default
#line hidden
            WriteLiteral("\",\r\n        \"No\": \"");

#line 74 "..\..\Areas\Survey\Views\Shared\DashboardFilters\_dashboardFilters.cshtml"
        Write(Html.Raw(Resources.Labels.No));

#line default
#line hidden
            WriteLiteral("\",\r\n        \"Name\": \"");

#line 75 "..\..\Areas\Survey\Views\Shared\DashboardFilters\_dashboardFilters.cshtml"
          Write(Html.Raw(Resources.Labels.Name));

#line default
#line hidden
            WriteLiteral("\",\r\n        \"Save\": \"");

#line 76 "..\..\Areas\Survey\Views\Shared\DashboardFilters\_dashboardFilters.cshtml"
          Write(Html.Raw(Resources.Labels.Save));

#line default
#line hidden
            WriteLiteral("\",\r\n        \"Cancel\": \"");

#line 77 "..\..\Areas\Survey\Views\Shared\DashboardFilters\_dashboardFilters.cshtml"
            Write(Html.Raw(Resources.Labels.Cancel));

#line default
#line hidden
            // Closes the last object and the script element. This is the final output of Execute,
            // so nothing follows the script block in this view's markup.
            WriteLiteral("\"\r\n    };\r\n</script>\r\n");

        }
    }
}
