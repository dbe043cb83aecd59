/*
 * Produces simulated answers for the questions on one survey page and stores them in the
 * simulation's respondent data provider. It then replays skip logic and client-side grid rules to
 * clear answers that a real respondent could not have given. GetAnswers first builds one answer
 * per eligible variable, using the simulator's probabilities for that variable. SimulateSkipLogics
 * then clears the mentions of skipped questions, of variables whose own skip logic fires, and of
 * disabled grid cells, writing the answers back to the provider. One dictionary is reused across
 * pages and emptied at the start of each call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Evsano.API;
using Evsano.API.Entities;
using Evsano.API.Responses;
using Evsano.API.SurveyEngine;
using MelviVio.Web.Controls;
using MelviVio.Web.Controls.Grids;
using Torrira.SurveyEngine.BLL;
using Torrira.SurveyEngine.BLL.Context;
using Torrira.SurveyEngine.BLL.Parser;
using Torrira.SurveyEngine.BLL.QuestionnaireManagement;
using Torrira.SurveyEngine.BLL.QuestionnaireManagement.Logic;
using Torrira.SurveyEngine.Parser;
using Torrira.SurveyEngine.Web.Rendering;
using MelviVio.Web.Controls.Manager;

namespace Torrira.SurveySimulator
{
    public class RespondentAnswersSimulator
    {
        private SurveySimulator simulator = null;
        /// <summary>
        /// Keyed by variable id. It holds only the answers of the page most recently passed to
        /// GetAnswers.
        /// </summary>
        private Dictionary<int, Answer> answers = null;

        public RespondentAnswersSimulator(SurveySimulator simulator)
        {
            this.simulator = simulator;
            this.answers = new Dictionary<int, Answer>();
        }

        public IEnumerable<Answer> GetAnswers(PageDefinition currentPage)
        {
            // The returned Values collection is a live view of this dictionary, so the next call
            // empties it. Callers must consume the result before asking for another page.
            answers.Clear();

            foreach (var cachedQuestion in currentPage.Questions)
            {
                var question = cachedQuestion.DataQuestion;
                var questionProvider = QuestionTypeManagerFactory.Instance.GetManager(question.Type).GetDataProvider(new SimulationQuestionDataProvider(question, "en"));
                var control = RenderingProvider.Instance.Engine.GetSurveyControl(questionProvider);

                // Computed and secured temporary variables get no simulated answer. Dictionary.Add
                // throws if two questions on the page share a variable id.
                foreach (var variable in cachedQuestion.DataQuestion.Variables.Where(variable => variable.VariableTypeEnum != Evsano.API.Enums.VariableType.Computed && !variable.IsSecuredTemporaryVariable))
                {
                    var answer = control.GetSimulatedAnswer(variable, simulator.GetProbabilities(variable.Id));
                    // Each answer is stored right away, so the provider already holds this page's
                    // simulated answers when the skip logic below is evaluated.
                    SimulationContext.Current.RespondentDataProvider.SetAnswer(answer, false);
                    answers.Add(variable.Id, answer);
                }
            }

            SimulateSkipLogics(currentPage);

            return answers.Values;
        }

        private void SimulateSkipLogics(PageDefinition currentPage)
        {
            foreach (var question in currentPage.Questions)
            {
                // When EvaluateSkipLogic returns true, every non-computed variable of the question
                // has its mentions cleared and written back.
                if (question.EvaluateSkipLogic())
                {
                    foreach (var variable in question.DataQuestion.Variables.Where(variable => variable.VariableTypeEnum != Evsano.API.Enums.VariableType.Computed))
                    {
                        var answer = answers[variable.Id];
                        answer.ClearMentions();
                        SimulationContext.Current.RespondentDataProvider.SetAnswer(answer, false);
                    }
                }

                // Client-side rules then run for each question on the page, whether or not it was
                // skipped.
                var dataQuestion = question.DataQuestion;
                var questionProvider = QuestionTypeManagerFactory.Instance.GetManager(dataQuestion.Type).GetDataProvider(new SimulationQuestionDataProvider(dataQuestion, "en"));
                foreach (var variable in dataQuestion.Variables.Where(variable => variable.VariableTypeEnum != Evsano.API.Enums.VariableType.Computed && !variable.IsSecuredTemporaryVariable))
                {
                    SimulateClientSideLogic(variable, questionProvider);
                }
            }
        }

        private void SimulateClientSideLogic(IVariable variable, IControlDataProvider questionProvider)
        {
            var answer = answers[variable.Id];

            // Grid questions are recognised by the name of their question type group.
            if (variable.Question.Type.QuestionTypeGroup.Name == "GridTypes") // Disable inputs in grids cells based on current variable being submited
            {
                var gridWrapper = new GridWrapper(questionProvider);
                var column = gridWrapper.FindColumnOfVariable(variable);
                var row = gridWrapper.FindRowOfVariable(variable);

                // A variable that has no row or no column in the grid has its mentions cleared.
                if (column == null || row == null) // static variable
                    answer.ClearMentions();
                else
                {
                    SimulateGridSpecificActions(gridWrapper, column, row, answer);
                }
            }
            else
            {
                // For a non-grid variable, its own skip logic, if defined, is run against the
                // current project, session and quotas. When that logic returns true, the answer's
                // mentions are cleared.
                var skipLogic = variable.SkipLogic == null ? null : SequenceSkipLogicFactory.CreateSkipLogic(variable.SkipLogic);
                if (skipLogic != null && skipLogic.Execute(new ParserRespondentProvider(RespondentContext.Current.Project, RespondentContext.Current.Session, variable.Question, null), new ParserQuotasProvider(RespondentContext.Current.Project.QuestionnaireQuota)))
                {
                    answer.ClearMentions();
                }
            }

            // The answer is written back whether or not it changed.
            SimulationContext.Current.RespondentDataProvider.SetAnswer(answer, false);
        }

        private void SimulateGridSpecificActions(GridWrapper gridWrapper, VariableColumn column, VariableRow row, Answer answer)
        {
            // Only choice columns can disable other cells. Other column types leave the answers
            // unchanged.
            ChoiceVariableColumn choiceColumn = column as ChoiceVariableColumn;
            if (choiceColumn != null)
            {
                var mentionValues = answer.Mentions.Select(m => m.Value.Value);

                // For each choice whose code equals a mention value of this answer, this yields
                // the column indexes listed in its DisableColumns. For example, a mention of 2
                // that matches a choice with code 2 and DisableColumns {3, 4} yields 3 and 4.
                var columnsToDisable = from c in choiceColumn.Choices
                                       from disabled in c.DisableColumns
                                       join mention in mentionValues on c.Code equals mention
                                       select disabled;

                foreach (int i in columnsToDisable)
                {
                    // Each index picks a variable name from the same row. That variable's answer
                    // is cleared in the dictionary only; this method does not write it to the
                    // provider.
                    var variableToDisable = RespondentContext.Current.Project.GetQuestionnaireDataProvider().GetVariable(row.VariableNames[i]);

                    if (variableToDisable != null)
                    {
                        answers[variableToDisable.Id].ClearMentions();
                    }
                }
            }
        }
    }
}
