/*
 * Builds the fixed control tree for the mobile language selector. FrameworkInitialize calls
 * __BuildControlTree, which creates one hidden div, stores it in the inherited LanguageSelectorDiv
 * member and adds it as the control's only child. As built, the div holds only whitespace and is
 * invisible, so nothing renders from it until other code fills it and makes it visible.
 */
namespace ASP {
    
    
    /// <summary>
    /// usercontrols_mobile_languageselector_ascx class.
    /// </summary>
    /// <remarks>
    /// Auto-generated class.
    /// </remarks>
    public class usercontrols_mobile_languageselector_ascx : Torrira.SurveyEngine.UserControls.Mobile.LanguageSelector {
        /// <summary>
        /// Static, so one flag is shared by every instance in the app domain; the first constructor
        /// call sets it to true and later calls leave it unchanged.
        /// </summary>
        private static bool __initialized;
        [System.Diagnostics.DebuggerNonUserCode()]
        public usercontrols_mobile_languageselector_ascx() {
            this.AppRelativeVirtualPath = "~/UserControls/Mobile/LanguageSelector.ascx";
            if ((global::ASP.usercontrols_mobile_languageselector_ascx.__initialized == false)) {
                global::ASP.usercontrols_mobile_languageselector_ascx.__initialized = true;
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
        private System.Web.UI.HtmlControls.HtmlGenericControl __BuildControlLanguageSelectorDiv() {
            System.Web.UI.HtmlControls.HtmlGenericControl @__ctrl;
            @__ctrl = new System.Web.UI.HtmlControls.HtmlGenericControl("div");
            // Storing the div in the inherited member before returning gives the base class a
            // reference to it once the tree is built.
            this.LanguageSelectorDiv = @__ctrl;
            @__ctrl.ID = "LanguageSelectorDiv";
            // Starts hidden, so the div and anything later added to it render nothing unless
            // Visible is set to true.
            @__ctrl.Visible = false;
            System.Web.UI.IParserAccessor __parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n    \r\n"));
            return @__ctrl;
        }
        [System.Diagnostics.DebuggerNonUserCode()]
        private void __BuildControlTree(global::ASP.usercontrols_mobile_languageselector_ascx __ctrl) {
            System.Web.UI.HtmlControls.HtmlGenericControl __ctrl1;
            __ctrl1 = this.__BuildControlLanguageSelectorDiv();
            System.Web.UI.IParserAccessor __parser = ((System.Web.UI.IParserAccessor)(__ctrl));
            __parser.AddParsedSubObject(__ctrl1);
        }
        [System.Diagnostics.DebuggerNonUserCode()]
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            // The base initialization runs before the tree is built, so the child div exists by
            // the time later events reach this control.
            this.__BuildControlTree(this);
        }
    }
}
