/*
 * Snapshots one question setting for a cached question. Scalar fields are copied, skip logic is
 * copied only when the source has it, and the setting definition comes from the cache, which
 * caches it on a miss. QuestionSettingDefinitionId is then set from the resolved definition, so
 * the id and the object agree.
 */
using System;
using Evsano.API.Entities;
using Evsano.API.Exceptions.SurveyEngine;
using Torrira.SAT.DAL.Entities;

namespace Torrira.SAT.DAL.Caching.EntityCaching
{
    public class CachedQuestionSetting : QuestionSetting, IQuestionSetting
    {
        private CachedQuestion question;
        private CachedSkipLogic skipLogic;
        private CachedQuestionSettingDefitinion questionSettingDefinition;

        public CachedQuestionSetting(BaseQuestionnaireCache _cache, CachedQuestion _question, IQuestionSetting _questionSetting)
        {
            Id = _questionSetting.Id;
            Version = _questionSetting.Version;
            QuestionId = _questionSetting.QuestionId;
            question = _question;
            Value = _questionSetting.Value;

            // Without skip logic the field stays null, and the SkipLogic interface property then
            // returns null.
            if (_questionSetting.SkipLogic != null)
            {
                // The source's QuestionId is passed along so the copied skip logic reports it
                // through its own QuestionId.
                skipLogic = new CachedSkipLogic(_cache, _questionSetting.SkipLogic, _questionSetting.QuestionId);
            }
            
            questionSettingDefinition = LoadCachedQuestionSettingDefinition(_cache, _questionSetting);
            // Taken from the resolved definition rather than from the source, so it matches what
            // QuestionSettingDefinition returns.
            QuestionSettingDefinitionId = questionSettingDefinition.Id;
        }

        public override QuestionSettingDefinition QuestionSettingDefinition
        {
            get { return questionSettingDefinition; }
            set { throw new UnableModifyCacheEntityPropertyException(); }
        }
        IQuestionSettingSkipLogic IQuestionSetting.SkipLogic
        {
            get { return skipLogic; }
            set { throw new UnableModifyCacheEntityPropertyException(); }
        }
        /// <summary>
        /// Looks up the definition by the source's definition id. On null it caches the source's
        /// QuestionSettingDefinition object and returns the result.
        /// </summary>
        private CachedQuestionSettingDefitinion LoadCachedQuestionSettingDefinition(BaseQuestionnaireCache _cache, IQuestionSetting _questionSetting)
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
