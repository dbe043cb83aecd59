using Evsano.API.Entities;
using Evsano.API.Enums;
using System.Collections.Generic;
using System;
namespace Evsano.API.SAT
{
    /// <summary>
    /// Interface of the SkipLogic Facade class.
    /// </summary>
    public interface ISkipLogicFacade : IEntityFacade<ISkipLogic>
    {
        /// <summary>
        /// Returns the variables used in the given advanced logic syntax.
        /// </summary>
        IEnumerable<IVariable> GetAdvancedLogicVariables(string syntax);
        /// <summary>
        /// Gets a skip logic statement by its id
        /// </summary>
        /// <param name="_skipLogicConditionId">The SkipLogicCondition Id</param>
        ISkipLogicCondition GetSkipLogicConditionById(int _skipLogicConditionId);

        /// <summary>
        /// Deletes a SkipLogicCondition
        /// </summary>
        /// <param name="_skipLogicConditionId">The SkipLogicCondition Id</param>
        void DeleteSkipLogicCondition(int _skipLogicConditionId);
        /// <summary>
        /// Copies source logic into the target and returns the result. When no target exists, the
        /// optional creator supplies one; isGridLogic marks grid logic.
        /// </summary>
        ISkipLogic SetSkipLogic(ISkipLogic _targetSkipLogic, ISkipLogic _sourceSkipLogic, System.Type _skipType, string _parentEntityName, Func<ISkipLogic> skipLogicCreator = null, bool isGridLogic = false);

        /// <summary>
        /// Creates or update a question action execution condition
        /// </summary>
        /// <param name="question"></param>
        /// <param name="source"></param>
        /// <param name="target"></param>
        /// <returns></returns>
        IQuestionActionExecutionCondition CreateOrUpdateQuestionActionExecutionCondition(IQuestion question, IQuestionAction source, IQuestionAction target);

        /// <summary>
        /// Creates a question action execution condition
        /// </summary>
        /// <param name="question"></param>
        /// <param name="questionAction"></param>
        /// <returns></returns>
        IQuestionActionExecutionCondition CreateQuestionActionExecutionCondition(IQuestion question, IQuestionAction questionAction);

        /// <summary>
        /// Creates a change log for the specified block and skip logic
        /// </summary>
        /// <param name="block">Block</param>
        /// <param name="newLogic">The new skip logic parameters</param>
        void AddSkipLogicChangeLog(IBlock block, ISkipLogic newLogic);

        /// <summary>
        /// Creates a change log for the specified question and skip logic
        /// </summary>
        /// <param name="question">Question</param>
        /// <param name="newLogic">The new skip logic parameters</param>
        void AddQuestionAskLogicChangeLog(IQuestion question, ISkipLogic newLogic);

        /// <summary>
        /// Creates a change log for the specified question and skip logic
        /// </summary>
        /// <param name="question">Question</param>
        /// <param name="newLogic">The new skip logic parameters</param>
        void AddQuestionSkipLogicChangeLog(IQuestion question, ISkipLogic newLogic);

        /// <summary>
        /// Compares two IAdvancedLogicCondition walking the expression syntax conditions and rules of each
        /// </summary>
        /// <param name="skip1"></param>
        /// <param name="skip2"></param>
        /// <returns>True if skip logic are equivalent. False otherwise.</returns>
        bool AreSkipLogicEquals(ISkipLogic skip1, ISkipLogic skip2);
    }
}
