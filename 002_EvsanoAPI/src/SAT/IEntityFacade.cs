using Evsano.API.Entities;

namespace Evsano.API.SAT
{

    /// <summary>
    /// Base interface for entity management
    /// </summary>
    public interface IEntityFacade<T> where T : IEntity
    {
        /// <summary>
        /// Gets an <see cref="T:Evsano.API.Entities.IEntity" /> instance given its id
        /// </summary>
        /// <param name="_id">Id of the entity</param>
        /// <returns>The <see cref="T:Evsano.API.Entities.IEntity" /> instance</returns>
        T GetById(int _id);

        /// <summary>
        /// Deletes an entity
        /// </summary>
        /// <param name="_entity">Entity</param>
        void Delete(T _entity);

        /// <summary>
        /// Deletes an entity
        /// </summary>
        /// <param name="_id">Id of the entity</param>
        void Delete(int _id);
    }
}
