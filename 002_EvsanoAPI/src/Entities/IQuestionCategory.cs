/*
 * Models a category that also lists the questions placed in it.
 */
using System.Collections.Generic;

namespace Evsano.API.Entities
{
    public interface IQuestionCategory: ICategory
    {
        IEnumerable<IQuestion> Questions { get; set; }
    }
}
