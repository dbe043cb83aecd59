/*
 * Reads client ids from the Client table of the Evsano catalog on the server named by
 * BaseTools.ConnectionString, replacing whatever initial catalog that string carries. Each query
 * opens and disposes its own connection; only HasClient keeps state between calls.
 */
namespace Torrira.Installer.Helpers
{
    using System.Data.SqlClient;
    using System.Collections.Generic;

    /// <summary>
    /// Reads client ids from the Evsano database, whatever catalog the shared connection string
    /// names.
    /// </summary>
    public class ContextHelper
    {
        #region Construction & Initialization

        public ContextHelper()
        {
        }

        #endregion

        #region Data and methods

        /// <summary>
        /// Stays null until HasClient is first read, then records whether a client existed at that
        /// moment; later database changes are not seen by this instance.
        /// </summary>
        private bool? hasClient;
        public bool HasClient
        {
            get
            {
                if (!this.hasClient.HasValue)
                {
                    this.hasClient = GetClientId() != 0;
                }
                return this.hasClient.Value;
            }
        }

        /// <summary>
        /// Returns the Id of one row chosen by TOP 1 without ORDER BY, so SQL Server decides which
        /// client comes back when several exist; an empty table gives 0.
        /// </summary>
        public int GetClientId()
        {
            const string Sql = "SELECT TOP 1 [Id] FROM [Evsano].[dbo].[Client]";
            var builder = new SqlConnectionStringBuilder(BaseTools.ConnectionString);
            builder.InitialCatalog = "Evsano"; //bug20641
            using (var connection = new SqlConnection(builder.ConnectionString))
            {
                using (var cmd = new SqlCommand(Sql, connection))
                {
                    connection.Open();
                    var result = cmd.ExecuteScalar();
                    return result == null || result == System.DBNull.Value ? 0 : (int)result;
                }
            }
        }

        /// <summary>
        /// Returns every client Id in the order the reader yields them, or an empty list when the
        /// table has no rows.
        /// </summary>
        public List<int> GetClientIdList()
        {
            const string Sql = "SELECT [Id] FROM [Evsano].[dbo].[Client]";
            var builder = new SqlConnectionStringBuilder(BaseTools.ConnectionString);
            builder.InitialCatalog = "Evsano"; //bug20641
            using (var connection = new SqlConnection(builder.ConnectionString))
            {
                using (var cmd = new SqlCommand(Sql, connection))
                {
                    var idList = new List<int>();
                    connection.Open();
                    using (var reader = cmd.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            idList.Add(reader.GetInt32(0));
                        }
                    }
                    return idList;
                }
            }
        }

        #endregion
    }
}
