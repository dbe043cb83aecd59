/*
 * Builds the mobile page header. The output is opening markup for a div with the pageHeader class
 * and header role, then a SurveyHeader placeholder holding the PageHeaderLabel literal, then the
 * closing tag. FrameworkInitialize runs __BuildControlTree, which builds the placeholder through
 * __BuildControlSurveyHeader, which in turn builds the label. Each inherited member is therefore
 * assigned while the tree is being made. View state is off for the whole control.
 */
namespace ASP {
    
    
    /// <summary>
    /// usercontrols_mobile_pageheader_ascx class.
    /// </summary>
    /// <remarks>
    /// Auto-generated class.
    /// </remarks>
    public class usercontrols_mobile_pageheader_ascx : Torrira.SurveyEngine.UserControls.Mobile.PageHeader {
        /// <summary>
        /// Static flag shared by all instances; only the first construction changes it from false
        /// to true.
        /// </summary>
        private static bool __initialized;
        [System.Diagnostics.DebuggerNonUserCode()]
        public usercontrols_mobile_pageheader_ascx() {
            this.AppRelativeVirtualPath = "~/UserControls/Mobile/PageHeader.ascx";
            if ((global::ASP.usercontrols_mobile_pageheader_ascx.__initialized == false)) {
                global::ASP.usercontrols_mobile_pageheader_ascx.__initialized = true;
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
        private System.Web.UI.WebControls.Literal __BuildControlPageHeaderLabel() {
            System.Web.UI.WebControls.Literal @__ctrl;
            @__ctrl = new System.Web.UI.WebControls.Literal();
            // Assigning the inherited PageHeaderLabel gives the base class the literal to write
            // header text into; it is created with no text, so it renders empty until set.
            this.PageHeaderLabel = @__ctrl;
            @__ctrl.ID = "PageHeaderLabel";
            return @__ctrl;
        }
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.WebControls.PlaceHolder __BuildControlSurveyHeader() {
            System.Web.UI.WebControls.PlaceHolder @__ctrl;
            @__ctrl = new System.Web.UI.WebControls.PlaceHolder();
            // The placeholder is stored in SurveyHeader and wraps the label, so setting the
            // placeholder invisible hides the label as well.
            this.SurveyHeader = @__ctrl;
            @__ctrl.ID = "SurveyHeader";
            System.Web.UI.WebControls.Literal __ctrl1;
            __ctrl1 = this.__BuildControlPageHeaderLabel();
            System.Web.UI.IParserAccessor __parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            __parser.AddParsedSubObject(__ctrl1);
            return @__ctrl;
        }
        [System.Diagnostics.DebuggerNonUserCode()]
        private void __BuildControlTree(global::ASP.usercontrols_mobile_pageheader_ascx __ctrl) {
            // With view state off, values set on this control and its children are not carried
            // across postbacks and must be set again on each request.
            __ctrl.EnableViewState = false;
            System.Web.UI.IParserAccessor __parser = ((System.Web.UI.IParserAccessor)(__ctrl));
            // The order of the AddParsedSubObject calls fixes render order: this opening markup,
            // then the placeholder, then the closing div, which places the label inside the header
            // div.
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n\r\n<div class=\"pageHeader\" data-role=\"header\" data-theme=\"c\">\r\n    "));
            System.Web.UI.WebControls.PlaceHolder __ctrl1;
            __ctrl1 = this.__BuildControlSurveyHeader();
            __parser.AddParsedSubObject(__ctrl1);
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n</div>"));
        }
        [System.Diagnostics.DebuggerNonUserCode()]
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            this.__BuildControlTree(this);
        }
    }
}
