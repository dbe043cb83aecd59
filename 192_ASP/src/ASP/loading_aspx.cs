/*
 * Serves ~/Loading.aspx on top of the survey engine's Loading page. It shows a message box with a
 * loading icon, a localized heading and the message text, while a script in the head sends the
 * browser to surveyUrl after five seconds. The head and form each render through their own
 * delegates. These write markup directly and read the surveyUrl and message members only at render
 * time, so the base class must set them before rendering. Literal controls placed around the head
 * and form supply the doctype, html and body tags, and the page renders its children in order. A
 * web font stylesheet is added only when the application runs in SaaS mode.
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
    
    
    /// <summary>
    /// Unlike the other pages shown, this class does not itself list IRequiresSessionState among
    /// its interfaces.
    /// </summary>
    [global::System.Runtime.CompilerServices.CompilerGlobalScopeAttribute()]
    public class loading_aspx : global::Torrira.SurveyEngine.Loading, System.Web.IHttpHandler {
        
        /// <summary>
        /// Guard for the one-time dependency setup. It becomes true after the first instance is
        /// constructed.
        /// </summary>
        private static bool @__initialized;

        /// <summary>
        /// Wrapped dependency on ~/Loading.aspx, shared by all instances.
        /// </summary>
        private static object @__fileDependencies;

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public loading_aspx() {
            string[] dependencies;
            // Set on each instance regardless of the static guard.
            this.AppRelativeVirtualPath = "~/Loading.aspx";
            if ((global::ASP.loading_aspx.@__initialized == false)) {
                dependencies = new string[] {
                        "~/Loading.aspx"};
                global::ASP.loading_aspx.@__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                global::ASP.loading_aspx.@__initialized = true;
            }
        }
        
        protected System.Web.Profile.DefaultProfile Profile {
            get {
                return ((System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }
        
        #line default
        #line hidden
        
        protected global::ASP.global_asax ApplicationInstance {
            get {
                return ((global::ASP.global_asax)(this.Context.ApplicationInstance));
            }
        }
        
        #line default
        #line hidden
        
        /// <summary>
        /// Builds an empty title, the head's first child.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.HtmlControls.HtmlTitle @__BuildControl__control2() {
            global::System.Web.UI.HtmlControls.HtmlTitle @__ctrl;

            #line default
            #line hidden
            @__ctrl = new global::System.Web.UI.HtmlControls.HtmlTitle();
            return @__ctrl;
        }
        
        /// <summary>
        /// Builds the stylesheet link, the head's second child.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.HtmlControls.HtmlLink @__BuildControl__control3() {
            global::System.Web.UI.HtmlControls.HtmlLink @__ctrl;

            #line default
            #line hidden
            @__ctrl = new global::System.Web.UI.HtmlControls.HtmlLink();

            // App-relative path that HtmlLink resolves to a client URL when it renders.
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
        /// Builds the head with ID Head1. The delegate attached at the end decides its content, not
        /// the normal child rendering.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.HtmlControls.HtmlHead @__BuildControlHead1() {
            global::System.Web.UI.HtmlControls.HtmlHead @__ctrl;

            #line default
            #line hidden
            @__ctrl = new global::System.Web.UI.HtmlControls.HtmlHead("head");

            // Assigned before ID is set, so the Head1 member refers to this exact control.
            this.Head1 = @__ctrl;

            #line default
            #line hidden

            @__ctrl.ID = "Head1";

            #line default
            #line hidden
            object @__parser = @__ctrl;
            global::System.Web.UI.HtmlControls.HtmlTitle @__ctrl1;
            @__ctrl1 = this.@__BuildControl__control2();
            ((System.Web.UI.IParserAccessor)(@__parser)).AddParsedSubObject(@__ctrl1);

            #line default
            #line hidden
            global::System.Web.UI.HtmlControls.HtmlLink @__ctrl2;
            @__ctrl2 = this.@__BuildControl__control3();
            ((System.Web.UI.IParserAccessor)(@__parser)).AddParsedSubObject(@__ctrl2);

            #line default
            #line hidden

            // With this delegate set, the title and link render only where __RenderHead1 calls
            // RenderControl on them.
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__RenderHead1));

            #line default
            #line hidden
            return @__ctrl;
        }
        
        /// <summary>
        /// Writes the redirect script first, then the title and link by index, then the optional
        /// font link.
        /// </summary>
        private void @__RenderHead1(System.Web.UI.HtmlTextWriter @__w, System.Web.UI.Control parameterContainer) {
            // doPoll calls location.replace, which loads the target without adding a history
            // entry.
            @__w.Write("\r\n        <script>\r\n            function doPoll() {\r\n\r\n                window.loca" +
                    "tion.replace(\"");
            
            // surveyUrl is read at render time and written straight into the script's string
            // literal.
            __w.Write(surveyUrl);
            
            #line default
            #line hidden
            // The first call runs 5000 ms (five seconds) after the page loads. If the page is
            // still open when doPoll runs, it schedules itself again five seconds later.
            @__w.Write("\");\r\n                setTimeout(doPoll, 5000);\r\n            }\r\n            setTimeout" +
                    "(doPoll, 5000);\r\n        </script>\r\n        ");
            
            // Index 0 is the title added first in __BuildControlHead1.
            parameterContainer.Controls[0].RenderControl(__w);
            
            #line default
            #line hidden
            
            // Index 1 is the stylesheet link.
            parameterContainer.Controls[1].RenderControl(__w);

            	
            #line default
            #line hidden
            
            // The extra font stylesheet is added only when the application configuration's IsSaaS
            // flag is true.
            if (Evsano.Framework.Configuration.ConfigManager.ApplicationConfig.IsSaaS)
            {

            #line default
            #line hidden
            
            // This is written through the page's Response rather than the render writer __w.
            this.Response.Write("<link href='https://fonts.googleapis.com/css?family=Open+Sans:400,700' rel" +
                        "='stylesheet' type='text/css' />");

            #line default
            #line hidden
            
            }

            #line default
            #line hidden
        }
        
        /// <summary>
        /// Builds the form. No children are added to it; its inner markup comes entirely from
        /// __Renderform1.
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

            // The delegate replaces the form's child rendering. The form element itself is still
            // rendered around this output by HtmlForm.
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__Renderform1));

            #line default
            #line hidden
            return @__ctrl;
        }
        
        private void @__Renderform1(System.Web.UI.HtmlTextWriter @__w, System.Web.UI.Control parameterContainer) {
            // The image source is relative to the page's own URL, not app-relative, so it is not
            // resolved by the framework.
            @__w.Write("\r\n\r\n            <div class=\"messageBox rounded-corners box-shadow\">\r\n               " +
                    " <div class=\"title rounded-corners-top\">\r\n                    <div class=\"content" +
                    "\"><img src=\"../Images/Icons/DataTables/ico_gen_loading.gif\" /> ");
            
            // Localized heading taken from the Labels resources, which follow the current UI
            // culture.
            __w.Write(Torrira.SurveyEngine.Web.Resources.Labels.SurveyAccess);
            
            #line default
            #line hidden
            @__w.Write("</div>\r\n                </div>\r\n                <div class=\"content error\">\r\n   " +
                    "                ");
            
            // The base page's message text goes inside the error content div. An empty message
            // leaves the div empty.
            __w.Write(message);
            
            #line default
            #line hidden
            @__w.Write("\r\n                </div>\r\n            </div>\r\n         \r\n\r\n        ");
        }
        
        /// <summary>
        /// Builds the page's child list in output order: literal, Head1, literal, form1, literal.
        /// No page-level render delegate is set, so they render in that sequence.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlTree(global::ASP.loading_aspx @__ctrl) {
            
            #line default
            #line hidden

            // Culture is set up before the controls that read localized resources at render time.
            this.InitializeCulture();
            #line default
            #line hidden
            // This literal opens the document. The html tag has no lang or dir attribute here.
            object @__parser = @__ctrl;
            ((System.Web.UI.IParserAccessor)(@__parser)).AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n\r\n<!DOCTYPE html>\r\n\r\n<html>\r\n    "));

            global::System.Web.UI.HtmlControls.HtmlHead @__ctrl1;

            #line default
            #line hidden
            // Head1 becomes the page's second child, after the opening literal.
            @__ctrl1 = this.@__BuildControlHead1();

            #line default
            #line hidden
            ((System.Web.UI.IParserAccessor)(@__parser)).AddParsedSubObject(@__ctrl1);
            ((System.Web.UI.IParserAccessor)(@__parser)).AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n    <body>\r\n        "));

            global::System.Web.UI.HtmlControls.HtmlForm @__ctrl2;

            #line default
            #line hidden
            // form1 sits between the literals that open and close the body.
            @__ctrl2 = this.@__BuildControlform1();

            #line default
            #line hidden
            ((System.Web.UI.IParserAccessor)(@__parser)).AddParsedSubObject(@__ctrl2);
            ((System.Web.UI.IParserAccessor)(@__parser)).AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n    </body>\r\n</html>\r\n"));
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override void FrameworkInitialize() {
            // Base setup runs before the tree is built. The dependency is registered afterwards.
            base.FrameworkInitialize();
            this.@__BuildControlTree(this);
            this.AddWrappedFileDependencies(global::ASP.loading_aspx.@__fileDependencies);
            // Request collections are validated when first read, not at this call.
            this.Request.ValidateInput();
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override int GetTypeHashCode() {
            // Fixed value the page framework uses as this page type's hash code.
            return 76869823;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override void ProcessRequest(global::System.Web.HttpContext context) {
            // Forwards to the base page, whose lifecycle runs FrameworkInitialize first.
            base.ProcessRequest(context);
        }
    }
}
