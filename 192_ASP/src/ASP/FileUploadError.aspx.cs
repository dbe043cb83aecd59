/*
 * Builds three server-rendered ASP.NET views: an error page for failed uploads, an error page for
 * invalid access, and a master page for print layouts. Each error page's constructor records its
 * app-relative path and, on first construction only, caches a dependency list on that path in
 * static fields. FrameworkInitialize then runs base setup, builds the control tree, attaches those
 * dependencies and turns on request validation. Build methods create each control, store it in a
 * member field and add it to its parent through IParserAccessor in document order, and render
 * delegates later pick those children out by position. The master page builds its tree the same
 * way but caches no dependencies and does not call ValidateInput.
 */
namespace ASP {
    using System.Configuration;
    using System.Diagnostics;
    using System.Globalization;
    using System.Resources;
    using System.Threading;
    using System.Web;
    using System.Web.DynamicData;
    using System.Web.Profile;
    using System.Web.Security;
    using System.Web.SessionState;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using System.Web.UI.DataVisualization.Charting;
    using System.Web.Routing;


    /// <summary>
    /// Serves the upload-failure page as an HTTP handler. The visible content is a title label, a
    /// detail label and a back link; this class never sets the label texts.
    /// </summary>
    public class fileuploaderror_aspx : Torrira.SurveyEngine.FileUploadError, System.Web.IHttpHandler {

        /// <summary>
        /// Set by the first instance constructed, so the dependency list is built once per type and
        /// shared by every later instance.
        /// </summary>
        private static bool @__initialized;

        /// <summary>
        /// Holds the wrapped dependency list on this page's own virtual path; FrameworkInitialize
        /// adds it to each new instance.
        /// </summary>
        private static object @__fileDependencies;

        [DebuggerNonUserCode()]
        public fileuploaderror_aspx() {
            this.AppRelativeVirtualPath = "~/FileUploadError.aspx";
            // Only the first instance enters this branch. It wraps a one-element array naming the
            // page's own path, which ties the page to changes of that path.
            if ((fileuploaderror_aspx.@__initialized == false)) {
                string[] dependencies;
                dependencies = new string[1];
                dependencies[0] = "~/FileUploadError.aspx";
                fileuploaderror_aspx.@__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                fileuploaderror_aspx.@__initialized = true;
            }
        }
        
        /// <summary>
        /// Casts the request's profile to DefaultProfile. A null profile stays null, and a profile
        /// of another type throws InvalidCastException.
        /// </summary>
        protected System.Web.Profile.DefaultProfile Profile {
            get {
                return ((System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }
        
        /// <summary>
        /// Casts the running application object to global_asax. An application instance of another
        /// type throws InvalidCastException.
        /// </summary>
        protected global_asax ApplicationInstance {
            get {
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
        
        #line 8 "..\..\FileUploadError.aspx"
        /// <summary>
        /// Creates an empty title element; nothing in this class gives it text, so the page title
        /// renders blank.
        /// </summary>
        [DebuggerNonUserCode()]
        private System.Web.UI.HtmlControls.HtmlTitle @__BuildControl__control2() {
            System.Web.UI.HtmlControls.HtmlTitle @__ctrl;
            @__ctrl = new System.Web.UI.HtmlControls.HtmlTitle();
            return @__ctrl;
        }
        
        #line 11 "..\..\FileUploadError.aspx"
        /// <summary>
        /// Stylesheet link to page.css. The ~ in Href is resolved against the application root when
        /// the head renders.
        /// </summary>
        [DebuggerNonUserCode()]
        private System.Web.UI.HtmlControls.HtmlLink @__BuildControl__control3() {
            System.Web.UI.HtmlControls.HtmlLink @__ctrl;
            @__ctrl = new System.Web.UI.HtmlControls.HtmlLink();
            @__ctrl.Href = "~/Styles/page.css";
            @__ctrl.Attributes["rel"] = "stylesheet";
            @__ctrl.Attributes["type"] = "text/css";
            return @__ctrl;
        }
        
        #line 8 "..\..\FileUploadError.aspx"
        /// <summary>
        /// Builds the head with ID Head1 and stores it in Head1, then adds the title and then the
        /// stylesheet link. That order fixes their indices at 0 and 1, which __RenderHead1 relies
        /// on; inserting a child earlier would make the delegate render the wrong controls.
        /// </summary>
        [DebuggerNonUserCode()]
        private System.Web.UI.HtmlControls.HtmlHead @__BuildControlHead1() {
            System.Web.UI.HtmlControls.HtmlHead @__ctrl;
            @__ctrl = new System.Web.UI.HtmlControls.HtmlHead("head");
            this.Head1 = @__ctrl;
            @__ctrl.ID = "Head1";
            System.Web.UI.HtmlControls.HtmlTitle @__ctrl2;
            @__ctrl2 = this.@__BuildControl__control2();
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser.AddParsedSubObject(@__ctrl2);
            System.Web.UI.HtmlControls.HtmlLink @__ctrl3;
            @__ctrl3 = this.@__BuildControl__control3();
            @__parser.AddParsedSubObject(@__ctrl3);
            // Once a render delegate is set, the head's inner output comes from __RenderHead1
            // instead of its default child rendering.
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__RenderHead1));
            return @__ctrl;
        }
        
        #line 8 "..\..\FileUploadError.aspx"
        /// <summary>
        /// Renders the title and the page.css link by index. Then, only when IsSaaS in the
        /// application configuration is true, it adds a web-font stylesheet link; otherwise the
        /// head holds just those two children.
        /// </summary>
        private void @__RenderHead1(System.Web.UI.HtmlTextWriter @__w, System.Web.UI.Control parameterContainer) {
            parameterContainer.Controls[0].RenderControl(@__w);
            parameterContainer.Controls[1].RenderControl(@__w);
            #line 13 "..\..\FileUploadError.aspx"
            if ((Evsano.Framework.Configuration.ConfigManager.ApplicationConfig.IsSaaS == true)) {
                
            #line default
            #line hidden
            #line 13 "..\..\FileUploadError.aspx"
                this.Response.Write("<link href=\'https://fonts.googleapis.com/css?family=Open+Sans:400,700\' rel=\'s" +
                        "tylesheet\' type=\'text/css\' />");
                
            #line default
            #line hidden
            #line 13 "..\..\FileUploadError.aspx"
            }
            
            #line default
            #line hidden
        }
        
        #line 24 "..\..\FileUploadError.aspx"
        /// <summary>
        /// Creates the title label and stores it in Label_ErrorTitle so other members can set its
        /// text. The theme's stylesheet skin is applied before the ID is assigned.
        /// </summary>
        [DebuggerNonUserCode()]
        private System.Web.UI.WebControls.Label @__BuildControlLabel_ErrorTitle() {
            System.Web.UI.WebControls.Label @__ctrl;
            @__ctrl = new System.Web.UI.WebControls.Label();
            this.Label_ErrorTitle = @__ctrl;
            #line 24 "..\..\FileUploadError.aspx"
            @__ctrl.ApplyStyleSheetSkin(this);
            #line default
            #line hidden
            @__ctrl.ID = "Label_ErrorTitle";
            return @__ctrl;
        }
        
        #line 27 "..\..\FileUploadError.aspx"
        /// <summary>
        /// Detail label, built the same way and stored in Label_ErrorDetail; its text is also left
        /// unset here.
        /// </summary>
        [DebuggerNonUserCode()]
        private System.Web.UI.WebControls.Label @__BuildControlLabel_ErrorDetail() {
            System.Web.UI.WebControls.Label @__ctrl;
            @__ctrl = new System.Web.UI.WebControls.Label();
            this.Label_ErrorDetail = @__ctrl;
            #line 27 "..\..\FileUploadError.aspx"
            @__ctrl.ApplyStyleSheetSkin(this);
            #line default
            #line hidden
            @__ctrl.ID = "Label_ErrorDetail";
            return @__ctrl;
        }
        
        #line 30 "..\..\FileUploadError.aspx"
        /// <summary>
        /// The back link uses a javascript: URL, so clicking it moves the browser back one history
        /// entry without a request to the server.
        /// </summary>
        [DebuggerNonUserCode()]
        private System.Web.UI.WebControls.HyperLink @__BuildControlHyperLink_Back() {
            System.Web.UI.WebControls.HyperLink @__ctrl;
            @__ctrl = new System.Web.UI.WebControls.HyperLink();
            this.HyperLink_Back = @__ctrl;
            #line 30 "..\..\FileUploadError.aspx"
            @__ctrl.ApplyStyleSheetSkin(this);
            #line default
            #line hidden
            @__ctrl.ID = "HyperLink_Back";
            @__ctrl.NavigateUrl = "javascript:history.back();";
            return @__ctrl;
        }
        
        #line 20 "..\..\FileUploadError.aspx"
        /// <summary>
        /// Builds form1 by alternating literal HTML with server controls in render order: the
        /// message-box wrapper, the title label, the error block, the detail label, the back-link
        /// block and the footer. The form renders its children in sequence, so reordering these
        /// calls reorders the page.
        /// </summary>
        [DebuggerNonUserCode()]
        private System.Web.UI.HtmlControls.HtmlForm @__BuildControlform1() {
            System.Web.UI.HtmlControls.HtmlForm @__ctrl;
            @__ctrl = new System.Web.UI.HtmlControls.HtmlForm();
            this.form1 = @__ctrl;
            @__ctrl.ID = "form1";
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n            <div class=\"messageBox rounded-corners box-shadow\">\r\n                <" +
                        "div class=\"title rounded-corners-top\">\r\n                    <div class=\"content" +
                        "\">"));
            System.Web.UI.WebControls.Label @__ctrl2;
            @__ctrl2 = this.@__BuildControlLabel_ErrorTitle();
            @__parser.AddParsedSubObject(@__ctrl2);
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("</div>\r\n                </div>\r\n                <div class=\"content error\">\r\n        " +
                            "            "));
            System.Web.UI.WebControls.Label @__ctrl3;
            @__ctrl3 = this.@__BuildControlLabel_ErrorDetail();
            @__parser.AddParsedSubObject(@__ctrl3);
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("                    \r\n                    <div class=\"back\">\r\n              " +
                            "          "));
            System.Web.UI.WebControls.HyperLink @__ctrl4;
            @__ctrl4 = this.@__BuildControlHyperLink_Back();
            @__parser.AddParsedSubObject(@__ctrl4);
            // The footer is fixed literal text here, whereas the invalid-access page's footer
            // shows a label.
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                    </div>\r\n                </div>\r\n            </div>\r\n" +
                            "            <div class=\"footer\">#001</div>\r\n        "));
            return @__ctrl;
        }
        
        #line 1 "..\..\FileUploadError.aspx"
        /// <summary>
        /// InitializeCulture runs before any control is built, so the culture it sets is in place
        /// when __Render__control1 later reads CurrentUICulture. Only the head and the form are
        /// added, at indices 0 and 1, because all surrounding markup is written by the render
        /// delegate.
        /// </summary>
        [DebuggerNonUserCode()]
        private void @__BuildControlTree(fileuploaderror_aspx @__ctrl) {
            this.InitializeCulture();
            System.Web.UI.HtmlControls.HtmlHead @__ctrl2;
            @__ctrl2 = this.@__BuildControlHead1();
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser.AddParsedSubObject(@__ctrl2);
            System.Web.UI.HtmlControls.HtmlForm @__ctrl3;
            @__ctrl3 = this.@__BuildControlform1();
            @__parser.AddParsedSubObject(@__ctrl3);
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__Render__control1));
        }
        
        #line 1 "..\..\FileUploadError.aspx"
        /// <summary>
        /// Writes the doctype and an html tag from the current UI culture. For example, en-US gives
        /// lang='en-US' dir='ltr', and ar-SA gives dir='rtl' because that culture reads right to
        /// left. The head and form are then rendered by index around the body tags.
        /// </summary>
        private void @__Render__control1(System.Web.UI.HtmlTextWriter @__w, System.Web.UI.Control parameterContainer) {
            @__w.Write("\r\n\r\n<!DOCTYPE html>\r\n\r\n<html lang=\'");
            
            #line 3 "..\..\FileUploadError.aspx"
            @__w.Write(System.Threading.Thread.CurrentThread.CurrentUICulture.Name);
            
            #line default
            #line hidden
            @__w.Write("\' dir=\'");
            
            #line 3 "..\..\FileUploadError.aspx"
            @__w.Write(System.Threading.Thread.CurrentThread.CurrentUICulture.TextInfo.IsRightToLeft ? "rtl" : "ltr");
            
            #line default
            #line hidden
            @__w.Write("\'>\r\n    ");
            // Index 0 is the head and index 1 is the form, matching the order in
            // __BuildControlTree; any child added there must keep these positions.
            parameterContainer.Controls[0].RenderControl(@__w);
            @__w.Write("\r\n    <body>\r\n        ");
            parameterContainer.Controls[1].RenderControl(@__w);
            @__w.Write("\r\n    </body>\r\n</html>");
        }
        
        #line 1 "..\..\FileUploadError.aspx"
        [DebuggerNonUserCode()]
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            this.@__BuildControlTree(this);
            this.AddWrappedFileDependencies(fileuploaderror_aspx.@__fileDependencies);
            this.Request.ValidateInput();
        }
        
        [DebuggerNonUserCode()]
        public override int GetTypeHashCode() {
            return -1256400672;
        }
        
        [DebuggerNonUserCode()]
        public override void ProcessRequest(System.Web.HttpContext context) {
            base.ProcessRequest(context);
        }
    }
}
namespace ASP {
    using System.Configuration;
    using System.Diagnostics;
    using System.Globalization;
    using System.Resources;
    using System.Threading;
    using System.Web;
    using System.Web.DynamicData;
    using System.Web.Profile;
    using System.Web.Security;
    using System.Web.SessionState;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using System.Web.UI.DataVisualization.Charting;
    using System.Web.Routing;


    /// <summary>
    /// Invalid-access page. Unlike the upload page, it adds its surrounding markup as literal child
    /// controls, writes no lang or dir on the html tag, and has a third label for the footer.
    /// </summary>
    public class invalidaccess_aspx : Torrira.SurveyEngine.InvalidAccess, System.Web.IHttpHandler {

        /// <summary>
        /// Set by the first instance so the dependency list below is built only once per type.
        /// </summary>
        private static bool @__initialized;

        /// <summary>
        /// Wrapped dependency list on this page's own path, shared by all instances and attached in
        /// FrameworkInitialize.
        /// </summary>
        private static object @__fileDependencies;

        [DebuggerNonUserCode()]
        public invalidaccess_aspx() {
            this.AppRelativeVirtualPath = "~/InvalidAccess.aspx";
            // First instance only: wraps a one-element array naming this page's path.
            if ((invalidaccess_aspx.@__initialized == false)) {
                string[] dependencies;
                dependencies = new string[1];
                dependencies[0] = "~/InvalidAccess.aspx";
                invalidaccess_aspx.@__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                invalidaccess_aspx.@__initialized = true;
            }
        }
        
        /// <summary>
        /// Same cast as on the upload page; a profile of another type throws InvalidCastException.
        /// </summary>
        protected System.Web.Profile.DefaultProfile Profile {
            get {
                return ((System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }
        
        /// <summary>
        /// Same cast of the application object to global_asax.
        /// </summary>
        protected global_asax ApplicationInstance {
            get {
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
        
        #line 8 "..\..\InvalidAccess.aspx"
        /// <summary>
        /// The title gets a render delegate so its text is read only at render time. The head is
        /// built before form1, so Label_ErrorTitle does not exist yet at this point.
        /// </summary>
        [DebuggerNonUserCode()]
        private System.Web.UI.HtmlControls.HtmlTitle @__BuildControl__control2() {
            System.Web.UI.HtmlControls.HtmlTitle @__ctrl;
            @__ctrl = new System.Web.UI.HtmlControls.HtmlTitle();
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__Render__control2));
            return @__ctrl;
        }
        
        #line 8 "..\..\InvalidAccess.aspx"
        /// <summary>
        /// Writes the error-title label's text as the document title, so the browser tab and the
        /// heading show the same words. The label must have its text before rendering begins.
        /// </summary>
        private void @__Render__control2(System.Web.UI.HtmlTextWriter @__w, System.Web.UI.Control parameterContainer) {
            
            #line 9 "..\..\InvalidAccess.aspx"
            @__w.Write(this.Label_ErrorTitle.Text);
            
            #line default
            #line hidden
        }
        
        #line 12 "..\..\InvalidAccess.aspx"
        /// <summary>
        /// Link to page.css, resolved against the application root when the head renders.
        /// </summary>
        [DebuggerNonUserCode()]
        private System.Web.UI.HtmlControls.HtmlLink @__BuildControl__control3() {
            System.Web.UI.HtmlControls.HtmlLink @__ctrl;
            @__ctrl = new System.Web.UI.HtmlControls.HtmlLink();
            @__ctrl.Href = "~/Styles/page.css";
            @__ctrl.Attributes["rel"] = "stylesheet";
            @__ctrl.Attributes["type"] = "text/css";
            return @__ctrl;
        }
        
        #line 8 "..\..\InvalidAccess.aspx"
        /// <summary>
        /// Same head layout as the upload page: the title at index 0 and the page.css link at index
        /// 1, read by position in __RenderHead1.
        /// </summary>
        [DebuggerNonUserCode()]
        private System.Web.UI.HtmlControls.HtmlHead @__BuildControlHead1() {
            System.Web.UI.HtmlControls.HtmlHead @__ctrl;
            @__ctrl = new System.Web.UI.HtmlControls.HtmlHead("head");
            this.Head1 = @__ctrl;
            @__ctrl.ID = "Head1";
            System.Web.UI.HtmlControls.HtmlTitle @__ctrl2;
            @__ctrl2 = this.@__BuildControl__control2();
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser.AddParsedSubObject(@__ctrl2);
            System.Web.UI.HtmlControls.HtmlLink @__ctrl3;
            @__ctrl3 = this.@__BuildControl__control3();
            @__parser.AddParsedSubObject(@__ctrl3);
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__RenderHead1));
            return @__ctrl;
        }
        
        #line 8 "..\..\InvalidAccess.aspx"
        /// <summary>
        /// Renders both children by index. Only when IsSaaS is true does it add the web-font
        /// stylesheet link.
        /// </summary>
        private void @__RenderHead1(System.Web.UI.HtmlTextWriter @__w, System.Web.UI.Control parameterContainer) {
            parameterContainer.Controls[0].RenderControl(@__w);
            parameterContainer.Controls[1].RenderControl(@__w);
            #line 14 "..\..\InvalidAccess.aspx"
            if ((Evsano.Framework.Configuration.ConfigManager.ApplicationConfig.IsSaaS == true)) {
                
            #line default
            #line hidden
            #line 14 "..\..\InvalidAccess.aspx"
                this.Response.Write("<link href=\'https://fonts.googleapis.com/css?family=Open+Sans:400,700\' rel=\'s" +
                        "tylesheet\' type=\'text/css\' />");
                
            #line default
            #line hidden
            #line 14 "..\..\InvalidAccess.aspx"
            }
            
            #line default
            #line hidden
        }
        
        #line 24 "..\..\InvalidAccess.aspx"
        /// <summary>
        /// Title label, stored in Label_ErrorTitle; both the heading and the document title read
        /// it.
        /// </summary>
        [DebuggerNonUserCode()]
        private System.Web.UI.WebControls.Label @__BuildControlLabel_ErrorTitle() {
            System.Web.UI.WebControls.Label @__ctrl;
            @__ctrl = new System.Web.UI.WebControls.Label();
            this.Label_ErrorTitle = @__ctrl;
            #line 24 "..\..\InvalidAccess.aspx"
            @__ctrl.ApplyStyleSheetSkin(this);
            #line default
            #line hidden
            @__ctrl.ID = "Label_ErrorTitle";
            return @__ctrl;
        }
        
        #line 27 "..\..\InvalidAccess.aspx"
        /// <summary>
        /// Detail label, stored in Label_ErrorDetail, with its text left for page code to set.
        /// </summary>
        [DebuggerNonUserCode()]
        private System.Web.UI.WebControls.Label @__BuildControlLabel_ErrorDetail() {
            System.Web.UI.WebControls.Label @__ctrl;
            @__ctrl = new System.Web.UI.WebControls.Label();
            this.Label_ErrorDetail = @__ctrl;
            #line 27 "..\..\InvalidAccess.aspx"
            @__ctrl.ApplyStyleSheetSkin(this);
            #line default
            #line hidden
            @__ctrl.ID = "Label_ErrorDetail";
            return @__ctrl;
        }
        
        #line 31 "..\..\InvalidAccess.aspx"
        /// <summary>
        /// Footer label, stored in Label_ErrorCode and built like the other two.
        /// </summary>
        [DebuggerNonUserCode()]
        private System.Web.UI.WebControls.Label @__BuildControlLabel_ErrorCode() {
            System.Web.UI.WebControls.Label @__ctrl;
            @__ctrl = new System.Web.UI.WebControls.Label();
            this.Label_ErrorCode = @__ctrl;
            #line 31 "..\..\InvalidAccess.aspx"
            @__ctrl.ApplyStyleSheetSkin(this);
            #line default
            #line hidden
            @__ctrl.ID = "Label_ErrorCode";
            return @__ctrl;
        }
        
        #line 20 "..\..\InvalidAccess.aspx"
        /// <summary>
        /// The form holds the message box with the title and detail labels, then a footer div
        /// containing Label_ErrorCode. This page builds no back link.
        /// </summary>
        [DebuggerNonUserCode()]
        private System.Web.UI.HtmlControls.HtmlForm @__BuildControlform1() {
            System.Web.UI.HtmlControls.HtmlForm @__ctrl;
            @__ctrl = new System.Web.UI.HtmlControls.HtmlForm();
            this.form1 = @__ctrl;
            @__ctrl.ID = "form1";
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n\r\n            <div class=\"messageBox rounded-corners box-shadow\">\r\n                <div" +
                        " class=\"title rounded-corners-top\">\r\n                    <div class=\"content\">"));
            
            #line 27 "..\..\InvalidAccess.aspx"
            System.Web.UI.WebControls.Label @__ctrl3;
            @__ctrl3 = this.@__BuildControlLabel_ErrorTitle();
            @__parser.AddParsedSubObject(@__ctrl3);
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("</div>\r\n                </div>\r\n                <div class=\"content error\">\r\n        " +
                            "            "));
            
            #line 30 "..\..\InvalidAccess.aspx"
            System.Web.UI.WebControls.Label @__ctrl4;
            @__ctrl4 = this.@__BuildControlLabel_ErrorDetail();
            @__parser.AddParsedSubObject(@__ctrl4);
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                </div>\r\n            </div>\r\n\r\n            <div class=\"footer" +
                            "\">\r\n                "));
            
            #line 35 "..\..\InvalidAccess.aspx"
            System.Web.UI.WebControls.Label @__ctrl5;
            @__ctrl5 = this.@__BuildControlLabel_ErrorCode();
            @__parser.AddParsedSubObject(@__ctrl5);
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n            </div>\r\n\r\n        "));
            return @__ctrl;
        }
        
        #line 1 "..\..\InvalidAccess.aspx"
        /// <summary>
        /// InitializeCulture runs first, as on the upload page. The doctype, html and body tags are
        /// added as literal children around the head and form, so they render in order without a
        /// render delegate.
        /// </summary>
        [DebuggerNonUserCode()]
        private void @__BuildControlTree(invalidaccess_aspx @__ctrl) {
            this.InitializeCulture();
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n\r\n<!DOCTYPE html>\r\n\r\n<html>\r\n    "));
            System.Web.UI.HtmlControls.HtmlHead @__ctrl2;
            @__ctrl2 = this.@__BuildControlHead1();
            @__parser.AddParsedSubObject(@__ctrl2);
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n    <body>\r\n        "));
            System.Web.UI.HtmlControls.HtmlForm @__ctrl3;
            @__ctrl3 = this.@__BuildControlform1();
            @__parser.AddParsedSubObject(@__ctrl3);
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n    </body>\r\n</html>\r\n"));
        }
        
        #line 1 "..\..\InvalidAccess.aspx"
        [DebuggerNonUserCode()]
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            this.@__BuildControlTree(this);
            this.AddWrappedFileDependencies(invalidaccess_aspx.@__fileDependencies);
            this.Request.ValidateInput();
        }
        
        [DebuggerNonUserCode()]
        public override int GetTypeHashCode() {
            return -619694756;
        }
        
        [DebuggerNonUserCode()]
        public override void ProcessRequest(System.Web.HttpContext context) {
            base.ProcessRequest(context);
        }
    }
}
namespace ASP {
    using System.Configuration;
    using System.Diagnostics;
    using System.Globalization;
    using System.Resources;
    using System.Threading;
    using System.Web;
    using System.Web.DynamicData;
    using System.Web.Profile;
    using System.Web.Security;
    using System.Web.SessionState;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using System.Web.UI.DataVisualization.Charting;
    using System.Web.Routing;


    /// <summary>
    /// Master page for print views. Its head holds a charset meta tag, an empty title, two
    /// stylesheets and a script; its form holds download and print icons, an information user
    /// control and MainPageDiv.
    /// </summary>
    public class printtemplate_master : Torrira.SurveyEngine.PrintTemplate {

        /// <summary>
        /// Set on first construction; unlike on the error pages, no dependency list is cached next
        /// to it.
        /// </summary>
        private static bool @__initialized;

        [DebuggerNonUserCode()]
        public printtemplate_master() {
            this.AppRelativeVirtualPath = "~/PrintTemplate.Master";
            if ((printtemplate_master.@__initialized == false)) {
                printtemplate_master.@__initialized = true;
            }
        }
        
        /// <summary>
        /// Casts the request's profile to DefaultProfile; null stays null and another type throws.
        /// </summary>
        protected System.Web.Profile.DefaultProfile Profile {
            get {
                return ((System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }
        
        /// <summary>
        /// Casts the running application object to global_asax.
        /// </summary>
        protected global_asax ApplicationInstance {
            get {
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
        
        #line 7 "..\..\PrintTemplate.Master"
        /// <summary>
        /// The charset is set as a raw attribute, producing a meta tag with charset UTF-8.
        /// </summary>
        [DebuggerNonUserCode()]
        private System.Web.UI.HtmlControls.HtmlMeta @__BuildControl__control3() {
            System.Web.UI.HtmlControls.HtmlMeta @__ctrl;
            @__ctrl = new System.Web.UI.HtmlControls.HtmlMeta();
            @__ctrl.Attributes["charset"] = "UTF-8";
            return @__ctrl;
        }
        
        #line 8 "..\..\PrintTemplate.Master"
        /// <summary>
        /// Empty title; this class gives it no text.
        /// </summary>
        [DebuggerNonUserCode()]
        private System.Web.UI.HtmlControls.HtmlTitle @__BuildControl__control4() {
            System.Web.UI.HtmlControls.HtmlTitle @__ctrl;
            @__ctrl = new System.Web.UI.HtmlControls.HtmlTitle();
            return @__ctrl;
        }
        
        #line 9 "..\..\PrintTemplate.Master"
        /// <summary>
        /// Stylesheet for the printed layout, resolved against the application root.
        /// </summary>
        [DebuggerNonUserCode()]
        private System.Web.UI.HtmlControls.HtmlLink @__BuildControl__control5() {
            System.Web.UI.HtmlControls.HtmlLink @__ctrl;
            @__ctrl = new System.Web.UI.HtmlControls.HtmlLink();
            @__ctrl.Href = "~/Styles/responses.css";
            @__ctrl.Attributes["rel"] = "stylesheet";
            @__ctrl.Attributes["type"] = "text/css";
            return @__ctrl;
        }
        
        #line 10 "..\..\PrintTemplate.Master"
        /// <summary>
        /// Icon-font stylesheet that supplies the fa classes used by the download and print
        /// buttons.
        /// </summary>
        [DebuggerNonUserCode()]
        private System.Web.UI.HtmlControls.HtmlLink @__BuildControl__control6() {
            System.Web.UI.HtmlControls.HtmlLink @__ctrl;
            @__ctrl = new System.Web.UI.HtmlControls.HtmlLink();
            @__ctrl.Href = "~/Styles/font-awesome.min.css";
            @__ctrl.Attributes["rel"] = "stylesheet";
            @__ctrl.Attributes["type"] = "text/css";
            return @__ctrl;
        }
        
        #line 6 "..\..\PrintTemplate.Master"
        /// <summary>
        /// The head is not given an ID or stored in a field. Its children render in the order
        /// added: meta, title, the two stylesheets, then an inline script.
        /// </summary>
        [DebuggerNonUserCode()]
        private System.Web.UI.HtmlControls.HtmlHead @__BuildControl__control2() {
            System.Web.UI.HtmlControls.HtmlHead @__ctrl;
            @__ctrl = new System.Web.UI.HtmlControls.HtmlHead("head");
            System.Web.UI.HtmlControls.HtmlMeta @__ctrl2;
            @__ctrl2 = this.@__BuildControl__control3();
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser.AddParsedSubObject(@__ctrl2);
            System.Web.UI.HtmlControls.HtmlTitle @__ctrl3;
            @__ctrl3 = this.@__BuildControl__control4();
            @__parser.AddParsedSubObject(@__ctrl3);
            System.Web.UI.HtmlControls.HtmlLink @__ctrl4;
            @__ctrl4 = this.@__BuildControl__control5();
            @__parser.AddParsedSubObject(@__ctrl4);
            System.Web.UI.HtmlControls.HtmlLink @__ctrl5;
            @__ctrl5 = this.@__BuildControl__control6();
            @__parser.AddParsedSubObject(@__ctrl5);
            // DownloadFile posts the form back with event target btnDownloadFile and an empty
            // argument, so server code can recognise this postback by that target name.
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n    <script type=\"text/javascript\">\r\n        function DownloadFile() {\r\n " +
                            "           __doPostBack(\'btnDownloadFile\');\r\n        }\r\n    </script>\r\n"));
            return @__ctrl;
        }
        
        #line 16 "..\..\PrintTemplate.Master"
        /// <summary>
        /// Creates the information control and stores it in SEInformationControl.
        /// InitializeAsUserControl binds it to the hosting page before it gets its ID and is added
        /// to the form.
        /// </summary>
        [DebuggerNonUserCode()]
        private usercontrols_surveyengineinformation_ascx @__BuildControlSEInformationControl() {
            usercontrols_surveyengineinformation_ascx @__ctrl;
            @__ctrl = new usercontrols_surveyengineinformation_ascx();
            this.SEInformationControl = @__ctrl;
            ((System.Web.UI.UserControl)(@__ctrl)).InitializeAsUserControl(this.Page);
            ((System.Web.UI.Control)(@__ctrl)).ID = "SEInformationControl";
            return @__ctrl;
        }
        
        #line 32 "..\..\PrintTemplate.Master"
        /// <summary>
        /// Server-side div with view state turned off, so its contents are not restored on postback
        /// and must be rebuilt on each request, including the one DownloadFile triggers.
        /// </summary>
        [DebuggerNonUserCode()]
        private System.Web.UI.HtmlControls.HtmlGenericControl @__BuildControlMainPageDiv() {
            System.Web.UI.HtmlControls.HtmlGenericControl @__ctrl;
            @__ctrl = new System.Web.UI.HtmlControls.HtmlGenericControl("div");
            this.MainPageDiv = @__ctrl;
            @__ctrl.ID = "MainPageDiv";
            @__ctrl.EnableViewState = false;
            return @__ctrl;
        }
        
        #line 24 "..\..\PrintTemplate.Master"
        /// <summary>
        /// Form with autocomplete off and an empty novalidate attribute, which stops browsers from
        /// validating fields before submit.
        /// </summary>
        [DebuggerNonUserCode()]
        private System.Web.UI.HtmlControls.HtmlForm @__BuildControlform2() {
            System.Web.UI.HtmlControls.HtmlForm @__ctrl;
            @__ctrl = new System.Web.UI.HtmlControls.HtmlForm();
            this.form2 = @__ctrl;
            @__ctrl.ID = "form2";
            @__ctrl.Attributes["autocomplete"] = "off";
            @__ctrl.Attributes["novalidate"] = "";
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            // The download icon calls DownloadFile. The print icon calls window.print(), which
            // opens the browser's print dialog without a server round trip.
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n        <div class=\"print-buttons\">\r\n            <div class=\"fa fa-download f" +
                        "a-3x\" onclick=\"javascript:DownloadFile();\"></div>\r\n            <div class=\"fa fa" +
                        "-print fa-3x\" onclick=\"javascript:window.print();\"></div>\r\n        </div>\r\n   " +
                        "     "));
            
            #line 16 "..\..\PrintTemplate.Master"
            usercontrols_surveyengineinformation_ascx @__ctrl3;
            @__ctrl3 = this.@__BuildControlSEInformationControl();
            @__parser.AddParsedSubObject(@__ctrl3);
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n        "));
            
            #line 32 "..\..\PrintTemplate.Master"
            System.Web.UI.HtmlControls.HtmlGenericControl @__ctrl4;
            @__ctrl4 = this.@__BuildControlMainPageDiv();
            @__parser.AddParsedSubObject(@__ctrl4);
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n    "));
            return @__ctrl;
        }
        
        #line 1 "..\..\PrintTemplate.Master"
        /// <summary>
        /// Adds the doctype, html tag, head, body and form in render order as children; no render
        /// delegate is used.
        /// </summary>
        [DebuggerNonUserCode()]
        private void @__BuildControlTree(printtemplate_master @__ctrl) {
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n\r\n<!DOCTYPE html>\r\n\r\n<html xmlns=\"http://www.w3.org/1999/xhtml\">\r\n"));
            
            #line 6 "..\..\PrintTemplate.Master"
            System.Web.UI.HtmlControls.HtmlHead @__ctrl2;
            @__ctrl2 = this.@__BuildControl__control2();
            @__parser.AddParsedSubObject(@__ctrl2);
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n<body>\r\n    "));
            
            #line 24 "..\..\PrintTemplate.Master"
            System.Web.UI.HtmlControls.HtmlForm @__ctrl3;
            @__ctrl3 = this.@__BuildControlform2();
            @__parser.AddParsedSubObject(@__ctrl3);
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n</body>\r\n</html>\r\n"));
        }
        
        #line 1 "..\..\PrintTemplate.Master"
        /// <summary>
        /// Unlike the two pages, this override only builds the control tree: it attaches no file
        /// dependencies and does not call ValidateInput.
        /// </summary>
        [DebuggerNonUserCode()]
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            this.@__BuildControlTree(this);
        }
    }
}
