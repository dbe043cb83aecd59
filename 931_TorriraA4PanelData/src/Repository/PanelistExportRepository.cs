/*
 * Runs the panel-export stored procedures against SQL Server and returns their results as
 * forward-only data readers. The caller gets a connection from CreateDbConnection, opens it, and
 * passes it to the three reader methods. Each reader method builds a stored-procedure command from
 * the export's Guid and its PanelistExportOptions. FinalizeExport differs: it opens and disposes
 * its own connection and only sends the same Guid. The connection string is fixed at construction.
 */
using Evsano.API.DTO.Panel;
using Evsano.Framework.Configuration;
using System;
using System.Data;
using System.Data.SqlClient;
using Torrira.A4Panel.Core.Interfaces;

namespace Torrira.A4Panel.Data.Repository
{
 

    public class PanelistExportRepository : IPanelistExportRepository
    {
        private readonly string connectionString;
        private readonly int userId;

        public PanelistExportRepository(string connectionString, int userId)
        {
            this.connectionString = connectionString;
            this.userId = userId;
        }

        /// <summary>
        /// Returns a new SqlConnection that is not yet open on every call. SqlCommand.ExecuteReader
        /// throws on a closed connection, so the caller must open it before using the reader
        /// methods. The caller also owns its disposal.
        /// </summary>
        public IDbConnection CreateDbConnection() => new SqlConnection(connectionString);

        /// <summary>
        /// Executes VX_sp_ExportPanelists on the caller's connection. The caller must keep that
        /// connection open until it has finished reading and disposed the returned reader.
        /// </summary>
        public IDataReader GetPanelistDataReader(IDbConnection connection, Guid uid, PanelistExportOptions options, int lastPanelistId)
        {
            using (var command = connection.CreateCommand())
            {
                command.CommandText = "VX_sp_ExportPanelists";
                command.CommandType = CommandType.StoredProcedure;
                // CommandTimeout is in seconds. The configured SqlLongOperationTimeout is used,
                // with 900 (15 minutes) passed as the fallback.
                command.CommandTimeout = ConfigManager.ApplicationConfig.GetInt("SqlLongOperationTimeout", 900);

                // If AdditionalOptions is null, the ?. operator makes each parameter value below
                // null instead of throwing.
                var additionalOptions = options.AdditionalOptions;

                command.Parameters.Add(new SqlParameter("@uid", uid));
                command.Parameters.Add(new SqlParameter("@existsSubQuery", options.SubQuery));
                command.Parameters.Add(new SqlParameter("@subset", options.IsAttributeSubset));
                command.Parameters.Add(new SqlParameter("@selectedSystemAttributeNames", options.SelectedSystemAttributeNamesQuery));
                // The caller supplies the last panelist id it has read, and the batch size comes
                // from the options. Both are forwarded unchanged to the procedure.
                command.Parameters.Add(new SqlParameter("@lastPanelistId", lastPanelistId));
                command.Parameters.Add(new SqlParameter("@batchSize", options.BatchSize));
                command.Parameters.Add(new SqlParameter("@convertToAge", additionalOptions?.ConvertToAge));
                command.Parameters.Add(new SqlParameter("@daysSinceCompletion", additionalOptions?.DaysSinceCompletion));
                command.Parameters.Add(new SqlParameter("@daysSinceLastEmail", additionalOptions?.DaysSinceLastEmail));
                command.Parameters.Add(new SqlParameter("@daysSinceLastActivity", additionalOptions?.DaysSinceLastActivity));
                command.Parameters.Add(new SqlParameter("@daysSinceLastSampled", additionalOptions?.DaysSinceLastSampled));
                command.Parameters.Add(new SqlParameter("@numberOfSamples", additionalOptions?.NumberOfSamples));
                command.Parameters.Add(new SqlParameter("@numberOfCompletedSurveys", additionalOptions?.NumberOfCompletedSurveys));
                command.Parameters.Add(new SqlParameter("@numberOfParticipations", additionalOptions?.NumberOfParticipations));
                command.Parameters.Add(new SqlParameter("@numberOfEmailsSent", additionalOptions?.NumberOfEmailsSent));
                command.Parameters.Add(new SqlParameter("@numberOfSmsSent", additionalOptions?.NumberOfSmsSent));
                command.Parameters.Add(new SqlParameter("@placeholder", options.Placeholder));
                command.Parameters.Add(new SqlParameter("@enablePanelistTraceability", options.EnablePanelistTraceability));

                // SingleResult limits the reader to the procedure's first result set.
                return command.ExecuteReader(CommandBehavior.SingleResult);
            }
        }

        /// <summary>
        /// Follows the same pattern for VX_sp_ExportPanelistAttributes. It sends only the Guid, the
        /// ConvertToLabels flag (null when AdditionalOptions is null) and the placeholder.
        /// </summary>
        public IDataReader GetPanelistAttributeDataReader(IDbConnection connection, Guid uid, PanelistExportOptions options)
        {
            using (var command = connection.CreateCommand())
            {
                command.CommandText = "VX_sp_ExportPanelistAttributes";
                command.CommandType = CommandType.StoredProcedure;
                command.CommandTimeout = ConfigManager.ApplicationConfig.GetInt("SqlLongOperationTimeout", 900);
                var additionalOptions = options.AdditionalOptions;
                command.Parameters.Add(new SqlParameter("@uid", uid));
                command.Parameters.Add(new SqlParameter("@convertToLabels", additionalOptions?.ConvertToLabels));
                command.Parameters.Add(new SqlParameter("@placeholder", options.Placeholder));
                return command.ExecuteReader(CommandBehavior.SingleResult);
            }
        }

        public IDataReader GetAttributeDataReader(IDbConnection connection, Guid uid, PanelistExportOptions options)
        {
            using (var command = connection.CreateCommand())
            {
                command.CommandText = "VX_sp_ExportAttributes";
                // No CommandTimeout is set here, so SqlCommand's default of 30 seconds applies
                // rather than the configured long timeout.
                command.CommandType = CommandType.StoredProcedure;
                var additionalOptions = options.AdditionalOptions;
                command.Parameters.Add(new SqlParameter("@uid", uid));
                command.Parameters.Add(new SqlParameter("@panelId", options.PanelId));
                command.Parameters.Add(new SqlParameter("@subset", options.IsAttributeSubset));
                command.Parameters.Add(new SqlParameter("@selectedAttributeIds", options.SelectedAttributeIdsQuery));
                return command.ExecuteReader(CommandBehavior.SingleResult);
            }
        }

        /// <summary>
        /// Runs VX_sp_FinalizeExport on a fresh connection that is independent of any reader
        /// connection. Both the command and the connection are disposed when it returns.
        /// </summary>
        public void FinalizeExport(Guid uid)
        {
            using (var connection = CreateDbConnection())
            {
                using (var command = connection.CreateCommand())
                {
                    connection.Open();
                    command.CommandText = "VX_sp_FinalizeExport";
                    command.CommandType = CommandType.StoredProcedure;
                    command.Parameters.Add(new SqlParameter("@uid", uid));
                    command.ExecuteNonQuery();
                }
            }
        }
    }
}
