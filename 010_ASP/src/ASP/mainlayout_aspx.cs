/*
 * Serves ~/MainLayout.aspx with the same setup as the frame layout. The constructor fills the
 * static resource and two file dependencies on the first construction only. FrameworkInitialize
 * then sets the resource pointer, builds the tree and adds the dependencies. Apart from the head,
 * the whole document here is a doctype literal plus one literal read from the string resource. The
 * head renders a title, two stylesheet links and script tags, of which Logger.js and Dialog.js
 * carry the application version.
 */
namespace ASP {
    using System.Web.SessionState;
    using System.Web;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    
    
    /// <summary>
    /// IRequiresSessionState gives this handler read-write session state for the request.
    /// </summary>
    public class mainlayout_aspx : Torrira.Agent.MainLayout, IRequiresSessionState, IHttpHandler {
        
        /// <summary>
        /// Guards the one-time fill of the two statics below; later instances skip it.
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
        public mainlayout_aspx() {
            string[] dependencies;
            ((System.Web.UI.TemplateControl)(this)).AppRelativeVirtualPath = "~/MainLayout.aspx";
            // Only the first instance reads the resource and builds the dependency list, and the
            // flag is set only after both are stored.
            if ((global::ASP.mainlayout_aspx.@__initialized == false)) {
                global::ASP.mainlayout_aspx.@__stringResource = this.ReadStringResource();
                dependencies = new string[2];
                dependencies[0] = "~/MainLayout.aspx";
                dependencies[1] = "~/TopWithoutNav.ascx";
                global::ASP.mainlayout_aspx.@__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                global::ASP.mainlayout_aspx.@__initialized = true;
            }
        }
        
        /// <summary>
        /// Title element whose single literal child is the fixed title text.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.HtmlControls.HtmlTitle @__BuildControl__control2() {
            System.Web.UI.HtmlControls.HtmlTitle @__ctrl;
            @__ctrl = new System.Web.UI.HtmlControls.HtmlTitle();
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("Torrira Agent"));
            return @__ctrl;
        }
        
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
        /// Adds the title, the MainLayout.css link and the modal.css link in that order, matching
        /// indexes 0 to 2 used by __RenderHead1. The render delegate takes over writing the head's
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
        /// Renders the three head children by index, then writes script tags for jQuery, Logger.js
        /// and Dialog.js. Only the last two get the GetApplicationVersion value as their v
        /// parameter.
        /// </summary>
        private void @__RenderHead1(System.Web.UI.HtmlTextWriter @__w, System.Web.UI.Control parameterContainer) {
            parameterContainer.Controls[0].RenderControl(@__w);
            parameterContainer.Controls[1].RenderControl(@__w);
            parameterContainer.Controls[2].RenderControl(@__w);
            @__w.Write("\r\n    <script src=\"js/jquery-1.7.1.min.js\" language=\"javascript\" type=\"text/javascrip" +
                    "t\"></script>\r\n    <script src=\"js/Logger.js?v=");
            @__w.Write(this.GetApplicationVersion());
            @__w.Write("\" language=\"javascript\" type=\"text/javascript\"></script>\r\n    <script src=\"js/D" +
                    "ialog.js?v=");
            @__w.Write(this.GetApplicationVersion());
            // The remaining head markup is copied from a slice of the shared string resource.
            this.WriteUTF8ResourceString(@__w, 0, 971, true);
        }
        
        /// <summary>
        /// Outside the head, no server control is created, so page code can reach only Head1
        /// through a field.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private void @__BuildControlTree(mainlayout_aspx @__ctrl) {
            @__ctrl.EnableViewState = false;
            this.InitializeCulture();
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n<!DOCTYPE html PUBLIC \"-//W3C//DTD XHTML 1.0 Transitional//EN\" \"http://www.w3" +
                        ".org/TR/xhtml1/DTD/xhtml1-transitional.dtd\">\r\n\r\n<html xmlns=\"http://www.w3.org" +
                        "/1999/xhtml\" >\r\n"));
            System.Web.UI.HtmlControls.HtmlHead @__ctrl2 = this.@__BuildControlHead1();
            @__parser.AddParsedSubObject(@__ctrl2);
            // The rest of the document is a single literal backed by the string resource. It can
            // be created here only because FrameworkInitialize sets the resource pointer before
            // calling this method.
            @__parser.AddParsedSubObject(this.CreateResourceBasedLiteralControl(971, 824, true));
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            this.SetStringResourcePointer(global::ASP.mainlayout_aspx.@__stringResource, 0);
            this.@__BuildControlTree(this);
            this.AddWrappedFileDependencies(global::ASP.mainlayout_aspx.@__fileDependencies);
            // Turns on request validation for later reads of form, query string and cookie values.
            this.Request.ValidateInput();
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        public override int GetTypeHashCode() {
            return -904257027;
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        public override void ProcessRequest(System.Web.HttpContext context) {
            base.ProcessRequest(context);
        }
    }
}
#pragma warning restore 1591
