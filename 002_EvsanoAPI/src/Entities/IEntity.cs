using System;
using Evsano.Resources;

namespace Evsano.API.Entities
{
    /// <summary>
    /// Represents the interface for all entities.
    /// </summary>
    public interface IEntity
    {
        /// <summary>
        /// Gets or sets id.
        /// </summary>
        int Id { get; set; }
        /// <summary>
        /// Read-only version number, so callers cannot change it.
        /// </summary>
        int Version { get; }

        /// <summary>
        /// CreateCopy copies this entity only, while CreateDeepCopy also copies the entities it
        /// owns.
        /// </summary>
        IEntity CreateCopy();
        IEntity CreateDeepCopy();
    }
}
