/*
 * Builds the demo login page and holds creators for page and master page types. The page is fixed
 * HTML markup around a form that holds a PIN text box and a submit button. When the framework
 * initializes a demologin_aspx instance, FrameworkInitialize builds the control tree from the top
 * down. Each builder method creates one control, stores it in the matching field of the base page
 * and adds its children in markup order. The first instance constructed caches the page's file
 * dependencies in static fields, and later instances reuse them. The base page's
 * Button_Submit_Click handles the button's clicks.
 */
namespace __ASP {
    using System;
    using System.Web;
    using System.Web.Caching;
    using System.Web.Profile;
    using System.Web.Security;
    using System.Web.SessionState;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    
    
    /// <summary>
    /// Holds one private static creator per page or master page type, each returning a new instance
    /// typed as object; the private constructor stops the class itself from being instantiated.
    /// </summary>
    internal class FastObjectFactory_app_web_iaj4kalo {
        
        private FastObjectFactory_app_web_iaj4kalo() {
        }
        
        private static object Create_ASP_session_aspx() {
            return new ASP.session_aspx();
        }
        
        private static object Create_ASP_mobiletemplate_master() {
            return new ASP.mobiletemplate_master();
        }
        
        private static object Create_ASP_error_aspx() {
            return new ASP.error_aspx();
        }
        
        private static object Create_ASP_invalidaccess_aspx() {
            return new ASP.invalidaccess_aspx();
        }
        
        private static object Create_ASP_login_aspx() {
            return new ASP.login_aspx();
        }
        
        private static object Create_ASP_printtemplate_master() {
            return new ASP.printtemplate_master();
        }
        
        private static object Create_ASP_standardtemplate_master() {
            return new ASP.standardtemplate_master();
        }
        
        private static object Create_ASP_demologin_aspx() {
            return new ASP.demologin_aspx();
        }
        
        private static object Create_ASP_fileuploaderror_aspx() {
            return new ASP.fileuploaderror_aspx();
        }
        
        private static object Create_ASP_loading_aspx() {
            return new ASP.loading_aspx();
        }
        
        private static object Create_ASP_version_aspx() {
            return new ASP.version_aspx();
        }
        
        private static object Create_ASP_exitsurvey_aspx() {
            return new ASP.exitsurvey_aspx();
        }
        
        private static object Create_ASP_projecterror_aspx() {
            return new ASP.projecterror_aspx();
        }
        
        private static object Create_ASP_eval_aspx() {
            return new ASP.eval_aspx();
        }
    }
}
namespace ASP {
    using System;
    using System.Web;
    using System.Web.Caching;
    using System.Web.Profile;
    using System.Web.Security;
    using System.Web.SessionState;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    
    
    [System.Runtime.CompilerServices.CompilerGlobalScopeAttribute()]
    public class demologin_aspx : Torrira.SurveyEngine.DemoLogin, System.Web.SessionState.IRequiresSessionState, System.Web.IHttpHandler {
        
        /// <summary>
        /// Stays false until the constructor has filled __fileDependencies, and while it is false
        /// each new instance rebuilds and stores the dependency list.
        /// </summary>
        private static bool @__initialized;
        
        private static object @__fileDependencies;
        
        [System.Diagnostics.DebuggerNonUserCode()]
        public demologin_aspx() {
            string[] dependencies;
            // Identifies this page instance as ~/DemoLogin.aspx within the application.
            this.AppRelativeVirtualPath = "~/DemoLogin.aspx";
            // On the first construction this builds a one-entry array, wraps it and caches the
            // result, then sets the flag so later constructions skip this block.
            if ((demologin_aspx.@__initialized == false)) {
                dependencies = new string [1];
                dependencies[0] = "~/DemoLogin.aspx";
                demologin_aspx.@__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                demologin_aspx.@__initialized = true;
            }
        }
        
        protected System.Web.Profile.DefaultProfile Profile {
            get {
                // Casts the context's profile, so a profile object of any other type throws
                // InvalidCastException here.
                return ((System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }
        
        protected global_asax ApplicationInstance {
            get {
                // Casts the running application object, so an application instance that is not
                // global_asax throws InvalidCastException.
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.HtmlControls.HtmlTitle @__BuildControl__control3() {
            System.Web.UI.HtmlControls.HtmlTitle @__ctrl;
            @__ctrl = new System.Web.UI.HtmlControls.HtmlTitle();
            return @__ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.HtmlControls.HtmlHead @__BuildControl__control2() {
            System.Web.UI.HtmlControls.HtmlHead @__ctrl;
            // The constructor argument is the tag name that is rendered, and the title from
            // control3 becomes the head's only child.
            @__ctrl = new System.Web.UI.HtmlControls.HtmlHead("head");
            System.Web.UI.HtmlControls.HtmlTitle @__ctrl1;
            @__ctrl1 = this.@__BuildControl__control3();
            System.Web.UI.IParserAccessor @__parser;
            @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser.AddParsedSubObject(@__ctrl1);
            return @__ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.WebControls.TextBox @__BuildControlTextBox_PIN() {
            System.Web.UI.WebControls.TextBox @__ctrl;
            @__ctrl = new System.Web.UI.WebControls.TextBox();
            this.TextBox_PIN = @__ctrl;
            // Applies the theme's stylesheet skin to the text box before its ID is assigned.
            @__ctrl.ApplyStyleSheetSkin(this);
            @__ctrl.ID = "TextBox_PIN";
            return @__ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.WebControls.Button @__BuildControlButton_Submit() {
            System.Web.UI.WebControls.Button @__ctrl;
            @__ctrl = new System.Web.UI.WebControls.Button();
            this.Button_Submit = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this);
            @__ctrl.ID = "Button_Submit";
            // Removing the handler before adding it leaves exactly one Button_Submit_Click
            // subscription on this button.
            @__ctrl.Click -= new System.EventHandler(this.Button_Submit_Click);
            @__ctrl.Click += new System.EventHandler(this.Button_Submit_Click);
            return @__ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.HtmlControls.HtmlForm @__BuildControlform1() {
            System.Web.UI.HtmlControls.HtmlForm @__ctrl;
            @__ctrl = new System.Web.UI.HtmlControls.HtmlForm();
            this.form1 = @__ctrl;
            @__ctrl.ID = "form1";
            System.Web.UI.IParserAccessor @__parser;
            @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            // Children are added, and later rendered, in markup order: the opening div, the PIN
            // box, spacing, the button and then the closing div.
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n        <div>\r\n            "));
            System.Web.UI.WebControls.TextBox @__ctrl1;
            @__ctrl1 = this.@__BuildControlTextBox_PIN();
            @__parser.AddParsedSubObject(@__ctrl1);
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n            "));
            System.Web.UI.WebControls.Button @__ctrl2;
            @__ctrl2 = this.@__BuildControlButton_Submit();
            @__parser.AddParsedSubObject(@__ctrl2);
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n        </div>\r\n    "));
            return @__ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        private void @__BuildControlTree(demologin_aspx @__ctrl) {
            // Sets the culture before any control is created, so that anything built afterwards
            // uses it.
            this.InitializeCulture();
            System.Web.UI.IParserAccessor @__parser;
            @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            // Adds the page's top-level children in order: the doctype and opening html, the head,
            // the opening body, the form and then the closing tags.
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n\r\n<!DOCTYPE html>\r\n\r\n<html>\r\n"));
            System.Web.UI.HtmlControls.HtmlHead @__ctrl1;
            @__ctrl1 = this.@__BuildControl__control2();
            @__parser.AddParsedSubObject(@__ctrl1);
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n<body>\r\n    "));
            System.Web.UI.HtmlControls.HtmlForm @__ctrl2;
            @__ctrl2 = this.@__BuildControlform1();
            @__parser.AddParsedSubObject(@__ctrl2);
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n</body>\r\n</html>\r\n"));
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            this.@__BuildControlTree(this);
            // Registers the dependency list that the constructor cached in the static field with
            // this instance.
            this.AddWrappedFileDependencies(demologin_aspx.@__fileDependencies);
            // Turns on request validation, so posted values such as the PIN are checked for
            // potentially dangerous content when they are read.
            this.Request.ValidateInput();
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        public override int GetTypeHashCode() {
            // Returns a fixed value, so every instance of this page type reports the same type
            // hash.
            return -1403836123;
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        public override void ProcessRequest(System.Web.HttpContext context) {
            // Hands the request to the base handler, and the IRequiresSessionState marker on the
            // class gives the request read-write session access.
            base.ProcessRequest(context);
        }
    }
}
