/*
 * Builds the page at ~/Debug/DebugFlow.aspx as a full HTML control tree on top of the DebugFlow
 * base class. FrameworkInitialize calls BuildControlTree, which adds the doctype and html
 * literals, then a head holding an empty title and an inline stylesheet, then a form with a single
 * PlaceHolder. BuildForm and BuildDebugFlowLayout store the form and the placeholder in the
 * inherited form1 and DebugFlowLayout members, so the base class can reach these exact instances.
 * The static initialized flag and fileDependencies object are shared by all instances, so the
 * dependency list is wrapped once and then reused on every request.
 */
#pragma warning disable 1591

namespace ASP {
    
    
    /// <summary>
    /// debug_debugflow_aspx control.
    /// </summary>
    public class debug_debugflow_aspx : global::Torrira.SurveyEngine.Debug.DebugFlow, global::System.Web.SessionState.IRequiresSessionState, global::System.Web.IHttpHandler {
        
        /// <summary>
        /// Shared by every instance, so the dependency list is wrapped only when the first instance
        /// is constructed.
        /// </summary>
        private static bool initialized;
        
        /// <summary>
        /// An opaque wrapped value from GetWrappedFileDependencies; this class only hands it back
        /// to AddWrappedFileDependencies.
        /// </summary>
        private static object fileDependencies;
        
        public debug_debugflow_aspx() {
            // This is set before the static check, so every instance knows its virtual path and
            // not just the first.
            base.AppRelativeVirtualPath = "~/Debug/DebugFlow.aspx";
            if (!initialized) {
                string[] dependencies = new string[] { "~/Debug/DebugFlow.aspx" };
                fileDependencies = base.GetWrappedFileDependencies(dependencies);
                initialized = true;
            }
        }
        
        protected global::System.Web.Profile.DefaultProfile Profile {
            get {
                // The cast throws InvalidCastException if the context's profile is not a
                // DefaultProfile.
                return (global::System.Web.Profile.DefaultProfile)this.Context.Profile;
            }
        }
        
        protected global::ASP.global_asax ApplicationInstance {
            get {
                // The cast throws InvalidCastException if the running application instance is not
                // global_asax.
                return (global::ASP.global_asax)this.Context.ApplicationInstance;
            }
        }
        
        private global::System.Web.UI.HtmlControls.HtmlTitle BuildTitle() {
            return new global::System.Web.UI.HtmlControls.HtmlTitle();
        }
        
        private global::System.Web.UI.HtmlControls.HtmlHead BuildHead() {
            var head = new global::System.Web.UI.HtmlControls.HtmlHead("head");
            global::System.Web.UI.IParserAccessor parser = head;
            // The title is added first and carries no text, so it renders as an empty title
            // element before the style block.
            parser.AddParsedSubObject(BuildTitle());
            // The .postAction box has a negative z-index and a -15px top margin, so it tucks up
            // under the .baseSequence box above it, which has z-index 99 and a 2px bottom gap.
            parser.AddParsedSubObject(new global::System.Web.UI.LiteralControl("\r\n\r\n    <style type=\"text/css\">\r\n        .baseSequence, .postAction\r\n        {\r\n            background-color:white;\r\n            text-align:center;\r\n            width:300px;\r\n            height:30px;\r\n            margin:auto;\r\n            border: 1px solid black;\r\n            border-radius: 10px;\r\n            -moz-border-radius: 10px;\r\n            -webkit-border-radius: 10px;\r\n        }\r\n\r\n        .baseSequence\r\n        {\r\n            margin-bottom:2px;\r\n            z-index:99;\r\n        }\r\n\r\n        .postAction\r\n        {\r\n            z-index:-10;\r\n            height:40px;\r\n            position:relative;\r\n            background-color: green;\r\n            margin-top:-15px;\r\n        }\r\n\r\n        .preAction\r\n        {\r\n            z-index:-10;\r\n            height:40px;\r\n            background-color: yellow;\r\n            border-bottom: none;\r\n\r\n            -moz-border-radius-topleft: 10px;\r\n            -moz-border-radius-topright: 20px;\r\n            -webkit-border-top-left-radius: 10px;\r\n            -webkit-border-top-right-radius: 20px;\r\n            -moz-border-radius-bottomright: 30px;\r\n            -moz-border-radius-bottomleft: 0;\r\n            -webkit-border-bottom-right-radius: 30px;\r\n            -webkit-border-bottom-left-radius: 0;\r\n        }\r\n\r\n    </style>\r\n"));
            return head;
        }
        
        private global::System.Web.UI.WebControls.PlaceHolder BuildDebugFlowLayout() {
            var placeHolder = new global::System.Web.UI.WebControls.PlaceHolder();
            // The inherited member is assigned before the ID is set, so it points at the same
            // control that is added to the form.
            DebugFlowLayout = placeHolder;
            placeHolder.ID = "DebugFlowLayout";
            return placeHolder;
        }
        
        private global::System.Web.UI.HtmlControls.HtmlForm BuildForm() {
            var form = new global::System.Web.UI.HtmlControls.HtmlForm();
            form1 = form;
            form.ID = "form1";
            global::System.Web.UI.IParserAccessor parser = form;
            parser.AddParsedSubObject(new global::System.Web.UI.LiteralControl("\r\n    <div>\r\n        \r\n        "));
            // Children render in the order they are added, so the placeholder sits between the
            // opening and closing div literals.
            parser.AddParsedSubObject(BuildDebugFlowLayout());
            parser.AddParsedSubObject(new global::System.Web.UI.LiteralControl("\r\n\r\n    </div>\r\n    "));
            return form;
        }
        
        private void BuildControlTree(debug_debugflow_aspx page) {
            // Culture is initialized before any child control is created.
            this.InitializeCulture();
            global::System.Web.UI.IParserAccessor parser = page;
            parser.AddParsedSubObject(new global::System.Web.UI.LiteralControl("\r\n\r\n<!DOCTYPE html>\r\n\r\n<html>\r\n"));
            parser.AddParsedSubObject(BuildHead());
            parser.AddParsedSubObject(new global::System.Web.UI.LiteralControl("\r\n<body>\r\n    "));
            parser.AddParsedSubObject(BuildForm());
            parser.AddParsedSubObject(new global::System.Web.UI.LiteralControl("\r\n</body>\r\n</html>\r\n"));
        }
        
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            // The base initialization must run first, and the tree is then built onto this page
            // instance.
            BuildControlTree(this);
            base.AddWrappedFileDependencies(fileDependencies);
            // Turns on request validation, so reading form, query string or cookie values that
            // look like markup throws HttpRequestValidationException.
            base.Request.ValidateInput();
        }
        
        public override int GetTypeHashCode() {
            return -349155745;
        }
        
        public override void ProcessRequest(global::System.Web.HttpContext context) {
            base.ProcessRequest(context);
        }
    }
}
#pragma warning restore 1591
