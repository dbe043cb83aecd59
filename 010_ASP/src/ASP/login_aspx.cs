/*
 * Builds the sign-in page as a server-control tree and renders it. The first instance constructed
 * loads a string resource and a dependency list into static fields that every instance shares.
 * FrameworkInitialize points the page at that resource, builds the tree, registers the
 * dependencies and enables request validation. The tree holds a head with a title, a meta element,
 * two stylesheet links and a custom render method. It also holds a posted form with three hidden
 * fields, an initially hidden error panel, user name, password and context inputs, and a
 * LinkButton wired to btnLogin_Click, plus a footer version label. View state is off for the page.
 */
namespace ASP
{
    using System;
    using System.Web;
    using System.Web.Security;
    using System.Web.SessionState;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    
    public class login_aspx : Torrira.Agent.Login, IRequiresSessionState, IHttpHandler
    {
        
        /// <summary>
        /// Set to true after the first constructor fills the two static fields below, so later
        /// instances reuse them instead of reloading.
        /// </summary>
        private static bool __initialized;
        
        /// <summary>
        /// String resource shared by all instances. FrameworkInitialize passes it to
        /// SetStringResourcePointer, and __RenderHead1 writes slices of it.
        /// </summary>
        private static object __stringResource;
        
        /// <summary>
        /// Wrapped dependency list covering this page file and the included header control file. It
        /// is added to each instance in FrameworkInitialize.
        /// </summary>
        private static object __fileDependencies;
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public login_aspx()
        {
            // Assigned on every instance, before the static check, so the path is set even when
            // the shared fields are already loaded.
            this.AppRelativeVirtualPath = "~/Login.aspx";
            if ((__initialized == false))
            {
                __stringResource = this.ReadStringResource();
                // Holds two entries: the page itself and TopWithoutNav.ascx.
                string[] __values = new string[2];
                __values[0] = "~/Login.aspx";
                __values[1] = "~/TopWithoutNav.ascx";
                __fileDependencies = this.GetWrappedFileDependencies(__values);
                __initialized = true;
            }
        }
        
        /// <summary>
        /// Casts the context profile to DefaultProfile. The explicit cast throws
        /// InvalidCastException when the profile is another type.
        /// </summary>
        protected global::System.Web.Profile.DefaultProfile Profile
        {
            get
            {
                return ((global::System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }
        
        /// <summary>
        /// Casts the running application object to global_asax. It throws if that object is of a
        /// different class.
        /// </summary>
        protected global::ASP.global_asax ApplicationInstance
        {
            get
            {
                return ((global::ASP.global_asax)(this.Context.ApplicationInstance));
            }
        }
        
        /// <summary>
        /// Title element whose text contains the token ##PH_Login_btnLogin##, emitted exactly as
        /// written here. It is child 0 of the head.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.HtmlControls.HtmlTitle __BuildControl__control2()
        {
            global::System.Web.UI.HtmlControls.HtmlTitle __ctrl;
            __ctrl = new global::System.Web.UI.HtmlControls.HtmlTitle();
            global::System.Web.UI.IParserAccessor __parser = ((global::System.Web.UI.IParserAccessor)(__ctrl));
            __parser.AddParsedSubObject(new global::System.Web.UI.LiteralControl("Torrira Agent - ##PH_Login_btnLogin##"));
            return __ctrl;
        }
        
        /// <summary>
        /// Meta element that declares UTF-8 content. It is child 1 of the head.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.HtmlControls.HtmlMeta __BuildControl__control3()
        {
            global::System.Web.UI.HtmlControls.HtmlMeta __ctrl;
            __ctrl = new global::System.Web.UI.HtmlControls.HtmlMeta();
            ((global::System.Web.UI.IAttributeAccessor)(__ctrl)).SetAttribute("http-equiv", "Content-Type");
            __ctrl.Content = "text/html; charset=utf-8";
            return __ctrl;
        }
        
        /// <summary>
        /// Stylesheet link to css/login.css, placed as child 2 of the head.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.HtmlControls.HtmlLink __BuildControl__control4()
        {
            global::System.Web.UI.HtmlControls.HtmlLink __ctrl;
            __ctrl = new global::System.Web.UI.HtmlControls.HtmlLink();
            __ctrl.Href = "css/login.css";
            ((global::System.Web.UI.IAttributeAccessor)(__ctrl)).SetAttribute("rel", "stylesheet");
            ((global::System.Web.UI.IAttributeAccessor)(__ctrl)).SetAttribute("type", "text/css");
            return __ctrl;
        }
        
        /// <summary>
        /// Stylesheet link to font-awesome, placed as child 3. Its classes supply the fa-user,
        /// fa-lock and fa-globe icons used in the form.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.HtmlControls.HtmlLink __BuildControl__control5()
        {
            global::System.Web.UI.HtmlControls.HtmlLink __ctrl;
            __ctrl = new global::System.Web.UI.HtmlControls.HtmlLink();
            __ctrl.Href = "css/font-awesome.min.css";
            ((global::System.Web.UI.IAttributeAccessor)(__ctrl)).SetAttribute("rel", "stylesheet");
            ((global::System.Web.UI.IAttributeAccessor)(__ctrl)).SetAttribute("type", "text/css");
            return __ctrl;
        }
        
        /// <summary>
        /// Creates the head with ID Head1 and stores it in the Head1 field. It adds the four
        /// children in a fixed order and replaces the default rendering with __RenderHead1.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.HtmlControls.HtmlHead __BuildControlHead1()
        {
            global::System.Web.UI.HtmlControls.HtmlHead __ctrl;
            __ctrl = new global::System.Web.UI.HtmlControls.HtmlHead("head");
            this.Head1 = __ctrl;
            __ctrl.ID = "Head1";
            global::System.Web.UI.HtmlControls.HtmlTitle __ctrl1 = this.__BuildControl__control2();
            global::System.Web.UI.IParserAccessor __parser = ((global::System.Web.UI.IParserAccessor)(__ctrl));
            __parser.AddParsedSubObject(__ctrl1);
            global::System.Web.UI.HtmlControls.HtmlMeta __ctrl2 = this.__BuildControl__control3();
            __parser.AddParsedSubObject(__ctrl2);
            global::System.Web.UI.HtmlControls.HtmlLink __ctrl3 = this.__BuildControl__control4();
            __parser.AddParsedSubObject(__ctrl3);
            global::System.Web.UI.HtmlControls.HtmlLink __ctrl4 = this.__BuildControl__control5();
            __parser.AddParsedSubObject(__ctrl4);
            __ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.__RenderHead1));
            return __ctrl;
        }
        
        /// <summary>
        /// Renders the four head children by position, then writes a resource block, the
        /// application version, and a second, larger resource block.
        /// </summary>
        private void __RenderHead1(System.Web.UI.HtmlTextWriter __w, System.Web.UI.Control parameterContainer)
        {
            // Indices 0 to 3 depend on the add order in __BuildControlHead1. A child inserted
            // there shifts these positions, and one appended after the fourth is never rendered.
            parameterContainer.Controls[0].RenderControl(__w);
            parameterContainer.Controls[1].RenderControl(__w);
            parameterContainer.Controls[2].RenderControl(__w);
            parameterContainer.Controls[3].RenderControl(__w);
            // Writes a slice of the shared resource given by offset and length. The version value
            // lands exactly where this first slice ends, so the two offsets must stay in step with
            // the resource read in the constructor.
            this.WriteUTF8ResourceString(__w, 5686, 308, true);
            __w.Write(this.GetApplicationVersion());
            this.WriteUTF8ResourceString(__w, 5994, 8136, true);
        }
        
        /// <summary>
        /// Hidden field exposed as saltValue. It is created here with no value and is the first
        /// control inside the form.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.WebControls.HiddenField __BuildControlsaltValue()
        {
            global::System.Web.UI.WebControls.HiddenField __ctrl;
            __ctrl = new global::System.Web.UI.WebControls.HiddenField();
            this.saltValue = __ctrl;
            __ctrl.ID = "saltValue";
            return __ctrl;
        }
        
        /// <summary>
        /// Hidden field exposed as hashPwd. No value is set here.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.WebControls.HiddenField __BuildControlhashPwd()
        {
            global::System.Web.UI.WebControls.HiddenField __ctrl;
            __ctrl = new global::System.Web.UI.WebControls.HiddenField();
            this.hashPwd = __ctrl;
            __ctrl.ID = "hashPwd";
            return __ctrl;
        }
        
        /// <summary>
        /// Hidden field exposed as clearPassword. No value is set here, and it is the last of the
        /// three hidden fields at the top of the form.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.WebControls.HiddenField __BuildControlclearPassword()
        {
            global::System.Web.UI.WebControls.HiddenField __ctrl;
            __ctrl = new global::System.Web.UI.WebControls.HiddenField();
            this.clearPassword = __ctrl;
            __ctrl.ID = "clearPassword";
            return __ctrl;
        }
        
        /// <summary>
        /// Label exposed as errMsg, with no class or content. It sits inside errMsgSection, so it
        /// is hidden whenever that panel is.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.HtmlControls.HtmlGenericControl __BuildControlerrMsg()
        {
            global::System.Web.UI.HtmlControls.HtmlGenericControl __ctrl;
            __ctrl = new global::System.Web.UI.HtmlControls.HtmlGenericControl("label");
            this.errMsg = __ctrl;
            __ctrl.ID = "errMsg";
            return __ctrl;
        }
        
        /// <summary>
        /// Panel exposed as errMsgSection with CSS class validation-summary-errors and inline style
        /// display:none. The panel and its errMsg label are therefore hidden on first render until
        /// something changes that style.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.WebControls.Panel __BuildControlerrMsgSection()
        {
            global::System.Web.UI.WebControls.Panel __ctrl;
            __ctrl = new global::System.Web.UI.WebControls.Panel();
            this.errMsgSection = __ctrl;
            // Applies any theme skin first. The ID, CssClass and style attribute set after it
            // therefore take precedence over values from the skin.
            __ctrl.ApplyStyleSheetSkin(this);
            __ctrl.ID = "errMsgSection";
            __ctrl.CssClass = "validation-summary-errors";
            ((global::System.Web.UI.IAttributeAccessor)(__ctrl)).SetAttribute("style", "display: none;");
            global::System.Web.UI.IParserAccessor __parser = ((global::System.Web.UI.IParserAccessor)(__ctrl));
            __parser.AddParsedSubObject(new global::System.Web.UI.LiteralControl("\r\n                    "));
            global::System.Web.UI.HtmlControls.HtmlGenericControl __ctrl1 = this.__BuildControlerrMsg();
            __parser.AddParsedSubObject(__ctrl1);
            __parser.AddParsedSubObject(new global::System.Web.UI.LiteralControl("\r\n                "));
            return __ctrl;
        }
        
        /// <summary>
        /// User name box with a placeholder token and CSS class "form". View state is turned off
        /// for this control explicitly as well.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.WebControls.TextBox __BuildControlUserName()
        {
            global::System.Web.UI.WebControls.TextBox __ctrl;
            __ctrl = new global::System.Web.UI.WebControls.TextBox();
            this.UserName = __ctrl;
            __ctrl.ApplyStyleSheetSkin(this);
            __ctrl.ID = "UserName";
            ((global::System.Web.UI.IAttributeAccessor)(__ctrl)).SetAttribute("placeholder", "##PH_Username##");
            __ctrl.EnableViewState = false;
            __ctrl.CssClass = "form";
            return __ctrl;
        }
        
        /// <summary>
        /// Password box. The password type, autocomplete off and class "form" are all set as plain
        /// attributes rather than through TextBox properties. Its onkeyup calls the client-side
        /// InputKeyUp function with the key event.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.WebControls.TextBox __BuildControlPassword()
        {
            global::System.Web.UI.WebControls.TextBox __ctrl;
            __ctrl = new global::System.Web.UI.WebControls.TextBox();
            this.Password = __ctrl;
            __ctrl.ApplyStyleSheetSkin(this);
            __ctrl.ID = "Password";
            ((global::System.Web.UI.IAttributeAccessor)(__ctrl)).SetAttribute("placeholder", "##PH_Login_Password##");
            ((global::System.Web.UI.IAttributeAccessor)(__ctrl)).SetAttribute("autocomplete", "off");
            ((global::System.Web.UI.IAttributeAccessor)(__ctrl)).SetAttribute("type", "password");
            ((global::System.Web.UI.IAttributeAccessor)(__ctrl)).SetAttribute("class", "form");
            ((global::System.Web.UI.IAttributeAccessor)(__ctrl)).SetAttribute("onkeyup", "InputKeyUp(event);");
            return __ctrl;
        }
        
        /// <summary>
        /// Span exposed as ContextSpan that shows the fa-globe icon in front of the context box.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.HtmlControls.HtmlGenericControl __BuildControlContextSpan()
        {
            global::System.Web.UI.HtmlControls.HtmlGenericControl __ctrl;
            __ctrl = new global::System.Web.UI.HtmlControls.HtmlGenericControl("span");
            this.ContextSpan = __ctrl;
            __ctrl.ID = "ContextSpan";
            ((global::System.Web.UI.IAttributeAccessor)(__ctrl)).SetAttribute("class", "fa fa-globe");
            return __ctrl;
        }
        
        /// <summary>
        /// Context box with a placeholder token and autocomplete off. It uses the same onkeyup
        /// handler as the password box, so key handling applies to both inputs.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.WebControls.TextBox __BuildControlcontext()
        {
            global::System.Web.UI.WebControls.TextBox __ctrl;
            __ctrl = new global::System.Web.UI.WebControls.TextBox();
            this.context = __ctrl;
            __ctrl.ApplyStyleSheetSkin(this);
            __ctrl.ID = "context";
            ((global::System.Web.UI.IAttributeAccessor)(__ctrl)).SetAttribute("placeholder", "##PH_Context##");
            ((global::System.Web.UI.IAttributeAccessor)(__ctrl)).SetAttribute("autocomplete", "off");
            __ctrl.CssClass = "form";
            ((global::System.Web.UI.IAttributeAccessor)(__ctrl)).SetAttribute("onkeyup", "InputKeyUp(event);");
            return __ctrl;
        }
        
        /// <summary>
        /// LinkButton exposed as btnLogin, with class "primary" and the same title token as its
        /// text.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.WebControls.LinkButton __BuildControlbtnLogin()
        {
            global::System.Web.UI.WebControls.LinkButton __ctrl;
            __ctrl = new global::System.Web.UI.WebControls.LinkButton();
            this.btnLogin = __ctrl;
            __ctrl.ApplyStyleSheetSkin(this);
            __ctrl.ID = "btnLogin";
            __ctrl.CssClass = "primary";
            global::System.Web.UI.IParserAccessor __parser = ((global::System.Web.UI.IParserAccessor)(__ctrl));
            __parser.AddParsedSubObject(new global::System.Web.UI.LiteralControl("##PH_Login_btnLogin##"));
            // Removing the handler before adding it keeps btnLogin_Click attached exactly once,
            // even if this method runs again for the same control. The handler is inherited from
            // the base page.
            __ctrl.Click -= new System.EventHandler(this.btnLogin_Click);
            __ctrl.Click += new System.EventHandler(this.btnLogin_Click);
            return __ctrl;
        }
        
        /// <summary>
        /// Builds formLogin, which posts with method post and has autocomplete off. Its children
        /// come in render order: the three hidden fields, the error panel, the user name input, the
        /// password input, the context icon and box, and the login button, separated by literal
        /// markup.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.HtmlControls.HtmlForm __BuildControlformLogin()
        {
            global::System.Web.UI.HtmlControls.HtmlForm __ctrl;
            __ctrl = new global::System.Web.UI.HtmlControls.HtmlForm();
            this.formLogin = __ctrl;
            __ctrl.ID = "formLogin";
            ((global::System.Web.UI.IAttributeAccessor)(__ctrl)).SetAttribute("autocomplete", "off");
            __ctrl.Method = "post";
            global::System.Web.UI.IParserAccessor __parser = ((global::System.Web.UI.IParserAccessor)(__ctrl));
            __parser.AddParsedSubObject(new global::System.Web.UI.LiteralControl("\r\n\t\t    "));
            global::System.Web.UI.WebControls.HiddenField __ctrl1 = this.__BuildControlsaltValue();
            __parser.AddParsedSubObject(__ctrl1);
            __parser.AddParsedSubObject(new global::System.Web.UI.LiteralControl("\r\n\t\t    "));
            global::System.Web.UI.WebControls.HiddenField __ctrl2 = this.__BuildControlhashPwd();
            __parser.AddParsedSubObject(__ctrl2);
            __parser.AddParsedSubObject(new global::System.Web.UI.LiteralControl("\r\n            "));
            global::System.Web.UI.WebControls.HiddenField __ctrl3 = this.__BuildControlclearPassword();
            __parser.AddParsedSubObject(__ctrl3);
            __parser.AddParsedSubObject(new global::System.Web.UI.LiteralControl("\r\n         \r\n            <div>\r\n                "));
            global::System.Web.UI.WebControls.Panel __ctrl4 = this.__BuildControlerrMsgSection();
            __parser.AddParsedSubObject(__ctrl4);
            __parser.AddParsedSubObject(new global::System.Web.UI.LiteralControl("\r\n\r\n                <div class=\"login-input\">\r\n                    <span class=\"fa fa-user\"></span>\r\n                    "));
            global::System.Web.UI.WebControls.TextBox __ctrl5 = this.__BuildControlUserName();
            __parser.AddParsedSubObject(__ctrl5);
            __parser.AddParsedSubObject(new global::System.Web.UI.LiteralControl("\r\n                </div>\r\n                <div class=\"login-input\">\r\n                    <span class=\"fa fa-lock\"></span>\r\n                    "));
            global::System.Web.UI.WebControls.TextBox __ctrl6 = this.__BuildControlPassword();
            __parser.AddParsedSubObject(__ctrl6);
            __parser.AddParsedSubObject(new global::System.Web.UI.LiteralControl("\r\n                </div>\r\n                <div class=\"login-input\">\r\n                    "));
            global::System.Web.UI.HtmlControls.HtmlGenericControl __ctrl7 = this.__BuildControlContextSpan();
            __parser.AddParsedSubObject(__ctrl7);
            __parser.AddParsedSubObject(new global::System.Web.UI.LiteralControl("\r\n                    "));
            global::System.Web.UI.WebControls.TextBox __ctrl8 = this.__BuildControlcontext();
            __parser.AddParsedSubObject(__ctrl8);
            __parser.AddParsedSubObject(new global::System.Web.UI.LiteralControl("\r\n                </div>\r\n                "));
            global::System.Web.UI.WebControls.LinkButton __ctrl9 = this.__BuildControlbtnLogin();
            __parser.AddParsedSubObject(__ctrl9);
            __parser.AddParsedSubObject(new global::System.Web.UI.LiteralControl("\r\n            </div>\r\n\t\t"));
            return __ctrl;
        }
        
        /// <summary>
        /// Footer label exposed as lblVersion. It is created empty here.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.HtmlControls.HtmlGenericControl __BuildControllblVersion()
        {
            global::System.Web.UI.HtmlControls.HtmlGenericControl __ctrl;
            __ctrl = new global::System.Web.UI.HtmlControls.HtmlGenericControl("label");
            this.lblVersion = __ctrl;
            __ctrl.ID = "lblVersion";
            return __ctrl;
        }
        
        /// <summary>
        /// Adds the page's children in render order: the doctype and html opening, Head1, the body
        /// that calls onPageLoaded() on load, the logo image, the login-form div holding formLogin,
        /// and the footer containing lblVersion.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void __BuildControlTree(global::ASP.login_aspx __ctrl)
        {
            // Disables view state for the page and every control built beneath it.
            __ctrl.EnableViewState = false;
            // Runs before any control is created, so culture settings already apply while the tree
            // is built.
            this.InitializeCulture();
            System.Web.UI.IParserAccessor __parser = ((System.Web.UI.IParserAccessor)(__ctrl));
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n<!DOCTYPE html PUBLIC \"-//W3C//DTD XHTML 1.0 Transitional//EN\" \"http://www.w" +
                        "3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd\">\r\n\r\n<html xmlns=\"http://www.w3.o" +
                        "rg/1999/xhtml\" >\r\n"));
            global::System.Web.UI.HtmlControls.HtmlHead __ctrl1 = this.__BuildControlHead1();
            __parser.AddParsedSubObject(__ctrl1);
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n<body id=\"login\" onload=\"onPageLoaded()\">\r\n    <div class=\"login-logo\">\r\n  " +
                        "      <img src=\"./Images/Logos/logo_torrira_agent.png\" width=\"10%\" height=\"10%\" alt=" +
                        "\"Torrira Agent Login logo\"/>\r\n    </div>\r\n    <div id=\"login-form\">\r\n\t    "));
            global::System.Web.UI.HtmlControls.HtmlForm __ctrl2 = this.__BuildControlformLogin();
            __parser.AddParsedSubObject(__ctrl2);
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n    </div>\r\n\t<div id=\"footer\">\r\n      <p>\r\n        "));
            global::System.Web.UI.HtmlControls.HtmlGenericControl __ctrl3 = this.__BuildControllblVersion();
            __parser.AddParsedSubObject(__ctrl3);
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n      </p>\r\n\t</div>\r\n</body>\r\n</html>\r\n"));
        }
        
        /// <summary>
        /// The order matters here. The resource pointer must be set before the tree is built
        /// because __RenderHead1 writes from it. Dependencies are registered after the tree, and
        /// ValidateInput comes last so later reads of posted form data are validated.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override void FrameworkInitialize()
        {
            base.FrameworkInitialize();
            this.SetStringResourcePointer(__stringResource, 0);
            this.__BuildControlTree(this);
            this.AddWrappedFileDependencies(__fileDependencies);
            this.Request.ValidateInput();
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override int GetTypeHashCode()
        {
            return 1952501371;
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override void ProcessRequest(System.Web.HttpContext context)
        {
            // Passes the request to the base handler, which runs the page lifecycle, including
            // FrameworkInitialize above.
            base.ProcessRequest(context);
        }
    }
}
