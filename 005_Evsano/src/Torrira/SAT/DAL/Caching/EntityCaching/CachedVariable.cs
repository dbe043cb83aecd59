/*
 * Holds a cache-side copy of a variable. The constructor copies its scalar fields and eagerly
 * builds the cached skip logic and the cached plain and translatable settings, each of which links
 * back to this instance. The choice list is deferred to a Lazy that resolves it through the shared
 * cache on first use, and the question is resolved by id on every read. All setters throw
 * UnableModifyCacheEntityPropertyException, and skip logic is reachable only through the IVariable
 * interface because the class-level SkipLogic override throws.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using Evsano.API.SAT;
using Torrira.SAT.DAL.Entities;
using Evsano.API.Entities;
using System;
using Torrira.SAT.DAL.Repositories;
using Evsano.API.Exceptions.SurveyEngine;

namespace Torrira.SAT.DAL.Caching.EntityCaching
{
    public class CachedVariable : Variable, IVariable
    {
        /// <summary>
        /// Shared cache used later for the lazy choice list and the question lookup.
        /// </summary>
        private BaseQuestionnaireCache cache;
        /// <summary>
        /// Null when the source variable has no skip logic.
        /// </summary>
        private CachedSkipLogic skipLogic;
        /// <summary>
        /// Created once per instance with the default thread-safety mode, so LoadChoiceList runs at
        /// most once and its result, or its exception, is kept for every later read.
        /// </summary>
        private Lazy<CachedChoiceList> choiceList;
        private List<VariableSetting> variableSettings;
        private LocalizableTextCollection<TranslatableVariableSetting> translatableVariableSettings;

        public CachedVariable(BaseQuestionnaireCache _cache, IVariable _variableToCache)
        {
            cache = _cache;
            Id = _variableToCache.Id;
            Name = _variableToCache.Name;
            QuestionId = _variableToCache.QuestionId;
            ChoiceListId = _variableToCache.ChoiceListId;
            DataType = _variableToCache.DataType;
            VariableType = _variableToCache.VariableType;
            HasOpenEnd = _variableToCache.HasOpenEnd;
            MaxMention = _variableToCache.MaxMention;
            if (_variableToCache.SkipLogic != null)
            {
                skipLogic = new CachedSkipLogic(_cache, _variableToCache.SkipLogic);
            }
            choiceList = new Lazy<CachedChoiceList>(LoadChoiceList);

            variableSettings = new List<VariableSetting>();
            foreach (IVariableSetting setting in _variableToCache.Settings)
            {
                variableSettings.Add(new CachedVariableSetting(_cache, this, setting));
            }

            translatableVariableSettings = new LocalizableTextCollection<TranslatableVariableSetting>();

            foreach (ITranslatableVariableSetting setting in _variableToCache.TranslatableVariableSettings)
            {
                this.translatableVariableSettings.Add(new CachedTranslatableVariableSetting(_cache, this,setting));
            }
        }

        /// <summary>
        /// Bypasses the cache and asks the given unit of work for this variable's id.
        /// </summary>
        public IEntity LoadFromDatabase(IUnitOfWork _exclusiveUnitOfWork)
        {
            return _exclusiveUnitOfWork.Variables.FindById(Id);
        }

        /// <summary>
        /// Returns null when ChoiceListId is unset. Otherwise it checks the cache; on a miss it
        /// takes an exclusive unit of work, checks again, and only then loads the list by id and
        /// stores it with CacheChoiceList. The unit of work is released in finally even if loading
        /// throws.
        /// </summary>
        public CachedChoiceList LoadChoiceList()
        {
            CachedChoiceList choiceList = null;

            if (ChoiceListId.HasValue)
            {
                choiceList = cache.GetChoiceListById(ChoiceListId.Value);
                if (choiceList == null)
                {
                    IUnitOfWork exclusiveUnitOfWork = cache.GetExclusiveUnitOfWork();
                    try
                    {
                        // The second lookup reuses a list cached while the unit of work was being
                        // acquired.
                        choiceList = cache.GetChoiceListById(ChoiceListId.Value);
                        if (choiceList == null)
                        {
                            choiceList = cache.CacheChoiceList(exclusiveUnitOfWork.ChoiceLists.FindById(ChoiceListId.Value));
                        }
                    }
                    finally
                    {
                        cache.ReleaseUnitOfWork(exclusiveUnitOfWork);
                    }
                }
            }
            return choiceList;
        }

        public override Question Question
        {
            get
            {
                return EntityCachingHelper.LoadCachedQuestion(cache, QuestionId);
            }
            set
            {
                throw new UnableModifyCacheEntityPropertyException();
            }
        }

        /// <summary>
        /// Checking the id first leaves the Lazy untouched for variables without a choice list.
        /// </summary>
        public override ChoiceList ChoiceList
        {
            get
            {
                if (ChoiceListId.HasValue)
                {
                    return choiceList.Value;
                }
                return null;
            }
            set
            {
                throw new UnableModifyCacheEntityPropertyException();
            }
        }

        IVariableSkipLogic IVariable.SkipLogic
        {
            get
            {
                return skipLogic;
            }
            set
            {
                throw new UnableModifyCacheEntityPropertyException();
            }
        }
        /// <summary>
        /// Class-typed access throws, so callers needing skip logic go through IVariable.SkipLogic,
        /// which returns the cached copy or null.
        /// </summary>
        public override VariableSkipLogic SkipLogic
        {
            get
            {
                throw new PropertyNotCachedException("CachedVariable.SkipLogic");
            }
            set
            {
                throw new UnableModifyCacheEntityPropertyException();
            }
        }

        public override ICollection<VariableSetting> Settings
        {
            get
            {
                return variableSettings;
            }
            set
            {
                throw new UnableModifyCacheEntityPropertyException();
            }
        }

        /// <summary>
        /// Same list as Settings, exposed through the interface; both views show the cached
        /// children built in the constructor.
        /// </summary>
        IEnumerable<IVariableSetting> IVariable.Settings
        {
            get
            {
                return variableSettings;
            }
            set
            {
                throw new UnableModifyCacheEntityPropertyException();
            }
        }


        public override ILocalizableTextCollection<TranslatableVariableSetting> TranslatableVariableSettings
        {
            get
            {
                return translatableVariableSettings;
            }
            set
            {
                throw new UnableModifyCacheEntityPropertyException();
            }
        }


        ILocalizableTextEnumerable<ITranslatableVariableSetting> IVariable.TranslatableVariableSettings 
        { 
            get
            {
                return translatableVariableSettings;
            } 
            set
            {
                throw new UnableModifyCacheEntityPropertyException();
            }  
        }
    }
}
