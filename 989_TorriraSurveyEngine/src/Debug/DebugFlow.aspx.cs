/*
 * Renders the current respondent's questionnaire flow as nested divs for the debug pages, one div
 * for each sequence element. Question elements are wrapped by one empty div per pre-load action
 * and one per post action. Each of these divs is classed by the action's runtime type name, so the
 * layout comes from styling rather than text.
 */
using System;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using Torrira.SurveyEngine.BLL;
using Torrira.SurveyEngine.BLL.Context;
using Torrira.SurveyEngine.BLL.QuestionnaireManagement;
using Torrira.SurveyEngine.BLL.QuestionnaireManagement.Logic.Action;
using Torrira.SurveyEngine.SessionStateManagement;
using Torrira.SurveyEngine.Web;

namespace Torrira.SurveyEngine.Debug
{
	/// <summary>
	/// DebugFlow displays the withted Flow Questionnaire
	/// </summary>
	public class DebugFlow : DebugPage
	{
		protected HtmlForm form1;
		protected PlaceHolder DebugFlowLayout;

		#region Events
		/// <summary>
		/// Handles the Load event of the Page control.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
		protected void Page_Load(object sender, EventArgs e)
		{
			// There is no null check on the context, project, session or respondent; this page
			// expects them all to be set already.
			foreach (SequenceElement seq in RespondentContext.Current.Project.QuestionnaireFlow.GetRespondentQuestionnaireFlow(RespondentContext.Current.Session.Respondent.Id))
			{
				if (!String.IsNullOrEmpty(seq.Name))
				{
					// The name is HTML-encoded here because the non-question branch writes it
					// through a Literal, which emits its text as markup.
					seq.Name = System.Web.Security.AntiXss.AntiXssEncoder.HtmlEncode(seq.Name, false);
				}
				HtmlGenericControl div = new HtmlGenericControl("div");
				// Only question elements carry actions; every other element renders as its bare
				// name.
				if (seq is SequenceQuestion)
				{
					SequenceQuestion seqQ = seq as SequenceQuestion;
					if (seqQ.PreLoadActions != null)
					{
						foreach (QuestionAction qAction in seqQ.PreLoadActions.QuestionActions)
						{
							HtmlGenericControl preQDiv = new HtmlGenericControl("div");
							// The class pairs the phase with the action's type name; the div
							// itself has no text.
							preQDiv.Attributes.Add("class", "preAction " + qAction.GetType().Name);
							div.Controls.Add(preQDiv);
						}
					}

					HtmlGenericControl baseSeqDiv = new HtmlGenericControl("div");
					// The middle div is classed by the element's own type name and shows its name.
					baseSeqDiv.Attributes.Add("class", "baseSequence " + seq.GetType().Name);
					baseSeqDiv.InnerText = seq.Name;
					div.Controls.Add(baseSeqDiv);

					if (seqQ.PostActions != null)
					{
						foreach (QuestionAction qAction in seqQ.PostActions.QuestionActions)
						{
							HtmlGenericControl postQDiv = new HtmlGenericControl("div");
							postQDiv.Attributes.Add("class", "postAction " + qAction.GetType().Name);
							div.Controls.Add(postQDiv);
						}
					}
				}
				else
				{
					// Here the encoded name from above goes straight into the output.
					div.Controls.Add(new Literal() { Text = seq.Name });
				}


				DebugFlowLayout.Controls.Add(div);
			}
		}
		#endregion
	}
}
