/*
 * Page footer control that exposes its SurveyFooter placeholder as FooterBar so callers can add
 * controls to it; SetHtml puts an HTML string into a Literal.
 */
using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using Torrira.SurveyEngine.Web;

namespace Torrira.SurveyEngine.UserControls.Mobile
{
	public class PageFooter : UserControl, IContentControl
	{
		protected PlaceHolder SurveyFooter;
		protected Literal PageFooterLabel;

		protected void Page_Load(object sender, EventArgs e)
		{
		}
		public Control FooterBar
		{
			get
			{
				return SurveyFooter;
			}
		}

		public void SetHtml(string html)
		{
			PageFooterLabel.Text = html;
		}
	}
}
