/*
 * Bundles what an action receives when it executes: the project, respondent session, current
 * question sequence, question and preload flag, plus a recall evaluator created fresh for each
 * instance.
 */
using Torrira.SurveyEngine.BLL.SessionManagement;

namespace Torrira.SurveyEngine.BLL.QuestionnaireManagement.Logic
{
	public class ActionExecutionSource
	{
		public ActionExecutionSource(IProject project, IRespondentSession respondentSession, IQuestionSequence questionSequence, Evsano.API.Entities.IQuestion question, bool isPreloadAction, int startOrResumeQuestionIndex)
		{
			this.Project = project;
			this.RespondentSession = respondentSession;
			this.CurrentRespondentQuestionSequence = questionSequence;
			this.Question = question;
			this.RecallEvaluator = new RecallEvaluator();
			this.IsPreloadAction = isPreloadAction;
			this.StartOrResumeQuestionIndex = startOrResumeQuestionIndex;
		}

		/// <summary>
		/// The context properties are virtual and are set only in the constructor.
		/// </summary>
		public virtual IProject Project { get; private set; }

		public virtual IRespondentSession RespondentSession { get; private set; }

		public virtual IQuestionSequence CurrentRespondentQuestionSequence { get; private set; }

		public virtual Evsano.API.SurveyEngine.IRecallEvaluator RecallEvaluator { get; private set; }

		public virtual Evsano.API.Entities.IQuestion Question { get; private set; }

		/// <summary>
		/// Unlike the other members, this flag can be changed after construction;
		/// StartOrResumeQuestionIndex is fixed once set.
		/// </summary>
		public bool IsPreloadAction { get; set; }

		public int StartOrResumeQuestionIndex { get; }
	}
}
