/*
 * Read-only queries that serve library questions, blocks, categories, themes and questionnaires
 * from the unit of work's repositories. Each method builds one LINQ query, narrows to a subtype
 * with OfType and sometimes to Version 0, then usually materializes it with ToArray.
 * GetThemeCategories and SearchQuestionnaire instead return deferred queries. Missing ids throw
 * ItemNotFoundException in some methods and yield null in others. Text searches return at most 50
 * rows.
 */
using Evsano.API.Library;
using Evsano.API.Entities;
using Evsano.API.Exceptions;
using Evsano.API.SAT;
using Torrira.SAT.DAL.Entities;
using System.Linq;
using Evsano.API.Themes;
using IQuestionnaire = Evsano.API.Entities.IQuestionnaire;
using IQuestion = Evsano.API.Entities.IQuestion;
using IBlock = Evsano.API.Entities.IBlock;
using ICategory = Evsano.API.Entities.ICategory;
using System.Collections.Generic;
using IQuestionnaireVersion = Evsano.API.Entities.IQuestionnaireVersion;

namespace Torrira.SAT.BLL.Context
{
	public class QuestionnairePublicContentContext : BaseContext, IQuestionnairePublicContentContext
    {
        /// <summary>
        /// The constructor is internal, so only code inside this assembly can create instances
        /// around a given unit of work.
        /// </summary>
        internal QuestionnairePublicContentContext(IUnitOfWork unitOfWork)
        {
            UnitOfWork = unitOfWork;
        }

        #region Methods

        public IQuestion GetQuestionById(int id)
        {
            // Only LibraryQuestion items match, so an id that belongs to another kind of block
            // item also ends in ItemNotFoundException.
            LibraryQuestion item = UnitOfWork.BlockItems.OfType<LibraryQuestion>().FirstOrDefault(q => q.Id == id);
            if (item == null)
                throw new ItemNotFoundException(id, "");
            return item;
        }

        public IEnumerable<IBlock> GetAllBlocks()
        {
            return UnitOfWork.Blocks.FindAll().ToArray();
        }

        public IEnumerable<IQuestion> GetAllQuestions()
        {
            return UnitOfWork.BlockItems.OfType<LibraryQuestion>().ToArray();
        }

        public IBlock GetBlockById(int blockId)
        {
            // Returns null when no Version 0 block has this id, where GetQuestionById would throw
            // instead.
            return UnitOfWork.Blocks.FindWhere(b => b.Id == blockId && b.Version == 0).FirstOrDefault();
        }

        public IEnumerable<IBlock> GetBlocks(int questionnaireId)
        {
            return UnitOfWork.Blocks.FindWhere(b => b.QuestionnaireId == questionnaireId && b.Version == 0).ToArray();
        }

        public IEnumerable<IQuestion> GetQuestions(int questionnaireId)
        {
            // The questionnaire is reached through each question's Block, while the Version 0
            // filter applies to the question itself.
            return UnitOfWork.BlockItems.OfType<LibraryQuestion>().Where(b => b.Block.QuestionnaireId == questionnaireId && b.Version == 0).ToArray();
        }

        public IEnumerable<ICategory> GetQuestionCategories()
        {
            return UnitOfWork.Categories.OfType<QuestionCategory>().ToArray();
        }

        public IEnumerable<IQuestion> GetQuestionsByCategory(int categoryId)
        {
            // No Version filter is applied here, so every version of a question in the category is
            // returned.
            return UnitOfWork.BlockItems.OfType<LibraryQuestion>().Where(q => q.QuestionCategoryId == categoryId).ToArray();
        }

        public IEnumerable<QuestionDTO> SearchQuestions(string text)
        {
            // Only questions with a category qualify, so the "?? 0" fallback below never applies.
            // Sorting newest first before Take(50) keeps the 50 most recently created matches.
            return UnitOfWork.BlockItems
                .OfType<LibraryQuestion>()
                .Where(q => q.Name.Contains(text) && q.QuestionCategoryId != null)
                .OrderByDescending(q => q.CreationDate)
                .Select(q => new QuestionDTO
                {
                    Id = q.Id,
                    Name = q.Name,
                    Type = q.Type.Name,
                    TypeId = q.Type.Id,
                    Category = q.QuestionCategory.Name,
                    CategoryId = q.QuestionCategoryId ?? 0
                })
                .Take(50)
                .ToArray();
        }

        public ITheme GetThemeById(int id)
        {
            var item = UnitOfWork.Themes.OfType<LibraryTheme>().FirstOrDefault(q => q.Id == id);
            // Returns null when no library theme has this id.
            return item == null ? null : item;
        }

        public IEnumerable<ILibraryTheme> GetThemes()
        {
            return UnitOfWork.Themes.OfType<LibraryTheme>().ToArray();
        }
        public IEnumerable<LibraryThemeDTO> GetThemesIdAndName(int? categoryId)
        {
            // A null categoryId disables the category filter and returns every library theme.
            return UnitOfWork.Themes.OfType<LibraryTheme>().Where(t => categoryId == null || t.ThemeCategoryId == categoryId).Select(t => new LibraryThemeDTO { Id = t.Id, Name = t.Name, ClientId = t.ContextId }).ToArray();
        }

        public IEnumerable<ICategory> GetThemeCategories()
        {
            // The result is not materialized and is evaluated when the caller enumerates it,
            // keeping only categories that have at least one theme.
            return UnitOfWork.Categories.OfType<ThemeCategory>().Where(x => x.Themes.Count() > 0);
        }

        public IEnumerable<LibraryThemeDTO> SearchThemesByName(string text)
        {
            // There is no ordering before Take(50), so which 50 matches come back depends on the
            // data source.
            return UnitOfWork.Themes.OfType<LibraryTheme>()
                .Select(t => new LibraryThemeDTO { Id = t.Id, Name = t.Name, ClientId = t.ContextId })
                .Where(x => x.Name.Contains(text))
                .Take(50)
                .ToArray();
        }
        public IQuestionnaireVersion GetQuestionnaireById(int id)
        {
            // Takes the highest Version for the questionnaire. For example, versions 0, 1 and 3
            // yield version 3.
            var questionnaire = UnitOfWork.QuestionnaireVersions.GetQueryable().Where(q => q.Questionnaire.Id == id).OrderByDescending(q => q.Version).FirstOrDefault();
            if (questionnaire == null)
                throw new ItemNotFoundException(id, "");
            return questionnaire;
        }
        public IEnumerable<IQuestionnaire> SearchQuestionnaire(string text)
        {
            return UnitOfWork.Questionnaires.GetQueryable().Where(x => x.Name.Contains(text)).OrderBy(q => q.Name);
        }
        public int GetDefaultQuestionnaireId()
        {
            // Returns the largest questionnaire id. First throws InvalidOperationException when no
            // questionnaire exists.
            return UnitOfWork.Questionnaires.GetQueryable().OrderByDescending(x => x.Id).First().Id;
        }
        #endregion
    }
}
