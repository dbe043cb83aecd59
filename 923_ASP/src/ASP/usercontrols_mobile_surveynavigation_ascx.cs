/*
 * Builds the mobile survey navigation control. FrameworkInitialize calls __BuildControlTree, which
 * turns view state off, creates an empty placeholder and adds it as the only child. That
 * placeholder is stored in the inherited NavigationBarPlaceholder member, which the base class can
 * use to insert navigation controls.
 */
namespace ASP {
    
    
    /// <summary>
    /// usercontrols_mobile_surveynavigation_ascx class.
    /// </summary>
    /// <remarks>
    /// Auto-generated class.
    /// </remarks>
    public class usercontrols_mobile_surveynavigation_ascx : Torrira.SurveyEngine.UserControls.Mobile.SurveyNavigation {
        /// <summary>
        /// Static flag shared by all instances; only the first construction changes it from false
        /// to true.
        /// </summary>
        private static bool __initialized;
        [System.Diagnostics.DebuggerNonUserCode()]
        public usercontrols_mobile_surveynavigation_ascx() {
            this.AppRelativeVirtualPath = "~/UserControls/Mobile/SurveyNavigation.ascx";
            if ((global::ASP.usercontrols_mobile_surveynavigation_ascx.__initialized == false)) {
                global::ASP.usercontrols_mobile_surveynavigation_ascx.__initialized = true;
            }
        }
        protected global::System.Web.Profile.DefaultProfile Profile {
            get {
                return ((global::System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }
        protected global::global_asax ApplicationInstance {
            get {
                return ((global::global_asax)(this.Context.ApplicationInstance));
            }
        }
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.WebControls.PlaceHolder __BuildControlNavigationBarPlaceholder() {
            System.Web.UI.WebControls.PlaceHolder @__ctrl;
            @__ctrl = new System.Web.UI.WebControls.PlaceHolder();
            // A PlaceHolder renders no tag of its own, only its children, so as built this control
            // outputs nothing.
            this.NavigationBarPlaceholder = @__ctrl;
            @__ctrl.ID = "NavigationBarPlaceholder";
            return @__ctrl;
        }
        [System.Diagnostics.DebuggerNonUserCode()]
        private void __BuildControlTree(global::ASP.usercontrols_mobile_surveynavigation_ascx __ctrl) {
            // With view state off, navigation controls placed in the placeholder must be added
            // again on every request.
            __ctrl.EnableViewState = false;
            System.Web.UI.WebControls.PlaceHolder __ctrl1;
            __ctrl1 = this.__BuildControlNavigationBarPlaceholder();
            System.Web.UI.IParserAccessor __parser = ((System.Web.UI.IParserAccessor)(__ctrl));
            __parser.AddParsedSubObject(__ctrl1);
        }
        [System.Diagnostics.DebuggerNonUserCode()]
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            this.__BuildControlTree(this);
        }
    }
}
