using System;
using System.Globalization;
using System.Threading;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using Evsano.Framework;
using Evsano.Framework.Configuration;

namespace Torrira.SurveyEngine
{
    #region Class Declaration
    /// <summary>
    /// Class of Error
    /// Inherit from System.Web.UI.Page
    /// </summary>
    public partial class Error : System.Web.UI.Page
    {
        #region Controls
        protected HtmlHead Head1;
        protected Label Label_ErrorTitle;
        protected Label Label_ErrorDetail;
        protected HtmlForm form1;
        #endregion

        #region Events

        /// <summary>
        /// The page load event handler
        /// </summary>
        ///<param name="sender">sender is a Error instance that raise the event</param>
        ///<param name="e">EventArgs instance that contain the data of event</param>
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                Label_ErrorDetail.Text = String.Empty;

                // With LangProfile set, the login error message itself becomes the title.
                // Otherwise a translated generic failure title is used.
                if (Session[SessionVariable.LangProfile] != null && Session[SessionVariable.LangProfile] == "True")
                {
                    this.Label_ErrorTitle.Text = ((String)Session[SessionVariable.LoginErrorMessage]);
                }
                else
                {
                    this.Label_ErrorTitle.Text = this.GetTranslatedLabel("SurveyInterface_SurveyAccessFailed_Text");
                }
                
                // A project error, when present, takes priority over the login error as the detail
                // text.
                if (Session[SessionVariable.ProjectErrorMessage] == null)
                {
                    this.Label_ErrorDetail.Text = (String)Session[SessionVariable.LoginErrorMessage];
                }
                else
                {
                    this.Label_ErrorDetail.Text = (String)Session[SessionVariable.ProjectErrorMessage];
                }

                //Dispose Session Variable
                Session[SessionVariable.LoginErrorMessage] = String.Empty;
                // The messages are emptied, not removed, so a later error is not shown with a
                // stale message. Login.aspx treats an empty message as no error.
                Session[SessionVariable.ProjectErrorMessage] = String.Empty;
            }
        }

        #endregion

        #region Layout
        /// <summary>
        /// Builds the page controls and validates the request input
        /// </summary>
        protected override void FrameworkInitialize()
        {
            base.FrameworkInitialize();
            BuildLayout();
            Request.ValidateInput();
        }

        /// <summary>
        /// Builds the whole page: head and form
        /// </summary>
        private void BuildLayout()
        {
            Controls.Add(BuildHead());
            Controls.Add(BuildForm());
            // The page renders itself so that the html tag carries the culture's language and text
            // direction. Examples are lang='ar-SA' with dir='rtl', or lang='en-US' with dir='ltr'.
            SetRenderMethodDelegate(RenderPage);
        }

        /// <summary>
        /// Renders the page with the language and text direction of the current culture
        /// </summary>
        private void RenderPage(HtmlTextWriter writer, Control container)
        {
            CultureInfo culture = Thread.CurrentThread.CurrentUICulture;

            writer.Write("\r\n\r\n<!DOCTYPE html>\r\n\r\n<html lang='");
            writer.Write(culture.Name);
            writer.Write("' dir='");
            writer.Write(culture.TextInfo.IsRightToLeft ? "rtl" : "ltr");
            writer.Write("'>\r\n    ");
            // This render depends on the order of the children: index 0 is the head and index 1 is
            // the form.
            container.Controls[0].RenderControl(writer);
            writer.Write("\r\n    <body>\r\n        ");
            container.Controls[1].RenderControl(writer);
            writer.Write("\r\n    </body>\r\n</html>");
        }

        /// <summary>
        /// Builds the page head with its title and style sheets
        /// </summary>
        private HtmlHead BuildHead()
        {
            Head1 = new HtmlHead("head");
            Head1.ID = "Head1";

            HtmlTitle title = new HtmlTitle();
            // The title is rendered from the error title label. RenderPage writes the head before
            // the form, and the labels are filled in Page_Load, which runs before rendering.
            title.SetRenderMethodDelegate(RenderTitle);
            Head1.Controls.Add(title);
            Head1.Controls.Add(CreateStyleSheetLink("~/Styles/page.css"));
            Head1.Controls.Add(CreateStyleSheetLink("https://fonts.googleapis.com/css?family=Open+Sans:400,700"));

            Head1.SetRenderMethodDelegate(RenderHead);
            return Head1;
        }

        /// <summary>
        /// Renders the error title as the page title
        /// </summary>
        private void RenderTitle(HtmlTextWriter writer, Control container)
        {
            writer.Write(Label_ErrorTitle.Text);
        }

        /// <summary>
        /// Renders the head content; the web font is only used in SaaS mode
        /// </summary>
        private void RenderHead(HtmlTextWriter writer, Control container)
        {
            container.Controls[0].RenderControl(writer);
            container.Controls[1].RenderControl(writer);
            // The font link is at index 2 and is written only in SaaS mode. This keeps the
            // external font request off other installations.
            if (ConfigManager.ApplicationConfig.IsSaaS)
            {
                container.Controls[2].RenderControl(writer);
            }
        }

        /// <summary>
        /// Builds the error message form
        /// </summary>
        private HtmlForm BuildForm()
        {
            form1 = new HtmlForm();
            form1.ID = "form1";

            form1.Controls.Add(new LiteralControl("\r\n\r\n            <div class=\"messageBox rounded-corners box-shadow\">\r\n                <div class=\"title rounded-corners-top\">\r\n                    <div class=\"content\">"));
            Label_ErrorTitle = CreateLabel("Label_ErrorTitle");
            form1.Controls.Add(Label_ErrorTitle);
            form1.Controls.Add(new LiteralControl("</div>\r\n                </div>\r\n                <div class=\"content error\">\r\n                    "));
            Label_ErrorDetail = CreateLabel("Label_ErrorDetail");
            form1.Controls.Add(Label_ErrorDetail);
            // #001 identifies this error page to the respondent. ProjectError.aspx uses #002.
            form1.Controls.Add(new LiteralControl("\r\n                </div>\r\n            </div>\r\n\r\n            <div class=\"footer\">\r\n                #001\r\n            </div>\r\n\r\n        "));

            return form1;
        }

        /// <summary>
        /// Creates a label with the given ID and the page skin applied
        /// </summary>
        private Label CreateLabel(String id)
        {
            Label label = new Label();
            label.ApplyStyleSheetSkin(this);
            label.ID = id;
            return label;
        }

        /// <summary>
        /// Creates a style sheet link
        /// </summary>
        private static HtmlLink CreateStyleSheetLink(String href)
        {
            HtmlLink link = new HtmlLink();
            link.Href = href;
            link.Attributes["rel"] = "stylesheet";
            link.Attributes["type"] = "text/css";
            return link;
        }
        #endregion
    }
    #endregion
}
