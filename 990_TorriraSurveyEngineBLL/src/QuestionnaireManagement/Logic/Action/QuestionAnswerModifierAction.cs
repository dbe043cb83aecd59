using Evsano.API;
using Evsano.API.Entities;
using Evsano.API.Enums;

namespace Torrira.SurveyEngine.BLL.QuestionnaireManagement.Logic.Action
{
    /// <summary>
    /// Represents a question action that is capable of updating respondent's answers.
    /// </summary>
    public abstract class QuestionAnswerModifierAction : QuestionAction
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="QuestionAnswerModifierAction"/> class.
        /// </summary>
        /// <param name="questionAction">The underlying action container.</param>
        /// <param name="properties">The properties type exposed by the action's extended class.</param>
        public QuestionAnswerModifierAction(IQuestionAction questionAction, System.Type properties) : base(questionAction, properties)
        {
        }

        /// <summary>
        /// Sets the Variable answer and return it.
        /// </summary>
        /// <param name="source">The action and question information.</param>
        /// <param name="variable">The variable information.</param>
        /// <param name="matrixIndex">Variable's matrix index.</param>
        /// <param name="mentionIndex">The mention index.</param>
        /// <param name="mentionValue">The mention value (system variable index).</param>
        /// <param name="clearMentions">if set to <c>true</c> [clear mentions].</param>
        /// <returns>
        /// answer
        /// </returns>
        public Answer SetVariableAnswer(ActionExecutionSource source, IVariable variable, int matrixIndex, int mentionIndex, string mentionValue, bool clearMentions = false)
        {
            // This fetches the stored answer for this respondent and matrix; it may be null, and
            // the overload below creates one in that case.
            var answer = source.Project.Respondents.DataManager.GetAnswer(source.RespondentSession.Respondent.Id, variable, matrixIndex);
            answer = SetVariableAnswer(answer, variable, matrixIndex, mentionIndex, mentionValue, clearMentions);
            answer.MaxMention = variable.MaxMention;
            return answer;
        }

        /// <summary>
        /// Sets the Variable answer on a specific answer.
        /// </summary>
        /// <param name="answer">The answer.</param>
        /// <param name="variable">The variable.</param>
        /// <param name="matrixIndex">Index of the matrix.</param>
        /// <param name="mentionIndex">Index of the mention.</param>
        /// <param name="mentionValue">The mention value.</param>
        /// <param name="clearMentions">if set to <c>true</c> [clear mentions].</param>
        /// <returns></returns>
        public Answer SetVariableAnswer(Answer answer, IVariable variable, int matrixIndex, int mentionIndex, string mentionValue, bool clearMentions = false)
        {
            // If no answer has been registered, we requires one (eg: directly setting a system variable)
            if (answer == null)
            {
                // No stored answer yet, for example a system variable set directly, so an empty
                // one is created for the mention to go on.
                answer = AnswerFactory.CreateEmptyAnswer(variable, matrixIndex);
            }
            else if (variable.VariableTypeEnum == VariableType.System && !(answer is SystemAnswer))
            {
                // Convert an Answer into a SystemAnswer
                answer = AnswerFactory.CreateSystemAnswer(variable, answer);
            }

            // With clearMentions, mentionIndex is ignored and the value becomes the only mention.
            if (clearMentions)
            {
                answer.ClearMentions();
                answer.AddMention(mentionValue);
            }
            else
            {
                // Set the mention at the given index
                answer.AddMention(mentionIndex, mentionValue);
            }

            answer.MaxMention = variable.MaxMention;
            // The changed flag is always set, even when the value is identical.
            answer.HasValueChanged = true;
            return answer;
        }

        /// <summary>
        /// Updates the respondent answer.
        /// </summary>
        /// <param name="source">The action and question information.</param>
        /// <param name="variable">The variable information.</param>
        /// <param name="matrixIndex">The variable's matrix index.</param>
        /// <param name="mentionIndex">The mention index.</param>
        /// <param name="mentionValue">The mention value (system variable index).</param>
        /// <param name="clearMentions">if set to <c>true</c> [clear mentions].</param>
        /// <param name="updateQuotas">True if the quotas must be updated with the applied answer.</param>
        /// <param name="trackAnswerForClientSide">while execute pre notcompleted actions, only system track answers for bg run, but later we need to sent them client side also if not notcompleted actions, so set it true</param>
        public void UpdateRespondentAnswers(ActionExecutionSource source, IVariable variable, int matrixIndex, int mentionIndex, string mentionValue, bool clearMentions = false, bool updateQuotas = false, bool trackAnswerForClientSide = false)
        {
            var answer = source.Project.Respondents.DataManager.GetAnswer(source.RespondentSession.Respondent.Id, variable, matrixIndex);

            // We just double-check before updating to avoid massive saving
            var mention = answer?.GetMention(mentionIndex);
            // This skips a save when the mention already holds the value, with null treated the
            // same as empty. System answers are always saved.
            if (answer is SystemAnswer || mention == null || (mention.Value ?? string.Empty) != (mentionValue ?? string.Empty))
            {
                // The passed answer is refetched by SetVariableAnswer, so it is read twice from
                // the data manager.
                source.Project.Respondents.UpdateRespondentAnswers(null, new[] { this.SetVariableAnswer(source, variable, matrixIndex, mentionIndex, mentionValue, clearMentions) }, updateQuotas, trackAnswerForClientSide);
            }
        }

        /// <summary>
        /// Method to set new value for the specified variable.
        /// </summary>
        /// <param name="source">The source.</param>
        /// <param name="variableId">The variable identifier.</param>
        /// <param name="value">The value.</param>
        protected void SetVariable(ActionExecutionSource source, int variableId, string value)
        {
            // The variable is expected to exist and to belong to a question in the sequence;
            // otherwise a NullReferenceException follows.
            var variable = source.Project.GetQuestionnaireDataProvider().GetVariable(variableId);
            var block = source.Project.QuestionnaireFlow.QuestionnaireSequence.GetSequenceQuestion(variable.QuestionId).GetBlock();
            // The answer is written at the matrix index of the current respondent's block.
            var matrix = source.RespondentSession.GetBlockMatrix(block.Id);

            // update values in DB
            this.UpdateRespondentAnswers(source, variable, matrix, 1, value, clearMentions: true, updateQuotas: true, trackAnswerForClientSide: !variable.IsSecuredTemporaryVariable);
        }

        /// <summary>
        /// Gets the variable firt mention's value.
        /// </summary>
        /// <param name="source">The source.</param>
        /// <param name="variableId">The variable identifier.</param>
        /// <returns>Returns the value.</returns>
        protected string GetVariableFirstMentionValue(ActionExecutionSource source, int variableId)
        {
            // These lookups follow the same chain as SetVariable and need the same preconditions.
            var variable = source.Project.GetQuestionnaireDataProvider().GetVariable(variableId);
            var block = source.Project.QuestionnaireFlow.QuestionnaireSequence.GetSequenceQuestion(variable.QuestionId).GetBlock();
            var matrix = source.RespondentSession.GetBlockMatrix(block.Id);
            var answer = source.Project.Respondents.DataManager.GetAnswer(source.RespondentSession.Respondent.Id, variable, matrix);
            // An empty answer reads as an empty string rather than null.
            if (answer.IsEmpty)
            {
                return string.Empty;
            }

            return answer.GetFirstMention().Value;
        }
    }
}
