/*
 * Builds the CCAuthenticated page as a tree of server controls on top of
 * Torrira.Agent.CCAuthenticated: an XHTML shell, a head holding a fixed title, and one form whose
 * only content is an empty div. The constructor fills three static fields once per type.
 * FrameworkInitialize then reads those fields while it builds the tree from the top: the head
 * builder calls the title builder, and the form builder runs after it. After building the tree it
 * attaches the page's file dependency and turns on request validation. Implementing
 * IRequiresSessionState gives the page read and write session access, and requests go straight to
 * the base ProcessRequest.
 */
#pragma warning disable 1591

namespace ASP {
    /// <summary>
    ///ccauthenticated_aspx 
    ///</summary>
    public class ccauthenticated_aspx : Torrira.Agent.CCAuthenticated, System.Web.SessionState.IRequiresSessionState, System.Web.IHttpHandler {
        
        
        /// <summary>
        /// Becomes true once the first instance has filled the two static fields below, so later
        /// instances skip reading the resource and wrapping the dependency.
        /// </summary>
        private static bool @__initialized;
        
        /// <summary>
        /// Shared string resource. FrameworkInitialize points every instance at it with offset 0,
        /// so it has to be filled before any instance is initialized.
        /// </summary>
        private static object @__stringResource;
        
        /// <summary>
        /// Wrapped dependency list whose single entry is this page's own virtual path. It is
        /// attached to every instance during FrameworkInitialize.
        /// </summary>
        private static object @__fileDependencies;
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public ccauthenticated_aspx() {
            string[] dependencies;
            // Each instance records its app-relative path, and that same path is the sole
            // dependency entry registered below.
            this.AppRelativeVirtualPath = "~/CCAuthenticated.aspx";
            if ((ccauthenticated_aspx.@__initialized == false)) {
                ccauthenticated_aspx.@__stringResource = this.ReadStringResource();
                dependencies = new string[1];
                dependencies[0] = "~/CCAuthenticated.aspx";
                ccauthenticated_aspx.@__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                ccauthenticated_aspx.@__initialized = true;
            }
        }

        /// <summary>
        ///Profile property.
        ///</summary>
        protected global::System.Web.Profile.DefaultProfile Profile {
            get {
                // Casts the context's profile to DefaultProfile. A null profile comes back as
                // null, and a profile of any other type makes the cast throw InvalidCastException.
                return ((global::System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }

        /// <summary>
        ///ApplicationInstance property.
        ///</summary>
        protected global::ASP.global_asax ApplicationInstance {
            get {
                // Same cast pattern: the running application instance has to be ASP.global_asax,
                // or this getter throws.
                return ((global::ASP.global_asax)(this.Context.ApplicationInstance));
            }
        }
        
        /// <summary>
        /// Makes the head's title from one literal. It gets no ID and is not stored in a member, so
        /// it is reached only as a child of the head.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.HtmlControls.HtmlTitle @__BuildControl__control2() {
            global::System.Web.UI.HtmlControls.HtmlTitle @__ctrl;
            @__ctrl = new global::System.Web.UI.HtmlControls.HtmlTitle();
            global::System.Web.UI.IParserAccessor @__parser = ((global::System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser.AddParsedSubObject(new global::System.Web.UI.LiteralControl("Torrira Agent - CCAuthenticated Page"));
            return @__ctrl;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.HtmlControls.HtmlForm @__BuildControlform1() {
            global::System.Web.UI.HtmlControls.HtmlForm @__ctrl;
            @__ctrl = new global::System.Web.UI.HtmlControls.HtmlForm();
            // The form is stored in form1 before its literal content is added.
            this.form1 = @__ctrl;
            @__ctrl.ID = "form1";
            global::System.Web.UI.IParserAccessor @__parser = ((global::System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser.AddParsedSubObject(new global::System.Web.UI.LiteralControl("\r\n    <div>\r\n    \r\n    </div>\r\n    "));
            return @__ctrl;
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.HtmlControls.HtmlHead @__BuildControlHead1() {
            global::System.Web.UI.HtmlControls.HtmlHead @__ctrl;
            @__ctrl = new global::System.Web.UI.HtmlControls.HtmlHead("head");
            this.Head1 = @__ctrl;
            @__ctrl.ID = "Head1";
            // The title is built first and becomes the head's only parsed child.
            global::System.Web.UI.HtmlControls.HtmlTitle @__ctrl1 = ((global::System.Web.UI.HtmlControls.HtmlTitle)(this.@__BuildControl__control2()));
            global::System.Web.UI.IParserAccessor @__parser = ((global::System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser.AddParsedSubObject(@__ctrl1);
            return @__ctrl;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlTree(ccauthenticated_aspx @__ctrl) {
            // View state is switched off on the page before any child control is added.
            @__ctrl.EnableViewState = false;
            // Culture is initialized ahead of adding any control to the tree.
            this.InitializeCulture();
            global::System.Web.UI.IParserAccessor @__parser = ((global::System.Web.UI.IParserAccessor)(@__ctrl));
            // The order of AddParsedSubObject calls is the render order: doctype and html opening,
            // head, body opening, form, then the closing tags.
            @__parser.AddParsedSubObject(new global::System.Web.UI.LiteralControl("\r\n\r\n<!DOCTYPE html PUBLIC \"-//W3C//DTD XHTML 1.0 Transitional//EN\" \"http://www.w" +
                        "3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd\">\r\n\r\n<html xmlns=\"http://www.w3.org/1" +
                        "999/xhtml\" >\r\n"));
            global::System.Web.UI.HtmlControls.HtmlHead @__ctrl1 = ((global::System.Web.UI.HtmlControls.HtmlHead)(this.@__BuildControlHead1()));
            @__parser.AddParsedSubObject(@__ctrl1);
            @__parser.AddParsedSubObject(new global::System.Web.UI.LiteralControl("\r\n<body>\r\n    "));
            System.Web.UI.HtmlControls.HtmlForm @__ctrl2 = ((System.Web.UI.HtmlControls.HtmlForm)(this.@__BuildControlform1()));
            @__parser.AddParsedSubObject(@__ctrl2);
            @__parser.AddParsedSubObject(new global::System.Web.UI.LiteralControl("\r\n</body>\r\n</html>\r\n"));
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            // Points this instance at the shared resource read by the first constructor, starting
            // at offset 0.
            this.SetStringResourcePointer(ccauthenticated_aspx.@__stringResource, 0);
            this.@__BuildControlTree(this);
            // Registers the page's own file as a dependency of this instance.
            this.AddWrappedFileDependencies(ccauthenticated_aspx.@__fileDependencies);
            // Validation is enabled after the tree is built. From then on, form, query string and
            // cookie values are checked for dangerous content when the page reads them.
            this.Request.ValidateInput();
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override int GetTypeHashCode() {
            // Constant type hash that the page framework uses, for example when checking view
            // state. The CloseSession page returns the same number.
            return 783430533;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override void ProcessRequest(System.Web.HttpContext context) {
            // Hands the request to the base handler, which runs the normal page life cycle.
            base.ProcessRequest(context);
        }
    }
}

#pragma warning restore 1591
