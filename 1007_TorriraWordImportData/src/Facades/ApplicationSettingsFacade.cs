/*
 * Looks up named settings in the central database's settings table, opening one connection per
 * call and falling back to a default.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using Torrira.WordImport.Data.Interfaces;

namespace Torrira.WordImport.Data.Facades;

public class ApplicationSettingsFacade(DataContext context) : DataContextFacade(context), IApplicationSettingsFacade
{
    public string GetSetting(string key, string defaultValue = "")
    {
        string setting = defaultValue;

        var query = "SELECT TOP 1 [Value] FROM [dbo].[VFW_ApplicationSettings] WHERE [Key] = @Key";
        using (var connection = new SqlConnection(DataContext.CentralConnectionString))
        using (var command = new SqlCommand(query, connection))
        {
            command.CommandType = CommandType.Text;
            command.Parameters.AddWithValue("@Key", (object)key ?? DBNull.Value);
            connection.Open();

            // ExecuteScalar gives null only when no row matches, which yields defaultValue; a NULL
            // Value column comes back as DBNull, whose text is empty, so the caller gets an empty
            // string instead.
            setting = command.ExecuteScalar()?.ToString() ?? defaultValue;
        }

        return setting;
    }
}
