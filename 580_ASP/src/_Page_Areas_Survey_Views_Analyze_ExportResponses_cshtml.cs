/*
 * Renders the survey response-export page. It reads the survey id from the current route, then
 * defines a scripts section that loads the analyze bundle and two JavaScript objects of localized
 * strings. It then writes the page header and a New dropdown whose links all go to the
 * ExportResponsesWizard action. Those links carry the same survey id and differ only by their
 * ExtractionFormat value. The Archive entry is added only when the model allows reading PII, and
 * the extraction table container is left empty in the markup.
 */
#pragma warning disable 1591

namespace ASP
{
    using System;
    using System.Web;
    using System.Web.Helpers;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Optimization;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.WebPages;
    using Evsano.API.Enums;
    using Resources;

    public class _Page_Areas_Survey_Views_Analyze_ExportResponses_cshtml : System.Web.Mvc.WebViewPage<dynamic>
    {
    /// <summary>
    /// The current HttpContext's application object is cast to global_asax; if the running
    /// application object is of another type, the cast throws InvalidCastException.
    /// </summary>
    protected global_asax ApplicationInstance
    {
        get
        {
            return ((global_asax)(this.Context.ApplicationInstance));
        }
    }

        public override void Execute()
        {

WriteLiteral("\r\n");

// surveyId stays an object taken straight from the route values, so it is null when the route has
// no SurveyId entry; every wizard link below reuses it unconverted.
object surveyId = ViewContext.RouteData.Values["SurveyId"];

WriteLiteral("\r\n\r\n");


// DefineSection only registers this callback; the layout decides where, and whether, the scripts
// section is written.
DefineSection("scripts", () => {

WriteLiteral("\r\n");

WriteLiteral("    ");

Write(Scripts.Render("~/bundles/survey/analyze"));

WriteLiteral("\r\n\r\n    ");

// Script reads the fixed keys of this object, and some keys differ from their resource name (for
// example, CreationDate comes from Labels.CreatedOn). Html.Raw writes each label without HTML
// encoding, between the JavaScript double quotes.
WriteLiteral(@"<script type=""text/javascript"">
        var resources = {
            ""Id"": """);

               Write(Html.Raw(Labels.Id));

WriteLiteral("\",\r\n            \"Name\": \"");

                 Write(Html.Raw(Labels.Name));

WriteLiteral("\",\r\n            \"Status\": \"");

                   Write(Html.Raw(Labels.Status));

WriteLiteral("\",\r\n            \"Type\": \"");

                 Write(Html.Raw(Labels.Type));

WriteLiteral("\",\r\n            \"Description\": \"");

                        Write(Html.Raw(Labels.Description));

WriteLiteral("\",\r\n            \"LastRun\": \"");

                   Write(Html.Raw(Labels.LastRun));

WriteLiteral("\",\r\n            \"NextRun\": \"");

                    Write(Html.Raw(Labels.NextRun));

WriteLiteral("\",\r\n            \"ExecuteNow\": \"");

                       Write(Html.Raw(Labels.ExecuteNow));

WriteLiteral("\",\r\n            \"CreationDate\": \"");

                        Write(Html.Raw(Labels.CreatedOn));

WriteLiteral("\",\r\n            \"Stop\": \"");

                  Write(Html.Raw(Labels.Stop));

WriteLiteral("\",\r\n            \"Delete\": \"");

                    Write(Html.Raw(Labels.Delete));

WriteLiteral("\",\r\n            \"Rename\": \"");

                    Write(Html.Raw(Labels.Rename));

WriteLiteral("\",\r\n            \"Add\": \"");

                 Write(Html.Raw(Labels.Add));

WriteLiteral("\",\r\n            \"Manage\": \"");

                    Write(Html.Raw(Labels.Manage));

WriteLiteral("\",\r\n            \"ChangeCategory\": \"");

                          Write(Html.Raw(Labels.ChangeCategory));

WriteLiteral("\",\r\n            \"EditSchedule\": \"");

                         Write(Html.Raw(Labels.EditSchedule));

WriteLiteral("\",\r\n            \"Edit\": \"");

                 Write(Html.Raw(Labels.Edit));

WriteLiteral("\",\r\n            \"Copy\": \"");

                 Write(Html.Raw(Labels.Copy));

WriteLiteral("\",\r\n            \"History\": \"");

                    Write(Html.Raw(Labels.History));

WriteLiteral("\",\r\n            \"NotScheduled\": \"");

                        Write(Html.Raw(Labels.NotScheduled));

WriteLiteral("\",\r\n            \"NotAvailable\": \"");

                        Write(Html.Raw(Labels.NotAvailable));

WriteLiteral("\",\r\n            \"DownloadFile\": \"");

                        Write(Html.Raw(Labels.DownloadFile));

WriteLiteral("\",\r\n            \"Properties\": \"");

                     Write(Html.Raw(Labels.Properties));

WriteLiteral("\",\r\n            \"SearchExportResponses\": \"");

                           Write(Html.Raw(Labels.SearchExportResponses));

// confirmDeleteQuestionResources holds the texts for the delete confirmation dialog; its
// ConfirmButton reuses Labels.Delete, the same label as the Delete entry in resources.
WriteLiteral(@"""
        };

        var confirmDeleteQuestionResources = {
            ""Title"": """);

                   Write(Html.Raw(Titles.DeleteItems));

WriteLiteral("\",\r\n            \"Message\": \"");

                     Write(Html.Raw(BlockTexts.DeleteItems));

WriteLiteral("\",\r\n            \"ConfirmButton\": \"");

                        Write(Html.Raw(Labels.Delete));

WriteLiteral("\",\r\n            \"CheckBoxText\": \"");

                         Write(Html.Raw(InlineTexts.DeleteItemsConfirmation));

WriteLiteral("\"\r\n        };\r\n    </script>\r\n");

});

WriteLiteral("\r\n<div class=\"v-exportResponses\">\r\n    <div id=\"main-header\">\r\n");

WriteLiteral("        ");

   Write(Html.Partial("_MainHeader"));

WriteLiteral(@"
        <div class=""toolbar"">
            <div class=""button-group dropdown-container h-newExportMenu button-group-new"">
                <div class=""button important dropdown-toggle"">");

                                                                       Write(Labels.New);

WriteLiteral(" <span class=\"icon-right fa fa-caret-down\"></span></div>\r\n                <ul class=\"dropdown-menu\">\r\n                    <li class=\"h-newExcel\">");

                                     // Each menu item links to ExportResponsesWizard with the same
                                     // surveyId and id 0, and only format changes, so adding a
                                     // format means one more li with its ExtractionFormat value.
                                     // Note that the SPSS item passes ExtractionFormat.SAV.
                                     Write(Html.ActionLink(Types.Excel, "ExportResponsesWizard", new { surveyId, id = 0, format = ExtractionFormat.Excel }));

WriteLiteral("</li>\r\n                    <li class=\"h-newCsv\">");

                                   Write(Html.ActionLink(Types.CSV, "ExportResponsesWizard", new { surveyId, id = 0, format = ExtractionFormat.CSV }));

WriteLiteral("</li>\r\n                    <li class=\"h-newSpss\">");

                                    Write(Html.ActionLink(Types.SPSS, "ExportResponsesWizard", new { surveyId, id = 0, format = ExtractionFormat.SAV }));

WriteLiteral("</li>\r\n                    <li class=\"h-newText\">");

                                    Write(Html.ActionLink(Types.Text, "ExportResponsesWizard", new { surveyId, id = 0, format = ExtractionFormat.TXT }));

WriteLiteral("</li>\r\n                    <li class=\"h-newAccess\">");

                                      Write(Html.ActionLink(Types.Access, "ExportResponsesWizard", new { surveyId, id = 0, format = ExtractionFormat.Access }));

WriteLiteral("</li>\r\n                    <li class=\"h-newOpenEnd\">");

                                       Write(Html.ActionLink(Types.OpenEndForCoding, "ExportResponsesWizard", new { surveyId, id = 0, format = ExtractionFormat.OpenEndForCoding }));

// The EvsanoSurvey item is written with the hidden class, so it is in the markup but not shown
// while that class applies.
WriteLiteral("</li>\r\n                    <li class=\"h-newEvsano hidden\">");

                                         Write(Html.ActionLink(Types.EvsanoSurvey, "ExportResponsesWizard", new { surveyId, id = 0, format = ExtractionFormat.EvsanoSurvey }));

WriteLiteral("</li>\r\n                    \r\n");

                     // Model is dynamic, so CanReadPII is looked up at runtime, and a model
                     // without that member makes rendering throw. When CanReadPII is false, the
                     // Archive item is left out of the markup entirely rather than hidden.
                     if (Model.CanReadPII)
                    {

WriteLiteral("                    <li class=\"h-newArchive\">");

                                         Write(Html.ActionLink(Types.Archive, "ExportResponsesWizard", new { surveyId, id = 0, format = ExtractionFormat.Archive }));

WriteLiteral("</li>\r\n");

                    }

WriteLiteral("                </ul>\r\n            </div>\r\n        </div>\r\n        <div class=\"he" +
"ader-info\">\r\n");

       // RenderAction runs the Distribute controller's VerifyServiceServerStatus action within
       // this request and writes its output straight into header-info, passing the service name as
       // the serviceName route value.
       Html.RenderAction("VerifyServiceServerStatus", "Distribute", new { serviceName = "Torrira Task Server" });

// The extraction-table div is written empty; nothing in this view fills it.
WriteLiteral("\r\n        </div>\r\n    </div>\r\n    <div class=\"main-content\">\r\n        <div class=" +
"\"extraction-table v-extractionTable\"></div>\r\n    </div>\r\n</div>");

        }
    }
}
#pragma warning restore 1591
