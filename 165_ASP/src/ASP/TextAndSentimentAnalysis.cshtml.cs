#pragma warning disable 1591

namespace ASP
{
    #line hidden
    using System.Web.Helpers;
    using System.Web.Mvc;
    using System.Web.Mvc.Html;
    using System.Web.Optimization;
    using BlockTexts = Resources.BlockTexts;
    using ErrorMessages = Resources.ErrorMessages;
    using InlineTexts = Resources.InlineTexts;
    using Labels = Resources.Labels;
    using Titles = Resources.Titles;
    
    #line default
    #line hidden
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Areas/Survey/Views/AdvancedAnalytics/TextAndSentimentAnalysis.cshtml")]
    public class _Page_Areas_Survey_Views_AdvancedAnalytics_TextAndSentimentAnalysis_cshtml : System.Web.Mvc.WebViewPage<A4Survey.Areas.Survey.Models.AdvancedAnalyticsModels>
    {
        public _Page_Areas_Survey_Views_AdvancedAnalytics_TextAndSentimentAnalysis_cshtml()
        {
        }
        protected global_asax ApplicationInstance
        {
            get
            {
                return ((global_asax)(Context.ApplicationInstance));
            }
        }
        public override void Execute()
        {
            DefineSection("styles", () => {
WriteLiteral("\r\n");


WriteLiteral("    ");


            
            #line 3 "..\..\Areas\Survey\Views\AdvancedAnalytics\TextAndSentimentAnalysis.cshtml"
Write(Styles.Render("~/Content/Style/Survey/AdvancedAnalytics/css"));

            
            #line default
            #line hidden
WriteLiteral("\r\n");


WriteLiteral("    ");


            
            #line 4 "..\..\Areas\Survey\Views\AdvancedAnalytics\TextAndSentimentAnalysis.cshtml"
Write(Styles.Render("~/Content/Style/Survey/AdvancedAnalyticsCommon/css"));

            
            #line default
            #line hidden
WriteLiteral("\r\n");

});

WriteLiteral("\r\n");

DefineSection("scripts", () => {
WriteLiteral("\r\n");


WriteLiteral("    ");


            
            #line 40 "..\..\Areas\Survey\Views\AdvancedAnalytics\TextAndSentimentAnalysis.cshtml"
Write(Scripts.Render("~/bundles/plugins/unveil"));

            
            #line default
            #line hidden
WriteLiteral("\r\n    <script");

WriteLiteral(" src=\"//cdn.amcharts.com/lib/4/core.js\"");

WriteLiteral("></script>\r\n    <script");

WriteLiteral(" src=\"//cdn.amcharts.com/lib/4/charts.js\"");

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

WriteLiteral("></script>\r\n    <script");

WriteLiteral(" src=\"//www.amcharts.com/lib/4/lang/fr_FR.js\"");

WriteLiteral("></script>\r\n    <script");

WriteLiteral(" src=\"https://html2canvas.hertzen.com/dist/html2canvas.js\"");

WriteLiteral("></script>\r\n    <script");

WriteLiteral(" src=\"https://cdnjs.cloudflare.com/ajax/libs/jspdf/1.5.3/jspdf.min.js\"");

WriteLiteral("></script>\r\n\r\n    <script");

WriteLiteral(" type=\"text/javascript\"");

WriteLiteral(">\r\n        am4core.addLicense(\"AMCHARTS_LICENSE_KEY\");\r\n         var advancedAnalyticsModel = {\r\n " +
"            \"DefaultVariableId\": ");

            
            #line 55 "..\..\Areas\Survey\Views\AdvancedAnalytics\TextAndSentimentAnalysis.cshtml"
                          Write(Model.DefaultVariableId);

            
            #line default
            #line hidden
WriteLiteral("\r\n         };\r\n        var canCreateDashboards = ");

            
            #line 57 "..\..\Areas\Survey\Views\AdvancedAnalytics\TextAndSentimentAnalysis.cshtml"
                             Write(Json.Encode(Model.CanCreateDashboards));

            
            #line default
            #line hidden
WriteLiteral(";\r\n        var canViewDashboards = ");

            
            #line 58 "..\..\Areas\Survey\Views\AdvancedAnalytics\TextAndSentimentAnalysis.cshtml"
                            Write(Json.Encode(Model.CanViewDashboards));

            
            #line default
            #line hidden
WriteLiteral(";\r\n        var textAnalysisQuestionConfig = ");

            
            #line 59 "..\..\Areas\Survey\Views\AdvancedAnalytics\TextAndSentimentAnalysis.cshtml"
                                     Write(Html.Raw(Json.Encode(Model.TextAnalysisQuestionConfig)));

            
            #line default
            #line hidden
WriteLiteral(";\r\n    </script>\r\n");


WriteLiteral("    ");


            
            #line 61 "..\..\Areas\Survey\Views\AdvancedAnalytics\TextAndSentimentAnalysis.cshtml"
Write(Scripts.Render("~/bundles/survey/advancedAnalytics"));

            
            #line default
            #line hidden
WriteLiteral("\r\n");


WriteLiteral("    ");


            
            #line 62 "..\..\Areas\Survey\Views\AdvancedAnalytics\TextAndSentimentAnalysis.cshtml"
Write(Scripts.Render("~/bundles/survey/advancedAnalytics/advancedAnalyticsCommon"));

            
            #line default
            #line hidden
WriteLiteral("\r\n");

});

WriteLiteral("<div");

WriteLiteral(" id=\"main-header\"");

WriteLiteral(">\r\n");


WriteLiteral("    ");


            
            #line 8 "..\..\Areas\Survey\Views\AdvancedAnalytics\TextAndSentimentAnalysis.cshtml"
Write(Html.Partial("_MainHeader"));

            
            #line default
            #line hidden
WriteLiteral("\r\n    <div");

WriteLiteral(" class=\"toolbar\"");

WriteLiteral(">\r\n");

            
            #line 10 "..\..\Areas\Survey\Views\AdvancedAnalytics\TextAndSentimentAnalysis.cshtml"
              if (Model.SurveyIsActivated)
            {

            
            #line default
            #line hidden
WriteLiteral("        <section");

WriteLiteral(" id=\"onDemandUpdate\"");

WriteLiteral(" class=\"hide-action-events\"");

WriteLiteral(">\r\n            <div");

WriteLiteral(" class=\"button-group dropdown-container button-group-actions\"");

WriteLiteral(">\r\n                <div");

WriteLiteral(" class=\"button important refresh-button\"");

WriteLiteral(" onclick=\"refreshQuestion(this)\"");

WriteLiteral(">");

            
            #line 12 "..\..\Areas\Survey\Views\AdvancedAnalytics\TextAndSentimentAnalysis.cshtml"
                                                                                                 Write(Labels.Refresh);

            
            #line default
            #line hidden
WriteLiteral("</div>\r\n            </div>\r\n");

            
            #line 14 "..\..\Areas\Survey\Views\AdvancedAnalytics\TextAndSentimentAnalysis.cshtml"
              if (Model.CanCreateDashboards)
                {

            
            #line default
            #line hidden
WriteLiteral("                <div");

WriteLiteral(" class=\"button-group dropdown-container button-group-actions\"");

WriteLiteral(">                    \r\n                    <div");

WriteLiteral(" class=\"button important dropdown-toggle\"");

WriteLiteral(" onclick=\"onDemandUpdate(this)\"");

WriteLiteral(">");

                    
            #line 16 "..\..\Areas\Survey\Views\AdvancedAnalytics\TextAndSentimentAnalysis.cshtml"
                                                                                Write(Labels.Update);

            
            #line default
            #line hidden
WriteLiteral("</div>\r\n                </div>\r\n");

            
            #line 18 "..\..\Areas\Survey\Views\AdvancedAnalytics\TextAndSentimentAnalysis.cshtml"
                }

            
            #line default
            #line hidden
WriteLiteral("            <div");

WriteLiteral(" class=\"button-group dropdown-container h-newModuleMenu button-group-new\"");

WriteLiteral(">\r\n                <div");

WriteLiteral(" class=\"button primary export-button\"");

WriteLiteral(">");

                
            #line 20 "..\..\Areas\Survey\Views\AdvancedAnalytics\TextAndSentimentAnalysis.cshtml"
                                                                         Write(Labels.DashboardExport);

            
            #line default
            #line hidden
WriteLiteral(" <span");

WriteLiteral(" class=\"icon-right fa fa-caret-down\"");

WriteLiteral("></span></div>\r\n                <ul");

WriteLiteral(" class=\"dropdown-menu\"");

WriteLiteral(">\r\n                    <li");

WriteLiteral(" class=\"h-exportpng\"");

WriteLiteral("><a");

WriteLiteral(" href=\"#\"");

WriteLiteral(">");

                    
            #line 22 "..\..\Areas\Survey\Views\AdvancedAnalytics\TextAndSentimentAnalysis.cshtml"
                                                                        Write(Labels.PNG);

            
            #line default
            #line hidden
WriteLiteral("</a></li>\r\n                    <li");

WriteLiteral(" class=\"h-exportjpeg\"");

WriteLiteral("><a");

WriteLiteral(" href=\"#\"");

WriteLiteral(">");

                    
            #line 23 "..\..\Areas\Survey\Views\AdvancedAnalytics\TextAndSentimentAnalysis.cshtml"
                                                                         Write(Labels.JPEG);

            
            #line default
            #line hidden
WriteLiteral("</a></li>\r\n                    <li");

WriteLiteral(" class=\"h-exportpdf\"");

WriteLiteral("><a");

WriteLiteral(" href=\"#\"");

WriteLiteral(">");

                    
            #line 24 "..\..\Areas\Survey\Views\AdvancedAnalytics\TextAndSentimentAnalysis.cshtml"
                                                                        Write(Labels.PDF);

            
            #line default
            #line hidden
WriteLiteral("</a></li>\r\n                    <li");

WriteLiteral(" class=\"h-exportexcel\"");

WriteLiteral("><a");

WriteLiteral(" href=\"#\"");

WriteLiteral(">");

                    
            #line 25 "..\..\Areas\Survey\Views\AdvancedAnalytics\TextAndSentimentAnalysis.cshtml"
                                                                          Write(Labels.Excel);

            
            #line default
            #line hidden
WriteLiteral("</a></li>\r\n                </ul>\r\n            </div>\r\n        </section>\r\n");

            
            #line 28 "..\..\Areas\Survey\Views\AdvancedAnalytics\TextAndSentimentAnalysis.cshtml"
        }

            
            #line default
            #line hidden
WriteLiteral("    </div>\r\n</div>\r\n<div");

WriteLiteral(" class=\"text-analysis-content\"");

WriteLiteral(">\r\n");


WriteLiteral("    ");


            
            #line 31 "..\..\Areas\Survey\Views\AdvancedAnalytics\TextAndSentimentAnalysis.cshtml"
Write(Html.Partial("~/Areas/Survey/Views/Shared/Controls/_LoadingAnimation.cshtml"));

            
            #line default
            #line hidden
WriteLiteral("\r\n");

            
            #line 32 "..\..\Areas\Survey\Views\AdvancedAnalytics\TextAndSentimentAnalysis.cshtml"
    if (Model.SurveyIsActivated)
    {

            
            #line default
            #line hidden
WriteLiteral("        <div");

WriteLiteral(" id=\"renderWarningId\"");

WriteLiteral(">\r\n");

            
            #line 34 "..\..\Areas\Survey\Views\AdvancedAnalytics\TextAndSentimentAnalysis.cshtml"
            Html.RenderAction("VerifySurveyStatus");

            
            #line default
            #line hidden
WriteLiteral("\r\n        </div>\r\n");

            
            #line 36 "..\..\Areas\Survey\Views\AdvancedAnalytics\TextAndSentimentAnalysis.cshtml"
    }

            
            #line default
            #line hidden
WriteLiteral("    ");


            
            #line 37 "..\..\Areas\Survey\Views\AdvancedAnalytics\TextAndSentimentAnalysis.cshtml"
Write(Html.Partial("_AdvancedAnalyticsResult"));

            
            #line default
            #line hidden
WriteLiteral("\r\n</div>\r\n<script>\r\n    var createDashboardResources = {\r\n        \"CreateDashboardPermissionDenied\": \"");

            
            #line 67 "..\..\Areas\Survey\Views\AdvancedAnalytics\TextAndSentimentAnalysis.cshtml"
                                        Write(Html.Raw(ErrorMessages.CreateDashboardPermissionDenied));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n        \"NoPermissionForDashboardUpdate\": \"");

            
            #line 68 "..\..\Areas\Survey\Views\AdvancedAnalytics\TextAndSentimentAnalysis.cshtml"
                                       Write(Html.Raw(ErrorMessages.NoPermissionForDashboardUpdate));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n\r\n        \"CreateDashboard\": \"");

            
            #line 70 "..\..\Areas\Survey\Views\AdvancedAnalytics\TextAndSentimentAnalysis.cshtml"
                        Write(Html.Raw(Labels.CreateDashboard));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n        \"CreateDashboardConfirmation\": \"");

            
            #line 71 "..\..\Areas\Survey\Views\AdvancedAnalytics\TextAndSentimentAnalysis.cshtml"
                                     Write(Html.Raw(InlineTexts.CreateDashboardConfirmation));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n\r\n        \"CreateDashboardLimitReached\": \"");

            
            #line 73 "..\..\Areas\Survey\Views\AdvancedAnalytics\TextAndSentimentAnalysis.cshtml"
                                   Write(Html.Raw(ErrorMessages.CreateDashboardLimitReached));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n        \"DashboardRunningStatus\":\"");

            
            #line 74 "..\..\Areas\Survey\Views\AdvancedAnalytics\TextAndSentimentAnalysis.cshtml"
                              Write(Html.Raw(InlineTexts.DashboardRunningStatus));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n        \"QuestionHasNoResponses\": \"");

            
            #line 75 "..\..\Areas\Survey\Views\AdvancedAnalytics\TextAndSentimentAnalysis.cshtml"
                                Write(Html.Raw(ErrorMessages.QuestionHasNoResponses));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n        \"ErrorWhileUpdatingDashboard\": \"");

            
            #line 76 "..\..\Areas\Survey\Views\AdvancedAnalytics\TextAndSentimentAnalysis.cshtml"
                                    Write(Html.Raw(ErrorMessages.ErrorWhileUpdatingDashboard));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n        \"QuestionResponsesAnalysisInProgress\": \"");

            
            #line 77 "..\..\Areas\Survey\Views\AdvancedAnalytics\TextAndSentimentAnalysis.cshtml"
                                             Write(Html.Raw(ErrorMessages.QuestionResponsesAnalysisInProgress));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n        \"DashboardCreationAndRetryError\": \"");

            
            #line 78 "..\..\Areas\Survey\Views\AdvancedAnalytics\TextAndSentimentAnalysis.cshtml"
                                      Write(Html.Raw(ErrorMessages.DashboardCreationAndRetryError));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n        \"ErrorAnalysingTopicsNeedtoReenableAgain\" :\"");

            
            #line 79 "..\..\Areas\Survey\Views\AdvancedAnalytics\TextAndSentimentAnalysis.cshtml"
                                                Write(Html.Raw(ErrorMessages.ErrorAnalysingTopicsNeedtoReenableAgain));

            
            #line default
            #line hidden
WriteLiteral("\"\r\n    };\r\n\r\n    var viewDashboardResources = {\r\n        \"ViewDashboardPermissionDe" +
"nied\": \"");

            
            #line 83 "..\..\Areas\Survey\Views\AdvancedAnalytics\TextAndSentimentAnalysis.cshtml"
                                      Write(Html.Raw(ErrorMessages.ViewDashboardPermissionDenied));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n        \"DashboardUpdateAvailable\": \"");

            
            #line 84 "..\..\Areas\Survey\Views\AdvancedAnalytics\TextAndSentimentAnalysis.cshtml"
                                  Write(Html.Raw(InlineTexts.DashboardUpdateAvailable));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n        \"DashboardNoResponseUpdateStatus\": \"");

            
            #line 85 "..\..\Areas\Survey\Views\AdvancedAnalytics\TextAndSentimentAnalysis.cshtml"
                                       Write(Html.Raw(InlineTexts.DashboardNoResponseUpdateStatus));

            
            #line default
            #line hidden
WriteLiteral("\"\r\n    };\r\n\r\n    var localizableTexts = {\r\n        \"Yes\": \"");

            
            #line 89 "..\..\Areas\Survey\Views\AdvancedAnalytics\TextAndSentimentAnalysis.cshtml"
             Write(Html.Raw(Labels.Yes));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n        \"No\": \"");

            
            #line 90 "..\..\Areas\Survey\Views\AdvancedAnalytics\TextAndSentimentAnalysis.cshtml"
            Write(Html.Raw(Labels.No));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n        \"Name\": \"");

            
            #line 91 "..\..\Areas\Survey\Views\AdvancedAnalytics\TextAndSentimentAnalysis.cshtml"
              Write(Html.Raw(Labels.Name));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n        \"Save\": \"");

            
            #line 92 "..\..\Areas\Survey\Views\AdvancedAnalytics\TextAndSentimentAnalysis.cshtml"
             Write(Html.Raw(Labels.Save));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n        \"Cancel\": \"");

            
            #line 93 "..\..\Areas\Survey\Views\AdvancedAnalytics\TextAndSentimentAnalysis.cshtml"
               Write(Html.Raw(Labels.Cancel));

            
            #line default
            #line hidden
WriteLiteral("\"\r\n    };\r\n\r\n    var dashboardFilterLocalizableTexts = {\r\n            \"SaveFi" +
"lterTitle\": \"");

            
            #line 97 "..\..\Areas\Survey\Views\AdvancedAnalytics\TextAndSentimentAnalysis.cshtml"
                     Write(Html.Raw(Titles.SaveFilter));

            
            #line default
            #line hidden
WriteLiteral("\"\r\n    };\r\n\r\n    var confirmDeleteDashboardFilterResources = {\r\n            \"T" +
"itle\": \"");

            
            #line 101 "..\..\Areas\Survey\Views\AdvancedAnalytics\TextAndSentimentAnalysis.cshtml"
                  Write(Html.Raw(Titles.DeleteDashboardFilter));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"MessageFirstHalf\": \"");

            
            #line 102 "..\..\Areas\Survey\Views\AdvancedAnalytics\TextAndSentimentAnalysis.cshtml"
                               Write(Html.Raw(BlockTexts.DeleteDashboardCustomFilterMsgFirstHalf));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"MessageSecondHalf\": \"");

            
            #line 103 "..\..\Areas\Survey\Views\AdvancedAnalytics\TextAndSentimentAnalysis.cshtml"
                                Write(Html.Raw(BlockTexts.DeleteDashboardCustomFilterMsgSecondHalf));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"ConfirmButton\": \"");

            
            #line 104 "..\..\Areas\Survey\Views\AdvancedAnalytics\TextAndSentimentAnalysis.cshtml"
                         Write(Html.Raw(Labels.Delete));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"CheckBoxText\": \"");

            
            #line 105 "..\..\Areas\Survey\Views\AdvancedAnalytics\TextAndSentimentAnalysis.cshtml"
                          Write(Html.Raw(InlineTexts.DeleteDashboardCustomFilterCheckBoxMsg));

            
            #line default
            #line hidden
WriteLiteral("\"\r\n    };\r\n\r\n    var filterErrorsResources = {\r\n          \"FilterHasNoRespon" +
"ses\": \"");

            
            #line 109 "..\..\Areas\Survey\Views\AdvancedAnalytics\TextAndSentimentAnalysis.cshtml"
                                 Write(Html.Raw(ErrorMessages.FilterHasNoResponses));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n          \"EnterFilterName\": \"");

            
            #line 110 "..\..\Areas\Survey\Views\AdvancedAnalytics\TextAndSentimentAnalysis.cshtml"
                             Write(Html.Raw(ErrorMessages.EnterFilterName));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n          \"FilterAlreadyExists\": \"");

            
            #line 111 "..\..\Areas\Survey\Views\AdvancedAnalytics\TextAndSentimentAnalysis.cshtml"
                              Write(Html.Raw(ErrorMessages.FilterAlreadyExists));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n          \"FilterNameCreatedSuccessfully\": \"");

            
            #line 112 "..\..\Areas\Survey\Views\AdvancedAnalytics\TextAndSentimentAnalysis.cshtml"
                                        Write(Html.Raw(ErrorMessages.FilterNameCreatedSuccessfully));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n          \"FilterNameDeletedSuccessfully\": \"");

            
            #line 113 "..\..\Areas\Survey\Views\AdvancedAnalytics\TextAndSentimentAnalysis.cshtml"
                                        Write(Html.Raw(ErrorMessages.FilterNameDeletedSuccessfully));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n          \"FilterNameUpdatedSuccessfully\": \"");

            
            #line 114 "..\..\Areas\Survey\Views\AdvancedAnalytics\TextAndSentimentAnalysis.cshtml"
                                        Write(Html.Raw(ErrorMessages.FilterNameUpdatedSuccessfully));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n          \"SomethingWentWrong\": \"");

            
            #line 115 "..\..\Areas\Survey\Views\AdvancedAnalytics\TextAndSentimentAnalysis.cshtml"
                              Write(Html.Raw(ErrorMessages.SomethingWentWrong));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n          \"NoFilterConfigurationChosen\": \"");

            
            #line 116 "..\..\Areas\Survey\Views\AdvancedAnalytics\TextAndSentimentAnalysis.cshtml"
                                      Write(Html.Raw(ErrorMessages.NoFilterConfigurationChosen));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n          \"NoFilterSelected\": \"");

            
            #line 117 "..\..\Areas\Survey\Views\AdvancedAnalytics\TextAndSentimentAnalysis.cshtml"
                           Write(Html.Raw(ErrorMessages.NoFilterSelected));

            
            #line default
            #line hidden
WriteLiteral("\"\r\n    };\r\n</script>");
        }
    }
}
#pragma warning restore 1591
