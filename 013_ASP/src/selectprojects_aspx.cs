/*
 * Serves the SelectProjects page. Its control tree is a head plus a server form holding six hidden
 * fields, an error label and a hidden input; the rest of the markup comes from the string resource
 * at fixed offsets. A custom head delegate writes scripts versioned with GetApplicationVersion,
 * then an inline script whose variables are filled from the current Value of four hidden fields.
 * Whatever those fields hold at render time therefore reaches client script. Statics filled by the
 * first constructor call are reused by all later instances.
 */
#pragma warning disable 1591

namespace ASP {
    
    
    /// <summary>
    ///selectprojects_aspx 的 SelectProjects
    ///</summary>
    public class selectprojects_aspx : Torrira.Agent.SelectProjects, System.Web.SessionState.IRequiresSessionState, System.Web.IHttpHandler {
        
        /// <summary>
        /// Becomes true after the first instance loads the resource and dependency statics.
        /// </summary>
        private static bool __initialized;

        private static object __stringResource;

        /// <summary>
        /// Wrapped dependency on "~/SelectProjects.aspx", added to each response.
        /// </summary>
        private static object __fileDependencies;

        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public selectprojects_aspx() {
            this.AppRelativeVirtualPath = "~/SelectProjects.aspx";
            if ((selectprojects_aspx.__initialized == false)) {
                selectprojects_aspx.__stringResource = this.ReadStringResource();
                string[] dependencies;
                dependencies = new string[1];
                dependencies[0] = "~/SelectProjects.aspx";
                selectprojects_aspx.__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                selectprojects_aspx.__initialized = true;
            }
        }
        
        /// <summary>
        /// Profile cast to DefaultProfile; other profile classes make it throw.
        /// </summary>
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
        /// Builds the title with the fixed text "Torrira Agent - Select Projects".
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.HtmlControls.HtmlTitle __BuildControl__control2() {
            System.Web.UI.HtmlControls.HtmlTitle @__ctrl;
            @__ctrl = new System.Web.UI.HtmlControls.HtmlTitle();
            System.Web.UI.IParserAccessor @__parser;
            @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("Torrira Agent - Select Projects"));
            return @__ctrl;
        }
        
        /// <summary>
        /// Builds the head, stores it in Head1 and adds the title as child 0. It then sets
        /// __RenderHead1 as the render delegate in place of default child rendering.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.HtmlControls.HtmlHead __BuildControlHead1() {
            System.Web.UI.HtmlControls.HtmlHead @__ctrl;
            @__ctrl = new System.Web.UI.HtmlControls.HtmlHead("head");
            this.Head1 = @__ctrl;
            @__ctrl.ID = "Head1";
            System.Web.UI.IParserAccessor @__parser;
            @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            System.Web.UI.HtmlControls.HtmlTitle __ctrl1;
            __ctrl1 = this.__BuildControl__control2();
            @__parser.AddParsedSubObject(__ctrl1);
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.__RenderHead1));
            return @__ctrl;
        }
        
        /// <summary>
        /// Writes the head during rendering, with Controls[0] as the title added in
        /// __BuildControlHead1. It reads redirectInformation, EditableGroupCondition, GroupEditable
        /// and AssignmentEnable. Those fields are assigned while form1 is built, which
        /// __BuildControlTree does after the head is built but before any rendering, so they are
        /// set by the time this runs.
        /// </summary>
        private void __RenderHead1(System.Web.UI.HtmlTextWriter __w, System.Web.UI.Control parameterContainer) {
            parameterContainer.Controls[0].RenderControl(__w);
            // Writes 1010 units of resource text from offset 4046, flagged as ASCII only; the
            // first version value follows it directly.
            this.WriteUTF8ResourceString(__w, 4046, 1010, true);
            __w.Write(this.GetApplicationVersion());
            __w.Write("\" language=\"javascript\" type=\"text/javascript\"></script>\r\n    <script src=\"js/" +
                    "torriraCommon.js?");
            __w.Write(this.GetApplicationVersion());
            __w.Write("\" language=\"javascript\" type=\"text/javascript\"></script>\r\n    <script src=\"js/" +
                    "hashtable.js?v=");
            __w.Write(this.GetApplicationVersion());
            __w.Write("\" language=\"javascript\" type=\"text/javascript\"></script>\r\n    <script src=\"js/" +
                    "Application.js?v=");
            __w.Write(this.GetApplicationVersion());
            __w.Write("\" language=\"javascript\" type=\"text/javascript\"></script>\r\n    <script src=\"js/" +
                    "Ph_Scripts.js?v=");
            __w.Write(this.GetApplicationVersion());
            __w.Write("\" language=\"javascript\" type=\"text/javascript\"></script>\r\n    <script src=\"js/" +
                    "Ph_sha1.js?v=");
            __w.Write(this.GetApplicationVersion());
            __w.Write("\" language=\"javascript\" type=\"text/javascript\"></script>\r\n    <script src=\"js/" +
                    "Logger.js?v=");
            __w.Write(this.GetApplicationVersion());
            __w.Write("\" language=\"javascript\" type=\"text/javascript\"></script>\r\n    <script src=\"js/" +
                    "a4.datatables.js?v=");
            __w.Write(this.GetApplicationVersion());
            __w.Write("\" language=\"javascript\" type=\"text/javascript\"></script>\r\n    <script src=\"js/" +
                    "a4.unsavedChanges.js?v=");
            __w.Write(this.GetApplicationVersion());
            __w.Write("\" language=\"javascript\" type=\"text/javascript\"></script>\r\n    <script src=\"js/" +
                    "a4.js?v=");
            __w.Write(this.GetApplicationVersion());
            __w.Write("\" language=\"javascript\" type=\"text/javascript\"></script>\r\n    <script src=\"js/" +
                    "a4.modaldialog.js?v=");
            __w.Write(this.GetApplicationVersion());
            __w.Write("\" language=\"javascript\" type=\"text/javascript\"></script>\r\n    <script src=\"js/" +
                    "a4.listview.js?v=");
            __w.Write(this.GetApplicationVersion());
            __w.Write("\" language=\"javascript\" type=\"text/javascript\"></script>\r\n    <script src=\"js/" +
                    "autoNumeric.js?v=");
            __w.Write(this.GetApplicationVersion());
            __w.Write("\" language=\"javascript\" type=\"text/javascript\"></script>\r\n    <script src=\"js/" +
                    "underscore.js?v=");
            __w.Write(this.GetApplicationVersion());
            __w.Write("\" language=\"javascript\" type=\"text/javascript\"></script>\r\n    <script src=\"js/" +
                    "projects.js?v=");
            __w.Write(this.GetApplicationVersion());
            __w.Write("\" language=\"javascript\" type=\"text/javascript\"></script>\r\n    <script src=\"js/" +
                    "DialogBox.js?v=");
            __w.Write(this.GetApplicationVersion());
            __w.Write("\" language=\"javascript\" type=\"text/javascript\"></script>\r\n    <script src=\"js/" +
                    "Dialog.js?v=");
            __w.Write(this.GetApplicationVersion());
            // Writes a resource block of size 3912 from offset 5056, followed directly by the
            // redirectInformation value. The literal after that value starts with a single quote,
            // so the value sits inside a quoted script string.
            this.WriteUTF8ResourceString(__w, 5056, 3912, true);
            __w.Write(this.redirectInformation.Value);
            __w.Write("\';\r\n        var EditableGroupCondition = \"");
            // With the default set in __BuildControlEditableGroupCondition, this line outputs
            // EditableGroupCondition = "[Group] != 'N/A'".
            __w.Write(this.EditableGroupCondition.Value);
            __w.Write("\"\r\n   \r\n        var GroupEditable = \"");
            __w.Write(this.GroupEditable.Value);
            // The GroupEditable text is parsed by JSON.parse in the script, so it must be valid
            // JSON. The default "true" becomes the boolean true, while a value such as "yes" would
            // make the parse throw in the browser.
            __w.Write("\"\r\n        GroupEditable = JSON.parse(GroupEditable);\r\n        var AgentAssi" +
                    "gnmentEnable = \"");
            // The AssignmentEnable value (default "false") is written as a quoted string and
            // followed by the last resource block, of size 1560 from offset 8968.
            __w.Write(this.AssignmentEnable.Value);
            this.WriteUTF8ResourceString(__w, 8968, 1560, true);
        }
        
        /// <summary>
        /// Hidden field hiddenUrl with no starting value.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.WebControls.HiddenField __BuildControlhiddenUrl() {
            System.Web.UI.WebControls.HiddenField @__ctrl;
            @__ctrl = new System.Web.UI.WebControls.HiddenField();
            this.hiddenUrl = @__ctrl;
            @__ctrl.ID = "hiddenUrl";
            return @__ctrl;
        }
        
        /// <summary>
        /// Hidden field with starting value "0". A HiddenField renders as a hidden input, so its
        /// value is posted back with the form.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.WebControls.HiddenField __BuildControlhiddenTreeViewCollapseLevel() {
            System.Web.UI.WebControls.HiddenField @__ctrl;
            @__ctrl = new System.Web.UI.WebControls.HiddenField();
            this.hiddenTreeViewCollapseLevel = @__ctrl;
            @__ctrl.ID = "hiddenTreeViewCollapseLevel";
            @__ctrl.Value = "0";
            return @__ctrl;
        }
        
        /// <summary>
        /// Starting value "none", which __RenderHead1 writes into the script unless it is changed
        /// before rendering.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.WebControls.HiddenField __BuildControlredirectInformation() {
            System.Web.UI.WebControls.HiddenField @__ctrl;
            @__ctrl = new System.Web.UI.WebControls.HiddenField();
            this.redirectInformation = @__ctrl;
            @__ctrl.ID = "redirectInformation";
            @__ctrl.Value = "none";
            return @__ctrl;
        }
        
        /// <summary>
        /// Starting value is the text [Group] != 'N/A', which is written into a double-quoted
        /// script string.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.WebControls.HiddenField __BuildControlEditableGroupCondition() {
            System.Web.UI.WebControls.HiddenField @__ctrl;
            @__ctrl = new System.Web.UI.WebControls.HiddenField();
            this.EditableGroupCondition = @__ctrl;
            @__ctrl.ID = "EditableGroupCondition";
            @__ctrl.Value = "[Group] != \'N/A\'";
            return @__ctrl;
        }
        
        /// <summary>
        /// Starting value "true", which must stay valid JSON for the script's JSON.parse.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.WebControls.HiddenField __BuildControlGroupEditable() {
            System.Web.UI.WebControls.HiddenField @__ctrl;
            @__ctrl = new System.Web.UI.WebControls.HiddenField();
            this.GroupEditable = @__ctrl;
            @__ctrl.ID = "GroupEditable";
            @__ctrl.Value = "true";
            return @__ctrl;
        }
        
        /// <summary>
        /// Starting value "false", which is written into the script as AgentAssignmentEnable.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.WebControls.HiddenField __BuildControlAssignmentEnable() {
            System.Web.UI.WebControls.HiddenField @__ctrl;
            @__ctrl = new System.Web.UI.WebControls.HiddenField();
            this.AssignmentEnable = @__ctrl;
            @__ctrl.ID = "AssignmentEnable";
            @__ctrl.Value = "false";
            return @__ctrl;
        }
        
        /// <summary>
        /// Error label. The page's stylesheet skin is applied before ID and Text are set, so the
        /// Text "Label" assigned afterwards takes precedence over any skin value.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.WebControls.Label __BuildControllblErr() {
            System.Web.UI.WebControls.Label @__ctrl;
            @__ctrl = new System.Web.UI.WebControls.Label();
            this.lblErr = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this);
            @__ctrl.ID = "lblErr";
            @__ctrl.Text = "Label";
            return @__ctrl;
        }
        
        /// <summary>
        /// Hidden input CatiOnly, with its type attribute set explicitly to hidden and no value
        /// given here.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.HtmlControls.HtmlInputHidden __BuildControlCatiOnly() {
            System.Web.UI.HtmlControls.HtmlInputHidden @__ctrl;
            @__ctrl = new System.Web.UI.HtmlControls.HtmlInputHidden();
            this.CatiOnly = @__ctrl;
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("type", "hidden");
            @__ctrl.ID = "CatiOnly";
            return @__ctrl;
        }
        
        /// <summary>
        /// Builds form1 in output order: six hidden fields separated by whitespace literals, then
        /// lblErr, a resource literal (576 from offset 10528), CatiOnly, and a resource literal
        /// (273 from offset 11104). Each builder stores its control in the matching field, which is
        /// how __RenderHead1 reads the hidden values.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.HtmlControls.HtmlForm __BuildControlform1() {
            System.Web.UI.HtmlControls.HtmlForm @__ctrl;
            @__ctrl = new System.Web.UI.HtmlControls.HtmlForm();
            this.form1 = @__ctrl;
            @__ctrl.ID = "form1";
            System.Web.UI.IParserAccessor @__parser;
            @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n\t\t"));
            System.Web.UI.WebControls.HiddenField __ctrl1;
            __ctrl1 = this.__BuildControlhiddenUrl();
            @__parser.AddParsedSubObject(__ctrl1);
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n        "));
            System.Web.UI.WebControls.HiddenField __ctrl2;
            __ctrl2 = this.__BuildControlhiddenTreeViewCollapseLevel();
            @__parser.AddParsedSubObject(__ctrl2);
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("    \r\n        "));
            System.Web.UI.WebControls.HiddenField __ctrl3;
            __ctrl3 = this.__BuildControlredirectInformation();
            @__parser.AddParsedSubObject(__ctrl3);
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("    \r\n        "));
            System.Web.UI.WebControls.HiddenField __ctrl4;
            __ctrl4 = this.__BuildControlEditableGroupCondition();
            @__parser.AddParsedSubObject(__ctrl4);
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("    \r\n        "));
            System.Web.UI.WebControls.HiddenField __ctrl5;
            __ctrl5 = this.__BuildControlGroupEditable();
            @__parser.AddParsedSubObject(__ctrl5);
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("    \r\n        "));
            System.Web.UI.WebControls.HiddenField __ctrl6;
            __ctrl6 = this.__BuildControlAssignmentEnable();
            @__parser.AddParsedSubObject(__ctrl6);
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("    \r\n\r\n\t\t"));
            System.Web.UI.WebControls.Label __ctrl7;
            __ctrl7 = this.__BuildControllblErr();
            @__parser.AddParsedSubObject(__ctrl7);
            // The true flag marks this resource block as ASCII only.
            @__parser.AddParsedSubObject(this.CreateResourceBasedLiteralControl(10528, 576, true));
            System.Web.UI.HtmlControls.HtmlInputHidden __ctrl8;
            __ctrl8 = this.__BuildControlCatiOnly();
            @__parser.AddParsedSubObject(__ctrl8);
            @__parser.AddParsedSubObject(this.CreateResourceBasedLiteralControl(11104, 273, true));
            return @__ctrl;
        }
        
        /// <summary>
        /// Builds the page in output order: doctype and html opening, head, body opening, form1,
        /// then a resource literal of size 3716 from offset 11377 holding the remaining markup.
        /// View state is off for the page.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void __BuildControlTree(selectprojects_aspx @__ctrl) {
            @__ctrl.EnableViewState = false;
            InitializeCulture();
            System.Web.UI.IParserAccessor @__parser;
            @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n<!DOCTYPE html PUBLIC \"-//W3C//DTD XHTML 1.0 Transitional//EN\" \"http://www.w3" +
                    ".org/TR/xhtml1/DTD/xhtml1-transitional.dtd\">\r\n\r\n<html xmlns=\"http://www.w3.org/19" +
                    "99/xhtml\" >\r\n"));
            System.Web.UI.HtmlControls.HtmlHead __ctrl1;
            __ctrl1 = this.__BuildControlHead1();
            @__parser.AddParsedSubObject(__ctrl1);
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n<body>\r\n    "));
            System.Web.UI.HtmlControls.HtmlForm __ctrl2;
            __ctrl2 = this.__BuildControlform1();
            @__parser.AddParsedSubObject(__ctrl2);
            @__parser.AddParsedSubObject(this.CreateResourceBasedLiteralControl(11377, 3716, true));
        }
        
        /// <summary>
        /// The resource pointer must be set before __BuildControlTree, because that build calls
        /// CreateResourceBasedLiteralControl, which reads the resource at offsets such as 10528 and
        /// 11377.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            this.SetStringResourcePointer(selectprojects_aspx.__stringResource, 0);
            this.__BuildControlTree(this);
            this.AddWrappedFileDependencies(selectprojects_aspx.__fileDependencies);
            this.Request.ValidateInput();
        }
        
        /// <summary>
        /// Constant type hash for this page class.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override int GetTypeHashCode() {
            return 456326666;
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override void ProcessRequest(System.Web.HttpContext context) {
            base.ProcessRequest(context);
        }
    }
}
#pragma warning restore 1591
