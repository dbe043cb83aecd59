/*
 * Builds the mobile question block container. It creates an empty div with the questionBlock
 * class, stores it in the inherited QuestionBlockContainerDiv member and adds it as the control's
 * only child. FrameworkInitialize calls __BuildControlTree to do this with view state turned off,
 * so state on the div is not carried across postbacks.
 */
namespace ASP {
    
    
    /// <summary>
    /// usercontrols_mobile_questionblockcontainer_ascx class.
    /// </summary>
    /// <remarks>
    /// Auto-generated class.
    /// </remarks>
    public class usercontrols_mobile_questionblockcontainer_ascx : Torrira.SurveyEngine.UserControls.Mobile.QuestionBlockContainer {
        /// <summary>
        /// Static flag shared by all instances; only the first construction changes it from false
        /// to true.
        /// </summary>
        private static bool __initialized;
        [System.Diagnostics.DebuggerNonUserCode()]
        public usercontrols_mobile_questionblockcontainer_ascx() {
            this.AppRelativeVirtualPath = "~/UserControls/Mobile/QuestionBlockContainer.ascx";
            if ((global::ASP.usercontrols_mobile_questionblockcontainer_ascx.__initialized == false)) {
                global::ASP.usercontrols_mobile_questionblockcontainer_ascx.__initialized = true;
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
        private System.Web.UI.HtmlControls.HtmlGenericControl __BuildControlQuestionBlockContainerDiv() {
            System.Web.UI.HtmlControls.HtmlGenericControl @__ctrl;
            @__ctrl = new System.Web.UI.HtmlControls.HtmlGenericControl("div");
            // Through the inherited QuestionBlockContainerDiv member, the base class can add
            // question content into this div.
            this.QuestionBlockContainerDiv = @__ctrl;
            @__ctrl.ID = "QuestionBlockContainerDiv";
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("class", "questionBlock");
            return @__ctrl;
        }
        [System.Diagnostics.DebuggerNonUserCode()]
        private void __BuildControlTree(global::ASP.usercontrols_mobile_questionblockcontainer_ascx __ctrl) {
            // View state is off for the container and every child, so each request must rebuild
            // any content placed in the div.
            __ctrl.EnableViewState = false;
            System.Web.UI.HtmlControls.HtmlGenericControl __ctrl1;
            __ctrl1 = this.__BuildControlQuestionBlockContainerDiv();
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
