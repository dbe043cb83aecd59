using Evsano.API.Entities;
using Evsano.API.Enums;
using Evsano.API.Exceptions;
using Evsano.API.Library;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Evsano.API.SurveyEngine;

namespace Evsano.API.SAT
{
    /// <summary>
    /// Facade for question actions, which run either before a question loads or after it is
    /// answered.
    /// </summary>
    public interface IQuestionActionFacade : IEntityFacade<IQuestionAction>
    {
        /// <summary>
        /// One overload creates the action's execution condition from a flag; the other builds it
        /// from advanced condition syntax.
        /// </summary>
        IQuestionPreLoadAction CreatePreLoadAction(QuestionActionType actionType, IQuestion question, bool createExecutionCondition);
        IQuestionPreLoadAction CreatePreLoadAction(QuestionActionType actionType, IQuestion question, string advancedConditionSyntax);

        /// <summary>
        /// Same pair of overloads for actions that run after the answer.
        /// </summary>
        IQuestionPostAnswerAction CreatePostAnswerAction(QuestionActionType actionType, IQuestion question,
            bool createExecutionCondition);

        IQuestionPostAnswerAction CreatePostAnswerAction(QuestionActionType actionType, IQuestion question,
            string advancedConditionSyntax);

        IQuestionAction FindById(int _id);

        /// <summary>
        /// Filters a question's actions by runtime type and returns a non-generic sequence.
        /// </summary>
        IEnumerable GetQuestionsActionsByType(int _questionId, System.Type _type);

        /// <summary>
        /// Gets the expected selection actions from a question
        /// </summary>
        /// <param name="_questionId"></param>
        /// <returns></returns>
        List<IQuestionAction> GetSelectionActions(int _questionId);

        /// <summary>
        /// Pass a compute variable name to use it in the summary instead of the action's own.
        /// </summary>
        string GetActionSummary(IQuestionAction action, string useComputeVariableName = null);

        /// <summary>
        /// Gets all actions of a questionnaire. Either all or restricted to a block or to a question.
        /// </summary>
        /// <param name="questionnaireId"></param>
        /// <param name="blockId">ID of the block to restrict the query OR NULL for all blocks</param>
        /// <param name="questionId">ID of the question to restrict the query OR NULL for all questions</param>
        IEnumerable<IQuestionAction> GetQuestionnaireActions(int questionnaireId, int? blockId = null, int? questionId = null);
        /// <summary>
        /// Returns the value the action refers to, as text.
        /// </summary>
        string GetActionReferencialValue(IQuestionAction action);

        /// <summary>
        /// Links a computed variable on the question to a source variable within the given
        /// questionnaire.
        /// </summary>
        IVariable UpdateComputedVariable(IQuestion _question, string _targetVariableName, string _sourceVariableName, int _questionnaireId);

        /// <summary>
        /// Replaces the question's pre-load and post-answer actions; cleanup defaults to true.
        /// </summary>
        void SetQuestionActions(IQuestion targetQuestion, IEnumerable<IQuestionAction> preLoadActions, IEnumerable<IQuestionAction> postAnswerActions, bool cleanup = true);
        bool ComputeVariableExistForQuestion(int questionId, string variableName);
        bool ValidateSelectionDefinition(SelectionDefinition selectionDefinition);


        /// <summary>
        /// The level argument sets how far the deletion reaches.
        /// </summary>
        void Delete(IQuestionAction entity, DeleteItemLevel level);
    }
}
