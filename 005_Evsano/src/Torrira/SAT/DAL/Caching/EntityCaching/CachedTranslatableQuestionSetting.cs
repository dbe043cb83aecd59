/*
 * Snapshots a per-language question setting for a cached question. The scalar fields, language and
 * text are copied, skip logic is copied only when the source has it, and the setting definition
 * comes from the cache, which caches it on a miss. The owning question is kept and returned by
 * Question, and assigning to any of the navigation properties throws.
 */
using System;
using Evsano.API.Entities;
using Evsano.API.Exceptions.SurveyEngine;
using Torrira.SAT.DAL.Entities;

namespace Torrira.SAT.DAL.Caching.EntityCaching
{
    public class CachedTranslatableQuestionSetting : TranslatableQuestionSetting, ITranslatableQuestionSetting
    {
        private CachedQuestion question;
        private CachedSkipLogic skipLogic;
        private CachedQuestionSettingDefitinion questionSettingDefinition;

        /// <summary>
        /// Leaves the question, skip logic and definition null, so Question,
        /// QuestionSettingDefinition and SkipLogic all return null on an instance built this way.
        /// </summary>
        public CachedTranslatableQuestionSetting()
        {
        }
        public CachedTranslatableQuestionSetting(BaseQuestionnaireCache _cache, CachedQuestion _question, ITranslatableQuestionSetting _questionSetting)
        {
            Id = _questionSetting.Id;
            Version = _questionSetting.Version;
            QuestionId = _questionSetting.QuestionId;
            question = _question;
            Language = _questionSetting.Language;
            Text = _questionSetting.Text;

            // Without skip logic the field stays null, and the interface SkipLogic property
            // returns null.
            if (_questionSetting.SkipLogic != null)
            {
                skipLogic = new CachedSkipLogic(_cache, _questionSetting.SkipLogic, _questionSetting.QuestionId);
            }
            
            // Resolved first because the next line reads its Id; a null result would throw there.
            questionSettingDefinition = LoadCachedQuestionSettingDefinition(_cache, _questionSetting);
            QuestionSettingDefinitionId = questionSettingDefinition.Id;
        }

        public override QuestionSettingDefinition QuestionSettingDefinition
        {
            get { return questionSettingDefinition; }
            set { throw new UnableModifyCacheEntityPropertyException(); }
        }
        IQuestionSettingSkipLogic ITranslatableQuestionSetting.SkipLogic
        {
            get { return skipLogic; }
            set { throw new UnableModifyCacheEntityPropertyException(); }
        }
        /// <summary>
        /// Returns the owner passed to the constructor, not a lookup by QuestionId.
        /// </summary>
        public override Question Question
        {
            get { return question; }
            set { throw new UnableModifyCacheEntityPropertyException(); }
        }
        /// <summary>
        /// Looks up the definition by the source's QuestionSettingDefinitionId. On null it hands
        /// the source's QuestionSettingDefinition object to the cache and returns what the cache
        /// gives back.
        /// </summary>
        private CachedQuestionSettingDefitinion LoadCachedQuestionSettingDefinition(BaseQuestionnaireCache _cache, ITranslatableQuestionSetting _questionSetting)
        {
            CachedQuestionSettingDefitinion csd = _cache.GetQuestionSettingDefinitionById(_questionSetting.QuestionSettingDefinitionId);

            // Shouldn't happen after first caching
            if (csd == null)
            {
                csd = _cache.CacheQuestionSettingDefinition(_questionSetting.QuestionSettingDefinition);
            }

            return csd;
        }
    }
}
