/*
 * Builds the CloseSession page on top of Torrira.Agent.CloseSession as a minimal XHTML document: a
 * head titled "Close Session Page" and a form that holds only whitespace. Any visible behaviour
 * therefore has to come from the base class. The constructor reads the string resource and wraps
 * the page's dependency once per type into static fields. FrameworkInitialize relies on those
 * fields, and it turns off view state, builds the head and form, registers the dependency and
 * enables request validation, in that order. The class requires session state and passes every
 * request to the base ProcessRequest.
 */
#pragma warning disable 1591

namespace ASP {
    /// <summary>
    ///closesession_aspx 
    ///</summary>
    public class closesession_aspx : Torrira.Agent.CloseSession, System.Web.SessionState.IRequiresSessionState, System.Web.IHttpHandler {
        
        
        /// <summary>
        /// Guards the one-time setup in the constructor. After the first instance sets it, later
        /// instances reuse the static resource and dependency objects.
        /// </summary>
        private static bool @__initialized;
        
        /// <summary>
        /// String resource shared by all instances. SetStringResourcePointer uses it at offset 0
        /// during FrameworkInitialize.
        /// </summary>
        private static object @__stringResource;
        
        /// <summary>
        /// Wrapped form of a one-entry list naming this page's .aspx file.
        /// </summary>
        private static object @__fileDependencies;
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public closesession_aspx() {
            string[] dependencies;
            // Set on every instance, not only the first. The same path is reused as the dependency
            // entry.
            this.AppRelativeVirtualPath = "~/CloseSession.aspx";
            if ((closesession_aspx.@__initialized == false)) {
                closesession_aspx.@__stringResource = this.ReadStringResource();
                dependencies = new string[1];
                dependencies[0] = "~/CloseSession.aspx";
                closesession_aspx.@__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                closesession_aspx.@__initialized = true;
            }
        }

        /// <summary>
        ///Profile property.
        ///</summary>
        protected global::System.Web.Profile.DefaultProfile Profile {
            get {
                // Returns the context profile as DefaultProfile. A null profile stays null, and a
                // profile of another type throws on the cast.
                return ((global::System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }

        /// <summary>
        ///ApplicationInstance property.
        ///</summary>
        protected global::ASP.global_asax ApplicationInstance {
            get {
                // Requires the application instance to be ASP.global_asax, otherwise the cast
                // throws.
                return ((global::ASP.global_asax)(this.Context.ApplicationInstance));
            }
        }
        
        /// <summary>
        /// Makes an HtmlTitle whose only child is the fixed title literal.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.HtmlControls.HtmlTitle @__BuildControl__control2() {
            global::System.Web.UI.HtmlControls.HtmlTitle @__ctrl;
            @__ctrl = new global::System.Web.UI.HtmlControls.HtmlTitle();
            global::System.Web.UI.IParserAccessor @__parser = ((global::System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser.AddParsedSubObject(new global::System.Web.UI.LiteralControl("Close Session Page"));
            return @__ctrl;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.HtmlControls.HtmlForm @__BuildControlform1() {
            global::System.Web.UI.HtmlControls.HtmlForm @__ctrl;
            @__ctrl = new global::System.Web.UI.HtmlControls.HtmlForm();
            // Stored in form1 so the base class's code can use the form object.
            this.form1 = @__ctrl;
            @__ctrl.ID = "form1";
            global::System.Web.UI.IParserAccessor @__parser = ((global::System.Web.UI.IParserAccessor)(@__ctrl));
            // The form's only content is whitespace, so it renders with no fields.
            @__parser.AddParsedSubObject(new global::System.Web.UI.LiteralControl("\r\n    "));
            return @__ctrl;
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.HtmlControls.HtmlHead @__BuildControlHead1() {
            global::System.Web.UI.HtmlControls.HtmlHead @__ctrl;
            @__ctrl = new global::System.Web.UI.HtmlControls.HtmlHead("head");
            this.Head1 = @__ctrl;
            @__ctrl.ID = "Head1";
            // The head holds just the title built above.
            global::System.Web.UI.HtmlControls.HtmlTitle @__ctrl1 = ((global::System.Web.UI.HtmlControls.HtmlTitle)(this.@__BuildControl__control2()));
            global::System.Web.UI.IParserAccessor @__parser = ((global::System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser.AddParsedSubObject(@__ctrl1);
            return @__ctrl;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlTree(closesession_aspx @__ctrl) {
            // The page never writes view state, because this is turned off before the tree is
            // filled.
            @__ctrl.EnableViewState = false;
            // Culture setup happens before any control is parsed into the page.
            this.InitializeCulture();
            global::System.Web.UI.IParserAccessor @__parser = ((global::System.Web.UI.IParserAccessor)(@__ctrl));
            // Doctype, html, head, body opening, form and closing tags are added in render order.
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
            // Shares the resource loaded once in the constructor, using offset 0.
            this.SetStringResourcePointer(closesession_aspx.@__stringResource, 0);
            this.@__BuildControlTree(this);
            // Attaches the dependency list built in the constructor to this instance.
            this.AddWrappedFileDependencies(closesession_aspx.@__fileDependencies);
            // Turns on request validation for form, query string and cookie values, which are
            // checked when they are read.
            this.Request.ValidateInput();
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override int GetTypeHashCode() {
            // Fixed type hash, identical to the one CCAuthenticated returns.
            return 783430533;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override void ProcessRequest(System.Web.HttpContext context) {
            // Only forwards to the base handler.
            base.ProcessRequest(context);
        }
    }
}

#pragma warning restore 1591
