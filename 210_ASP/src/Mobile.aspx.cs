/*
 * Sets up the preview page at ~/Preview/Mobile.aspx with session state required, using the same
 * layout as the default preview page but under the mobile master page. FrameworkInitialize
 * registers two content templates whose builders run when the master instantiates its
 * placeholders. The builders add the debug stylesheet, the banner and header labels, the debug
 * user control and a hidden time-zone field. Each of these is stored in an inherited field for the
 * base class to use.
 */
using System.Web;
using System.Web.Security;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Torrira.SurveyEngine.Preview;
namespace ASP {
    public class preview_mobile_aspx : Torrira.SurveyEngine.Preview.Mobile, IRequiresSessionState
    {
        public preview_mobile_aspx()
        {
            AppRelativeVirtualPath = "~/Preview/Mobile.aspx";
        }

        protected override void FrameworkInitialize()
        {
            base.FrameworkInitialize();
            Title = "";
            MasterPageFile = "~/MobileTemplate.Master";
            InitializeCulture();
            AddContentTemplate("head", new CompiledTemplateBuilder(BuildHeadContent));
            // The placeholder keys must match ContentPlaceHolder IDs in MobileTemplate.Master, and
            // the fields set by this builder stay null until the master runs it.
            AddContentTemplate("ContentPlaceHolder_BeforeMainPanel", new CompiledTemplateBuilder(BuildBeforeMainPanelContent));
            // Enables validation of request input, so later reads of form, query string or cookie
            // values throw if they hold markup-like content.
            Request.ValidateInput();
        }

        private void BuildHeadContent(Control container)
        {
            IParserAccessor parser = container;
            parser.AddParsedSubObject(new LiteralControl("\r\n    <link href=\"../styles/debug.min.css\" rel=\"stylesheet\" type=\"text/css\" />\r\n"));
        }

        private void BuildBeforeMainPanelContent(Control container)
        {
            IParserAccessor parser = container;
            parser.AddParsedSubObject(new LiteralControl("\r\n    <div class=\"preview-mode-banner\">\r\n        <span class=\"icon-test\"></span>\r\n        "));

            Label bannerMessage = CreateLabel("Label_PreviewModeBannerMessage", "preview-mode-banner__message");
            Label_PreviewModeBannerMessage = bannerMessage;
            parser.AddParsedSubObject(bannerMessage);
            parser.AddParsedSubObject(new LiteralControl("\r\n    </div>\r\n    <div class=\"se-debug-header\">\r\n        "));

            Label previewMode = CreateLabel("Label_PreviewMode", "title");
            Label_PreviewMode = previewMode;
            parser.AddParsedSubObject(previewMode);
            parser.AddParsedSubObject(new LiteralControl("\r\n        "));

            Label renderTime = CreateLabel("Label_RenderTime", "renderTime");
            // Hidden at first; it renders only if Visible is later set to true.
            renderTime.Visible = false;
            Label_RenderTime = renderTime;
            parser.AddParsedSubObject(renderTime);
            parser.AddParsedSubObject(new LiteralControl("\r\n        "));

            debuggers_debugtestmode_ascx debugTestMode = new debuggers_debugtestmode_ascx();
            DebugTestMode1 = debugTestMode;
            // The control is tied to this page before it receives its ID and joins the container.
            debugTestMode.InitializeAsUserControl(Page);
            debugTestMode.ID = "DebugTestMode1";
            parser.AddParsedSubObject(debugTestMode);
            parser.AddParsedSubObject(new LiteralControl(" \r\n    </div>\r\n    "));

            HiddenField timeZone = new HiddenField();
            TimeZoneId = timeZone;
            // Setting TemplateControl resolves relative references against this page; the value
            // starts empty and is carried back on postback.
            timeZone.TemplateControl = this;
            timeZone.ID = "TimeZoneId";
            timeZone.Value = "";
            parser.AddParsedSubObject(timeZone);
            parser.AddParsedSubObject(new LiteralControl("\r\n"));
        }

        private Label CreateLabel(string id, string cssClass)
        {
            Label label = new Label();
            label.TemplateControl = this;
            // The skin is applied first, so the CssClass set afterward takes precedence over any
            // skin value.
            label.ApplyStyleSheetSkin(this);
            label.ID = id;
            label.CssClass = cssClass;
            return label;
        }
    }
}
