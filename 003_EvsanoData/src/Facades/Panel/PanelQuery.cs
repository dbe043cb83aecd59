/*
 * Writes single changes to a panelist: an attribute value and a version entry through stored
 * procedures, and one named column of the Panelists table through an UPDATE built as text. Each
 * method opens the SqlConnection the caller passes in and disposes it on return, so the caller
 * must hand over an unopened connection and cannot reuse it afterwards.
 */
using Evsano.Framework.Configuration;
using System;
using System.Data.SqlClient;
using Evsano.Utilities;
using Evsano.API.Panel;

namespace Evsano.Data.Facades.Panel
{
    public static class PanelQuery
    {
        public static void UpdatePanelistAttribute(SqlConnection connection, int panelistId, int attributeDefinitionId, string value, int userId)
        {
            using (var con = connection)
            using (var com = new SqlCommand("VX_sp_UpdateOrCreatePanelistAttribute", con))
            {
                com.CommandType = System.Data.CommandType.StoredProcedure;
                // Timeout in seconds, taken from the SqlLongOperationTimeout setting, or 900 when
                // that setting is absent.
                com.CommandTimeout = ConfigManager.ApplicationConfig.GetInt("SqlLongOperationTimeout", 900);
                com.Parameters.Add(new SqlParameter("panelistId", panelistId));
                com.Parameters.Add(new SqlParameter("attributeDefinitionId", attributeDefinitionId));
                // A null string is sent as DBNull because ADO.NET does not send a parameter whose
                // Value is null, so the procedure gets SQL NULL rather than a missing argument.
                com.Parameters.Add(new SqlParameter("value", value ?? (object)DBNull.Value));
                com.Parameters.Add(new SqlParameter("userId", userId));
                con.Open();
                com.ExecuteNonQuery();
            }
        }

        public static void UpdatePanelistProperty(SqlConnection connection, int panelistId, string propertyName, object value, int userId)
        {
            // A column name cannot be bound as a parameter, so propertyName goes into the
            // statement text after SanitizeSQLObjectName, while the value and the id stay bound
            // parameters.
            using (var con = connection)
            using (var com = new SqlCommand($"UPDATE [Panelists] SET {propertyName.SanitizeSQLObjectName()} = @propertyValue, [ModifiedOn] = @modifiedOn, [ModifiedBy] = @modifiedBy WHERE [Id] = @panelistId", con))
            {
                com.CommandTimeout = ConfigManager.ApplicationConfig.GetInt("SqlLongOperationTimeout", 900);
                com.Parameters.Add(new SqlParameter("propertyValue", value ?? (object)DBNull.Value));
                com.Parameters.Add(new SqlParameter("panelistId", panelistId));
                // The modification time comes from the application server's clock in UTC, not from
                // the database.
                com.Parameters.Add(new SqlParameter("modifiedOn", DateTime.UtcNow));
                com.Parameters.Add(new SqlParameter("modifiedBy", userId));
                con.Open();
                com.ExecuteNonQuery();
            }
        }

        public static void CreatePanelistVersion(SqlConnection connection, int panelistId, PanelistVersionChange change, int userId)
        {
            using (var con = connection)
            using (var com = new SqlCommand("VX_sp_CreatePanelistVersion", con))
            {
                com.CommandType = System.Data.CommandType.StoredProcedure;
                com.CommandTimeout = ConfigManager.ApplicationConfig.GetInt("SqlLongOperationTimeout", 900);
                com.Parameters.AddWithValue("@panelistId", panelistId);
                // The enum travels as its byte value, so the status codes the procedure expects
                // must match PanelistVersionChange's underlying numbers.
                com.Parameters.AddWithValue("@status", (byte)change);
                com.Parameters.AddWithValue("@userId", userId);
                con.Open();
                com.ExecuteNonQuery();
            }
        }
    }
}
