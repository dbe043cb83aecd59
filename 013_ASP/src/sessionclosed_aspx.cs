/*
 * Serves the SessionClosed page, whose entire output is one block of the page's string resource.
 * The control tree is a single literal of size 515 from offset 111856, with view state off and no
 * server controls to read or set.
 */
#pragma warning disable 1591

namespace ASP {
    
    
    /// <summary>
    ///sessionclosed_aspx 的 SessionClosed
    ///</summary>
    public class sessionclosed_aspx : Torrira.Agent.SessionClosed, System.Web.SessionState.IRequiresSessionState, System.Web.IHttpHandler {
        
        /// <summary>
        /// Guards the one-time load of the static resource and dependency, done by the first
        /// constructor call.
        /// </summary>
        private static bool __initialized;

        private static object __stringResource;

        private static object __fileDependencies;

        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public sessionclosed_aspx() {
            this.AppRelativeVirtualPath = "~/SessionClosed.aspx";
            if ((sessionclosed_aspx.__initialized == false)) {
                sessionclosed_aspx.__stringResource = this.ReadStringResource();
                string[] dependencies;
                dependencies = new string[1];
                dependencies[0] = "~/SessionClosed.aspx";
                sessionclosed_aspx.__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                sessionclosed_aspx.__initialized = true;
            }
        }
        
        protected System.Web.Profile.DefaultProfile Profile {
            get {
                return ((System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }
        
        protected global_asax ApplicationInstance {
            get {
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
        
        /// <summary>
        /// The false flag means the block is not marked ASCII only, so it is handled as general
        /// UTF-8 text.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void __BuildControlTree(sessionclosed_aspx @__ctrl) {
            @__ctrl.EnableViewState = false;
            InitializeCulture();
            System.Web.UI.IParserAccessor @__parser;
            @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser.AddParsedSubObject(this.CreateResourceBasedLiteralControl(111856, 515, false));
        }
        
        /// <summary>
        /// Sets the resource pointer before the tree is built, because the page's only literal is
        /// created from that resource.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            this.SetStringResourcePointer(sessionclosed_aspx.__stringResource, 0);
            this.__BuildControlTree(this);
            this.AddWrappedFileDependencies(sessionclosed_aspx.__fileDependencies);
            this.Request.ValidateInput();
        }
        
        /// <summary>
        /// Constant type hash reported by every instance of this page.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override int GetTypeHashCode() {
            return 1236230536;
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override void ProcessRequest(System.Web.HttpContext context) {
            base.ProcessRequest(context);
        }
    }
}
#pragma warning restore 1591
