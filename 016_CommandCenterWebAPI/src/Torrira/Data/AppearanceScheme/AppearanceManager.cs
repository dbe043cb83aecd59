/*
 * Reads and stores a module's appearance properties by the (projectId, moduleId) pair in the
 * system database. Both Update overloads turn their input into name/value pairs and hand them to
 * Replace. Replace deletes every stored row of the pair and inserts one row per pair, stamped with
 * the user and the UTC time. Read returns the same rows as a DataSet, which the second Update
 * accepts.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using DirectoryServer.ProjectManagement;
using Torrira.Common.DataAccessLayer;
using Torrira.Data;

namespace Torrira.Data.AppearanceScheme
{
    /// <summary>
    /// The appearance properties of a module (colours, fonts, sizes: the AppearanceSettings keys),
    /// one row a property in the ModuleAppearance table of the system database (see
    /// ModuleAppearance.sql beside this file).
    /// </summary>
    public class AppearanceManager
    {
        /// <summary>The module's properties: one table, columns PropertyName and PropertyValue.</summary>
        public DataSet Read(int moduleId, int projectId)
        {
            // The query has no ORDER BY, so the rows come back in no stated order.
            return BaseBusinessClass.CreateSystemDbClient().ExecuteQuery(
                "SELECT [PropertyName], [PropertyValue] FROM [ModuleAppearance] WHERE [ProjectId] = @projectId AND [ModuleId] = @moduleId",
                new[]
                {
                    new VxDbParameter(VxDbType.Sql, "@projectId", (object)projectId),
                    new VxDbParameter(VxDbType.Sql, "@moduleId", (object)moduleId)
                });
        }

        /// <summary>Replaces the module's stored properties with the settings' own.</summary>
        public void Update(AppearanceSettings settings, int moduleId, int projectId, int userId = 0)
        {
            // Keys and values become text through Convert.ToString, so a null value is stored as
            // an empty string.
            var properties = new List<KeyValuePair<string, string>>();
            foreach (DictionaryEntry property in settings.Settings)
            {
                properties.Add(new KeyValuePair<string, string>(Convert.ToString(property.Key), Convert.ToString(property.Value)));
            }
            Replace(properties, moduleId, projectId, userId);
        }

        /// <summary>Replaces the module's stored properties with the rows of the set (as Read gives them).</summary>
        public void Update(DataSet appearance, int moduleId, int projectId, int userId = 0)
        {
            // Needs at least one table in the set. Deleted rows are skipped because reading their
            // fields throws. The sequence runs lazily inside Replace, after the DELETE, which
            // still works when the DataSet came from Read of the same module because it is held in
            // memory.
            Replace(appearance.Tables[0].Rows.Cast<DataRow>()
                .Where(row => row.RowState != DataRowState.Deleted)
                .Select(row => new KeyValuePair<string, string>(Convert.ToString(row["PropertyName"]), Convert.ToString(row["PropertyValue"]))),
                moduleId, projectId, userId);
        }

        private static void Replace(IEnumerable<KeyValuePair<string, string>> properties, int moduleId, int projectId, int userId)
        {
            VxDbClient client = BaseBusinessClass.CreateSystemDbClient();
            // Deleting first makes the write a full replacement: a property absent from the input
            // is gone afterwards, and an empty input leaves the module with no rows.
            client.ExecuteNonQuery("DELETE FROM [ModuleAppearance] WHERE [ProjectId] = @projectId AND [ModuleId] = @moduleId", new[]
            {
                new VxDbParameter(VxDbType.Sql, "@projectId", (object)projectId),
                new VxDbParameter(VxDbType.Sql, "@moduleId", (object)moduleId)
            });
            // Each pair is inserted as given; duplicate names are not merged here.
            foreach (var property in properties)
            {
                client.ExecuteNonQuery(
                    "INSERT INTO [ModuleAppearance] ([ProjectId], [ModuleId], [PropertyName], [PropertyValue], [ModifiedBy], [ModifiedDate]) " +
                    "VALUES (@projectId, @moduleId, @name, @value, @userId, @date)",
                    new[]
                    {
                        new VxDbParameter(VxDbType.Sql, "@projectId", (object)projectId),
                        new VxDbParameter(VxDbType.Sql, "@moduleId", (object)moduleId),
                        new VxDbParameter(VxDbType.Sql, "@name", (object)property.Key),
                        new VxDbParameter(VxDbType.Sql, "@value", (object)property.Value ?? string.Empty),
                        new VxDbParameter(VxDbType.Sql, "@userId", (object)userId),
                        new VxDbParameter(VxDbType.Sql, "@date", (object)DateTime.UtcNow)
                    });
            }
        }
    }
}
