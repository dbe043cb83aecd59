/*
 * Shows an error message in a label with an optional image, and lets content be assigned as HTML
 * through IContentControl.
 */
using System;
using System.Web.UI;
using Torrira.SurveyEngine.BLL.Context;
using Torrira.SurveyEngine.Web;

namespace Torrira.SurveyEngine.UserControls
{


    /// <summary>
    /// Handles errors on the page.
    /// </summary>
    public partial class ErrorMessage : System.Web.UI.UserControl, IContentControl
    {

        protected void Page_Load(object sender, EventArgs e)
        {
        }

        public string Text
        {
            get
            {
                return ErrorMessageLabel.Text;
            }
            set
            {
                ErrorMessageLabel.Text = value;
            }
        }

        /// <summary>
        /// Write-only: the image is shown only if Text is already non-empty and the given URL is
        /// non-empty, so Text must be set first, and an empty value leaves any earlier image
        /// unchanged.
        /// </summary>
        public string ErrorImageBackground
        {
            set
            {
                if (!string.IsNullOrEmpty(Text))
                {
                    if (!string.IsNullOrEmpty(value))
                    {
                        ErrorMessageImage.ImageUrl = value;
                        ErrorMessageImage.Visible = true;
                        ErrorMessageImage.GenerateEmptyAlternateText = true;
                    }
                }
            }
        }

        public void SetHtml(string html)
        {
            ErrorMessageLabel.Text = html;
        }
    }
}
