/*
 * Two page classes build, in code, the control trees for a mobile login page and a mobile
 * exit-survey page, and a small factory class creates fresh instances of each. On each request,
 * FrameworkInitialize calls __BuildControlTree, which builds the head and the form and attaches
 * render delegates. Along the way the builders store each named control in a field, so the base
 * class can read and change those controls before output. At render time the top-level delegate
 * writes the HTML shell, with lang and dir taken from the current UI culture, and renders the head
 * and form children by their index positions. Each class keeps its file-dependency list in static
 * fields, which the first constructor fills and later instances reuse.
 */
namespace ASP {
    using System;
    using System.Web;
    using System.Web.Caching;
    using System.Web.DynamicData;
    using System.Web.Security;
    using System.Web.SessionState;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    
    
    [System.Runtime.CompilerServices.CompilerGlobalScopeAttribute()]
    [System.Runtime.CompilerServices.CompilationMappingAttribute(System.Runtime.CompilerServices.SourceConstructFlags.SimpleType)]
    public partial class mobile_login_aspx : global::Torrira.SurveyEngine.Mobile.Login, System.Web.SessionState.IRequiresSessionState, System.Web.IHttpHandler {
        
        /// <summary>
        /// Becomes true after the first constructor has built the dependency list; after that,
        /// later instances reuse __fileDependencies instead of rebuilding it.
        /// </summary>
        private static bool @__initialized;
        
        /// <summary>
        /// Holds the wrapped dependency list built from the page's own virtual path. It is shared
        /// by every instance of this class and passed to AddWrappedFileDependencies in
        /// FrameworkInitialize.
        /// </summary>
        private static object @__fileDependencies;
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public mobile_login_aspx() {
            // The virtual path is set before the dependency list is built, and the list names this
            // same path, so the page's single dependency is its own markup file.
            this.AppRelativeVirtualPath = "~/Mobile/Login.aspx";
            // Once __initialized is true, instances skip this block and use the static list
            // already stored.
            if ((ASP.mobile_login_aspx.@__initialized == false)) {
                string[] dependencies;
                dependencies = new string [1];
                dependencies[0] = "~/Mobile/Login.aspx";
                ASP.mobile_login_aspx.@__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                ASP.mobile_login_aspx.@__initialized = true;
            }
        }
        
        /// <summary>
        /// Casts the request's profile to DefaultProfile; if the configured profile object is not a
        /// DefaultProfile, reading this property throws InvalidCastException.
        /// </summary>
        protected global::System.Web.Profile.DefaultProfile Profile {
            get {
                return ((global::System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }
        
        /// <summary>
        /// Uses the same pattern for the application object: the cast to global_asax succeeds only
        /// when the running application instance is of that type, and throws otherwise.
        /// </summary>
        protected global_asax ApplicationInstance {
            get {
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.HtmlControls.HtmlTitle @__BuildControl__control2() {
            System.Web.UI.HtmlControls.HtmlTitle @__ctrl;
            @__ctrl = new System.Web.UI.HtmlControls.HtmlTitle();
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__Render__control2));
            return @__ctrl;
        }
        
        private void @__Render__control2(System.Web.UI.HtmlTextWriter @__w, System.Web.UI.Control parameterContainer) {
            // Writes the text of the Title_SurveyAccess label into the title. That label is
            // created later, inside form1, but this delegate runs at render time, after
            // __BuildControlTree has built both the head and the form, so the field is set when it
            // is read. Whatever text the base class gives the label appears both here and in the
            // header h1.
            @__w.Write(((global::Torrira.SurveyEngine.Login)(this)).Title_SurveyAccess.Text);
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.HtmlControls.HtmlMeta @__BuildControl__control3() {
            System.Web.UI.HtmlControls.HtmlMeta @__ctrl;
            @__ctrl = new System.Web.UI.HtmlControls.HtmlMeta();
            @__ctrl.Name = "viewport";
            // A responsive viewport meta, so mobile browsers lay out the page at device width with
            // no initial zoom.
            @__ctrl.Content = "width=device-width, initial-scale=1";
            return @__ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.HtmlControls.HtmlMeta @__BuildControl__control4() {
            System.Web.UI.HtmlControls.HtmlMeta @__ctrl;
            @__ctrl = new System.Web.UI.HtmlControls.HtmlMeta();
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("http-equiv", "Content-Style-Type");
            // Combined with the http-equiv attribute set just above, this renders a
            // Content-Style-Type meta element whose content is text/css.
            @__ctrl.Content = "text/css";
            return @__ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.WebControls.PlaceHolder @__BuildControlMetaPlaceHolder() {
            System.Web.UI.WebControls.PlaceHolder @__ctrl;
            @__ctrl = new System.Web.UI.WebControls.PlaceHolder();
            // Publishing the placeholder to the base-class field gives the base class a handle for
            // adding controls to the head, between the meta elements and the stylesheet link. The
            // placeholder itself renders no markup.
            base.MetaPlaceHolder = @__ctrl;
            @__ctrl.ID = "MetaPlaceHolder";
            return @__ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.HtmlControls.HtmlLink @__BuildControl__control5() {
            System.Web.UI.HtmlControls.HtmlLink @__ctrl;
            @__ctrl = new System.Web.UI.HtmlControls.HtmlLink();
            // The ~ prefix is resolved against the application root when the link renders, so the
            // stylesheet path stays correct wherever the application is hosted.
            @__ctrl.Href = "~/Styles/mobile.css";
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("rel", "stylesheet");
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("type", "text/css");
            return @__ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.HtmlControls.HtmlHead @__BuildControlHead1() {
            System.Web.UI.HtmlControls.HtmlHead @__ctrl;
            @__ctrl = new System.Web.UI.HtmlControls.HtmlHead("head");
            // Stored in Head1 before any children are added, so code in the base class can reach
            // the head element directly.
            this.Head1 = @__ctrl;
            @__ctrl.ID = "Head1";
            System.Web.UI.HtmlControls.HtmlTitle @__ctrl1 = this.@__BuildControl__control2();
            // Children are added in this order: title, two meta elements, placeholder, stylesheet
            // link. Because no render delegate is set on this head, they render in that same
            // order.
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser.AddParsedSubObject(@__ctrl1);
            System.Web.UI.HtmlControls.HtmlMeta @__ctrl2 = this.@__BuildControl__control3();
            @__parser.AddParsedSubObject(@__ctrl2);
            System.Web.UI.HtmlControls.HtmlMeta @__ctrl3 = this.@__BuildControl__control4();
            @__parser.AddParsedSubObject(@__ctrl3);
            System.Web.UI.WebControls.PlaceHolder @__ctrl4 = this.@__BuildControlMetaPlaceHolder();
            @__parser.AddParsedSubObject(@__ctrl4);
            System.Web.UI.HtmlControls.HtmlLink @__ctrl5 = this.@__BuildControl__control5();
            @__parser.AddParsedSubObject(@__ctrl5);
            return @__ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.WebControls.Label @__BuildControlTitle_SurveyAccess() {
            System.Web.UI.WebControls.Label @__ctrl;
            @__ctrl = new System.Web.UI.WebControls.Label();
            base.Title_SurveyAccess = @__ctrl;
            // Applies any stylesheet-theme skin for Label from the page's theme; values assigned
            // afterwards, by markup or by the base class, take precedence over the skin.
            @__ctrl.ApplyStyleSheetSkin(this);
            @__ctrl.ID = "Title_SurveyAccess";
            return @__ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.WebControls.Label @__BuildControlLabel_EnterPin() {
            System.Web.UI.WebControls.Label @__ctrl;
            @__ctrl = new System.Web.UI.WebControls.Label();
            base.Label_EnterPin = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this);
            @__ctrl.ID = "Label_EnterPin";
            // With AssociatedControlID set, the label renders as an HTML label element whose for
            // attribute points at the PIN text box's client ID, so tapping the label focuses the
            // box.
            @__ctrl.AssociatedControlID = "PinTextBox";
            return @__ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.WebControls.TextBox @__BuildControlPinTextBox() {
            System.Web.UI.WebControls.TextBox @__ctrl;
            @__ctrl = new System.Web.UI.WebControls.TextBox();
            // Published to the base-class field so the base class can read or preset the text of
            // the PIN box.
            base.PinTextBox = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this);
            @__ctrl.ID = "PinTextBox";
            return @__ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.WebControls.Panel @__BuildControlPanel_Pin() {
            System.Web.UI.WebControls.Panel @__ctrl;
            @__ctrl = new System.Web.UI.WebControls.Panel();
            base.Panel_Pin = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this);
            @__ctrl.ID = "Panel_Pin";
            @__ctrl.CssClass = "content";
            // Hidden by default. An invisible Panel renders nothing, children included, so the PIN
            // entry appears only if the base class sets Visible to true during the request.
            @__ctrl.Visible = false;
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            // Whitespace and div markup are added as LiteralControl children between the server
            // controls, so the panel reproduces the markup layout around the label and text box.
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                        "));
            System.Web.UI.WebControls.Label @__ctrl1 = this.@__BuildControlLabel_EnterPin();
            @__parser.AddParsedSubObject(@__ctrl1);
            // The wrapper div is plain markup, not a server control, so code cannot show, hide or
            // restyle it; only its children can be changed. This wrapper carries the
            // ui-input-has-clear class, which the password wrapper does not.
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                        <div class=\"ui-input-text ui-body-inherit ui-corner-all ui-sh" +
                        "adow-inset ui-input-has-clear\">\r\n                            "));
            System.Web.UI.WebControls.TextBox @__ctrl2 = this.@__BuildControlPinTextBox();
            @__parser.AddParsedSubObject(@__ctrl2);
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                        </div>\r\n                    "));
            return @__ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.WebControls.Label @__BuildControlLabel_Password() {
            System.Web.UI.WebControls.Label @__ctrl;
            @__ctrl = new System.Web.UI.WebControls.Label();
            base.Label_Password = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this);
            @__ctrl.ID = "Label_Password";
            // Links this label to the password box in the same way the PIN label is linked to its
            // box.
            @__ctrl.AssociatedControlID = "PasswordTextBox";
            return @__ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.WebControls.TextBox @__BuildControlPasswordTextBox() {
            System.Web.UI.WebControls.TextBox @__ctrl;
            @__ctrl = new System.Web.UI.WebControls.TextBox();
            base.PasswordTextBox = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this);
            @__ctrl.ID = "PasswordTextBox";
            return @__ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.WebControls.Panel @__BuildControlPanel_Password() {
            System.Web.UI.WebControls.Panel @__ctrl;
            @__ctrl = new System.Web.UI.WebControls.Panel();
            base.Panel_Password = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this);
            @__ctrl.ID = "Panel_Password";
            @__ctrl.CssClass = "content";
            // Starts hidden like Panel_Pin. The two panels are independent, so either, both or
            // neither may appear, depending on what the base class sets.
            @__ctrl.Visible = false;
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                        "));
            System.Web.UI.WebControls.Label @__ctrl1 = this.@__BuildControlLabel_Password();
            @__parser.AddParsedSubObject(@__ctrl1);
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                        <div class=\"ui-input-text ui-body-inherit ui-corner-all ui-sh" +
                        "adow-inset\">\r\n                            "));
            System.Web.UI.WebControls.TextBox @__ctrl2 = this.@__BuildControlPasswordTextBox();
            @__parser.AddParsedSubObject(@__ctrl2);
            // This closing literal ends the wrapper div opened before the text box. The opening
            // and closing literals must stay paired, or the rendered markup becomes unbalanced.
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                        </div>\r\n                    "));
            return @__ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.WebControls.Label @__BuildControlLabel_ErrorMessage() {
            System.Web.UI.WebControls.Label @__ctrl;
            @__ctrl = new System.Web.UI.WebControls.Label();
            base.Label_ErrorMessage = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this);
            @__ctrl.ID = "Label_ErrorMessage";
            // Hidden when built. The empty div around it still renders, so the layout keeps a
            // place for the message when it is shown.
            @__ctrl.Visible = false;
            return @__ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.HtmlControls.HtmlForm @__BuildControlform1() {
            System.Web.UI.HtmlControls.HtmlForm @__ctrl;
            @__ctrl = new System.Web.UI.HtmlControls.HtmlForm();
            // form1 is the one server form in this tree. Controls whose values must post back,
            // including both text boxes and the button, sit inside it.
            base.form1 = @__ctrl;
            @__ctrl.ID = "form1";
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            // The data-role attributes in this markup are meant for client-side script and styles;
            // the server writes the whole string as fixed text.
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n            <div data-role=\"page\">\r\n                <div data-role=\"header\">" +
                        "\r\n                    <h1>"));
            System.Web.UI.WebControls.Label @__ctrl1 = this.@__BuildControlTitle_SurveyAccess();
            @__parser.AddParsedSubObject(@__ctrl1);
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("</h1>\r\n                </div>\r\n                <div role=\"main\" class=\"ui-content" +
                        "\">\r\n                    "));
            // Children are added in document order: header label, PIN panel, password panel, error
            // label, then the button in the footer.
            System.Web.UI.WebControls.Panel @__ctrl2 = this.@__BuildControlPanel_Pin();
            @__parser.AddParsedSubObject(@__ctrl2);
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                    "));
            System.Web.UI.WebControls.Panel @__ctrl3 = this.@__BuildControlPanel_Password();
            @__parser.AddParsedSubObject(@__ctrl3);
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                    <div>\r\n                        "));
            System.Web.UI.WebControls.Label @__ctrl4 = this.@__BuildControlLabel_ErrorMessage();
            @__parser.AddParsedSubObject(@__ctrl4);
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                    </div>\r\n                </div>\r\n                <div d" +
                        "ata-role=\"footer\">\r\n                    "));
            // The button sits in the footer but is still inside form1, so clicking it posts back
            // the PIN and password boxes together.
            System.Web.UI.WebControls.Button @__ctrl5 = this.@__BuildControlLoginButton();
            @__parser.AddParsedSubObject(@__ctrl5);
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                </div>\r\n            </div>\r\n        "));
            return @__ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlTree(ASP.mobile_login_aspx @__ctrl) {
            // InitializeCulture runs before any child control is created, so the culture it sets
            // is already in effect while the tree is built.
            this.InitializeCulture();
            System.Web.UI.HtmlControls.HtmlHead @__ctrl1 = this.@__BuildControlHead1();
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            // The head goes in at index 0 and the form at index 1. __Render__control1 renders them
            // by these positions, so inserting another control ahead of them would shift the
            // indexes and render the wrong child.
            @__parser.AddParsedSubObject(@__ctrl1);
            System.Web.UI.HtmlControls.HtmlForm @__ctrl2 = this.@__BuildControlform1();
            @__parser.AddParsedSubObject(@__ctrl2);
            // The delegate replaces the page's default child rendering, so only what
            // __Render__control1 writes reaches the output.
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__Render__control1));
        }
        
        private void @__Render__control1(System.Web.UI.HtmlTextWriter @__w, System.Web.UI.Control parameterContainer) {
            @__w.Write("\r\n\r\n<!DOCTYPE html>\r\n\r\n<html lang=\'");
            // The culture name becomes the lang attribute. For example, a UI culture of fr-FR
            // yields lang='fr-FR' dir='ltr', while ar-SA yields dir='rtl' because its TextInfo
            // reads right to left.
            @__w.Write(System.Threading.Thread.CurrentThread.CurrentUICulture.Name);
            @__w.Write("\' dir=\'");
            @__w.Write(System.Threading.Thread.CurrentThread.CurrentUICulture.TextInfo.IsRightToLeft ? "rtl" : "ltr");
            @__w.Write("\'>\r\n    ");
            parameterContainer.Controls[0].RenderControl(@__w);
            @__w.Write("\r\n    <body>\r\n        ");
            parameterContainer.Controls[1].RenderControl(@__w);
            // The script path is relative to the page URL; with the page at ~/Mobile/Login.aspx,
            // the browser resolves it to the Scripts folder at the application root.
            @__w.Write("\r\n        <script type=\"text/javascript\" src=\"../Scripts/login.js\"></script>\r\n " +
                    "   </body>\r\n</html>");
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override void FrameworkInitialize() {
            // The base call runs first, then the control tree is built, so the page is initialised
            // before children are attached.
            base.FrameworkInitialize();
            this.@__BuildControlTree(this);
            // Registers the shared static dependency list with this page instance, tying it to its
            // markup file.
            this.AddWrappedFileDependencies(ASP.mobile_login_aspx.@__fileDependencies);
            // ValidateInput turns on request validation for this request. Form, query string and
            // cookie values are checked when they are next read, and suspicious content raises an
            // exception at that point rather than here.
            this.Request.ValidateInput();
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override int GetTypeHashCode() {
            // Returns a fixed constant instead of computing a value, so every instance of this
            // page reports the same number.
            return -1382067340;
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override void ProcessRequest(System.Web.HttpContext context) {
            // Forwards to the base page's request processing, which runs the page lifecycle,
            // including FrameworkInitialize.
            base.ProcessRequest(context);
        }
    }
    
    [System.Runtime.CompilerServices.CompilerGlobalScopeAttribute()]
    [System.Runtime.CompilerServices.CompilationMappingAttribute(System.Runtime.CompilerServices.SourceConstructFlags.SimpleType)]
    public class mobile_exitsurvey_aspx : global::Torrira.SurveyEngine.Mobile.ExitSurvey, System.Web.SessionState.IRequiresSessionState, System.Web.IHttpHandler {
        
        /// <summary>
        /// Uses the same one-time dependency caching as the login page, with its own static fields
        /// for this class.
        /// </summary>
        private static bool @__initialized;
        
        private static object @__fileDependencies;
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public mobile_exitsurvey_aspx() {
            // The dependency list built below names this same path, so the page depends only on
            // its own markup file.
            this.AppRelativeVirtualPath = "~/Mobile/ExitSurvey.aspx";
            if ((ASP.mobile_exitsurvey_aspx.@__initialized == false)) {
                string[] dependencies;
                dependencies = new string [1];
                dependencies[0] = "~/Mobile/ExitSurvey.aspx";
                ASP.mobile_exitsurvey_aspx.@__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                ASP.mobile_exitsurvey_aspx.@__initialized = true;
            }
        }
        
        protected global::System.Web.Profile.DefaultProfile Profile {
            get {
                return ((global::System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }
        
        protected global_asax ApplicationInstance {
            get {
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.HtmlControls.HtmlTitle @__BuildControlPageTitle() {
            System.Web.UI.HtmlControls.HtmlTitle @__ctrl;
            @__ctrl = new System.Web.UI.HtmlControls.HtmlTitle();
            this.PageTitle = @__ctrl;
            @__ctrl.ID = "PageTitle";
            return @__ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.HtmlControls.HtmlMeta @__BuildControl__control3() {
            System.Web.UI.HtmlControls.HtmlMeta @__ctrl;
            @__ctrl = new System.Web.UI.HtmlControls.HtmlMeta();
            @__ctrl.Name = "viewport";
            @__ctrl.Content = "width=device-width, initial-scale=1";
            return @__ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.HtmlControls.HtmlMeta @__BuildControl__control4() {
            System.Web.UI.HtmlControls.HtmlMeta @__ctrl;
            @__ctrl = new System.Web.UI.HtmlControls.HtmlMeta();
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("http-equiv", "Content-Style-Type");
            @__ctrl.Content = "text/css";
            return @__ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.HtmlControls.HtmlLink @__BuildControl__control5() {
            System.Web.UI.HtmlControls.HtmlLink @__ctrl;
            @__ctrl = new System.Web.UI.HtmlControls.HtmlLink();
            @__ctrl.Href = "~/Styles/mobile.css";
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("rel", "stylesheet");
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("type", "text/css");
            return @__ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.HtmlControls.HtmlHead @__BuildControl__control2() {
            System.Web.UI.HtmlControls.HtmlHead @__ctrl;
            // Unlike the login page's head, this head gets no ID and no field, so code can reach
            // it only through the page's control tree.
            @__ctrl = new System.Web.UI.HtmlControls.HtmlHead("head");
            System.Web.UI.HtmlControls.HtmlTitle @__ctrl1 = this.@__BuildControlPageTitle();
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser.AddParsedSubObject(@__ctrl1);
            System.Web.UI.HtmlControls.HtmlMeta @__ctrl2 = this.@__BuildControl__control3();
            @__parser.AddParsedSubObject(@__ctrl2);
            System.Web.UI.HtmlControls.HtmlMeta @__ctrl3 = this.@__BuildControl__control4();
            @__parser.AddParsedSubObject(@__ctrl3);
            System.Web.UI.HtmlControls.HtmlLink @__ctrl4 = this.@__BuildControl__control5();
            @__parser.AddParsedSubObject(@__ctrl4);
            // With a delegate set, the head's children render only through __Render__control2. The
            // order of the four AddParsedSubObject calls above therefore fixes the indexes 0 to 3
            // that the delegate relies on.
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__Render__control2));
            return @__ctrl;
        }
        
        private void @__Render__control2(System.Web.UI.HtmlTextWriter @__w, System.Web.UI.Control parameterContainer) {
            // The title is written only when PageTitle.Text is neither null nor empty. Otherwise
            // the head contains just the two meta elements and the stylesheet link.
            if ((string.IsNullOrEmpty(this.PageTitle.Text) != true)) {
                parameterContainer.Controls[0].RenderControl(@__w);
            }
            // Indexes 1 to 3 are the viewport meta, the content-style meta and the stylesheet
            // link, which are written on every render.
            parameterContainer.Controls[1].RenderControl(@__w);
            parameterContainer.Controls[2].RenderControl(@__w);
            parameterContainer.Controls[3].RenderControl(@__w);
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.HtmlControls.HtmlGenericControl @__BuildControlMessageTitle() {
            System.Web.UI.HtmlControls.HtmlGenericControl @__ctrl;
            // Created as an empty h1 element; its InnerText is expected to be supplied by the base
            // class.
            @__ctrl = new System.Web.UI.HtmlControls.HtmlGenericControl("h1");
            this.MessageTitle = @__ctrl;
            @__ctrl.ID = "MessageTitle";
            return @__ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.HtmlControls.HtmlGenericControl @__BuildControlMessageLabel() {
            System.Web.UI.HtmlControls.HtmlGenericControl @__ctrl;
            @__ctrl = new System.Web.UI.HtmlControls.HtmlGenericControl("div");
            this.MessageLabel = @__ctrl;
            @__ctrl.ID = "MessageLabel";
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("class", "pageSingleMessage");
            return @__ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.HtmlControls.HtmlForm @__BuildControlform1() {
            System.Web.UI.HtmlControls.HtmlForm @__ctrl;
            @__ctrl = new System.Web.UI.HtmlControls.HtmlForm();
            this.form1 = @__ctrl;
            @__ctrl.ID = "form1";
            System.Web.UI.HtmlControls.HtmlGenericControl @__ctrl1 = this.@__BuildControlMessageTitle();
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser.AddParsedSubObject(@__ctrl1);
            System.Web.UI.HtmlControls.HtmlGenericControl @__ctrl2 = this.@__BuildControlMessageLabel();
            @__parser.AddParsedSubObject(@__ctrl2);
            // The form's children render only through __Renderform1, so the title must stay at
            // index 0 and the label at index 1.
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__Renderform1));
            return @__ctrl;
        }
        
        private void @__Renderform1(System.Web.UI.HtmlTextWriter @__w, System.Web.UI.Control parameterContainer) {
            @__w.Write("\r\n        <div data-role=\"page\">\r\n            <div class=\"ui-body ui-body-c" +
                    "\">\r\n                ");
            // The h1 is written only when MessageTitle.InnerText has content, while MessageLabel
            // at index 1 always renders. For example, with a title of "Thank you" and an empty
            // label, the output is that h1 followed by an empty div with class pageSingleMessage.
            if ((string.IsNullOrEmpty(this.MessageTitle.InnerText) != true)) {
                parameterContainer.Controls[0].RenderControl(@__w);
                @__w.Write("\r\n                ");
            }
            parameterContainer.Controls[1].RenderControl(@__w);
            @__w.Write("\r\n            </div>\r\n        </div>\r\n    ");
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlTree(ASP.mobile_exitsurvey_aspx @__ctrl) {
            // Culture is initialised before the head and form are built, as on the login page.
            this.InitializeCulture();
            System.Web.UI.HtmlControls.HtmlHead @__ctrl1 = this.@__BuildControl__control2();
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser.AddParsedSubObject(@__ctrl1);
            System.Web.UI.HtmlControls.HtmlForm @__ctrl2 = this.@__BuildControlform1();
            @__parser.AddParsedSubObject(@__ctrl2);
            // Replaces the page's default child rendering; __Render__control1 expects the head at
            // index 0 and the form at index 1.
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__Render__control1));
        }
        
        /// <summary>
        /// Writes the same shell as the login page, without a script tag. The lang and dir values
        /// come from the current UI culture at render time.
        /// </summary>
        private void @__Render__control1(System.Web.UI.HtmlTextWriter @__w, System.Web.UI.Control parameterContainer) {
            @__w.Write("\r\n\r\n<!DOCTYPE html>\r\n\r\n<html lang=\'");
            @__w.Write(System.Threading.Thread.CurrentThread.CurrentUICulture.Name);
            @__w.Write("\' dir=\'");
            @__w.Write(System.Threading.Thread.CurrentThread.CurrentUICulture.TextInfo.IsRightToLeft ? "rtl" : "ltr");
            @__w.Write("\'>\r\n");
            parameterContainer.Controls[0].RenderControl(@__w);
            @__w.Write("\r\n<body>\r\n    ");
            parameterContainer.Controls[1].RenderControl(@__w);
            @__w.Write("\r\n</body>\r\n</html>\r\n");
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            this.@__BuildControlTree(this);
            this.AddWrappedFileDependencies(ASP.mobile_exitsurvey_aspx.@__fileDependencies);
            // Enables request validation for this request; form, query string and cookie values
            // are checked when they are next read.
            this.Request.ValidateInput();
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override int GetTypeHashCode() {
            // Returns a fixed constant, so every instance of this page reports the same value.
            return 505115866;
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override void ProcessRequest(System.Web.HttpContext context) {
            // Forwards to the base page's request processing, which drives the lifecycle,
            // including FrameworkInitialize.
            base.ProcessRequest(context);
        }
    }
}

namespace __ASP {
    using System;
    
    
    /// <summary>
    /// The private constructor and all-static members mean the factory itself is never
    /// instantiated. Each Create method returns a new page object on every call.
    /// </summary>
    [System.Runtime.CompilerServices.CompilationMappingAttribute(System.Runtime.CompilerServices.SourceConstructFlags.SimpleType)]
    internal class FastObjectFactory_app_web_fhoya3qj {
        
        private FastObjectFactory_app_web_fhoya3qj() {
        }
        
        private static object Create_ASP_mobile_login_aspx() {
            // Returns a new login page instance, so no control tree or field state is shared
            // between calls.
            return new ASP.mobile_login_aspx();
        }
        
        private static object Create_ASP_mobile_exitsurvey_aspx() {
            // Returns a new exit-survey page instance. Only the static dependency fields are
            // shared between the instances it creates.
            return new ASP.mobile_exitsurvey_aspx();
        }
    }
}
