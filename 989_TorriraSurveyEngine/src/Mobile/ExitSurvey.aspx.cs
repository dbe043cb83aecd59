/*
 * Fills the mobile exit page from a termination. When the termination has a message code with a
 * non-empty title, that title goes into the heading and the browser title. The body always
 * receives the termination value as HTML.
 */
using Evsano.API.SurveyEngine;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using Torrira.SurveyEngine.BLL.Context;
using Torrira.SurveyEngine.Web;
using Torrira.SurveyEngine.Web.Handlers;

namespace Torrira.SurveyEngine.Mobile
{
	/// <summary>
	/// ExitSurvey Page
	/// </summary>
	public class ExitSurvey : ExitSurveyPage
	{
		protected HtmlTitle PageTitle;
		protected HtmlForm form1;
		protected HtmlGenericControl MessageTitle;
		protected HtmlGenericControl MessageLabel;

		#region Overridden Methods
		/// <summary>
		/// Inserts the termination's Value in  MessageLabel Control
		/// </summary>
		/// <param name="termination">The termination.</param>
		public override void RenderPageContent(Termination termination)
		{
			if (termination.MessageCode.HasValue)
			{
				string messageTitle = ExitSurveyHandler.GetMessageTitleFromMessageCode(termination.MessageCode.Value);
				// With no code, or with an empty title, MessageTitle and PageTitle keep whatever
				// the markup set.
				if (!string.IsNullOrEmpty(messageTitle))
				{
					MessageTitle.InnerText = string.Format("{0} {1}", Web.Resources.Labels.Survey, messageTitle);
					string surveyTitle = RespondentContext.Current.Project.GetSurveyTitle(RespondentContext.Current.Session.Respondent.Language);
					PageTitle.Text = string.Format("{0} - {1}", surveyTitle, messageTitle);
				}
			}
			// InnerHtml inserts the value as markup, so any tags in it are rendered.
			MessageLabel.InnerHtml = termination.Value;
		}
		#endregion
	}
}
