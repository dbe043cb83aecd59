/*
 * Read access to a survey's questionnaire entities by id or variable name, on top of
 * IVariableDataProvider. It covers questions, variables, blocks, shortcuts, themes and styles,
 * loop sizes, and handing out and taking back an exclusive unit of work.
 */
using Evsano.API.Entities;
using Evsano.API.SAT;
using System.Collections.Generic;
using Torrira.SurveyEngine.Parser;

namespace Torrira.SurveyEngine.BLL.QuestionnaireManagement
{
    public interface IQuestionnaireDataProvider : IVariableDataProvider
    {
        IQuestion GetQuestion(int _questionId);
        IVariable GetVariable(int _variableId);
        IEnumerable<IVariable> GetVariables();
        IVariable GetFirstVariableByQuestion(int _questionId);
        IEnumerable<string> GetVariableNamesForQuestions(params int[] _questionIds);
        /// <summary>
        /// QuestionnaireDataCache forwards both of its unit-of-work getters here and its release
        /// call to ReleaseUnitOfWork.
        /// </summary>
        IUnitOfWork GetExclusiveUnitOfWork();
        void ReleaseUnitOfWork(IUnitOfWork _unitOfWork);

        int GetMaxLoopSize(string _variableName);

        int GetBlockId(string _variableName);
        IBlock GetBlock(int _blockId);
        IEnumerable<IShortcut> GetShorcuts();
        IShortcut GetShorcut(int _shortcutId);
        ITheme GetTheme(int themeId);
        IQuestionTypeStyle GetQuestionTypeStyle(int styleId);
    }
}
