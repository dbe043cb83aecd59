/*
 * Builds a user control that wraps one multiline text box in fixed HTML: an outer
 * "output-debugger" div, a header reading "Output" and an inner div. FrameworkInitialize runs the
 * base initialization and then __BuildControlTree. The tree builder appends the opening markup,
 * the text box and the closing markup, in that order.
 */
namespace ASP {
    public class debuggers_logoutputdebugger_ascx : Torrira.SurveyEngine.Debuggers.LogOutputDebugger {
        
        private static bool @__initialized;
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public debuggers_logoutputdebugger_ascx() {
            this.AppRelativeVirtualPath = "~/Debuggers/LogOutputDebugger.ascx";
            if ((global::ASP.debuggers_logoutputdebugger_ascx.@__initialized == false)) {
                global::ASP.debuggers_logoutputdebugger_ascx.@__initialized = true;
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
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.WebControls.TextBox @__BuildControlLogTextBox() {
            System.Web.UI.WebControls.TextBox @__ctrl;
            @__ctrl = new System.Web.UI.WebControls.TextBox();
            // The text box is stored in the LogTextBox member of LogOutputDebugger before
            // configuration, so the base class can write log text into it.
            this.LogTextBox = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "LogTextBox";
            // MultiLine makes the box render as a textarea, so line breaks in the log output are
            // kept.
            @__ctrl.TextMode = System.Web.UI.WebControls.TextBoxMode.MultiLine;
            // With view state on, server-side changes to the log text are carried through later
            // postbacks.
            @__ctrl.EnableViewState = true;
            return @__ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlTree(global::ASP.debuggers_logoutputdebugger_ascx @__ctrl) {
            System.Web.UI.WebControls.TextBox @__ctrl1;
            @__ctrl.EnableViewState = true;
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n\r\n\r\n<div class=\"output-debugger\">\r\n\r\n    <div class=\"output-debugger-header\">\r\n         Output" +
                                "\r\n    </div>\r\n\r\n    <div>\r\n        "));
            
            @__ctrl1 = this.@__BuildControlLogTextBox();
            @__parser.AddParsedSubObject(@__ctrl1);
            
            // Closes the inner and outer divs opened by the first literal, so the text box sits
            // inside both.
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n    </div>\r\n</div>"));
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            this.@__BuildControlTree(this);
        }
    }
}
