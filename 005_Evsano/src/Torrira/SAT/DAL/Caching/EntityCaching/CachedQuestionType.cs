/*
 * Snapshots a question type. The constructor copies its identifying, template, control and manager
 * fields. It then builds a cached type group, one cached setting definition for each source
 * definition and one cached style for each source style, and gives each of them this type as its
 * owner. The interface views of the setting definitions, styles and group return these copies and
 * reject assignment. LoadFromDatabase goes back to a unit of work for a fresh entity with the same
 * Id, with its setting definitions included.
 */
using Evsano.API.Entities;
using Evsano.API.Exceptions.SurveyEngine;
using Evsano.API.SAT;
using System.Collections.Generic;
using System.Linq;
using Torrira.SAT.DAL.Entities;

namespace Torrira.SAT.DAL.Caching.EntityCaching
{
    public class CachedQuestionType : QuestionType, IQuestionType
    {
        private BaseQuestionnaireCache cache;
        private List<QuestionTypeSettingDefinition> typeSettings;
        private List<QuestionTypeStyle> typeStyles;
        private CachedQuestionTypeGroup typeGroup;

        public CachedQuestionType(BaseQuestionnaireCache _cache, IQuestionType _questionTypeToCache)
        {
            // Stored, but nothing shown in this class reads it after construction.
            cache = _cache;
            Id = _questionTypeToCache.Id;
            Name = _questionTypeToCache.Name;
            QuestionHTMLTemplate = _questionTypeToCache.QuestionHTMLTemplate;
            DisplayIconUrl = _questionTypeToCache.DisplayIconUrl;
            EditorControlName = _questionTypeToCache.EditorControlName;
            QuickEditorControlName = _questionTypeToCache.QuickEditorControlName;
            TranslatorControlName = _questionTypeToCache.TranslatorControlName;
            ValidatorClassName = _questionTypeToCache.ValidatorClassName;
            ManagerAssemblyName = _questionTypeToCache.ManagerAssemblyName;
            ManagerClassName = _questionTypeToCache.ManagerClassName;
            IsSingleVariable = _questionTypeToCache.IsSingleVariable;
            HasNoRender = _questionTypeToCache.HasNoRender;
            QuestionTypeGroupId = _questionTypeToCache.QuestionTypeGroupId;

            // Unlike the question type in CachedQuestion, the group is constructed directly here
            // rather than looked up in the cache, so each cached type holds its own group object.
            typeGroup = new CachedQuestionTypeGroup(_cache, _questionTypeToCache.QuestionTypeGroup);

            typeSettings = new List<QuestionTypeSettingDefinition>();
            foreach (IQuestionTypeSettingDefinition qtsd in _questionTypeToCache.QuestionTypeSettingDefinitions)
            {
                // Id is already assigned above, so each setting definition can read this type's Id
                // as its QuestionTypeId. Each one also resolves its shared question setting
                // definition through the cache.
                typeSettings.Add(new CachedQuestionTypeSettingDefitinion(_cache, this, qtsd));
            }

            typeStyles = new List<QuestionTypeStyle>();
            foreach (IQuestionTypeStyle qtd in _questionTypeToCache.QuestionTypeStyles)
            {
                typeStyles.Add(new CachedQuestionTypeStyle(_cache, this, qtd));
            }
        }

        /// <summary>
        /// Queries QuestionTypes through the given unit of work and eagerly loads
        /// QuestionTypeSettingDefinitions. It returns the first match on this Id, or null if none
        /// matches, and leaves the cached copy unchanged.
        /// </summary>
        public IEntity LoadFromDatabase(IUnitOfWork _exclusiveUnitOfWork)
        {
            return _exclusiveUnitOfWork.QuestionTypes
                .GetQueryable()
                .Include("QuestionTypeSettingDefinitions")
                .FirstOrDefault(o => o.Id == Id);
        }

        #region Overriden properties

        public override ICollection<QuestionTypeSettingDefinition> QuestionTypeSettingDefinitions
        {
            get
            {
                return typeSettings;
            }

            set
            {
                base.QuestionTypeSettingDefinitions = value;
            }
        }
        /// <summary>
        /// Returns the same list as the public property, typed for the interface.
        /// </summary>
        IEnumerable<IQuestionTypeSettingDefinition> IQuestionType.QuestionTypeSettingDefinitions
        {
            get { return typeSettings; }
            set { throw new UnableModifyCacheEntityPropertyException(); }
        }

        IEnumerable<IQuestionTypeStyle> IQuestionType.QuestionTypeStyles
        {
            get { return typeStyles; }
            set { throw new UnableModifyCacheEntityPropertyException(); }
        }

        IQuestionTypeGroup IQuestionType.QuestionTypeGroup
        {
            get { return typeGroup; }
            set { throw new UnableModifyCacheEntityPropertyException(); }
        }
        #endregion
    }
}
