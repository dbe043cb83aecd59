/*
 * Serves ~/Session.aspx as a thin subclass of the survey engine's TerminateSession page.
 * Construction stores the virtual path and, for the first instance only, the wrapped dependency on
 * the .aspx file. FrameworkInitialize later sets up culture, attaches that shared dependency to
 * the response and enables lazy request validation. No controls are built here, so the page's
 * behaviour lies in TerminateSession. Declaring IRequiresSessionState gives the handler read-write
 * access to session state.
 */
namespace ASP {
    #line default
    #line hidden
    
    using System.Diagnostics;
    
    #line default
    #line hidden
    
    
    #line default
    #line hidden
    
    
    #line default
    #line hidden
    
    
    #line default
    #line hidden
    
    
    #line default
    #line hidden
    
    
    #line default
    #line hidden
    
    
    #line default
    #line hidden
    
    using System.Xml.XPath;
    
    #line default
    #line hidden
    
    
    #line default
    #line hidden
    
    using Torrira.SurveyEngine;
    
    #line default
    #line hidden
    using System.Web;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using System.Web.UI.HtmlControls;
    
    
    [global::System.Runtime.CompilerServices.CompilerGlobalScopeAttribute()]
    public class session_aspx : global::Torrira.SurveyEngine.TerminateSession, System.Web.SessionState.IRequiresSessionState, System.Web.IHttpHandler {
        
        /// <summary>
        /// False until the first instance has filled the shared dependency list. It stays true
        /// after that.
        /// </summary>
        private static bool @__initialized;

        /// <summary>
        /// Wrapped dependency on ~/Session.aspx. It is computed once and reused by every instance.
        /// </summary>
        private static object @__fileDependencies;

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public session_aspx() {
            string[] dependencies;
            // Assigned for every instance, outside the one-time block.
            this.AppRelativeVirtualPath = "~/Session.aspx";
            if ((global::ASP.session_aspx.@__initialized == false)) {
                dependencies = new string[] {
                        "~/Session.aspx"};
                global::ASP.session_aspx.@__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                global::ASP.session_aspx.@__initialized = true;
            }
        }
        
        /// <summary>
        /// Casts the context's profile to DefaultProfile. The cast throws for any other profile
        /// type.
        /// </summary>
        protected System.Web.Profile.DefaultProfile Profile {
            get {
                return ((System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }
        
        #line default
        #line hidden
        
        protected global::ASP.global_asax ApplicationInstance {
            get {
                return ((global::ASP.global_asax)(this.Context.ApplicationInstance));
            }
        }
        
        #line default
        #line hidden
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlTree(global::ASP.session_aspx @__ctrl) {
            
            #line default
            #line hidden

            // Only culture is set up. This page adds no child controls, so the base page decides
            // what is sent.
            this.InitializeCulture();
            #line default
            #line hidden

        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override void FrameworkInitialize() {
            // Base initialization comes first, then the tree, then the cached dependency.
            base.FrameworkInitialize();
            this.@__BuildControlTree(this);
            this.AddWrappedFileDependencies(global::ASP.session_aspx.@__fileDependencies);
            // Input in Form, QueryString and Cookies is checked when those collections are first
            // read.
            this.Request.ValidateInput();
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override int GetTypeHashCode() {
            // Fixed value the page framework uses as this page type's hash code.
            return 5381;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override void ProcessRequest(global::System.Web.HttpContext context) {
            // Forwards to the base page, whose lifecycle calls FrameworkInitialize before the
            // page's events.
            base.ProcessRequest(context);
        }
    }
}
