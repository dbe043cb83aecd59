/*
 * Declares lookups for public content: questions, blocks, categories, themes and questionnaires,
 * found by id, listed, or searched by text. None of the declared members saves, updates or
 * deletes. Disposal is required because the interface extends IDisposable.
 */
using System;
using System.Collections.Generic;
using Evsano.API.Entities;
using Evsano.API.Library;


namespace Evsano.API.SAT
{
    /// <summary>
    /// Questionnaire Context for Public Contents
    /// </summary>
    public interface IQuestionnairePublicContentContext : IDisposable
    {
        IQuestion GetQuestionById(int id);
        IBlock GetBlockById(int blockId);
        IEnumerable<IBlock> GetAllBlocks();
        IEnumerable<IQuestion> GetAllQuestions();

        /// <summary>
        /// These overloads are scoped by a questionnaire id, unlike GetAllBlocks and
        /// GetAllQuestions above, which take no scope.
        /// </summary>
        IEnumerable<IBlock> GetBlocks(int questionnaireId);
        IEnumerable<IQuestion> GetQuestions(int questionnaireId);

        IEnumerable<ICategory> GetQuestionCategories();
        IEnumerable<IQuestion> GetQuestionsByCategory(int categoryId);

        IEnumerable<QuestionDTO> SearchQuestions(string text);

        ITheme GetThemeById(int id);
        IEnumerable<ILibraryTheme> GetThemes();
        IEnumerable<Themes.LibraryThemeDTO> GetThemesIdAndName(int? categoryId);
        IEnumerable<ICategory> GetThemeCategories();
        IEnumerable<Themes.LibraryThemeDTO> SearchThemesByName(string text);

        IEnumerable<IQuestionnaire> SearchQuestionnaire(string text);
        IQuestionnaireVersion GetQuestionnaireById(int id);
        /// <summary>
        /// Returns a plain int id, which has the same type GetQuestionnaireById accepts.
        /// </summary>
        int GetDefaultQuestionnaireId();
    }
}
