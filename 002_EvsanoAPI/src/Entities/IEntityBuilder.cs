namespace Evsano.API.Entities
{
    /// <summary>
    /// Builder that produces a fully built entity of type I.
    /// </summary>
    public interface IEntityBuilder<I> where I : IEntity
    {
        /// <summary>
        /// Builds/creates the entity
        /// </summary>
        /// <returns>The entity</returns>
        I Build();
    }
}
