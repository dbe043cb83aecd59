/*
 * Serves the frameset page at ~/FrameLayout.aspx by building its control tree in code. The
 * constructor loads a string resource and a file-dependency list into static fields, but only on
 * the first construction of this type. FrameworkInitialize then points the page at that resource,
 * builds the tree through __BuildControlTree and registers the dependencies. The tree nests frames
 * in this order: a hidden sentinel frame, a hidden ping frame, a top logo frame, a two-column
 * middle frameset and a footer. The head is written by a render delegate that emits its three
 * child controls and then script tags carrying the application version.
 */
namespace ASP {
    using System.Web.SessionState;
    using System.Web;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    
    
    /// <summary>
    /// IRequiresSessionState makes ASP.NET give this handler read-write session state for the
    /// request.
    /// </summary>
    public class framelayout_aspx : Torrira.Agent.FrameLayout, IRequiresSessionState, IHttpHandler {
        
        /// <summary>
        /// Set to true at the end of the first constructor run, so later instances reuse the two
        /// statics below instead of filling them again.
        /// </summary>
        private static bool @__initialized;
        
        /// <summary>
        /// Handle returned by ReadStringResource. FrameworkInitialize passes it to
        /// SetStringResourcePointer so that WriteUTF8ResourceString can later copy markup slices
        /// out of it.
        /// </summary>
        private static object @__stringResource;
        
        /// <summary>
        /// Wrapped list holding the page file and the user control file, added to each instance in
        /// FrameworkInitialize.
        /// </summary>
        private static object @__fileDependencies;
        
        /// <summary>
        /// Casts the context profile to DefaultProfile; if the configured profile is of another
        /// type, the cast throws InvalidCastException.
        /// </summary>
        protected System.Web.Profile.DefaultProfile Profile {
            get {
                return ((System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }
        
        /// <summary>
        /// Same pattern for the application object, which must be a global_asax instance or the
        /// cast throws.
        /// </summary>
        protected global_asax ApplicationInstance {
            get {
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        public framelayout_aspx() {
            string[] dependencies;
            ((System.Web.UI.TemplateControl)(this)).AppRelativeVirtualPath = "~/FrameLayout.aspx";
            // Every instance sets its virtual path, but only the first one fills the statics. The
            // flag is set last, after both statics have been assigned.
            if ((global::ASP.framelayout_aspx.@__initialized == false)) {
                global::ASP.framelayout_aspx.@__stringResource = this.ReadStringResource();
                // With both paths listed, a change to either the page file or the TopWithoutNav
                // user control file is tracked as a dependency of this page.
                dependencies = new string[2];
                dependencies[0] = "~/FrameLayout.aspx";
                dependencies[1] = "~/TopWithoutNav.ascx";
                global::ASP.framelayout_aspx.@__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                global::ASP.framelayout_aspx.@__initialized = true;
            }
        }
        
        /// <summary>
        /// Builds the title element, whose only child is a literal holding the fixed title text.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.HtmlControls.HtmlTitle @__BuildControl__control2() {
            System.Web.UI.HtmlControls.HtmlTitle @__ctrl;
            @__ctrl = new System.Web.UI.HtmlControls.HtmlTitle();
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("Torrira Agent"));
            return @__ctrl;
        }
        
        /// <summary>
        /// Builds the stylesheet link to css/MainLayout.css. HtmlLink exposes only Href as a
        /// property, so rel and type are set through IAttributeAccessor.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.HtmlControls.HtmlLink @__BuildControl__control3() {
            System.Web.UI.HtmlControls.HtmlLink @__ctrl;
            @__ctrl = new System.Web.UI.HtmlControls.HtmlLink();
            @__ctrl.Href = "css/MainLayout.css";
            System.Web.UI.IAttributeAccessor @__attribute = ((System.Web.UI.IAttributeAccessor)(@__ctrl));
            @__attribute.SetAttribute("rel", "stylesheet");
            @__attribute.SetAttribute("type", "text/css");
            return @__ctrl;
        }
        
        /// <summary>
        /// Same as the previous link but for css/modal.css. As the third head child, it is what
        /// __RenderHead1 reaches at index 2.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.HtmlControls.HtmlLink @__BuildControl__control4() {
            System.Web.UI.HtmlControls.HtmlLink @__ctrl;
            @__ctrl = new System.Web.UI.HtmlControls.HtmlLink();
            @__ctrl.Href = "css/modal.css";
            System.Web.UI.IAttributeAccessor @__attribute = ((System.Web.UI.IAttributeAccessor)(@__ctrl));
            @__attribute.SetAttribute("rel", "stylesheet");
            @__attribute.SetAttribute("type", "text/css");
            return @__ctrl;
        }
        
        /// <summary>
        /// Builds the head, stores it in Head1 and adds the title and then the two links. This
        /// order fixes child indexes 0, 1 and 2 as title, MainLayout.css link and modal.css link.
        /// The render delegate set at the end replaces the default rendering of the head's
        /// contents.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.HtmlControls.HtmlHead @__BuildControlHead1() {
            System.Web.UI.HtmlControls.HtmlHead @__ctrl;
            @__ctrl = new System.Web.UI.HtmlControls.HtmlHead("head");
            this.Head1 = @__ctrl;
            @__ctrl.ID = "Head1";
            System.Web.UI.HtmlControls.HtmlTitle @__ctrl2 = this.@__BuildControl__control2();
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser.AddParsedSubObject(@__ctrl2);
            System.Web.UI.HtmlControls.HtmlLink @__ctrl3 = this.@__BuildControl__control3();
            @__parser.AddParsedSubObject(@__ctrl3);
            System.Web.UI.HtmlControls.HtmlLink @__ctrl4 = this.@__BuildControl__control4();
            @__parser.AddParsedSubObject(@__ctrl4);
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__RenderHead1));
            return @__ctrl;
        }
        
        /// <summary>
        /// Renders the three head children by index, then writes the script tags. Each versioned
        /// script gets the GetApplicationVersion value as its v query parameter, so a new version
        /// string gives browsers a new URL to fetch. Adding or reordering children in
        /// __BuildControlHead1 changes what indexes 0 to 2 render.
        /// </summary>
        private void @__RenderHead1(System.Web.UI.HtmlTextWriter @__w, System.Web.UI.Control parameterContainer) {
            parameterContainer.Controls[0].RenderControl(@__w);
            parameterContainer.Controls[1].RenderControl(@__w);
            parameterContainer.Controls[2].RenderControl(@__w);
            @__w.Write("\r\n    <script src=\"js/jquery-1.7.1.min.js\" language=\"javascript\" type=\"text/javascrip" +
                    "t\"></script>\r\n    <script src=\"js/Logger.js?v=");
            @__w.Write(this.GetApplicationVersion());
            @__w.Write("\" language=\"javascript\" type=\"text/javascript\"></script>\r\n    <script src=\"js/A" +
                    "pplication.js?v=");
            @__w.Write(this.GetApplicationVersion());
            @__w.Write("\" language=\"javascript\" type=\"text/javascript\"></script>\r\n    <script src=\"j" +
                    "s/Dialog.js?v=");
            @__w.Write(this.GetApplicationVersion());
            // The rest of the head markup comes from a slice of the string resource, which
            // FrameworkInitialize points the page at before any rendering happens.
            this.WriteUTF8ResourceString(@__w, 1795, 2140, true);
        }
        
        /// <summary>
        /// Builds frame f0 pointing at CloseSentinel.aspx. It fills the 0px first row of the outer
        /// frameset, so it loads but takes no visible height.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.HtmlControls.HtmlGenericControl @__BuildControlf0() {
            System.Web.UI.HtmlControls.HtmlGenericControl @__ctrl;
            @__ctrl = new System.Web.UI.HtmlControls.HtmlGenericControl("frame");
            this.f0 = @__ctrl;
            @__ctrl.ID = "f0";
            System.Web.UI.IAttributeAccessor @__attribute = ((System.Web.UI.IAttributeAccessor)(@__ctrl));
            @__attribute.SetAttribute("src", "CloseSentinel.aspx");
            @__attribute.SetAttribute("name", "f0");
            @__attribute.SetAttribute("noresize", "true");
            return @__ctrl;
        }
        
        /// <summary>
        /// Top frame loading TopLogo.aspx. As the first row of fm0, it gets a fixed 58px height.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.HtmlControls.HtmlGenericControl @__BuildControlft() {
            System.Web.UI.HtmlControls.HtmlGenericControl @__ctrl;
            @__ctrl = new System.Web.UI.HtmlControls.HtmlGenericControl("frame");
            this.ft = @__ctrl;
            @__ctrl.ID = "ft";
            System.Web.UI.IAttributeAccessor @__attribute = ((System.Web.UI.IAttributeAccessor)(@__ctrl));
            @__attribute.SetAttribute("src", "TopLogo.aspx");
            @__attribute.SetAttribute("name", "ft");
            @__attribute.SetAttribute("noresize", "true");
            return @__ctrl;
        }
        
        /// <summary>
        /// Left column of the middle frameset, loading VerticalTb.aspx with scrolling set to auto.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.HtmlControls.HtmlGenericControl @__BuildControlf1() {
            System.Web.UI.HtmlControls.HtmlGenericControl @__ctrl;
            @__ctrl = new System.Web.UI.HtmlControls.HtmlGenericControl("frame");
            this.f1 = @__ctrl;
            @__ctrl.ID = "f1";
            System.Web.UI.IAttributeAccessor @__attribute = ((System.Web.UI.IAttributeAccessor)(@__ctrl));
            @__attribute.SetAttribute("src", "VerticalTb.aspx");
            @__attribute.SetAttribute("name", "f1");
            @__attribute.SetAttribute("noresize", "noresize");
            @__attribute.SetAttribute("scrolling", "auto");
            return @__ctrl;
        }
        
        /// <summary>
        /// Right column of the middle frameset, loading SelectProjects.aspx, also with scrolling
        /// set to auto.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.HtmlControls.HtmlGenericControl @__BuildControlf2() {
            System.Web.UI.HtmlControls.HtmlGenericControl @__ctrl;
            @__ctrl = new System.Web.UI.HtmlControls.HtmlGenericControl("frame");
            this.f2 = @__ctrl;
            @__ctrl.ID = "f2";
            System.Web.UI.IAttributeAccessor @__attribute = ((System.Web.UI.IAttributeAccessor)(@__ctrl));
            @__attribute.SetAttribute("src", "SelectProjects.aspx");
            @__attribute.SetAttribute("name", "f2");
            @__attribute.SetAttribute("noresize", "noresize");
            @__attribute.SetAttribute("scrolling", "auto");
            return @__ctrl;
        }
        
        /// <summary>
        /// Middle frameset with cols "*,50%": the second column takes half the width and the first
        /// takes the rest. In a 1200px wide area, f1 and f2 each get 600px, and in a 1000px area
        /// each gets 500px. The literals keep the line breaks and tabs between the frames.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.HtmlControls.HtmlGenericControl @__BuildControlfs() {
            System.Web.UI.HtmlControls.HtmlGenericControl @__ctrl;
            @__ctrl = new System.Web.UI.HtmlControls.HtmlGenericControl("frameset");
            this.fs = @__ctrl;
            @__ctrl.ID = "fs";
            System.Web.UI.IAttributeAccessor @__attribute = ((System.Web.UI.IAttributeAccessor)(@__ctrl));
            @__attribute.SetAttribute("cols", "*,50%");
            @__attribute.SetAttribute("name", "fs");
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n\t\t\t\t"));
            System.Web.UI.HtmlControls.HtmlGenericControl @__ctrl2 = this.@__BuildControlf1();
            @__parser.AddParsedSubObject(@__ctrl2);
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n\t\t\t\t"));
            System.Web.UI.HtmlControls.HtmlGenericControl @__ctrl3 = this.@__BuildControlf2();
            @__parser.AddParsedSubObject(@__ctrl3);
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n\t\t\t"));
            return @__ctrl;
        }
        
        /// <summary>
        /// Footer frame loading footer.aspx, placed in the last row of fm0, which is 30px high.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.HtmlControls.HtmlGenericControl @__BuildControlff() {
            System.Web.UI.HtmlControls.HtmlGenericControl @__ctrl;
            @__ctrl = new System.Web.UI.HtmlControls.HtmlGenericControl("frame");
            this.ff = @__ctrl;
            @__ctrl.ID = "ff";
            System.Web.UI.IAttributeAccessor @__attribute = ((System.Web.UI.IAttributeAccessor)(@__ctrl));
            @__attribute.SetAttribute("src", "footer.aspx");
            @__attribute.SetAttribute("name", "ff");
            @__attribute.SetAttribute("noresize", "true");
            return @__ctrl;
        }
        
        /// <summary>
        /// Visible layout frameset with rows "58px,*,30px". In an 800px tall area, ft gets 58px, ff
        /// gets 30px and the middle frameset fs gets the remaining 712px. Children are added top to
        /// bottom, so their order here must match the rows attribute.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.HtmlControls.HtmlGenericControl @__BuildControlfm0() {
            System.Web.UI.HtmlControls.HtmlGenericControl @__ctrl;
            @__ctrl = new System.Web.UI.HtmlControls.HtmlGenericControl("frameset");
            this.fm0 = @__ctrl;
            @__ctrl.ID = "fm0";
            System.Web.UI.IAttributeAccessor @__attribute = ((System.Web.UI.IAttributeAccessor)(@__ctrl));
            @__attribute.SetAttribute("rows", "58px,*,30px");
            @__attribute.SetAttribute("name", "fm0");
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n\t\t\t"));
            System.Web.UI.HtmlControls.HtmlGenericControl @__ctrl2 = this.@__BuildControlft();
            @__parser.AddParsedSubObject(@__ctrl2);
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n\t\t\t"));
            System.Web.UI.HtmlControls.HtmlGenericControl @__ctrl3 = this.@__BuildControlfs();
            @__parser.AddParsedSubObject(@__ctrl3);
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n            "));
            System.Web.UI.HtmlControls.HtmlGenericControl @__ctrl4 = this.@__BuildControlff();
            @__parser.AddParsedSubObject(@__ctrl4);
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n\t\t"));
            return @__ctrl;
        }
        
        /// <summary>
        /// Adds the page's children in document order: the doctype and html literal, the head, the
        /// outer frameset opening, f0, the inner frameset with its ping frame, fm0, and then the
        /// closing tags. Literal strings and server controls are interleaved, so their order
        /// defines the rendered markup.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private void @__BuildControlTree(framelayout_aspx @__ctrl) {
            // With view state off on the page, its child controls save no view state either.
            @__ctrl.EnableViewState = false;
            // Runs before any control is added, so the culture is already in place while the tree
            // is built.
            this.InitializeCulture();
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n<!DOCTYPE html PUBLIC \"-//W3C//DTD XHTML 1.0 Transitional//EN\" \"http://www.w3" +
                        ".org/TR/xhtml1/DTD/xhtml1-transitional.dtd\">\r\n\r\n<html xmlns=\"http://www.w3.org" +
                        "/1999/xhtml\" >\r\n"));
            System.Web.UI.HtmlControls.HtmlHead @__ctrl2 = this.@__BuildControlHead1();
            @__parser.AddParsedSubObject(@__ctrl2);
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n\r\n<frameset id=\"fm\" rows=\"0px,*\" name=\"fm\" border=\"0\" frameborder=\"0\" margin=\"0" +
                        "\" padding=\"0\">\r\n\t"));
            System.Web.UI.HtmlControls.HtmlGenericControl @__ctrl3 = this.@__BuildControlf0();
            @__parser.AddParsedSubObject(@__ctrl3);
            // The inner fmP frameset and the fPing frame are plain markup, not server controls, so
            // page code has no field for them. The 0px first row of fmP hides the ping frame.
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n\t<frameset id=\"fmP\" rows=\"0px,*\" name=\"fmP\">\r\n\t\t<frame id=\"fPing\" src=\"KeepIn" +
                        "tWebAlive.htm\" name=\"fPing\" noresize=\"true\"></frame>\r\n\t\t"));
            System.Web.UI.HtmlControls.HtmlGenericControl @__ctrl4 = this.@__BuildControlfm0();
            @__parser.AddParsedSubObject(@__ctrl4);
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n\t</frameset>\r\n</frameset>\r\n\r\n\r\n</html>\r\n"));
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            this.SetStringResourcePointer(global::ASP.framelayout_aspx.@__stringResource, 0);
            this.@__BuildControlTree(this);
            this.AddWrappedFileDependencies(global::ASP.framelayout_aspx.@__fileDependencies);
            // Turns on request validation, so later reads of form, query string and cookie values
            // are checked.
            this.Request.ValidateInput();
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        public override int GetTypeHashCode() {
            return 1174034293;
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        public override void ProcessRequest(System.Web.HttpContext context) {
            base.ProcessRequest(context);
        }
    }
}
#pragma warning restore 1591
