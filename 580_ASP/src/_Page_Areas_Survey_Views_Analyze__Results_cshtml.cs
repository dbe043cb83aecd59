/*
 * Renders the survey analysis results page as HTML for a ResultsModel. When the survey is
 * activated, it emits hidden configuration fields and the display options as a JSON object for
 * page script. It then embeds the VerifySurveyStatus child action and draws a header with the
 * question navigator toggle, display options and an optional language chooser, followed by the
 * navigator, filter and question panels with a lazy-loading pager. When the survey is not
 * activated, it shows a notice, an activation link for users allowed to change status, and a help
 * link. Both branches end with a script that defines a resources object of localized labels.
 */
namespace ASP {
    using System;
    using System.Linq;
    using System.Web;
    using System.Web.Helpers;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.UI;
    
    #line 2 ".\Areas\Survey\Views\Analyze\Results.cshtml"
    using A4Survey.Helpers;
    
    #line default
    #line hidden
    
    #line 3 ".\Areas\Survey\Views\Analyze\Results.cshtml"
    using Newtonsoft.Json;
    
    #line default
    #line hidden
    
    #line 19 ".\Areas\Survey\Views\Analyze\Results.cshtml"
    using Evsano.API.Analyze.DTO;
    
    #line default
    #line hidden
    
    #line 20 ".\Areas\Survey\Views\Analyze\Results.cshtml"
    using Evsano.API.Communicate.SurveyorTemplate;
    
    #line default
    #line hidden
    
    #line 22 ".\Areas\Survey\Views\Analyze\Results.cshtml"
    using Evsano.API.Analyze;
    
    #line default
    #line hidden
    
    #line 23 ".\Areas\Survey\Views\Analyze\Results.cshtml"
    using Evsano.API.Analyze.Frequencies;
    
    #line default
    #line hidden
    
    #line 24 ".\Areas\Survey\Views\Analyze\Results.cshtml"
    using Evsano.API.Analyze.Rankings;
    
    #line default
    #line hidden
    
    #line 46 ".\Areas\Survey\Views\Analyze\Results.cshtml"
    
    #line default
    #line hidden
    
    #line 48 ".\Areas\Survey\Views\Analyze\Results.cshtml"
    using Torrira.Business;
    
    #line default
    #line hidden
    
    #line 49 ".\Areas\Survey\Views\Analyze\Results.cshtml"
    
    #line default
    #line hidden
    
    #line 50 ".\Areas\Survey\Views\Analyze\Results.cshtml"
    
    #line default
    #line hidden
    
    #line 75 ".\Areas\Survey\Views\Analyze\Results.cshtml"
    using Res = Resources;
    
    #line default
    #line hidden
    using System.Diagnostics.CodeAnalysis;
    using System.Linq.Expressions;
    using System.Web.Security;
    using System.Data.SqlTypes;
    using System.Web.Mvc.Html;
    using System.Web.Routing;
    
    /// <summary>
    /// Strongly typed view whose Model is a ResultsModel; the virtual-path attribute ties the class
    /// to the Results.cshtml path under the Survey area's Analyze views, which is how the view
    /// engine finds it.
    /// </summary>
    [global::System.Runtime.CompilerServices.CompilerGlobalScopeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [global::System.Web.WebPages.PageVirtualPathAttribute("~/Areas/Survey/Views/Analyze/Results.cshtml")]
    public class _Page_Areas_Survey_Views_Analyze__Results_cshtml : System.Web.Mvc.WebViewPage<A4Survey.Areas.Survey.Analyze.Models.ResultsModel> {
        
        #line hidden
        
        public _Page_Areas_Survey_Views_Analyze__Results_cshtml() {
        }
        
        /// <summary>
        /// Casts the request's HttpApplication to global_asax, so it throws InvalidCastException if
        /// the running application object is of another type; nothing in Execute reads it.
        /// </summary>
        protected global_asax ApplicationInstance {
            get {
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
        /// <summary>
        /// Writes the page top to bottom into the response, so the order of calls is the order of
        /// the markup. WriteLiteral copies text as is, while Write HTML-encodes its value unless
        /// the value is already an IHtmlString, such as MvcHtmlString or Html.Raw output.
        /// </summary>
        public override void Execute() {
WriteLiteral("<div");

WriteLiteral(" class=\"analyze-results\"");

WriteLiteral(">\r\n");

            
            #line 5 ".\Areas\Survey\Views\Analyze\Results.cshtml"
     // The outer div opened above is shared by both branches and closed after the if/else, so each
     // branch must emit only balanced markup inside it.
     if (Model.SurveyIsActivated)
    {

WriteLiteral("        <div");

WriteLiteral(" class=\"v-configuration\"");

WriteLiteral(">\r\n");

WriteLiteral("            ");

            
            #line 7 ".\Areas\Survey\Views\Analyze\Results.cshtml"
       // Emits the report configuration id and the language as hidden inputs named after the model
       // properties, so they appear in the page only when the survey is activated.
       Write(Html.HiddenFor(m => m.ReportConfigurationId));

            
            #line default
            #line hidden
WriteLiteral("\r\n");

WriteLiteral("            ");

            
            #line 8 ".\Areas\Survey\Views\Analyze\Results.cshtml"
       Write(Html.HiddenFor(m => m.Language));

            
            #line default
            #line hidden
WriteLiteral("\r\n            <script");

WriteLiteral(" type=\"text/javascript\"");

WriteLiteral(">\r\n                var options = JSON.parse(\'");

            
            #line 10 ".\Areas\Survey\Views\Analyze\Results.cshtml"
                                     Write(MvcHtmlString.Create(HttpUtility.JavaScriptStringEncode(JsonConvert.SerializeObject(Model.Options))));

            
            #line default
            #line hidden
WriteLiteral("\');\r\n            </script>\r\n        </div>\r\n");

            
            #line 13 ".\Areas\Survey\Views\Analyze\Results.cshtml"
  // RenderAction runs the VerifySurveyStatus child action and writes its output straight into the
  // response at this point, so its markup lands between the configuration block and the header.
  Html.RenderAction("VerifySurveyStatus");

            
            #line default
            #line hidden
WriteLiteral("        <div");

WriteLiteral(" class=\"results-header no-print\"");

WriteLiteral(">\r\n            <div");

// Builds the navigator toggle's class list from three parts. The two fixed parts are marked
// literal and written as is. The middle part depends on HideQuestionPanel: true gives
// "slide-right", false gives "displayQuestionNavigatorButton slide-left". Because that part is
// marked non-literal, it is HTML-encoded when written.
WriteAttribute("class", Tuple.Create(" class=\"", 659), Tuple.Create("\"", 816)
            
            #line 15 ".\Areas\Survey\Views\Analyze\Results.cshtml"
, Tuple.Create(Tuple.Create("", 667), Tuple.Create("sprite-large-icons", 667), true)
            
            #line default
            #line hidden
, Tuple.Create(Tuple.Create(" ", 685), Tuple.Create<System.Object, System.Int32>(Model.Options.HideQuestionPanel ? "slide-right" : "displayQuestionNavigatorButton slide-left", 686), false)
, Tuple.Create(Tuple.Create("  ", 782), Tuple.Create("v-toggleQuestionNavigatorDisplay", 784), true)
);

// The title is always the HideQuestionNavigator label, whatever the HideQuestionPanel setting; the
// ShowQuestionNavigator text is only supplied through the resources script at the end.
WriteAttribute("title", Tuple.Create(" title=\"", 817), Tuple.Create("\"", 864)
            
            #line 15 ".\Areas\Survey\Views\Analyze\Results.cshtml"
          , Tuple.Create(Tuple.Create("", 825), Tuple.Create<System.Object, System.Int32>(Resources.Labels.HideQuestionNavigator, 825), false)
);

WriteLiteral("></div>\r\n\r\n            <div");

WriteLiteral(" class=\"studyOptions button h-options\"");

WriteLiteral(">\r\n");

WriteLiteral("                ");

            
            #line 18 ".\Areas\Survey\Views\Analyze\Results.cshtml"
           Write(Resources.Labels.DisplayOptions);

            
            #line default
            #line hidden
WriteLiteral("\r\n            </div>\r\n\r\n");

            
            #line 21 ".\Areas\Survey\Views\Analyze\Results.cshtml"
            
            
            #line default
            #line hidden
            
            #line 21 ".\Areas\Survey\Views\Analyze\Results.cshtml"
             // The language chooser appears only with two or more available languages. With zero
             // or one, no dropdown is written, and the language travels only in the hidden field
             // above.
             if (Model.AvailableLanguages.Count() > 1)
            {

WriteLiteral("                <div");

WriteLiteral(" class=\"studyLanguage\"");

WriteLiteral(">\r\n                    <span>");

            
            #line 23 ".\Areas\Survey\Views\Analyze\Results.cshtml"
                     Write(Resources.Labels.StudyLanguage);

            
            #line default
            #line hidden
WriteLiteral("</span>\r\n");

WriteLiteral("                    ");

            
            #line 24 ".\Areas\Survey\Views\Analyze\Results.cshtml"
               // Binds the dropdown to Model.Language, so the entry matching the current language
               // is preselected. The h-changeDisplayLanguage class is the hook page script can
               // attach to.
               Write(Html.DropDownListFor(model => model.Language, Model.AvailableLanguages, new { @class = "h-changeDisplayLanguage" }));

            
            #line default
            #line hidden
WriteLiteral("\r\n                </div>\r\n");

            
            #line 26 ".\Areas\Survey\Views\Analyze\Results.cshtml"
            }

            
            #line default
            #line hidden
WriteLiteral("            <div");

WriteLiteral(" class=\"clear\"");

WriteLiteral("></div>\r\n        </div>\r\n");

            
            #line 27 ".\Areas\Survey\Views\Analyze\Results.cshtml"
   // Renders the whole model through the editor template named ResultsNavigatorModel rather than
   // the default template for its type.
   Write(Html.EditorFor(m => m, "ResultsNavigatorModel"));

            
            #line default
            #line hidden
WriteLiteral("        <div");

// Adds full-width to the right panel only when HideQuestionPanel is true, matching the slide-right
// state chosen for the toggle at the top.
WriteAttribute("class", Tuple.Create(" class=\"", 1493), Tuple.Create("\"", 1588)
            
            #line 28 ".\Areas\Survey\Views\Analyze\Results.cshtml"
, Tuple.Create(Tuple.Create("", 1501), Tuple.Create("result-right-panel", 1501), true)
, Tuple.Create(Tuple.Create(" ", 1519), Tuple.Create("v-right-panel", 1520), true)
, Tuple.Create(Tuple.Create(" ", 1533), Tuple.Create<System.Object, System.Int32>(Model.Options.HideQuestionPanel ? "full-width" : "", 1534), false)
);

WriteLiteral(">\r\n            <div");

WriteLiteral(" class=\"filter-panel v-filter-panel v-toggleContainer\"");

WriteLiteral(">\r\n                <div");

WriteLiteral(" class=\"header h-toggleDisplay no-print\"");

WriteLiteral(">\r\n                    <span");

WriteLiteral(" class=\"fa fa-fw fa-caret-down\"");

WriteLiteral("></span>\r\n");

WriteLiteral("                    ");

            
            #line 31 ".\Areas\Survey\Views\Analyze\Results.cshtml"
               Write(Resources.Titles.Filter);

            
            #line default
            #line hidden
WriteLiteral(" (<span");

WriteLiteral(" class=\"v-filter-status\"");

WriteLiteral(">");

            
            #line 31 ".\Areas\Survey\Views\Analyze\Results.cshtml"
                                                     // The filter counts as active only when it exists
                                                     // and is not empty. The null check comes first, so a
                                                     // missing filter shows the NoActiveFilter label
                                                     // instead of throwing on IsEmpty.
                                                     if (Model.Filter != null && !Model.Filter.IsEmpty)
                                                {

            
            #line default
            #line hidden
            
            #line 33 ".\Areas\Survey\Views\Analyze\Results.cshtml"
                                         Write(Resources.Labels.Active);

            
            #line default
            #line hidden
            
            #line 33 ".\Areas\Survey\Views\Analyze\Results.cshtml"
                                                                             
                                                }
                                                else
                                                {

            
            #line default
            #line hidden
            
            #line 36 ".\Areas\Survey\Views\Analyze\Results.cshtml"
                                         Write(Resources.Labels.NoActiveFilter);

            
            #line default
            #line hidden
            
            #line 36 ".\Areas\Survey\Views\Analyze\Results.cshtml"
                                                                             
                                                }

            
            #line default
            #line hidden
WriteLiteral("</span>)\r\n                </div>\r\n                <div");

WriteLiteral(" class=\"content v-hiddenContent\"");

WriteLiteral(">\r\n");

WriteLiteral("                    ");

            
            #line 39 ".\Areas\Survey\Views\Analyze\Results.cshtml"
               // The Filter editor template is placed inside the collapsible content block, whose
               // header above carries the status text.
               Write(Html.EditorFor(model => model.Filter, "Filter"));

            
            #line default
            #line hidden
WriteLiteral("\r\n                </div>\r\n            </div>\r\n            <div");

WriteLiteral(" class=\"questions-panel v-questions\"");

WriteLiteral(">\r\n");

WriteLiteral("                ");

            
            #line 42 ".\Areas\Survey\Views\Analyze\Results.cshtml"
           // Passes the current language as additional view data, so every question editor
           // template can read it under the key "language".
           Write(Html.EditorFor(m => m.Questions, new { language = Model.Language }));

            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n                <div");

WriteLiteral(" class=\"question-loading question-pager h-questionsPager no-print\"");

// The loaded count starts at a fixed value written into the markup, while the total count and the
// last position come from the model. The pager reads these data attributes together with the
// callback name loadPagedQuestions.
WriteLiteral(" data-loaded-count=\"10\"");

WriteLiteral(" data-questions-count=\"");

            
            #line 44 ".\Areas\Survey\Views\Analyze\Results.cshtml"
                                                                                    // Model.QuestionsCount is written HTML-encoded into
                                                                                    // the attribute value.
                                                                                    Write(Model.QuestionsCount);

            
            #line default
            #line hidden
WriteLiteral("\"");

WriteLiteral(" data-last-position=\"");

            
            #line 44 ".\Areas\Survey\Views\Analyze\Results.cshtml"
                                                                                                                   Write(Model.QuestionsLastPosition);

            
            #line default
            #line hidden
WriteLiteral("\"");

WriteLiteral(" data-lazyLoad-callback=\"loadPagedQuestions\"");

WriteLiteral(">\r\n                    <div");

WriteLiteral(" class=\"loading-text\"");

WriteLiteral("><span");

WriteLiteral(" class=\"loading-icon fa fa-circle-o-notch fa-spin fa-fw\"");

WriteLiteral("></span>");

            
            #line 45 ".\Areas\Survey\Views\Analyze\Results.cshtml"
                                                                                                                                                                    // Shows the localized Loading text next to a
                                                                                                                                                                    // spinning icon until more questions arrive.
                                                                                                                                                                    Write(Resources.Labels.Loading);

            
            #line default
            #line hidden
WriteLiteral("</div>\r\n                </div>\r\n            </div>\r\n        </div>\r\n");

            
            #line 51 ".\Areas\Survey\Views\Analyze\Results.cshtml"
    }
    else
    {

// Non-activated branch: no hidden fields, options script, navigator or panels are written here, so
// only the resources script below is present for page script.
WriteLiteral("        <div");

WriteLiteral(" class=\"emptyPage\"");

WriteLiteral(">\r\n            <div>");

            
            #line 54 ".\Areas\Survey\Views\Analyze\Results.cshtml"
            Write(Resources.BlockTexts.SurveyNotActivatedAnalyze);

            
            #line default
            #line hidden
WriteLiteral("</div>\r\n            <div>\r\n");

            
            #line 56 ".\Areas\Survey\Views\Analyze\Results.cshtml"
                
                
            
            #line default
            #line hidden
            
            #line 56 ".\Areas\Survey\Views\Analyze\Results.cshtml"
                 // Only users whose model reports CanModifyStatus get the activate button. Others
                 // see the notice with an empty inner div.
                 if (Model.CanModifyStatus)
                {

WriteLiteral("                    <a");

WriteLiteral(" class=\"button primary\"");

// The link targets the StartAndDeploySurvey action of the Shared controller, with SurveyId passed
// as the id route value.
WriteAttribute("href", Tuple.Create(" href=\"", 3054), Tuple.Create("\"", 3141)
            
            #line 58 ".\Areas\Survey\Views\Analyze\Results.cshtml"
    , Tuple.Create(Tuple.Create("", 3061), Tuple.Create<System.Object, System.Int32>(Url.Action("StartAndDeploySurvey", "Shared", new { id = Model.SurveyId }), 3061), false)
);

WriteLiteral(">");

            
            #line 58 ".\Areas\Survey\Views\Analyze\Results.cshtml"
                                                                                                                                        Write(Resources.Labels.Activate);

            
            #line default
            #line hidden
WriteLiteral("</a>\r\n");

            
            #line 59 ".\Areas\Survey\Views\Analyze\Results.cshtml"
                }

            
            #line default
            #line hidden
WriteLiteral("            </div>\r\n        </div>\r\n");

WriteLiteral("        <div");

WriteLiteral(" class=\"help-container\"");

WriteLiteral(">\r\n            <a");

// The help URL is resolved by SectionHelpers from the page key Survey_Analyze_Results, and
// target="_blank" opens it in a new window or tab.
WriteAttribute("href", Tuple.Create(" href=\"", 3284), Tuple.Create("\"", 3348)
            
            #line 63 ".\Areas\Survey\Views\Analyze\Results.cshtml"
, Tuple.Create(Tuple.Create("", 3291), Tuple.Create<System.Object, System.Int32>(SectionHelpers.GetPageActionHelpLink(Html, "Survey_Analyze_Results"), 3291), false)
);

WriteLiteral(" target=\"_blank\"");

WriteLiteral(">");

            
            #line 63 ".\Areas\Survey\Views\Analyze\Results.cshtml"
                                                                                                                                                         // Html.Raw writes the help text unencoded, so any
                                                                                                                                                         // markup in the resource string is rendered as HTML,
                                                                                                                                                         // not shown as text.
                                                                                                                                                         Write(Html.Raw(Resources.InlineTexts.HelpLearnAnalyze));

            
            #line default
            #line hidden
WriteLiteral("</a>\r\n        </div>\r\n");

            
            #line 65 ".\Areas\Survey\Views\Analyze\Results.cshtml"
    }

            
            #line default
            #line hidden
// Written in both branches after the outer div closes. It defines a global resources object of
// localized labels keyed by fixed names, for use by page script.
WriteLiteral("</div>\r\n\r\n<script");

WriteLiteral(" type=\"text/javascript\"");

WriteLiteral(">\r\n    var resources = {\r\n        \"Answer\": \"");

            
            #line 69 ".\Areas\Survey\Views\Analyze\Results.cshtml"
              // Each label is written with Write, so it is HTML-encoded, not JavaScript-escaped,
              // before it is placed between the double quotes of its property.
              Write(Resources.Labels.Answer);

            
            #line default
            #line hidden
WriteLiteral("\",\r\n        \"Frequency\": \"");

            
            #line 70 ".\Areas\Survey\Views\Analyze\Results.cshtml"
                 Write(Resources.Labels.Frequency);

            
            #line default
            #line hidden
WriteLiteral("\",\r\n        \"Percentage\": \"");

            
            #line 71 ".\Areas\Survey\Views\Analyze\Results.cshtml"
                  Write(Resources.Labels.Percentage);

            
            #line default
            #line hidden
WriteLiteral("\",\r\n        \"CumulativePercentage\": \"");

            
            #line 72 ".\Areas\Survey\Views\Analyze\Results.cshtml"
                              Write(Resources.Labels.CumulativePercentage);

            
            #line default
            #line hidden
WriteLiteral("\",\r\n        \"Total\": \"");

            
            #line 73 ".\Areas\Survey\Views\Analyze\Results.cshtml"
             Write(Resources.Labels.Total);

            
            #line default
            #line hidden
WriteLiteral("\",\r\n        \"CasesPercent\": \"");

            
            #line 74 ".\Areas\Survey\Views\Analyze\Results.cshtml"
                  Write(Resources.Labels.CasesPercent);

            
            #line default
            #line hidden
WriteLiteral("\",\r\n        \"ResponsesPercent\": \"");

            
            #line 75 ".\Areas\Survey\Views\Analyze\Results.cshtml"
                     Write(Resources.Labels.ResponsesPercent);

            
            #line default
            #line hidden
WriteLiteral("\",\r\n        \"Loading\": \"");

            
            #line 76 ".\Areas\Survey\Views\Analyze\Results.cshtml"
                Write(Resources.Labels.Loading);

            
            #line default
            #line hidden
WriteLiteral("\",\r\n        \"Position\": \"");

            
            #line 77 ".\Areas\Survey\Views\Analyze\Results.cshtml"
                 Write(Resources.Labels.Position);

            
            #line default
            #line hidden
WriteLiteral("\",\r\n        \"Element\": \"");

            
            #line 78 ".\Areas\Survey\Views\Analyze\Results.cshtml"
                 Write(Resources.Labels.Element);

            
            #line default
            #line hidden
WriteLiteral("\",\r\n        \"AverageRanking\": \"");

            
            #line 79 ".\Areas\Survey\Views\Analyze\Results.cshtml"
                       Write(Resources.Labels.AverageRanking);

            
            #line default
            #line hidden
WriteLiteral("\",\r\n        \"NoActiveFilter\": \"");

            
            #line 80 ".\Areas\Survey\Views\Analyze\Results.cshtml"
                       Write(Resources.Labels.NoActiveFilter);

            
            #line default
            #line hidden
WriteLiteral("\",\r\n        \"Active\": \"");

            
            #line 81 ".\Areas\Survey\Views\Analyze\Results.cshtml"
                Write(Resources.Labels.Active);

            
            #line default
            #line hidden
WriteLiteral("\",\r\n        \"HideQuestionNavigator\": \"");

            
            #line 82 ".\Areas\Survey\Views\Analyze\Results.cshtml"
                         Write(Resources.Labels.HideQuestionNavigator);

            
            #line default
            #line hidden
WriteLiteral("\",\r\n        \"ShowQuestionNavigator\": \"");

            
            #line 83 ".\Areas\Survey\Views\Analyze\Results.cshtml"
                         Write(Resources.Labels.ShowQuestionNavigator);

            
            #line default
            #line hidden
WriteLiteral("\",\r\n        \"Rank\": \"");

            
            #line 84 ".\Areas\Survey\Views\Analyze\Results.cshtml"
              Write(Resources.Labels.Rank);

            
            #line default
            #line hidden
WriteLiteral("\",\r\n        \"Choice\": \"");

            
            #line 85 ".\Areas\Survey\Views\Analyze\Results.cshtml"
               Write(Resources.Labels.Choice);

            
            #line default
            #line hidden
WriteLiteral("\",\r\n        \"NbOfResponses\": \"");

            
            #line 86 ".\Areas\Survey\Views\Analyze\Results.cshtml"
                     Write(Resources.Labels.NbOfResponses);

            
            #line default
            #line hidden
WriteLiteral("\",\r\n        \"SearchQuestions\": \"");

            
            #line 87 ".\Areas\Survey\Views\Analyze\Results.cshtml"
                        // Unlike the other entries, SearchQuestions is written through Html.Raw,
                        // so its text reaches the script without HTML encoding.
                        Write(Html.Raw(Resources.Labels.SearchQuestions));

            
            #line default
            #line hidden
// Closes the object literal without a trailing comma after the last entry, then ends the script
// block, which ends the page output.
WriteLiteral("\"\r\n    };\r\n</script>\r\n");

        }
    }
}
