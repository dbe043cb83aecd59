/*
 * Models a named message code along with its default texts across languages.
 */
using System.Collections.Generic;

namespace Evsano.API.Entities
{
    public interface IMessageCode : IEntity
    {
        string Name { get; set; }
        IEnumerable<IDefaultMessageText> DefaultErrorMessageTexts { get; set; }

    }
}
