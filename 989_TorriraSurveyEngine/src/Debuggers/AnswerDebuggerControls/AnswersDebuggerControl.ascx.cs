/*
 * Shows the current respondent's stored answers in a debugging repeater, binding them just before
 * rendering and only when a session with a nonzero survey id exists.
 */
using Torrira.SurveyEngine.BLL.Context;
using System;
using System.Linq;
using Evsano.API;

namespace Torrira.SurveyEngine.Debuggers.AnswerDebuggerControls
{
    public partial class AnswersDebugger : System.Web.UI.UserControl
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            Label_AnswerTitle.Text = Web.Resources.Labels.Answer;
        }

        protected override void OnPreRender(EventArgs e)
        {
            var currentSession = RespondentContext.Current.Session;
            if (currentSession != null && currentSession.SurveyId != 0)
            {
                AnswerCollection answerCollection = RespondentContext.Current.Project.Respondents.DataManager.GetAnswers(currentSession.Respondent.Id, true);
                // An entry is kept when any of its answers is not a secured temporary variable, so
                // an entry with no answers is dropped.
                AnswersRepeater.DataSource = answerCollection.Where(pair => pair.Value.Values.Any(answer => !answer.IsSecuredTemporaryVariable));
                AnswersRepeater.DataBind();
            }

            base.OnPreRender(e);
        }

        public void RefreshData()
        {
        }
    }
}
