namespace Torrira.SAT.DAL.UnitOfWork
{
    using System.Data.Entity;
    using Evsano.API.Entities;
    using Evsano.API.SAT;

    /// <summary>
    /// The base unit of work.
    /// </summary>
    public abstract class BaseUnitOfWork
    {
        /// <summary>
        /// The create object.
        /// </summary>
        /// <typeparam name="T">
        /// The type to create
        /// </typeparam>
        /// <returns>
        /// The object created
        /// </returns>
        public abstract T CreateObject<T>() where T : class, IEntity, new();
    }
}
