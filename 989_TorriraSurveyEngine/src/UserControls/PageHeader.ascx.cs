/*
 * Writes given HTML as the inner HTML of the page header div through SetHtml, replacing any
 * earlier content.
 */
using System;
using Torrira.SurveyEngine.BLL.Context;
using Torrira.SurveyEngine.Web;

namespace Torrira.SurveyEngine.UserControls
{
    public partial class PageHeader : System.Web.UI.UserControl, IContentControl
    {
        protected void Page_Load(object sender, EventArgs e)
        {
        }

        public void SetHtml(string html)
        {
            PageHeaderDiv.InnerHtml = html;
        }
    }
}
