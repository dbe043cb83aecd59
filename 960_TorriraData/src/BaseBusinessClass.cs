using Torrira.Common.DataAccessLayer;

namespace Torrira.Data
{
    /// <summary>
    /// Base of the business and data-layer classes: database clients on the Torrira system database
    /// that DataManager was initialized with.
    /// </summary>
    public partial class BaseBusinessClass
    {
        /// <summary>
        /// A new client on the system database; the caller closes it.
        /// </summary>
        public static VxDbClient CreateSystemDbClient()
        {
            return new VxDbClient(VxDbType.Sql, DataManager.TorriraSystemDBConnectionString);
        }
    }
}
