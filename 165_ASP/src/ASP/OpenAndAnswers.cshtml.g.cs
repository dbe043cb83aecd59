#pragma warning disable 1591

namespace ASP {
    using System;
    using System.IO;
    using System.Web;
    using System.Web.Helpers;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Optimization;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.WebPages;
    
    #line 4 "..\..\Areas\Survey\Views\AdvancedAnalytics\OpenAndAnswers.cshtml"
    using Evsano.API.DTO.AdvancedAnalytics;
    
    #line default
    #line hidden
    
    #line 5 "..\..\Areas\Survey\Views\AdvancedAnalytics\OpenAndAnswers.cshtml"
    using Evsano.API.Enums;
    
    #line default
    #line hidden
    
    #line 7 "..\..\Areas\Survey\Views\AdvancedAnalytics\OpenAndAnswers.cshtml"
    using Resources;
    
    #line default
    #line hidden
    
    #line 9 "..\..\Areas\Survey\Views\AdvancedAnalytics\OpenAndAnswers.cshtml"
    using A4Survey.Helpers;
    
    #line default
    #line hidden
    
    [System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Areas/Survey/Views/AdvancedAnalytics/OpenAndAnswers.cshtml")]
    public class _Page_Areas_Survey_Views_AdvancedAnalytics_OpenAndAnswers_cshtml : System.Web.Mvc.WebViewPage<Evsano.API.DTO.AdvancedAnalytics.EditAdvancedAnalyticsModels> {
        public _Page_Areas_Survey_Views_AdvancedAnalytics_OpenAndAnswers_cshtml() {
        }
        protected global_asax ApplicationInstance {
            get {
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
        public override void Execute() {
WriteLiteral("\r\n");

    Layout = "~/Areas/Survey/Views/Shared/_LayoutDialog.cshtml";

WriteLiteral("\r\n\r\n");

DefineSection("styles", () => {

WriteLiteral("\r\n");

WriteLiteral("    ");


            
            #line 6 "..\..\Areas\Survey\Views\AdvancedAnalytics\OpenAndAnswers.cshtml"
       Write(Styles.Render("~/Content/Style/Survey/AdvancedAnalytics/css"));

            
            #line default
            #line hidden
WriteLiteral("\r\n");

});

WriteLiteral("\r\n");

DefineSection("scripts", () => {

WriteLiteral("\r\n");

WriteLiteral("    ");


            
            #line 10 "..\..\Areas\Survey\Views\AdvancedAnalytics\OpenAndAnswers.cshtml"
       Write(Scripts.Render("~/bundles/survey/advancedAnalytics"));

            
            #line default
            #line hidden
WriteLiteral("\r\n");

WriteLiteral("    ");


            
            #line 11 "..\..\Areas\Survey\Views\AdvancedAnalytics\OpenAndAnswers.cshtml"
       Write(Scripts.Render("~/bundles/plugins/unveil"));

            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n    <script");

WriteLiteral(" src=\"//cdn.amcharts.com/lib/4/core.js\"");

WriteLiteral("></script>\r\n    <script");

WriteLiteral(" src=\"//cdn.amcharts.com/lib/4/plugins/wordCloud.js\"");

WriteLiteral("></script>\r\n");

WriteLiteral("    ");


            
            #line 14 "..\..\Areas\Survey\Views\AdvancedAnalytics\OpenAndAnswers.cshtml"
Write(Html.RenderJavascriptEnumDetails<ResponseType>());

            
            #line default
            #line hidden
WriteLiteral("\r\n");

WriteLiteral("    ");


            
            #line 15 "..\..\Areas\Survey\Views\AdvancedAnalytics\OpenAndAnswers.cshtml"
Write(Html.RenderJavascriptEnum<ResponseType>());

            
            #line default
            #line hidden
WriteLiteral("\r\n");

});

WriteLiteral("\r\n");

using (Html.BeginForm()) {


            
            #line 19 "..\..\Areas\Survey\Views\AdvancedAnalytics\OpenAndAnswers.cshtml"
Write(Html.AntiForgeryToken());

            
            #line default
            #line hidden
WriteLiteral("    <div");

WriteLiteral(" class=\"modernEditor open-end-answers-editor\"");

WriteLiteral(">\r\n        <div");

WriteLiteral(" class=\"close-button\"");

WriteLiteral(" onclick=\"closeOpenEndAnswers()\"");

WriteLiteral(">\r\n            <i");

WriteLiteral(" class=\"fa fa-times\"");

WriteLiteral(" aria-hidden=\"true\"");

WriteLiteral("></i>\r\n        </div>\r\n        <div");

WriteLiteral(" class=\"header\"");

WriteLiteral(">\r\n            <div");

WriteLiteral(" class=\"title fullscreen-title\"");

WriteLiteral(" id=\"openEndAnswersHeader\"");

WriteLiteral(">");


                                                                        Write(Labels.OpenEndAnswers);

WriteLiteral("</div>\r\n        </div>\r\n        <div");

WriteLiteral(" class=\"content open-end-content\"");

WriteLiteral(">\r\n");

WriteLiteral("            ");


            
            #line 25 "..\..\Areas\Survey\Views\AdvancedAnalytics\OpenAndAnswers.cshtml"
       Write(Html.HiddenFor(x => x.ViewName, new { id = "typeId" }));

            
            #line default
            #line hidden
WriteLiteral("\r\n");

WriteLiteral("            ");


            
            #line 26 "..\..\Areas\Survey\Views\AdvancedAnalytics\OpenAndAnswers.cshtml"
       Write(Html.HiddenFor(x => x.VariableId, new { id = "variableId" }));

            
            #line default
            #line hidden
WriteLiteral("\r\n");

WriteLiteral("            ");


            
            #line 27 "..\..\Areas\Survey\Views\AdvancedAnalytics\OpenAndAnswers.cshtml"
       Write(Html.HiddenFor(x => x.TopicName, new { id = "topicName" }));

            
            #line default
            #line hidden
WriteLiteral("\r\n");

WriteLiteral("            ");


            
            #line 28 "..\..\Areas\Survey\Views\AdvancedAnalytics\OpenAndAnswers.cshtml"
       Write(Html.HiddenFor(x => x.HasEdit, new { id = "hasEdit" }));

            
            #line default
            #line hidden
WriteLiteral("\r\n");

WriteLiteral("            ");


            
            #line 29 "..\..\Areas\Survey\Views\AdvancedAnalytics\OpenAndAnswers.cshtml"
       Write(Html.HiddenFor(x => x.PositiveCount, new { id = "positiveCount" }));

            
            #line default
            #line hidden
WriteLiteral("\r\n");

WriteLiteral("            ");


            
            #line 30 "..\..\Areas\Survey\Views\AdvancedAnalytics\OpenAndAnswers.cshtml"
       Write(Html.HiddenFor(x => x.NegativeCount, new { id = "negativeCount" }));

            
            #line default
            #line hidden
WriteLiteral("\r\n");

WriteLiteral("            ");


            
            #line 31 "..\..\Areas\Survey\Views\AdvancedAnalytics\OpenAndAnswers.cshtml"
       Write(Html.HiddenFor(x => x.NeutralCount, new { id = "neutralCount" }));

            
            #line default
            #line hidden
WriteLiteral("\r\n");

WriteLiteral("            ");


            
            #line 32 "..\..\Areas\Survey\Views\AdvancedAnalytics\OpenAndAnswers.cshtml"
       Write(Html.HiddenFor(x => x.FilterAnalytics.SentimentType, new { id = "sentimentType" }));

            
            #line default
            #line hidden
WriteLiteral("\r\n");

WriteLiteral("            ");


            
            #line 33 "..\..\Areas\Survey\Views\AdvancedAnalytics\OpenAndAnswers.cshtml"
       Write(Html.HiddenFor(x => x.FilterAnalytics.FromDate, new { id = "fromDate" }));

            
            #line default
            #line hidden
WriteLiteral("\r\n");

WriteLiteral("            ");


            
            #line 34 "..\..\Areas\Survey\Views\AdvancedAnalytics\OpenAndAnswers.cshtml"
       Write(Html.HiddenFor(x => x.FilterAnalytics.ToDate, new { id = "toDate" }));

            
            #line default
            #line hidden
WriteLiteral("\r\n");

WriteLiteral("            ");


            
            #line 35 "..\..\Areas\Survey\Views\AdvancedAnalytics\OpenAndAnswers.cshtml"
       Write(Html.HiddenFor(x => x.FilterAnalytics.FilterAction, new { id = "filterAction" }));

            
            #line default
            #line hidden
WriteLiteral("\r\n");

WriteLiteral("            ");


            
            #line 36 "..\..\Areas\Survey\Views\AdvancedAnalytics\OpenAndAnswers.cshtml"
       Write(Html.HiddenFor(x => x.QuestionName, new { id = "questionName" }));

            
            #line default
            #line hidden
WriteLiteral("\r\n");

WriteLiteral("            ");


            
            #line 37 "..\..\Areas\Survey\Views\AdvancedAnalytics\OpenAndAnswers.cshtml"
       Write(Html.HiddenFor(x => x.QuestionId, new { id = "questionId" }));

            
            #line default
            #line hidden
WriteLiteral("\r\n");

WriteLiteral("            ");


            
            #line 38 "..\..\Areas\Survey\Views\AdvancedAnalytics\OpenAndAnswers.cshtml"
       Write(Html.HiddenFor(x => x.SentimentCategory, new { id = "sentimentCategory" }));

            
            #line default
            #line hidden
WriteLiteral("\r\n");

WriteLiteral("            ");


            
            #line 39 "..\..\Areas\Survey\Views\AdvancedAnalytics\OpenAndAnswers.cshtml"
       Write(Html.HiddenFor(x => x.ColorScheme, new { id = "colorScheme" }));

            
            #line default
            #line hidden
WriteLiteral("\r\n");

WriteLiteral("            ");


            
            #line 40 "..\..\Areas\Survey\Views\AdvancedAnalytics\OpenAndAnswers.cshtml"
       Write(Html.HiddenFor(x => x.CanModifyDashboard, new { id = "modifyDashboard" }));

            
            #line default
            #line hidden
WriteLiteral("\r\n");

WriteLiteral("            ");


            
            #line 41 "..\..\Areas\Survey\Views\AdvancedAnalytics\OpenAndAnswers.cshtml"
       Write(Html.HiddenFor(x => x.FilterAnalytics.ResponseFilterJSON, new { id = "responseFilterJSON" }));

            
            #line default
            #line hidden
WriteLiteral("\r\n            <input");

WriteLiteral(" type=\"hidden\"");

WriteLiteral(" id=\"sentimentChangeFlag\"");

WriteLiteral(" value=\"false\"");

WriteLiteral(" />\r\n            <div");

WriteLiteral(" id=\"fullscreen_openandanswers\"");

WriteLiteral(" class=\"open-end-answers cover-full-h-w\"");

WriteLiteral(">\r\n                <div");

WriteLiteral(" class=\"card no-border\"");

WriteLiteral(">\r\n                    <div");

WriteLiteral(" class=\"card-body height_inherit\"");

WriteLiteral(">\r\n                        <div");

WriteLiteral(" class=\"open-end-answers-quick-filter-bar d-flex\"");

WriteLiteral(">\r\n                            <div");

WriteLiteral(" class=\"quick-filter quick-filter-all selected fullscreen_open_and_answers\"");

WriteLiteral(">\r\n                                <div");

WriteLiteral(" class=\"count count-all\"");

WriteLiteral("></div>\r\n                                <label>");


                                                      Write(Labels.Total);

WriteLiteral("</label>\r\n                                <div");

WriteLiteral(" class=\"selection-indicator\"");

WriteLiteral("></div>\r\n                            </div>\r\n                            <div");

WriteLiteral(" class=\"quick-filter quick-filter-positive fullscreen_open_and_answers\"");

WriteLiteral(">\r\n                                <div");

WriteLiteral(" class=\"count count-positive\"");

WriteLiteral("></div>\r\n                                <label>");


                                                          Write(Labels.Positive);

WriteLiteral("</label>\r\n                                <div");

WriteLiteral(" class=\"selection-indicator\"");

WriteLiteral("></div>\r\n                            </div>\r\n                            <div");

WriteLiteral(" class=\"quick-filter quick-filter-neutral fullscreen_open_and_answers\"");

WriteLiteral(">\r\n                                <div");

WriteLiteral(" class=\"count count-neutral\"");

WriteLiteral("></div>\r\n                                <label>");


                                                         Write(Labels.Neutral);

WriteLiteral("</label>\r\n                                <div");

WriteLiteral(" class=\"selection-indicator\"");

WriteLiteral("></div>\r\n                            </div>\r\n                            <div");

WriteLiteral(" class=\"quick-filter quick-filter-negative fullscreen_open_and_answers\"");

WriteLiteral(">\r\n                                <div");

WriteLiteral(" class=\"count count-negative\"");

WriteLiteral("></div>\r\n                                <label>");


                                                          Write(Labels.Negative);

WriteLiteral("</label>\r\n                                <div");

WriteLiteral(" class=\"selection-indicator\"");

WriteLiteral("></div>\r\n                            </div>\r\n                        </div>\r\n                        <div");

WriteLiteral(" class=\"open-end-answers-table\"");

WriteLiteral(" id=\"mainTableOpenNAnswers\"");

WriteLiteral("></div>\r\n                    </div>\r\n                </div>\r\n            </div>\r\n        </div>\r\n        <div");

WriteLiteral(" class=\"footer fixed\"");

WriteLiteral(">\r\n");


            
            #line 68 "..\..\Areas\Survey\Views\AdvancedAnalytics\OpenAndAnswers.cshtml"
             if (Model.CanModifyDashboard)
            {

            
            #line default
            #line hidden
WriteLiteral("                <input");

WriteLiteral(" type=\"button\"");

WriteLiteral(" id=\"editOpenANdAnswers\"");

WriteLiteral(" class=\"button primary button-createandedit\"");

WriteLiteral(" title=\"Toggle Multi-Edit\"");

WriteAttribute("value", Tuple.Create(" value=\"", 4811), Tuple.Create("\"", 4841)
, Tuple.Create(Tuple.Create("", 4819), Tuple.Create<System.Object, System.Int32>(Resources.Labels.Edit
, 4819), false)
);

WriteLiteral(" onclick=\"editOpenAndAnswers()\"");

WriteLiteral(" />\r\n");

            
            #line 70 "..\..\Areas\Survey\Views\AdvancedAnalytics\OpenAndAnswers.cshtml"
            }

            
            #line default
            #line hidden
WriteLiteral("            <span");

WriteLiteral(" class=\"link-button button-cancel\"");

WriteLiteral(" onclick=\"closeOpenEndAnswers()\"");

WriteLiteral(">");


                                                                      Write(Labels.Close);

WriteLiteral("</span>\r\n        </div>\r\n    </div>\r\n");


}

WriteLiteral("<script");

WriteLiteral(" type=\"text/javascript\"");

WriteLiteral(">\r\n    var resources = {\r\n        \"Positive\": \"");


                  Write(Html.Raw(Labels.Positive));

WriteLiteral("\",\r\n        \"Negative\": \"");


                  Write(Html.Raw(Labels.Negative));

WriteLiteral("\",\r\n        \"Neutral\": \"");


                 Write(Html.Raw(Labels.Neutral));

WriteLiteral("\",\r\n        \"Total\": \"");


               Write(Html.Raw(Labels.Total));

WriteLiteral("\",\r\n        \"Comments\": \"");


                  Write(Html.Raw(Labels.Comments));

WriteLiteral("\",\r\n        \"Sentiment\": \"");


                   Write(Html.Raw(Labels.Sentiment));

WriteLiteral("\",\r\n        \"SearchOpenEndQuestions\": \"");


                               Write(Html.Raw(Labels.SearchOpenEnd));

WriteLiteral("\",\r\n        \"ModifySentiment\": \"");


                                 Write(Html.Raw(InlineTexts.ModifySentiment));

WriteLiteral("\",\r\n        \"EmptySentiment\":\"");


                              Write(Html.Raw(ErrorMessages.EmptySentiment));

WriteLiteral("\",\r\n        \"EditOpenEndAnswersTitle\":\"");


                                Write(Html.Raw(Labels.Edit));

WriteLiteral(" ");


                                                     Write(Html.Raw(Labels.OpenEndAnswers));

WriteLiteral("\"\r\n    };\r\n\r\n</script>");

        }
    }
}
#pragma warning restore 1591
