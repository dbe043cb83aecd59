/*
 * Renders the survey-area change log page: Execute registers a "scripts" section first and then
 * writes the page body. The section includes a script bundle, writes an inline resources object
 * that maps fixed keys to localized label and event-type texts, and writes enum details for the
 * change log event and object types. The body holds a shared header partial, a toolbar with an
 * export button, and an empty container with the h-changeLogsTable class. A factory class in the
 * second namespace builds new instances of the page.
 */
namespace ASP {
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
    using A4Survey.Helpers;
    
    
    /// <summary>
    /// ASP._Page_Areas_Survey_Views_ChangeLog_Index_cshtml
    /// </summary>
    public class _Page_Areas_Survey_Views_ChangeLog_Index_cshtml : System.Web.Mvc.WebViewPage<dynamic> {
        
        #line hidden

        #line 3 "..\..\Areas\Survey\Views\ChangeLog\Index.cshtml"
        /// <summary>
        /// Casts the request's application object to global_asax, so reading this property throws
        /// InvalidCastException if the running application object is of another type.
        /// </summary>
        protected global_asax ApplicationInstance {
            get {
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
        
        /// <summary>
        /// Writes run in the order shown, but the section lambda is only stored by DefineSection;
        /// its output appears wherever the layout renders "scripts", not at this point in the page.
        /// </summary>
        public override void Execute() {
            
// Everything written inside this lambda goes into the "scripts" section, so the bundle, the
// resources object and the enum details all reach the page through the layout.
DefineSection("scripts", () => {

WriteLiteral("\r\n    ");

            
            #line 4 "..\..\Areas\Survey\Views\ChangeLog\Index.cshtml"
// Scripts.Render writes script tags for the bundle path: one tag for the bundle when optimizations
// are on, otherwise one tag per file in it.
Write(Scripts.Render("~/Scripts/Survey/changeLog.js"));

            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n    <script");

WriteLiteral(" type=\"text/javascript\"");

// Opens a JavaScript object literal, and each key's value is a double-quoted string. Each later
// literal closes the previous value with a quote and comma and opens the next key, e.g. "Id":
// "<label>", "LogId": "<label>".
WriteLiteral(@">
        var resources = {
            ""Id"": """);

            
            #line 7 "..\..\Areas\Survey\Views\ChangeLog\Index.cshtml"
              // Html.Raw keeps the label text from being HTML-encoded, so it lands in the string
              // literal exactly as stored in the resources.
              Write(Html.Raw(Evsano.Resources.Labels.Id));

            
            #line default
            #line hidden
WriteLiteral(@""",
            ""LogId"": """);

            
            #line 8 "..\..\Areas\Survey\Views\ChangeLog\Index.cshtml"
                 Write(Html.Raw(Evsano.Resources.Labels.LogId));

            
            #line default
            #line hidden
WriteLiteral(@""",
            ""UserName"": """);

            
            #line 9 "..\..\Areas\Survey\Views\ChangeLog\Index.cshtml"
                   Write(Html.Raw(Evsano.Resources.Labels.UserName));

            
            #line default
            #line hidden
WriteLiteral(@""",
            ""EventTime"": """);

            
            #line 10 "..\..\Areas\Survey\Views\ChangeLog\Index.cshtml"
                     // Key names don't match the resource names: EventTime takes the Date label,
                     // EventType takes Event and ObjectType takes Type, so script code that reads
                     // resources by key depends on these keys and not on the resource names.
                     Write(Html.Raw(Evsano.Resources.Labels.Date));

            
            #line default
            #line hidden
WriteLiteral(@""",
            ""EventType"": """);

            
            #line 11 "..\..\Areas\Survey\Views\ChangeLog\Index.cshtml"
                     Write(Html.Raw(Evsano.Resources.Labels.Event));

            
            #line default
            #line hidden
WriteLiteral(@""",
            ""ObjectType"": """);

            
            #line 12 "..\..\Areas\Survey\Views\ChangeLog\Index.cshtml"
                      Write(Html.Raw(Evsano.Resources.Labels.Type));

            
            #line default
            #line hidden
WriteLiteral(@""",
            ""ObjectId"": """);

            
            #line 13 "..\..\Areas\Survey\Views\ChangeLog\Index.cshtml"
                      // ObjectId reuses the same Labels.Id text as the Id key, so both keys always
                      // show the same wording.
                      Write(Html.Raw(Evsano.Resources.Labels.Id));

            
            #line default
            #line hidden
WriteLiteral(@""",
            ""ObjectName"": """);

            
            #line 14 "..\..\Areas\Survey\Views\ChangeLog\Index.cshtml"
                        Write(Html.Raw(Evsano.Resources.Labels.Name));

            
            #line default
            #line hidden
WriteLiteral(@""",
            ""Description"": """);

            
            #line 15 "..\..\Areas\Survey\Views\ChangeLog\Index.cshtml"
                         Write(Html.Raw(Evsano.Resources.Labels.Description));

            
            #line default
            #line hidden
WriteLiteral(@""",
            ""Create"": """);

            
            #line 16 "..\..\Areas\Survey\Views\ChangeLog\Index.cshtml"
                      // From here to the Clear key, each value is the localized display text of
                      // one change log event type, taken from the Types resources instead of
                      // Labels.
                      Write(Html.Raw(Evsano.Resources.Types.ChangeLogEventTypeCreate));

            
            #line default
            #line hidden
WriteLiteral(@""",
            ""Update"": """);

            
            #line 17 "..\..\Areas\Survey\Views\ChangeLog\Index.cshtml"
                      Write(Html.Raw(Evsano.Resources.Types.ChangeLogEventTypeUpdate));

            
            #line default
            #line hidden
WriteLiteral(@""",
            ""Delete"": """);

            
            #line 18 "..\..\Areas\Survey\Views\ChangeLog\Index.cshtml"
                      Write(Html.Raw(Evsano.Resources.Types.ChangeLogEventTypeDelete));

            
            #line default
            #line hidden
WriteLiteral(@""",
            ""Copy"": """);

            
            #line 19 "..\..\Areas\Survey\Views\ChangeLog\Index.cshtml"
                    Write(Html.Raw(Evsano.Resources.Types.ChangeLogEventTypeCopy));

            
            #line default
            #line hidden
WriteLiteral(@""",
            ""Deploy"": """);

            
            #line 20 "..\..\Areas\Survey\Views\ChangeLog\Index.cshtml"
                      Write(Html.Raw(Evsano.Resources.Types.ChangeLogEventTypeDeploy));

            
            #line default
            #line hidden
WriteLiteral(@""",
            ""Reset"": """);

            
            #line 21 "..\..\Areas\Survey\Views\ChangeLog\Index.cshtml"
                      Write(Html.Raw(Evsano.Resources.Types.ChangeLogEventTypeReset));

            
            #line default
            #line hidden
WriteLiteral(@""",
            ""Restore"": """);

            
            #line 22 "..\..\Areas\Survey\Views\ChangeLog\Index.cshtml"
                       Write(Html.Raw(Evsano.Resources.Types.ChangeLogEventTypeRestore));

            
            #line default
            #line hidden
WriteLiteral(@""",
            ""Find"": """);

            
            #line 23 "..\..\Areas\Survey\Views\ChangeLog\Index.cshtml"
                     // The short key Find carries the ChangeLogEventTypeFindAndReplace text.
                     Write(Html.Raw(Evsano.Resources.Types.ChangeLogEventTypeFindAndReplace));

            
            #line default
            #line hidden
WriteLiteral(@""",
            ""Activate"": """);

            
            #line 24 "..\..\Areas\Survey\Views\ChangeLog\Index.cshtml"
                       Write(Html.Raw(Evsano.Resources.Types.ChangeLogEventTypeActivate));

            
            #line default
            #line hidden
WriteLiteral(@""",
            ""Deactivate"": """);

            
            #line 25 "..\..\Areas\Survey\Views\ChangeLog\Index.cshtml"
                         Write(Html.Raw(Evsano.Resources.Types.ChangeLogEventTypeDeactivate));

            
            #line default
            #line hidden
WriteLiteral(@""",
            ""Started"": """);

            
            #line 26 "..\..\Areas\Survey\Views\ChangeLog\Index.cshtml"
                      Write(Html.Raw(Evsano.Resources.Types.ChangeLogEventTypeStarted));

            
            #line default
            #line hidden
WriteLiteral(@""",
            ""Completed"": """);

            
            #line 27 "..\..\Areas\Survey\Views\ChangeLog\Index.cshtml"
                        Write(Html.Raw(Evsano.Resources.Types.ChangeLogEventTypeCompleted));

            
            #line default
            #line hidden
WriteLiteral(@""",
            ""Error"": """);

            
            #line 28 "..\..\Areas\Survey\Views\ChangeLog\Index.cshtml"
                    Write(Html.Raw(Evsano.Resources.Types.ChangeLogEventTypeError));

            
            #line default
            #line hidden
WriteLiteral(@""",
            ""Clear"": """);

            
            #line 29 "..\..\Areas\Survey\Views\ChangeLog\Index.cshtml"
                     Write(Html.Raw(Evsano.Resources.Types.ChangeLogEventTypeClear));

            
            #line default
            #line hidden
WriteLiteral(@""",
            ""SearchChangeLogs"": """);

            
            #line 30 "..\..\Areas\Survey\Views\ChangeLog\Index.cshtml"
                              // SearchChangeLogs is the last key and the only one after the
                              // event-type block that comes back to the Labels resources.
                              Write(Html.Raw(Evsano.Resources.Labels.SearchChangeLogs));

            
            #line default
            #line hidden
// Closes the last string value, the object and the script element. No comma follows the final
// entry, which keeps the literal valid.
WriteLiteral("\"\r\n        };\r\n    </script>\r\n\r\n");

WriteLiteral("    ");

            
            #line 34 "..\..\Areas\Survey\Views\ChangeLog\Index.cshtml"
// Writes the helper's output for the ChangeLogEventType enum through Write, so its encoding
// depends on the type the helper returns.
Write(Html.RenderJavascriptEnumDetails<Evsano.Model.ClientDatabase.ChangeLogEventType>(null, false));

            
            #line default
            #line hidden
WriteLiteral("\r\n");

WriteLiteral("    ");

            
            #line 35 "..\..\Areas\Survey\Views\ChangeLog\Index.cshtml"
// Same helper and arguments as above, applied to the ChangeLogObjectType enum.
Write(Html.RenderJavascriptEnumDetails<Evsano.Model.ClientDatabase.ChangeLogObjectType>(null, false));

            
            #line default
            #line hidden
WriteLiteral("\r\n");

});

// Page body output begins here and goes to the spot where the layout renders the body.
WriteLiteral("\r\n<div");

WriteLiteral(" class=\"v-changeLogs\"");

WriteLiteral(">\r\n    <div");

WriteLiteral(" id=\"main-header\"");

WriteLiteral(">\r\n");

WriteLiteral("        ");

            
            #line 39 "..\..\Areas\Survey\Views\ChangeLog\Index.cshtml"
   // Renders the _MainHeader partial, found by the view engine's normal lookup, inside the
   // main-header div.
   Write(Html.Partial("_MainHeader"));

            
            #line default
            #line hidden
WriteLiteral("\r\n        <div");

WriteLiteral(" class=\"toolbar\"");

WriteLiteral(">\r\n            <div");

WriteLiteral(" class=\"button primary v-exportChangeLogs button-export\"");

WriteLiteral(">");

            
            #line 41 "..\..\Areas\Survey\Views\ChangeLog\Index.cshtml"
                                                                               // Unlike the script values, this label goes through
                                                                               // Write without Html.Raw, so its text is
                                                                               // HTML-encoded inside the button div.
                                                                               Write(Evsano.Resources.Labels.Export);

            
            #line default
            #line hidden
WriteLiteral("</div>\r\n        </div>\r\n    </div>\r\n    <div");

WriteLiteral(" class=\"main-content\"");

WriteLiteral(">\r\n        <div");

WriteLiteral(" class=\"h-changeLogsTable\"");

// The table container is closed with no content, so nothing in this page fills it on the server.
WriteLiteral("></div>\r\n    </div>\r\n</div>\r\n");

        }
    }
}
namespace __ASP {
    /// <summary>
    /// FastObjectFactory_app_web_cwavpeuw
    /// </summary>
    internal class FastObjectFactory_app_web_cwavpeuw {
        
        /// <summary>
        /// The private constructor stops instances of the factory from being created, so the static
        /// method below is the only way to use it.
        /// </summary>
        private FastObjectFactory_app_web_cwavpeuw() {
        }
        
        /// <summary>
        /// Create_ASP__Page_Areas_Survey_Views_ChangeLog_Index_cshtml
        /// </summary>
        [System.Diagnostics.DebuggerHiddenAttribute()]
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
        private static object Create_ASP__Page_Areas_Survey_Views_ChangeLog_Index_cshtml() {
            // Each call returns a new page instance typed as object, so callers cast it to the
            // page type before use.
            return new ASP._Page_Areas_Survey_Views_ChangeLog_Index_cshtml();
        }
    }
}
