/*
 * Serves ~/ExitSurvey.aspx on top of the survey engine's ExitSurvey page by building a fixed
 * control tree: a head holding a title and a stylesheet link, and a form holding one message div.
 * The page itself renders through a custom delegate. That delegate writes the doctype and an html
 * element whose lang and dir come from the current UI culture, then renders the head and form by
 * position. The title has its own delegate that copies the message div's text at render time, so
 * whatever the base class puts into MessageLabel also becomes the page title. Static fields cache
 * the file dependency across instances.
 */
namespace ASP {
    #line default
    #line hidden
    
    using System.Diagnostics;
    
    #line default
    #line hidden
    
    
    #line default
    #line hidden
    
    
    #line default
    #line hidden
    
    using System.Globalization;
    
    #line default
    #line hidden
    
    
    #line default
    #line hidden
    
    
    #line default
    #line hidden
    
    
    #line default
    #line hidden
    
    using System.Xml.XPath;
    
    #line default
    #line hidden
    
    
    #line default
    #line hidden
    
    using Torrira.SurveyEngine;
    
    #line default
    #line hidden
    using System.Web;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using System.Web.UI.HtmlControls;
    
    
    [global::System.Runtime.CompilerServices.CompilerGlobalScopeAttribute()]
    public class exitsurvey_aspx : global::Torrira.SurveyEngine.ExitSurvey, System.Web.SessionState.IRequiresSessionState, System.Web.IHttpHandler {
        
        /// <summary>
        /// Stays false until the first instance has computed the shared dependency list below.
        /// </summary>
        private static bool @__initialized;

        /// <summary>
        /// Wrapped dependency on ~/ExitSurvey.aspx. It is built once and reused by every later
        /// instance in FrameworkInitialize.
        /// </summary>
        private static object @__fileDependencies;

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public exitsurvey_aspx() {
            string[] dependencies;
            // Assigned per instance, outside the guard, because each page object needs its own
            // path.
            this.AppRelativeVirtualPath = "~/ExitSurvey.aspx";
            if ((global::ASP.exitsurvey_aspx.@__initialized == false)) {
                dependencies = new string[] {
                        "~/ExitSurvey.aspx"};
                global::ASP.exitsurvey_aspx.@__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                global::ASP.exitsurvey_aspx.@__initialized = true;
            }
        }
        
        protected System.Web.Profile.DefaultProfile Profile {
            get {
                return ((System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }
        
        #line default
        #line hidden
        
        /// <summary>
        /// Casts the running application object. The cast throws if it is not the site's
        /// global_asax type.
        /// </summary>
        protected global::ASP.global_asax ApplicationInstance {
            get {
                return ((global::ASP.global_asax)(this.Context.ApplicationInstance));
            }
        }
        
        #line default
        #line hidden
        
        /// <summary>
        /// Builds the page title. It gets no text here; its content is produced only by the render
        /// delegate.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.HtmlControls.HtmlTitle @__BuildControl__control3() {
            global::System.Web.UI.HtmlControls.HtmlTitle @__ctrl;

            #line default
            #line hidden
            @__ctrl = new global::System.Web.UI.HtmlControls.HtmlTitle();

            // The delegate replaces the title's normal child rendering. Only what
            // __Render__control3 writes appears between the title tags.
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__Render__control3));

            #line default
            #line hidden
            return @__ctrl;
        }
        
        private void @__Render__control3(System.Web.UI.HtmlTextWriter @__w, System.Web.UI.Control parameterContainer) {
            
            // Reads MessageLabel when rendering, not when building. The div is created later, in
            // the form, yet it is assigned by the time render runs, so the title shows the
            // message's final text.
            __w.Write(MessageLabel.InnerText);
            
            #line default
            #line hidden
        }
        
        /// <summary>
        /// Builds the stylesheet link placed second in the head.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.HtmlControls.HtmlLink @__BuildControl__control4() {
            global::System.Web.UI.HtmlControls.HtmlLink @__ctrl;

            #line default
            #line hidden
            @__ctrl = new global::System.Web.UI.HtmlControls.HtmlLink();

            // App-relative path. HtmlLink resolves the ~ against the application root when it
            // renders the href.
            @__ctrl.Href = "~/Styles/page.css";

            #line default
            #line hidden

            @__ctrl.Attributes["rel"] = "stylesheet";

            #line default
            #line hidden

            @__ctrl.Attributes["type"] = "text/css";

            #line default
            #line hidden
            return @__ctrl;
        }
        
        /// <summary>
        /// Builds the head. Its children keep the order they are added in: the title first, then
        /// the stylesheet link.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.HtmlControls.HtmlHead @__BuildControl__control2() {
            global::System.Web.UI.HtmlControls.HtmlHead @__ctrl;

            #line default
            #line hidden
            // The tag name is passed in explicitly. No ID is given, so the page keeps no field for
            // this head.
            @__ctrl = new global::System.Web.UI.HtmlControls.HtmlHead("head");

            #line default
            #line hidden
            global::System.Web.UI.HtmlControls.HtmlTitle @__ctrl1;
            // Added before the link, which makes it the head's first child.
            @__ctrl1 = this.@__BuildControl__control3();
            object @__parser = @__ctrl;
            ((System.Web.UI.IParserAccessor)(@__parser)).AddParsedSubObject(@__ctrl1);

            #line default
            #line hidden
            global::System.Web.UI.HtmlControls.HtmlLink @__ctrl2;
            @__ctrl2 = this.@__BuildControl__control4();
            ((System.Web.UI.IParserAccessor)(@__parser)).AddParsedSubObject(@__ctrl2);

            #line default
            #line hidden
            return @__ctrl;
        }
        
        /// <summary>
        /// Builds the div that shows the exit message. The base page gets it through MessageLabel,
        /// and the title delegate reads it as well.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.HtmlControls.HtmlGenericControl @__BuildControlMessageLabel() {
            global::System.Web.UI.HtmlControls.HtmlGenericControl @__ctrl;

            #line default
            #line hidden
            @__ctrl = new global::System.Web.UI.HtmlControls.HtmlGenericControl("div");

            // The member is assigned before ID and attributes are set. Any other code using
            // MessageLabel sees this same control object.
            this.MessageLabel = @__ctrl;

            #line default
            #line hidden

            @__ctrl.ID = "MessageLabel";

            #line default
            #line hidden

            // The pageSingleMessage class ties the div to the page stylesheet linked in the head.
            @__ctrl.Attributes["class"] = "pageSingleMessage";

            #line default
            #line hidden
            return @__ctrl;
        }
        
        /// <summary>
        /// Builds the form. Its children are a literal that opens the wrapping section div, the
        /// message div, and a literal that closes the section.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.HtmlControls.HtmlForm @__BuildControlform1() {
            global::System.Web.UI.HtmlControls.HtmlForm @__ctrl;

            #line default
            #line hidden
            @__ctrl = new global::System.Web.UI.HtmlControls.HtmlForm();

            this.form1 = @__ctrl;

            #line default
            #line hidden

            @__ctrl.ID = "form1";

            #line default
            #line hidden
            // The form renders its children normally, so these literals and the message div come
            // out in the order they are added.
            object @__parser = @__ctrl;
            ((System.Web.UI.IParserAccessor)(@__parser)).AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n            <div class=\"mainSection rounded-corners box-shadow single-content\">\r\n" +
                        "                "));

            #line default
            #line hidden
            global::System.Web.UI.HtmlControls.HtmlGenericControl @__ctrl1;
            @__ctrl1 = this.@__BuildControlMessageLabel();
            ((System.Web.UI.IParserAccessor)(@__parser)).AddParsedSubObject(@__ctrl1);

            #line default
            #line hidden
            ((System.Web.UI.IParserAccessor)(@__parser)).AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n            </div>\r\n        "));
            return @__ctrl;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlTree(global::ASP.exitsurvey_aspx @__ctrl) {
            
            #line default
            #line hidden

            // Culture setup runs before any control is built. The render delegate later reads the
            // thread's UI culture for lang and dir.
            this.InitializeCulture();
            #line default
            #line hidden
            // The head is added first, so it is the page's Controls[0]. The render delegate
            // depends on that index.
            global::System.Web.UI.HtmlControls.HtmlHead @__ctrl1;
            @__ctrl1 = this.@__BuildControl__control2();
            object @__parser = @__ctrl;
            ((System.Web.UI.IParserAccessor)(@__parser)).AddParsedSubObject(@__ctrl1);

            #line default
            #line hidden
            // The form is added second and becomes Controls[1]. If the two adds are reordered,
            // head and body change places in the output.
            global::System.Web.UI.HtmlControls.HtmlForm @__ctrl2;
            @__ctrl2 = this.@__BuildControlform1();
            ((System.Web.UI.IParserAccessor)(@__parser)).AddParsedSubObject(@__ctrl2);

            #line default
            #line hidden

            // With this delegate set, the page does not render its children in turn. Only what
            // __Render__control1 writes goes out.
            __ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__Render__control1));

            #line default
            #line hidden
        }
        
        /// <summary>
        /// Writes the outer document. The head and body content are placed by index into the page's
        /// child list.
        /// </summary>
        private void @__Render__control1(System.Web.UI.HtmlTextWriter @__w, System.Web.UI.Control parameterContainer) {
            @__w.Write("\r\n\r\n<!DOCTYPE html>\r\n\r\n<html lang=\'");
            
            // Culture name of the current thread, for example en-US, written as the html lang
            // attribute.
            __w.Write(System.Threading.Thread.CurrentThread.CurrentUICulture.Name);
            
            #line default
            #line hidden
            @__w.Write("\' dir=\'");
            
            // For a right-to-left culture such as ar-SA, IsRightToLeft is true and dir='rtl' is
            // written. For en-US it is false, giving 'ltr'.
            __w.Write(System.Threading.Thread.CurrentThread.CurrentUICulture.TextInfo.IsRightToLeft ? "rtl" : "ltr");
            
            #line default
            #line hidden
            @__w.Write("\'>\r\n    ");
            
            // Index 0 is the head added first in __BuildControlTree.
            parameterContainer.Controls[0].RenderControl(__w);
            
            #line default
            #line hidden
            @__w.Write("\r\n    <body>\r\n        ");
            
            // Index 1 is the form, rendered inside the body tags.
            parameterContainer.Controls[1].RenderControl(__w);
            
            #line default
            #line hidden
            @__w.Write("\r\n    </body>\r\n</html>\r\n");
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            this.@__BuildControlTree(this);
            this.AddWrappedFileDependencies(global::ASP.exitsurvey_aspx.@__fileDependencies);
            // Validation runs lazily, on first read of the Form, QueryString or Cookies
            // collections.
            this.Request.ValidateInput();
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override int GetTypeHashCode() {
            // Fixed value the page framework uses as this page type's hash code.
            return -1883166058;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override void ProcessRequest(global::System.Web.HttpContext context) {
            // Forwards to the base page. Its lifecycle calls FrameworkInitialize before the page's
            // events run.
            base.ProcessRequest(context);
        }
    }
}
