namespace ASP
{
    using System;
    using System.IO;
    using System.Web;
    using System.Web.Helpers;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.WebPages;
    using System.Web.WebPages.Html;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;

    #line 1 "..\..\Areas\Survey\Views\AdvancedAnalytics\_Dashboard.cshtml"
    using TelvoTia;

    #line default
    #line hidden

    #line 2 "..\..\Areas\Survey\Views\AdvancedAnalytics\_Dashboard.cshtml"

    #line default
    #line hidden

    #line 3 "..\..\Areas\Survey\Views\AdvancedAnalytics\_Dashboard.cshtml"
    using A4Survey.Models;

    #line default
    #line hidden

    #line 4 "..\..\Areas\Survey\Views\AdvancedAnalytics\_Dashboard.cshtml"

    #line default
    #line hidden

    #line 1 "..\..\Areas\Survey\Views\AdvancedAnalytics\_Dashboard.cshtml"
    using Evsano.Resources;

    #line default
    #line hidden

    #line 5 "..\..\Areas\Survey\Views\AdvancedAnalytics\_Dashboard.cshtml"
    using Newtonsoft.Json;

    #line default
    #line hidden
    using System.Web.Mvc.Html;
    using System.Web.Optimization;
    using System.Web.Routing;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "3.8.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Areas/Survey/Views/AdvancedAnalytics/_Dashboard.cshtml")]
    public class _Page_Areas_Survey_Views_AdvancedAnalytics__Dashboard_cshtml : System.Web.Mvc.WebViewPage<A4Survey.Areas.Survey.Models.AdvancedAnalyticsModels>
    {
        public _Page_Areas_Survey_Views_AdvancedAnalytics__Dashboard_cshtml()
        {
        }

        protected global_asax ApplicationInstance =>
            (global_asax)Context.ApplicationInstance;

        public override void Execute()
        {
WriteLiteral("<div");

WriteLiteral(" class=\"dashboard-container\"");

WriteLiteral(" hidden>\r\n    <div");

WriteLiteral(" class=\"dashboard-info dashboard-info-header\"");

WriteLiteral(">\r\n        <div");

WriteLiteral(" class=\"dashboard-name\"");

WriteLiteral("></div>\r\n        <div");

WriteLiteral(" class=\"dashboard-updated-date\"");

WriteLiteral(">\r\n            <span><i");

WriteLiteral(" class=\"fa fa-clock-o\"");

WriteLiteral("></i> ");

#line 21 "..\..\Areas\Survey\Views\AdvancedAnalytics\_Dashboard.cshtml"
                           Write(Html.Raw(Resources.Labels.Updated));

#line default
#line hidden
WriteLiteral(":</span>\r\n            <span");

WriteLiteral(" class=\"updated-date\"");

WriteLiteral("></span>\r\n        </div>\r\n    </div>\r\n    <div");

WriteLiteral(" class=\"dashboard-content\"");

WriteLiteral(">\r\n        <div");

WriteLiteral(" class=\"dashboard-charts\"");

WriteLiteral(">\r\n            <section");

WriteLiteral(" id=\"sentimentCharts\"");

WriteLiteral(">\r\n                <div");

WriteLiteral(" id=\"exportChartsHeader\"");

WriteLiteral("></div>\r\n                <div");

WriteLiteral(" class=\"chart-section\"");

WriteLiteral(">\r\n                    <div");

WriteLiteral(" class=\"pie-chart\"");

WriteLiteral(">\r\n                        <div");

WriteLiteral(" class=\"card\"");

WriteLiteral(">\r\n                            <div");

WriteLiteral(" class=\"card-header edit-hover-class\"");

WriteLiteral(">\r\n                                <span>");

#line 32 "..\..\Areas\Survey\Views\AdvancedAnalytics\_Dashboard.cshtml"
                                 Write(Resources.Labels.SentimentPerformance);

#line default
#line hidden
WriteLiteral(" </span>\r\n                                <div");

WriteLiteral(" class=\"card-header-controls\"");

WriteLiteral(">\r\n                                    <span><i");

WriteLiteral(" class=\"fullscreen-svg\"");

WriteLiteral(" aria-hidden=\"true\"");

WriteLiteral(" onclick=\"getSentimentPerformance(\'SentimentPerformance\')\"");

WriteLiteral("></i></span>\r\n");

#line 35 "..\..\Areas\Survey\Views\AdvancedAnalytics\_Dashboard.cshtml"
                                        
#line default
#line hidden
#line 35 "..\..\Areas\Survey\Views\AdvancedAnalytics\_Dashboard.cshtml"
                                         if (Model.CanModifyDashboards)
                                        {

#line default
#line hidden
WriteLiteral("                                        <span><i");

WriteLiteral(" class=\"fa fa-pencil\"");

WriteLiteral(" aria-hidden=\"true\"");

WriteLiteral(" onclick=\"getSentimentPerformance(\'SentimentPerformance\',true)\"");

WriteLiteral("></i></span>\r\n");

#line 37 "..\..\Areas\Survey\Views\AdvancedAnalytics\_Dashboard.cshtml"
                                        }

#line default
#line hidden
WriteLiteral("                                </div>\r\n                            </div>\r\n                            <div");

WriteLiteral(" class=\"card-body\"");

WriteLiteral(">\r\n                                <div");

WriteLiteral(" id=\"pieChart\"");

WriteLiteral("></div>\r\n                            </div>\r\n                        </div>\r\n                    </div>\r\n                    <div");

WriteLiteral(" class=\"word-cloud\"");

WriteLiteral(">\r\n                        <div");

WriteLiteral(" class=\"card\"");

WriteLiteral(">\r\n                            <div");

WriteLiteral(" class=\"card-header edit-hover-class\"");

WriteLiteral(">\r\n                                <span>");

#line 46 "..\..\Areas\Survey\Views\AdvancedAnalytics\_Dashboard.cshtml"
                                 Write(Resources.Labels.WordCloud);

#line default
#line hidden
WriteLiteral("</span>\r\n                                <div");

WriteLiteral(" class=\"card-header-controls\"");

WriteLiteral(">\r\n                                    <span><i");

WriteLiteral(" class=\"fullscreen-svg\"");

WriteLiteral(" aria-hidden=\"true\"");

WriteLiteral(" onclick=\"getSentimentPerformance(\'WordCloud\')\"");

WriteLiteral("></i></span>\r\n");

#line 48 "..\..\Areas\Survey\Views\AdvancedAnalytics\_Dashboard.cshtml"
                                        
#line default
#line hidden
#line 48 "..\..\Areas\Survey\Views\AdvancedAnalytics\_Dashboard.cshtml"
                                         if (Model.CanModifyDashboards)
                                        {

#line default
#line hidden
WriteLiteral("                                        <span><i");

WriteLiteral(" class=\"fa fa-pencil\"");

WriteLiteral(" aria-hidden=\"true\"");

WriteLiteral(" onclick=\"getSentimentPerformance(\'WordCloud\',true)\"");

WriteLiteral("></i></span>\r\n");

#line 50 "..\..\Areas\Survey\Views\AdvancedAnalytics\_Dashboard.cshtml"
                                        }

#line default
#line hidden
WriteLiteral("                                </div>\r\n                            </div>\r\n                            <div");

WriteLiteral(" class=\"card-body\"");

WriteLiteral(">\r\n                                <div");

WriteLiteral(" id=\"wordCloud\"");

WriteLiteral("></div>\r\n                            </div>\r\n                        </div>\r\n                    </div>\r\n                </div>\r\n            </section>\r\n            <div");

WriteLiteral(" class=\"topics\"");

WriteLiteral(" id=\"topicTableSection\"");

WriteLiteral(">\r\n                <input");

WriteLiteral(" type=\"hidden\"");

WriteLiteral(" id=\"editTopicGlobalTracker\"");

WriteLiteral(" value=\"false\"");

WriteLiteral(" />\r\n                <div");

WriteLiteral(" class=\"card\"");

WriteLiteral(">\r\n                    <div");

WriteLiteral(" class=\"card-header edit-hover-class\"");

WriteLiteral(">\r\n                        <span>");

#line 60 "..\..\Areas\Survey\Views\AdvancedAnalytics\_Dashboard.cshtml"
                         Write(Resources.Labels.TopicTableHeader);

#line default
#line hidden
WriteLiteral("</span>\r\n                        <div");

WriteLiteral(" class=\"card-header-controls\"");

WriteLiteral(" id=\"topicHeaderControl\"");

WriteLiteral(">\r\n                            <span><i");

WriteLiteral(" class=\"fullscreen-svg\"");

WriteLiteral(" aria-hidden=\"true\"");

WriteLiteral(" onclick=\"getSentimentPerformance(\'Topics\')\"");

WriteLiteral("></i></span>\r\n");

#line 62 "..\..\Areas\Survey\Views\AdvancedAnalytics\_Dashboard.cshtml"
                             
#line default
#line hidden
#line 62 "..\..\Areas\Survey\Views\AdvancedAnalytics\_Dashboard.cshtml"
                              if (Model.CanModifyDashboards)
                            {

#line default
#line hidden
WriteLiteral("                                <span><i");

WriteLiteral(" class=\"fa fa-pencil\"");

WriteLiteral(" aria-hidden=\"true\"");

WriteLiteral(" onclick=\"getSentimentPerformance(\'Topics\', true)\"");

WriteLiteral("></i></span>\r\n");

#line 64 "..\..\Areas\Survey\Views\AdvancedAnalytics\_Dashboard.cshtml"
                            }

#line default
#line hidden
WriteLiteral("                        </div>\r\n                    </div>\r\n                    <div");

WriteLiteral(" class=\"card-body\"");

WriteLiteral(">\r\n                        <div");

WriteLiteral(" class=\"search\"");

WriteLiteral(" id=\"topicSearchSection\"");

WriteLiteral(">\r\n                            <input");

WriteLiteral(" type=\"text\"");

WriteLiteral(" id=\"topicSearch\"");

WriteLiteral(" class=\"form-control\"");

WriteAttribute("placeholder", Tuple.Create(" placeholder=\"", 3853), Tuple.Create("\"", 3897)
, Tuple.Create(Tuple.Create("", 3867), Tuple.Create<System.Object, System.Int32>(Resources.Labels.SearchTopics
, 3867), false)
);

WriteLiteral(" keyup=\"searchTopics()\"");

WriteLiteral(" />\r\n                            <i");

WriteLiteral(" onclick=\"searchTopics()\"");

WriteLiteral(" class=\"search-icon fa fa-search\"");

WriteLiteral("></i>\r\n                            <div");

WriteLiteral(" class=\"display-selected-wordtopic visibility-hide\"");

WriteLiteral(">\r\n                                <div");

WriteLiteral(" class=\"wordtext\"");

WriteLiteral(">\r\n                                    <div");

WriteLiteral(" class=\"selected-word-topic\"");

WriteLiteral("></div>\r\n                                </div>\r\n                                <div");

WriteLiteral(" class=\"wordicon\"");

WriteLiteral(">\r\n                                    <span");

WriteLiteral(" id=\"displayWidgetsForSelectedTopic\"");

WriteLiteral("><i");

WriteLiteral(" class=\"fa fa-times-circle-o cursor\"");

WriteLiteral("></i></span>\r\n                                </div>\r\n                            </div>\r\n                        </div>\r\n                        <div");

WriteLiteral(" id=\"topicTable\"");

WriteLiteral(" class=\"topic-section\"");

WriteLiteral("></div>\r\n                    </div>\r\n                </div>\r\n            </div>\r\n            <div");

WriteLiteral(" class=\"sentiment-trendChart\"");

WriteLiteral(">\r\n                <div");

WriteLiteral(" class=\"card\"");

WriteLiteral(">\r\n                    <div");

WriteLiteral(" class=\"card-header\"");

WriteLiteral(">\r\n                        <span>");

#line 93 "..\..\Areas\Survey\Views\AdvancedAnalytics\_Dashboard.cshtml"
                         Write(Resources.Labels.SentimentTrend);

#line default
#line hidden
WriteLiteral("</span>\r\n                        <select");

WriteLiteral(" class=\"sentiment-trendChart-frequency\"");

WriteLiteral(">\r\n                            <option");

WriteLiteral(" value=\"1\"");

WriteLiteral(">");

#line 95 "..\..\Areas\Survey\Views\AdvancedAnalytics\_Dashboard.cshtml"
                                            Write(Resources.Labels.Daily);

#line default
#line hidden
WriteLiteral("</option>\r\n                            <option");

WriteLiteral(" value=\"2\"");

WriteLiteral(">");

#line 96 "..\..\Areas\Survey\Views\AdvancedAnalytics\_Dashboard.cshtml"
                                            Write(Resources.Labels.Monthly);

#line default
#line hidden
WriteLiteral("</option>\r\n                        </select>\r\n                    </div>\r\n                    <div");

WriteLiteral(" class=\"card-body\"");

WriteLiteral(">\r\n                        <div");

WriteLiteral(" id=\"sentimentTrendChart\"");

WriteLiteral("></div>\r\n                    </div>\r\n                </div>\r\n            </div>\r\n        </div>\r\n        <div");

WriteLiteral(" class=\"open-end-answers\"");

WriteLiteral(">\r\n            <div");

WriteLiteral(" class=\"card\"");

WriteLiteral(">\r\n                <div");

WriteLiteral(" class=\"card-header edit-hover-class\"");

WriteLiteral(">\r\n                    <span>");

#line 104 "..\..\Areas\Survey\Views\AdvancedAnalytics\_Dashboard.cshtml"
                     Write(Resources.Labels.OpenEndAnswers);

#line default
#line hidden
WriteLiteral("</span>\r\n                    <div");

WriteLiteral(" class=\"card-header-controls\"");

WriteLiteral(">\r\n                        <span><i");

WriteLiteral(" class=\"fullscreen-svg\"");

WriteLiteral(" aria-hidden=\"true\"");

WriteLiteral(" onclick=\"getSentimentPerformance(\'OpenAndAnswers\')\"");

WriteLiteral("></i></span>\r\n");

#line 106 "..\..\Areas\Survey\Views\AdvancedAnalytics\_Dashboard.cshtml"
                            
#line default
#line hidden
#line 106 "..\..\Areas\Survey\Views\AdvancedAnalytics\_Dashboard.cshtml"
                             if (Model.CanModifyDashboards)
                            {

#line default
#line hidden
WriteLiteral("                            <span");

WriteLiteral(" id=\"OpenAndAnswers\"");

WriteLiteral("><i");

WriteLiteral(" class=\"fa fa-pencil\"");

WriteLiteral(" aria-hidden=\"true\"");

WriteLiteral(" onclick=\"getSentimentPerformance(\'OpenAndAnswers\',true)\"");

WriteLiteral("></i></span>\r\n");

#line 108 "..\..\Areas\Survey\Views\AdvancedAnalytics\_Dashboard.cshtml"
                            }

#line default
#line hidden
WriteLiteral("                    </div>\r\n                </div>\r\n                <div");

WriteLiteral(" class=\"card-body\"");

WriteLiteral(">\r\n                    <div");

WriteLiteral(" class=\"open-end-answers-quick-filter-bar\"");

WriteLiteral(" id=\"open-end-answers\"");

WriteLiteral(">\r\n                        <div");

WriteLiteral(" class=\"quick-filter quick-filter-all selected\"");

WriteLiteral(">\r\n                            <div");

WriteLiteral(" class=\"count count-all\"");

WriteLiteral("></div>\r\n                            <label>");

#line 112 "..\..\Areas\Survey\Views\AdvancedAnalytics\_Dashboard.cshtml"
                              Write(Resources.Labels.Total);

#line default
#line hidden
WriteLiteral("</label>\r\n                            <div");

WriteLiteral(" class=\"selection-indicator\"");

WriteLiteral("></div>\r\n                        </div>\r\n                        <div");

WriteLiteral(" class=\"quick-filter quick-filter-positive\"");

WriteLiteral(">\r\n                            <div");

WriteLiteral(" class=\"count count-positive\"");

WriteLiteral("></div>\r\n                            <label>");

#line 115 "..\..\Areas\Survey\Views\AdvancedAnalytics\_Dashboard.cshtml"
                              Write(Resources.Labels.Positive);

#line default
#line hidden
WriteLiteral("</label>\r\n                            <div");

WriteLiteral(" class=\"selection-indicator\"");

WriteLiteral("></div>\r\n                        </div>\r\n                        <div");

WriteLiteral(" class=\"quick-filter quick-filter-neutral\"");

WriteLiteral(">\r\n                            <div");

WriteLiteral(" class=\"count count-neutral\"");

WriteLiteral("></div>\r\n                            <label>");

#line 118 "..\..\Areas\Survey\Views\AdvancedAnalytics\_Dashboard.cshtml"
                              Write(Resources.Labels.Neutral);

#line default
#line hidden
WriteLiteral("</label>\r\n                            <div");

WriteLiteral(" class=\"selection-indicator\"");

WriteLiteral("></div>\r\n                        </div>\r\n                        <div");

WriteLiteral(" class=\"quick-filter quick-filter-negative\"");

WriteLiteral(">\r\n                            <div");

WriteLiteral(" class=\"count count-negative\"");

WriteLiteral("></div>\r\n                            <label>");

#line 121 "..\..\Areas\Survey\Views\AdvancedAnalytics\_Dashboard.cshtml"
                              Write(Resources.Labels.Negative);

#line default
#line hidden
WriteLiteral("</label>\r\n                            <div");

WriteLiteral(" class=\"selection-indicator\"");

WriteLiteral("></div>\r\n                        </div>\r\n                    </div>\r\n                    <div");

WriteLiteral(" class=\"open-end-answers-table\"");

WriteLiteral("></div>\r\n                </div>\r\n            </div>\r\n        </div>\r\n\r\n    </div>\r\n</div>" +
"\r\n\r\n<script");

WriteLiteral(" type=\"text/javascript\"");

WriteLiteral(">\r\n    var advancedAnalyticsModel = {\r\n        \"DefaultVariableId\": ");

#line 134 "..\..\Areas\Survey\Views\AdvancedAnalytics\_Dashboard.cshtml"
                         Write(Model.DefaultVariableId);

#line default
#line hidden
WriteLiteral("\r\n    };\r\n</script>");

        }
    }
}

namespace __ASP {
#line hidden
    using global::System;
    using global::System.Collections.Generic;
    using global::System.Linq;
    using global::System.Text;
    using global::System.Web;
    using global::System.Web.Helpers;
    using global::System.Web.UI;
    using global::System.Web.WebPages;
    using global::System.Web.UI.WebControls;
    using global::System.Web.Mvc;
    using global::System.Web.Mvc.Ajax;
    using global::System.Web.Routing;

    internal class FastObjectFactory_app_web_rkdeeenu
    {
        private FastObjectFactory_app_web_rkdeeenu() { }
        private static object Create_ASP__Page_Areas_Survey_Views_AdvancedAnalytics_TextAndSentimentAnalysis_cshtml() {
            return new ASP._Page_Areas_Survey_Views_AdvancedAnalytics_TextAndSentimentAnalysis_cshtml();
        }
        private static object Create_ASP__Page_Areas_Survey_Views_AdvancedAnalytics_SentimentPerformance_cshtml() {
            return new ASP._Page_Areas_Survey_Views_AdvancedAnalytics_SentimentPerformance_cshtml();
        }
        private static object Create_ASP__Page_Areas_Survey_Views_AdvancedAnalytics_EditTopic_cshtml() {
            return new ASP._Page_Areas_Survey_Views_AdvancedAnalytics_EditTopic_cshtml();
        }
        private static object Create_ASP__Page_Areas_Survey_Views_AdvancedAnalytics__AdvancedAnalyticsResult_cshtml() {
            return new ASP._Page_Areas_Survey_Views_AdvancedAnalytics__AdvancedAnalyticsResult_cshtml();
        }
        private static object Create_ASP__Page_Areas_Survey_Views_AdvancedAnalytics_Topics_cshtml() {
            return new ASP._Page_Areas_Survey_Views_AdvancedAnalytics_Topics_cshtml();
        }
        private static object Create_ASP__Page_Areas_Survey_Views_AdvancedAnalytics_WordCloud_cshtml() {
            return new ASP._Page_Areas_Survey_Views_AdvancedAnalytics_WordCloud_cshtml();
        }
        private static object Create_ASP__Page_Areas_Survey_Views_AdvancedAnalytics__Dashboard_cshtml() {
            return new ASP._Page_Areas_Survey_Views_AdvancedAnalytics__Dashboard_cshtml();
        }
        private static object Create_ASP__Page_Areas_Survey_Views_AdvancedAnalytics_OpenAndAnswers_cshtml() {
            return new ASP._Page_Areas_Survey_Views_AdvancedAnalytics_OpenAndAnswers_cshtml();
        }
        private static object Create_ASP__Page_Areas_Survey_Views_AdvancedAnalytics_ConfirmDashboardCreate_cshtml() {
            return new ASP._Page_Areas_Survey_Views_AdvancedAnalytics_ConfirmDashboardCreate_cshtml();
        }
    }
}
#pragma warning restore 1591
