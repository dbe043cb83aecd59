/*
 * Renders the CATI statistics page of a project. It registers a "scripts" section that loads the
 * statistics script bundle and defines a global JavaScript `resources` object of localized labels.
 * It then writes a body with the _MainHeader partial, a toolbar button and two table containers.
 * The model is never read, so all text comes from resource strings. The section is only stored
 * here and reaches the response where the layout renders it, while the body goes straight to the
 * output in the order Execute writes it.
 */
namespace ASP {
    using System.Web.Mvc.Html;
    /// <summary>
    /// Typed as WebViewPage&lt;object&gt;, so Model exposes no members the markup could bind to,
    /// and none are used.
    /// </summary>
    public class _Page_Areas_Project_Views_Home_CATI_cshtml : System.Web.Mvc.WebViewPage<object> {
        
        #line hidden
        
        public _Page_Areas_Project_Views_Home_CATI_cshtml() {
        }
        
        /// <summary>
        /// Casts the running HttpApplication to global_asax on each access; an application object
        /// of any other type would make this getter throw InvalidCastException.
        /// </summary>
        protected global_asax ApplicationInstance {
            get {
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
        
        /// <summary>
        /// Registers the section first and then writes the body. DefineSection only keeps the
        /// lambda, so none of the script markup is written during this call.
        /// </summary>
        public override void Execute() {
            // The name "scripts" has to match the name the layout renders; in ASP.NET Web Pages a
            // defined section that the layout never renders makes the page fail with an exception.
            this.DefineSection("scripts", () => {
                this.WriteLiteral("\r\n");
                
            #line 4 "..\..\Areas\Project\Views\Home\CATI.cshtml"
    
            
            #line default
            #line hidden
                this.WriteLiteral("    ");
                // Scripts.Render emits script tags for the bundle: one bundled URL when
                // optimizations are on, one tag per file otherwise. These tags come before the
                // inline script, so `resources` does not exist yet while the bundle's top-level
                // code runs.
                this.Write(System.Web.Optimization.Scripts.Render("~/bundles/project/statistics"));
                
            #line 5 "..\..\Areas\Project\Views\Home\CATI.cshtml"
        
            
            #line default
            #line hidden
                this.WriteLiteral("\r\n\r\n    <script");
                this.WriteLiteral(" type=\"text/javascript\"");
                // Opens the object literal. Each label is placed between the double quotes written
                // by the literal text around it, so every value is a JavaScript string.
                this.WriteLiteral(">\r\n        var resources = {\r\n            \"Id\": \"");
                
                #line 6 "..\..\Areas\Project\Views\Home\CATI.cshtml"
        // Html.Raw writes the label without HTML encoding. Inside a script element an entity such
        // as &amp; would not be decoded and would show up literally in the string.
        Write(Html.Raw(Resources.Labels.Id));

            
            #line default
            #line hidden
                this.WriteLiteral("\",\r\n            \"Name\": \"");
                
                #line 7 "..\..\Areas\Project\Views\Home\CATI.cshtml"
        Write(Html.Raw(Resources.Labels.Name));

            
            #line default
            #line hidden
                this.WriteLiteral("\",\r\n            \"Modules\": \"");
                
                #line 8 "..\..\Areas\Project\Views\Home\CATI.cshtml"
        Write(Html.Raw(Resources.Labels.Modules));

            
            #line default
            #line hidden
                this.WriteLiteral("\",\r\n            \"ProjectName\": \"");
                
                #line 9 "..\..\Areas\Project\Views\Home\CATI.cshtml"
        // The object keys are the names the script side reads and need not match the resource
        // names: ProjectName takes Labels.Project and ModuleName takes Labels.ModuleNameGrid.
        Write(Html.Raw(Resources.Labels.Project));

            
            #line default
            #line hidden
                this.WriteLiteral("\",\r\n            \"ModuleName\": \"");
                
                #line 10 "..\..\Areas\Project\Views\Home\CATI.cshtml"
        Write(Html.Raw(Resources.Labels.ModuleNameGrid));

            
            #line default
            #line hidden
                this.WriteLiteral("\",\r\n            \"Cases\": \"");
                
                #line 11 "..\..\Areas\Project\Views\Home\CATI.cshtml"
        Write(Html.Raw(Resources.Labels.Cases));

            
            #line default
            #line hidden
                this.WriteLiteral("\",\r\n            \"Objective\": \"");
                
                #line 12 "..\..\Areas\Project\Views\Home\CATI.cshtml"
        Write(Html.Raw(Resources.Labels.Objective));

            
            #line default
            #line hidden
                this.WriteLiteral("\",\r\n            \"Completed\": \"");
                
                #line 13 "..\..\Areas\Project\Views\Home\CATI.cshtml"
        Write(Html.Raw(Resources.Labels.Completed));

            
            #line default
            #line hidden
                this.WriteLiteral("\",\r\n            \"Interviewers\": \"");
                
                #line 14 "..\..\Areas\Project\Views\Home\CATI.cshtml"
        Write(Html.Raw(Resources.Labels.Interviewers));

            
            #line default
            #line hidden
                this.WriteLiteral("\",\r\n            \"OnlineInterviewers\": \"");
                
                #line 15 "..\..\Areas\Project\Views\Home\CATI.cshtml"
        Write(Html.Raw(Resources.Labels.OnlineInterviewers));

            
            #line default
            #line hidden
                this.WriteLiteral("\",\r\n            \"LastUpdate\": \"");
                
                #line 16 "..\..\Areas\Project\Views\Home\CATI.cshtml"
        Write(Html.Raw(Resources.Labels.LastUpdate));

            
            #line default
            #line hidden
                this.WriteLiteral("\",\r\n            \"TalkTime\": \"");
                
                #line 17 "..\..\Areas\Project\Views\Home\CATI.cshtml"
        Write(Html.Raw(Resources.Labels.TalkTime));

            
            #line default
            #line hidden
                this.WriteLiteral("\",\r\n            \"WaitingTime\": \"");
                
                #line 18 "..\..\Areas\Project\Views\Home\CATI.cshtml"
        Write(Html.Raw(Resources.Labels.WaitingTime));

            
            #line default
            #line hidden
                this.WriteLiteral("\",\r\n            \"PauseTime\": \"");
                
                #line 19 "..\..\Areas\Project\Views\Home\CATI.cshtml"
        Write(Html.Raw(Resources.Labels.PauseTime));

            
            #line default
            #line hidden
                this.WriteLiteral("\",\r\n            \"ReviewTime\": \"");
                
                #line 20 "..\..\Areas\Project\Views\Home\CATI.cshtml"
        Write(Html.Raw(Resources.Labels.ReviewTime));

            
            #line default
            #line hidden
                this.WriteLiteral("\",\r\n            \"ConnectionTime\": \"");
                
                #line 21 "..\..\Areas\Project\Views\Home\CATI.cshtml"
        Write(Html.Raw(Resources.Labels.ConnectionTime));

            
            #line default
            #line hidden
                this.WriteLiteral("\",\r\n            \"LoginDateTime\": \"");
                
                #line 22 "..\..\Areas\Project\Views\Home\CATI.cshtml"
        Write(Html.Raw(Resources.Labels.LoginDateTime));

            
            #line default
            #line hidden
                this.WriteLiteral("\",\r\n            \"Sample\": \"");
                
                #line 23 "..\..\Areas\Project\Views\Home\CATI.cshtml"
        Write(Html.Raw(Resources.Labels.Sample));

            
            #line default
            #line hidden
                this.WriteLiteral("\",\r\n            \"Quotas\": \"");
                
                #line 24 "..\..\Areas\Project\Views\Home\CATI.cshtml"
        // Quotas, Browse and Callbacks take page titles from Resources.Pages rather than
        // Resources.Labels.
        Write(Html.Raw(Resources.Pages.Project_Home_Quotas));

            
            #line default
            #line hidden
                this.WriteLiteral("\",\r\n            \"Browse\": \"");
                
                #line 25 "..\..\Areas\Project\Views\Home\CATI.cshtml"
        Write(Html.Raw(Resources.Pages.Project_Data_Browse));

            
            #line default
            #line hidden
                this.WriteLiteral("\",\r\n            \"Callbacks\": \"");
                
                #line 26 "..\..\Areas\Project\Views\Home\CATI.cshtml"
        Write(Html.Raw(Resources.Pages.Project_CallBacks));

            
            #line default
            #line hidden
                this.WriteLiteral("\",\r\n            \"Active\": \"");
                
                #line 27 "..\..\Areas\Project\Views\Home\CATI.cshtml"
        Write(Html.Raw(Resources.Labels.Active));

            
            #line default
            #line hidden
                this.WriteLiteral("\",\r\n            \"Stopped\": \"");
                
                #line 28 "..\..\Areas\Project\Views\Home\CATI.cshtml"
        Write(Html.Raw(Resources.Labels.Stopped));

            
            #line default
            #line hidden
                this.WriteLiteral("\",\r\n            \"Browse\": \"");
                
                #line 29 "..\..\Areas\Project\Views\Home\CATI.cshtml"
        Write(Html.Raw(Resources.Labels.Browse));

            
            #line default
            #line hidden
                this.WriteLiteral("\",\r\n            \"Paused\": \"");
                
                #line 30 "..\..\Areas\Project\Views\Home\CATI.cshtml"
        Write(Html.Raw(Resources.Labels.Paused));

            
            #line default
            #line hidden
                this.WriteLiteral("\",\r\n            \"Status\": \"");
                
                #line 31 "..\..\Areas\Project\Views\Home\CATI.cshtml"
        Write(Html.Raw(Resources.Labels.Status));

            
            #line default
            #line hidden
                this.WriteLiteral("\",\r\n            \"AllModules\": \"");
                
                #line 32 "..\..\Areas\Project\Views\Home\CATI.cshtml"
        Write(Html.Raw(Resources.Labels.AllModules));

            
            #line default
            #line hidden
                this.WriteLiteral("\",\r\n            \"SearchModules\": \"");
                
                #line 33 "..\..\Areas\Project\Views\Home\CATI.cshtml"
        Write(Html.Raw(Resources.Labels.SearchModules));

            
            #line default
            #line hidden
                this.WriteLiteral("\",\r\n            \"SearchInterviewers\": \"");
                
                #line 34 "..\..\Areas\Project\Views\Home\CATI.cshtml"
        Write(Html.Raw(Resources.Labels.SearchInterviewers));

            
            #line default
            #line hidden
                
                #line 35 "..\..\Areas\Project\Views\Home\CATI.cshtml"
    
            
            #line default
            #line hidden
                // Closes the last string value, the object and the script. The last value has no
                // trailing comma after it.
                this.WriteLiteral("\"\r\n        };\r\n    </script>\r\n");
                // Ends the section lambda; the section holds only what was written before this
                // point.
                return;
            });
            
            #line 40 "..\..\Areas\Project\Views\Home\CATI.cshtml"
  


            
            #line default
            #line hidden
            // Body markup starts here and is written to the main output in order, apart from the
            // section above.
            this.WriteLiteral("\r\n<div");
            this.WriteLiteral(" class=\"v-cati\"");
            this.WriteLiteral(">\r\n    <div");
            this.WriteLiteral(" id=\"main-header\"");
            this.WriteLiteral(">\r\n");
            this.WriteLiteral("        ");
            
            #line 43 "..\..\Areas\Project\Views\Home\CATI.cshtml"
   // Html.Partial renders _MainHeader with this view's model and ViewData and returns an
   // MvcHtmlString, which Write outputs without encoding it again.
   Write(Html.Partial("_MainHeader"));

            
            #line default
            #line hidden
            this.WriteLiteral("\r\n        <div");
            this.WriteLiteral(" class=\"toolbar\"");
            this.WriteLiteral(">\r\n            <div");
            this.WriteLiteral(" class=\"button h-interviewersCustomColumns\"");
            this.WriteLiteral(">");
            
            #line 45 "..\..\Areas\Project\Views\Home\CATI.cshtml"
                                                               // Plain Write HTML-encodes the label, unlike the
                                                               // Html.Raw values in the script section.
                                                               Write(Resources.Labels.InterviewersCustomColumns);

            
            #line default
            #line hidden
            this.WriteLiteral("</div>\r\n        </div>\r\n    </div>\r\n    <div");
            this.WriteLiteral(" class=\"main-content\"");
            this.WriteLiteral(">\r\n        <div");
            this.WriteLiteral(" class=\"v-tableContainer\"");
            this.WriteLiteral(">\r\n            <div");
            // Both table containers are written with no content, so nothing rendered on the server
            // fills them.
            this.WriteLiteral(" class=\"h-catiModulesTable\"");
            this.WriteLiteral("></div>\r\n            <div");
            this.WriteLiteral(" class=\"h-catiInterviewersTable\"");
            this.WriteLiteral("></div>\r\n        </div>\r\n    </div>\r\n</div>\r\n");
        }
    }
}
#pragma warning restore 1591
