/*
 * Snapshots the link between a question type and a question setting definition. It keeps the
 * owning cached type, takes the setting definition from the cache (caching it on a miss) and
 * copies the default value. Both foreign-key ids are set from the resolved objects, so they agree
 * with the navigation properties, and assigning to those properties throws.
 */
using Evsano.API.Entities;
using Evsano.API.Exceptions.SurveyEngine;
using Torrira.SAT.DAL.Entities;

namespace Torrira.SAT.DAL.Caching.EntityCaching
{
    public class CachedQuestionTypeSettingDefitinion : QuestionTypeSettingDefinition, IQuestionTypeSettingDefinition
    {
        private CachedQuestionType questionType;
        private CachedQuestionSettingDefitinion questionSettingDefitinion;

        public CachedQuestionTypeSettingDefitinion(BaseQuestionnaireCache _cache, CachedQuestionType _questionType, IQuestionTypeSettingDefinition _questionTypeSettingDefinitionToCache)
        {
            questionType = _questionType;
            // Resolved first because QuestionSettingDefinitionId is assigned below from its Id; a
            // null result would throw there.
            questionSettingDefitinion = LoadCachedQuestionSettingDefinition(_cache, _questionTypeSettingDefinitionToCache);
            DefaultValue = _questionTypeSettingDefinitionToCache.DefaultValue;
            // Read from the owner that was passed in, whose Id CachedQuestionType assigns before
            // it builds these objects.
            QuestionTypeId = questionType.Id;
            QuestionSettingDefinitionId = questionSettingDefitinion.Id;
        }

        public override QuestionType QuestionType
        {
            get { return questionType; }
            set { throw new UnableModifyCacheEntityPropertyException(); }
        }
        public override QuestionSettingDefinition QuestionSettingDefinition
        {
            get { return questionSettingDefitinion; }
            set { throw new UnableModifyCacheEntityPropertyException(); }
        }

        /// <summary>
        /// Uses the same lookup-then-cache steps as CachedQuestionSetting, keyed by the source's
        /// QuestionSettingDefinitionId; on null it caches the source's navigation object.
        /// </summary>
        private CachedQuestionSettingDefitinion LoadCachedQuestionSettingDefinition(BaseQuestionnaireCache _cache, IQuestionTypeSettingDefinition _questionTypeSettingDefinitionToCache)
        {
            CachedQuestionSettingDefitinion csd = _cache.GetQuestionSettingDefinitionById(_questionTypeSettingDefinitionToCache.QuestionSettingDefinitionId);

            // Shouldn't happen after first caching
            if (csd == null)
            {
                csd = _cache.CacheQuestionSettingDefinition(_questionTypeSettingDefinitionToCache.QuestionSettingDefinition);
            }

            return csd;
        }
    }
}
