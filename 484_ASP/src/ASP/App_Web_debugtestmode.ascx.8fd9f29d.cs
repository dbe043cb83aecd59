/*
 * Builds the child controls of a debugging user control and exposes two typed views of the request
 * context. FrameworkInitialize hands the control to __BuildControlTree, which adds two containers
 * in a fixed order. The first is a "go to" div holding a label and a question dropdown; the second
 * is a div of three link buttons. Each builder creates one control and stores it in a member of
 * DebugTestMode, the base class, before configuring it. Each builder also attaches that member's
 * handler, so the base class's handlers can reach the controls on later postbacks.
 */
namespace ASP {
    
    using System;
    
    
    public class debuggers_debugtestmode_ascx : Torrira.SurveyEngine.Debuggers.DebugTestMode {
        
        private static bool @__initialized;
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public debuggers_debugtestmode_ascx() {
            // The app-relative path of the markup file lets the control resolve relative URLs
            // against the Debuggers folder rather than the page's folder.
            this.AppRelativeVirtualPath = "~/Debuggers/DebugTestMode.ascx";
            if ((global::ASP.debuggers_debugtestmode_ascx.@__initialized == false)) {
                global::ASP.debuggers_debugtestmode_ascx.@__initialized = true;
            }
        }
        
        /// <summary>
        /// Casts the request's profile; if the configured profile is not a DefaultProfile, the cast
        /// throws InvalidCastException on access.
        /// </summary>
        protected System.Web.Profile.DefaultProfile Profile {
            get {
                return ((System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }
        
        /// <summary>
        /// Casts the running application object to global_asax; an application of another type
        /// makes this throw on access.
        /// </summary>
        protected global_asax ApplicationInstance {
            get {
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.WebControls.Label @__BuildControlLabel_GoTo() {
            System.Web.UI.WebControls.Label @__ctrl;
            @__ctrl = new System.Web.UI.WebControls.Label();
            // The inherited member is set before any further setup, so it holds this instance even
            // if a later step throws.
            this.Label_GoTo = @__ctrl;
            // The stylesheet-theme skin is applied first, so the ID and any properties set below
            // take precedence over skin values.
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "Label_GoTo";
            return @__ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.WebControls.DropDownList @__BuildControlDropDownList_QuestionSelection() {
            System.Web.UI.WebControls.DropDownList @__ctrl;
            @__ctrl = new System.Web.UI.WebControls.DropDownList();
            this.DropDownList_QuestionSelection = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "DropDownList_QuestionSelection";
            // With AutoPostBack, a new selection posts the form at once and raises
            // SelectedIndexChanged on the server, with no separate submit button.
            @__ctrl.AutoPostBack = true;
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("data-enhance", "false");
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("data-role", "none");
            
            // Removing the handler before adding it leaves exactly one subscription, so the
            // handler cannot fire twice even if the builder ran again on the same instance.
            @__ctrl.SelectedIndexChanged -= new System.EventHandler(this.DropDownList_QuestionSelection_SelectedIndexChanged);
            @__ctrl.SelectedIndexChanged += new System.EventHandler(this.DropDownList_QuestionSelection_SelectedIndexChanged);
            
            return @__ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.HtmlControls.HtmlGenericControl @__BuildControlDivGoTo() {
            System.Web.UI.HtmlControls.HtmlGenericControl @__ctrl;
            @__ctrl = new System.Web.UI.HtmlControls.HtmlGenericControl("div");
            this.DivGoTo = @__ctrl;
            @__ctrl.ID = "DivGoTo";
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("class", "debugger-goto");
            // Children are appended through the parser interface in markup order, and they render
            // in that same order.
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n    "));
            
            System.Web.UI.WebControls.Label @__ctrl1;
            @__ctrl1 = this.@__BuildControlLabel_GoTo();
            @__parser.AddParsedSubObject(@__ctrl1);
            
            // This literal renders a colon between the label text and the dropdown, e.g. "Go to :
            // [list]".
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl(" :\r\n    "));
            
            System.Web.UI.WebControls.DropDownList @__ctrl2;
            @__ctrl2 = this.@__BuildControlDropDownList_QuestionSelection();
            @__parser.AddParsedSubObject(@__ctrl2);
            
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n"));
            
            return @__ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.WebControls.LinkButton @__BuildControlTestLabel() {
            System.Web.UI.WebControls.LinkButton @__ctrl;
            @__ctrl = new System.Web.UI.WebControls.LinkButton();
            this.TestLabel = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "TestLabel";
            @__ctrl.Text = "Preview";
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("<span class=\"icon-test\"></span>"));
            
            // The same remove-then-add pattern keeps a single Click subscription to
            // TestLabel_Click.
            @__ctrl.Click -= new System.EventHandler(this.TestLabel_Click);
            @__ctrl.Click += new System.EventHandler(this.TestLabel_Click);
            
            return @__ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.WebControls.LinkButton @__BuildControlMobileLabel() {
            System.Web.UI.WebControls.LinkButton @__ctrl;
            @__ctrl = new System.Web.UI.WebControls.LinkButton();
            this.MobileLabel = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "MobileLabel";
            @__ctrl.Text = "Mobile";
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("<span class=\"icon-mobile\"></span>"));
            
            @__ctrl.Click -= new System.EventHandler(this.MobileLabel_Click);
            @__ctrl.Click += new System.EventHandler(this.MobileLabel_Click);
            
            return @__ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.WebControls.LinkButton @__BuildControlDebugLabel() {
            System.Web.UI.WebControls.LinkButton @__ctrl;
            @__ctrl = new System.Web.UI.WebControls.LinkButton();
            this.DebugLabel = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "DebugLabel";
            @__ctrl.Text = "Debug";
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("<span class=\"icon-debug\"></span>"));
            
            @__ctrl.Click -= new System.EventHandler(this.DebugLabel_Click);
            @__ctrl.Click += new System.EventHandler(this.DebugLabel_Click);
            
            return @__ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.HtmlControls.HtmlGenericControl @__BuildControlModeLinks() {
            System.Web.UI.HtmlControls.HtmlGenericControl @__ctrl;
            @__ctrl = new System.Web.UI.HtmlControls.HtmlGenericControl("div");
            this.ModeLinks = @__ctrl;
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("class", "debug-mode-switcher");
            @__ctrl.ID = "ModeLinks";
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n    "));
            
            System.Web.UI.WebControls.LinkButton @__ctrl1;
            @__ctrl1 = this.@__BuildControlTestLabel();
            @__parser.AddParsedSubObject(@__ctrl1);
            
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n    "));
            
            System.Web.UI.WebControls.LinkButton @__ctrl2;
            @__ctrl2 = this.@__BuildControlMobileLabel();
            @__parser.AddParsedSubObject(@__ctrl2);
            
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n    "));
            
            System.Web.UI.WebControls.LinkButton @__ctrl3;
            @__ctrl3 = this.@__BuildControlDebugLabel();
            @__parser.AddParsedSubObject(@__ctrl3);
            
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n"));
            
            return @__ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlTree(global::ASP.debuggers_debugtestmode_ascx @__ctrl) {
            // View state is switched on for the whole user control, so child state such as the
            // dropdown's items can persist across postbacks.
            @__ctrl.EnableViewState = true;
            System.Web.UI.HtmlControls.HtmlGenericControl @__ctrl1;
            @__ctrl1 = this.@__BuildControlDivGoTo();
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser.AddParsedSubObject(@__ctrl1);
            
            // A blank-line literal separates the "go to" div from the mode switcher in the
            // rendered HTML.
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n\r\n"));
            
            System.Web.UI.HtmlControls.HtmlGenericControl @__ctrl2;
            @__ctrl2 = this.@__BuildControlModeLinks();
            @__parser.AddParsedSubObject(@__ctrl2);
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override void FrameworkInitialize() {
            // The base initialization runs first, and only then is the child tree built, so the
            // inherited members are populated before any postback handler reads them.
            base.FrameworkInitialize();
            this.@__BuildControlTree(this);
        }
    }
}
