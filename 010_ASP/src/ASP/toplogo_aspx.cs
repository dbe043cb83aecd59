/*
 * Serves ~/TopLogo.aspx, the page that the frame layout loads into its top frame. It uses the same
 * one-time static caching of the string resource and dependencies, and the same
 * FrameworkInitialize order, as the other layout pages. Its title is empty, and almost all of its
 * head and body markup is copied from string resource slices. The application version is written
 * between two of the head slices.
 */
namespace ASP {
    using System.Web.SessionState;
    using System.Web;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    
    
    /// <summary>
    /// IRequiresSessionState gives this handler read-write session state for the request.
    /// </summary>
    public class toplogo_aspx : Torrira.Agent.TopLogo, IRequiresSessionState, IHttpHandler {
        
        /// <summary>
        /// Guards the one-time fill of the two statics below.
        /// </summary>
        private static bool @__initialized;
        
        private static object @__stringResource;
        
        private static object @__fileDependencies;
        
        protected System.Web.Profile.DefaultProfile Profile {
            get {
                return ((System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }
        
        protected global_asax ApplicationInstance {
            get {
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        public toplogo_aspx() {
            string[] dependencies;
            ((System.Web.UI.TemplateControl)(this)).AppRelativeVirtualPath = "~/TopLogo.aspx";
            // Only the first instance loads the resource and dependency list; the flag is set
            // last.
            if ((global::ASP.toplogo_aspx.@__initialized == false)) {
                global::ASP.toplogo_aspx.@__stringResource = this.ReadStringResource();
                dependencies = new string[2];
                dependencies[0] = "~/TopLogo.aspx";
                dependencies[1] = "~/TopWithoutNav.ascx";
                global::ASP.toplogo_aspx.@__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                global::ASP.toplogo_aspx.@__initialized = true;
            }
        }
        
        /// <summary>
        /// Title element with no children, so it renders as an empty title.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.HtmlControls.HtmlTitle @__BuildControl__control2() {
            System.Web.UI.HtmlControls.HtmlTitle @__ctrl;
            @__ctrl = new System.Web.UI.HtmlControls.HtmlTitle();
            return @__ctrl;
        }
        
        /// <summary>
        /// Only the title is added, so __RenderHead1 can rely on index 0 and nothing more.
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
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__RenderHead1));
            return @__ctrl;
        }
        
        /// <summary>
        /// Writes the title, a resource slice, the GetApplicationVersion value and a second slice.
        /// The version is written between the two slices, so all three must stay in this order.
        /// </summary>
        private void @__RenderHead1(System.Web.UI.HtmlTextWriter @__w, System.Web.UI.Control parameterContainer) {
            parameterContainer.Controls[0].RenderControl(@__w);
            this.WriteUTF8ResourceString(@__w, 3935, 457, true);
            @__w.Write(this.GetApplicationVersion());
            this.WriteUTF8ResourceString(@__w, 4392, 692, true);
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        private void @__BuildControlTree(toplogo_aspx @__ctrl) {
            @__ctrl.EnableViewState = false;
            this.InitializeCulture();
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n<!DOCTYPE html PUBLIC \"-//W3C//DTD XHTML 1.0 Transitional//EN\" \"http://www.w3" +
                        ".org/TR/xhtml1/DTD/xhtml1-transitional.dtd\">\r\n\r\n<html xmlns=\"http://www.w3.org" +
                        "/1999/xhtml\" >\r\n"));
            System.Web.UI.HtmlControls.HtmlHead @__ctrl2 = this.@__BuildControlHead1();
            @__parser.AddParsedSubObject(@__ctrl2);
            // The rest of the document is one literal backed by the string resource, which needs
            // the pointer that FrameworkInitialize sets before this call.
            @__parser.AddParsedSubObject(this.CreateResourceBasedLiteralControl(5084, 602, true));
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            this.SetStringResourcePointer(global::ASP.toplogo_aspx.@__stringResource, 0);
            this.@__BuildControlTree(this);
            this.AddWrappedFileDependencies(global::ASP.toplogo_aspx.@__fileDependencies);
            // Turns on request validation for later reads of form, query string and cookie values.
            this.Request.ValidateInput();
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        public override int GetTypeHashCode() {
            return 1238305174;
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        public override void ProcessRequest(System.Web.HttpContext context) {
            base.ProcessRequest(context);
        }
    }
}
#pragma warning restore 1591
