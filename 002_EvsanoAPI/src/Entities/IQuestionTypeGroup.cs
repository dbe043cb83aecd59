/*
 * Models a named group of question types ordered by a byte DisplayOrder.
 */
using System.Collections.Generic;

namespace Evsano.API.Entities
{
    public interface IQuestionTypeGroup : IEntity
    {
        string Name { get; set; }
        byte DisplayOrder { get; set; }
        IEnumerable<IQuestionType> QuestionTypes { get; set; }
    }
}
