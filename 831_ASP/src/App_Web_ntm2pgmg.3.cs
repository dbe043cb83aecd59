/*
 * Builds the server-side control trees for two Web Forms types and provides a factory for creating
 * debug pages. The debug page sets its title, assigns a master page and fills three content
 * placeholders. One of those placeholders receives a header with a hidden render-time label and a
 * test-mode control, plus the flow and answer debuggers. Another receives the log output debugger
 * and a script reference. The master type builds a head containing stylesheet links and a form
 * wrapping the body placeholder. It then replaces its own rendering with a delegate that writes
 * the doctype and the html element. Warning 1591, which reports missing XML comments, is disabled
 * here and restored at the end.
 */
#pragma warning disable 1591

namespace ASP {
    /// <summary>
    /// normal_aspx class.
    /// </summary>
    /// <remarks>
    /// Auto-generated class.
    /// </remarks>
    [System.Diagnostics.DebuggerNonUserCode()]
    public class debug_normal_aspx : Torrira.SurveyEngine.Debug.Normal, System.Web.SessionState.IRequiresSessionState, System.Web.IHttpHandler {
        
        /// <summary>
        /// Static, so it is shared by every instance of this page type. Only the first constructor
        /// call builds the dependency list; all later instances reuse the stored result.
        /// </summary>
        private static bool @__initialized;
        
        /// <summary>
        /// Holds the wrapped dependency list built once in the constructor. FrameworkInitialize
        /// passes it to AddWrappedFileDependencies for every request.
        /// </summary>
        private static object @__fileDependencies;

        [System.Diagnostics.DebuggerNonUserCode()]
        public debug_normal_aspx() {
            // Set on every construction, outside the one-time block, because each page instance
            // needs its own virtual path.
            this.AppRelativeVirtualPath = "~/Debug/Normal.aspx";
            if ((@__initialized == false)) {
                string[] dependencies;
                // The size of 20 matches the twenty assignments below exactly. Adding a dependency
                // means enlarging the array, or the next assignment throws
                // IndexOutOfRangeException.
                dependencies = new string[20];
                dependencies[0] = "~/UserControls/Standard/ProgressBar.ascx";
                dependencies[1] = "~/Debuggers/AnswerDebuggerControls/AnswersDebugger.ascx";
                dependencies[2] = "~/UserControls/Standard/SurveyNavigation.ascx";
                dependencies[3] = "~/UserControls/Standard/QuestionBlockContainer.ascx";
                dependencies[4] = "~/Debuggers/DebugTestMode.ascx";
                dependencies[5] = "~/UserControls/Standard/LanguageSelector.ascx";
                dependencies[6] = "~/Debuggers/LogOutputDebugger.ascx";
                dependencies[7] = "~/Debuggers/FlowDebuggerControls/FlowDebugger.ascx";
                dependencies[8] = "~/UserControls/Standard/SurveyShortcuts.ascx";
                dependencies[9] = "~/Debug/Normal.aspx";
                dependencies[10] = "~/UserControls/Standard/PageFooter.ascx";
                dependencies[11] = "~/UserControls/Backlink.ascx";
                dependencies[12] = "~/StandardTemplate.Master";
                dependencies[13] = "~/UserControls/PageTitle.ascx";
                dependencies[14] = "~/UserControls/Standard/PageHeader.ascx";
                dependencies[15] = "~/UserControls/SurveyEngineInformation.ascx";
                dependencies[16] = "~/Debuggers/AnswerDebuggerControls/MatrixDisplayControl.ascx";
                dependencies[17] = "~/UserControls/ErrorMessage.ascx";
                dependencies[18] = "~/UserControls/SkipLink.ascx";
                dependencies[19] = "~/UserControls/Standard/PrintResponsesButton.ascx";
                // The list covers the page itself, the master template and every user control the
                // page uses. They are converted once into the form that AddWrappedFileDependencies
                // accepts.
                @__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                // The flag is set only after the field is filled, so later instances skip straight
                // to a non-null dependency object.
                @__initialized = true;
            }
        }
        
        protected global::System.Web.Profile.DefaultProfile Profile {
            get {
                // An explicit cast, so it throws InvalidCastException if the context profile is
                // not a DefaultProfile.
                return ((global::System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }
        
        protected global::global_asax ApplicationInstance {
            get {
                // The application object is cast to the global_asax type; any other application
                // type makes the cast throw.
                return ((global::global_asax)(this.Context.ApplicationInstance));
            }
        }

        [System.Diagnostics.DebuggerNonUserCode()]
        private void @__BuildControlHeaderContent(System.Web.UI.Control @__ctrl) {
            // Children are added through IParserAccessor, the same path the page parser uses, so
            // they land in the container's control collection in source order.
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            
            #line 15 "C:\inetpub\SurveyEngine-Test\Debug\Normal.aspx"
 // Injects the debug stylesheet and a style block whose sizes subtract fixed pixel amounts. For
 // example, in a 1304px-wide parent the questionnaire zone becomes 1304 - 304 = 1000px wide.
 @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n    <link href=\"../styles/debug.min.css\" rel=\"stylesheet\" type=\"text/css\" />\r\n\r" +
                        "\n    <style type=\"text/css\">\r\n         .sedebug {\r\n             height : cal" +
                        "c(100% - 180px);\r\n         }\r\n\r\n        .questionnaire-zone\r\n        {\r\n        " +
                        "    width: calc(100% - 304px);\r\n        }\r\n\r\n        .output-debugger textare" +
                        "a {\r\n            width: calc(100% - 10px);\r\n        }\r\n\r\n        .flow-debu" +
                        "gger-main  {\r\n            height: calc(100% - 57px);\r\n        }\r\n\r\n        .ans" +
                        "wer-debugger-main {\r\n            height: calc(100% - 25px);\r\n        }\r\n\r\n\r\n   " +
                        " </style>\r\n\r\n"));
            
            #line default
            #line hidden
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.WebControls.Label @__BuildControlLabel_RenderTime() {
            System.Web.UI.WebControls.Label @__ctrl;
            @__ctrl = new System.Web.UI.WebControls.Label();
            
            #line 20 "C:\inetpub\SurveyEngine-Test\DebugHeader.ascx"
  // The new label is stored in the base-class field before it is configured, so base-class code
  // can later reach it by that field.
  base.Label_RenderTime = @__ctrl;
            
            #line default
            #line hidden
            // Setting TemplateControl and applying the page's stylesheet skin gives the label the
            // same theme context as a label declared in markup.
            @__ctrl.TemplateControl = this;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "Label_RenderTime";
            // The label starts hidden and keeps no view state. Any text or visibility the base
            // class sets must therefore be set again on every request.
            @__ctrl.Visible = false;
            @__ctrl.EnableViewState = false;
            return @__ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        private debuggers_debugtestmode_ascx @__BuildControlDebugTestMode1() {
            debuggers_debugtestmode_ascx @__ctrl;
            @__ctrl = new debuggers_debugtestmode_ascx();
            
            #line 21 "C:\inetpub\SurveyEngine-Test\DebugHeader.ascx"
  // The base-class field is filled first, as with the label, and then the user control is
  // initialised against this page before its ID is assigned.
  base.DebugTestMode1 = @__ctrl;
            
            #line default
            #line hidden
            ((System.Web.UI.UserControl)(@__ctrl)).InitializeAsUserControl(this.Page);
            @__ctrl.ID = "DebugTestMode1";
            return @__ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        private debuggers_flowdebuggercontrols_flowdebugger_ascx @__BuildControlFlowDebugger() {
            debuggers_flowdebuggercontrols_flowdebugger_ascx @__ctrl;
            @__ctrl = new debuggers_flowdebuggercontrols_flowdebugger_ascx();
            
            #line 28 "C:\inetpub\SurveyEngine-Test\DebugHeader.ascx"
  // Same pattern as the test-mode builder: publish to the base-class field, initialise as a user
  // control, then set the ID.
  base.FlowDebugger = @__ctrl;
            
            #line default
            #line hidden
            ((System.Web.UI.UserControl)(@__ctrl)).InitializeAsUserControl(this.Page);
            @__ctrl.ID = "FlowDebugger";
            return @__ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        private debuggers_answerdebuggercontrols_answersdebugger_ascx @__BuildControlAnswerDebugger() {
            debuggers_answerdebuggercontrols_answersdebugger_ascx @__ctrl;
            @__ctrl = new debuggers_answerdebuggercontrols_answersdebugger_ascx();
            
            #line 29 "C:\inetpub\SurveyEngine-Test\DebugHeader.ascx"
  // Same pattern again for the answers debugger, whose base field is named AnswerDebugger.
  base.AnswerDebugger = @__ctrl;
            
            #line default
            #line hidden
            ((System.Web.UI.UserControl)(@__ctrl)).InitializeAsUserControl(this.Page);
            @__ctrl.ID = "AnswerDebugger";
            return @__ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        private void @__BuildControlBeforeMainPanelContent(System.Web.UI.Control @__ctrl) {
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            
            #line 18 "C:\inetpub\SurveyEngine-Test\Debug\Normal.aspx"
 // Opens the debug header and writes the title and the renderTime wrapper. The render-time label
 // is inserted right after this literal.
 @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n\r\n    <div class=\"se-debug-header\">\r\n        <div class=\"title\">DEBU" +
                        "G</div>\r\n        <div class=\"renderTime\">\r\n            "));
            
            #line default
            #line hidden
            
            #line 22 "C:\inetpub\SurveyEngine-Test\Debug\Normal.aspx"
            // Each builder returns a fully configured control, which is then added in sequence, so
            // render order follows the order of these calls.
            System.Web.UI.WebControls.Label @__ctrl1 = this.@__BuildControlLabel_RenderTime();
            
            #line default
            #line hidden
            
            #line 22 "C:\inetpub\SurveyEngine-Test\Debug\Normal.aspx"
            @__parser.AddParsedSubObject(@__ctrl1);
            
            #line 22 "C:\inetpub\SurveyEngine-Test\Debug\Normal.aspx"
 @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n        </div>\r\n        "));
            
            #line default
            #line hidden
            
            #line 23 "C:\inetpub\SurveyEngine-Test\Debug\Normal.aspx"
            debuggers_debugtestmode_ascx @__ctrl2 = this.@__BuildControlDebugTestMode1();
            
            #line default
            #line hidden
            
            #line 23 "C:\inetpub\SurveyEngine-Test\Debug\Normal.aspx"
            @__parser.AddParsedSubObject(@__ctrl2);
            
            #line 23 "C:\inetpub\SurveyEngine-Test\Debug\Normal.aspx"
 // Closes the header, then opens the sedebug container and the left-container div. The flow and
 // answer debuggers go inside that left container.
 @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n    </div>\r\n\r\n    <div class=\"sedebug\">\r\n        <div class=\"left-container" +
                        "\">\r\n            "));
            
            #line default
            #line hidden
            
            #line 35 "C:\inetpub\SurveyEngine-Test\Debug\Normal.aspx"
            debuggers_flowdebuggercontrols_flowdebugger_ascx @__ctrl3 = this.@__BuildControlFlowDebugger();
            
            #line default
            #line hidden
            
            #line 35 "C:\inetpub\SurveyEngine-Test\Debug\Normal.aspx"
            @__parser.AddParsedSubObject(@__ctrl3);
            
            #line 35 "C:\inetpub\SurveyEngine-Test\Debug\Normal.aspx"
 @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n            "));
            
            #line default
            #line hidden
            
            #line 36 "C:\inetpub\SurveyEngine-Test\Debug\Normal.aspx"
            debuggers_answerdebuggercontrols_answersdebugger_ascx @__ctrl4 = this.@__BuildControlAnswerDebugger();
            
            #line default
            #line hidden
            
            #line 36 "C:\inetpub\SurveyEngine-Test\Debug\Normal.aspx"
            @__parser.AddParsedSubObject(@__ctrl4);
            
            #line 36 "C:\inetpub\SurveyEngine-Test\Debug\Normal.aspx"
 // Closes left-container and opens questionnaire-zone, leaving both questionnaire-zone and sedebug
 // open. The after-main-panel template closes them, so the two templates only give balanced HTML
 // when rendered together in this order.
 @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n            <div class=\"clear\"></div>\r\n        </div>\r\n        <div c" +
                        "lass=\"questionnaire-zone\">\r\n\r\n  \r\n\r\n"));
            
            #line default
            #line hidden
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        private debuggers_logoutputdebugger_ascx @__BuildControlLogOutputDebugger() {
            debuggers_logoutputdebugger_ascx @__ctrl;
            @__ctrl = new debuggers_logoutputdebugger_ascx();
            
            #line 39 "C:\inetpub\SurveyEngine-Test\DebugHeader.ascx"
  // Published to the base-class field before initialisation, like the other debugger controls.
  base.LogOutputDebugger = @__ctrl;
            
            #line default
            #line hidden
            ((System.Web.UI.UserControl)(@__ctrl)).InitializeAsUserControl(this.Page);
            @__ctrl.ID = "LogOutputDebugger";
            // Unlike the hidden render-time label, this control explicitly keeps view state, so
            // its state survives postbacks.
            @__ctrl.EnableViewState = true;
            return @__ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        private void @__BuildControlAfterMainPanelContent(System.Web.UI.Control @__ctrl) {
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            
            #line 44 "C:\inetpub\SurveyEngine-Test\Debug\Normal.aspx"
 // Closes questionnaire-zone and then sedebug, the two divs left open by the before-main-panel
 // template. A clearing div follows before the log output debugger.
 @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n\r\n          </div>\r\n    </div>\r\n    <div class=\"clear\"></div>\r\n    "));
            
            #line default
            #line hidden
            
            #line 49 "C:\inetpub\SurveyEngine-Test\Debug\Normal.aspx"
            debuggers_logoutputdebugger_ascx @__ctrl5 = this.@__BuildControlLogOutputDebugger();
            
            #line default
            #line hidden
            
            #line 49 "C:\inetpub\SurveyEngine-Test\Debug\Normal.aspx"
            @__parser.AddParsedSubObject(@__ctrl5);
            
            #line 49 "C:\inetpub\SurveyEngine-Test\Debug\Normal.aspx"
 // The debug script is referenced after the log output debugger, so the markup before it is
 // already parsed when the script runs.
 @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n    \r\n    \r\n    <script type=\"text/javascript\" src=\"../scripts/debug" +
                            ".js\"></script>\r\n"));
            
            #line default
            #line hidden
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        private void @__BuildControlTree(ASP.debug_normal_aspx @__ctrl) {
            
            #line 1 "C:\inetpub\SurveyEngine-Test\Debug\Normal.aspx"
 // The title is set to an empty string here; any visible title must come from other code.
 @__ctrl.Title = "";
            
            #line default
            #line hidden
            
            #line 1 "C:\inetpub\SurveyEngine-Test\Debug\Normal.aspx"
 // The master page file must be assigned during tree building, before the content templates below
 // are handed to it.
 @__ctrl.MasterPageFile = "~/StandardTemplate.Master";
            
            #line default
            #line hidden
            // Culture is initialised before the content templates are registered and before any
            // literal or control is built.
            this.InitializeCulture();
            // Each content template is keyed by the ID of a placeholder in the master page. The
            // builder delegates run later, when the master instantiates each placeholder, not at
            // this point.
            @__ctrl.AddContentTemplate("head", new System.Web.UI.CompiledTemplateBuilder(this.@__BuildControlHeaderContent));
            @__ctrl.AddContentTemplate("ContentPlaceHolder_BeforeMainPanel", new System.Web.UI.CompiledTemplateBuilder(this.@__BuildControlBeforeMainPanelContent));
            @__ctrl.AddContentTemplate("ContentPlaceHolder_AfterMainPanel", new System.Web.UI.CompiledTemplateBuilder(this.@__BuildControlAfterMainPanelContent));
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            
            #line 15 "C:\inetpub\SurveyEngine-Test\Debug\Normal.aspx"
 // Whitespace between content regions is added directly to the page; with a master page it only
 // pads the page's own control collection.
 @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl(" \r\n\r\n"));
            
            #line default
            #line hidden
            
            #line 55 "C:\inetpub\SurveyEngine-Test\Debug\Normal.aspx"
 @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n\r\n"));
            
            #line default
            #line hidden
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        protected override void FrameworkInitialize() {
            // The base class runs first, then the tree is built, then file dependencies are
            // attached. Finally, request input validation is switched on for this page.
            base.FrameworkInitialize();
            this.@__BuildControlTree(this);
            this.AddWrappedFileDependencies(@__fileDependencies);
            // ValidateInput marks the request collections for validation, so the form, query
            // string and cookies are checked when they are read after this point.
            this.Request.ValidateInput();
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        public override int GetTypeHashCode() {
            // Returns a fixed constant rather than computing a hash, so the value stays the same
            // for this page type every time.
            return -1748901106;
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        public override void ProcessRequest(System.Web.HttpContext context) {
            // Only forwards to the base implementation; no per-request work is added here.
            base.ProcessRequest(context);
        }
    }
    
    
    /// <summary>
    /// DebugPage_Master class.
    /// </summary>
    /// <remarks>
    /// Auto-generated class.
    /// </remarks>
    [System.Diagnostics.DebuggerNonUserCode()]
    public class debug_debugpage_master : Torrira.SurveyEngine.Debug.DebugPageMaster {
        
        /// <summary>
        /// Backing fields for the two template properties; each holds the template a content page
        /// supplies for that placeholder, or null.
        /// </summary>
        private System.Web.UI.ITemplate @__Template_HeadContent;
        
        private System.Web.UI.ITemplate @__Template_BodyContentPlaceHolder;

        /// <summary>
        /// This flag is set on first construction and read only by the constructor itself.
        /// </summary>
        private static bool @__initialized;

        [System.Diagnostics.DebuggerNonUserCode()]
        public debug_debugpage_master() {
            this.AppRelativeVirtualPath = "~/Debug/DebugPage.Master";
            if ((@__initialized == false)) {
                @__initialized = true;
            }
            // Registers the two placeholder names in lowercase on each instance, so content pages
            // can be matched to them.
            this.ContentPlaceHolders.Add("headcontent");
            this.ContentPlaceHolders.Add("bodycontentplaceholder");
        }
        
        protected global::System.Web.Profile.DefaultProfile Profile {
            get {
                return ((global::System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }
        
        protected global::global_asax ApplicationInstance {
            get {
                return ((global::global_asax)(this.Context.ApplicationInstance));
            }
        }
        
        /// <summary>
        /// TemplateInstance.Single means the template is instantiated once, so controls inside it
        /// can be reached as single instances rather than per repeated item.
        /// </summary>
        [System.Web.UI.TemplateContainer(typeof(Torrira.SurveyEngine.Debug.DebugPageMaster))]
        [System.Web.UI.TemplateInstance(System.Web.UI.TemplateInstance.Single)]
        public virtual System.Web.UI.ITemplate Template_HeadContent {
            get {
                return this.@__Template_HeadContent;
            }
            set {
                this.@__Template_HeadContent = value;
            }
        }
        
        /// <summary>
        /// Same declaration for the body placeholder; the getter and setter only read and write the
        /// backing field.
        /// </summary>
        [System.Web.UI.TemplateContainer(typeof(Torrira.SurveyEngine.Debug.DebugPageMaster))]
        [System.Web.UI.TemplateInstance(System.Web.UI.TemplateInstance.Single)]
        public virtual System.Web.UI.ITemplate Template_BodyContentPlaceHolder {
            get {
                return this.@__Template_BodyContentPlaceHolder;
            }
            set {
                this.@__Template_BodyContentPlaceHolder = value;
            }
        }

        /// <summary>
        /// An empty title element; the head builder adds it first, so it sits ahead of all the
        /// stylesheet links.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.HtmlControls.HtmlTitle @__BuildControl__control3() {
            System.Web.UI.HtmlControls.HtmlTitle @__ctrl;
            @__ctrl = new System.Web.UI.HtmlControls.HtmlTitle();
            return @__ctrl;
        }
        
        /// <summary>
        /// Each of these link builders creates one stylesheet link with a tilde-relative href. It
        /// adds rel and type through IAttributeAccessor because HtmlLink has no dedicated
        /// properties for them.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.HtmlControls.HtmlLink @__BuildControl__control4() {
            System.Web.UI.HtmlControls.HtmlLink @__ctrl;
            @__ctrl = new System.Web.UI.HtmlControls.HtmlLink();
            
            #line 9 "C:\inetpub\SurveyEngine-Test\Debug\DebugPage.Master"
 @__ctrl.Href = "~/Styles/jquery-ui.theme.css";
            
            #line default
            #line hidden
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("rel", "stylesheet");
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("type", "text/css");
            return @__ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.HtmlControls.HtmlLink @__BuildControl__control5() {
            System.Web.UI.HtmlControls.HtmlLink @__ctrl;
            @__ctrl = new System.Web.UI.HtmlControls.HtmlLink();
            
            #line 10 "C:\inetpub\SurveyEngine-Test\Debug\DebugPage.Master"
 @__ctrl.Href = "~/Styles/jquery-ui.structure.css";
            
            #line default
            #line hidden
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("rel", "stylesheet");
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("type", "text/css");
            return @__ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.HtmlControls.HtmlLink @__BuildControl__control6() {
            System.Web.UI.HtmlControls.HtmlLink @__ctrl;
            @__ctrl = new System.Web.UI.HtmlControls.HtmlLink();
            
            #line 10 "C:\inetpub\SurveyEngine-Test\Debug\DebugPage.Master"
 @__ctrl.Href = "~/Styles/survey.css";
            
            #line default
            #line hidden
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("rel", "stylesheet");
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("type", "text/css");
            return @__ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.HtmlControls.HtmlLink @__BuildControl__control7() {
            System.Web.UI.HtmlControls.HtmlLink @__ctrl;
            @__ctrl = new System.Web.UI.HtmlControls.HtmlLink();
            
            #line 11 "C:\inetpub\SurveyEngine-Test\Debug\DebugPage.Master"
 @__ctrl.Href = "~/Styles/font-awesome.min.css";
            
            #line default
            #line hidden
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("rel", "stylesheet");
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("type", "text/css");
            return @__ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.HtmlControls.HtmlLink @__BuildControl__control8() {
            System.Web.UI.HtmlControls.HtmlLink @__ctrl;
            @__ctrl = new System.Web.UI.HtmlControls.HtmlLink();
            
            #line 12 "C:\inetpub\SurveyEngine-Test\Debug\DebugPage.Master"
 // The debug stylesheet is the last of the master's links, so where selectors are equally specific
 // its rules override the jQuery UI, survey and icon styles before it.
 @__ctrl.Href = "~/Styles/debug.min.css";
            
            #line default
            #line hidden
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("rel", "stylesheet");
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("type", "text/css");
            return @__ctrl;
        }
        
        /// <summary>
        /// Builds the head placeholder and publishes it through the HeadContent field. It fetches
        /// the content page's template when a template dictionary exists and instantiates it into
        /// the placeholder only if one was found; otherwise the placeholder stays empty.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.WebControls.ContentPlaceHolder @__BuildControlHeadContent() {
            System.Web.UI.WebControls.ContentPlaceHolder @__ctrl;
            @__ctrl = new System.Web.UI.WebControls.ContentPlaceHolder();
            
            #line 13 "C:\inetpub\SurveyEngine-Test\Debug\DebugPage.Master"
 this.HeadContent = @__ctrl;
            
            #line default
            #line hidden
            @__ctrl.ID = "HeadContent";
            if ((this.ContentTemplates != null)) {
                // The template is looked up by the mixed-case key HeadContent, while the
                // constructor registered the lowercase name.
                this.@__Template_HeadContent = ((System.Web.UI.ITemplate)(this.ContentTemplates["HeadContent"]));
            }
            if ((this.@__Template_HeadContent != null)) {
                this.InstantiateInContentPlaceHolder(@__ctrl, this.@__Template_HeadContent);
            }
            return @__ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.HtmlControls.HtmlHead @__BuildControl__control2() {
            System.Web.UI.HtmlControls.HtmlHead @__ctrl;
            // The head is created with the tag name head. Its children are added in source order:
            // the title, five stylesheet links and then the head placeholder.
            @__ctrl = new System.Web.UI.HtmlControls.HtmlHead("head");
            System.Web.UI.HtmlControls.HtmlTitle @__ctrl1 = this.@__BuildControl__control3();
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            
            #line 3 "C:\inetpub\SurveyEngine-Test\Debug\DebugPage.Master"
 @__parser.AddParsedSubObject(@__ctrl1);
            
            #line default
            #line hidden
            
            #line 9 "C:\inetpub\SurveyEngine-Test\Debug\DebugPage.Master"
            System.Web.UI.HtmlControls.HtmlLink @__ctrl2 = this.@__BuildControl__control4();
            
            #line default
            #line hidden
            
            #line 9 "C:\inetpub\SurveyEngine-Test\Debug\DebugPage.Master"
            @__parser.AddParsedSubObject(@__ctrl2);
            
            #line 10 "C:\inetpub\SurveyEngine-Test\Debug\DebugPage.Master"
            System.Web.UI.HtmlControls.HtmlLink @__ctrl3 = this.@__BuildControl__control5();
            
            #line default
            #line hidden
            
            #line 10 "C:\inetpub\SurveyEngine-Test\Debug\DebugPage.Master"
            @__parser.AddParsedSubObject(@__ctrl3);
            
            #line 10 "C:\inetpub\SurveyEngine-Test\Debug\DebugPage.Master"
            System.Web.UI.HtmlControls.HtmlLink @__ctrl4 = this.@__BuildControl__control6();
            
            #line default
            #line hidden
            
            #line 10 "C:\inetpub\SurveyEngine-Test\Debug\DebugPage.Master"
            @__parser.AddParsedSubObject(@__ctrl4);
            
            #line 11 "C:\inetpub\SurveyEngine-Test\Debug\DebugPage.Master"
            System.Web.UI.HtmlControls.HtmlLink @__ctrl5 = this.@__BuildControl__control7();
            
            #line default
            #line hidden
            
            #line 11 "C:\inetpub\SurveyEngine-Test\Debug\DebugPage.Master"
            @__parser.AddParsedSubObject(@__ctrl5);
            
            #line 12 "C:\inetpub\SurveyEngine-Test\Debug\DebugPage.Master"
            System.Web.UI.HtmlControls.HtmlLink @__ctrl6 = this.@__BuildControl__control8();
            
            #line default
            #line hidden
            
            #line 12 "C:\inetpub\SurveyEngine-Test\Debug\DebugPage.Master"
            @__parser.AddParsedSubObject(@__ctrl6);
            
            #line 13 "C:\inetpub\SurveyEngine-Test\Debug\DebugPage.Master"
            // The placeholder comes after all of the master's links, so styles a content page puts
            // in its head load later and win ties in the CSS cascade.
            System.Web.UI.WebControls.ContentPlaceHolder @__ctrl7 = this.@__BuildControlHeadContent();
            
            #line default
            #line hidden
            
            #line 13 "C:\inetpub\SurveyEngine-Test\Debug\DebugPage.Master"
            @__parser.AddParsedSubObject(@__ctrl7);
            return @__ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.WebControls.ContentPlaceHolder @__BuildControlBodyContentPlaceHolder() {
            System.Web.UI.WebControls.ContentPlaceHolder @__ctrl;
            @__ctrl = new System.Web.UI.WebControls.ContentPlaceHolder();
            
            #line 25 "C:\inetpub\SurveyEngine-Test\Debug\DebugPage.Master"
 // Same pattern as the head placeholder: publish the field, set the ID, fetch the template and
 // instantiate it only when it is non-null.
 this.BodyContentPlaceHolder = @__ctrl;
            
            #line default
            #line hidden
            @__ctrl.ID = "BodyContentPlaceHolder";
            if ((this.ContentTemplates != null)) {
                this.@__Template_BodyContentPlaceHolder = ((System.Web.UI.ITemplate)(this.ContentTemplates["BodyContentPlaceHolder"]));
            }
            if ((this.@__Template_BodyContentPlaceHolder != null)) {
                this.InstantiateInContentPlaceHolder(@__ctrl, this.@__Template_BodyContentPlaceHolder);
            }
            return @__ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.HtmlControls.HtmlForm @__BuildControlformDebug() {
            // The form is published through the formDebug field. It wraps the body placeholder
            // between two whitespace literals, so all body content posts back through this single
            // form.
            System.Web.UI.HtmlControls.HtmlForm @__ctrl;
            @__ctrl = new System.Web.UI.HtmlControls.HtmlForm();
            
            #line 24 "C:\inetpub\SurveyEngine-Test\Debug\DebugPage.Master"
 this.formDebug = @__ctrl;
            
            #line default
            #line hidden
            @__ctrl.ID = "formDebug";
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            
            #line 24 "C:\inetpub\SurveyEngine-Test\Debug\DebugPage.Master"
 @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n        "));
            
            #line default
            #line hidden
            
            #line 24 "C:\inetpub\SurveyEngine-Test\Debug\DebugPage.Master"
            System.Web.UI.WebControls.ContentPlaceHolder @__ctrl1 = this.@__BuildControlBodyContentPlaceHolder();
            
            #line default
            #line hidden
            
            #line 24 "C:\inetpub\SurveyEngine-Test\Debug\DebugPage.Master"
            @__parser.AddParsedSubObject(@__ctrl1);
            
            #line 24 "C:\inetpub\SurveyEngine-Test\Debug\DebugPage.Master"
 @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n    "));
            
            #line default
            #line hidden
            return @__ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        private void @__BuildControlTree(ASP.debug_debugpage_master @__ctrl) {
            // The head is added first and the form second. The render delegate depends on this
            // order, because it reads them back as child 0 and child 1.
            System.Web.UI.HtmlControls.HtmlHead @__ctrl1 = this.@__BuildControl__control2();
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            
            #line 2 "C:\inetpub\SurveyEngine-Test\Debug\DebugPage.Master"
 @__parser.AddParsedSubObject(@__ctrl1);
            
            #line default
            #line hidden
            
            #line 24 "C:\inetpub\SurveyEngine-Test\Debug\DebugPage.Master"
            System.Web.UI.HtmlControls.HtmlForm @__ctrl2 = this.@__BuildControlformDebug();
            
            #line default
            #line hidden
            
            #line 24 "C:\inetpub\SurveyEngine-Test\Debug\DebugPage.Master"
            @__parser.AddParsedSubObject(@__ctrl2);
            // Replaces the default rendering of the children with the delegate below, so the
            // doctype, html and body tags are written around the two children.
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__Render__control1));
        }
        
        /// <summary>
        /// Writes the document shell. The lang attribute takes the current UI culture name, and dir
        /// is rtl when that culture's text runs right to left and ltr otherwise. For example, ar-SA
        /// gives dir rtl, while en-US gives dir ltr.
        /// </summary>
        private void @__Render__control1(System.Web.UI.HtmlTextWriter @__w, System.Web.UI.Control parameterContainer) {
            @__w.Write("\r\n\r\n<!DOCTYPE html>\r\n<html lang=\'");
            
            #line 15 "C:\inetpub\SurveyEngine-Test\Debug\DebugPage.Master"
 @__w.Write(System.Threading.Thread.CurrentThread.CurrentUICulture.Name);
            
            #line default
            #line hidden
            @__w.Write("\' dir=\'");
            
            #line 15 "C:\inetpub\SurveyEngine-Test\Debug\DebugPage.Master"
 @__w.Write(System.Threading.Thread.CurrentThread.CurrentUICulture.TextInfo.IsRightToLeft ? "rtl" : "ltr");
            
            #line default
            #line hidden
            @__w.Write("\'>\r\n");
            
            #line 15 "C:\inetpub\SurveyEngine-Test\Debug\DebugPage.Master"
 // Index 0 is the head added first in the tree builder; swapping the insertion order there would
 // render the form in the head position.
 parameterContainer.Controls[0].RenderControl(__w); 
            
            #line default
            #line hidden
            @__w.Write("\r\n<body>\r\n    ");
            
            #line 30 "C:\inetpub\SurveyEngine-Test\Debug\DebugPage.Master"
 // Index 1 is the form, rendered inside body, so all placeholder content appears within the form
 // element.
 parameterContainer.Controls[1].RenderControl(__w); 
            
            #line default
            #line hidden
            @__w.Write("\r\n</body>\r\n</html>\r\n");
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        protected override void FrameworkInitialize() {
            // Building the tree after base initialisation gives the placeholders access to the
            // content templates when their builders run.
            base.FrameworkInitialize();
            this.@__BuildControlTree(this);
        }
    }
}

namespace __ASP {
    using System;
    using System.Resources;
    using System.Reflection.Emit;
    using System.Web.UI;
    using System.Web;
    using System.Web.SessionState;
    using System.Web.Hosting;
    using System.Web.Caching;
    using System.Web.Configuration;
    using System.Web.Profile;
    using System.Security.Permissions;
    using System.Web.Util;
    
    /// <summary>
    /// Each static method constructs one page, master or user control type with its parameterless
    /// constructor and returns it as object.
    /// </summary>
    internal class FastObjectFactory_app_web_ntm2pgmg {
        
        /// <summary>
        /// The private constructor prevents instances; the class exposes only its static creation
        /// methods.
        /// </summary>
        private FastObjectFactory_app_web_ntm2pgmg() {
        }
        private static object Create_ASP_debug_debugheader_ascx() {
            return new ASP.debug_debugheader_ascx();
        }
        
        private static object Create_ASP_debug_debugflow_aspx() {
            return new ASP.debug_debugflow_aspx();
        }
        
        private static object Create_ASP_debug_default_aspx() {
            return new ASP.debug_default_aspx();
        }
        
        private static object Create_ASP_debug_normal_aspx() {
            return new ASP.debug_normal_aspx();
        }
        
        private static object Create_ASP_debug_debugpage_master() {
            return new ASP.debug_debugpage_master();
        }
        
        private static object Create_ASP_debug_debugfooter_ascx() {
            return new ASP.debug_debugfooter_ascx();
        }
    }
}

#pragma warning restore 1591
