namespace Evsano.Model.EvsanoDatabase.EntityCaching
{
    /// <summary>
    /// An object cached from a <see cref="DatabaseServer"/> entity.
    /// </summary>
    public class CachedDatabaseServer : DatabaseServer
    {
        /// <summary>
        /// Constructs a new instance of <see cref="CachedDatabaseServer"/> object from a <see cref="DatabaseServer"/> entity.
        /// </summary>
        /// <param name="databaseServerToCache">The database server entity to be cached.</param>
        public CachedDatabaseServer(DatabaseServer databaseServerToCache)
        {           
            // A null source throws here, which is why CachedClient checks the reporting server
            // before calling this.
            this.Id = databaseServerToCache.Id;
            this.Name = databaseServerToCache.Name;
            this.ServerName = databaseServerToCache.ServerName;
            this.EncryptedPassword = databaseServerToCache.EncryptedPassword;
        }
    }
}
