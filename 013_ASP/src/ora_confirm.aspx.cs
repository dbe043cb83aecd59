/*
 * Builds a confirmation pop-up page's control tree on each request. The head's script and style
 * markup is not held in child controls; __RenderHead1 writes it at render time, mixing stored
 * markup with the application version. The form holds a hidden userid field and the conf panel.
 * That panel holds a notice, a prompt, three centered blocks each holding a text box, a block of
 * stored markup and an error span. FrameworkInitialize drives the build through
 * __BuildControlTree, and each builder stores its control in the matching base-class field so code
 * can fill or hide it. The first instance caches the static fields and all later instances reuse
 * them.
 */
namespace ASP {
    using System.Web;
    using System.Web.Security;
    using System.Web.SessionState;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    
    
    /// <summary>
    /// Page class for the remote-access confirmation pop-up, built over Torrira.Agent.ORA_Confirm.
    /// It shows a phone number, code and PIN for reading only, and has session access through
    /// IRequiresSessionState.
    /// </summary>
    public class ora_confirm_aspx : Torrira.Agent.ORA_Confirm, System.Web.SessionState.IRequiresSessionState, System.Web.IHttpHandler {
        /// <summary>
        /// Set to true once the first instance has cached the string resource and the dependency
        /// list.
        /// </summary>
        private static bool __initialized;

        /// <summary>
        /// String resource shared by every instance. Both the conf builder and __RenderHead1 read
        /// markup from it.
        /// </summary>
        private static object __stringResource;

        /// <summary>
        /// Wrapped list holding the page's markup file, added to each response by
        /// FrameworkInitialize.
        /// </summary>
        private static object __fileDependencies;

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public ora_confirm_aspx() {
            // App-relative path the framework uses to identify this page and to resolve relative
            // paths from it.
            this.AppRelativeVirtualPath = "~/ORA_Confirm.aspx";
            // Only the first instance does this caching; every later constructor skips it once the
            // flag is true.
            if ((ora_confirm_aspx.__initialized == false)) {
                // This must be cached before a request's FrameworkInitialize points the page at
                // it.
                ora_confirm_aspx.__stringResource = this.ReadStringResource();
                string[] dependencies;
                dependencies = new string[1];
                // The page's own markup file is the only dependency.
                dependencies[0] = "~/ORA_Confirm.aspx";
                ora_confirm_aspx.__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                ora_confirm_aspx.__initialized = true;
            }
        }

        /// <summary>
        /// Typed view of the request's profile. The cast throws InvalidCastException for another
        /// profile type and passes null through as null.
        /// </summary>
        protected global::System.Web.Profile.DefaultProfile Profile {
            get {
                return ((global::System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }

        /// <summary>
        /// Casts the application object serving this request to global_asax, so its members can be
        /// reached from the page.
        /// </summary>
        protected global::ASP.global_asax ApplicationInstance {
            get {
                return ((global::ASP.global_asax)(this.Context.ApplicationInstance));
            }
        }

        /// <summary>
        /// Creates the title with fixed text. It has no ID and no field, so it can only be reached
        /// as the head's first child.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.HtmlControls.HtmlTitle __BuildControl__control2() {
            System.Web.UI.HtmlControls.HtmlTitle @__ctrl;
            @__ctrl = new System.Web.UI.HtmlControls.HtmlTitle();
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("Torrira Agent - ORAConfirm Page"));
            return @__ctrl;
        }

        /// <summary>
        /// Builds the head with the title as its only child and hands rendering to __RenderHead1.
        /// Everything else inside the head is written by that method, not by child controls.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.HtmlControls.HtmlHead __BuildControlHead1() {
            System.Web.UI.HtmlControls.HtmlHead @__ctrl;
            @__ctrl = new System.Web.UI.HtmlControls.HtmlHead("head");
            this.Head1 = @__ctrl;
            @__ctrl.ID = "Head1";
            System.Web.UI.HtmlControls.HtmlTitle __ctrl1;
            __ctrl1 = this.__BuildControl__control2();
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser.AddParsedSubObject(__ctrl1);
            // With a render delegate set, the head's children render through __RenderHead1 instead
            // of the default loop over its Controls collection.
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.__RenderHead1));
            return @__ctrl;
        }

        /// <summary>
        /// Writes the head's content in order: the title control, then stored markup alternating
        /// with the application version, so each version lands after a ?v= in a script URL. Writes
        /// appear in the output in call order, so adding or moving one breaks the tags around it.
        /// </summary>
        private void __RenderHead1(System.Web.UI.HtmlTextWriter @__w, System.Web.UI.Control parameterContainer) {
            // Index 0 is the title, the only child __BuildControlHead1 adds. Putting another child
            // in front of it would change what this line renders.
            parameterContainer.Controls[0].RenderControl(@__w);
            // Stored markup from the string resource, written straight to the output.
            this.WriteUTF8ResourceString(@__w, 302333, 388, true);
            @__w.Write(this.GetApplicationVersion());
            this.WriteUTF8ResourceString(@__w, 302721, 271, true);
            @__w.Write(this.GetApplicationVersion());
            // Closes one script tag and opens the next. The new URL ends in ?v=, so the version
            // written next becomes its query value and a different version gives a different URL.
            @__w.Write("\" language=\"javascript\" type=\"text/javascript\"></script>\r\n    <script src=\"js/DialogBox.js?v=");
            @__w.Write(this.GetApplicationVersion());
            @__w.Write("\" language=\"javascript\" type=\"text/javascript\"></script>\r\n    <script src=\"js/Dialog.js?v=");
            @__w.Write(this.GetApplicationVersion());
            // The last block of stored markup ends the head's content.
            this.WriteUTF8ResourceString(@__w, 302992, 10823, true);
        }

        /// <summary>
        /// Creates the hidden userid field. As a form input its value posts back even with view
        /// state off, but it is never shown to the user.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.WebControls.HiddenField __BuildControluserid() {
            System.Web.UI.WebControls.HiddenField @__ctrl;
            @__ctrl = new System.Web.UI.WebControls.HiddenField();
            this.userid = @__ctrl;
            @__ctrl.ID = "userid";
            return @__ctrl;
        }

        /// <summary>
        /// Creates the notice label as a plain label element rather than a Web control, so code
        /// sets its content, not a Text property. Its starting content is the ##PH_ORANotice##
        /// token.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.HtmlControls.HtmlGenericControl __BuildControllblNotice() {
            System.Web.UI.HtmlControls.HtmlGenericControl @__ctrl;
            @__ctrl = new System.Web.UI.HtmlControls.HtmlGenericControl("label");
            this.lblNotice = @__ctrl;
            @__ctrl.ID = "lblNotice";
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("style", "text-align: center");
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("##PH_ORANotice##"));
            return @__ctrl;
        }

        /// <summary>
        /// Creates the confirm prompt label, stored in Label2, with the ##PH_ConfirmORA## token as
        /// its content.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.HtmlControls.HtmlGenericControl __BuildControlLabel2() {
            System.Web.UI.HtmlControls.HtmlGenericControl @__ctrl;
            @__ctrl = new System.Web.UI.HtmlControls.HtmlGenericControl("label");
            this.Label2 = @__ctrl;
            @__ctrl.ID = "Label2";
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("style", "text-align: center");
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("##PH_ConfirmORA##"));
            return @__ctrl;
        }

        /// <summary>
        /// Creates the phone box. On postback the server ignores any value posted for a read-only
        /// text box, so its text comes only from code. The inline style sets the left margin to
        /// zero.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.WebControls.TextBox __BuildControltxtPhone() {
            System.Web.UI.WebControls.TextBox @__ctrl;
            @__ctrl = new System.Web.UI.WebControls.TextBox();
            this.txtPhone = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this);
            @__ctrl.ID = "txtPhone";
            @__ctrl.CssClass = "phinputC";
            @__ctrl.ReadOnly = true;
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("style", "margin-left: 0px;");
            return @__ctrl;
        }

        /// <summary>
        /// Wraps txtPhone in a centered full-width div stored in divORAPhone, so the phone part can
        /// be shown or hidden as a unit.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.HtmlControls.HtmlGenericControl __BuildControldivORAPhone() {
            System.Web.UI.HtmlControls.HtmlGenericControl @__ctrl;
            @__ctrl = new System.Web.UI.HtmlControls.HtmlGenericControl("div");
            this.divORAPhone = @__ctrl;
            @__ctrl.ID = "divORAPhone";
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("style", "text-align: center; width: 100%");
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                "));
            System.Web.UI.WebControls.TextBox __ctrl1;
            __ctrl1 = this.__BuildControltxtPhone();
            @__parser.AddParsedSubObject(__ctrl1);
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n            "));
            return @__ctrl;
        }

        /// <summary>
        /// Creates the code prompt label, stored in Label1, with the ##PH_ORAEnterCode## token. Its
        /// builder nests it inside divORACode.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.HtmlControls.HtmlGenericControl __BuildControlLabel1() {
            System.Web.UI.HtmlControls.HtmlGenericControl @__ctrl;
            @__ctrl = new System.Web.UI.HtmlControls.HtmlGenericControl("label");
            this.Label1 = @__ctrl;
            @__ctrl.ID = "Label1";
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("style", "text-align: center");
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("##PH_ORAEnterCode##"));
            return @__ctrl;
        }

        /// <summary>
        /// Creates the code box. It is read-only like the phone and PIN boxes, so any posted value
        /// for it is ignored on the server.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.WebControls.TextBox __BuildControltxtCode() {
            System.Web.UI.WebControls.TextBox @__ctrl;
            @__ctrl = new System.Web.UI.WebControls.TextBox();
            this.txtCode = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this);
            @__ctrl.ID = "txtCode";
            @__ctrl.CssClass = "phinputC";
            @__ctrl.ReadOnly = true;
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("style", "margin-left: 0px;");
            return @__ctrl;
        }

        /// <summary>
        /// Unlike the phone and PIN blocks, this div holds its own prompt and line breaks as well
        /// as the box, so hiding divORACode hides the code prompt too.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.HtmlControls.HtmlGenericControl __BuildControldivORACode() {
            System.Web.UI.HtmlControls.HtmlGenericControl @__ctrl;
            @__ctrl = new System.Web.UI.HtmlControls.HtmlGenericControl("div");
            this.divORACode = @__ctrl;
            @__ctrl.ID = "divORACode";
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("style", "text-align: center; width: 100%");
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                <div style=\"text-align: center; width: 100%\">\r\n                    "));
            System.Web.UI.HtmlControls.HtmlGenericControl __ctrl1;
            __ctrl1 = this.__BuildControlLabel1();
            @__parser.AddParsedSubObject(__ctrl1);
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                </div>\r\n                <br />\r\n                "));
            System.Web.UI.WebControls.TextBox __ctrl2;
            __ctrl2 = this.__BuildControltxtCode();
            @__parser.AddParsedSubObject(__ctrl2);
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                <br />\r\n                <br />\r\n            "));
            return @__ctrl;
        }

        /// <summary>
        /// Creates the PIN prompt label, stored in Label3. It sits outside divORAPIN, so hiding
        /// that div leaves this prompt visible.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.HtmlControls.HtmlGenericControl __BuildControlLabel3() {
            System.Web.UI.HtmlControls.HtmlGenericControl @__ctrl;
            @__ctrl = new System.Web.UI.HtmlControls.HtmlGenericControl("label");
            this.Label3 = @__ctrl;
            @__ctrl.ID = "Label3";
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("style", "text-align: center");
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("##PH_ORAEnterPIN##"));
            return @__ctrl;
        }

        /// <summary>
        /// Creates the PIN box: read-only, styled with the phinputC class and given no left margin.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.WebControls.TextBox __BuildControltxtPIN() {
            System.Web.UI.WebControls.TextBox @__ctrl;
            @__ctrl = new System.Web.UI.WebControls.TextBox();
            this.txtPIN = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this);
            @__ctrl.ID = "txtPIN";
            @__ctrl.CssClass = "phinputC";
            @__ctrl.ReadOnly = true;
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("style", "margin-left: 0px;");
            return @__ctrl;
        }

        /// <summary>
        /// Wraps txtPIN in a centered full-width div stored in divORAPIN.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.HtmlControls.HtmlGenericControl __BuildControldivORAPIN() {
            System.Web.UI.HtmlControls.HtmlGenericControl @__ctrl;
            @__ctrl = new System.Web.UI.HtmlControls.HtmlGenericControl("div");
            this.divORAPIN = @__ctrl;
            @__ctrl.ID = "divORAPIN";
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("style", "text-align: center; width: 100%");
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                "));
            System.Web.UI.WebControls.TextBox __ctrl1;
            __ctrl1 = this.__BuildControltxtPIN();
            @__parser.AddParsedSubObject(__ctrl1);
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n            "));
            return @__ctrl;
        }

        /// <summary>
        /// Creates the error span, stored in errMsg, in bold, small Verdana or Arial type. Its
        /// starting text is the literal ERRR, which shows as it stands unless code changes or hides
        /// the span.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.HtmlControls.HtmlGenericControl __BuildControlerrMsg() {
            System.Web.UI.HtmlControls.HtmlGenericControl @__ctrl;
            @__ctrl = new System.Web.UI.HtmlControls.HtmlGenericControl("span");
            this.errMsg = @__ctrl;
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("class", "error");
            @__ctrl.ID = "errMsg";
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("style", "font-weight: bold; font-size: 0.8em; font-family: Verdana,Arial");
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("ERRR"));
            return @__ctrl;
        }

        /// <summary>
        /// Builds the conf panel in document order: notice and prompt, phone block, code block, PIN
        /// prompt, PIN block, stored markup, then the error span.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.HtmlControls.HtmlGenericControl __BuildControlconf() {
            System.Web.UI.HtmlControls.HtmlGenericControl @__ctrl;
            @__ctrl = new System.Web.UI.HtmlControls.HtmlGenericControl("div");
            this.conf = @__ctrl;
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("class", "centerconf");
            @__ctrl.ID = "conf";
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n            <div style=\"text-align: center; width: 100%\">\r\n                "));
            System.Web.UI.HtmlControls.HtmlGenericControl __ctrl1;
            __ctrl1 = this.__BuildControllblNotice();
            @__parser.AddParsedSubObject(__ctrl1);
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                <br />\r\n                <br />\r\n                "));
            System.Web.UI.HtmlControls.HtmlGenericControl __ctrl2;
            __ctrl2 = this.__BuildControlLabel2();
            @__parser.AddParsedSubObject(__ctrl2);
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n            </div>\r\n\r\n            <br />\r\n            "));
            System.Web.UI.HtmlControls.HtmlGenericControl __ctrl3;
            __ctrl3 = this.__BuildControldivORAPhone();
            @__parser.AddParsedSubObject(__ctrl3);
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n            <br />\r\n\r\n            "));
            System.Web.UI.HtmlControls.HtmlGenericControl __ctrl4;
            __ctrl4 = this.__BuildControldivORACode();
            @__parser.AddParsedSubObject(__ctrl4);
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n\r\n            <div style=\"text-align: center; width: 100%\">\r\n                "));
            System.Web.UI.HtmlControls.HtmlGenericControl __ctrl5;
            __ctrl5 = this.__BuildControlLabel3();
            @__parser.AddParsedSubObject(__ctrl5);
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n            </div>\r\n\r\n            <br />\r\n            "));
            System.Web.UI.HtmlControls.HtmlGenericControl __ctrl6;
            __ctrl6 = this.__BuildControldivORAPIN();
            @__parser.AddParsedSubObject(__ctrl6);
            // The markup between the PIN block and the error span comes from the string resource,
            // not from a literal in this file.
            @__parser.AddParsedSubObject(this.CreateResourceBasedLiteralControl(313815, 3436, true));
            System.Web.UI.HtmlControls.HtmlGenericControl __ctrl7;
            __ctrl7 = this.__BuildControlerrMsg();
            @__parser.AddParsedSubObject(__ctrl7);
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n        "));
            return @__ctrl;
        }

        /// <summary>
        /// Builds the ORAAgent form, which holds the hidden userid field, a line break and then the
        /// conf panel.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.HtmlControls.HtmlForm __BuildControlORAAgent() {
            System.Web.UI.HtmlControls.HtmlForm @__ctrl;
            @__ctrl = new System.Web.UI.HtmlControls.HtmlForm();
            this.ORAAgent = @__ctrl;
            @__ctrl.ID = "ORAAgent";
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n        "));
            System.Web.UI.WebControls.HiddenField __ctrl1;
            __ctrl1 = this.__BuildControluserid();
            @__parser.AddParsedSubObject(__ctrl1);
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n        <br />\r\n        "));
            System.Web.UI.HtmlControls.HtmlGenericControl __ctrl2;
            __ctrl2 = this.__BuildControlconf();
            @__parser.AddParsedSubObject(__ctrl2);
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n    "));
            return @__ctrl;
        }

        /// <summary>
        /// Adds the page's own children: the doctype and opening html tag, the head, a body tag
        /// whose onload calls onPageLoaded, the form, then the closing tags.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void __BuildControlTree(ASP.ora_confirm_aspx @__ctrl) {
            // With view state off, text set on these controls in code must be set again on every
            // request, including postbacks.
            @__ctrl.EnableViewState = false;
            // Culture is set before any control is created, so it applies while the tree is built.
            this.InitializeCulture();
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n\r\n<!DOCTYPE html PUBLIC \"-//W3C//DTD XHTML 1.0 Transitional//EN\" \"http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd\">\r\n\r\n<html xmlns=\"http://www.w3.org/1999/xhtml\">\r\n"));
            System.Web.UI.HtmlControls.HtmlHead __ctrl1;
            __ctrl1 = this.__BuildControlHead1();
            @__parser.AddParsedSubObject(__ctrl1);
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n\r\n\r\n<body onload=\"onPageLoaded();\">\r\n    "));
            System.Web.UI.HtmlControls.HtmlForm __ctrl2;
            __ctrl2 = this.__BuildControlORAAgent();
            @__parser.AddParsedSubObject(__ctrl2);
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n</body>\r\n\r\n</html>\r\n"));
        }

        /// <summary>
        /// Sets up the page for one request: resource pointer, tree, file dependency, then request
        /// validation, in that order.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            // This has to come first. __BuildControlTree reads a block from this resource for the
            // conf panel, and __RenderHead1 reads more of it when the head renders.
            this.SetStringResourcePointer(ora_confirm_aspx.__stringResource, 0);
            this.__BuildControlTree(this);
            // Adds the cached dependency on the markup file to this response.
            this.AddWrappedFileDependencies(ora_confirm_aspx.__fileDependencies);
            // After this call, later reads of form, query-string or cookie values that contain
            // markup-like text throw HttpRequestValidationException.
            this.Request.ValidateInput();
        }

        /// <summary>
        /// The framework treats this fixed number as this page type's identity when handling view
        /// state, so it must stay the same for this type.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override int GetTypeHashCode() {
            return 466187085;
        }

        /// <summary>
        /// Hands the request to Page.ProcessRequest, which runs the page life cycle, including
        /// FrameworkInitialize.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override void ProcessRequest(HttpContext context) {
            base.ProcessRequest(context);
        }
    }
}
