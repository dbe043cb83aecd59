/*
 * Renders the NPS analytics results fragment for a survey, typed to NpsAnalyticsModel. When the
 * survey is activated, it emits the toolbar icons and the dashboard-filters partial, which is
 * given the model's advanced filters. It then writes a hidden input carrying the session language,
 * the question navigator and the _NpsDashboard partial. Otherwise it shows a not-activated notice,
 * an Activate link only when the model allows status changes, and a help link. In both cases it
 * ends with a script block that defines a resources object of localized labels.
 */
namespace ASP {
    using System;
    using System.Runtime.CompilerServices;
    using Microsoft.CSharp.RuntimeBinder;
    using System.Web.Mvc.Html;
    
    /// <summary>
    /// The strongly typed base class makes Model an NpsAnalyticsModel, so SurveyIsActivated,
    /// AdvancedFilters and CanModifyStatus are checked against that type at compile time.
    /// </summary>
    public class _Page_Areas_Survey_Views_NpsAnalytics__NpsAnalyticsResults_cshtml : System.Web.Mvc.WebViewPage<A4Survey.Areas.Survey.Models.NpsAnalyticsModel> {
        
        public _Page_Areas_Survey_Views_NpsAnalytics__NpsAnalyticsResults_cshtml() {
        }
        
        /// <summary>
        /// Casts the request's HttpApplication to global_asax; the cast throws InvalidCastException
        /// if the running application instance is of another type.
        /// </summary>
        protected global_asax ApplicationInstance {
            get {
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
        
        /// <summary>
        /// Writes the whole fragment in one pass, appending each literal and value to the output as
        /// it goes, so moving a call moves its markup and can break the nesting of the div tags
        /// opened and closed across separate calls.
        /// </summary>
        public override void Execute() {
WriteLiteral("\r\n");
WriteLiteral("\r\n<div");

WriteLiteral(" class=\"nps-resultsDashboard advancedAnalytics-dashboard-filters\"");

WriteLiteral(">\r\n");

            
            #line 4 "..\..\Areas\Survey\Views\NpsAnalytics\_NpsAnalyticsResults.cshtml"
      
        // Chooses between the full dashboard and the activation notice; the outer
        // nps-resultsDashboard div opened above and closed after the branch wraps whichever one
        // renders.
        if (Model.SurveyIsActivated)
        {

            
            #line default
            #line hidden
WriteLiteral("        <div");

WriteLiteral(" class=\"openQuestionPanel collapsePanel\"");

WriteLiteral(">\r\n            <div");

WriteLiteral(" class=\"clipbordIconDiv\"");

WriteLiteral(">\r\n                <i");

WriteLiteral(" class=\"fa fa-clipboard clipboardIcon\"");

WriteLiteral(" aria-hidden=\"true\"");

WriteLiteral("></i>\r\n            </div>\r\n            <div");

WriteLiteral(" class=\"filterIconDiv mt-9 hideFilterIcon\"");

WriteLiteral(">\r\n                <i");

WriteLiteral(" class=\"fa fa-filter filterlIcon\"");

WriteLiteral(" aria-hidden=\"true\"");

WriteLiteral("></i>\r\n            </div>\r\n        </div>\r\n");

            
            #line 14 "..\..\Areas\Survey\Views\NpsAnalytics\_NpsAnalyticsResults.cshtml"
         
            // Html.Partial falls back to the parent view's model when handed null, which would
            // pass NpsAnalyticsModel to a partial expecting AdvancedFiltersModel, so an empty
            // AdvancedFiltersModel is used instead when AdvancedFilters is null.
            var advancedModel = Model.AdvancedFilters != null ? Model.AdvancedFilters : new A4Survey.Areas.Survey.Models.AdvancedFiltersModel();
            // Set before the filters partial renders, because that partial receives a copy of this
            // view's ViewData taken at call time and would not see a flag added afterwards.
            ViewBag.HasMultipleHeaders = true;

            
            #line default
            #line hidden
            
            #line 17 "..\..\Areas\Survey\Views\NpsAnalytics\_NpsAnalyticsResults.cshtml"
       Write(Html.Partial("DashboardFilters/_dashboardFilters", advancedModel));

            
            #line default
            #line hidden
WriteLiteral("        <div");

WriteLiteral(" class=\"configuration showQuestionPanel\"");

WriteLiteral(">\r\n            <div");

WriteLiteral(" class=\"v-configurationDashboard\"");

WriteLiteral(" hidden>\r\n                <input");

WriteLiteral(" type=\"hidden\"");

// Writes the current session language as the hidden input's value; the false flag marks the value
// as non-literal, so it is HTML-encoded before output.
WriteAttribute("value", Tuple.Create(" value=\"", 989), Tuple.Create("\"", 1055)
            
            #line 20 "..\..\Areas\Survey\Views\NpsAnalytics\_NpsAnalyticsResults.cshtml"
           , Tuple.Create(Tuple.Create("", 997), Tuple.Create<System.Object, System.Int32>(A4Survey.StateManagement.Context.Current.Session.Language
            
            #line default
            #line hidden
, 997), false)
);

WriteLiteral(" id=\"userLanguage\"");

WriteLiteral(" />\r\n            </div>\r\n            <div");

WriteLiteral(" class=\"questionNavigator h-questionNavigatorDashboard no-print\"");

WriteLiteral(" id=\"question-navigator-advanced-analytics\"");

WriteLiteral(">\r\n                <div");

WriteLiteral(" class=\"selector\"");

WriteLiteral(">\r\n                    <div");

WriteLiteral(" class=\"h-questionNavigatorDashboard-table\"");

WriteLiteral(">\r\n                    </div>\r\n                </div>\r\n                <div");

WriteLiteral(" class=\"backToTop h-backToTop\"");

WriteLiteral(">");

            
            #line 25 "..\..\Areas\Survey\Views\NpsAnalytics\_NpsAnalyticsResults.cshtml"
                                         // Write HTML-encodes this label, unlike the Html.Raw
                                         // calls in the script block below.
                                         Write(Resources.Labels.BackToTop);

            
            #line default
            #line hidden
WriteLiteral("</div>\r\n            </div>\r\n        </div>\r\n");

WriteLiteral("        <div");

WriteLiteral(" class=\"nps-dashboard\"");

WriteLiteral(">\r\n            <div");

WriteLiteral(" id=\"initialInstructions\"");

WriteLiteral(">\r\n                <div");

WriteLiteral(" class=\"instructions\"");

WriteLiteral("> ");

            
            #line 29 "..\..\Areas\Survey\Views\NpsAnalytics\_NpsAnalyticsResults.cshtml"
                                   Write(Resources.Labels.SelectQuestionToAnalyze);

            
            #line default
            #line hidden
WriteLiteral("</div>\r\n            </div>\r\n");

WriteLiteral("            ");

            
            #line 31 "..\..\Areas\Survey\Views\NpsAnalytics\_NpsAnalyticsResults.cshtml"
       // No model argument is given, so _NpsDashboard receives this view's NpsAnalyticsModel and a
       // copy of its ViewData, including HasMultipleHeaders.
       Write(Html.Partial("_NpsDashboard"));

            
            #line default
            #line hidden
WriteLiteral("\r\n        </div>\r\n");

            
            #line 33 "..\..\Areas\Survey\Views\NpsAnalytics\_NpsAnalyticsResults.cshtml"
    }
    else
    {

            
            #line default
            #line hidden
// Shown instead of the dashboard when the survey is not activated; none of the filters, navigator
// or dashboard partials render in this branch.
WriteLiteral("        <div");

WriteLiteral(" class=\"activate-survey-container\"");

WriteLiteral(">\r\n            <div");

WriteLiteral(" class=\"emptyPage\"");

WriteLiteral(">\r\n                <div>");

            
            #line 37 "..\..\Areas\Survey\Views\NpsAnalytics\_NpsAnalyticsResults.cshtml"
                Write(Resources.BlockTexts.SurveyNotActivatedAnalyze);

            
            #line default
            #line hidden
WriteLiteral("</div>\r\n                <div>\r\n");

            
            #line 39 "..\..\Areas\Survey\Views\NpsAnalytics\_NpsAnalyticsResults.cshtml"
                     // The Activate link is written only when the model grants status changes;
                     // otherwise this inner div is left empty while the notice text above still
                     // shows.
                     if (Model.CanModifyStatus)
                    {

            
            #line default
            #line hidden
WriteLiteral("                        <a");

WriteLiteral(" class=\"dashboard-activate-survey button primary\"");

WriteLiteral(">");

            
            #line 41 "..\..\Areas\Survey\Views\NpsAnalytics\_NpsAnalyticsResults.cshtml"
                                                                   Write(Resources.Labels.Activate);

            
            #line default
            #line hidden
WriteLiteral("</a>\r\n");

            
            #line 42 "..\..\Areas\Survey\Views\NpsAnalytics\_NpsAnalyticsResults.cshtml"
                    }

            
            #line default
            #line hidden
WriteLiteral("                </div>\r\n            </div>\r\n            <div");

WriteLiteral(" class=\"help-container\"");

WriteLiteral(">\r\n                <a");

// The help URL is looked up from the page-action key passed here, and the target attribute written
// next opens it in a new browser tab.
WriteAttribute("href", Tuple.Create(" href=\"", 2278), Tuple.Create("\"", 2359)
            
            #line 45 "..\..\Areas\Survey\Views\NpsAnalytics\_NpsAnalyticsResults.cshtml"
, Tuple.Create(Tuple.Create("", 2285), Tuple.Create<System.Object, System.Int32>(A4Survey.Helpers.SectionHelpers.GetPageActionHelpLink(this.Html, "Survey_NpsAnalytics_NpsAnalyticsResults")
            
            #line default
            #line hidden
, 2285), false)
);

WriteLiteral(" target=\"_blank\"");

WriteLiteral(">");

            
            #line 45 "..\..\Areas\Survey\Views\NpsAnalytics\_NpsAnalyticsResults.cshtml"
                                                                                                                                                   // Html.Raw leaves this text unencoded, so any markup
                                                                                                                                                   // stored in the resource renders as HTML inside the
                                                                                                                                                   // link.
                                                                                                                                                   Write(Html.Raw(Resources.InlineTexts.HelpLearnAnalyze));

            
            #line default
            #line hidden
WriteLiteral("</a>\r\n            </div>\r\n        </div>\r\n");

            
            #line 48 "..\..\Areas\Survey\Views\NpsAnalytics\_NpsAnalyticsResults.cshtml"
    }

            
            #line default
            #line hidden
// The script block sits outside the if/else, so resources is defined on the page whether or not
// the survey is activated.
WriteLiteral("</div>\r\n\r\n<script");

WriteLiteral(" type=\"text/javascript\"");

// Each label is placed between the double quotes of a JavaScript string literal; Html.Raw inserts
// the resource text without HTML encoding, so it appears exactly as stored.
WriteLiteral(">\r\n    var resources = {\r\n        \"SearchQuestions\": \"");

            
            #line 53 "..\..\Areas\Survey\Views\NpsAnalytics\_NpsAnalyticsResults.cshtml"
                      Write(Html.Raw(Resources.Labels.SearchQuestions));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n        \"NPS\": \"");

            
            #line 54 "..\..\Areas\Survey\Views\NpsAnalytics\_NpsAnalyticsResults.cshtml"
             Write(Html.Raw(Resources.Labels.NPS));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n        \"Responses\": \"");

            
            #line 55 "..\..\Areas\Survey\Views\NpsAnalytics\_NpsAnalyticsResults.cshtml"
                  Write(Html.Raw(Resources.Labels.Responses));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n        \"Positive\": \"");

            
            #line 56 "..\..\Areas\Survey\Views\NpsAnalytics\_NpsAnalyticsResults.cshtml"
                 Write(Html.Raw(Resources.Labels.Positive));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n        \"Negative\": \"");

            
            #line 57 "..\..\Areas\Survey\Views\NpsAnalytics\_NpsAnalyticsResults.cshtml"
                 Write(Html.Raw(Resources.Labels.Negative));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n        \"Neutral\": \"");

            
            #line 58 "..\..\Areas\Survey\Views\NpsAnalytics\_NpsAnalyticsResults.cshtml"
                Write(Html.Raw(Resources.Labels.Neutral));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n        \"LoadDashboard\": \"");

            
            #line 59 "..\..\Areas\Survey\Views\NpsAnalytics\_NpsAnalyticsResults.cshtml"
                      Write(Html.Raw(Resources.InlineTexts.LoadDashboard));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n        \"ExportExcelLoadText\": \"");

            
            #line 60 "..\..\Areas\Survey\Views\NpsAnalytics\_NpsAnalyticsResults.cshtml"
                          Write(Html.Raw(Resources.InlineTexts.ExportExcelLoadText));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n        \"ExportExcelHeader\": \"");

            
            #line 61 "..\..\Areas\Survey\Views\NpsAnalytics\_NpsAnalyticsResults.cshtml"
                          Write(Html.Raw(Resources.Labels.ExportExcelHeader));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n        \"NpsExportExcelConfirmationMsg\": \"");

            
            #line 62 "..\..\Areas\Survey\Views\NpsAnalytics\_NpsAnalyticsResults.cshtml"
                                   Write(Html.Raw(Resources.InlineTexts.NpsExportExcelConfirmationMsg));

WriteLiteral("\",\r\n        \"Confirm\": \"");

            
            #line 63 "..\..\Areas\Survey\Views\NpsAnalytics\_NpsAnalyticsResults.cshtml"
                Write(Html.Raw(Resources.Labels.Confirm));

WriteLiteral("\",\r\n    };\r\n</script>");

        }
    }
}
