/*
 * Serves the CloseSentinel page as an HTTP handler built on Torrira.Agent.CloseSentinel. The page
 * is mostly static XHTML: the head loads jQuery and a series of application scripts, and the body
 * calls OnPageLoaded on load and OnClosePage on unload. The first instance constructed loads the
 * string resource and the file dependency list into static fields. FrameworkInitialize then points
 * the page at that resource, builds the control tree (head, then form) and registers the
 * dependency. At render time a custom head delegate writes the title, the stylesheet link, scripts
 * versioned with GetApplicationVersion, and a closing block from the resource.
 */
#pragma warning disable 1591

namespace ASP {
    
    
    /// <summary>
    ///closesentinel_aspx 的 CloseSentinel
    ///</summary>
    public class closesentinel_aspx : Torrira.Agent.CloseSentinel, System.Web.SessionState.IRequiresSessionState, System.Web.IHttpHandler {
        
        /// <summary>
        /// Becomes true once the first instance has filled the two static fields below; every later
        /// instance skips the resource read and reuses them.
        /// </summary>
        private static bool __initialized;

        /// <summary>
        /// Handle returned by ReadStringResource; FrameworkInitialize passes it to
        /// SetStringResourcePointer so that resource-based writes have a source.
        /// </summary>
        private static object __stringResource;

        /// <summary>
        /// Wrapped form of the single dependency "~/CloseSentinel.aspx", added to each request's
        /// response in FrameworkInitialize.
        /// </summary>
        private static object __fileDependencies;

        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public closesentinel_aspx() {
            // The application-relative path is the same path that the constructor registers as the
            // page's only file dependency.
            this.AppRelativeVirtualPath = "~/CloseSentinel.aspx";
            if ((closesentinel_aspx.__initialized == false)) {
                closesentinel_aspx.__stringResource = this.ReadStringResource();
                string[] dependencies;
                dependencies = new string[1];
                dependencies[0] = "~/CloseSentinel.aspx";
                closesentinel_aspx.__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                closesentinel_aspx.__initialized = true;
            }
        }
        
        /// <summary>
        /// Typed view of the request profile; the cast throws InvalidCastException if
        /// Context.Profile is another profile class, and yields null when it is null.
        /// </summary>
        protected System.Web.Profile.DefaultProfile Profile {
            get {
                return ((System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }
        
        /// <summary>
        /// Exposes the running application as the site's global_asax type; any other application
        /// class makes the cast throw InvalidCastException.
        /// </summary>
        protected global_asax ApplicationInstance {
            get {
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
        
        /// <summary>
        /// Builds the title element, whose only child is the fixed text "Torrira Agent -
        /// CloseSentinel".
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.HtmlControls.HtmlTitle __BuildControl__control3() {
            System.Web.UI.HtmlControls.HtmlTitle @__ctrl;
            @__ctrl = new System.Web.UI.HtmlControls.HtmlTitle();
            System.Web.UI.IParserAccessor @__parser;
            @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("Torrira Agent - CloseSentinel"));
            return @__ctrl;
        }
        
        /// <summary>
        /// Builds the link to css/modal.css; rel and type are set through IAttributeAccessor as
        /// plain attributes, since HtmlLink offers only Href as a property.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.HtmlControls.HtmlLink __BuildControl__control4() {
            System.Web.UI.HtmlControls.HtmlLink @__ctrl;
            @__ctrl = new System.Web.UI.HtmlControls.HtmlLink();
            @__ctrl.Href = "css/modal.css";
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("rel", "stylesheet");
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("type", "text/css");
            return @__ctrl;
        }
        
        /// <summary>
        /// Builds the head with the title at child index 0 and the link at index 1. It then
        /// installs __Render__control2 as the render delegate, which replaces the default rendering
        /// of the head's children.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.HtmlControls.HtmlHead __BuildControl__control2() {
            System.Web.UI.HtmlControls.HtmlHead @__ctrl;
            @__ctrl = new System.Web.UI.HtmlControls.HtmlHead("head");
            System.Web.UI.IParserAccessor @__parser;
            @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            System.Web.UI.HtmlControls.HtmlTitle __ctrl1;
            __ctrl1 = this.__BuildControl__control3();
            @__parser.AddParsedSubObject(__ctrl1);
            System.Web.UI.HtmlControls.HtmlLink __ctrl2;
            __ctrl2 = this.__BuildControl__control4();
            @__parser.AddParsedSubObject(__ctrl2);
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.__Render__control2));
            return @__ctrl;
        }
        
        /// <summary>
        /// Writes the head content when the page renders. It depends on the child order set in
        /// __BuildControl__control2: Controls[0] is the title and Controls[1] is the link, so
        /// adding or reordering children there changes what these two calls output. Each script URL
        /// gets ?v= plus GetApplicationVersion(), for example js/Logger.js?v= followed by that
        /// value. The URLs therefore change whenever the version string changes, and browsers do
        /// not reuse an older cached file. Scripts load in the order written, with jQuery first.
        /// </summary>
        private void __Render__control2(System.Web.UI.HtmlTextWriter __w, System.Web.UI.Control parameterContainer) {
            parameterContainer.Controls[0].RenderControl(__w);
            parameterContainer.Controls[1].RenderControl(__w);
            __w.Write("\r\n    <script src=\"js/jquery-1.7.1.min.js\" language=\"javascript\" type=\"text/javascr" +
                    "ipt\"></script>\r\n    <script src=\"js/purl.js?v=");
            __w.Write(this.GetApplicationVersion());
            __w.Write("\" language=\"javascript\" type=\"text/javascript\"></script> \r\n    <script src=" +
                    "\"js/json2.js?v=");
            __w.Write(this.GetApplicationVersion());
            __w.Write("\" language=\"javascript\" type=\"text/javascript\"></script>\r\n    <script src=\"js" +
                    "/hashtable.js?v=");
            __w.Write(this.GetApplicationVersion());
            __w.Write("\" language=\"javascript\" type=\"text/javascript\"></script>\r\n    <script src=\"js/" +
                    "Application.js?v=");
            __w.Write(this.GetApplicationVersion());
            __w.Write("\" language=\"javascript\" type=\"text/javascript\"></script>\r\n    <script src=\"js/" +
                    "Ph_Scripts.js?v=");
            __w.Write(this.GetApplicationVersion());
            __w.Write("\" language=\"javascript\" type=\"text/javascript\"></script>\r\n    <script src=\"js/" +
                    "att.js?v=");
            __w.Write(this.GetApplicationVersion());
            __w.Write("\" language=\"javascript\" type=\"text/javascript\"></script>\r\n    <script src=\"js/" +
                    "dialpad.js?v=");
            __w.Write(this.GetApplicationVersion());
            __w.Write("\" language=\"javascript\" type=\"text/javascript\"></script>\r\n    <script src=\"js/" +
                    "EventPublisher.js?v=");
            __w.Write(this.GetApplicationVersion());
            __w.Write("\" language=\"javascript\" type=\"text/javascript\"></script>\r\n    <script src=\"js/" +
                    "DialogBox.js?v=");
            __w.Write(this.GetApplicationVersion());
            __w.Write("\" language=\"javascript\" type=\"text/javascript\"></script>\r\n    <script src=\"js/" +
                    "Dialog.js?v=");
            __w.Write(this.GetApplicationVersion());
            __w.Write("\" language=\"javascript\" type=\"text/javascript\"></script>\r\n    <script src=\"js/" +
                    "AgentAssignment.js?v=");
            __w.Write(this.GetApplicationVersion());
            __w.Write("\" language=\"javascript\" type=\"text/javascript\"></script>\r\n    <script src=\"js/" +
                    "TorriraCommand.js?v=");
            __w.Write(this.GetApplicationVersion());
            __w.Write("\" language=\"javascript\" type=\"text/javascript\"></script>\r\n    <script src=\"js/" +
                    "manualDialing.js?v=");
            __w.Write(this.GetApplicationVersion());
            __w.Write("\" language=\"javascript\" type=\"text/javascript\"></script>\r\n    <script src=\"js/" +
                    "PingSession.js?v=");
            __w.Write(this.GetApplicationVersion());
            __w.Write("\" language=\"javascript\" type=\"text/javascript\"></script>\r\n    <script src=\"js/" +
                    "Logger.js?v=");
            __w.Write(this.GetApplicationVersion());
            __w.Write("\" language=\"javascript\" type=\"text/javascript\"></script>\r\n    <script src=\"js/" +
                    "IntWeb.js?v=");
            __w.Write(this.GetApplicationVersion());
            // Writes a resource block of size 177909 from offset 124424. The text written just
            // before it ends inside the IntWeb.js src value, so this block is what follows that
            // value in the output. The false flag means the block is not marked as ASCII only.
            this.WriteUTF8ResourceString(__w, 124424, 177909, false);
        }
        
        /// <summary>
        /// Builds the server form Form1 and stores it in the Form1 field. Its only content is a
        /// literal hidden input lineNo with value 0. That input is plain markup with no name
        /// attribute, so it is not sent in a form post and only client script can reach it, by id.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.HtmlControls.HtmlForm __BuildControlForm1() {
            System.Web.UI.HtmlControls.HtmlForm @__ctrl;
            @__ctrl = new System.Web.UI.HtmlControls.HtmlForm();
            this.Form1 = @__ctrl;
            @__ctrl.ID = "Form1";
            System.Web.UI.IParserAccessor @__parser;
            @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n        <input type=\"hidden\" id=\"lineNo\" value=\"0\"/>\r\n    "));
            return @__ctrl;
        }
        
        /// <summary>
        /// Assembles the page in output order: doctype and html opening, head, body opening, form,
        /// and the closing tags. View state is turned off and InitializeCulture runs before any
        /// child control is created.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void __BuildControlTree(closesentinel_aspx @__ctrl) {
            @__ctrl.EnableViewState = false;
            InitializeCulture();
            System.Web.UI.IParserAccessor @__parser;
            @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n\r\n<!DOCTYPE html PUBLIC \"-//W3C//DTD XHTML 1.0 Transitional//EN\" \"http://www.w3" +
                    ".org/TR/xhtml1/DTD/xhtml1-transitional.dtd\">\r\n<html xmlns=\"http://www.w3.org/1999" +
                    "/xhtml\">\r\n"));
            System.Web.UI.HtmlControls.HtmlHead __ctrl1;
            __ctrl1 = this.__BuildControl__control2();
            @__parser.AddParsedSubObject(__ctrl1);
            // The visible="false" here is literal markup sent to the browser; it is not the
            // server-side Visible property, so the body is still rendered.
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n<body onunload=\"OnClosePage()\" onload=\"OnPageLoaded()\" visible=\"false\">\r\n    " +
                    "<span id=\'SoundSpan\'></span>\r\n    "));
            System.Web.UI.HtmlControls.HtmlForm __ctrl2;
            __ctrl2 = this.__BuildControlForm1();
            @__parser.AddParsedSubObject(__ctrl2);
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n</body>\r\n</html>\r\n"));
        }
        
        /// <summary>
        /// Sets the resource pointer before the tree is built and rendered, because the head
        /// delegate reads its final block from that resource. ValidateInput then makes later reads
        /// of form, query string and cookie values throw HttpRequestValidationException on input
        /// that ASP.NET flags as potentially dangerous.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            this.SetStringResourcePointer(closesentinel_aspx.__stringResource, 0);
            this.__BuildControlTree(this);
            this.AddWrappedFileDependencies(closesentinel_aspx.__fileDependencies);
            this.Request.ValidateInput();
        }
        
        /// <summary>
        /// Returns a fixed value, so every instance of this page type reports the same type hash.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override int GetTypeHashCode() {
            return 818041068;
        }
        
        /// <summary>
        /// Passes the request unchanged to the base class implementation.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override void ProcessRequest(System.Web.HttpContext context) {
            base.ProcessRequest(context);
        }
    }
}
#pragma warning restore 1591
