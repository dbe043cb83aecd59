/*
 * Drives one simulated respondent through a survey. The constructor opens a respondent session and
 * initializes either a sampled respondent that has no disposition or a new one. SimulateResponses
 * then moves forward page by page, submitting simulated answers, and FinalizeRespondent marks
 * completion and closes the session. All three methods work through RespondentContext.Current, so
 * they must run in that order on the same context. The currentPage field is shared by
 * SimulateResponses and GetQuestionControlDataProviders.
 */
using System.Collections.Generic;
using System.Linq;
using Evsano.API;
using Evsano.API.Enums;
using Evsano.API.Entities;
using Evsano.API.SurveyEngine;
using Evsano.Data;
using Torrira.StateManagement;
using MelviVio.Web.Controls.Manager;
using Torrira.SurveyEngine.BLL;
using Torrira.SurveyEngine.BLL.Context;
using Torrira.SurveyEngine.BLL.QuestionnaireManagement;
using Torrira.SurveyEngine.BLL.SessionManagement;
using Torrira.SurveyEngine.Web.SessionManagement;
using System.Threading;
using Evsano.API.Responses;

namespace Torrira.SurveySimulator
{
    public class RespondentSurveyProgressionSimulator
    {
        /// <summary>
        /// Returns 0 when no respondent was initialized. This happens when the no-disposition
        /// sample is used and the lookup finds nothing.
        /// </summary>
        public int CurrentRespondentId
        {
            get
            {
                if (respondent == null)
                    return 0;
                return respondent.Id;
            }
        }

        SurveySimulator simulator = null;
        IRespondent respondent = null;
        PageDefinition currentPage = null;

        public RespondentSurveyProgressionSimulator(SurveySimulator simulator, IProject project, IStateProvider stateProvider, IEnumerable<int> excludeIds)
        {

            this.simulator = simulator;

            // A fresh, empty session is put on the shared context before any respondent is
            // initialized.
            RespondentContext.Current.Session = new RespondentSession(stateProvider, RespondentSessionInfo.CreateEmpty(), Device.DefaultDevice, string.Empty, false);
            // With no-disposition sampling, this looks up a respondent of the survey that has no
            // disposition and is not in excludeIds. Without it, no lookup is made.
            RespondentDTO respondentDto = simulator.UseNoDispositionSample ? DataContext.Current.Respondent[simulator.SurveyId].GetNoDispositionRespondent(excludeIds) : null;

            // If sampling is on but the lookup returns nothing, respondent stays null and no
            // respondent is initialized.
            if (respondentDto != null)
                respondent = project.Respondents.InitializeRespondent(respondentDto.Id, "", 0, 0, false);
            else if (!simulator.UseNoDispositionSample)
                respondent = project.Respondents.InitializeRespondent(string.Empty, "", 0, 0, false);
        }

        public void SimulateResponses()
        {
            currentPage = RespondentContext.Current.Project.Navigate(RespondentNavigationAction.FirstPage, 0);
            var answersSimulator = new RespondentAnswersSimulator(simulator);

            // GetQuestionControlDataProviders is a lazy iterator. It reads the currentPage field
            // when it is enumerated, not when it is called.
            RespondentContext.Current.Project.ProcessRespondent(currentPage, answersSimulator.GetAnswers(currentPage), GetQuestionControlDataProviders(), true);

            // Forward navigation happens only when the first page exists and has questions.
            if (currentPage != null && currentPage.Questions.Count() != 0)
            {
                do
                {
                    currentPage = RespondentContext.Current.Project.Navigate(RespondentNavigationAction.Forward, 0);
                    RespondentContext.Current.Project.ProcessRespondent(currentPage, answersSimulator.GetAnswers(currentPage), GetQuestionControlDataProviders(), true);
                    // When forward navigation lands on a last page that has questions, one more
                    // forward step is taken and processed in the same iteration. The loop
                    // condition then tests the page returned by that extra step.
                    if (currentPage != null && currentPage.Questions.Count() > 0 && currentPage.IsLastPage)
                    {
                        currentPage = RespondentContext.Current.Project.Navigate(RespondentNavigationAction.Forward, 0);
                        RespondentContext.Current.Project.ProcessRespondent(currentPage, answersSimulator.GetAnswers(currentPage), GetQuestionControlDataProviders(), true);
                    }
                    Thread.Sleep(1);
                } while ((currentPage != null && !currentPage.IsLastPage && currentPage.Questions.Count() != 0));
            }

        }

        public void FinalizeRespondent()
        {
            // The respondent is read from the session rather than from the field, so it reflects
            // what the session holds after navigation.
            var respondent = RespondentContext.Current.Session.Respondent;

            if (respondent != null)
            {
                // Only respondents still without a disposition are marked completed. Any
                // disposition set during the run is kept.
                if (respondent.DispositionCode == DispositionCode.Empty)
                    RespondentContext.Current.Project.MarkRespondentAsCompleted();

                RespondentContext.Current.Project.Respondents.UpdateRespondent(RespondentContext.Current.Session);
            }

            // The session is closed even when it holds no respondent.
            RespondentContext.Current.Project.Respondents.CloseRespondentSession(RespondentContext.Current.Session);
        }

        public IEnumerable<IControlDataProvider> GetQuestionControlDataProviders()
        {
            // Runs lazily. It builds one simulation data provider per question of whatever page
            // currentPage holds at enumeration time.
            foreach (var cachedQuestion in currentPage.Questions)
            {
                var question = cachedQuestion.DataQuestion;
                var questionProvider = QuestionTypeManagerFactory.Instance.GetManager(question.Type).GetDataProvider(new SimulationQuestionDataProvider(question, "en"));
                yield return questionProvider;
            }
        }

    }
}
