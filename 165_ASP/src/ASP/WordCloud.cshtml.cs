/*
 * Renders the modal dialog for viewing and configuring a survey word cloud. Execute is the only
 * entry point and writes the markup top to bottom. It sets the dialog layout, fills the styles and
 * scripts sections, then emits a form. The form holds hidden model fields, the theme, font,
 * direction, word-limit and stop-word controls, an empty chart container, and footer buttons.
 * After the form it writes a global script object of localized strings. The typed Model supplies
 * both the hidden field values and the flag that decides whether an Edit button appears.
 */
namespace ASP {
    using System;
    using System.IO;
    using System.Web;
    using System.Web.Helpers;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.WebPages;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Optimization;
    using System.Web.Routing;
    using Evsano;
    using Evsano.API.DTO.AdvancedAnalytics;
    using Evsano.Resources;
    using A4Survey.Helpers;
    
    /// <summary>
    /// _Page_Areas_Survey_Views_AdvancedAnalytics_WordCloud_cshtml
    /// </summary>
    public class _Page_Areas_Survey_Views_AdvancedAnalytics_WordCloud_cshtml : System.Web.Mvc.WebViewPage<Evsano.API.DTO.AdvancedAnalytics.EditAdvancedAnalyticsModels> {
        /// <summary>
        /// Takes no arguments and sets nothing; all rendering happens in Execute.
        /// </summary>
        public _Page_Areas_Survey_Views_AdvancedAnalytics_WordCloud_cshtml() {
        }
        /// <summary>
        /// Gives typed access to the running application object by casting
        /// Context.ApplicationInstance to global_asax. The explicit cast throws
        /// InvalidCastException if the application instance is some other type. Execute does not
        /// read it.
        /// </summary>
        protected global_asax ApplicationInstance {
            get {
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
        /// <summary>
        /// Writes the page in one pass, so the output order is the order of these calls. Section
        /// bodies are lambdas: DefineSection only registers them, and the layout decides where and
        /// whether they appear. Model must be non-null, because the footer reads
        /// Model.CanModifyDashboard directly and would throw NullReferenceException. The
        /// hidden-field helpers read the model through expressions instead.
        /// </summary>
        public override void Execute() {
WriteLiteral("\r\n");

            
            #line 3 "..\..\Areas\Survey\Views\AdvancedAnalytics\WordCloud.cshtml"
  
    // Wraps this page in the shared dialog layout, so the layout supplies the outer page and
    // places the "styles" and "scripts" sections defined below.
    Layout = "~/Areas/Survey/Views/Shared/_LayoutDialog.cshtml";

            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n");

// Registers the "styles" section. Styles.Render emits either one link per file or a single bundled
// link for the virtual path, depending on the optimization settings.
DefineSection("styles", () => {

WriteLiteral("\r\n");

WriteLiteral("    ");

            
            #line 7 "..\..\Areas\Survey\Views\AdvancedAnalytics\WordCloud.cshtml"
Write(Styles.Render("~/Content/Style/Survey/AdvancedAnalytics/css"));

            
            #line default
            #line hidden
WriteLiteral("\r\n");

});

WriteLiteral("\r\n");

// Registers the "scripts" section. The amCharts core script comes first because the word-cloud
// plugin and the theme scripts build on the am4core global it defines. Reordering them would leave
// those later scripts without their base. Seven theme scripts are loaded, so the theme dropdown
// below can switch among them in the browser without another request.
DefineSection("scripts", () => {

WriteLiteral("\r\n    <script");

WriteLiteral(" src=\"//cdn.amcharts.com/lib/4/core.js\"");

WriteLiteral("></script>\r\n    <script");

WriteLiteral(" src=\"//cdn.amcharts.com/lib/4/plugins/wordCloud.js\"");

WriteLiteral("></script>\r\n    <script");

WriteLiteral(" src=\"//www.amcharts.com/lib/4/themes/animated.js\"");

WriteLiteral("></script>\r\n    <script");

WriteLiteral(" src=\"//www.amcharts.com/lib/4/themes/material.js\"");

WriteLiteral("></script>\r\n    <script");

WriteLiteral(" src=\"//www.amcharts.com/lib/4/themes/dataviz.js\"");

WriteLiteral("></script>\r\n    <script");

WriteLiteral(" src=\"//www.amcharts.com/lib/4/themes/kelly.js\"");

WriteLiteral("></script>\r\n    <script");

WriteLiteral(" src=\"//www.amcharts.com/lib/4/themes/frozen.js\"");

WriteLiteral("></script>\r\n    <script");

WriteLiteral(" src=\"//www.amcharts.com/lib/4/themes/moonrisekingdom.js\"");

WriteLiteral("></script>\r\n    <script");

WriteLiteral(" src=\"//www.amcharts.com/lib/4/themes/spiritedaway.js\"");

WriteLiteral("></script>\r\n");

WriteLiteral("    ");

            
            #line 18 "..\..\Areas\Survey\Views\AdvancedAnalytics\WordCloud.cshtml"
// The fullscreen bundle is emitted before the general advanced-analytics bundle. Browsers run
// classic script tags in document order, so the second bundle can use whatever the first one
// defines.
Write(Scripts.Render("~/bundles/survey/advancedAnalytics/fullscreen"));

            
            #line default
            #line hidden
WriteLiteral("\r\n");

WriteLiteral("    ");

            
            #line 19 "..\..\Areas\Survey\Views\AdvancedAnalytics\WordCloud.cshtml"
Write(Scripts.Render("~/bundles/survey/advancedAnalytics"));

            
            #line default
            #line hidden
WriteLiteral("\r\n    <script");

WriteLiteral(" type=\"text/javascript\"");

// This inline call needs am4core to exist already, so it must stay after the core.js tag above.
WriteLiteral(">\r\n        am4core.addLicense(\"YOUR_AMCHARTS_LICENSE\");\r\n    </script>\r\n");

});

            
            #line 23 "..\..\Areas\Survey\Views\AdvancedAnalytics\WordCloud.cshtml"
 // The using block makes BeginForm write the opening form tag now. Disposal at the closing brace
 // writes the closing tag, so everything up to that brace, including the footer buttons, lies
 // inside the form. With no arguments the form posts back to the current action.
 using (Html.BeginForm())
{
    // Emits a hidden anti-forgery field and sets the matching cookie, so a posted form can be
    // checked against that cookie on the server.
    Write(Html.AntiForgeryToken());
            
            #line default
            #line hidden
WriteLiteral("    <div");

WriteLiteral(" class=\"modernEditor v-createSurvey\"");

WriteLiteral(">\r\n        <div");

WriteLiteral(" class=\"close-button\"");

// Closes the dialog through the global modalDialog object. Nothing is posted here, so unsaved
// settings are dropped.
WriteLiteral(" onclick=\"modalDialog.close()\"");

WriteLiteral(">\r\n            <i");

WriteLiteral(" class=\"fa fa-times\"");

WriteLiteral(" aria-hidden=\"true\"");

WriteLiteral("></i>\r\n        </div>\r\n        <div");

WriteLiteral(" class=\"header\"");

WriteLiteral(">\r\n            <div");

WriteLiteral(" class=\"title fullscreen-title\"");

// The title has a fixed id, so script can find and change it. It starts out as the localized "Word
// Cloud" label.
WriteLiteral(" id=\"cloudtitle\"");

WriteLiteral(">");

            
            #line 31 "..\..\Areas\Survey\Views\AdvancedAnalytics\WordCloud.cshtml"
                                             Write(Resources.Labels.WordCloud);

            
            #line default
            #line hidden
WriteLiteral("</div>\r\n        </div>\r\n        <div");

WriteLiteral(" class=\"content\"");

WriteLiteral(">\r\n");

WriteLiteral("            ");

            
            #line 34 "..\..\Areas\Survey\Views\AdvancedAnalytics\WordCloud.cshtml"
       // Each HiddenFor writes a hidden input whose name comes from the expression path and whose
       // value comes from the model. The anonymous object adds one more HTML attribute with the
       // same text as its name and value, for example typeId="typeId".
       Write(Html.HiddenFor(x => x.ViewName, new { typeId = "typeId" }));

            
            #line default
            #line hidden
WriteLiteral("\r\n");

WriteLiteral("            ");

            
            #line 35 "..\..\Areas\Survey\Views\AdvancedAnalytics\WordCloud.cshtml"
       Write(Html.HiddenFor(x => x.VariableId, new { variableId = "variableId" }));

            
            #line default
            #line hidden
WriteLiteral("\r\n");

WriteLiteral("            ");

            
            #line 36 "..\..\Areas\Survey\Views\AdvancedAnalytics\WordCloud.cshtml"
       Write(Html.HiddenFor(x => x.HasEdit, new { hasEdit = "hasEdit" }));

            
            #line default
            #line hidden
WriteLiteral("\r\n");

WriteLiteral("            ");

            
            #line 37 "..\..\Areas\Survey\Views\AdvancedAnalytics\WordCloud.cshtml"
       Write(Html.HiddenFor(x => x.TopicName, new { topicName = "topicName" }));

            
            #line default
            #line hidden
WriteLiteral("\r\n");

WriteLiteral("            ");

            
            #line 38 "..\..\Areas\Survey\Views\AdvancedAnalytics\WordCloud.cshtml"
       // For a nested path the name keeps the dots and the id uses underscores.
       // FilterAnalytics.SentimentType gives name "FilterAnalytics.SentimentType" and id
       // "FilterAnalytics_SentimentType", so posted values bind back into the nested
       // FilterAnalytics object.
       Write(Html.HiddenFor(x => x.FilterAnalytics.SentimentType, new { sentimentType = "sentimentType" }));

            
            #line default
            #line hidden
WriteLiteral("\r\n");

WriteLiteral("            ");

            
            #line 39 "..\..\Areas\Survey\Views\AdvancedAnalytics\WordCloud.cshtml"
       Write(Html.HiddenFor(x => x.FilterAnalytics.FromDate, new { fromDate = "fromDate" }));

            
            #line default
            #line hidden
WriteLiteral("\r\n");

WriteLiteral("            ");

            
            #line 40 "..\..\Areas\Survey\Views\AdvancedAnalytics\WordCloud.cshtml"
       Write(Html.HiddenFor(x => x.FilterAnalytics.ToDate, new { toDate = "toDate" }));

            
            #line default
            #line hidden
WriteLiteral("\r\n");

WriteLiteral("            ");

            
            #line 41 "..\..\Areas\Survey\Views\AdvancedAnalytics\WordCloud.cshtml"
       Write(Html.HiddenFor(x => x.FilterAnalytics.FilterAction, new { filterAction = "filterAction" }));

            
            #line default
            #line hidden
WriteLiteral("\r\n");

WriteLiteral("            ");

            
            #line 42 "..\..\Areas\Survey\Views\AdvancedAnalytics\WordCloud.cshtml"
       Write(Html.HiddenFor(x => x.SurveyLanguage, new { surveyLanguage = "surveyLanguage" }));

            
            #line default
            #line hidden
WriteLiteral("\r\n");

WriteLiteral("            ");

            
            #line 43 "..\..\Areas\Survey\Views\AdvancedAnalytics\WordCloud.cshtml"
       // The response filter travels as a single JSON string field, not as separate inputs, so it
       // round-trips as one opaque value.
       Write(Html.HiddenFor(x => x.FilterAnalytics.ResponseFilterJSON, new { responseFilterJSON = "responseFilterJSON" }));

            
            #line default
            #line hidden
WriteLiteral("\r\n");

WriteLiteral("            <div");

WriteLiteral(" class=\"word-cloud-fullScreen cover-full-h-w\"");

WriteLiteral(">\r\n                <div");

WriteLiteral(" class=\"card no-border word-cloud-fullScreen\"");

WriteLiteral(">\r\n                    <div");

WriteLiteral(" class=\"card-body height_inherit wordcloud-edit cover-full-h-w\"");

WriteLiteral(">\r\n                        <div");

WriteLiteral(" class=\"word-cloud-config\"");

WriteLiteral(" id=\"wordcloudConfig\"");

WriteLiteral(">\r\n                            <div");

WriteLiteral(" class=\"design\"");

WriteLiteral(">\r\n                                <span");

WriteLiteral(" class=\"title-section\"");

WriteLiteral(">");

            
            #line 52 "..\..\Areas\Survey\Views\AdvancedAnalytics\WordCloud.cshtml"
                                                  Write(Resources.InlineTexts.WordCloudSettings);

            
            #line default
            #line hidden
WriteLiteral("</span>\r\n                                <hr />\r\n                                <div");

WriteLiteral(" class=\"theme-selection\"");

WriteLiteral(">\r\n                                    <span>");

            
            #line 55 "..\..\Areas\Survey\Views\AdvancedAnalytics\WordCloud.cshtml"
                                     Write(Resources.InlineTexts.ColorTheme);

            
            #line default
            #line hidden
WriteLiteral("</span>\r\n                                    <select");

WriteLiteral(" class=\"select-dropdown\"");

WriteLiteral(" id=\"selectedTheme\"");

WriteLiteral(" value=\"Custom\"");

WriteLiteral(">\r\n                                        <option");

WriteLiteral(" value=\"dataviz\"");

WriteLiteral(">");

            
            #line 57 "..\..\Areas\Survey\Views\AdvancedAnalytics\WordCloud.cshtml"
                                                               Write(Resources.InlineTexts.DataViz);

            
            #line default
            #line hidden
WriteLiteral("</option>\r\n                                        <option");

WriteLiteral(" value=\"kellys\"");

WriteLiteral(">");

            
            #line 58 "..\..\Areas\Survey\Views\AdvancedAnalytics\WordCloud.cshtml"
                                                        Write(Resources.InlineTexts.Kellys);

            
            #line default
            #line hidden
WriteLiteral("</option>\r\n                                        <option");

WriteLiteral(" value=\"material\"");

WriteLiteral(">");

            
            #line 59 "..\..\Areas\Survey\Views\AdvancedAnalytics\WordCloud.cshtml"
                                                          Write(Resources.InlineTexts.Material);

            
            #line default
            #line hidden
WriteLiteral("</option>\r\n                                        <option");

WriteLiteral(" value=\"frozen\"");

WriteLiteral(">");

            
            #line 60 "..\..\Areas\Survey\Views\AdvancedAnalytics\WordCloud.cshtml"
                                                        Write(Resources.InlineTexts.Frozen);

            
            #line default
            #line hidden
WriteLiteral("</option>\r\n                                        <option");

WriteLiteral(" value=\"spritedAway\"");

WriteLiteral(">");

            
            #line 61 "..\..\Areas\Survey\Views\AdvancedAnalytics\WordCloud.cshtml"
                                                              Write(Resources.InlineTexts.SpiritedAway);

            
            #line default
            #line hidden
WriteLiteral("</option>\r\n                                        <option");

WriteLiteral(" value=\"moonriseKingdom\"");

WriteLiteral(">");

            
            #line 62 "..\..\Areas\Survey\Views\AdvancedAnalytics\WordCloud.cshtml"
                                                                     Write(Resources.InlineTexts.MoonriseKingdom);

            
            #line default
            #line hidden
WriteLiteral("</option>\r\n                                        <option");

WriteLiteral(" value=\"Custom\"");

WriteLiteral(">");

            
            #line 63 "..\..\Areas\Survey\Views\AdvancedAnalytics\WordCloud.cshtml"
                                                        Write(Resources.InlineTexts.CustomTheme);

            
            #line default
            #line hidden
WriteLiteral("</option>\r\n                                    </select>\r\n                                </div>\r\n                                <div");

// Each of the three theme-section blocks pairs a readonly text box with a color picker. Both start
// at the same hex value and share one name. Because the names repeat, a form post would send two
// values for each of color1, color2 and color3.
WriteLiteral(" id=\"customColorTheme\"");

WriteLiteral(" class=\"color-theme\"");

WriteLiteral(">\r\n                                    <div");

WriteLiteral(" class=\"theme-section\"");

WriteLiteral(">\r\n                                        <input");

WriteLiteral(" type=\"text\"");

WriteLiteral(" readonly");

WriteLiteral(" id=\"color1Text\"");

WriteLiteral(" name=\"color1\"");

WriteLiteral(" value=\"#15465B\"");

WriteLiteral(" /><input");

WriteLiteral(" type=\"color\"");

WriteLiteral(" id=\"color1\"");

WriteLiteral(" name=\"color1\"");

WriteLiteral(" value=\"#15465B\"");

WriteLiteral(" />\r\n                                    </div>\r\n                                    <div");

WriteLiteral(" class=\"theme-section\"");

WriteLiteral(">\r\n                                        <input");

WriteLiteral(" type=\"text\"");

WriteLiteral(" readonly");

WriteLiteral(" id=\"color2Text\"");

WriteLiteral(" name=\"color2\"");

WriteLiteral(" value=\"#0B5677\"");

WriteLiteral(" /><input");

WriteLiteral(" type=\"color\"");

WriteLiteral(" id=\"color2\"");

WriteLiteral(" name=\"color2\"");

WriteLiteral(" value=\"#0B5677\"");

WriteLiteral(" />\r\n                                    </div>\r\n                                    <div");

WriteLiteral(" class=\"theme-section\"");

WriteLiteral(">\r\n                                        <input");

WriteLiteral(" type=\"text\"");

WriteLiteral(" readonly");

WriteLiteral(" id=\"color3Text\"");

WriteLiteral(" name=\"color3\"");

WriteLiteral(" value=\"#0076A9\"");

WriteLiteral(" /><input");

WriteLiteral(" type=\"color\"");

WriteLiteral(" id=\"color3\"");

WriteLiteral(" name=\"color3\"");

WriteLiteral(" value=\"#0076A9\"");

WriteLiteral(" />\r\n                                    </div>\r\n                                </div>\r\n                  " +
"              <div");

WriteLiteral(" class=\"font-section\"");

WriteLiteral(">\r\n                                    <span>");

            
            #line 77 "..\..\Areas\Survey\Views\AdvancedAnalytics\WordCloud.cshtml"
                                     Write(Resources.Labels.Font);

            
            #line default
            #line hidden
WriteLiteral("</span>\r\n                                    <select");

// As with the theme dropdown, no option is marked selected, so "Open Sans" shows first by default.
// Each option value is a font family name.
WriteLiteral(" class=\"select-dropdown\"");

WriteLiteral(" id=\"selectedFont\"");

WriteLiteral(" value=\"Open Sans\"");

WriteLiteral(">\r\n                                        <option");

WriteLiteral(" value=\"Open Sans\"");

WriteLiteral(">");

            
            #line 79 "..\..\Areas\Survey\Views\AdvancedAnalytics\WordCloud.cshtml"
                                                          Write(Resources.InlineTexts.OpenSans);

            
            #line default
            #line hidden
WriteLiteral("</option>\r\n                                        <option");

WriteLiteral(" value=\"Arial\"");

WriteLiteral(">");

            
            #line 80 "..\..\Areas\Survey\Views\AdvancedAnalytics\WordCloud.cshtml"
                                                    Write(Resources.InlineTexts.Arial);

            
            #line default
            #line hidden
WriteLiteral("</option>\r\n                                        <option");

WriteLiteral(" value=\"Georgia\"");

WriteLiteral(">");

            
            #line 81 "..\..\Areas\Survey\Views\AdvancedAnalytics\WordCloud.cshtml"
                                                      Write(Resources.InlineTexts.Georgia);

            
            #line default
            #line hidden
WriteLiteral("</option>\r\n                                        <option");

WriteLiteral(" value=\"Times new Roman\"");

WriteLiteral(">");

            
            #line 82 "..\..\Areas\Survey\Views\AdvancedAnalytics\WordCloud.cshtml"
                                                              Write(Resources.InlineTexts.TimesNewRoman);

            
            #line default
            #line hidden
WriteLiteral("</option>\r\n                                        <option");

WriteLiteral(" value=\"Courier New\"");

WriteLiteral(">");

            
            #line 83 "..\..\Areas\Survey\Views\AdvancedAnalytics\WordCloud.cshtml"
                                                           Write(Resources.InlineTexts.CourierNew);

            
            #line default
            #line hidden
WriteLiteral("</option>\r\n                                    </select>\r\n                                </div>\r\n    " +
"                        </div>\r\n\r\n                            <div");

WriteLiteral(" class=\"direction\"");

WriteLiteral(">\r\n                                <div");

WriteLiteral(" class=\"title-section\"");

WriteLiteral(">");

            
            #line 89 "..\..\Areas\Survey\Views\AdvancedAnalytics\WordCloud.cshtml"
                                               Write(Resources.InlineTexts.Direction);

            
            #line default
            #line hidden
WriteLiteral("</div>\r\n                                <hr />\r\n                                <div>\r\n        " +
"                            <input");

// The two direction checkboxes render unchecked and have no name attribute. A form post therefore
// never includes them, and their state is only reachable from script by id.
WriteLiteral(" type=\"checkbox\"");

WriteLiteral(" id=\"horizontalCheck\"");

WriteLiteral(" value=\"false\"");

WriteLiteral(" />");

            
            #line 92 "..\..\Areas\Survey\Views\AdvancedAnalytics\WordCloud.cshtml"
                                                                                      Write(Resources.InlineTexts.Horizontal);

            
            #line default
            #line hidden
WriteLiteral("\r\n                                    <input");

WriteLiteral(" class=\"vertical\"");

WriteLiteral(" type=\"checkbox\"");

WriteLiteral(" id=\"veriticalCheck\"");

WriteLiteral(" value=\"false\"");

WriteLiteral(" />");

            
            #line 93 "..\..\Areas\Survey\Views\AdvancedAnalytics\WordCloud.cshtml"
                                                                                       Write(Resources.InlineTexts.Vertical);

            
            #line default
            #line hidden
WriteLiteral("\r\n                                </div>\r\n                            </div>\r\n\r\n            " +
"                <div");

WriteLiteral(" class=\"word-settings\"");

WriteLiteral(">\r\n\r\n                                <div");

WriteLiteral(" class=\"title-section\"");

WriteLiteral(">");

            
            #line 99 "..\..\Areas\Survey\Views\AdvancedAnalytics\WordCloud.cshtml"
                                               Write(Resources.InlineTexts.WordSettings);

            
            #line default
            #line hidden
WriteLiteral("</div>\r\n                                <hr />\r\n                                <div");

WriteLiteral(" class=\"word-setting-config\"");

WriteLiteral(">\r\n                                    <span>");

            
            #line 101 "..\..\Areas\Survey\Views\AdvancedAnalytics\WordCloud.cshtml"
                                     Write(Resources.InlineTexts.WordCountLimit);

            
            #line default
            #line hidden
WriteLiteral("</span>\r\n                                    <input");

// min="1" makes the browser reject zero or negative numbers during validation. No value is
// rendered, so the field starts empty. The posted name is "wordlimit".
WriteLiteral(" type=\"number\"");

WriteLiteral(" min=\"1\"");

WriteLiteral(" id=\"wordCountLimit\"");

WriteLiteral(" name=\"wordlimit\"");

WriteLiteral(" />\r\n                                </div>\r\n\r\n\r\n                            </div>" +
"\r\n                            <div");

WriteLiteral(" class=\"stop-words\"");

WriteLiteral(">\r\n                                <div");

WriteLiteral(" class=\"title-section\"");

WriteLiteral(">");

            
            #line 107 "..\..\Areas\Survey\Views\AdvancedAnalytics\WordCloud.cshtml"
                                               Write(Resources.InlineTexts.StopWords);

            
            #line default
            #line hidden
WriteLiteral("\r\n                                <a");

WriteLiteral(" class=\"word-help-link\"");

// The href is computed at render time by SectionHelpers.GetPageActionHelpLink from the Html helper
// and a fixed page-action key. target="_blank" opens the help page in a new tab, so the dialog
// stays in place.
WriteAttribute("href", Tuple.Create(" href=\"", 7322), Tuple.Create("\"", 7410)
            
            #line 108 "..\..\Areas\Survey\Views\AdvancedAnalytics\WordCloud.cshtml"
, Tuple.Create(Tuple.Create("", 7329), Tuple.Create<System.Object, System.Int32>(SectionHelpers.GetPageActionHelpLink(Html, "Survey_Questionnaire_GetTextHighlightStopwords")
, 7329), false)
);

WriteLiteral(" target=\"_blank\"");

WriteLiteral(">\r\n                                    <i");

WriteLiteral(" class=\"fa fa-book\"");

WriteLiteral(" aria-hidden=\"true\"");

WriteLiteral("></i>\r\n");

WriteLiteral("                                    ");

            
            #line 110 "..\..\Areas\Survey\Views\AdvancedAnalytics\WordCloud.cshtml"
                               Write(Resources.InlineTexts.StopwordLibrary);

            
            #line default
            #line hidden
WriteLiteral("\r\n                                </a>\r\n                            </div>\r\n     " +
"                       <input");

// The stop-word text box has no name, so it is not posted with the form. It is reached by its id.
WriteLiteral(" class=\"stopword\"");

WriteLiteral(" id=\"stopword\"");

WriteLiteral(" type=\"text\"");

WriteLiteral(" />\r\n                            <div");

WriteLiteral(" class=\"word-container\"");

WriteLiteral(">\r\n                                <div");

// This container renders empty. Any stop-word entries shown in it are added after the page loads.
WriteLiteral(" id=\"wordsSection\"");

WriteLiteral(" class=\"stop-words-section\"");

WriteLiteral("></div>\r\n                            </div>\r\n                        </div>\r\n        " +
"            </div>\r\n                    <div");

WriteLiteral(" class=\"chart-section\"");

WriteLiteral(">\r\n                        <div");

// The chart area renders as an empty div with a fixed id, sized by the cover-full-h-w class. The
// drawing is added on the client side.
WriteLiteral(" id=\"wordCloudEdit\"");

WriteLiteral(" class=\"cover-full-h-w\"");

WriteLiteral("></div>\r\n                    </div>\r\n                </div>\r\n            </div>\r\n\r\n" +
"\r\n        </div>\r\n        </div>\r\n        <div");

WriteLiteral(" class=\"footer fixed\"");

WriteLiteral(">\r\n");

            
            #line 130 "..\..\Areas\Survey\Views\AdvancedAnalytics\WordCloud.cshtml"
            
            
            #line default
            #line hidden
            
            #line 130 "..\..\Areas\Survey\Views\AdvancedAnalytics\WordCloud.cshtml"
             // The Edit button is written only when the model allows dashboard changes. The Save
             // button and the Close link below are written in every case, so client code cannot
             // count on an element with id "editbutton".
             if (Model.CanModifyDashboard)
            {

            
            #line default
            #line hidden
WriteLiteral("                <input");

WriteLiteral(" type=\"button\"");

WriteLiteral(" id=\"editbutton\"");

WriteLiteral(" class=\"button primary button-createandedit\"");

WriteAttribute("value", Tuple.Create(" value=\"", 8418), Tuple.Create("\"", 8448)
            
            #line 132 "..\..\Areas\Survey\Views\AdvancedAnalytics\WordCloud.cshtml"
, Tuple.Create(Tuple.Create("", 8426), Tuple.Create<System.Object, System.Int32>(Resources.Labels.Edit
, 8426), false)
);

// Both footer buttons are type="button", not submit. Clicking them never posts the form by itself
// and only calls the named global functions.
WriteLiteral(" onclick=\"editWordCloud()\"");

WriteLiteral(" />\r\n");

            
            #line 133 "..\..\Areas\Survey\Views\AdvancedAnalytics\WordCloud.cshtml"
            }

            
            #line default
            #line hidden
WriteLiteral("            <input");

WriteLiteral(" type=\"button\"");

WriteLiteral(" id=\"savebutton\"");

WriteLiteral(" class=\"button primary button-createandedit\"");

WriteAttribute("value", Tuple.Create(" value=\"", 8587), Tuple.Create("\"", 8617)
            
            #line 135 "..\..\Areas\Survey\Views\AdvancedAnalytics\WordCloud.cshtml"
, Tuple.Create(Tuple.Create("", 8595), Tuple.Create<System.Object, System.Int32>(Resources.Labels.Save
, 8595), false)
);

// Saving goes through the global saveOrUpdateWordCloudConfig function, not a plain form submit.
WriteLiteral(" onclick=\"saveOrUpdateWordCloudConfig()\"");

WriteLiteral(" />\r\n            <span");

WriteLiteral(" id=\"closeButton\"");

WriteLiteral(" class=\"link-button button-cancel\"");

// This Close link calls the same global close as the header's close icon.
WriteLiteral(" onclick=\"modalDialog.close()\"");

WriteLiteral(">");

            
            #line 136 "..\..\Areas\Survey\Views\AdvancedAnalytics\WordCloud.cshtml"
                                                                                                                     Write(Resources.Labels.Close);

            
            #line default
            #line hidden
WriteLiteral("</span>\r\n        </div>\r\n    </div>\r\n");

            
            #line 138 "..\..\Areas\Survey\Views\AdvancedAnalytics\WordCloud.cshtml"
}

            
            #line default
            #line hidden
// The script block comes after the form's closing brace, so it sits outside the form. It declares
// a global resources object that any script loaded on the page can read for localized text.
WriteLiteral("<script");

WriteLiteral(" type=\"text/javascript\"");

WriteLiteral(">\r\n    var resources = {\r\n        \"Edit\": \"");

            
            #line 141 "..\..\Areas\Survey\Views\AdvancedAnalytics\WordCloud.cshtml"
                   // Html.Raw writes the Edit label without HTML encoding. The other entries use
                   // plain Write, which HTML-encodes. For example, a label "A & B" appears here as
                   // A & B but as A &amp; B in the other entries.
                   Write(Html.Raw(Resources.Labels.Edit));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n        \"WordCloud\": \"");

            
            #line 142 "..\..\Areas\Survey\Views\AdvancedAnalytics\WordCloud.cshtml"
                  Write(Resources.Labels.WordCloud);

            
            #line default
            #line hidden
WriteLiteral("\",\r\n        \"Cancel\": \"");

            
            #line 143 "..\..\Areas\Survey\Views\AdvancedAnalytics\WordCloud.cshtml"
                Write(Resources.Labels.Cancel);

            
            #line default
            #line hidden
WriteLiteral("\",\r\n        \"DirectionErrorMessage\": \"");

            
            #line 144 "..\..\Areas\Survey\Views\AdvancedAnalytics\WordCloud.cshtml"
                              // The two error-message entries hold localized text for direction
                              // and word-limit errors. Only the text is defined here, not when it
                              // is shown.
                              Write(Resources.ErrorMessages.DirectionErrorMessage);

            
            #line default
            #line hidden
WriteLiteral("\",\r\n        \"WordCountLimitErrorMessage\": \"");

            
            #line 145 "..\..\Areas\Survey\Views\AdvancedAnalytics\WordCloud.cshtml"
                                   Write(Resources.ErrorMessages.WordCountLimitErrorMessage);

            
            #line default
            #line hidden
WriteLiteral("\"\r\n    }\r\n</script>");

        }
    }
}
#pragma warning restore 1591
