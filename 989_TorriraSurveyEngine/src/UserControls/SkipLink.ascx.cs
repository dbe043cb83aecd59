/*
 * Sets the skip link label text through SetHtml; unlike the content controls, it implements no
 * interface.
 */
using System;
using Torrira.SurveyEngine.BLL.Context;
using Torrira.SurveyEngine.Web;

namespace Torrira.SurveyEngine.UserControls
{
    public partial class SkipLink : System.Web.UI.UserControl
    {
        protected void Page_Load(object sender, EventArgs e)
        {
        }

        public void SetHtml(string skipLinkText)
        {
            SkipLinkLabel.Text = skipLinkText;
        }
    }
}
