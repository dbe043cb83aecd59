/*
 * Renders the body of a dialog listing recorded sessions. Execute sets the dialog layout, defines
 * a "scripts" section containing the recorded-sessions bundle, writes a header, an empty table
 * container and a close button, and then, in the body itself rather than in a section, a script
 * that defines a global "resources" object of column captions. The page reads no model data; every
 * text comes from resource classes.
 */
namespace ASP {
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
    
    #line 2 "..\..\Areas\Project\Views\Home\RecordedSessions.cshtml"
    
    #line default
    #line hidden
    
    #line 3 "..\..\Areas\Project\Views\Home\RecordedSessions.cshtml"
    
    #line default
    #line hidden
    
    #line 4 "..\..\Areas\Project\Views\Home\RecordedSessions.cshtml"
    
    #line default
    #line hidden
    
    #line 5 "..\..\Areas\Project\Views\Home\RecordedSessions.cshtml"
    
    #line default
    #line hidden
    
    #line 6 "..\..\Areas\Project\Views\Home\RecordedSessions.cshtml"
    
    #line default
    #line hidden
    
    #line 7 "..\..\Areas\Project\Views\Home\RecordedSessions.cshtml"
    using System.Web.Security;
    
    #line default
    #line hidden
    
    using A4Survey.Areas.Project.Models;
    
    #line 8 "..\..\Areas\Project\Views\Home\RecordedSessions.cshtml"
    using A4Survey.Controllers;
    
    #line default
    #line hidden
    
    
    #line 9 "..\..\Areas\Project\Views\Home\RecordedSessions.cshtml"
    using A4Survey.Models;
    
    #line default
    #line hidden
    
    #line 10 "..\..\Areas\Project\Views\Home\RecordedSessions.cshtml"
    using A4Survey.StateManagement;
    
    #line default
    #line hidden
    
    using Evsano.API.MultiMode;
    
    #line 12 "..\..\Areas\Project\Views\Home\RecordedSessions.cshtml"
    
    #line default
    #line hidden
    
    using global::Resources;
    
    #line 13 "..\..\Areas\Project\Views\Home\RecordedSessions.cshtml"
    using Resources;
    
    #line default
    #line hidden
    
    
    #line 14 "..\..\Areas\Project\Views\Home\RecordedSessions.cshtml"
    using System.Web.UI;
    
    #line default
    #line hidden
    
    /// <summary>
    /// The model type is dynamic and Model is never read, so any model, or none, passed by the
    /// controller renders the same page.
    /// </summary>
    public class _Page_Areas_Project_Views_Home_RecordedSessions_cshtml : System.Web.Mvc.WebViewPage<dynamic> {
        public _Page_Areas_Project_Views_Home_RecordedSessions_cshtml() {
        }
        /// <summary>
        /// Casts the running HttpApplication to global_asax; a different application type makes the
        /// cast throw rather than return null.
        /// </summary>
        protected global_asax ApplicationInstance {
            get {
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
        
        /// <summary>
        /// Writes the body in call order. The "scripts" lambda is stored by DefineSection and runs
        /// only when the layout renders that section.
        /// </summary>
        public override void Execute() {
            
            #line 2 "..\..\Areas\Project\Views\Home\RecordedSessions.cshtml"
              
                // The dialog layout wraps this output after Execute finishes and decides where the
                // "scripts" section appears relative to the body.
                Layout = "~/Areas/Project/Views/Shared/_LayoutDialog.cshtml";
            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n");

            
            #line 5 "..\..\Areas\Project\Views\Home\RecordedSessions.cshtml"
  
    // Only "scripts" is defined. Razor throws if the layout does not render a section the page
    // defines, so the dialog layout must render it.
    DefineSection("scripts", () => {
            
            #line default
            #line hidden
WriteLiteral("\r\n    ");

            
            #line 7 "..\..\Areas\Project\Views\Home\RecordedSessions.cshtml"
// Emits script tags for the bundle, one bundled URL when optimizations are on or one tag per file
// otherwise.
Write(Scripts.Render("~/bundles/project/recordedSessions"));

            
            #line default
            #line hidden
WriteLiteral("\r\n");

            
            #line 8 "..\..\Areas\Project\Views\Home\RecordedSessions.cshtml"
});

            
            #line default
            #line hidden
WriteLiteral("\r\n<div");

WriteLiteral(" class=\"modernEditor compact v-sessionDetails\"");

WriteLiteral(">\r\n    <div");

WriteLiteral(" class=\"header\"");

WriteLiteral(">\r\n        <div");

WriteLiteral(" class=\"title\"");

WriteLiteral(">");

            
            #line 11 "..\..\Areas\Project\Views\Home\RecordedSessions.cshtml"
                  Write(Resources.Titles.RecordedSessions);

            
            #line default
            #line hidden
WriteLiteral("</div>\r\n    </div>\r\n    <div");

// The content div carries "v-recordedSessions" beside the outer "v-sessionDetails" class, so
// styles and scripts can target either level.
WriteLiteral(" class=\"content v-recordedSessions\"");

WriteLiteral(">\r\n        <div");

// Written empty: no session rows are produced on the server here.
WriteLiteral(" class=\"h-recordedSessionsTable\"");

WriteLiteral("></div>\r\n    </div>\r\n    <div");

WriteLiteral(" class=\"footer\"");

WriteLiteral(">\r\n        <span");

WriteLiteral(" class=\"link-button button-close\"");

// Clicking runs a global modalDialog.close(), which has to be defined in the page by then.
WriteLiteral(" onclick=\"return modalDialog.close()\"");

WriteLiteral(">");

            
            #line 16 "..\..\Areas\Project\Views\Home\RecordedSessions.cshtml"
                                                                  Write(Resources.Labels.Close);

            
            #line default
            #line hidden
// This script sits in the body output, not in the "scripts" section. It therefore appears wherever
// the layout places the body, which can be before or after the bundle tags, depending on the
// layout.
WriteLiteral("</span>\r\n    </div>\r\n</div>\r\n\r\n<script");

WriteLiteral(" type=\"text/javascript\"");

// A top-level var inside a script tag creates a global, so this object replaces any earlier global
// named "resources" on the same page. Values are written unencoded with Html.Raw inside
// double-quoted string literals.
WriteLiteral(">\r\n    var resources = {\r\n        \"Id\": \"");

            
            #line 20 "..\..\Areas\Project\Views\Home\RecordedSessions.cshtml"
           Write(Html.Raw(Labels.Id));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n        \"ProjectId\": \"");

            
            #line 21 "..\..\Areas\Project\Views\Home\RecordedSessions.cshtml"
                  Write(Html.Raw(Labels.ProjectId));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n        \"Project\": \"");

            
            #line 22 "..\..\Areas\Project\Views\Home\RecordedSessions.cshtml"
                 Write(Html.Raw(Labels.Project));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n        \"InterviewerId\": \"");

            
            #line 23 "..\..\Areas\Project\Views\Home\RecordedSessions.cshtml"
                      // InterviewerId and Interviewer both take Labels.Interviewer, so both keys
                      // give the same caption. The id key has no caption of its own.
                      Write(Html.Raw(Labels.Interviewer));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n        \"Interviewer\": \"");

            
            #line 24 "..\..\Areas\Project\Views\Home\RecordedSessions.cshtml"
                     Write(Html.Raw(Labels.Interviewer));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n        \"SupervisorId\": \"");

            
            #line 25 "..\..\Areas\Project\Views\Home\RecordedSessions.cshtml"
                      // Likewise, SupervisorId and Supervisor both resolve to Labels.Supervisor,
                      // so the two captions are identical.
                      Write(Html.Raw(Labels.Supervisor));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n        \"Supervisor\": \"");

            
            #line 26 "..\..\Areas\Project\Views\Home\RecordedSessions.cshtml"
                      Write(Html.Raw(Labels.Supervisor));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n        \"StartDate\": \"");

            
            #line 27 "..\..\Areas\Project\Views\Home\RecordedSessions.cshtml"
                    Write(Html.Raw(Labels.StartDate));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n        \"EndDate\": \"");

            
            #line 28 "..\..\Areas\Project\Views\Home\RecordedSessions.cshtml"
                  Write(Html.Raw(Labels.EndDate));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n        \"Comments\": \"");

            
            #line 29 "..\..\Areas\Project\Views\Home\RecordedSessions.cshtml"
                   Write(Html.Raw(Labels.Comments));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n        \"GoalsCompleted\": \"");

            
            #line 30 "..\..\Areas\Project\Views\Home\RecordedSessions.cshtml"
                         Write(Html.Raw(Labels.GoalsCompleted));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n        \"Details\": \"");

            
            #line 31 "..\..\Areas\Project\Views\Home\RecordedSessions.cshtml"
                   Write(Html.Raw(Labels.Details));

            
            #line default
            #line hidden
// The final key, Details, closes the object with no trailing comma, so the object literal stays
// valid in older JavaScript engines.
WriteLiteral("\"\r\n    };\r\n</script>\r\n");

        }
    }
}
#pragma warning restore 1591
