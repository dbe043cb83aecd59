/*
 * Gives the read-only view shared by randomized ranges: start and end entity ids, a pattern, an
 * optional synchronized partner, a group count and a seed adjustment.
 */
using Evsano.API.Enums;

namespace Evsano.API.Entities
{
    public interface IEntitiesRandomization : IEntity
    {
        int StartEntityId { get; }
        int EndEntityId { get; }
        RandomizationPattern RandomizationPattern { get; set; }
        IEntitiesRandomization SynchronizeWithEntitiesRandomization { get; }
        int? GroupCount { get; }
        int? SeedAjustment { get; }
    }
}
