/*
 * Serves the Footer page, a small XHTML document. Its head holds an empty title and a link to
 * css/login.css, and its body is a footer div containing only the lblVersion label. The first
 * instance caches the string resource and the Footer.aspx dependency in static fields, and
 * FrameworkInitialize uses them around building the tree. No custom render delegate is installed,
 * so the head and the label render through their standard controls.
 */
#pragma warning disable 1591

namespace ASP {
    
    
    /// <summary>
    ///footer_aspx 的 Footer
    ///</summary>
    public class footer_aspx : Torrira.Agent.Footer, System.Web.SessionState.IRequiresSessionState, System.Web.IHttpHandler {
        
        /// <summary>
        /// True once the first constructed instance has filled the resource and dependency statics;
        /// later instances reuse those values.
        /// </summary>
        private static bool __initialized;

        private static object __stringResource;

        private static object __fileDependencies;

        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public footer_aspx() {
            this.AppRelativeVirtualPath = "~/Footer.aspx";
            if ((footer_aspx.__initialized == false)) {
                footer_aspx.__stringResource = this.ReadStringResource();
                string[] dependencies;
                dependencies = new string[1];
                dependencies[0] = "~/Footer.aspx";
                footer_aspx.__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                footer_aspx.__initialized = true;
            }
        }
        
        /// <summary>
        /// Cast of the request profile to DefaultProfile; another profile class makes it throw, and
        /// a null profile stays null.
        /// </summary>
        protected System.Web.Profile.DefaultProfile Profile {
            get {
                return ((System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }
        
        /// <summary>
        /// Application instance cast to global_asax; it throws for any other application class.
        /// </summary>
        protected global_asax ApplicationInstance {
            get {
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
        
        /// <summary>
        /// Builds a title element with no child added, so it carries no text of its own.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.HtmlControls.HtmlTitle __BuildControl__control2() {
            System.Web.UI.HtmlControls.HtmlTitle @__ctrl;
            @__ctrl = new System.Web.UI.HtmlControls.HtmlTitle();
            return @__ctrl;
        }
        
        /// <summary>
        /// Stylesheet link to css/login.css, with rel and type set as raw attributes.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.HtmlControls.HtmlLink __BuildControl__control3() {
            System.Web.UI.HtmlControls.HtmlLink @__ctrl;
            @__ctrl = new System.Web.UI.HtmlControls.HtmlLink();
            @__ctrl.Href = "css/login.css";
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("rel", "stylesheet");
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("type", "text/css");
            return @__ctrl;
        }
        
        /// <summary>
        /// Builds the head and assigns it to the Head1 field under ID Head1, with the title as
        /// child 0 and the link as child 1.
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
            System.Web.UI.HtmlControls.HtmlLink __ctrl2;
            __ctrl2 = this.__BuildControl__control3();
            @__parser.AddParsedSubObject(__ctrl2);
            return @__ctrl;
        }
        
        /// <summary>
        /// Builds a plain label element with ID lblVersion and stores it in the lblVersion field.
        /// It gets no text here, so whatever it shows has to be assigned through that field before
        /// rendering.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.HtmlControls.HtmlGenericControl __BuildControllblVersion() {
            System.Web.UI.HtmlControls.HtmlGenericControl @__ctrl;
            @__ctrl = new System.Web.UI.HtmlControls.HtmlGenericControl("label");
            this.lblVersion = @__ctrl;
            @__ctrl.ID = "lblVersion";
            return @__ctrl;
        }
        
        /// <summary>
        /// Builds the page in output order. View state is off, the body has a fixed 99% width, and
        /// the footer div wraps the label between two literals.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void __BuildControlTree(footer_aspx @__ctrl) {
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
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n<body style=\"width: 99%\">\r\n\t<div id=\"footer\">\r\n\t\t"));
            System.Web.UI.HtmlControls.HtmlGenericControl __ctrl2;
            __ctrl2 = this.__BuildControllblVersion();
            @__parser.AddParsedSubObject(__ctrl2);
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n\t</div>\r\n</body>\r\n</html>\r\n"));
        }
        
        /// <summary>
        /// Sets the resource pointer, builds the tree, adds the file dependency, then turns on
        /// request validation for later reads of the request collections.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            this.SetStringResourcePointer(footer_aspx.__stringResource, 0);
            this.__BuildControlTree(this);
            this.AddWrappedFileDependencies(footer_aspx.__fileDependencies);
            this.Request.ValidateInput();
        }
        
        /// <summary>
        /// Constant type hash shared by all instances of this page class.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override int GetTypeHashCode() {
            return -1837381234;
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override void ProcessRequest(System.Web.HttpContext context) {
            base.ProcessRequest(context);
        }
    }
}
#pragma warning restore 1591
