/*
 * Page header control that exposes its SurveyHeader placeholder as HeaderBar so callers can add
 * controls to it; SetHtml puts an HTML string into a Literal.
 */
using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using Torrira.SurveyEngine.Web;

namespace Torrira.SurveyEngine.UserControls.Mobile
{
	public class PageHeader : UserControl, IContentControl
	{
		protected PlaceHolder SurveyHeader;
		protected Literal PageHeaderLabel;

		protected void Page_Load(object sender, EventArgs e)
		{
		}

		public Control HeaderBar
		{
			get
			{
				return SurveyHeader;
			}
		}

		public void SetHtml(string html)
		{
			PageHeaderLabel.Text = html;
		}
	}
}
