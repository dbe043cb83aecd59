/*
 * Declares category management on top of the generic id lookup and delete. Categories split into
 * question categories, found by id or name, and theme categories, found by name. Each kind has a
 * create method that takes only a name.
 */
using System.Collections.Generic;
using Evsano.API.Entities;

namespace Evsano.API.SAT
{
    public interface ICategoryFacade : IEntityFacade<ICategory>
    {
        IQuestionCategory GetQuestionCategory(int id);
        IQuestionCategory GetQuestionCategoryByName(string name);
        IQuestionCategory CreateQuestionCategory(string name);
        IThemeCategory GetThemeCategory(string name);
        IThemeCategory CreateThemeCategory(string name);
        IQuestionCategory AddQuestionToCategory(IQuestionCategory questionCategory, IQuestion question);
        /// <summary>
        /// Renames by id, so no category instance is passed or returned.
        /// </summary>
        void UpdateCategoryName(int id, string name);
        IEnumerable<ICategory> GetAll();
        IEnumerable<ICategory> GetQuestionCategories();
        IEnumerable<ICategory> GetThemeCategories();
    }
}
