/*
 * Copies only the Id and Name of a question type group into a cached instance.
 */
using Evsano.API.Entities;
using Torrira.SAT.DAL.Entities;

namespace Torrira.SAT.DAL.Caching.EntityCaching
{
    public class CachedQuestionTypeGroup: QuestionTypeGroup, IQuestionTypeGroup
    {
        public CachedQuestionTypeGroup(BaseQuestionnaireCache _cache, IQuestionTypeGroup _questionTypeGroupToCache)
        {
            Id = _questionTypeGroupToCache.Id;
            Name = _questionTypeGroupToCache.Name;
        }
    }
}
