/*
 * Serves question and theme categories from the unit of work's single Categories repository,
 * telling the two kinds apart by filtering on the concrete QuestionCategory and ThemeCategory
 * types. Lookups by id or name use SingleOrDefault, so they return null when nothing matches and
 * throw when more than one category matches. New categories come from the two injected builders
 * and get only their name set here. Deleting and renaming act on entities found through GetById.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Evsano.API.Entities;
using Evsano.API.SAT;
using Torrira.SAT.DAL.Entities;
using Torrira.SAT.DAL.Entities.Builders;


namespace Torrira.SAT.BLL.Facades
{
    public class CategoryFacade : EntityFacade<ICategory>, ICategoryFacade
    {
        /// <summary>
        /// Used only by CreateQuestionCategory; the theme builder below serves CreateThemeCategory.
        /// </summary>
        private IEntityBuilder<IQuestionCategory> questionCategoryBuilder;
        private IEntityBuilder<IThemeCategory> _themeCategoryBuilder;

        internal CategoryFacade(IUnitOfWork _unitOfWork, IQuestionnaireContext _context, IEntityBuilder<IQuestionCategory> _questionCategoryBuilder, IEntityBuilder<IThemeCategory> _themeCategoryBuilder)
            : base(_unitOfWork, _context)
        {
            this.questionCategoryBuilder = _questionCategoryBuilder;
            this._themeCategoryBuilder = _themeCategoryBuilder;
        }

        public override ICategory GetById(int _id)
        {
            // Finds either kind of category, unlike the typed lookups below; UpdateCategoryName
            // depends on this.
            return this.unitOfWork.Categories.FindById(_id);
        }

        public override void Delete(ICategory _entity)
        {
            try
            {
                this.unitOfWork.Categories.Remove(_entity);
            }
            catch (Exception e)
            {
                // Any failure from Remove is replaced by an exception carrying a fixed message
                // key, with the original kept as the inner exception.
                throw new Exception("##ErrorMessage_CategoryisAssociedWithQuestion##", e);
            }
        }

        #region ICategoryFacade Members

        public IQuestionCategory GetQuestionCategory(int _id)
        {
            return this.unitOfWork.Categories.OfType<QuestionCategory>().SingleOrDefault(category => category.Id == _id);
        }

        /// <summary>
        /// Get by Question Category by name
        /// </summary>
        /// <param name="_name">Name of the Question Category</param>
        public IQuestionCategory GetQuestionCategoryByName(string _name)
        {
            return this.unitOfWork.Categories.OfType<QuestionCategory>().SingleOrDefault(category => category.Name == _name);
        }

        /// <summary>
        /// Get Question Categories.
        /// </summary>
        public IEnumerable<ICategory> GetQuestionCategories()
        {
            // ToList runs the query at once and returns the names in ascending order, whereas
            // GetAll below stays deferred.
            return this.unitOfWork.Categories.OfType<QuestionCategory>().OrderBy(category => category.Name).ToList();
        }

        /// <summary>
        /// Get theme category by name
        /// </summary>
        public IThemeCategory GetThemeCategory(string _name)
        {
            return this.unitOfWork.Categories.OfType<ThemeCategory>().SingleOrDefault(x => x.Name == _name);
        }

        /// <summary>
        /// Get Theme Categories.
        /// </summary>
        public IEnumerable<ICategory> GetThemeCategories()
        {
            return this.unitOfWork.Categories.OfType<ThemeCategory>().OrderBy(category => category.Name).ToList();
        }

        /// <summary>
        /// Get all
        /// </summary>
        public IEnumerable<ICategory> GetAll()
        {
            // AsEnumerable leaves the sorted query unexecuted until the caller enumerates it.
            return this.unitOfWork.Categories.FindAll().OrderBy(category => category.Name).AsEnumerable();
        }

        /// <summary>
        /// Assign a question category to a question.
        /// </summary>
        public IQuestionCategory AddQuestionToCategory(IQuestionCategory _questionCategory, IQuestion _question)
        {
            // Only the question's side is set, and the category passed in is returned unchanged.
            _question.QuestionCategory = _questionCategory;
            return _questionCategory;
        }

        /// <summary>
        /// Create a question category
        /// </summary>
        public IQuestionCategory CreateQuestionCategory(string _name)
        {
            // The name is set after Build, so it replaces any name the builder assigned; for
            // example, CreateQuestionCategory("Demographics") yields a category named
            // "Demographics".
            IQuestionCategory q = this.questionCategoryBuilder.Build();
            q.Name = _name;
            return q;
        }

        /// <summary>
        /// Create a new Theme Category
        /// </summary>
        public IThemeCategory CreateThemeCategory(string _name)
        {
            IThemeCategory q = this._themeCategoryBuilder.Build();
            q.Name = _name;
            return q;
        }

        /// <summary>
        /// Updates the name of the category
        /// </summary>
        /// <param name="_id">Id of the Category</param>
        /// <param name="_name">Name to be set</param>
        public void UpdateCategoryName(int _id, string _name)
        {
            // The id must belong to an existing category of either kind, because the result of
            // GetById is used without a null check.
            GetById(_id).Name = _name;
        }
        #endregion
    }
}
