/*
 * Serves ~/Version.aspx as a thin subclass of the survey engine's Version page. The constructor
 * records the virtual path and, for the first instance only, a wrapped dependency on the .aspx
 * file that all later instances reuse. FrameworkInitialize sets up culture, attaches that
 * dependency to the response and arms request validation for later reads. No controls are added,
 * so the response comes from the Version base class. Declaring IRequiresSessionState gives the
 * handler read-write session state.
 */
namespace ASP {
    using System;
    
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
    
    using Torrira.SurveyEngine.Export;
    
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
    public class version_aspx : global::Torrira.SurveyEngine.Version, System.Web.SessionState.IRequiresSessionState, System.Web.IHttpHandler {
        
        /// <summary>
        /// Guard that limits the dependency setup to the first constructed instance of this type.
        /// </summary>
        private static bool @__initialized;

        /// <summary>
        /// Wrapped dependency on ~/Version.aspx, shared across instances and read in
        /// FrameworkInitialize.
        /// </summary>
        private static object @__fileDependencies;

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public version_aspx() {
            string[] dependencies;
            // Per-instance path, set whether or not the static setup has already run.
            this.AppRelativeVirtualPath = "~/Version.aspx";
            if ((global::ASP.version_aspx.@__initialized == false)) {
                dependencies = new string[] {
                        "~/Version.aspx"};
                global::ASP.version_aspx.@__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                global::ASP.version_aspx.@__initialized = true;
            }
        }
        
        protected System.Web.Profile.DefaultProfile Profile {
            get {
                return ((System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }
        
        #line default
        #line hidden
        
        /// <summary>
        /// Casts the running application object to the site's global_asax type. The cast throws if
        /// the type differs.
        /// </summary>
        protected global::ASP.global_asax ApplicationInstance {
            get {
                return ((global::ASP.global_asax)(this.Context.ApplicationInstance));
            }
        }
        
        #line default
        #line hidden
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlTree(global::ASP.version_aspx @__ctrl) {
            
            #line default
            #line hidden

            // Culture setup is the only work here. The page builds no controls of its own.
            this.InitializeCulture();
            #line default
            #line hidden

        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override void FrameworkInitialize() {
            // The base class initializes first. The tree and the dependency registration follow in
            // that order.
            base.FrameworkInitialize();
            this.@__BuildControlTree(this);
            this.AddWrappedFileDependencies(global::ASP.version_aspx.@__fileDependencies);
            // Validation of Form, QueryString and Cookies happens lazily, on first access.
            this.Request.ValidateInput();
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override int GetTypeHashCode() {
            // Fixed value the page framework uses as this page type's hash code.
            return 5381;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override void ProcessRequest(global::System.Web.HttpContext context) {
            // Passes the request to the base page. Its lifecycle runs FrameworkInitialize before
            // load and render.
            base.ProcessRequest(context);
        }
    }
}
