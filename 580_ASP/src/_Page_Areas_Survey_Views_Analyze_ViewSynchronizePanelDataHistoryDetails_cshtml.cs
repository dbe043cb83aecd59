#pragma warning disable 1591

namespace ASP
{
    #line 5 "..\..\Areas\Survey\Views\Analyze\ViewSynchronizePanelDataHistoryDetails.cshtml"
    using System;
    
    #line default
    #line hidden
    using System.Data.SqlClient;
    using System.Linq;
    using System.Net.Http;
    using System.Runtime.CompilerServices;
    using System.Security.Permissions;
    using System.Web;
    using System.Web.Helpers;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Optimization;
    using System.Web.Routing;
    using System.Web.UI;
    using System.Web.WebPages;
    
    #line 1 "..\..\Areas\Survey\Views\Analyze\ViewSynchronizePanelDataHistoryDetails.cshtml"
    
    #line default
    #line hidden
    using Evsano.API;
    using Evsano.API.Logging;
    using Evsano.API.Reporting;
    using Evsano.API.Security;
    using Evsano.API.Utilities;
    using Evsano.Data;
    using Evsano.Data.DTO;
    using Evsano.Resources;
    using Newtonsoft.Json;
    using Torrira.Business.DataProcessing;
    
    #line 12 "..\..\Areas\Survey\Views\Analyze\ViewSynchronizePanelDataHistoryDetails.cshtml"
    
    #line default
    #line hidden
    
    [System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Web.Razor", "3.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Areas/Survey/Views/Analyze/ViewSynchronizePanelDataHistoryDetails.cshtml")]
    public class _Page_Areas_Survey_Views_Analyze_ViewSynchronizePanelDataHistoryDetails_cshtml : System.Web.Mvc.WebViewPage<Evsano.Data.DTO.PanelistSyncReport>
    {
        
        #line hidden

protected global_asax ApplicationInstance {
            get {
                return ((global_asax)(Context.ApplicationInstance));
            }
        }
public _Page_Areas_Survey_Views_Analyze_ViewSynchronizePanelDataHistoryDetails_cshtml()
        {
        }
        public override void Execute()
        {
            
            #line 2 "..\..\Areas\Survey\Views\Analyze\ViewSynchronizePanelDataHistoryDetails.cshtml"
  
    Layout = "~/Areas/Survey/Views/Shared/_LayoutDialog.cshtml";

            
            #line default
            #line hidden

WriteLiteral("\r\n\r\n");


            
            #line 5 "..\..\Areas\Survey\Views\Analyze\ViewSynchronizePanelDataHistoryDetails.cshtml"
  
    DefineSection("styles", () =>
    {

#line default
#line hidden

WriteLiteral("\r\n");

WriteLiteral("    ");

            
            #line 8 "..\..\Areas\Survey\Views\Analyze\ViewSynchronizePanelDataHistoryDetails.cshtml"
Write(Styles.Render("~/Content/Style/css"));

            
            #line default
            #line hidden
WriteLiteral("\r\n");

WriteLiteral("    ");

            
            #line 9 "..\..\Areas\Survey\Views\Analyze\ViewSynchronizePanelDataHistoryDetails.cshtml"
Write(Styles.Render("~/Content/Style/Fancybox/css"));

            
            #line default
            #line hidden
WriteLiteral("\r\n");

            
            #line 10 "..\..\Areas\Survey\Views\Analyze\ViewSynchronizePanelDataHistoryDetails.cshtml"
    });

#line default
#line hidden

WriteLiteral("\r\n");

    DefineSection("scripts", () =>
    {

#line default
#line hidden

WriteLiteral("\r\n");

WriteLiteral("    ");

            
            #line 13 "..\..\Areas\Survey\Views\Analyze\ViewSynchronizePanelDataHistoryDetails.cshtml"
Write(Scripts.Render("~/bundles/survey/responses"));

            
            #line default
            #line hidden
WriteLiteral("\r\n");

            
            #line 14 "..\..\Areas\Survey\Views\Analyze\ViewSynchronizePanelDataHistoryDetails.cshtml"
    });

            
            #line default
            #line hidden
WriteLiteral("\r\n");

            
            #line 17 "..\..\Areas\Survey\Views\Analyze\ViewSynchronizePanelDataHistoryDetails.cshtml"
using (Html.BeginForm())
{

            
            #line default
            #line hidden
WriteLiteral("    <div");

WriteLiteral(" class=\"modernEditor compact\"");

WriteLiteral(">\r\n        <div");

WriteLiteral(" class=\"header\"");

WriteLiteral(">\r\n            <div");

WriteLiteral(" class=\"title\"");

WriteLiteral(">");

            
            #line 20 "..\..\Areas\Survey\Views\Analyze\ViewSynchronizePanelDataHistoryDetails.cshtml"
                               Write(Resources.Titles.SynchronizePanelDataHistory);

            
            #line default
            #line hidden
WriteLiteral("</div>\r\n        </div>\r\n        <div");

WriteLiteral(" class=\"content v-synchronizePanelDataHistoryDetail\"");

WriteLiteral(">\r\n            <div>\r\n                <table");

WriteLiteral(" class=\"dataTable\"");

WriteLiteral(">\r\n                    <tr>\r\n                        <td>");

            
            #line 25 "..\..\Areas\Survey\Views\Analyze\ViewSynchronizePanelDataHistoryDetails.cshtml"
                       Write(Resources.Labels.TotalProcessedRespondents);

            
            #line default
            #line hidden
WriteLiteral("</td>\r\n                        <td>");

            
            #line 26 "..\..\Areas\Survey\Views\Analyze\ViewSynchronizePanelDataHistoryDetails.cshtml"
                       Write(Model.TotalUpdatedCases);

            
            #line default
            #line hidden
WriteLiteral("</td>\r\n                    </tr>\r\n                </table>\r\n            </" +
"div>\r\n            <br />\r\n            <div>\r\n                <table");

WriteLiteral(" class=\"data-table\"");

WriteLiteral(">\r\n                    <caption>");

            
            #line 32 "..\..\Areas\Survey\Views\Analyze\ViewSynchronizePanelDataHistoryDetails.cshtml"
                        Write(string.Format(Resources.Labels.UpdatedRespondents, Model.UpdatedRespondents.Count()));

            
            #line default
            #line hidden
WriteLiteral("</caption>\r\n                    <thead>\r\n                        <tr");

WriteLiteral(" class=\"header-row\"");

WriteLiteral(">\r\n                            <th");

WriteLiteral(" style=\"width: 15%\"");

WriteLiteral(">");

            
            #line 35 "..\..\Areas\Survey\Views\Analyze\ViewSynchronizePanelDataHistoryDetails.cshtml"
                                             Write(Resources.Labels.CaseId);

            
            #line default
            #line hidden
WriteLiteral("</th>\r\n                            <th>");

            
            #line 36 "..\..\Areas\Survey\Views\Analyze\ViewSynchronizePanelDataHistoryDetails.cshtml"
                           Write(Resources.Labels.Details);

            
            #line default
            #line hidden
WriteLiteral("</th>\r\n                        </tr>\r\n                    </thead>\r\n          " +
"          <tbody>\r\n");

            
            #line 39 "..\..\Areas\Survey\Views\Analyze\ViewSynchronizePanelDataHistoryDetails.cshtml"
                        
                            foreach (int caseId in Model.UpdatedRespondents.Keys)
                            {

#line default
#line hidden

WriteLiteral("                            <tr>\r\n                                <td>");

            
            #line 42 "..\..\Areas\Survey\Views\Analyze\ViewSynchronizePanelDataHistoryDetails.cshtml"
                               Write(caseId);

            
            #line default
            #line hidden
WriteLiteral("</td>\r\n                                <td>");

            
            #line 43 "..\..\Areas\Survey\Views\Analyze\ViewSynchronizePanelDataHistoryDetails.cshtml"
                               Write(string.Join(", ", Model.UpdatedRespondents[caseId]));

            
            #line default
            #line hidden
WriteLiteral("</td>\r\n                            </tr>\r\n");

            
            #line 45 "..\..\Areas\Survey\Views\Analyze\ViewSynchronizePanelDataHistoryDetails.cshtml"
                            }
                        

            
            #line default
            #line hidden
WriteLiteral("                    </tbody>\r\n                </table>\r\n            </div>\r\n" +
"            <br />\r\n            <div>\r\n                <table");

WriteLiteral(" class=\"data-table\"");

WriteLiteral(">\r\n                    <caption>");

            
            #line 52 "..\..\Areas\Survey\Views\Analyze\ViewSynchronizePanelDataHistoryDetails.cshtml"
                        Write(string.Format(Resources.Labels.NotUpdatedRespondents, Model.NotUpdatedRespondents.Count()));

            
            #line default
            #line hidden
WriteLiteral("</caption>\r\n                    <thead>\r\n                        <tr");

WriteLiteral(" class=\"header-row\"");

WriteLiteral(">\r\n                            <th");

WriteLiteral(" style=\"width: 15%\"");

WriteLiteral(">");

            
            #line 55 "..\..\Areas\Survey\Views\Analyze\ViewSynchronizePanelDataHistoryDetails.cshtml"
                                             Write(Resources.Labels.CaseId);

            
            #line default
            #line hidden
WriteLiteral("</th>\r\n                            <th>");

            
            #line 56 "..\..\Areas\Survey\Views\Analyze\ViewSynchronizePanelDataHistoryDetails.cshtml"
                           Write(Resources.Labels.Details);

            
            #line default
            #line hidden
WriteLiteral("</th>\r\n                        </tr>\r\n                    </thead>\r\n          " +
"          <tbody>\r\n");

            
            #line 59 "..\..\Areas\Survey\Views\Analyze\ViewSynchronizePanelDataHistoryDetails.cshtml"
                        
                            foreach (int caseId in Model.NotUpdatedRespondents.Keys)
                            {

#line default
#line hidden

WriteLiteral("                            <tr>\r\n                                <td>");

            
            #line 62 "..\..\Areas\Survey\Views\Analyze\ViewSynchronizePanelDataHistoryDetails.cshtml"
                               Write(caseId);

            
            #line default
            #line hidden
WriteLiteral("</td>\r\n                                <td>");

            
            #line 63 "..\..\Areas\Survey\Views\Analyze\ViewSynchronizePanelDataHistoryDetails.cshtml"
                               Write(string.Join(", ", Model.NotUpdatedRespondents[caseId]));

            
            #line default
            #line hidden
WriteLiteral("</td>\r\n                            </tr>\r\n");

            
            #line 65 "..\..\Areas\Survey\Views\Analyze\ViewSynchronizePanelDataHistoryDetails.cshtml"
                            }
                        

            
            #line default
            #line hidden
WriteLiteral("                    </tbody>\r\n                </table>\r\n            </div>\r\n  " +
"      </div>\r\n        <div");

WriteLiteral(" class=\"footer\"");

WriteLiteral(">\r\n            <span");

WriteLiteral(" class=\"link-button button-close\"");

WriteLiteral(" onclick=\"return modalDialog.close()\"");

WriteLiteral(">");

            
            #line 71 "..\..\Areas\Survey\Views\Analyze\ViewSynchronizePanelDataHistoryDetails.cshtml"
                                                                       Write(Resources.Labels.Close);

            
            #line default
            #line hidden
WriteLiteral("</span>\r\n        </div>\r\n    </div>\r\n");

            
            #line 74 "..\..\Areas\Survey\Views\Analyze\ViewSynchronizePanelDataHistoryDetails.cshtml"
}

            
            #line default
            #line hidden
        }
    }
}
#pragma warning restore 1591
