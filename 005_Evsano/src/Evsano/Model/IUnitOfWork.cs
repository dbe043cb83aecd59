using System;
using System.Data.Objects;
using System.Collections.Generic;
using System.Data.Common;

namespace Evsano.Model
{
    /// <summary>Implements the UnitOfWork pattern to coordinate the work of multiple
    /// repositories by sharing a common Entity Framework.  The EntityFramework (ObjectContext)
    /// keeps entities in its cache and tracks changes.</summary>
    /// <remarks>UnitOfWork is released and should be disposed of after use.</remarks>
    public interface IUnitOfWork : IDisposable
    {
        bool DefaultSecurityCheck { get; }

        int SaveChanges();

        T CreateObject<T>() where T : class, new();

        /// <summary>Gets an enumeration of repositories used by this UnitOfWork.</summary>
        IEnumerable<IRepository> Repositories { get; }
        /// <summary>
        /// commandText is raw store SQL, and its values go in parameters. Result columns are mapped
        /// onto T by name.
        /// </summary>
        IEnumerable<T> ExecuteStoreQuery<T>(string commandText, params object[] parameters);
        /// <summary>
        /// Materializes rows from an open reader into T. The caller keeps ownership of the reader.
        /// </summary>
        IEnumerable<T> Translate<T>(DbDataReader reader);
        event ContextResetEventHandler ContextReset;
        /// <summary>
        /// Under the standard RefreshMode rules, StoreWins overwrites the entity's tracked values
        /// with database values. ClientWins keeps local edits and marks them to be written on the
        /// next SaveChanges.
        /// </summary>
        void Refresh(RefreshMode refreshMode, object entity);
    }
}
