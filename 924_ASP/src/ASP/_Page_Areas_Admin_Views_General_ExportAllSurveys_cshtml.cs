/*
 * Renders the dialog that exports all of a client's surveys. The form holds a hidden client id and
 * text boxes for a database name and a start survey id. The actual work is done by a script
 * section that runs in the browser. When confirm is clicked, the script asks GetAllSurveys for the
 * client's surveys and can trim the list by the start id. It then calls ExportSurvey for each
 * survey in turn, waiting for each call to finish. After each export it navigates to
 * GetExportationFile with the returned file name and type. Once an error occurs, the remaining
 * exports are skipped. The dialog closes when every survey in the list has been counted.
 */
using System.Web.Mvc.Html;
using A4Survey.Helpers;

namespace ASP {
    
    
    /// <summary>
    ///_Page_Areas_Admin_Views_General_ExportAllSurveys_cshtml
    /// </summary>
    public class _Page_Areas_Admin_Views_General_ExportAllSurveys_cshtml : System.Web.Mvc.WebViewPage<A4Survey.Areas.Admin.Models.ExportAllSurveysModel> {
        
        public _Page_Areas_Admin_Views_General_ExportAllSurveys_cshtml() {
        }
        
        protected global_asax ApplicationInstance {
            get {
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
        
        public override void Execute() {

            this.Layout = "~/Views/Shared/_LayoutDialog.cshtml";
            

WriteLiteral("\r\n\r\n");

            
            #line 1 "..\..\Areas\Admin\Views\General\ExportAllSurveys.cshtml"
  
    // Registers the script as the "scripts" section. Where it appears on the page is decided by
    // the layout, which renders the section.
    DefineSection("scripts", () =>
    {

            
            #line default
            #line hidden
// The start id trims the list only when it is non-empty. For example, with surveys 3, 7 and 12 and
// a start id of "7", parseInt gives 7 and the filter keeps 7 and 12, so count is 2. The second
// pass then brings processed to 2 and closes the dialog. Each ExportSurvey call is made with async
// false, so one export finishes before the next begins. If a call fails, errorOccurred stops later
// calls, but processed still rises, so the dialog still closes after the last item.
WriteLiteral("\r\n    <script type=\"text/javascript\">\r\n" +
"        $(document).ready(function () {\r\n" +
"            $(document).on(\"click\", \".v-confirmButton\", function (e) {\r\n" +
"                var clientId = $(\"#ClientId\").val();\r\n" +
"                var dbName = $(\"#DatabaseName\").val();\r\n" +
"                var ssId = $(\"#StartSurveyId\").val();\r\n" +
"\r\n" +
"                var errorOccurred = false;\r\n" +
"                var processed = 0;\r\n" +
"\r\n" +
"                a4.callServerMethod(a4.getAction(\"GetAllSurveys\", \"General\", \"Admin\"), { \"clientId\": clientId, \"databaseName\": dbName },\r\n" +
"                   function (result) {\r\n" +
"                       var count = result.surveys.length;\r\n" +
"\r\n" +
"                       if (ssId && result.surveys) {\r\n" +
"                           ssId = parseInt(ssId, 10);\r\n" +
"                           result.surveys = _.filter(result.surveys, function (s) { return s.Id >= ssId; });\r\n" +
"                           count = result.surveys.length;\r\n" +
"                       }\r\n" +
"\r\n" +
"                       _.each(result.surveys, function (s) {\r\n" +
"                           if (!errorOccurred) {\r\n" +
"                               var link = a4.getAction(\"ExportSurvey\", \"General\", \"Admin\") + \"?clientId=\" + clientId + \"&surveyId=\" + s.Id + \"&databaseName=\" + dbName;\r\n" +
"                               a4.showBusyBox();\r\n" +
"\r\n" +
"                               a4.callServerMethod(link, {},\r\n" +
"                               function (result) {\r\n" +
"                                   a4.hideBusyBox();\r\n" +
"                                   window.location = a4.getAction(\"GetExportationFile\", \"General\", \"Admin\", { filename: result.filename, type: result.type });\r\n" +
"                               },\r\n" +
"                               function (error) {\r\n" +
"                                   errorOccurred = true;\r\n" +
"                                   a4.onAjaxPageMethodError(error);\r\n" +
"                               }, { \"async\": false });\r\n" +
"                           }\r\n" +
"\r\n" +
"                           if (++processed == count) {\r\n" +
"                               modalDialog.close();\r\n" +
"                           }\r\n" +
"                       });\r\n" +
"                   }\r\n" +
"               );\r\n" +
"            });\r\n" +
"        });\r\n" +
"    </script>\r\n");

            
            #line 39 "..\..\Areas\Admin\Views\General\ExportAllSurveys.cshtml"
    });

            
            #line default
            #line hidden
WriteLiteral("\r\n");

            
            #line 40 "..\..\Areas\Admin\Views\General\ExportAllSurveys.cshtml"
   // The closing form tag is written when this using block ends, so the fields and the confirm
   // input must stay inside it.
   using (Html.BeginForm()) {

            
            #line default
            #line hidden
WriteLiteral("    <div id=\"RestoreSurveyEditor\" class=\"modernEditor compact\">\r\n        <div cl" +
"ass=\"header v-header\">\r\n            <div class=\"title\">");

            
            #line 42 "..\..\Areas\Admin\Views\General\ExportAllSurveys.cshtml"
                                          Write(Resources.Titles.ExportAllSurveys);

            
            #line default
            #line hidden
WriteLiteral("</div>\r\n        </div>\r\n\r\n");

WriteLiteral("        ");

            
            #line 45 "..\..\Areas\Admin\Views\General\ExportAllSurveys.cshtml"
   // The script reads this value with the selector #ClientId. The id that HiddenFor gives this
   // field must therefore not change.
   Write(Html.HiddenFor(x => x.ClientId));

            
            #line default
            #line hidden
WriteLiteral("\r\n");

WriteLiteral("        ");

            
            #line 46 "..\..\Areas\Admin\Views\General\ExportAllSurveys.cshtml"
   // Shows any model-state errors above the input fields.
   Write(Html.ValidationSummary());

            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n        <div id=\"RestoreSurveyContainer\" class=\"content\">\r\n");

WriteLiteral("            ");

            
            #line 49 "..\..\Areas\Admin\Views\General\ExportAllSurveys.cshtml"
       // The script reads the database name by the id DatabaseName. It passes this value to both
       // GetAllSurveys and ExportSurvey.
       Write(Html.SectionTextBoxFor(x => x.DatabaseName, Resources.Labels.DatabaseName));

            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n");

WriteLiteral("            ");

            
            #line 51 "..\..\Areas\Admin\Views\General\ExportAllSurveys.cshtml"
       // The script looks this field up as #StartSurveyId. If it is left empty, every survey that
       // GetAllSurveys returns is exported.
       Write(Html.SectionTextBoxFor(x => x.StartSurveyId, Resources.Labels.StartSurvey));

            
            #line default
            #line hidden
WriteLiteral("\r\n        </div>\r\n\r\n        <div class=\"footer fixed\">\r\n            <input ty" +
"pe=\"submit\" id=\"submit\" class=\"button primary v-confirmButton button-confirm\"" +
" value=\"");

            
            #line 54 "..\..\Areas\Admin\Views\General\ExportAllSurveys.cshtml"
                                                                                                                                                                                                                                                                                    // The v-confirmButton class on this input is the
                                                                                                                                                                                                                                                                                    // hook that the script's click handler listens for.
                                                                                                                                                                                                                                                                                    Write(Resources.Labels.Confirm);

            
            #line default
            #line hidden
// Cancel is a span that only closes the dialog, so it starts no export.
WriteLiteral("\" />\r\n            <span class=\"link-button button-cancel\" onclick=\"return modalDi" +
"alog.close()\">");

            
            #line 55 "..\..\Areas\Admin\Views\General\ExportAllSurveys.cshtml"
                                                                                 Write(Resources.Labels.Cancel);

            
            #line default
            #line hidden
WriteLiteral("</span>\r\n        </div>\r\n    </div>\r\n");

            
            #line 57 "..\..\Areas\Admin\Views\General\ExportAllSurveys.cshtml"
    }

            
            #line default
            #line hidden
        }
    }
}
#pragma warning restore 1591
