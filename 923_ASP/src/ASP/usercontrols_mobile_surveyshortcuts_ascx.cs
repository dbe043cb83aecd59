/*
 * Builds the mobile shortcuts bar. FrameworkInitialize calls __BuildControlTree, which writes
 * opening markup for a div with the shortcutsBar class and navbar role. It then adds a server-side
 * ul stored in the inherited ShortcutContainer member, then the closing div. The ul is created
 * empty, so any shortcut items come from other code adding children to ShortcutContainer. View
 * state is off for the whole control.
 */
namespace ASP {
    
    
    /// <summary>
    /// usercontrols_mobile_surveyshortcuts_ascx class.
    /// </summary>
    /// <remarks>
    /// Auto-generated class.
    /// </remarks>
    public class usercontrols_mobile_surveyshortcuts_ascx : Torrira.SurveyEngine.UserControls.Mobile.SurveyShortcuts {
        
        /// <summary>
        /// Initialised flag.
        /// </summary>
        /// <remarks>
        /// Auto-generated field.
        /// </remarks>
        private static bool __initialized;
        
        /// <summary>
        /// ASP.usercontrols_mobile_surveyshortcuts_ascx constructor.
        /// </summary>
        /// <remarks>
        /// Auto-generated constructor.
        /// </remarks>
        [System.Diagnostics.DebuggerNonUserCode()]
        public usercontrols_mobile_surveyshortcuts_ascx() {
            // The app-relative path ties this class to its markup file.
            this.AppRelativeVirtualPath = "~/UserControls/Mobile/SurveyShortcuts.ascx";
            if ((global::ASP.usercontrols_mobile_surveyshortcuts_ascx.__initialized == false)) {
                global::ASP.usercontrols_mobile_surveyshortcuts_ascx.__initialized = true;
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
        /// Build Control ShortcutContainer.
        /// </summary>
        /// <remarks>
        /// Auto-generated method.
        /// </remarks>
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.HtmlControls.HtmlGenericControl __BuildControlShortcutContainer() {
            System.Web.UI.HtmlControls.HtmlGenericControl @__ctrl;
            // The tag name passed here makes the control render as a ul element, so shortcut items
            // added to it are expected to render as list items.
            @__ctrl = new System.Web.UI.HtmlControls.HtmlGenericControl("ul");
            // Assigning the inherited member lets the base class add children to the list after
            // the tree is built.
            this.ShortcutContainer = @__ctrl;
            @__ctrl.ID = "ShortcutContainer";
            return @__ctrl;
        }
        
        /// <summary>
        /// Build Control Tree.
        /// </summary>
        /// <remarks>
        /// Auto-generated method.
        /// </remarks>
        [System.Diagnostics.DebuggerNonUserCode()]
        private void __BuildControlTree(global::ASP.usercontrols_mobile_surveyshortcuts_ascx __ctrl) {
            // With view state off, the shortcut list and its items are not kept across postbacks
            // and must be rebuilt on each request.
            __ctrl.EnableViewState = false;
            System.Web.UI.IParserAccessor __parser = ((System.Web.UI.IParserAccessor)(__ctrl));
            // Calls are added in render order: opening div markup, then the ul, then the closing
            // tag, which places the list inside the navbar div.
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n\r\n<div class=\"shortcutsBar\" data-role=\"navbar\">\r\n    "));
            System.Web.UI.HtmlControls.HtmlGenericControl __ctrl1;
            __ctrl1 = this.__BuildControlShortcutContainer();
            __parser.AddParsedSubObject(__ctrl1);
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n</div>\r\n"));
        }
        
        /// <summary>
        /// FrameworkInitialize method.
        /// </summary>
        /// <remarks>
        /// Auto-generated method.
        /// </remarks>
        [System.Diagnostics.DebuggerNonUserCode()]
        protected override void FrameworkInitialize() {
            // Base initialization runs before the tree is built, so ShortcutContainer is set
            // before later events such as Init and Load reach this control.
            base.FrameworkInitialize();
            this.__BuildControlTree(this);
        }
    }
}
