using System;
using System.Collections;
using System.Data;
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
            VxDbClient client = BaseBusinessClass.CreateSystemDbClient();
            client.ExecuteNonQuery("DELETE FROM [ModuleAppearance] WHERE [ProjectId] = @projectId AND [ModuleId] = @moduleId", new[]
            {
                new VxDbParameter(VxDbType.Sql, "@projectId", (object)projectId),
                new VxDbParameter(VxDbType.Sql, "@moduleId", (object)moduleId)
            });
            foreach (DictionaryEntry property in settings.Settings)
            {
                client.ExecuteNonQuery(
                    "INSERT INTO [ModuleAppearance] ([ProjectId], [ModuleId], [PropertyName], [PropertyValue], [ModifiedBy], [ModifiedDate]) " +
                    "VALUES (@projectId, @moduleId, @name, @value, @userId, @date)",
                    new[]
                    {
                        new VxDbParameter(VxDbType.Sql, "@projectId", (object)projectId),
                        new VxDbParameter(VxDbType.Sql, "@moduleId", (object)moduleId),
                        new VxDbParameter(VxDbType.Sql, "@name", (object)Convert.ToString(property.Key)),
                        new VxDbParameter(VxDbType.Sql, "@value", (object)Convert.ToString(property.Value) ?? string.Empty),
                        new VxDbParameter(VxDbType.Sql, "@userId", (object)userId),
                        new VxDbParameter(VxDbType.Sql, "@date", (object)DateTime.UtcNow)
                    });
            }
        }
    }
}
