/*
 * Builds the debug header user control for ~/Debug/DebugHeader.ascx as a two-column presentation
 * table. The left cell holds the answers debugger. The right cell holds a header with a
 * render-time label followed by the text "sec", a title label inside an h1, the test-mode control
 * and the flow debugger. FrameworkInitialize calls BuildControlTree, which adds literals and child
 * controls in render order. Each Build method stores its control in the member inherited from
 * DebugHeader before giving it an ID, and the nested user controls are tied to the hosting page
 * through this.Page.
 */
#pragma warning disable 1591

namespace ASP {
    
    
    /// <summary>
    /// debug_debugheader_ascx control.
    /// </summary>
    public class debug_debugheader_ascx : global::Torrira.SurveyEngine.Debug.DebugHeader {
        
        /// <summary>
        /// No dependency list is built here, so this flag only records that a first instance has
        /// been created.
        /// </summary>
        private static bool initialized;
        
        public debug_debugheader_ascx() {
            // The virtual path is set on every instance, not only inside the first-construction
            // check.
            base.AppRelativeVirtualPath = "~/Debug/DebugHeader.ascx";
            if (!initialized) {
                initialized = true;
            }
        }
        
        protected global::System.Web.Profile.DefaultProfile Profile {
            get {
                return (global::System.Web.Profile.DefaultProfile)this.Context.Profile;
            }
        }
        
        protected global::ASP.global_asax ApplicationInstance {
            get {
                return (global::ASP.global_asax)this.Context.ApplicationInstance;
            }
        }
        
        private global::ASP.debuggers_answerdebuggercontrols_answersdebugger_ascx BuildAnswerDebugger() {
            var control = new global::ASP.debuggers_answerdebuggercontrols_answersdebugger_ascx();
            AnswerDebugger = control;
            // The nested user control is initialized against the page that hosts this header, not
            // against the header itself.
            control.InitializeAsUserControl(this.Page);
            control.ID = "AnswerDebugger";
            return control;
        }
        
        private global::System.Web.UI.WebControls.Label BuildRenderTimeLabel() {
            var label = new global::System.Web.UI.WebControls.Label();
            Label_RenderTime = label;
            // The page's stylesheet theme skin for Label is applied before the ID is assigned.
            label.ApplyStyleSheetSkin(this.Page);
            label.ID = "Label_RenderTime";
            return label;
        }
        
        private global::System.Web.UI.WebControls.Label BuildDebugTitleLabel() {
            var label = new global::System.Web.UI.WebControls.Label();
            QuestionnaireDebugTitle = label;
            label.ApplyStyleSheetSkin(this.Page);
            label.ID = "QuestionnaireDebugTitle";
            return label;
        }
        
        private global::ASP.debuggers_debugtestmode_ascx BuildDebugTestMode() {
            var control = new global::ASP.debuggers_debugtestmode_ascx();
            DebugTestMode1 = control;
            control.InitializeAsUserControl(this.Page);
            control.ID = "DebugTestMode1";
            return control;
        }
        
        private global::ASP.debuggers_flowdebuggercontrols_flowdebugger_ascx BuildFlowDebugger() {
            var control = new global::ASP.debuggers_flowdebuggercontrols_flowdebugger_ascx();
            FlowDebugger = control;
            control.InitializeAsUserControl(this.Page);
            control.ID = "FlowDebugger";
            return control;
        }
        
        /// <summary>
        /// Unlike the page classes, this neither initializes culture nor emits a doctype or html
        /// element, because the markup is meant to sit inside a host page.
        /// </summary>
        private void BuildControlTree(debug_debugheader_ascx root) {
            global::System.Web.UI.IParserAccessor parser = root;
            parser.AddParsedSubObject(new global::System.Web.UI.LiteralControl("\r\n\r\n\r\n<table role=\"presentation\">\r\n    <tr>\r\n        <td style=\"width:300px; vertical-align:top; padding-top: 50px;\">\r\n            "));
            parser.AddParsedSubObject(BuildAnswerDebugger());
            parser.AddParsedSubObject(new global::System.Web.UI.LiteralControl("\r\n        </td>\r\n        <td style=\"vertical-align:top;\">\r\n            <div class=\"page\" style=\"float:left;\">\r\n                <div class=\"header\">\r\n                    <div style=\"float:right; color:white;\">\r\n                        "));
            // The literal that follows starts with "sec", so the text placed in Label_RenderTime
            // must be a bare number of seconds with no unit of its own.
            parser.AddParsedSubObject(BuildRenderTimeLabel());
            parser.AddParsedSubObject(new global::System.Web.UI.LiteralControl("sec\r\n                    </div>\r\n\r\n                    <div class=\"title\">\r\n                        <h1>"));
            // The title label sits between the h1 literals, so its text becomes the header's h1
            // content.
            parser.AddParsedSubObject(BuildDebugTitleLabel());
            parser.AddParsedSubObject(new global::System.Web.UI.LiteralControl("</h1>\r\n                        <div style=\"padding-left:22px; padding-right:20px;\">\r\n                            "));
            parser.AddParsedSubObject(BuildDebugTestMode());
            parser.AddParsedSubObject(new global::System.Web.UI.LiteralControl("\r\n                        </div>\r\n                    </div>\r\n                    <div class=\"clear hideSkiplink\">\r\n                            "));
            // The flow debugger is added last, inside the div with the clear and hideSkiplink
            // classes, below the title block.
            parser.AddParsedSubObject(BuildFlowDebugger());
            parser.AddParsedSubObject(new global::System.Web.UI.LiteralControl("\r\n                    </div>\r\n                </div>\r\n            </div>\r\n        </td>\r\n    </tr>\r\n</table>"));
        }
        
        protected override void FrameworkInitialize() {
            // The base initialization runs first, and then the table and its child controls are
            // added to this control.
            base.FrameworkInitialize();
            BuildControlTree(this);
        }
    }
}
#pragma warning restore 1591
