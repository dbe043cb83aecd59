/*
 * Builds the mobile progress bar's markup. FrameworkInitialize calls __BuildControlTree, which
 * turns view state off, creates a hidden div stored in the inherited ProgressBarDiv member, and
 * adds it followed by a line-break literal. As built, the div is empty and invisible, so nothing
 * from it renders unless other code fills it and sets Visible.
 */
namespace ASP {
    
    
    /// <summary>
    /// usercontrols_mobile_progressbar_ascx class.
    /// </summary>
    /// <remarks>
    /// Auto-generated class.
    /// </remarks>
    public class usercontrols_mobile_progressbar_ascx : Torrira.SurveyEngine.UserControls.Mobile.ProgressBar {
        /// <summary>
        /// Static flag shared by all instances; only the first construction changes it from false
        /// to true.
        /// </summary>
        private static bool __initialized;
        [System.Diagnostics.DebuggerNonUserCode()]
        public usercontrols_mobile_progressbar_ascx() {
            this.AppRelativeVirtualPath = "~/UserControls/Mobile/ProgressBar.ascx";
            if ((global::ASP.usercontrols_mobile_progressbar_ascx.__initialized == false)) {
                global::ASP.usercontrols_mobile_progressbar_ascx.__initialized = true;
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
        private System.Web.UI.HtmlControls.HtmlGenericControl __BuildControlProgressBarDiv() {
            System.Web.UI.HtmlControls.HtmlGenericControl @__ctrl;
            @__ctrl = new System.Web.UI.HtmlControls.HtmlGenericControl("div");
            // The inherited ProgressBarDiv member is the handle the base class uses to fill and
            // show this div.
            this.ProgressBarDiv = @__ctrl;
            @__ctrl.ID = "ProgressBarDiv";
            // Starts hidden, so the progress bar renders nothing until Visible is set to true.
            @__ctrl.Visible = false;
            return @__ctrl;
        }
        [System.Diagnostics.DebuggerNonUserCode()]
        private void __BuildControlTree(global::ASP.usercontrols_mobile_progressbar_ascx __ctrl) {
            // With view state off, the div's visibility and content are not kept across postbacks
            // and must be set again on each request.
            __ctrl.EnableViewState = false;
            System.Web.UI.HtmlControls.HtmlGenericControl __ctrl1;
            __ctrl1 = this.__BuildControlProgressBarDiv();
            System.Web.UI.IParserAccessor __parser = ((System.Web.UI.IParserAccessor)(__ctrl));
            __parser.AddParsedSubObject(__ctrl1);
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n"));
        }
        [System.Diagnostics.DebuggerNonUserCode()]
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            this.__BuildControlTree(this);
        }
    }
}
