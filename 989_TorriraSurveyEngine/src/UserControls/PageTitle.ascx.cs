/*
 * Holds the survey page title in a label; Text and SetHtml both write that one label, so the last
 * call wins.
 */
using System;
using System.Web.UI;
using Torrira.SurveyEngine.BLL.Context;
using Torrira.SurveyEngine.Web;

namespace Torrira.SurveyEngine.UserControls
{
    /// <summary>
    /// Handles the page title of the survey page
    /// </summary>
    public partial class PageTitle : System.Web.UI.UserControl, IContentControl
    {

        protected void Page_Load(object sender, EventArgs e)
        {
        }

        public string Text
        {
            get
            {
                return PageTitleLabel.Text;
            }
            set
            {
                PageTitleLabel.Text = value;
            }
        }

        /// <summary>
        /// SetHtml, from IContentControl, has the same effect as setting Text.
        /// </summary>
        public void SetHtml(string html)
        {
            PageTitleLabel.Text = html;
        }
    }
}
