/*
 * Places given HTML in the page footer literal through SetHtml, replacing any earlier content.
 */
using System;
using Torrira.SurveyEngine.BLL.Context;
using Torrira.SurveyEngine.Web;

namespace Torrira.SurveyEngine.UserControls
{
    public partial class PageFooter : System.Web.UI.UserControl, IContentControl
    {
        protected void Page_Load(object sender, EventArgs e)
        {
        }

        public void SetHtml(string html)
        {
            PageFooterLabel.Text = html;
        }
    }
}
