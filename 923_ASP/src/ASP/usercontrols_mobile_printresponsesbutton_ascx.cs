/*
 * Builds the mobile print-responses button. The output is a div with the
 * printResponsesButtonContainer class, wrapping a Button whose click posts back to the inherited
 * PrintResponses_Button_Click handler. FrameworkInitialize calls __BuildControlTree, which builds
 * the container through __BuildControlPrintResponsesButtonContainer, which in turn builds the
 * button. As a result, PrintResponsesButtonContainer and PrintResponses_Button are set on the
 * inherited members during tree construction. A client-side script sends that postback's response
 * to a new browser window and then restores the form's normal target.
 */
namespace ASP {
    
    
    /// <summary>
    /// usercontrols_mobile_printresponsesbutton_ascx class.
    /// </summary>
    /// <remarks>
    /// Auto-generated class.
    /// </remarks>
    public class usercontrols_mobile_printresponsesbutton_ascx : Torrira.SurveyEngine.UserControls.Mobile.PrintResponsesButton {
        
        /// <summary>
        /// Initialised flag.
        /// </summary>
        /// <remarks>
        /// Auto-generated field.
        /// </remarks>
        private static bool __initialized;
        
        /// <summary>
        /// ASP.usercontrols_mobile_printresponsesbutton_ascx constructor.
        /// </summary>
        /// <remarks>
        /// Auto-generated constructor.
        /// </remarks>
        [System.Diagnostics.DebuggerNonUserCode()]
        public usercontrols_mobile_printresponsesbutton_ascx() {
            // The app-relative path ties this class to its markup file.
            this.AppRelativeVirtualPath = "~/UserControls/Mobile/PrintResponsesButton.ascx";
            if ((global::ASP.usercontrols_mobile_printresponsesbutton_ascx.__initialized == false)) {
                global::ASP.usercontrols_mobile_printresponsesbutton_ascx.__initialized = true;
            }
        }
        
        /// <summary>
        /// Profile property.
        /// </summary>
        /// <remarks>
        /// Auto-generated property.
        /// </remarks>
        protected global::System.Web.Profile.DefaultProfile Profile {
            get {
                return ((global::System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }

        
        /// <summary>
        /// ApplicationInstance property.
        /// </summary>
        /// <remarks>
        /// Auto-generated property.
        /// </remarks>
        protected global::global_asax ApplicationInstance {
            get {
                return ((global::global_asax)(this.Context.ApplicationInstance));
            }
        }
        
        /// <summary>
        /// Build Control PrintResponses_Button.
        /// </summary>
        /// <remarks>
        /// Auto-generated method.
        /// </remarks>
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.WebControls.Button __BuildControlPrintResponses_Button() {
            System.Web.UI.WebControls.Button @__ctrl;
            @__ctrl = new System.Web.UI.WebControls.Button();
            // Assigning the inherited member before the properties below are set lets the base
            // class and its click handler reach the same Button object.
            this.PrintResponses_Button = @__ctrl;
            // Applies any style-sheet theme skin from the page first, so the ID, Text and CssClass
            // set afterwards override whatever the skin gives those properties.
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "PrintResponses_Button";
            // The caption is this fixed string unless other code replaces it later in the page
            // life cycle.
            @__ctrl.Text = "PrintResponses";
            // Runs in the browser before the postback. It points the first form's target at
            // _blank, so the response to this click opens in a new window. After 500 ms it resets
            // the target to _self, so later submits from the page stay in the same window.
            @__ctrl.OnClientClick = "document.forms[0].target = \'_blank\'; window.setTimeout(function(){ document.forms[0" +
                "].target = \'_self\'; }, 500);";
            // With submit behavior off, the button renders as a plain button and posts back
            // through the __doPostBack script. The OnClientClick script runs first, so its target
            // change applies to that postback.
            @__ctrl.UseSubmitBehavior = false;
            @__ctrl.CssClass = "printResponsesButton";
            // Removing before adding leaves exactly one subscription of
            // PrintResponses_Button_Click; on this newly created Button the removal finds nothing.
            @__ctrl.Click -= new System.EventHandler(this.PrintResponses_Button_Click);
            @__ctrl.Click += new System.EventHandler(this.PrintResponses_Button_Click);
            return @__ctrl;
        }
        
        /// <summary>
        /// Build Control PrintResponsesButtonContainer.
        /// </summary>
        /// <remarks>
        /// Auto-generated method.
        /// </remarks>
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.HtmlControls.HtmlGenericControl __BuildControlPrintResponsesButtonContainer() {
            System.Web.UI.HtmlControls.HtmlGenericControl @__ctrl;
            @__ctrl = new System.Web.UI.HtmlControls.HtmlGenericControl("div");
            this.PrintResponsesButtonContainer = @__ctrl;
            @__ctrl.ID = "PrintResponsesButtonContainer";
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("class", "printResponsesButtonContainer");
            System.Web.UI.IParserAccessor __parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n    "));
            System.Web.UI.WebControls.Button __ctrl1;
            // The button is built and added between two whitespace literals, so it renders as the
            // container's only control child.
            __ctrl1 = this.__BuildControlPrintResponses_Button();
            __parser.AddParsedSubObject(__ctrl1);
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n"));
            return @__ctrl;
        }
        
        /// <summary>
        /// Build Control Tree.
        /// </summary>
        /// <remarks>
        /// Auto-generated method.
        /// </remarks>
        [System.Diagnostics.DebuggerNonUserCode()]
        private void __BuildControlTree(global::ASP.usercontrols_mobile_printresponsesbutton_ascx __ctrl) {
            System.Web.UI.HtmlControls.HtmlGenericControl __ctrl1;
            __ctrl1 = this.__BuildControlPrintResponsesButtonContainer();
            System.Web.UI.IParserAccessor __parser = ((System.Web.UI.IParserAccessor)(__ctrl));
            // The container is the control's only child, so the button always renders inside the
            // printResponsesButtonContainer div.
            __parser.AddParsedSubObject(__ctrl1);
        }
        
        /// <summary>
        /// FrameworkInitialize method.
        /// </summary>
        /// <remarks>
        /// Auto-generated method.
        /// </remarks>
        [System.Diagnostics.DebuggerNonUserCode()]
        protected override void FrameworkInitialize() {
            // Base initialization runs first, then the tree is built, so both inherited members
            // are set before later events such as Init and Load reach this control.
            base.FrameworkInitialize();
            this.__BuildControlTree(this);
        }
    }
}
