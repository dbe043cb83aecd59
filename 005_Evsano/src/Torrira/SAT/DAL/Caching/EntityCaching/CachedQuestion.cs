/*
 * Builds a read-only snapshot of a question from any IQuestion. The constructor copies the scalar
 * fields, then wraps each short text, text, title, setting and translatable setting in its cached
 * counterpart and passes this instance in as the owner. The question type is looked up in the
 * cache by id and is only created when the lookup returns null. Block is not stored; each read
 * resolves BlockId through EntityCachingHelper and the cache. Every setter here throws
 * UnableModifyCacheEntityPropertyException, and the getters for category, pre-load and post-answer
 * actions, ask logic and skip logic throw PropertyNotCachedException.
 */
using System;
using System.Collections.Generic;
using Evsano.API.Entities;
using Evsano.API.Exceptions.SurveyEngine;
using Torrira.SAT.DAL.Entities;

namespace Torrira.SAT.DAL.Caching.EntityCaching
{
    public class CachedQuestion : Question, IQuestion
    {
        /// <summary>
        /// Kept after construction so that Block can be resolved from BlockId on each read.
        /// </summary>
        private BaseQuestionnaireCache cache;
        private CachedQuestionType questionType;
        private List<QuestionSetting> questionSettings;
        private LocalizableTextCollection<TranslatableQuestionSetting> translatableQuestionSettings;
        private LocalizableTextCollection<QuestionShortText> shortTexts;
        private LocalizableTextCollection<QuestionText> texts;
        private LocalizableTextCollection<QuestionTitle> titles;
        private ICollection<Variable> variables;

        public CachedQuestion(BaseQuestionnaireCache _cache, IQuestion _questionToCache)
        {
            cache = _cache;
            Id = _questionToCache.Id;
            Name = _questionToCache.Name;
            Active = _questionToCache.Active;
            AnswerRequired = _questionToCache.AnswerRequired;
            BlockId = _questionToCache.BlockId;
            Position = _questionToCache.Position;
            // This reads _questionToCache.Type.Id, so the source must have its Type set; a null
            // Type throws a NullReferenceException here.
            questionType = LoadCachedQuestionType(_cache, _questionToCache);

            shortTexts = new LocalizableTextCollection<QuestionShortText>();
            foreach (IQuestionShortText qst in _questionToCache.ShortTexts)
            {
                // Each child is given this instance while the constructor is still running, so at
                // this point only the fields assigned above are set on it.
                shortTexts.Add(new CachedQuestionShortText(qst, this));
            }

            texts = new LocalizableTextCollection<QuestionText>();
            foreach (IQuestionText qt in _questionToCache.Texts)
            {
                texts.Add(new CachedQuestionText(qt, this));
            }

            titles = new LocalizableTextCollection<QuestionTitle>();
            foreach (IQuestionTitle qt in _questionToCache.Titles)
            {
                titles.Add(new CachedQuestionTitle(qt, this));
            }

            questionSettings = new List<QuestionSetting>();
            foreach (IQuestionSetting qs in _questionToCache.Settings)
            {
                // Settings also receive the cache, so each one can share a question setting
                // definition through it and build its own copy of any skip logic.
                questionSettings.Add(new CachedQuestionSetting(_cache, this, qs));
            }

            translatableQuestionSettings = new LocalizableTextCollection<TranslatableQuestionSetting>();
            foreach (ITranslatableQuestionSetting tqs in _questionToCache.TranslatableQuestionSettings)
            {
                translatableQuestionSettings.Add(new CachedTranslatableQuestionSetting(_cache, this, tqs));
            }

            // Built from the source's variables, the cache's GetVariableById method and a lambda
            // that hands an entity to CacheVariable; how these are used is up to
            // CachedEntityCollection.
            variables = new CachedEntityCollection<IVariable, Variable>(
                _questionToCache.Variables,
                _cache.GetVariableById,
                entity => _cache.CacheVariable(entity));
        }

        public override QuestionType Type
        {
            get { return questionType; }
            set { throw new UnableModifyCacheEntityPropertyException(); }
        }
        /// <summary>
        /// If the cache already holds a type with the source's Type.Id, that object is returned. If
        /// the lookup returns null, the source type is passed to CacheQuestionType and its return
        /// value is used. A second question whose type id the cache already knows therefore gets
        /// what GetQuestionTypeById returns, not a new copy.
        /// </summary>
        private CachedQuestionType LoadCachedQuestionType(BaseQuestionnaireCache _cache, IQuestion _questionToCache)
        {
            CachedQuestionType cqt = _cache.GetQuestionTypeById(_questionToCache.Type.Id);

            if (cqt == null)
            {
                cqt = _cache.CacheQuestionType(_questionToCache.Type);
            }

            return cqt;
        }

        public override Block Block
        {
            // Looked up on every read, so the result reflects what the cache holds at that moment,
            // not at construction.
            get { return EntityCachingHelper.LoadCachedBlock(cache, BlockId); }
            set { throw new UnableModifyCacheEntityPropertyException(); }
        }

        public override ICollection<QuestionSetting> Settings
        {
            get { return questionSettings; }
            set { throw new UnableModifyCacheEntityPropertyException(); }
        }
        /// <summary>
        /// This explicit interface implementation returns the same list as Settings, so both views
        /// share one collection.
        /// </summary>
        IEnumerable<IQuestionSetting> IQuestion.Settings
        {
            get { return questionSettings; }
            set { throw new UnableModifyCacheEntityPropertyException(); }
        }

        public override ILocalizableTextCollection<TranslatableQuestionSetting> TranslatableQuestionSettings
        {
            get { return translatableQuestionSettings; }
            set { throw new UnableModifyCacheEntityPropertyException(); }
        }
        /// <summary>
        /// Returns the same collection as the public TranslatableQuestionSettings property, typed
        /// for the interface.
        /// </summary>
        ILocalizableTextEnumerable<ITranslatableQuestionSetting> IQuestion.TranslatableQuestionSettings
        {
            get { return translatableQuestionSettings; }
            set { throw new UnableModifyCacheEntityPropertyException(); }
        }

        public override ILocalizableTextCollection<QuestionShortText> ShortTexts
        {
            get { return shortTexts; }
            set { throw new UnableModifyCacheEntityPropertyException(); }
        }
        public override ILocalizableTextCollection<QuestionText> Texts
        {
            get { return texts; }
            set { throw new UnableModifyCacheEntityPropertyException(); }
        }
        public override ILocalizableTextCollection<QuestionTitle> Titles
        {
            get { return titles; }
            set { throw new UnableModifyCacheEntityPropertyException(); }
        }
        public override ICollection<Variable> Variables
        {
            get { return variables; }
            set { throw new UnableModifyCacheEntityPropertyException(); }
        }

        #region Unsupported properties
        /// <summary>
        /// Reading any property in this group throws PropertyNotCachedException with the property's
        /// name, because the constructor takes no copy of these values.
        /// </summary>
        public override QuestionCategory QuestionCategory
        {
            get { throw new PropertyNotCachedException("CachedQuestion.QuestionCategory"); }
            set { throw new UnableModifyCacheEntityPropertyException(); }
        }
        public override ICollection<QuestionPreLoadAction> PreLoadActions
        {
            get { throw new PropertyNotCachedException("CachedQuestion.PreLoadActions"); }
            set { throw new UnableModifyCacheEntityPropertyException(); }
        }
        public override ICollection<QuestionPostAnswerAction> PostAnswerActions
        {
            get { throw new PropertyNotCachedException("CachedQuestion.PostAnswerActions"); }
            set { throw new UnableModifyCacheEntityPropertyException(); }
        }
        public override QuestionAskLogic AskQuestionLogic
        {
            get { throw new PropertyNotCachedException("CachedQuestion.AskQuestionLogic"); }
            set { throw new UnableModifyCacheEntityPropertyException(); }
        }
        public override SkipQuestionLogic SkipQuestionLogic
        {
            get { throw new PropertyNotCachedException("CachedQuestion.SkipQuestionLogic"); }
            set { throw new UnableModifyCacheEntityPropertyException(); }
        }
        #endregion
    }
}
