/*
 * Copies the id, name, translatable flag and type of a question setting definition into a
 * standalone object; the cache parameter is not read, and the class adds nothing beyond these
 * copied values.
 */
using System;
using Evsano.API.Entities;
using Torrira.SAT.DAL.Entities;

namespace Torrira.SAT.DAL.Caching.EntityCaching
{
    public class CachedQuestionSettingDefitinion : QuestionSettingDefinition, IQuestionSettingDefinition
    {
        public CachedQuestionSettingDefitinion(BaseQuestionnaireCache _cache, IQuestionSettingDefinition _questionSettingDefinition)
        {
            Id = _questionSettingDefinition.Id;
            Name = _questionSettingDefinition.Name;
            Translatable = _questionSettingDefinition.Translatable;
            Type = _questionSettingDefinition.Type;
        }
    }
}
