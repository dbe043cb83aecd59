namespace ASP
{
    using A4Survey;
    using A4Survey.Areas.Project.Models;
    using A4Survey.Filters;
    using A4Survey.Models;
    using Evsano.API;
    using Evsano.API.Projects;
    using Evsano.Resources;
    using System;
    using System.Data.SqlClient;
    using System.IO.Compression;
    using System.Runtime.Serialization.Json;
    using System.Security;
    using System.Security.Principal;
    using System.ServiceModel;
    using System.ServiceModel.Configuration;
    using System.ServiceModel.Security;
    using System.Web;
    using System.Web.Configuration;
    using System.Web.Mvc;
    using System.Web.Mvc.Html;
    using System.Web.Optimization;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.UI;
    using System.Xml;
    using System.Xml.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "4.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Areas/Project/Views/Extraction/Index.cshtml")]
    public class _Page_Areas_Project_Views_Extraction_Index_cshtml : System.Web.Mvc.WebViewPage<A4Survey.Areas.Project.Models.TaskModel>
    {
        protected global::ASP.global_asax ApplicationInstance
        {
            get
            {
                return ((global::ASP.global_asax)(this.Context.ApplicationInstance));
            }
        }

        public override void Execute()
        {
            
            #line 3 "..\..\Areas\Project\Views\Extraction\Index.cshtml"
  
    var projectId = ViewContext.RouteData.Values["ProjectId"];

            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n");

            
            #line 9 "..\..\Areas\Project\Views\Extraction\Index.cshtml"
 
DefineSection("scripts", () => {

WriteLiteral("\r\n");


WriteLiteral("    ");


            
            #line 11 "..\..\Areas\Project\Views\Extraction\Index.cshtml"
Write(Scripts.Render("~/bundles/project/extraction"));

            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n\r\n    <script");

WriteLiteral(" type=\"text/javascript\"");

WriteLiteral(">\r\n        var resources = {\r\n            \"Id\": \"");


            
            #line 16 "..\..\Areas\Project\Views\Extraction\Index.cshtml"
              Write(Html.Raw(Resources.Labels.Id));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"Name\": \"");


            
            #line 17 "..\..\Areas\Project\Views\Extraction\Index.cshtml"
                Write(Html.Raw(Resources.Labels.Name));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"Status\": \"");


            
            #line 18 "..\..\Areas\Project\Views\Extraction\Index.cshtml"
                  Write(Html.Raw(Resources.Labels.Status));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"Progression\": \"");


            
            #line 19 "..\..\Areas\Project\Views\Extraction\Index.cshtml"
                       Write(Html.Raw(Resources.Labels.Progression));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"DataSourceType\": \"");


            
            #line 20 "..\..\Areas\Project\Views\Extraction\Index.cshtml"
                           Write(Html.Raw(Resources.Labels.DataSourceType));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"FileName\": \"");


            
            #line 21 "..\..\Areas\Project\Views\Extraction\Index.cshtml"
                      Write(Html.Raw(Resources.Labels.Filename));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"LastRun\": \"");


            
            #line 22 "..\..\Areas\Project\Views\Extraction\Index.cshtml"
                    Write(Html.Raw(Resources.Labels.LastRun));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"CreationDate\": \"");


            
            #line 23 "..\..\Areas\Project\Views\Extraction\Index.cshtml"
                         Write(Html.Raw(Resources.Labels.CreatedOn));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"Stop\": \"");


            
            #line 24 "..\..\Areas\Project\Views\Extraction\Index.cshtml"
                  Write(Html.Raw(Resources.Labels.Stop));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"Execute\": \"");


            
            #line 25 "..\..\Areas\Project\Views\Extraction\Index.cshtml"
                    Write(Html.Raw(Resources.Labels.ExecuteNow));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"Delete\": \"");


            
            #line 26 "..\..\Areas\Project\Views\Extraction\Index.cshtml"
                    Write(Html.Raw(Resources.Labels.Delete));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"Copy\": \"");


            
            #line 27 "..\..\Areas\Project\Views\Extraction\Index.cshtml"
                  Write(Html.Raw(Resources.Labels.Copy));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"Edit\": \"");


            
            #line 28 "..\..\Areas\Project\Views\Extraction\Index.cshtml"
                  Write(Html.Raw(Resources.Labels.Edit));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"Completed\": \"");


            
            #line 29 "..\..\Areas\Project\Views\Extraction\Index.cshtml"
                       Write(Html.Raw(Resources.Types.TaskStatusCompleted));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"Failed\": \"");


            
            #line 30 "..\..\Areas\Project\Views\Extraction\Index.cshtml"
                    Write(Html.Raw(Resources.Types.TaskStatusFailed));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"Pending\": \"");


            
            #line 31 "..\..\Areas\Project\Views\Extraction\Index.cshtml"
                     Write(Html.Raw(Resources.Types.TaskStatusPending));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"Running\": \"");


            
            #line 32 "..\..\Areas\Project\Views\Extraction\Index.cshtml"
                     Write(Html.Raw(Resources.Types.TaskStatusRunning));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"Stopped\": \"");


            
            #line 33 "..\..\Areas\Project\Views\Extraction\Index.cshtml"
                     Write(Html.Raw(Resources.Types.TaskStatusStopped));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"ExecuteNow\": \"");


            
            #line 34 "..\..\Areas\Project\Views\Extraction\Index.cshtml"
                       Write(Html.Raw(Resources.Types.ScheduleType_ExecuteNow));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"Title\": \"");


            
            #line 35 "..\..\Areas\Project\Views\Extraction\Index.cshtml"
                  Write(Resources.Labels.Title);

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"UserName\": \"");


            
            #line 36 "..\..\Areas\Project\Views\Extraction\Index.cshtml"
                     Write(Resources.Labels.UserName);

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"NotAvailable\": \"");


            
            #line 37 "..\..\Areas\Project\Views\Extraction\Index.cshtml"
                        Write(Html.Raw(Resources.Labels.NotAvailable));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"DownloadFile\": \"");


            
            #line 38 "..\..\Areas\Project\Views\Extraction\Index.cshtml"
                         Write(Html.Raw(Resources.Labels.DownloadFile));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"ViewTaskHistory\": \"");


            
            #line 39 "..\..\Areas\Project\Views\Extraction\Index.cshtml"
                          Write(Html.Raw(Resources.Labels.ViewTaskHistory));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"ExportedFilesBrowser\": \"");


            
            #line 40 "..\..\Areas\Project\Views\Extraction\Index.cshtml"
                              Write(Html.Raw(Resources.Titles.ExportedFilesBrowser));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"ModifiedOn\": \"");


            
            #line 41 "..\..\Areas\Project\Views\Extraction\Index.cshtml"
                       Write(Html.Raw(Resources.Labels.ModifiedOn));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"DeleteTaskWarning\": \"");


            
            #line 42 "..\..\Areas\Project\Views\Extraction\Index.cshtml"
                            Write(Html.Raw(Resources.BlockTexts.DeleteTaskWarning));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"Properties\": \"");


            
            #line 43 "..\..\Areas\Project\Views\Extraction\Index.cshtml"
                       Write(Html.Raw(Resources.Labels.Properties));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"SearchExtractions\": \"");


            
            #line 44 "..\..\Areas\Project\Views\Extraction\Index.cshtml"
                              Write(Html.Raw(Resources.Labels.SearchExtractions));

            
            #line default
            #line hidden
WriteLiteral("\"\r\n        };\r\n\r\n        var confirmDeleteImportationsResources = {\r\n            " +
"\"SingularName\": \"");


            
            #line 49 "..\..\Areas\Project\Views\Extraction\Index.cshtml"
                           Write(Html.Raw(Resources.Labels.Extraction));

            
            #line default
            #line hidden
WriteLiteral("\"\r\n        };\r\n    </script>\r\n");


            
            #line 52 "..\..\Areas\Project\Views\Extraction\Index.cshtml"
});

            
            #line default
            #line hidden
WriteLiteral("\r\n");


            
            #line 54 "..\..\Areas\Project\Views\Extraction\Index.cshtml"
 
DefineSection("styles", () => {

            
            #line default
            #line hidden
WriteLiteral("\r\n");


WriteLiteral("    ");


            
            #line 56 "..\..\Areas\Project\Views\Extraction\Index.cshtml"
Write(Styles.Render("~/Content/Style/Project/Extraction/css"));

            
            #line default
            #line hidden
WriteLiteral("\r\n");


            
            #line 57 "..\..\Areas\Project\Views\Extraction\Index.cshtml"
});

            
            #line default
            #line hidden
WriteLiteral("\r\n<div");

WriteLiteral(" class=\"extraction v-extraction\"");

WriteLiteral(">\r\n    <div");

WriteLiteral(" id=\"main-header\"");

WriteLiteral(">\r\n");


WriteLiteral("        ");


            
            #line 60 "..\..\Areas\Project\Views\Extraction\Index.cshtml"
   Write(Html.Partial("_MainHeader"));

            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n        <div");

WriteLiteral(" class=\"toolbar\"");

WriteLiteral(">\r\n            <div");

WriteLiteral(" class=\"button-group dropdown-container button-group-actions\"");

WriteLiteral(">\r\n                <div");

WriteLiteral(" class=\"button dropdown-toggle\"");

WriteLiteral(">");


                                             Write(Resources.Labels.Actions);

WriteLiteral("<span");

WriteLiteral(" class=\"icon-right fa fa-caret-down\"");

WriteLiteral("></span></div>\r\n                <ul");

WriteLiteral(" class=\"dropdown-menu\"");

WriteLiteral(">\r\n                    <li");

WriteLiteral(" class=\"h-copyExtractionFrom button-copyfrom\"");

WriteLiteral("><a");

WriteLiteral(" href=\"#\"");

WriteLiteral(">");


                                                                                         Write(Resources.Labels.CopyExtractionFrom);

WriteLiteral("</a></li>\r\n                </ul>\r\n            </div>\r\n            <div");

WriteLiteral(" class=\"button-group dropdown-container h-newExtractionMenu button-group-new\"");

WriteLiteral(">\r\n                <div");

WriteLiteral(" class=\"button important dropdown-toggle\"");

WriteLiteral(">");


                                                               Write(Resources.Labels.New);

WriteLiteral("<span");

WriteLiteral(" class=\"icon-right fa fa-caret-down\"");

WriteLiteral("></span></div>\r\n                <ul");

WriteLiteral(" class=\"dropdown-menu\"");

WriteLiteral(">\r\n                    <li");

WriteLiteral(" class=\"h-newExtraction\"");

WriteLiteral(">");


                                             Write(Html.ActionLink(Resources.Types.DtsTypesAccess, "ExtractionWizard", new { projectId, dtsType = DtsTypes.Access }));

WriteLiteral("</li>\r\n                    <li");

WriteLiteral(" class=\"h-newExtraction\"");

WriteLiteral(">");


                                             Write(Html.ActionLink(Resources.Types.DtsTypesCommandCenter, "ExtractionWizard", new { projectId, dtsType = DtsTypes.CommandCenter }));

WriteLiteral("</li>\r\n                    <li");

WriteLiteral(" class=\"h-newExtraction\"");

WriteLiteral(">");


                                             Write(Html.ActionLink(Resources.Types.DtsTypesCsv, "ExtractionWizard", new { projectId, dtsType = DtsTypes.Csv }));

WriteLiteral("</li>\r\n                    <li");

WriteLiteral(" class=\"h-newExtraction\"");

WriteLiteral(">");


                                             Write(Html.ActionLink(Resources.Types.DtsTypesCsvEx, "ExtractionWizard", new { projectId, dtsType = DtsTypes.CsvEx }));

WriteLiteral("</li>\r\n                    <li");

WriteLiteral(" class=\"h-newExtraction\"");

WriteLiteral(">");


                                             Write(Html.ActionLink(Resources.Types.DtsTypesSav, "ExtractionWizard", new { projectId, dtsType = DtsTypes.Sav }));

WriteLiteral("</li>\r\n                    <li");

WriteLiteral(" class=\"h-newExtraction\"");

WriteLiteral(">");


                                             Write(Html.ActionLink(Resources.Types.DtsTypesSeq, "ExtractionWizard", new { projectId, dtsType = DtsTypes.Seq }));

WriteLiteral("</li>\r\n                    <li");

WriteLiteral(" class=\"h-newExtraction\"");

WriteLiteral(">");


                                             Write(Html.ActionLink(Resources.Types.DtsTypesXml, "ExtractionWizard", new { projectId, dtsType = DtsTypes.Xml }));

WriteLiteral("</li>\r\n                    <li");

WriteLiteral(" class=\"h-newExtraction\"");

WriteLiteral(">");


                                             Write(Html.ActionLink(Resources.Types.DtsTypesTxt, "ExtractionWizard", new { projectId, dtsType = DtsTypes.Txt }));

WriteLiteral("</li>\r\n                </ul>\r\n            </div>\r\n        </div>\r\n        <div");

WriteLiteral(" class=\"header-info\"");

WriteLiteral(">\r\n");


            
            #line 75 "..\..\Areas\Project\Views\Extraction\Index.cshtml"
            System.Web.Mvc.Html.ChildActionExtensions.RenderAction(Html, "VerifyServiceServerStatus", new {projectId = Model.ProjectId });

            
            #line default
            #line hidden
WriteLiteral("\r\n        </div>\r\n    </div>\r\n    <div");

WriteLiteral(" class=\"main-content\"");

WriteLiteral(">\r\n        <div");

WriteLiteral(" class=\"h-extractionTable\"");

WriteLiteral("></div>\r\n        <div");

WriteLiteral(" class=\"status-message v-statusMessage\"");

WriteLiteral("></div>\r\n    </div>\r\n</div>\r\n");

        }
    }
}
#pragma warning restore 1591
