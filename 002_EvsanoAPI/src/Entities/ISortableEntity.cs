/*
 * Models an entity ordered by Position that also exposes a read-only ContainedList of sortable
 * entities.
 */
using System.Collections.Generic;

namespace Evsano.API.Entities
{
    public interface ISortableEntity : IEntity
    {
        int Position { get; set; }
        IEnumerable<ISortableEntity> ContainedList { get; }
    }
}
