/*
 * Builds a login page with one password box and a Login button, placed in the body placeholder of
 * the shared debug master page. Click handling and the check of the entered value live in the
 * inherited page class, which receives the controls through its TextBoxLogin and ButtonLogin
 * fields. The first constructed instance computes the file dependencies once, and every instance
 * attaches them in FrameworkInitialize, which also turns on request validation.
 */
namespace ASP {
    using System;
    
    
    /// <summary>
    ///debug_debuglogin_aspx 的运行时实现
    ///</summary>
    public class debug_debuglogin_aspx : Torrira.SurveyEngine.Debug.DebugLogin, System.Web.SessionState.IRequiresSessionState, System.Web.IHttpHandler {
        
        /// <summary>
        /// False until the first instance has computed the shared dependency list; later instances
        /// reuse it.
        /// </summary>
        private static bool @__initialized;
        
        private static object @__fileDependencies;

        [System.Diagnostics.DebuggerNonUserCode()]
        public debug_debuglogin_aspx() {
            this.AppRelativeVirtualPath = "~/Debug/DebugLogin.aspx";
            if ((debug_debuglogin_aspx.@__initialized == false)) {
                string[] dependencies;
                dependencies = new string[2];
                dependencies[0] = "~/Debug/DebugLogin.aspx";
                dependencies[1] = "~/Debug/DebugPage.Master";
                debug_debuglogin_aspx.@__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                debug_debuglogin_aspx.@__initialized = true;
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

        [System.Diagnostics.DebuggerNonUserCode()]
        private void @__BuildControlContent1(System.Web.UI.Control @__ctrl) {
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.WebControls.TextBox @__BuildControlTextBoxLogin() {
            System.Web.UI.WebControls.TextBox @__ctrl;
            @__ctrl = new System.Web.UI.WebControls.TextBox();
            // Assigned to the inherited field so ButtonLogin_Click can read the entered text.
            this.TextBoxLogin = @__ctrl;
            @__ctrl.TemplateControl = this;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "TextBoxLogin";
            // Password mode masks input in the browser and does not write the value back into the
            // rendered page after a postback, so the box is empty again after each submit.
            @__ctrl.TextMode = System.Web.UI.WebControls.TextBoxMode.Password;
            return @__ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.WebControls.Button @__BuildControlButtonLogin() {
            System.Web.UI.WebControls.Button @__ctrl;
            @__ctrl = new System.Web.UI.WebControls.Button();
            this.ButtonLogin = @__ctrl;
            @__ctrl.TemplateControl = this;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "ButtonLogin";
            @__ctrl.Text = "Login";
            // Removing the handler before adding it leaves exactly one subscription even if this
            // builder runs again on the same instance; removing an absent handler does nothing.
            @__ctrl.Click -= new System.EventHandler(this.ButtonLogin_Click);
            @__ctrl.Click += new System.EventHandler(this.ButtonLogin_Click);
            return @__ctrl;
        }

        [System.Diagnostics.DebuggerNonUserCode()]
        private void @__BuildControlContent2(System.Web.UI.Control @__ctrl) {
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n\r\n    <div style=\"text-align:center;\">\r\n        "));
            System.Web.UI.WebControls.TextBox @__ctrl1;
            @__ctrl1 = this.@__BuildControlTextBoxLogin();
            @__parser.AddParsedSubObject(@__ctrl1);
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n        "));
            System.Web.UI.WebControls.Button @__ctrl2;
            @__ctrl2 = this.@__BuildControlButtonLogin();
            @__parser.AddParsedSubObject(@__ctrl2);
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n    </div>\r\n\r\n"));
        }

        [System.Diagnostics.DebuggerNonUserCode()]
        private void @__BuildControlTree(debug_debuglogin_aspx @__ctrl) {
            @__ctrl.Title = "";
            // Uses the full app-relative path to the same master page that Debug.aspx names
            // relatively.
            @__ctrl.MasterPageFile = "~/Debug/DebugPage.Master";
            this.InitializeCulture();
            this.AddContentTemplate("HeadContent", new System.Web.UI.CompiledTemplateBuilder(this.@__BuildControlContent1));
            this.AddContentTemplate("BodyContentPlaceHolder", new System.Web.UI.CompiledTemplateBuilder(this.@__BuildControlContent2));
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n"));
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n\r\n\r\n"));
        }

        [System.Diagnostics.DebuggerNonUserCode()]
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            this.@__BuildControlTree(this);
            this.AddWrappedFileDependencies(debug_debuglogin_aspx.@__fileDependencies);
            // Request validation is on, so a login value containing markup-like text throws when
            // read rather than reaching ButtonLogin_Click.
            this.Request.ValidateInput();
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        public override int GetTypeHashCode() {
            return -1236474673;
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        public override void ProcessRequest(System.Web.HttpContext context) {
            base.ProcessRequest(context);
        }
    }
}
