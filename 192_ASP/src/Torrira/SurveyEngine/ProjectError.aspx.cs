using System;
using System.Web;
using System.Web.Security;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using Evsano.Framework;
using Evsano.Framework.Configuration;

namespace Torrira.SurveyEngine
{
    #region Class Declaration
    /// <summary>
    /// Class of ProjectError
    /// Inherit from System.Web.UI.Page
    /// </summary>
    public partial class ProjectError : System.Web.UI.Page, IRequiresSessionState
    {
        #region Controls
        protected Label Label_ErrorTitle;
        protected Label Label_GenericMessage;
        protected Label Label_ErrorDetail;
        protected Label Label_ErrorCode;
        protected HtmlForm form1;
        #endregion

        #region Events

        /// <summary>
        /// The page load event handler
        /// </summary>
        ///<param name="sender">sender is a ProjectError instance that raise the event</param>
        ///<param name="e">EventArgs instance that contain the data of event</param>
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                // Verify the user is anonymous by testing its cookie.
                // Note, after logout the session's cookie is deleted.
                // Avoid having an anonymous user accessing this page
                if (Request.Cookies["ASP.NET_SessionId"] == null)
                {
                    Response.Redirect("Login.aspx", true);
                }     
                
                // Every text on this page is fixed and comes from translation. Nothing is read
                // from the session.
                Label_ErrorTitle.Text = this.GetTranslatedLabel("SurveyInterface_MultipleSurveyAccessFailed_Text");
                Label_GenericMessage.Text = this.GetTranslatedLabel("SurveyInterface_MultipleSurveyAccessFailed_Message_Text");
                Label_ErrorDetail.Text = this.GetTranslatedLabel("SurveyInterface_RejectedURLPIN_Message_Text");
                Label_ErrorCode.Text = "#002";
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
            Controls.Add(new LiteralControl("\r\n\r\n<!DOCTYPE html>\r\n\r\n<html>\r\n    "));
            Controls.Add(BuildHead());
            Controls.Add(new LiteralControl("\r\n    <body>\r\n        "));
            Controls.Add(BuildForm());
            Controls.Add(new LiteralControl("\r\n    </body>\r\n</html>"));
        }

        /// <summary>
        /// Builds the page head with its title and style sheet
        /// </summary>
        private HtmlHead BuildHead()
        {
            HtmlHead head = new HtmlHead("head");
            head.Controls.Add(new HtmlTitle());

            HtmlLink link = new HtmlLink();
            link.Href = "~/Styles/page.css";
            link.Attributes["rel"] = "stylesheet";
            link.Attributes["type"] = "text/css";
            head.Controls.Add(link);

            // The custom render writes only the title and the style sheet, which are the two
            // children added here.
            head.SetRenderMethodDelegate(RenderHead);
            return head;
        }

        /// <summary>
        /// Renders the head content and, in SaaS mode, the web font link
        /// </summary>
        private void RenderHead(HtmlTextWriter writer, Control container)
        {
            container.Controls[0].RenderControl(writer);
            container.Controls[1].RenderControl(writer);
            if (ConfigManager.ApplicationConfig.IsSaaS)
            {
                // The font link goes through Response.Write and not the render writer, so it may
                // appear outside the head markup.
                Response.Write("<link href='https://fonts.googleapis.com/css?family=Open+Sans:400,700' rel='stylesheet' type='text/css' />");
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
            Label_GenericMessage = CreateLabel("Label_GenericMessage");
            form1.Controls.Add(Label_GenericMessage);
            form1.Controls.Add(new LiteralControl("\r\n                    "));
            Label_ErrorDetail = CreateLabel("Label_ErrorDetail");
            form1.Controls.Add(Label_ErrorDetail);
            form1.Controls.Add(new LiteralControl("\r\n                </div>\r\n            </div>\r\n\r\n            <div class=\"footer\">\r\n                "));
            Label_ErrorCode = CreateLabel("Label_ErrorCode");
            form1.Controls.Add(Label_ErrorCode);
            form1.Controls.Add(new LiteralControl("\r\n            </div>\r\n\r\n        "));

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
        #endregion
    }
    #endregion
}
