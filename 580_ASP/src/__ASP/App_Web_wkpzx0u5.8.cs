#pragma warning disable 1591

namespace __ASP {
    class FastObjectFactory_app_web_wkpzx0u5 {
        private FastObjectFactory_app_web_wkpzx0u5() {
        }
        static object Create_ASP__Page_Areas_Survey_Views_Analyze_ExportResponses_cshtml() {
            return new ASP._Page_Areas_Survey_Views_Analyze_ExportResponses_cshtml();
        }
        static object Create_ASP__Page_Areas_Survey_Views_Analyze_RespondentModifyAccessExpirations_cshtml() {
            return new ASP._Page_Areas_Survey_Views_Analyze_RespondentModifyAccessExpirations_cshtml();
        }
        static object Create_ASP__Page_Areas_Survey_Views_Analyze_PortalParticipation_cshtml() {
            return new ASP._Page_Areas_Survey_Views_Analyze_PortalParticipation_cshtml();
        }
        static object Create_ASP__Page_Areas_Survey_Views_Analyze_RespondentActivityHistory_cshtml() {
            return new ASP._Page_Areas_Survey_Views_Analyze_RespondentActivityHistory_cshtml();
        }
        static object Create_ASP__Page_Areas_Survey_Views_Analyze_OpenEndAnalysis_cshtml() {
            return new ASP._Page_Areas_Survey_Views_Analyze_OpenEndAnalysis_cshtml();
        }
        static object Create_ASP__Page_Areas_Survey_Views_Analyze__OfflineActivity_cshtml() {
            return new ASP._Page_Areas_Survey_Views_Analyze__OfflineActivity_cshtml();
        }
        static object Create_ASP__Page_Areas_Survey_Views_Analyze_ResultsOptions_cshtml() {
            return new ASP._Page_Areas_Survey_Views_Analyze_ResultsOptions_cshtml();
        }
        static object Create_ASP__Page_Areas_Survey_Views_Analyze_RespondentModifyDispositions_cshtml() {
            return new ASP._Page_Areas_Survey_Views_Analyze_RespondentModifyDispositions_cshtml();
        }
        static object Create_ASP__Page_Areas_Survey_Views_Analyze_ViewSynchronizePanelDataHistoryDetails_cshtml() {
            return new ASP._Page_Areas_Survey_Views_Analyze_ViewSynchronizePanelDataHistoryDetails_cshtml();
        }
        static object Create_ASP__Page_Areas_Survey_Views_Analyze_Results_cshtml() {
            return new ASP._Page_Areas_Survey_Views_Analyze_Results_cshtml();
        }
        static object Create_ASP__Page_Areas_Survey_Views_Analyze_OpenEndAnalysisSentenceTopics_cshtml() {
            return new ASP._Page_Areas_Survey_Views_Analyze_OpenEndAnalysisSentenceTopics_cshtml();
        }
        static object Create_ASP__Page_Areas_Survey_Views_Analyze_SynchronizePanelData_cshtml() {
            return new ASP._Page_Areas_Survey_Views_Analyze_SynchronizePanelData_cshtml();
        }
        static object Create_ASP__Page_Areas_Survey_Views_Analyze_RespondentProperties_cshtml() {
            return new ASP._Page_Areas_Survey_Views_Analyze_RespondentProperties_cshtml();
        }
        static object Create_ASP__Page_Areas_Survey_Views_Analyze_PortalResults_cshtml() {
            return new ASP._Page_Areas_Survey_Views_Analyze_PortalResults_cshtml();
        }
        static object Create_ASP__Page_Areas_Survey_Views_Analyze_FindAndReplace_cshtml() {
            return new ASP._Page_Areas_Survey_Views_Analyze_FindAndReplace_cshtml();
        }
        static object Create_ASP__Page_Areas_Survey_Views_Analyze_Respondents_cshtml() {
            return new ASP._Page_Areas_Survey_Views_Analyze_Respondents_cshtml();
        }
        static object Create_ASP__Page_Areas_Survey_Views_Analyze_Participation_cshtml() {
            return new ASP._Page_Areas_Survey_Views_Analyze_Participation_cshtml();
        }
        static object Create_ASP__Page_Areas_Survey_Views_Analyze_RespondentFiles_cshtml() {
            return new ASP._Page_Areas_Survey_Views_Analyze_RespondentFiles_cshtml();
        }
        static object Create_ASP__Page_Areas_Survey_Views_Analyze__Results_cshtml() {
            return new ASP._Page_Areas_Survey_Views_Analyze__Results_cshtml();
        }
        static object Create_ASP__Page_Areas_Survey_Views_Analyze_OfflineActivity_cshtml() {
            return new ASP._Page_Areas_Survey_Views_Analyze_OfflineActivity_cshtml();
        }
        static object Create_ASP__Page_Areas_Survey_Views_Analyze_OpenEndAnalysisSentences_cshtml() {
            return new ASP._Page_Areas_Survey_Views_Analyze_OpenEndAnalysisSentences_cshtml();
        }
        static object Create_ASP__Page_Areas_Survey_Views_Analyze__Participation_cshtml() {
            return new ASP._Page_Areas_Survey_Views_Analyze__Participation_cshtml();
        }
        static object Create_ASP__Page_Areas_Survey_Views_Analyze__ResponseEditor_cshtml() {
            return new ASP._Page_Areas_Survey_Views_Analyze__ResponseEditor_cshtml();
        }
        static object Create_ASP__Page_Areas_Survey_Views_Analyze_OpenEndAnalysisTopicDocuments_cshtml() {
            return new ASP._Page_Areas_Survey_Views_Analyze_OpenEndAnalysisTopicDocuments_cshtml();
        }
        static object Create_ASP__Page_Areas_Survey_Views_Analyze_Responses_cshtml() {
            return new ASP._Page_Areas_Survey_Views_Analyze_Responses_cshtml();
        }
        static object Create_ASP__Page_Areas_Survey_Views_Analyze_ExportResponsesWizard_cshtml() {
            return new ASP._Page_Areas_Survey_Views_Analyze_ExportResponsesWizard_cshtml();
        }
        static object Create_ASP__Page_Areas_Survey_Views_Analyze_ResponsesLogs_cshtml() {
            return new ASP._Page_Areas_Survey_Views_Analyze_ResponsesLogs_cshtml();
        }
        static object Create_ASP__Page_Areas_Survey_Views_Analyze_PortalOfflineActivity_cshtml() {
            return new ASP._Page_Areas_Survey_Views_Analyze_PortalOfflineActivity_cshtml();
        }
        static object Create_ASP__Page_Areas_Survey_Views_Analyze_ViewSynchronizePanelDataHistory_cshtml() {
            return new ASP._Page_Areas_Survey_Views_Analyze_ViewSynchronizePanelDataHistory_cshtml();
        }
        static object Create_ASP__Page_Areas_Survey_Views_Analyze_RespondentQuotaStatus_cshtml() {
            return new ASP._Page_Areas_Survey_Views_Analyze_RespondentQuotaStatus_cshtml();
        }
        static object Create_ASP__Page_Areas_Survey_Views_Analyze_VariableEditor_cshtml() {
            return new ASP._Page_Areas_Survey_Views_Analyze_VariableEditor_cshtml();
        }
        static object Create_ASP__Page_Areas_Survey_Views_Analyze_AssignUserRespondents_cshtml() {
            return new ASP._Page_Areas_Survey_Views_Analyze_AssignUserRespondents_cshtml();
        }
    }
}
namespace ASP {
    #line 1 "..\..\Areas\Survey\Views\Analyze\_Participation.cshtml"
    using System;
    
    #line default
    #line hidden
    using System.Diagnostics;
    using System.Diagnostics.CodeAnalysis;
    using System.IO;
    using System.Runtime.CompilerServices;
    using System.Web;
    using System.Web.Caching;
    using System.Web.DynamicData;
    using System.Web.Security;
    using System.Web.SessionState;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Routing;
    using System.Web.WebPages;
    using A4Survey;
    
    #line 2 "..\..\Areas\Survey\Views\Analyze\_Participation.cshtml"
    using A4Survey.Areas.Survey.Analyze.Models;
    
    #line default
    #line hidden
    using Evsano.API.Analyze.DTO;
    using Evsano.Data;
    using Evsano.Data.Helpers;
    
    #line 1 "..\..\Areas\Survey\Views\Analyze\_Participation.cshtml"
    using Evsano.Resources;
    
    #line default
    #line hidden
    using Newtonsoft.Json;
    using Torrira.Business.DataProcessing;
    
    #line 3 "..\..\Areas\Survey\Views\Analyze\_Participation.cshtml"
    using A4Survey.Helpers;
    
    #line default
    #line hidden
    
    [System.Runtime.CompilerServices.CompilerGlobalScopeAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Mvc.Razor", "4.0.0.0")]
    [System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class _Page_Areas_Survey_Views_Analyze__Participation_cshtml : System.Web.Mvc.WebViewPage<A4Survey.Areas.Survey.Analyze.Models.ParticipationModel> {
        public _Page_Areas_Survey_Views_Analyze__Participation_cshtml() {
        }
        protected global_asax ApplicationInstance {
            get {
                return ((global_asax)(Context.ApplicationInstance));
            }
        }
        public override void Execute() {
            
            #line 4 "..\..\Areas\Survey\Views\Analyze\_Participation.cshtml"
 
  //We need to find whether the SMS feature is enabled so that we can hide the Participation 'SMS Distribution Status' container. 
    
    #line default
    #line hidden
            
            #line 4 "..\..\Areas\Survey\Views\Analyze\_Participation.cshtml"
     bool smsFeatureEnabled = Model.IsSMSFeatureEnabled; 
    
    #line default
    #line hidden
WriteLiteral("\r\n\r\n");

WriteLiteral("<div");

WriteLiteral(" class=\"analyze-participation\"");

WriteLiteral(">\r\n");

            
            #line 10 "..\..\Areas\Survey\Views\Analyze\_Participation.cshtml"
     if (Model.SurveyIsActivated)
    {

        
            
            #line default
            #line hidden
WriteLiteral("        <div");

WriteLiteral(" class=\"v-configuration\"");

WriteLiteral(">\r\n");

WriteLiteral("            ");

            
            #line 14 "..\..\Areas\Survey\Views\Analyze\_Participation.cshtml"
       Write(Html.HiddenFor(m => m.ReportConfigurationId));

            
            #line default
            #line hidden
WriteLiteral("\r\n        </div>\r\n");

        
            
            #line 16 "..\..\Areas\Survey\Views\Analyze\_Participation.cshtml"
   Html.RenderAction("VerifySurveyStatus"); 

            
            #line default
            #line hidden
WriteLiteral("        <div");

WriteLiteral(" class=\"filter-panel v-filter-panel v-toggleContainer\"");

WriteLiteral(">\r\n            <div");

WriteLiteral(" class=\"header h-toggleDisplay no-print\"");

WriteLiteral(">\r\n                <span");

WriteLiteral(" class=\"fa fa-fw fa-caret-down\"");

WriteLiteral("></span>\r\n");

WriteLiteral("                ");

            
            #line 19 "..\..\Areas\Survey\Views\Analyze\_Participation.cshtml"
           Write(Resources.Titles.Filter);

            
            #line default
            #line hidden
WriteLiteral(" (<span");

WriteLiteral(" class=\"v-filter-status\"");

WriteLiteral(">\r\n");

            
            #line 20 "..\..\Areas\Survey\Views\Analyze\_Participation.cshtml"
                    
            
            #line default
            #line hidden
            
            #line 20 "..\..\Areas\Survey\Views\Analyze\_Participation.cshtml"
                     if (Model.Filter != null && !Model.Filter.IsEmpty)
                    {
                        
            
            #line default
            #line hidden
            
            #line 22 "..\..\Areas\Survey\Views\Analyze\_Participation.cshtml"
                   Write(Resources.Labels.Active);

            
            #line default
            #line hidden
            
            #line 23 "..\..\Areas\Survey\Views\Analyze\_Participation.cshtml"
                    }
                    else
                    {
                        
            
            #line default
            #line hidden
            
            #line 25 "..\..\Areas\Survey\Views\Analyze\_Participation.cshtml"
                   Write(Resources.Labels.NoActiveFilter);

            
            #line default
            #line hidden
            
            #line 26 "..\..\Areas\Survey\Views\Analyze\_Participation.cshtml"
                    }
                
            
            #line default
            #line hidden
WriteLiteral("                </span>)\r\n            </div>\r\n            <div");

WriteLiteral(" class=\"content v-hiddenContent\"");

WriteLiteral(">\r\n");

WriteLiteral("                ");

            
            #line 29 "..\..\Areas\Survey\Views\Analyze\_Participation.cshtml"
           Write(Html.EditorFor(model => model.Filter, "Filter"));

            
            #line default
            #line hidden
WriteLiteral("\r\n            </div>\r\n        </div>\r\n");

WriteLiteral("        <div");

WriteLiteral(" class=\"summary clearfix\"");

WriteLiteral(">\r\n");

            
            #line 33 "..\..\Areas\Survey\Views\Analyze\_Participation.cshtml"
             if (Model.Summary.TotalSample != Model.Summary.TotalResponses)
            {

            
            #line default
            #line hidden
WriteLiteral("                <div");

WriteLiteral(" class=\"reportTtle\"");

WriteLiteral(">");

            
            #line 35 "..\..\Areas\Survey\Views\Analyze\_Participation.cshtml"
                                        Write(string.Format(Resources.Titles.ParticipationSummary, Model.Summary.TotalSample));

            
            #line default
            #line hidden
WriteLiteral("</div>\r\n");

            
            #line 36 "..\..\Areas\Survey\Views\Analyze\_Participation.cshtml"
            }   
            else
            {
            
            
            #line default
            #line hidden
WriteLiteral("                <div");

WriteLiteral(" class=\"reportTtle\"");

WriteLiteral(">");

            
            #line 39 "..\..\Areas\Survey\Views\Analyze\_Participation.cshtml"
                                        Write(Resources.Titles.Summary);

            
            #line default
            #line hidden
WriteLiteral("</div>\r\n");

            
            #line 40 "..\..\Areas\Survey\Views\Analyze\_Participation.cshtml"
            }

            
            #line default
            #line hidden
WriteLiteral("\r\n            <div");

WriteLiteral(" class=\"summary-header h-participationSummary h-lazyLoad\"");

WriteLiteral(" data-lazyLoad-callback=\"loadParticipationSummary\"");

WriteLiteral("></div>\r\n\r\n");

            
            #line 43 "..\..\Areas\Survey\Views\Analyze\_Participation.cshtml"
           Html.RenderPartial("_Graph", Url.Action("ParticipationStatusChartData", "Analyze", new { Model.SurveyId }));

            
            #line default
            #line hidden
WriteLiteral("\r\n        </div>\r\n");

            
            #line 45 "..\..\Areas\Survey\Views\Analyze\_Participation.cshtml"
         if (smsFeatureEnabled) { 
            
            #line default
            #line hidden
WriteLiteral("            <div");

WriteLiteral(" class=\"details clearfix\"");

WriteLiteral(">\r\n                <div");

WriteLiteral(" class=\"distribution-status email-distribution clearfix h-participationDistributionS" +
"tatus h-lazyLoad displayEnabledSMSWidth\"");

WriteLiteral(" data-lazyLoad-callback=\"loadEmailDistributionStatus\"");

WriteLiteral("></div>\r\n                <div");

WriteLiteral(" class=\"distribution-status sms-distribution clearfix h-participationDistributionS" +
"tatus h-lazyLoad  displayEnabledSMSWidth\"");

WriteLiteral(" data-lazyLoad-callback=\"loadSmsDistributionStatus\"");

WriteLiteral("></div>\r\n                <div");

WriteLiteral(" class=\"dailyTracking displayEnabledSMSWidth\"");

WriteLiteral(">\r\n                    <div");

WriteLiteral(" class=\"reportTtle\"");

WriteLiteral(">");

            
            #line 49 "..\..\Areas\Survey\Views\Analyze\_Participation.cshtml"
                                            Write(Resources.Titles.DailyTracking);

            
            #line default
            #line hidden
WriteLiteral("</div>\r\n                    <div");

WriteLiteral(" class=\"h-dailyTracking-table\"");

WriteLiteral("></div>\r\n                </div>\r\n            </div>\r\n");

            
            #line 52 "..\..\Areas\Survey\Views\Analyze\_Participation.cshtml"
        }
        else
        {

            
            #line default
            #line hidden
WriteLiteral("        <div");

WriteLiteral(" class=\"details clearfix\"");

WriteLiteral(">\r\n            <div");

WriteLiteral(" class=\"distribution-status clearfix h-participationDistributionStatus h-lazyLoad " +
"displayDisabledSMSWidth\"");

WriteLiteral(" data-lazyLoad-callback=\"loadEmailDistributionStatus\"");

WriteLiteral("></div>\r\n             <div");

WriteLiteral(" class=\"dailyTracking displayDisabledSMSWidth\"");

WriteLiteral(">\r\n                <div");

WriteLiteral(" class=\"reportTtle\"");

WriteLiteral(">");

            
            #line 56 "..\..\Areas\Survey\Views\Analyze\_Participation.cshtml"
                                        Write(Resources.Titles.DailyTracking);

            
            #line default
            #line hidden
WriteLiteral("</div>\r\n                <div");

WriteLiteral(" class=\"h-dailyTracking-table\"");

WriteLiteral("></div>\r\n            </div>\r\n        </div> \r\n");

            
            #line 60 "..\..\Areas\Survey\Views\Analyze\_Participation.cshtml"
        }

            
            #line default
            #line hidden
WriteLiteral("                <div");

WriteLiteral(" class=\"devices\"");

WriteLiteral(">\r\n                    <div");

WriteLiteral(" class=\"reportTtle\"");

WriteLiteral(">");

            
            #line 62 "..\..\Areas\Survey\Views\Analyze\_Participation.cshtml"
                                                Write(Resources.Titles.Devices);

            
            #line default
            #line hidden
WriteLiteral("</div>\r\n                    <div");

WriteLiteral(" class=\"h-devices-table\"");

WriteLiteral("></div>\r\n                </div>\r\n");

WriteLiteral("                <div");

WriteLiteral(" class=\"clearfix\"");

WriteLiteral("></div>\r\n");

WriteLiteral("                <div");

WriteLiteral(" class=\"dropOuts\"");

WriteLiteral(">\r\n                    <div");

WriteLiteral(" class=\"reportTtle\"");

WriteLiteral(">");

            
            #line 67 "..\..\Areas\Survey\Views\Analyze\_Participation.cshtml"
                                                Write(Resources.Titles.DropOutsAnalysis);

            
            #line default
            #line hidden
WriteLiteral("</div>\r\n");

            
            #line 68 "..\..\Areas\Survey\Views\Analyze\_Participation.cshtml"
               Html.RenderPartial("_Graph", Url.Action("DropOutsAnalysisChartData", "Analyze", new { Model.SurveyId }));

            
            #line default
            #line hidden
WriteLiteral("\r\n                    <div");

WriteLiteral(" class=\"h-dropOuts-table\"");

WriteLiteral("></div>\r\n                </div>\r\n");

            
            #line 70 "..\..\Areas\Survey\Views\Analyze\_Participation.cshtml"
    }
    else
    {


            
            #line default
            #line hidden
WriteLiteral("                            <div");

WriteLiteral(" class=\"emptyPage\"");

WriteLiteral(">\r\n                                <div>");

            
            #line 74 "..\..\Areas\Survey\Views\Analyze\_Participation.cshtml"
                                Write(Resources.BlockTexts.SurveyNotActivatedAnalyze);

            
            #line default
            #line hidden
WriteLiteral("</div>\r\n                                <div>\r\n");

            
            #line 76 "..\..\Areas\Survey\Views\Analyze\_Participation.cshtml"
                                     if (Model.CanModifyStatus)
                                    {
            
            #line default
            #line hidden
WriteLiteral("                                        <a");

WriteLiteral(" class=\"button primary\"");

WriteAttribute("href", Tuple.Create(" href=\"", 4063), Tuple.Create("\"", 4150)
            
            #line 77 "..\..\Areas\Survey\Views\Analyze\_Participation.cshtml"
, Tuple.Create(Tuple.Create("", 4070), Tuple.Create<System.Object, System.Int32>(@Url.Action("StartAndDeploySurvey", "Shared", new { Model.SurveyId })
            
            #line default
            #line hidden
, 4070), false)
);

WriteLiteral(">");

            
            #line 77 "..\..\Areas\Survey\Views\Analyze\_Participation.cshtml"
                                                                                                                       Write(Resources.Labels.Activate);

            
            #line default
            #line hidden
WriteLiteral("</a>\r\n");

            
            #line 78 "..\..\Areas\Survey\Views\Analyze\_Participation.cshtml"
                                    }

            
            #line default
            #line hidden
WriteLiteral("                                </div>\r\n                            </div>\r\n");

WriteLiteral("                            <div");

WriteLiteral(" class=\"help-container\"");

WriteLiteral(">\r\n                               <a");

WriteAttribute("href", Tuple.Create(" href=\"", 4390), Tuple.Create("\"", 4454)
            
            #line 83 "..\..\Areas\Survey\Views\Analyze\_Participation.cshtml"
, Tuple.Create(Tuple.Create("", 4397), Tuple.Create<System.Object, System.Int32>(@SectionHelpers.GetPageActionHelpLink(Html, "Survey_Analyze_Results")
            
            #line default
            #line hidden
, 4397), false)
);

WriteLiteral(" target=\"_blank\"");

WriteLiteral(">");

            
            #line 83 "..\..\Areas\Survey\Views\Analyze\_Participation.cshtml"
                                                                                                            Write(Html.Raw(Resources.InlineTexts.HelpLearnAnalyze));

            
            #line default
            #line hidden
WriteLiteral("</a>\r\n                            </div>\r\n");

            
            #line 85 "..\..\Areas\Survey\Views\Analyze\_Participation.cshtml"
    }

            
            #line default
            #line hidden
WriteLiteral("</div>\r\n\r\n<script");

WriteLiteral(" type=\"text/javascript\"");

WriteLiteral(">\r\n    var resources = {\r\n        \"DeviceType\": \"");

            
            #line 89 "..\..\Areas\Survey\Views\Analyze\_Participation.cshtml"
                   Write(Resources.Labels.Device);

            
            #line default
            #line hidden
WriteLiteral("\",\r\n        \"OsVersion\": \"");

            
            #line 90 "..\..\Areas\Survey\Views\Analyze\_Participation.cshtml"
                 Write(Resources.Labels.OS);

            
            #line default
            #line hidden
WriteLiteral("\",\r\n        \"Completed\": \"");

            
            #line 91 "..\..\Areas\Survey\Views\Analyze\_Participation.cshtml"
                  Write(Resources.Labels.Completed);

            
            #line default
            #line hidden
WriteLiteral("\",\r\n        \"PercentageOfTotal\": \"");

            
            #line 92 "..\..\Areas\Survey\Views\Analyze\_Participation.cshtml"
                          Write(Resources.Labels.PercentageOfTotal);

            
            #line default
            #line hidden
WriteLiteral("\",\r\n        \"SessionsCount\": \"");

            
            #line 93 "..\..\Areas\Survey\Views\Analyze\_Participation.cshtml"
                     Write(Resources.Labels.Sessions);

            
            #line default
            #line hidden
WriteLiteral("\",\r\n        \"CompletionRate\": \"");

            
            #line 94 "..\..\Areas\Survey\Views\Analyze\_Participation.cshtml"
                       Write(Resources.Labels.CompletionRate);

            
            #line default
            #line hidden
WriteLiteral("\",\r\n        \"Question\": \"");

            
            #line 95 "..\..\Areas\Survey\Views\Analyze\_Participation.cshtml"
                 Write(Resources.Labels.Question);

            
            #line default
            #line hidden
WriteLiteral("\",\r\n        \"DropOuts\": \"");

            
            #line 96 "..\..\Areas\Survey\Views\Analyze\_Participation.cshtml"
                 Write(Resources.Labels.DropOuts);

            
            #line default
            #line hidden
WriteLiteral("\",\r\n        \"Percentage\": \"");

            
            #line 97 "..\..\Areas\Survey\Views\Analyze\_Participation.cshtml"
                   Write(Resources.Labels.Percentage);

            
            #line default
            #line hidden
WriteLiteral(" %\",\r\n        \"Date\": \"");

            
            #line 98 "..\..\Areas\Survey\Views\Analyze\_Participation.cshtml"
              Write(Resources.Labels.Date);

            
            #line default
            #line hidden
WriteLiteral("\",\r\n        \"Total\": \"");

            
            #line 99 "..\..\Areas\Survey\Views\Analyze\_Participation.cshtml"
               Write(Resources.Labels.Total);

            
            #line default
            #line hidden
WriteLiteral("\",\r\n        \"Loading\": \"");

            
            #line 100 "..\..\Areas\Survey\Views\Analyze\_Participation.cshtml"
                Write(Resources.Labels.Loading);

            
            #line default
            #line hidden
WriteLiteral("\",\r\n        \"Position\": \"");

            
            #line 101 "..\..\Areas\Survey\Views\Analyze\_Participation.cshtml"
                 Write(Resources.Labels.Position);

            
            #line default
            #line hidden
WriteLiteral("\",\r\n        \"Element\": \"");

            
            #line 102 "..\..\Areas\Survey\Views\Analyze\_Participation.cshtml"
                Write(Resources.Labels.Element);

            
            #line default
            #line hidden
WriteLiteral("\",\r\n        \"NoActiveFilter\": \"");

            
            #line 103 "..\..\Areas\Survey\Views\Analyze\_Participation.cshtml"
                       Write(Resources.Labels.NoActiveFilter);

            
            #line default
            #line hidden
WriteLiteral("\",\r\n        \"Active\": \"");

            
            #line 104 "..\..\Areas\Survey\Views\Analyze\_Participation.cshtml"
              Write(Resources.Labels.Active);

            
            #line default
            #line hidden
WriteLiteral("\"\r\n    };\r\n\r\n    var currentFilter = JSON.parse(\'");

            
            #line 107 "..\..\Areas\Survey\Views\Analyze\_Participation.cshtml"
                             Write(MvcHtmlString.Create(HttpUtility.JavaScriptStringEncode(Model.Filter.ToJson())));

            
            #line default
            #line hidden
WriteLiteral("\');\r\n</script>");

        }
    }
}
#pragma warning restore 1591
