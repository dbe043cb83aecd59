/*
 * Copies only the name and value of a style property; the cache parameter is not read, and nothing
 * links the copy back to its style.
 */
using Evsano.API.Entities;
using Torrira.SAT.DAL.Entities;

namespace Torrira.SAT.DAL.Caching.EntityCaching
{
    public class CachedQuestionTypeStyleProperty : QuestionTypeStyleProperty, IQuestionTypeStyleProperty
    {
        public CachedQuestionTypeStyleProperty(BaseQuestionnaireCache _cache, IQuestionTypeStyleProperty _questionTypeStyleProperty)
        {
            Name = _questionTypeStyleProperty.Name;

            Value = _questionTypeStyleProperty.Value;
        }
    }
}
