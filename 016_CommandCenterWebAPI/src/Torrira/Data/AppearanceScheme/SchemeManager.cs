using System;
using System.Data;
using Torrira.Common.DataAccessLayer;

namespace Torrira.Data.AppearanceScheme
{
    /// <summary>
    /// The appearance schemes of each company (a named set of appearance properties, the scheme
    /// data string, saved by a user), one row a scheme in the AppearanceScheme table of the system
    /// database (see AppearanceScheme.sql beside this file).
    /// </summary>
    public class SchemeManager
    {
        public static SchemeManager Instance { get; } = new SchemeManager();

        /// <summary>The company's schemes: one table, columns id, companyId, UserId, name and data.</summary>
        public DataSet GetSchemesFromCompany(uint companyId)
        {
            return BaseBusinessClass.CreateSystemDbClient().ExecuteQuery(
                "SELECT [id], [companyId], [UserId], [name], [data] FROM [AppearanceScheme] WHERE [companyId] = @companyId ORDER BY [id]",
                new[] { new VxDbParameter(VxDbType.Sql, "@companyId", (object)(int)companyId) });
        }

        /// <summary>The scheme's data string, null when there is no such scheme.</summary>
        public string GetSchemeData(int schemeId)
        {
            DataSet ds = BaseBusinessClass.CreateSystemDbClient().ExecuteQuery(
                "SELECT [data] FROM [AppearanceScheme] WHERE [id] = @id",
                new[] { new VxDbParameter(VxDbType.Sql, "@id", (object)schemeId) });
            return ds != null && ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0 ? Convert.ToString(ds.Tables[0].Rows[0][0]) : null;
        }

        /// <summary>
        /// Saves the user's scheme of that name in the company: its data replaced when the user
        /// has one of that name already, else a new scheme.
        /// </summary>
        public void Add(uint companyId, int userId, string name, string data)
        {
            BaseBusinessClass.CreateSystemDbClient().ExecuteNonQuery(
                "UPDATE [AppearanceScheme] SET [data] = @data WHERE [companyId] = @companyId AND [UserId] = @userId AND [name] = @name; " +
                "IF @@ROWCOUNT = 0 INSERT INTO [AppearanceScheme] ([companyId], [UserId], [name], [data]) VALUES (@companyId, @userId, @name, @data)",
                new[]
                {
                    new VxDbParameter(VxDbType.Sql, "@companyId", (object)(int)companyId),
                    new VxDbParameter(VxDbType.Sql, "@userId", (object)userId),
                    new VxDbParameter(VxDbType.Sql, "@name", (object)name ?? string.Empty),
                    new VxDbParameter(VxDbType.Sql, "@data", (object)data ?? string.Empty)
                });
        }

        public void Delete(int schemeId)
        {
            BaseBusinessClass.CreateSystemDbClient().ExecuteNonQuery(
                "DELETE FROM [AppearanceScheme] WHERE [id] = @id",
                new[] { new VxDbParameter(VxDbType.Sql, "@id", (object)schemeId) });
        }
    }
}
