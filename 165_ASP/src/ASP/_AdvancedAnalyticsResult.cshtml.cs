namespace ASP {
    using System;
    using System.IO;
    using System.Web;
    using System.Web.UI;
    using A4Survey.Areas.Survey.Models;
    using A4Survey.Helpers;
    using A4Survey.StateManagement;
    using A4Survey;
    using Evsano.API;
    using Evsano.API.Enums;
    using Newtonsoft.Json;
    using Resources;
    
    #line 1 "..\..\Areas\Survey\Views\AdvancedAnalytics\_AdvancedAnalyticsResult.cshtml"
    
    #line default
    #line hidden
    using System.Web.Helpers;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Routing;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "4.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Areas/Survey/Views/AdvancedAnalytics/_AdvancedAnalyticsResult.cshtml")]
    public class _Page_Areas_Survey_Views_AdvancedAnalytics__AdvancedAnalyticsResult_cshtml : System.Web.Mvc.WebViewPage<A4Survey.Areas.Survey.Models.AdvancedAnalyticsModels> {

        public _Page_Areas_Survey_Views_AdvancedAnalytics__AdvancedAnalyticsResult_cshtml() {
        }
        protected global_asax ApplicationInstance {
            get {
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
        public override void Execute() {
WriteLiteral("\r\n<div");

WriteLiteral(" class=\"analyze-resultsDashboard\"");

WriteLiteral(">\r\n");

            
            #line 4 "..\..\Areas\Survey\Views\AdvancedAnalytics\_AdvancedAnalyticsResult.cshtml"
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

WriteLiteral("></i>\r\n            </div>\r\n        </div>\r\n        <input");

WriteLiteral(" type=\"hidden\"");

WriteLiteral(" id=\"hdnFilterId\"");

WriteLiteral(" />\r\n        <div");

WriteLiteral(" class=\"filter-configuration hideCollapsePanel\"");

WriteLiteral(">\r\n            <div");

WriteLiteral(" class=\"filterTopText\"");

WriteLiteral(">\r\n                <span");

WriteLiteral(" class=\"dashboardText\"");

WriteLiteral(">");

            
            #line 20 "..\..\Areas\Survey\Views\AdvancedAnalytics\_AdvancedAnalyticsResult.cshtml"
                                                 Write(Resources.Labels.DashboardFilter);

            
            #line default
            #line hidden
WriteLiteral("</span>\r\n                <i");

WriteLiteral(" class=\"fa fa-angle-double-left pull-right closeFilterPanel\"");

WriteLiteral(" aria-hidden=\"true\"");

WriteLiteral("></i>\r\n            </div>\r\n\r\n            <div");

WriteLiteral(" class=\"filterContent\"");

WriteLiteral(">\r\n");

WriteLiteral("                ");

            
            #line 23 "..\..\Areas\Survey\Views\AdvancedAnalytics\_AdvancedAnalyticsResult.cshtml"
           Write(Html.Partial("Controls/_DashboardFilterChoser"));

            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n");

WriteLiteral("                ");

            
            #line 25 "..\..\Areas\Survey\Views\AdvancedAnalytics\_AdvancedAnalyticsResult.cshtml"
           Write(Html.Partial("Controls/_DashboardFilterSentimentType", new AdvancedFiltersModel{ DashboardType = DashboardTypeEnum.TextAnalysis}));

            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n");

WriteLiteral("                ");

            
            #line 27 "..\..\Areas\Survey\Views\AdvancedAnalytics\_AdvancedAnalyticsResult.cshtml"
           Write(Html.Partial("Controls/_DashboardLastActivity"));

            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n");

WriteLiteral("                ");

            
            #line 29 "..\..\Areas\Survey\Views\AdvancedAnalytics\_AdvancedAnalyticsResult.cshtml"
           Write(Html.Partial("Controls/_DashboardSurveyData", new AdvancedFiltersModel{Filter = Model.Filter}));

            
            #line default
            #line hidden
WriteLiteral("\r\n            </div>\r\n\r\n");

WriteLiteral("            ");

            
            #line 32 "..\..\Areas\Survey\Views\AdvancedAnalytics\_AdvancedAnalyticsResult.cshtml"
       Write(Html.Partial("Controls/_DashboardFilterFooter"));

            
            #line default
            #line hidden
WriteLiteral("\r\n        </div>\r\n");

WriteLiteral("        <div");

WriteLiteral(" class=\"configuration showQuestionPanel\"");

WriteLiteral(">\r\n            <div");

WriteLiteral(" class=\"v-configurationDashboard\"");

WriteLiteral(" hidden>\r\n");

WriteLiteral("                ");

            
            #line 36 "..\..\Areas\Survey\Views\AdvancedAnalytics\_AdvancedAnalyticsResult.cshtml"
           Write(Html.HiddenFor(m => m.ReportConfigurationId));

            
            #line default
            #line hidden
WriteLiteral("\r\n");

WriteLiteral("                ");

            
            #line 37 "..\..\Areas\Survey\Views\AdvancedAnalytics\_AdvancedAnalyticsResult.cshtml"
           Write(Html.HiddenFor(m => m.Language));

            
            #line default
            #line hidden
WriteLiteral("\r\n");

WriteLiteral("                ");

            
            #line 38 "..\..\Areas\Survey\Views\AdvancedAnalytics\_AdvancedAnalyticsResult.cshtml"
           Write(Html.HiddenFor(m => m.SurveyLanguages));

            
            #line default
            #line hidden
WriteLiteral("\r\n                <input");

WriteLiteral(" type=\"hidden\"");

WriteAttribute("value", Tuple.Create(" value=\"", 1872), Tuple.Create("\"", 1938)
, Tuple.Create(Tuple.Create("", 1880), Tuple.Create<System.Object, System.Int32>(A4Survey.StateManagement.Context.Current.Session.Language
, 1880), false)
);

WriteLiteral(" id=\"userLanguage\"");

WriteLiteral(" />\r\n            </div>\r\n            <div");

WriteLiteral(" class=\"results-header no-print\"");

WriteLiteral(" hidden>\r\n                <div");

WriteLiteral(" class=\"studyLanguage\"");

WriteLiteral(">\r\n                    <span>");

            
            #line 42 "..\..\Areas\Survey\Views\AdvancedAnalytics\_AdvancedAnalyticsResult.cshtml"
                     Write(Resources.Labels.StudyLanguage);

            
            #line default
            #line hidden
WriteLiteral("</span>\r\n");

WriteLiteral("                    ");

            
            #line 43 "..\..\Areas\Survey\Views\AdvancedAnalytics\_AdvancedAnalyticsResult.cshtml"
               Write(Html.DropDownListFor(model => model.Language, Model.AvailableLanguages, new { @class="h-changeDisplayLanguage"}));

            
            #line default
            #line hidden
WriteLiteral("\r\n                </div>\r\n            </div>\r\n            <div");

WriteLiteral(" class=\"questionNavigator h-questionNavigatorDashboard no-print\"");

WriteLiteral(" id=\"question-navigator-advanced-analytics\"");

WriteLiteral(">\r\n                <div");

WriteLiteral(" class=\"selector\"");

WriteLiteral(">\r\n                    <div");

WriteLiteral(" class=\"h-questionNavigatorDashboard-table\"");

WriteLiteral("></div>\r\n                </div>\r\n                <div");

WriteLiteral(" class=\"backToTop h-backToTop\"");

WriteLiteral(">");

            
            #line 48 "..\..\Areas\Survey\Views\AdvancedAnalytics\_AdvancedAnalyticsResult.cshtml"
                                                 Write(Resources.Labels.BackToTop);

            
            #line default
            #line hidden
WriteLiteral("</div>\r\n            </div>\r\n        </div>\r\n");

WriteLiteral("        <div");

WriteLiteral(" class=\"dashboard\"");

WriteLiteral(">\r\n            <div");

WriteLiteral(" id=\"initialInstructions\"");

WriteLiteral(">\r\n                <div");

WriteLiteral(" class=\"instructions\"");

WriteLiteral("> ");

            
            #line 51 "..\..\Areas\Survey\Views\AdvancedAnalytics\_AdvancedAnalyticsResult.cshtml"
                                 Write(Resources.Labels.SelectQuestionToAnalyze);

            
            #line default
            #line hidden
WriteLiteral("</div>\r\n            </div>\r\n");

WriteLiteral("            ");

            
            #line 53 "..\..\Areas\Survey\Views\AdvancedAnalytics\_AdvancedAnalyticsResult.cshtml"
       Write(Html.Partial("_Dashboard"));

            
            #line default
            #line hidden
WriteLiteral("\r\n        </div>\r\n");

            
            #line 55 "..\..\Areas\Survey\Views\AdvancedAnalytics\_AdvancedAnalyticsResult.cshtml"
    }
    else
    {

            
            #line default
            #line hidden
WriteLiteral("        <div");

WriteLiteral(" class=\"activate-survey-container\"");

WriteLiteral(">\r\n            <div");

WriteLiteral(" class=\"emptyPage\"");

WriteLiteral(">\r\n                <div>");

            
            #line 59 "..\..\Areas\Survey\Views\AdvancedAnalytics\_AdvancedAnalyticsResult.cshtml"
                Write(Resources.BlockTexts.SurveyNotActivatedAnalyze);

            
            #line default
            #line hidden
WriteLiteral("</div>\r\n                <div>\r\n");

            
            #line 61 "..\..\Areas\Survey\Views\AdvancedAnalytics\_AdvancedAnalyticsResult.cshtml"
                    
            
            #line default
            #line hidden
            
            #line 61 "..\..\Areas\Survey\Views\AdvancedAnalytics\_AdvancedAnalyticsResult.cshtml"
                     if (Model.CanModifyStatus)
                    {

            
            #line default
            #line hidden
WriteLiteral("                        <a");

WriteLiteral(" class=\"dashboard-activate-survey button primary\"");

WriteLiteral(">");

            
            #line 62 "..\..\Areas\Survey\Views\AdvancedAnalytics\_AdvancedAnalyticsResult.cshtml"
                                                                                 Write(Resources.Labels.Activate);

            
            #line default
            #line hidden
WriteLiteral("</a>\r\n");

            
            #line 63 "..\..\Areas\Survey\Views\AdvancedAnalytics\_AdvancedAnalyticsResult.cshtml"
                    }

            
            #line default
            #line hidden
WriteLiteral("                </div>\r\n            </div>\r\n            <div");

WriteLiteral(" class=\"help-container\"");

WriteLiteral(">\r\n                <a");

WriteAttribute("href", Tuple.Create(" href=\"", 3483), Tuple.Create("\"", 3574)
            
            #line 65 "..\..\Areas\Survey\Views\AdvancedAnalytics\_AdvancedAnalyticsResult.cshtml"
, Tuple.Create(Tuple.Create("", 3490), Tuple.Create<System.Object, System.Int32>(A4Survey.Helpers.SectionHelpers.GetPageActionHelpLink(Html, "Survey_AdvancedAnalytics_TextAndSentimentAnalysis")
, 3490), false)
);

WriteLiteral(" target=\"_blank\"");

WriteLiteral(">");

            
            #line 65 "..\..\Areas\Survey\Views\AdvancedAnalytics\_AdvancedAnalyticsResult.cshtml"
                                                                                                                                                                             Write(Html.Raw(Resources.InlineTexts.HelpLearnAnalyze));

            
            #line default
            #line hidden
WriteLiteral("</a>\r\n            </div>\r\n        </div>\r\n");

            
            #line 68 "..\..\Areas\Survey\Views\AdvancedAnalytics\_AdvancedAnalyticsResult.cshtml"
    }

            
            #line default
            #line hidden
WriteLiteral("</div>\r\n\r\n<script");

WriteLiteral(" type=\"text/javascript\"");

WriteLiteral(">\r\n    var resources = {\r\n        \"Answer\": \"");

            
            #line 72 "..\..\Areas\Survey\Views\AdvancedAnalytics\_AdvancedAnalyticsResult.cshtml"
             Write(Resources.Labels.Answer);

            
            #line default
            #line hidden
WriteLiteral("\",\r\n        \"Frequency\": \"");

            
            #line 73 "..\..\Areas\Survey\Views\AdvancedAnalytics\_AdvancedAnalyticsResult.cshtml"
                Write(Resources.Labels.Frequency);

            
            #line default
            #line hidden
WriteLiteral("\",\r\n        \"Percentage\": \"");

            
            #line 74 "..\..\Areas\Survey\Views\AdvancedAnalytics\_AdvancedAnalyticsResult.cshtml"
                 Write(Resources.Labels.Percentage);

            
            #line default
            #line hidden
WriteLiteral("\",\r\n        \"CumulativePercentage\": \"");

            
            #line 75 "..\..\Areas\Survey\Views\AdvancedAnalytics\_AdvancedAnalyticsResult.cshtml"
                             Write(Resources.Labels.CumulativePercentage);

            
            #line default
            #line hidden
WriteLiteral("\",\r\n        \"Total\": \"");

            
            #line 76 "..\..\Areas\Survey\Views\AdvancedAnalytics\_AdvancedAnalyticsResult.cshtml"
              Write(Resources.Labels.Total);

            
            #line default
            #line hidden
WriteLiteral("\",\r\n        \"CasesPercent\": \"");

            
            #line 77 "..\..\Areas\Survey\Views\AdvancedAnalytics\_AdvancedAnalyticsResult.cshtml"
                      Write(Resources.Labels.CasesPercent);

            
            #line default
            #line hidden
WriteLiteral("\",\r\n        \"ResponsesPercent\": \"");

            
            #line 78 "..\..\Areas\Survey\Views\AdvancedAnalytics\_AdvancedAnalyticsResult.cshtml"
                         Write(Resources.Labels.ResponsesPercent);

            
            #line default
            #line hidden
WriteLiteral("\",\r\n        \"Loading\": \"");

            
            #line 79 "..\..\Areas\Survey\Views\AdvancedAnalytics\_AdvancedAnalyticsResult.cshtml"
              Write(Resources.Labels.Loading);

            
            #line default
            #line hidden
WriteLiteral("\",\r\n        \"Position\": \"");

            
            #line 80 "..\..\Areas\Survey\Views\AdvancedAnalytics\_AdvancedAnalyticsResult.cshtml"
                Write(Resources.Labels.Position);

            
            #line default
            #line hidden
WriteLiteral("\",\r\n        \"Element\": \"");

            
            #line 81 "..\..\Areas\Survey\Views\AdvancedAnalytics\_AdvancedAnalyticsResult.cshtml"
               Write(Resources.Labels.Element);

            
            #line default
            #line hidden
WriteLiteral("\",\r\n        \"AverageRanking\": \"");

            
            #line 82 "..\..\Areas\Survey\Views\AdvancedAnalytics\_AdvancedAnalyticsResult.cshtml"
                      Write(Resources.Labels.AverageRanking);

            
            #line default
            #line hidden
WriteLiteral("\",\r\n        \"NoActiveFilter\": \"");

            
            #line 83 "..\..\Areas\Survey\Views\AdvancedAnalytics\_AdvancedAnalyticsResult.cshtml"
                      Write(Resources.Labels.NoActiveFilter);

            
            #line default
            #line hidden
WriteLiteral("\",\r\n        \"Active\": \"");

            
            #line 84 "..\..\Areas\Survey\Views\AdvancedAnalytics\_AdvancedAnalyticsResult.cshtml"
             Write(Resources.Labels.Active);

            
            #line default
            #line hidden
WriteLiteral("\",\r\n        \"HideQuestionNavigator\": \"");

            
            #line 85 "..\..\Areas\Survey\Views\AdvancedAnalytics\_AdvancedAnalyticsResult.cshtml"
                              Write(Resources.Labels.HideQuestionNavigator);

            
            #line default
            #line hidden
WriteLiteral("\",\r\n        \"ShowQuestionNavigator\": \"");

            
            #line 86 "..\..\Areas\Survey\Views\AdvancedAnalytics\_AdvancedAnalyticsResult.cshtml"
                              Write(Resources.Labels.ShowQuestionNavigator);

            
            #line default
            #line hidden
WriteLiteral("\",\r\n        \"Rank\": \"");

            
            #line 87 "..\..\Areas\Survey\Views\AdvancedAnalytics\_AdvancedAnalyticsResult.cshtml"
             Write(Resources.Labels.Rank);

            
            #line default
            #line hidden
WriteLiteral("\",\r\n        \"Choice\": \"");

            
            #line 88 "..\..\Areas\Survey\Views\AdvancedAnalytics\_AdvancedAnalyticsResult.cshtml"
               Write(Resources.Labels.Choice);

            
            #line default
            #line hidden
WriteLiteral("\",\r\n        \"NbOfResponses\": \"");

            
            #line 89 "..\..\Areas\Survey\Views\AdvancedAnalytics\_AdvancedAnalyticsResult.cshtml"
                     Write(Resources.Labels.NbOfResponses);

            
            #line default
            #line hidden
WriteLiteral("\",\r\n        \"SearchQuestions\": \"");

            
            #line 90 "..\..\Areas\Survey\Views\AdvancedAnalytics\_AdvancedAnalyticsResult.cshtml"
                       Write(Html.Raw(Resources.Labels.SearchQuestions));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n        \"SearchOpenEndQuestions\": \"");

            
            #line 91 "..\..\Areas\Survey\Views\AdvancedAnalytics\_AdvancedAnalyticsResult.cshtml"
                           Write(Html.Raw(Resources.Labels.SearchOpenEnd));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n        \"ExportPNGHeader\": \"");

            
            #line 92 "..\..\Areas\Survey\Views\AdvancedAnalytics\_AdvancedAnalyticsResult.cshtml"
                        Write(Html.Raw(Resources.Labels.ExportPNGHeader));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n        \"ExportPNGDescription\": \"");

            
            #line 93 "..\..\Areas\Survey\Views\AdvancedAnalytics\_AdvancedAnalyticsResult.cshtml"
                            Write(Html.Raw(Resources.InlineTexts.ExportPNGDescription));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n        \"ExportJPEGHeader\": \"");

            
            #line 94 "..\..\Areas\Survey\Views\AdvancedAnalytics\_AdvancedAnalyticsResult.cshtml"
                         Write(Html.Raw(Resources.Labels.ExportJPEGHeader));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n        \"ExportJPEGDescription\": \"");

            
            #line 95 "..\..\Areas\Survey\Views\AdvancedAnalytics\_AdvancedAnalyticsResult.cshtml"
                             Write(Html.Raw(Resources.InlineTexts.ExportJPEGDescription));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n        \"ExportPDFHeader\": \"");

            
            #line 96 "..\..\Areas\Survey\Views\AdvancedAnalytics\_AdvancedAnalyticsResult.cshtml"
                        Write(Html.Raw(Resources.Labels.ExportPDFHeader));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n        \"ExportPDFDescription\": \"");

            
            #line 97 "..\..\Areas\Survey\Views\AdvancedAnalytics\_AdvancedAnalyticsResult.cshtml"
                            Write(Html.Raw(Resources.InlineTexts.ExportPDFDescription));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n        \"ExportExcelHeader\": \"");

            
            #line 98 "..\..\Areas\Survey\Views\AdvancedAnalytics\_AdvancedAnalyticsResult.cshtml"
                          Write(Html.Raw(Resources.Labels.ExportExcelHeader));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n        \"ExportExcelDescription\": \"");

            
            #line 99 "..\..\Areas\Survey\Views\AdvancedAnalytics\_AdvancedAnalyticsResult.cshtml"
                              Write(Html.Raw(Resources.InlineTexts.ExportExcelDescription));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n        \"Confirm\": \"");

            
            #line 100 "..\..\Areas\Survey\Views\AdvancedAnalytics\_AdvancedAnalyticsResult.cshtml"
               Write(Html.Raw(Resources.Labels.Confirm));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n        \"ExportExcelLoadText\": \"");

            
            #line 101 "..\..\Areas\Survey\Views\AdvancedAnalytics\_AdvancedAnalyticsResult.cshtml"
                           Write(Html.Raw(Resources.InlineTexts.ExportExcelLoadText));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n        \"ExportImageLoadText\": \"");

            
            #line 102 "..\..\Areas\Survey\Views\AdvancedAnalytics\_AdvancedAnalyticsResult.cshtml"
                            Write(Html.Raw(Resources.InlineTexts.ExportImageLoadText));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n        \"CreateDashboard\": \"");

            
            #line 103 "..\..\Areas\Survey\Views\AdvancedAnalytics\_AdvancedAnalyticsResult.cshtml"
                        Write(Html.Raw(Resources.InlineTexts.CreateDashboard));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n        \"LoadDashboard\": \"");

            
            #line 104 "..\..\Areas\Survey\Views\AdvancedAnalytics\_AdvancedAnalyticsResult.cshtml"
                        Write(Html.Raw(Resources.InlineTexts.LoadDashboard));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n        \"UpdateDashboard\": \"");

            
            #line 105 "..\..\Areas\Survey\Views\AdvancedAnalytics\_AdvancedAnalyticsResult.cshtml"
                        Write(Html.Raw(Resources.InlineTexts.UpdateDashboard));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n        \"NoDataDescription\" :  \"");

            
            #line 106 "..\..\Areas\Survey\Views\AdvancedAnalytics\_AdvancedAnalyticsResult.cshtml"
                            Write(Html.Raw(Resources.InlineTexts.NoDataDescription));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n        \"InsufficientData\" :  \"");

            
            #line 107 "..\..\Areas\Survey\Views\AdvancedAnalytics\_AdvancedAnalyticsResult.cshtml"
                            Write(Html.Raw(Resources.Labels.InsufficientData));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n        \"DashboardSuccess\": \"");

            
            #line 108 "..\..\Areas\Survey\Views\AdvancedAnalytics\_AdvancedAnalyticsResult.cshtml"
                         Write(Html.Raw(Resources.InlineTexts.DashboardSuccess));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n        \"UpdateDashboardDescription\": \"");

            
            #line 109 "..\..\Areas\Survey\Views\AdvancedAnalytics\_AdvancedAnalyticsResult.cshtml"
                                  Write(Html.Raw(Resources.InlineTexts.UpdateDashboardDescription));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n        \"UpdateDashboardHeader\": \"");

            
            #line 110 "..\..\Areas\Survey\Views\AdvancedAnalytics\_AdvancedAnalyticsResult.cshtml"
                               Write(Html.Raw(Resources.Labels.UpdateDashboardHeader));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n        \"Positive\": \"");

            
            #line 111 "..\..\Areas\Survey\Views\AdvancedAnalytics\_AdvancedAnalyticsResult.cshtml"
             Write(Html.Raw(Resources.Labels.Positive));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n        \"Negative\": \"");

            
            #line 112 "..\..\Areas\Survey\Views\AdvancedAnalytics\_AdvancedAnalyticsResult.cshtml"
             Write(Html.Raw(Resources.Labels.Negative));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n        \"Neutral\": \"");

            
            #line 113 "..\..\Areas\Survey\Views\AdvancedAnalytics\_AdvancedAnalyticsResult.cshtml"
             Write(Html.Raw(Resources.Labels.Neutral));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n        \"AllSentiments\": \"");

            
            #line 114 "..\..\Areas\Survey\Views\AdvancedAnalytics\_AdvancedAnalyticsResult.cshtml"
                    Write(Html.Raw(Resources.Labels.AllSentiments));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n        \"UpdateDashboardNoDataAlert\": \"");

            
            #line 115 "..\..\Areas\Survey\Views\AdvancedAnalytics\_AdvancedAnalyticsResult.cshtml"
                                  Write(Html.Raw(Resources.InlineTexts.UpdateDashboardNoDataAlert));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n        \"Popular\": \"");

            
            #line 116 "..\..\Areas\Survey\Views\AdvancedAnalytics\_AdvancedAnalyticsResult.cshtml"
              Write(Html.Raw(Resources.Labels.Popular));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n        \"Frequent\": \"");

            
            #line 117 "..\..\Areas\Survey\Views\AdvancedAnalytics\_AdvancedAnalyticsResult.cshtml"
               Write(Html.Raw(Resources.Labels.Frequent));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n        \"Common\": \"");

            
            #line 118 "..\..\Areas\Survey\Views\AdvancedAnalytics\_AdvancedAnalyticsResult.cshtml"
              Write(Html.Raw(Resources.Labels.Common));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n        \"Rare\": \"");

            
            #line 119 "..\..\Areas\Survey\Views\AdvancedAnalytics\_AdvancedAnalyticsResult.cshtml"
             Write(Html.Raw(Resources.Labels.Rare));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n        \"Updated\": \"");

            
            #line 120 "..\..\Areas\Survey\Views\AdvancedAnalytics\_AdvancedAnalyticsResult.cshtml"
               Write(Html.Raw(Resources.Labels.Updated));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n        \"Total\": \"");

            
            #line 121 "..\..\Areas\Survey\Views\AdvancedAnalytics\_AdvancedAnalyticsResult.cshtml"
              Write(Html.Raw(Resources.Labels.Total));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n        \"UpdateDashboardNoResponses\": \"");

            
            #line 122 "..\..\Areas\Survey\Views\AdvancedAnalytics\_AdvancedAnalyticsResult.cshtml"
                                  Write(Html.Raw(Resources.InlineTexts.UpdateDashboardNoResponses));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n        \"Charts\": \"");

            
            #line 123 "..\..\Areas\Survey\Views\AdvancedAnalytics\_AdvancedAnalyticsResult.cshtml"
             Write(Html.Raw(Resources.Labels.Charts));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n        \"Sentiment\": \"");

            
            #line 124 "..\..\Areas\Survey\Views\AdvancedAnalytics\_AdvancedAnalyticsResult.cshtml"
               Write(Html.Raw(Resources.Labels.Sentiment));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n        \"TopicBatchInProgress\": \"");

            
            #line 125 "..\..\Areas\Survey\Views\AdvancedAnalytics\_AdvancedAnalyticsResult.cshtml"
                            Write(Html.Raw(Resources.InlineTexts.TextAnalysis_TopicBatchUpdateInProgress));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n        \"TopicBatchError\" : \"");

            
            #line 126 "..\..\Areas\Survey\Views\AdvancedAnalytics\_AdvancedAnalyticsResult.cshtml"
                            Write(Html.Raw(Resources.InlineTexts.TextAnalysis_TopicBatchUpdateError));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n        \"TopicBatchNoTopics\" : \"");

            
            #line 127 "..\..\Areas\Survey\Views\AdvancedAnalytics\_AdvancedAnalyticsResult.cshtml"
                            Write(Html.Raw(Resources.InlineTexts.TextAnalysis_TopicBatchNoTopics));

            
            #line default
            #line hidden
WriteLiteral("\"\r\n    };\r\n\r\n    var filterMessage = {\r\n        \"FilterNoSelectionAlert\": \"");

            
            #line 131 "..\..\Areas\Survey\Views\AdvancedAnalytics\_AdvancedAnalyticsResult.cshtml"
                              Write(Html.Raw(Resources.InlineTexts.FilterNoSelectionAlert));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n        \"FilterDateSelectionAlert\": \"");

            
            #line 132 "..\..\Areas\Survey\Views\AdvancedAnalytics\_AdvancedAnalyticsResult.cshtml"
                               Write(Html.Raw(Resources.InlineTexts.FilterDateSelectionAlert));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n        \"FromDateSelectionAlert\": \"");

            
            #line 133 "..\..\Areas\Survey\Views\AdvancedAnalytics\_AdvancedAnalyticsResult.cshtml"
                              Write(Html.Raw(Resources.InlineTexts.FromDateSelectionAlert));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n        \"ToDateSelectionAlert\": \"");

            
            #line 134 "..\..\Areas\Survey\Views\AdvancedAnalytics\_AdvancedAnalyticsResult.cshtml"
                            Write(Html.Raw(Resources.InlineTexts.ToDateSelectionAlert));

            
            #line default
            #line hidden
WriteLiteral("\"\r\n    };\r\n\r\n    var confirmDeleteDashboardFilterResources = {\r\n            \"Title\": \"" +
"");

            
            #line 138 "..\..\Areas\Survey\Views\AdvancedAnalytics\_AdvancedAnalyticsResult.cshtml"
                  Write(Html.Raw(Resources.Titles.DeleteDashboardFilter));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"MessageFirstHalf\": \"");

            
            #line 139 "..\..\Areas\Survey\Views\AdvancedAnalytics\_AdvancedAnalyticsResult.cshtml"
                            Write(Html.Raw(Resources.BlockTexts.DeleteDashboardCustomFilterMsgFirstHalf));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"MessageSecondHalf\": \"");

            
            #line 140 "..\..\Areas\Survey\Views\AdvancedAnalytics\_AdvancedAnalyticsResult.cshtml"
                             Write(Html.Raw(Resources.BlockTexts.DeleteDashboardCustomFilterMsgSecondHalf));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"ConfirmButton\": \"");

            
            #line 141 "..\..\Areas\Survey\Views\AdvancedAnalytics\_AdvancedAnalyticsResult.cshtml"
                          Write(Html.Raw(Resources.Labels.Delete));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"CheckBoxText\": \"");

            
            #line 142 "..\..\Areas\Survey\Views\AdvancedAnalytics\_AdvancedAnalyticsResult.cshtml"
                         Write(Html.Raw(Resources.InlineTexts.DeleteDashboardCustomFilterCheckBoxMsg));

            
            #line default
            #line hidden
WriteLiteral("\"\r\n    };\r\n</script>");

        }
    }
}
#pragma warning restore 1591
