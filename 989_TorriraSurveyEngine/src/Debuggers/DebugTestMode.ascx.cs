using System;
using System.Collections.Specialized;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using Torrira.SurveyEngine.BLL.Context;
using Torrira.SurveyEngine.BLL.QuestionnaireManagement;

namespace Torrira.SurveyEngine.Debuggers
{
	/// <summary>
	/// Test mode panel of the preview and debug pages (~/Debuggers/DebugTestMode.ascx): a go-to
	/// question selector, and links that reopen the survey in the desktop preview, the mobile preview
	/// or the debug page. The go-to reloads the page with the "qid" parameter, which the survey page
	/// hands to the session as the question whose block to navigate to.
	/// </summary>
	public class DebugTestMode : UserControl
	{
		private const string NavigateToQuestionIdParameter = "qid";

		protected Label Label_GoTo;
		protected DropDownList DropDownList_QuestionSelection;
		protected HtmlGenericControl DivGoTo;
		protected LinkButton TestLabel;
		protected LinkButton MobileLabel;
		protected LinkButton DebugLabel;
		protected HtmlGenericControl ModeLinks;

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			if (!IsPostBack && RespondentContext.Current != null && RespondentContext.Current.Project != null && RespondentContext.Current.Session != null)
			{
				DropDownList_QuestionSelection.Items.Clear();
				DropDownList_QuestionSelection.Items.Add(new ListItem(string.Empty, string.Empty));
				var questions = RespondentContext.Current.Project.QuestionnaireFlow
					.GetRespondentQuestionnaireFlow(RespondentContext.Current.Session.RespondentId)
					.OfType<SequenceQuestion>()
					.GroupBy(question => question.Id)
					.Select(group => group.First());
				foreach (SequenceQuestion question in questions)
				{
					DropDownList_QuestionSelection.Items.Add(new ListItem(question.Name, question.Id.ToString()));
				}
			}
		}

		protected void DropDownList_QuestionSelection_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (!string.IsNullOrEmpty(DropDownList_QuestionSelection.SelectedValue))
			{
				RedirectTo(Request.Path, DropDownList_QuestionSelection.SelectedValue);
			}
		}

		protected void TestLabel_Click(object sender, EventArgs e)
		{
			RedirectTo(ResolveUrl("~/Preview/Default.aspx"), null);
		}

		protected void MobileLabel_Click(object sender, EventArgs e)
		{
			RedirectTo(ResolveUrl("~/Preview/Mobile.aspx"), null);
		}

		protected void DebugLabel_Click(object sender, EventArgs e)
		{
			RedirectTo(ResolveUrl("~/Debug/Default.aspx"), null);
		}

		/// <summary>
		/// Reopens the survey at the given page with the current query string, the go-to question
		/// replaced by the one given (none when null).
		/// </summary>
		private void RedirectTo(string path, string questionId)
		{
			NameValueCollection query = HttpUtility.ParseQueryString(Request.Url.Query);
			query.Remove(NavigateToQuestionIdParameter);
			if (questionId != null)
			{
				query[NavigateToQuestionIdParameter] = questionId;
			}
			string queryString = query.ToString();
			Response.Redirect(string.IsNullOrEmpty(queryString) ? path : path + "?" + queryString, false);
			Context.ApplicationInstance.CompleteRequest();
		}
	}
}
