namespace ASP
{
    using System;
    using TelvoTia.Models;
    using System.IO;
    using System.Web;
    using System.Web.Helpers;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Optimization;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.UI;
    using TelvoTia;
    using TelvoTia.Areas.Survey.Models;
    using System.Security.Principal;
    using System.Security.Authentication;
    using Evsano;
    using Evsano.API.Security;
    using Evsano.Resources;

    [System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Areas/Survey/Views/TextHighlighter/TextHighlighterResults.cshtml")]
    public class _Page_Areas_Survey_Views_TextHighlighter_TextHighlighterResults_cshtml : System.Web.Mvc.WebViewPage<A4Survey.Areas.Survey.Models.TextHighlighterModel>
    {
        public _Page_Areas_Survey_Views_TextHighlighter_TextHighlighterResults_cshtml()
        {
        }
        protected global_asax ApplicationInstance
        {
            get
            {
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
        public override void Execute()
        {
            DefineSection("styles", () => {
                WriteLiteral("\r\n");
                WriteLiteral("    ");
                
                #line 2 "..\..\Areas\Survey\Views\TextHighlighter\TextHighlighterResults.cshtml"
                Write(System.Web.Optimization.Styles.Render("~/Content/Style/Survey/TextHighlighter/css"));

                #line default
                #line hidden
                WriteLiteral("\r\n");
                WriteLiteral("    ");
                
                #line 3 "..\..\Areas\Survey\Views\TextHighlighter\TextHighlighterResults.cshtml"
                Write(System.Web.Optimization.Styles.Render("~/Content/Style/Survey/AdvancedAnalyticsCommon/css"));

                #line default
                #line hidden
                WriteLiteral("\r\n");
            }
);
            WriteLiteral("\r\n");
            
            #line 4 "..\..\Areas\Survey\Views\TextHighlighter\TextHighlighterResults.cshtml"
 
    DefineSection("scripts", () => {

            
            #line default
            #line hidden
            WriteLiteral("\r\n");
            WriteLiteral("    ");
            
            #line 6 "..\..\Areas\Survey\Views\TextHighlighter\TextHighlighterResults.cshtml"
Write(System.Web.Optimization.Scripts.Render("~/bundles/plugins/unveil"));

            #line default
            #line hidden
            WriteLiteral("\r\n    <script src=\"//cdn.amcharts.com/lib/4/core.js\"></script>\r\n    <script src" +
"=\"//cdn.amcharts.com/lib/4/charts.js\"></script>\r\n    <script type=\"text/javascri" +
"pt\">\r\n        am4core.addLicense(\"AMCHARTS_LICENSE_KEY\");\r\n        var textHighlighterConfig = ");
            
            #line 10 "..\..\Areas\Survey\Views\TextHighlighter\TextHighlighterResults.cshtml"
                 Write(Html.Raw(Json.Encode(Model.TextHighlighterConfiguration)));

            #line default
            #line hidden
            WriteLiteral(";\r\n    </script>\r\n");
            WriteLiteral("    ");
            
            #line 12 "..\..\Areas\Survey\Views\TextHighlighter\TextHighlighterResults.cshtml"
    Write(System.Web.Optimization.Scripts.Render("~/bundles/survey/textHighlighter"));

            #line default
            #line hidden
            WriteLiteral("\r\n");
            WriteLiteral("    ");
            
            #line 13 "..\..\Areas\Survey\Views\TextHighlighter\TextHighlighterResults.cshtml"
Write(System.Web.Optimization.Scripts.Render("~/bundles/survey/advancedAnalytics/advancedAnalyticsCommon"));

            #line default
            #line hidden
            WriteLiteral("\r\n");
            
            #line 14 "..\..\Areas\Survey\Views\TextHighlighter\TextHighlighterResults.cshtml"
    
});

            
            #line default
            #line hidden
            WriteLiteral("\r\n<div id=\"main-header\">\r\n");
            WriteLiteral("    ");
            
            #line 17 "..\..\Areas\Survey\Views\TextHighlighter\TextHighlighterResults.cshtml"
Write(Html.Partial("_MainHeader"));

            #line default
            #line hidden
            WriteLiteral("\r\n    <div class=\"toolbar\">\r\n");
            
            #line 19 "..\..\Areas\Survey\Views\TextHighlighter\TextHighlighterResults.cshtml"
          
            if (Model.SurveyIsActivated)
            {

            
            #line default
            #line hidden
            WriteLiteral("            <section id=\"onDemandUpdate\" class=\"hide-action-events\">\r\n");
            
            #line 23 "..\..\Areas\Survey\Views\TextHighlighter\TextHighlighterResults.cshtml"
                 if (Model.CanCreateDashboards)
                {

            
            #line default
            #line hidden
            WriteLiteral("                    <div class=\"button important dropdown-toggle disabled\" id=" +
"\"onDemandButton\" onclick=\"runOnDemandUpdate(this)\">");
            
            #line 25 "..\..\Areas\Survey\Views\TextHighlighter\TextHighlighterResults.cshtml"
                                                                                                                                        Write(Resources.Labels.Update);

            
            #line default
            #line hidden
            WriteLiteral("</div>\r\n");
            
            #line 26 "..\..\Areas\Survey\Views\TextHighlighter\TextHighlighterResults.cshtml"
                }

            
            #line default
            #line hidden
            WriteLiteral("            </section>\r\n");
            
            #line 28 "..\..\Areas\Survey\Views\TextHighlighter\TextHighlighterResults.cshtml"
        }

            
            #line default
            #line hidden
            WriteLiteral("        <input type=\"button\" id=\"btnTextHighlightExport\" class=\"button primary" +
" export-button\"");
            WriteAttribute("value", Tuple.Create(" value=\"", 1339), Tuple.Create("\"", 1380)
            
            #line 29 "..\..\Areas\Survey\Views\TextHighlighter\TextHighlighterResults.cshtml"
, Tuple.Create(Tuple.Create("", 1347), Tuple.Create<System.Object, System.Int32>(Resources.Labels.DashboardExport

            
            #line default
            #line hidden
, 1347), false)
);
            WriteLiteral(" />\r\n    </div>\r\n</div>\r\n\r\n<div class=\"text-highlighter-content\">\r\n");
            WriteLiteral("    ");
            
            #line 35 "..\..\Areas\Survey\Views\TextHighlighter\TextHighlighterResults.cshtml"
Write(Html.Partial("~/Areas/Survey/Views/Shared/Controls/_LoadingAnimation.cshtml"));

            #line default
            #line hidden
            WriteLiteral("\r\n");
            
            #line 36 "..\..\Areas\Survey\Views\TextHighlighter\TextHighlighterResults.cshtml"
     if (Model.SurveyIsActivated)
    {
        
            
            #line default
            #line hidden
            
            #line 38 "..\..\Areas\Survey\Views\TextHighlighter\TextHighlighterResults.cshtml"
   Html.RenderAction("VerifySurveyStatus");

            
            #line default
            #line hidden
            
            #line 38 "..\..\Areas\Survey\Views\TextHighlighter\TextHighlighterResults.cshtml"
                                                

    }

            
            #line default
            #line hidden
            WriteLiteral("    ");
            
            #line 41 "..\..\Areas\Survey\Views\TextHighlighter\TextHighlighterResults.cshtml"
Write(Html.Partial("_TextHighlighterResults"));

            
            #line default
            #line hidden
            WriteLiteral("\r\n</div>\r\n\r\n<script>\r\n    var createDashboardResources = {\r\n        \"LoadD" +
"ashboard\": \"");
            
            #line 45 "..\..\Areas\Survey\Views\TextHighlighter\TextHighlighterResults.cshtml"
                 Write(Html.Raw(Resources.InlineTexts.LoadDashboard));

            
            #line default
            #line hidden
            WriteLiteral("\",\r\n        \"TextHighlights\": \"");
            
            #line 46 "..\..\Areas\Survey\Views\TextHighlighter\TextHighlighterResults.cshtml"
                       Write(Html.Raw(Resources.Labels.TextHighlights));

            
            #line default
            #line hidden
            WriteLiteral("\",\r\n        \"CreateDashboardTitle\": \"");
            
            #line 47 "..\..\Areas\Survey\Views\TextHighlighter\TextHighlighterResults.cshtml"
                             Write(Html.Raw(Resources.Labels.CreateDashboard));

            
            #line default
            #line hidden
            WriteLiteral("\",\r\n        \"CreateDashboardDescription\": \"");
            
            #line 48 "..\..\Areas\Survey\Views\TextHighlighter\TextHighlighterResults.cshtml"
                                   Write(Html.Raw(Resources.InlineTexts.CreateDashboardConfirmation));

            
            #line default
            #line hidden
            WriteLiteral("\",\r\n        \"UpdateDashboardTitle\": \"");
            
            #line 49 "..\..\Areas\Survey\Views\TextHighlighter\TextHighlighterResults.cshtml"
                             Write(Html.Raw(Resources.Labels.UpdateDashboardHeader));

            
            #line default
            #line hidden
            WriteLiteral("\",\r\n        \"UpdateDashboardDescription\": \"");
            
            #line 50 "..\..\Areas\Survey\Views\TextHighlighter\TextHighlighterResults.cshtml"
                                   Write(Html.Raw(Resources.InlineTexts.UpdateDashboardDescription));

            
            #line default
            #line hidden
            WriteLiteral("\",\r\n        \"DashboardUpdateAvailable\": \"");
            
            #line 51 "..\..\Areas\Survey\Views\TextHighlighter\TextHighlighterResults.cshtml"
                                 Write(Html.Raw(Resources.InlineTexts.DashboardUpdateAvailable));

            
            #line default
            #line hidden
            WriteLiteral("\",\r\n        \"DashboardUpdateSuccess\": \"");
            
            #line 52 "..\..\Areas\Survey\Views\TextHighlighter\TextHighlighterResults.cshtml"
                              Write(Html.Raw(Resources.InlineTexts.DashboardSuccess));

            
            #line default
            #line hidden
            WriteLiteral("\",\r\n    };\r\n\r\n    var dashboardErrorMessages = {\r\n        \"QuestionHasNoResp" +
"onses\": \"");
            
            #line 56 "..\..\Areas\Survey\Views\TextHighlighter\TextHighlighterResults.cshtml"
                                  Write(Html.Raw(Resources.ErrorMessages.QuestionHasNoResponses));

            
            #line default
            #line hidden
            WriteLiteral("\",\r\n        \"NoLicensesForDashboardCreation\": \"");
            
            #line 57 "..\..\Areas\Survey\Views\TextHighlighter\TextHighlighterResults.cshtml"
                                          Write(Html.Raw(Resources.ErrorMessages.TexthighlighterLimitReached));

            
            #line default
            #line hidden
            WriteLiteral("\",\r\n        \"NoLicensesForDashboardUpdate\": \"");
            
            #line 58 "..\..\Areas\Survey\Views\TextHighlighter\TextHighlighterResults.cshtml"
                                        Write(Html.Raw(Resources.ErrorMessages.TexthighlighterLimitReached));

            
            #line default
            #line hidden
            WriteLiteral("\"\r\n    };\r\n\r\n    var resources = {\r\n        \"Popular\": \"");
            
            #line 62 "..\..\Areas\Survey\Views\TextHighlighter\TextHighlighterResults.cshtml"
                 Write(Html.Raw(Resources.Labels.Popular));

            
            #line default
            #line hidden
            WriteLiteral("\",\r\n        \"Frequent\": \"");
            
            #line 63 "..\..\Areas\Survey\Views\TextHighlighter\TextHighlighterResults.cshtml"
                  Write(Html.Raw(Resources.Labels.Frequent));

            
            #line default
            #line hidden
            WriteLiteral("\",\r\n        \"Common\": \"");
            
            #line 64 "..\..\Areas\Survey\Views\TextHighlighter\TextHighlighterResults.cshtml"
                 Write(Html.Raw(Resources.Labels.Common));

            
            #line default
            #line hidden
            WriteLiteral("\",\r\n        \"Rare\": \"");
            
            #line 65 "..\..\Areas\Survey\Views\TextHighlighter\TextHighlighterResults.cshtml"
               Write(Html.Raw(Resources.Labels.Rare));

            
            #line default
            #line hidden
            WriteLiteral("\",\r\n        \"Total\": \"");
            
            #line 66 "..\..\Areas\Survey\Views\TextHighlighter\TextHighlighterResults.cshtml"
                Write(Html.Raw(Resources.Labels.Total));

            
            #line default
            #line hidden
            WriteLiteral("\",\r\n        \"SearchComments\": \"");
            
            #line 67 "..\..\Areas\Survey\Views\TextHighlighter\TextHighlighterResults.cshtml"
                         Write(Html.Raw(Resources.Labels.SearchComments));

            
            #line default
            #line hidden
            WriteLiteral("\"\r\n    };\r\n\r\n    var textHighlighterExport = {\r\n        \"ExportExcelHeader\"" +
": \"");
            
            #line 71 "..\..\Areas\Survey\Views\TextHighlighter\TextHighlighterResults.cshtml"
                          Write(Html.Raw(Resources.Labels.ExportExcelHeader));

            
            #line default
            #line hidden
            WriteLiteral("\",\r\n        \"ExportExcelDescription\": \"");
            
            #line 72 "..\..\Areas\Survey\Views\TextHighlighter\TextHighlighterResults.cshtml"
                               Write(Html.Raw(Resources.InlineTexts.TextHighlighterExportExcelConfirmationMsg));

            
            #line default
            #line hidden
            WriteLiteral("\",\r\n        \"ExportExcelLoadText\": \"");
            
            #line 73 "..\..\Areas\Survey\Views\TextHighlighter\TextHighlighterResults.cshtml"
                                Write(Html.Raw(Resources.InlineTexts.ExportExcelLoadText));

            
            #line default
            #line hidden
            WriteLiteral("\"\r\n    };\r\n</script>");
        }
    }
}
#pragma warning restore 1591
