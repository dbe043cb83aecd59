/*
 * Gives the expression parser access to one respondent's data. It reads and writes answers through
 * the project's respondent data manager, resolves block loop positions through the session, and
 * exposes strata and quota state. Each instance is bound to one project, session and current
 * question at construction, and AdvancedParser creates a new one for every evaluation. SetAnswer
 * also mirrors answers into the optional client-side tracked collection. GetAnswerTextFromCode
 * turns a stored mention into display text: choice text after recall transformation, open-end
 * text, or the raw code.
 */
using System;
using System.Linq;
using Evsano.API;
using Evsano.API.Entities;
using Evsano.API.SurveyEngine;
using Torrira.SurveyEngine.BLL.QuestionnaireManagement;
using Torrira.SurveyEngine.BLL.SessionManagement;
using Torrira.SurveyEngine.Parser;
using Evsano.API.Enums;
using Torrira.SurveyEngine.BLL.Context;
using Evsano.Framework;

namespace Torrira.SurveyEngine.BLL.Parser
{
    public class ParserRespondentProvider : IParserRespondentProvider
    {
        IRespondentSession session;
        IProject dataCollectionProject;
        IQuestionnaireDataProvider questionnaireDataProvider;
        IQuestion currentQuestion;
        AnswerCollection currentClientSideTrackedAnswers;

        public IVariableDataProvider VariableDataProvider
        {
            get
            {
                // Fetches the provider from the project on each read instead of using the one
                // stored by the constructor.
                return dataCollectionProject.GetQuestionnaireDataProvider();

            }
        }
        public IRespondent Respondent
        {
            get
            {
                return session.Respondent;
            }
        }

        public int SurveyId
        {
            get
            {
                return this.dataCollectionProject.Settings.Id;
            }
        }

        public IRespondentStrata Strata
        {
            get { return this.session.Strata; }
        }

        public bool RespondentBelongsToStratum(int stratum)
        {
            return this.session.Strata.BelongsToStratum(stratum);
        }

        public bool AreQuotasMetOrClosed()
        {
            return this.dataCollectionProject.QuestionnaireQuota.AreQuotasMetOrClosed(this.Strata);
        }

        /// <summary>
        /// Lazy, so the RecallEvaluator is built only when a text actually needs recall
        /// transformation, and at most once per instance.
        /// </summary>
        private Lazy<RecallEvaluator> recallEvaluator = new Lazy<RecallEvaluator>(() => new RecallEvaluator(RecallMode.FillText));

        public ParserRespondentProvider(IProject dataCollectionProject, IRespondentSession session, IQuestion currentQuestion, AnswerCollection currentClientSideTrackedAnswers = null)
        {
            this.dataCollectionProject = dataCollectionProject;
            // Stored for the block and loop lookups; GetAnswer and VariableDataProvider fetch the
            // provider from the project again each time.
            this.questionnaireDataProvider = dataCollectionProject.GetQuestionnaireDataProvider();

            this.session = session;
            this.currentQuestion = currentQuestion;
            // Null when created by ExecuteExpression; SetAnswer then skips the mirroring step.
            this.currentClientSideTrackedAnswers = currentClientSideTrackedAnswers;
        }

        /// <summary>
        /// Returns null for an unknown variable name without querying the data manager; matrix is
        /// passed through unchanged.
        /// </summary>
        public Answer GetAnswer(string variableName, int matrix)
        {
            var variable = dataCollectionProject.GetQuestionnaireDataProvider().GetVariable(variableName);
            if (variable == null)
                return null;

            return dataCollectionProject.Respondents.DataManager.GetAnswer(session.Respondent.Id, variable, matrix);
        }

        public void SetAnswer(Answer answer, bool isSecuredTemporaryVariable = false)
        {
            dataCollectionProject.Respondents.DataManager.SetAnswer(session.Respondent, answer);

            // The null-conditional call makes mirroring happen only when a tracked collection was
            // supplied.
            this.currentClientSideTrackedAnswers?.AddOrUpdate(answer);
        }

        public int GetBlockMatrixCount(string variableName)
        {
            return this.questionnaireDataProvider.GetMaxLoopSize(variableName);
        }

        public int GetBlockMatrix(string variableName)
        {
            // A null or empty name means the current question's block; BlockId.Value throws
            // InvalidOperationException if that question has no block id.
            int blockId = string.IsNullOrEmpty(variableName) ? currentQuestion.BlockId.Value : questionnaireDataProvider.GetBlockId(variableName);
            return session.GetBlockMatrix(blockId);
        }

        public void SetBlockMatrix(string variableName, int value)
        {
            int blockId = this.questionnaireDataProvider.GetBlockId(variableName);
            session.SetBlockMatrix(blockId, value);
        }

        /// <summary>
        /// For a mention whose code is "2": a choice with value "2" and no open end yields its
        /// recall-transformed text in the respondent's language; a choice with an open end yields
        /// the mention's open-end text; no matching choice yields the open-end text for
        /// "OpenEndAnswer" questions, otherwise the recall-transformed code. An empty string is
        /// returned when there is no answer, no mention at answerIndex, or no choice list on a
        /// non-open-end question.
        /// </summary>
        public string GetAnswerTextFromCode(string variableName, int row, int answerIndex)
        {
            Answer answer = GetAnswer(variableName, row);
            if (answer != null)
            {
                var variable = questionnaireDataProvider.GetVariable(variableName);
                if (answer.Mentions.ContainsKey(answerIndex))
                {
                    string code = answer.Mentions[answerIndex].Value;
                    if (variable.ChoiceList != null)
                    {
                        // SingleOrDefault throws if two choices share the same value.
                        IChoice choice = variable.ChoiceList.Choices.SingleOrDefault(c => c.Value == code);
                        if (choice == null)
                        {
                            if (variable.Question.Type.Name == "OpenEndAnswer")
                            {
                                return answer.Mentions[answerIndex].OpenEnd;
                            }
                            else
                            {
                                return recallEvaluator.Value.TransformRecalls(code);
                            }
                        }
                        if (choice.OpenEnd != OpenEndType.None)
                        {
                            return answer.Mentions[answerIndex].OpenEnd;
                        }
                        return recallEvaluator.Value.TransformRecalls(choice.GetText(session.Respondent.Language));
                    }
                    else if (variable.Question.Type.Name == "OpenEndAnswer")
                    {
                        return answer.Mentions[answerIndex].OpenEnd;
                    }
                }
            }
            return string.Empty;
        }

        public string GetCurrentVariableName()
        {
            IVariable variable = null;

            if (currentQuestion != null)
            {
                // Only the question's first variable is used; an empty string is returned when
                // there is no current question or it has no variables.
                variable = currentQuestion.Variables.FirstOrDefault();
            }

            if (variable == null)
            {
                return string.Empty;
            }

            return variable.Name;
        }

        public int GetVariableIdFromName(string variableName)
        {
            // Looks the name up in the full questionnaire sequence rather than this respondent's
            // flow.
            return dataCollectionProject.QuestionnaireFlow.QuestionnaireSequence.GetVariableIdByName(variableName);
        }

        public string GetPhoneNo()
        {
            // SE 3.1 does not handle phone numbers
            return "";
        }

        public int GetWorkStationNo()
        {
            // SE 3.1 does not handle workstations
            return 0;
        }
    }
}
