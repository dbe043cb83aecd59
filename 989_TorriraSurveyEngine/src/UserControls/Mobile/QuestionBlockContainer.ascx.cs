/*
 * Wrapper for a block of questions whose SetHtml replaces the content of its div with the given
 * HTML string.
 */
using System;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using Torrira.SurveyEngine.Web;

namespace Torrira.SurveyEngine.UserControls.Mobile
{
	public class QuestionBlockContainer : UserControl, IContentControl
	{
		protected HtmlGenericControl QuestionBlockContainerDiv;
		protected void Page_Load(object sender, EventArgs e)
		{
		}
		public void SetHtml(string html)
		{
			QuestionBlockContainerDiv.InnerHtml = html;
		}
	}
}
