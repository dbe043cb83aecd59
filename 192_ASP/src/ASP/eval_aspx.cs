/*
 * Serves ~/Eval.aspx as a thin subclass of the survey engine's Eval page. The constructor stores
 * the virtual path and, for the first instance only, the wrapped dependency on the .aspx file.
 * FrameworkInitialize later sets up culture, attaches that shared dependency to the response and
 * turns on request validation. The page adds no controls of its own, so what a request returns
 * comes from the Eval base class. Declaring IRequiresSessionState gives the handler read-write
 * session state.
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
    public class eval_aspx : global::Torrira.SurveyEngine.Eval, System.Web.SessionState.IRequiresSessionState, System.Web.IHttpHandler {
        
        /// <summary>
        /// Guard for the one-time setup in the constructor. It is false until the first instance is
        /// built and true for every later instance of this type.
        /// </summary>
        private static bool @__initialized;

        /// <summary>
        /// Wrapped dependency list for ~/Eval.aspx. All instances share it, and FrameworkInitialize
        /// reads it.
        /// </summary>
        private static object @__fileDependencies;

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public eval_aspx() {
            string[] dependencies;
            // Set on every instance before the static guard is checked, so each page object
            // carries its own path.
            this.AppRelativeVirtualPath = "~/Eval.aspx";
            if ((global::ASP.eval_aspx.@__initialized == false)) {
                dependencies = new string[] {
                        "~/Eval.aspx"};
                global::ASP.eval_aspx.@__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                global::ASP.eval_aspx.@__initialized = true;
            }
        }
        
        /// <summary>
        /// Casts the context's profile. The cast throws if the configured profile is not a
        /// DefaultProfile.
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
        private void @__BuildControlTree(global::ASP.eval_aspx @__ctrl) {
            
            #line default
            #line hidden

            // This is the whole tree-building step for this page. After culture setup, no child
            // controls are added.
            this.InitializeCulture();
            #line default
            #line hidden

        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override void FrameworkInitialize() {
            // Base setup runs first, then the tree, then registration of the dependency list the
            // constructor cached.
            base.FrameworkInitialize();
            this.@__BuildControlTree(this);
            this.AddWrappedFileDependencies(global::ASP.eval_aspx.@__fileDependencies);
            // Marks the Form, QueryString and Cookies collections for validation. The check
            // happens when page code first reads them, not at this point.
            this.Request.ValidateInput();
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override int GetTypeHashCode() {
            // Fixed value the page framework uses as this page type's hash code.
            return 5381;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override void ProcessRequest(global::System.Web.HttpContext context) {
            // Hands the request to the base page. Its lifecycle calls FrameworkInitialize above
            // before the load and render events.
            base.ProcessRequest(context);
        }
    }
}
