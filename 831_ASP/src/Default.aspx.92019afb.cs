/*
 * Builds the debug page at ~/Debug/Default.aspx as content for the StandardTemplate.Master master
 * page rather than as a full HTML tree. BuildControlTree sets the master page file and registers
 * three content templates for the "head", "ContentPlaceHolder_BeforeMainPanel" and
 * "ContentPlaceHolder_AfterMainPanel" placeholders. These templates are built through the
 * CompiledTemplateBuilder delegates BuildHeaderContent, BuildBeforeMainPanelContent and
 * BuildAfterMainPanelContent when the master page is applied. The before template opens the
 * sedebug and questionnaire-zone divs and the after template closes them, so whatever the master
 * renders between those two placeholders falls inside them. Each named control is stored in a
 * member inherited from Default, and the dependency list is wrapped once into static state and
 * then added on every request.
 */
#pragma warning disable 1591

namespace ASP {
    
    
    /// <summary>
    /// debug_default_aspx control.
    /// </summary>
    public class debug_default_aspx : global::Torrira.SurveyEngine.Debug.Default, global::System.Web.SessionState.IRequiresSessionState, global::System.Web.IHttpHandler {
        
        /// <summary>
        /// Shared by every instance, so the long dependency list below is wrapped only when the
        /// first instance is constructed.
        /// </summary>
        private static bool initialized;
        
        private static object fileDependencies;
        
        public debug_default_aspx() {
            base.AppRelativeVirtualPath = "~/Debug/Default.aspx";
            if (!initialized) {
                // Beyond the page itself, the list names the master page and user controls, and
                // the whole set is later passed to AddWrappedFileDependencies.
                string[] dependencies = new string[] {
                    "~/UserControls/Standard/ProgressBar.ascx",
                    "~/Debuggers/AnswerDebuggerControls/AnswersDebugger.ascx",
                    "~/UserControls/Standard/SurveyNavigation.ascx",
                    "~/UserControls/Standard/QuestionBlockContainer.ascx",
                    "~/Debuggers/DebugTestMode.ascx",
                    "~/UserControls/Standard/LanguageSelector.ascx",
                    "~/Debuggers/LogOutputDebugger.ascx",
                    "~/Debuggers/FlowDebuggerControls/FlowDebugger.ascx",
                    "~/UserControls/Standard/SurveyShortcuts.ascx",
                    "~/UserControls/Standard/PageFooter.ascx",
                    "~/UserControls/Backlink.ascx",
                    "~/StandardTemplate.Master",
                    "~/UserControls/PageTitle.ascx",
                    "~/UserControls/Standard/PageHeader.ascx",
                    "~/UserControls/SurveyEngineInformation.ascx",
                    "~/Debuggers/AnswerDebuggerControls/MatrixDisplayControl.ascx",
                    "~/UserControls/ErrorMessage.ascx",
                    "~/UserControls/SkipLink.ascx",
                    "~/UserControls/Standard/PrintResponsesButton.ascx",
                    "~/Debug/Default.aspx"
                };
                fileDependencies = base.GetWrappedFileDependencies(dependencies);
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
        
        private void BuildHeaderContent(global::System.Web.UI.Control container) {
            global::System.Web.UI.IParserAccessor parser = container;
            // The stylesheet and script URLs are relative, so the browser resolves them against
            // the page URL; this works only while the page stays one folder below the application
            // root. The calc rules size .sedebug to the full height less 218px and
            // .questionnaire-zone to the full width less 304px.
            parser.AddParsedSubObject(new global::System.Web.UI.LiteralControl("\r\n    <link href=\"../styles/debug.min.css\" rel=\"stylesheet\" type=\"text/css\" />\r\n\r\n    <style type=\"text/css\">\r\n         .sedebug {\r\n             height : calc(100% - 218px);\r\n         }\r\n\r\n        .questionnaire-zone\r\n        {\r\n            width: calc(100% - 304px);\r\n        }\r\n\r\n        .output-debugger textarea {\r\n            width: calc(100% - 10px);\r\n        }\r\n\r\n        .flow-debugger-main  {\r\n            height: calc(100% - 57px);\r\n        }\r\n\r\n        .answer-debugger-main {\r\n            height: calc(100% - 25px);\r\n        }\r\n\r\n\r\n    </style>\r\n\r\n"));
        }
        
        private global::System.Web.UI.WebControls.Label BuildPreviewModeBannerMessageLabel() {
            var label = new global::System.Web.UI.WebControls.Label();
            Label_PreviewModeBannerMessage = label;
            // The label is created inside a content template, so this page is set explicitly as
            // its template control, and its skin is taken from this page.
            label.TemplateControl = this;
            label.ApplyStyleSheetSkin(this);
            label.ID = "Label_PreviewModeBannerMessage";
            label.CssClass = "preview-mode-banner__message";
            return label;
        }
        
        private global::System.Web.UI.WebControls.Label BuildRenderTimeLabel() {
            var label = new global::System.Web.UI.WebControls.Label();
            Label_RenderTime = label;
            label.TemplateControl = this;
            label.ApplyStyleSheetSkin(this);
            label.ID = "Label_RenderTime";
            // The label is hidden and keeps no view state, so it renders nothing unless code sets
            // Visible to true, and its text must be set again on every request.
            label.Visible = false;
            label.EnableViewState = false;
            return label;
        }
        
        private global::ASP.debuggers_debugtestmode_ascx BuildDebugTestMode() {
            var control = new global::ASP.debuggers_debugtestmode_ascx();
            DebugTestMode1 = control;
            // The nested user controls are initialized against the page that hosts them, even
            // though they are created inside a content template.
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
        
        private global::ASP.debuggers_answerdebuggercontrols_answersdebugger_ascx BuildAnswerDebugger() {
            var control = new global::ASP.debuggers_answerdebuggercontrols_answersdebugger_ascx();
            AnswerDebugger = control;
            control.InitializeAsUserControl(this.Page);
            control.ID = "AnswerDebugger";
            return control;
        }
        
        private void BuildBeforeMainPanelContent(global::System.Web.UI.Control container) {
            global::System.Web.UI.IParserAccessor parser = container;
            parser.AddParsedSubObject(new global::System.Web.UI.LiteralControl("\r\n    <div class=\"preview-mode-banner\">\r\n        <span class=\"icon-test\"></span>\r\n        "));
            parser.AddParsedSubObject(BuildPreviewModeBannerMessageLabel());
            parser.AddParsedSubObject(new global::System.Web.UI.LiteralControl("\r\n    </div>\r\n    <div class=\"se-debug-header\">\r\n        <div class=\"title\">DEBUG</div>\r\n        <div class=\"renderTime\">\r\n            "));
            parser.AddParsedSubObject(BuildRenderTimeLabel());
            parser.AddParsedSubObject(new global::System.Web.UI.LiteralControl("\r\n        </div>\r\n        "));
            parser.AddParsedSubObject(BuildDebugTestMode());
            // These divs are closed by BuildAfterMainPanelContent, not here.
            parser.AddParsedSubObject(new global::System.Web.UI.LiteralControl("\r\n    </div>\r\n    <div class=\"sedebug\">\r\n        <div class=\"left-container\">\r\n            "));
            parser.AddParsedSubObject(BuildFlowDebugger());
            parser.AddParsedSubObject(new global::System.Web.UI.LiteralControl("\r\n            "));
            parser.AddParsedSubObject(BuildAnswerDebugger());
            // This leaves the sedebug and questionnaire-zone divs open, so the markup is balanced
            // only when the after-main-panel template is also rendered.
            parser.AddParsedSubObject(new global::System.Web.UI.LiteralControl("\r\n            <div class=\"clear\"></div>\r\n        </div>\r\n        <div class=\"questionnaire-zone\">\r\n"));
        }
        
        private global::ASP.debuggers_logoutputdebugger_ascx BuildLogOutputDebugger() {
            var control = new global::ASP.debuggers_logoutputdebugger_ascx();
            LogOutputDebugger = control;
            control.InitializeAsUserControl(this.Page);
            control.ID = "LogOutputDebugger";
            // View state is turned on explicitly for the log output control, unlike the
            // render-time label, so its state can persist across postbacks.
            control.EnableViewState = true;
            return control;
        }
        
        private void BuildAfterMainPanelContent(global::System.Web.UI.Control container) {
            global::System.Web.UI.IParserAccessor parser = container;
            // Closes the questionnaire-zone and sedebug divs opened in
            // BuildBeforeMainPanelContent, then clears floats before the log output.
            parser.AddParsedSubObject(new global::System.Web.UI.LiteralControl("\r\n        </div>\r\n    </div>\r\n    <div class=\"clear\"></div>\r\n    "));
            parser.AddParsedSubObject(BuildLogOutputDebugger());
            // The debug script is emitted after the debugger controls, so their markup already
            // exists in the document when the script loads.
            parser.AddParsedSubObject(new global::System.Web.UI.LiteralControl("\r\n    \r\n    \r\n    <script type=\"text/javascript\" src=\"../scripts/debug.js\"></script>\r\n"));
        }
        
        private void BuildControlTree(debug_default_aspx page) {
            page.Title = "";
            // MasterPageFile can only be set before PreInit ends, or it throws
            // InvalidOperationException; setting it here during FrameworkInitialize comes earlier
            // than that.
            page.MasterPageFile = "~/StandardTemplate.Master";
            this.InitializeCulture();
            // Each template name must match a ContentPlaceHolder ID in the master page, or that
            // content has no place to render.
            base.AddContentTemplate("head", new global::System.Web.UI.CompiledTemplateBuilder(BuildHeaderContent));
            base.AddContentTemplate("ContentPlaceHolder_BeforeMainPanel", new global::System.Web.UI.CompiledTemplateBuilder(BuildBeforeMainPanelContent));
            base.AddContentTemplate("ContentPlaceHolder_AfterMainPanel", new global::System.Web.UI.CompiledTemplateBuilder(BuildAfterMainPanelContent));
            global::System.Web.UI.IParserAccessor parser = page;
            // With a master page, only whitespace literals like these may appear outside the
            // content templates.
            parser.AddParsedSubObject(new global::System.Web.UI.LiteralControl(" \r\n\r\n"));
            parser.AddParsedSubObject(new global::System.Web.UI.LiteralControl("\r\n"));
        }
        
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            BuildControlTree(this);
            // The file dependencies wrapped once in the constructor are attached to each instance.
            base.AddWrappedFileDependencies(fileDependencies);
            // Turns on request validation, so reading posted or query values that look like markup
            // throws HttpRequestValidationException.
            base.Request.ValidateInput();
        }
        
        public override int GetTypeHashCode() {
            return -293257786;
        }
        
        public override void ProcessRequest(global::System.Web.HttpContext context) {
            base.ProcessRequest(context);
        }
    }
}
#pragma warning restore 1591
