/*
 * Manages the server-side lifecycle of a client across the master database and the client's
 * operational, reporting and panel SQL Server instances. Creating a client database and its logins
 * is undone through a cleanup stored procedure if any step fails. Deleting a client takes its
 * databases offline and drops them, removes its SQL Agent jobs, master rows and logins, and logs
 * most per-item SQL errors rather than stopping. Update, list and deactivate work on the Client
 * entity through a fresh unit of work per call. For every database and connection, the server
 * comes from GetServersInfo and the name or connection string from DataContext.Config, both keyed
 * by client id.
 */
using Evsano.API.Client.DTO;
using Evsano.API.DTO;
using Evsano.Data.DataGrid;
using Evsano.Framework;
using Evsano.Framework.Configuration;
using Evsano.Model;
using Evsano.Model.EvsanoDatabase;
using Evsano.Model.ClientDatabase;
using Torrira.Diagnostic;
using Torrira.Notifications.Core;
using Evsano.Resources;
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.ServiceProcess;
using System.Web.Services.Protocols;
using System.Linq;
using Client = Evsano.Model.EvsanoDatabase.Client;
using IUnitOfWork = Evsano.Model.EvsanoDatabase.IUnitOfWork;
using Evsano;
using System.Net.NetworkInformation;
using System.Configuration;

namespace Evsano.Data.Facades
{
    public partial class SystemFacade
    {
        #region CreateClientDatabase

        /// <summary>
        /// Creates a new client database for the specified client
        /// </summary>
        /// <param name="clientId">Client ID</param>
        /// <param name="clientName">Client Name</param>
        /// <param name="clientDBPassword">Client MSSQL User Password</param>
        /// <param name="dbServer">Database server hosting the client database</param>
        /// <returns>Returns the name of the client database</returns>
        private string CreateClientDatabase(int clientId, string clientName, string clientDBPassword, DatabaseServer dbServer)
        {
            // Declared outside the try so that each using block and the rollback in the catch can
            // assign it in turn.
            SqlConnection connection = null;
            // The name is computed before the try so the catch block can pass the same name to the
            // undo procedure even if creation failed partway.
            string clientDBName = DataContext.Config.GetClientDatabaseName(clientId);
            try
            {
                // The builder is kept so that its InitialCatalog can be switched to the new
                // database for the second step without rebuilding the server connection string.
                SqlConnectionStringBuilder serverConnectionStringBuilder = new SqlConnectionStringBuilder(DataContext.Config.GetDBServerConnectionString(dbServer));
                using (connection = DataContext.Config.CreateNewConnection(serverConnectionStringBuilder.ToString()))
                {
                    connection.Open();
                    //first create the database
                    using (SqlCommand createDBCommand = new SqlCommand("VX_sp_CreateClientDatabase", connection))
                    {
                        createDBCommand.CommandType = System.Data.CommandType.StoredProcedure;
                        // The fallback of 120000 applies only when the ClientDBCreationTimeout key
                        // is absent from the application config.
                        createDBCommand.CommandTimeout = ConfigManager.ApplicationConfig.GetInt("ClientDBCreationTimeout", 120000);
                        createDBCommand.Parameters.Add(new SqlParameter("@nvcDatabaseName", clientDBName)); //name of torrira database to create
                        createDBCommand.ExecuteNonQuery();
                    }
                    connection.Close();
                }
                // The using block has already disposed the first connection; the variable is
                // cleared before the next using block assigns it again.
                connection = null;

                // The login procedure runs inside the newly created database, so this connection
                // targets it by catalog rather than the server default.
                serverConnectionStringBuilder.InitialCatalog = clientDBName;
                using (connection = DataContext.Config.CreateNewConnection(serverConnectionStringBuilder.ToString()))
                {
                    connection.Open();
                    try
                    {
                        // Runs only after database creation has succeeded, because it needs the
                        // new database as its connection target.
                        using (SqlCommand createDBCommand = new SqlCommand("VX_sp_CreateClientLogins", connection))//call the unified SP to create the logins
                        {
                            createDBCommand.CommandType = System.Data.CommandType.StoredProcedure;
                            createDBCommand.Parameters.Add(new SqlParameter("@iClientId", clientId));
                            createDBCommand.Parameters.Add(new SqlParameter("@nvcPassword", clientDBPassword));
                            createDBCommand.ExecuteNonQuery();
                        }
                    }
                    finally
                    {
                        connection.Close();
                    }
                }

                // Returned only when both the database and its logins were created; any exception
                // before this point goes through the undo path below.
                return clientDBName;
            }
            catch (Exception e)
            {
                // The undo runs in its own try so that a failure here is logged but does not
                // replace the original exception rethrown below.
                try
                {
                    //remove any db that might be created
                    using (connection = DataContext.Config.CreateNewConnection(DataContext.Config.GetDBServerConnectionString(dbServer)))
                    {
                        connection.Open();
                        using (SqlCommand dropCommand = new SqlCommand("VX_sp_UndoClientDatabaseCreation", connection))
                        {
                            dropCommand.CommandType = System.Data.CommandType.StoredProcedure;
                            // Unlike the create call, this reads the timeout key with no fallback
                            // value.
                            dropCommand.CommandTimeout = ConfigManager.ApplicationConfig.GetInt("ClientDBCreationTimeout");
                            dropCommand.Parameters.Add(new SqlParameter("@nvcDatabaseName", clientDBName)); //name of torrira database to remove
                            dropCommand.ExecuteNonQuery();
                        }
                    }
                }
                catch (Exception ioe)
                {
                    Logger.Warning("Could not undo client database creation: {0}", ioe.ToString());
                }
                Logger.Warning(e.ToString());
                // A bare throw rethrows the original exception with its stack trace intact, after
                // the undo attempt and logging.
                throw;
            }
        }

        /// <summary>
        /// Does the same as CreateClientDatabase against the reporting server: creates the
        /// reporting database, then a login for it, and on any failure drops the reporting database
        /// by client id and rethrows.
        /// </summary>
        private string CreateReportingClientDatabase(int clientId, string clientDBPassword, DatabaseServer dbServer)
        {
            SqlConnection connection = null;
            string reportingDatabaseName = DataContext.Config.GetClientReportingDatabaseName(clientId);
            try
            {

                // The connection targets the reporting server rather than the operational server
                // used by CreateClientDatabase.
                SqlConnectionStringBuilder serverConnectionStringBuilder = new SqlConnectionStringBuilder(DataContext.Config.GetReportingServerConnectionString(dbServer));
                using (connection = DataContext.Config.CreateNewConnection(serverConnectionStringBuilder.ToString()))
                {
                    connection.Open();

                    using (SqlCommand createDBCommand = new SqlCommand("VX_sp_CreateClientDatabase", connection))
                    {
                        createDBCommand.CommandType = System.Data.CommandType.StoredProcedure;
                        createDBCommand.CommandTimeout = ConfigManager.ApplicationConfig.GetInt("ClientDBCreationTimeout", 120000);
                        // This server's creation procedure is passed the name as @databaseName,
                        // not @nvcDatabaseName as in CreateClientDatabase.
                        createDBCommand.Parameters.Add(new SqlParameter("@databaseName", reportingDatabaseName));
                        createDBCommand.ExecuteNonQuery();
                    }

                    // Reuses the same open connection, so the login is created only after the
                    // database exists; the login's default schema is set to dbo.
                    using (SqlCommand createLoginCommand = new SqlCommand("VX_sp_CreateLogin", connection))
                    {
                        createLoginCommand.CommandType = System.Data.CommandType.StoredProcedure;
                        createLoginCommand.Parameters.Add(new SqlParameter("@clientId", clientId));
                        createLoginCommand.Parameters.Add(new SqlParameter("@password", clientDBPassword));
                        createLoginCommand.Parameters.Add(new SqlParameter("@databaseName", reportingDatabaseName));
                        createLoginCommand.Parameters.Add(new SqlParameter("@defaultSchema", "dbo"));
                        createLoginCommand.ExecuteNonQuery();
                    }
                }

                return reportingDatabaseName;
            }
            catch (Exception e)
            {
                try
                {
                    // remove any db that might be created
                    using (connection = DataContext.Config.CreateNewConnection(DataContext.Config.GetReportingServerConnectionString(dbServer)))
                    {
                        connection.Open();
                        // Rollback is keyed by client id, not by database name, so it can run even
                        // if the name was never used on the server.
                        using (SqlCommand dropCommand = new SqlCommand("VX_sp_DropReportingDatabase", connection))
                        {
                            dropCommand.CommandType = System.Data.CommandType.StoredProcedure;
                            dropCommand.CommandTimeout = ConfigManager.ApplicationConfig.GetInt(
                                "ClientDBCreationTimeout");
                            dropCommand.Parameters.Add(new SqlParameter("@clientId", clientId));
                            dropCommand.ExecuteNonQuery();
                        }
                    }
                }
                catch (Exception ioe)
                {
                    Logger.Warning("Could not undo client database creation: {0}", ioe.ToString());
                }
                Logger.Warning(e.ToString());
                throw;
            }
        }

        #endregion



        /// <summary>
        /// Deletes the specified client with the settings specified in application settings
        /// </summary>
        /// <param name="clientId">Client ID</param>
        public virtual void DeleteClient(int clientId)
        {
            // Replication is disabled first, before any panel database is taken offline or
            // dropped.
            DisablePanelReplication(clientId);

            IUnitOfWork uow = EFDataManager.NewEvsanoModel(DataContext.Config.EvsanoDBConnectionString);
            // Resolves which reporting, panel and operational servers host this client; the three
            // connections below are opened from it.
            ServersInfo serverInfo = GetServersInfo(clientId, uow);

            using (SqlConnection reportingConnection = new SqlConnection(DataContext.Config.GetReportingServerConnectionString(serverInfo.ReportingServer)))
            using (SqlConnection panelConnection = new SqlConnection(DataContext.Config.GetPanelServerConnectionString(serverInfo.PanelServer)))
            using (SqlConnection surveyConnection = new SqlConnection(DataContext.Config.GetDBServerConnectionString(serverInfo.OperationServer)))
            {
                // All three connections stay open for the whole method and are shared by the drop,
                // job, login and cleanup steps that follow.
                reportingConnection.Open();
                panelConnection.Open();
                surveyConnection.Open();

                //Drop the reporting DB
                using (SqlCommand alterReportingCommand = new SqlCommand { Connection = reportingConnection })
                {
                    try
                    {
                        // SET OFFLINE WITH ROLLBACK IMMEDIATE rolls back open transactions and
                        // disconnects other sessions so the drop that follows is not blocked; if
                        // it fails the error is only logged and the drop still runs.
                        alterReportingCommand.CommandText = string.Format("ALTER DATABASE [{0}] SET OFFLINE WITH ROLLBACK IMMEDIATE", DataContext.Config.GetClientReportingDatabaseName(clientId));
                        alterReportingCommand.ExecuteNonQuery();
                    }
                    catch (SqlException e)
                    {
                        Logger.Error(e);
                    }
                }

                // Unlike the offline step, this call is not guarded, so a failure here propagates
                // out of DeleteClient and skips every later step, including the master-row
                // deletes.
                using (SqlCommand dropReportingDbCommand = new SqlCommand("VX_sp_DropReportingDatabase", reportingConnection))
                {

                    dropReportingDbCommand.CommandType = System.Data.CommandType.StoredProcedure;
                    dropReportingDbCommand.CommandTimeout = ConfigManager.ApplicationConfig.GetInt("SqlLongOperationTimeout", 900); //15min timeout
                    dropReportingDbCommand.Parameters.Add(new SqlParameter("@clientId", clientId));
                    dropReportingDbCommand.ExecuteNonQuery();
                }

                //Drop the panel DB
                using (SqlCommand alterPanelCommand = new SqlCommand { Connection = panelConnection })
                {
                    try
                    {
                        alterPanelCommand.CommandText = string.Format("ALTER DATABASE [{0}] SET OFFLINE WITH ROLLBACK IMMEDIATE", DataContext.Config.GetClientPanelDatabaseName(clientId));
                        alterPanelCommand.ExecuteNonQuery();
                    }
                    catch (SqlException e)
                    {
                        Logger.Error(e);
                    }
                }

                // Also unguarded: a failure stops the method before the survey database, agent
                // jobs, master rows and logins are touched.
                using (SqlCommand dropPanelDbCommand = new SqlCommand("VX_sp_DropClientPanelDatabase", panelConnection))
                {
                    dropPanelDbCommand.CommandType = System.Data.CommandType.StoredProcedure;
                    dropPanelDbCommand.CommandTimeout = ConfigManager.ApplicationConfig.GetInt("SqlLongOperationTimeout", 900); //15min timeout
                    dropPanelDbCommand.Parameters.Add(new SqlParameter("@clientId", clientId));
                    dropPanelDbCommand.ExecuteNonQuery();
                }

                //Drop the survey DB
                using (SqlCommand deleteBackupHistoryCommand = new SqlCommand("msdb.dbo.sp_delete_database_backuphistory", surveyConnection))
                {
                    deleteBackupHistoryCommand.CommandType = System.Data.CommandType.StoredProcedure;
                    /* Setting a bigger timeout fixes the problem where deleting a client will rollback if
                     * the sql server cannot delete from msdb backup tables within 30 seconds. */
                    deleteBackupHistoryCommand.CommandTimeout = ConfigManager.ApplicationConfig.GetInt("SqlLongOperationTimeout", 900); //15min timeout
                    deleteBackupHistoryCommand.Parameters.Add(new SqlParameter("@database_name", DataContext.Config.GetClientDatabaseName(clientId)));
                    deleteBackupHistoryCommand.ExecuteNonQuery();
                }

                //delete maintenance job for the client
                using (SqlCommand dropJobCommand = new SqlCommand {Connection = surveyConnection})
                {
                    try
                    {
                        // This job is found by the client's survey database name, while the three
                        // jobs after it are found by client id.
                        dropJobCommand.CommandText = string.Format("SELECT job_id FROM msdb.dbo.sysjobs_view WHERE name = N'ASPState_Job_UpdateSurveyStatistics_{0}'", DataContext.Config.GetClientDatabaseName(clientId));
                        // ExecuteScalar returns null when no job has that name, so the type test
                        // below skips the delete for clients that never had the job.
                        object job = dropJobCommand.ExecuteScalar();
                        if (job is Guid)
                        {
                            // The same command object is switched from a text query to the stored
                            // procedure, so each job lookup uses a new command to avoid stacking
                            // parameters from a previous job.
                            dropJobCommand.CommandText = "msdb.dbo.sp_delete_job";
                            dropJobCommand.CommandType = System.Data.CommandType.StoredProcedure;
                            dropJobCommand.Parameters.Add(new SqlParameter("@job_id", (Guid)job));
                            // With @delete_unused_schedule set to 1, sp_delete_job also removes
                            // the job's schedules if no other job uses them.
                            dropJobCommand.Parameters.Add(new SqlParameter("@delete_unused_schedule", 1));
                            dropJobCommand.ExecuteNonQuery();
                        }
                    }
                    catch (SqlException e)
                    {
                        Logger.Error(e);
                    }
                }
                //delete maintenance job for the client
                using (SqlCommand dropJobCommand = new SqlCommand {Connection = surveyConnection})
                {
                    try
                    {
                        // For client id 42 this looks up the job named
                        // A4Survey_Job_ReplicatePanelDatabase_Client_42.
                        dropJobCommand.CommandText = string.Format("SELECT job_id FROM msdb.dbo.sysjobs_view WHERE name = N'A4Survey_Job_ReplicatePanelDatabase_Client_{0}'", clientId.ToString());
                        object job = dropJobCommand.ExecuteScalar();
                        if (job is Guid) 
                        {
                            dropJobCommand.CommandText = "msdb.dbo.sp_delete_job";
                            dropJobCommand.CommandType = System.Data.CommandType.StoredProcedure;
                            dropJobCommand.Parameters.Add(new SqlParameter("@job_id", (Guid)job));
                            dropJobCommand.Parameters.Add(new SqlParameter("@delete_unused_schedule", 1));
                            dropJobCommand.ExecuteNonQuery();
                        }
                    }
                    catch (SqlException e)
                    {
                       Logger.Error(e);
                    }
                }
                
                
                // delete maintenance job for the client
                using (SqlCommand dropJobCommand = new SqlCommand {Connection = surveyConnection})
                {
                    try
                    {
                        // Same lookup-then-delete pattern; a missing job leaves nothing to delete
                        // and a SqlException is logged without stopping the method.
                        dropJobCommand.CommandText = string.Format("SELECT job_id FROM msdb.dbo.sysjobs_view WHERE name = N'A4Survey_Job_QuestionnaireVersionsCleanup_Client_{0}'", clientId.ToString());
                        object job = dropJobCommand.ExecuteScalar();
                        if (job is Guid) 
                        {
                            dropJobCommand.CommandText = "msdb.dbo.sp_delete_job";
                            dropJobCommand.CommandType = System.Data.CommandType.StoredProcedure;
                            dropJobCommand.Parameters.Add(new SqlParameter("@job_id", (Guid)job));
                            dropJobCommand.Parameters.Add(new SqlParameter("@delete_unused_schedule", 1));
                            dropJobCommand.ExecuteNonQuery();
                        }
                    }
                    catch (SqlException e)
                    {
                        Logger.Error(e);
                    }
                }
                
                // delete user logs job for the client
                using (SqlCommand dropJobCommand = new SqlCommand {Connection = surveyConnection})
                {
                    try
                    {
                        // Here clientId is formatted directly rather than through ToString; both
                        // give the same text, e.g. _Client_42.
                        dropJobCommand.CommandText = string.Format("SELECT job_id FROM msdb.dbo.sysjobs_view WHERE name = N'A4Survey_Job_DeleteUsersLogsCleanup_Client_{0}'", clientId);
                        object job = dropJobCommand.ExecuteScalar();
                        if (job is Guid) 
                        {
                            dropJobCommand.CommandText = "msdb.dbo.sp_delete_job";
                            dropJobCommand.CommandType = System.Data.CommandType.StoredProcedure;
                            dropJobCommand.Parameters.Add(new SqlParameter("@job_id", (Guid)job));
                            dropJobCommand.Parameters.Add(new SqlParameter("@delete_unused_schedule", 1));
                            dropJobCommand.ExecuteNonQuery();
                        }
                    }
                    catch (SqlException e)
                    {
                        Logger.Error(e);
                    }
                }
                
                // delete user logs job for the client
                using (SqlCommand dropJobCommand = new SqlCommand {Connection = surveyConnection})
                {

                    try
                    {
                        // The last agent job for the client; like the others, a failure here is
                        // logged so the database drop below still runs.
                        dropJobCommand.CommandText = string.Format("SELECT job_id FROM msdb.dbo.sysjobs_view WHERE name = N'A4Survey_Job_RenameUsersLogsCleanup_Client_{0}'", clientId);
                        object job = dropJobCommand.ExecuteScalar();
                        if (job is Guid) 
                        {
                            dropJobCommand.CommandText = "msdb.dbo.sp_delete_job";
                            dropJobCommand.CommandType = System.Data.CommandType.StoredProcedure;
                            dropJobCommand.Parameters.Add(new SqlParameter("@job_id", (Guid)job));
                            dropJobCommand.Parameters.Add(new SqlParameter("@delete_unused_schedule", 1));
                            dropJobCommand.ExecuteNonQuery();
                        }
                    }
                    catch (SqlException e)
                    {
                        Logger.Error(e);
                    }
                }
                

                using (SqlCommand alterSurveyCommand = new SqlCommand { Connection = surveyConnection })
                {
                    try
                    {
                        // The survey database is taken offline only after its backup history and
                        // agent jobs have been cleared, because those steps query msdb through the
                        // same server connection.
                        alterSurveyCommand.CommandText = string.Format("ALTER DATABASE [{0}] SET OFFLINE WITH ROLLBACK IMMEDIATE", DataContext.Config.GetClientDatabaseName(clientId));
                        alterSurveyCommand.ExecuteNonQuery();
                    }
                    catch (SqlException e)
                    {
                        Logger.Error(e);
                    }

                    try
                    {
                        // The long timeout is set just before the drop; the offline command above
                        // ran with the default timeout of the command object.
                        alterSurveyCommand.CommandTimeout = ConfigManager.ApplicationConfig.GetInt("SqlLongOperationTimeout", 900); //15min timeout
                        // Unlike the reporting and panel databases, the survey database is dropped
                        // with a direct DROP DATABASE statement, and a failure is logged rather
                        // than thrown.
                        alterSurveyCommand.CommandText = string.Format("DROP DATABASE [{0}]", DataContext.Config.GetClientDatabaseName(clientId));
                        alterSurveyCommand.ExecuteNonQuery();
                    }
                    catch (SqlException e)
                    {
                        Logger.Error(e);
                    }
                }
                //drop client from acuity matser db
                using (SqlConnection conn = DataContext.Config.CreateNewConnection(DataContext.Config.EvsanoDBConnectionString))
                using (SqlCommand deleteClientUserRelCommand = new SqlCommand { Connection = conn })
                {
                    conn.Open();
                    // The single @clientId parameter stays on the command and is reused by all
                    // four statements as the command text changes.
                    deleteClientUserRelCommand.Parameters.Add(new SqlParameter("@clientId", clientId));

                    deleteClientUserRelCommand.CommandText = "DELETE FROM [UserLogin] WHERE [ClientId] = @clientId";
                    deleteClientUserRelCommand.ExecuteNonQuery();

                    deleteClientUserRelCommand.CommandText = "DELETE FROM [VEM_IncomingMailConfiguration] WHERE [ClientId] = @clientId";
                    deleteClientUserRelCommand.ExecuteNonQuery();

                    deleteClientUserRelCommand.CommandText = "DELETE FROM [VEM_OutgoingMailConfiguration] WHERE [ClientId] = @clientId";
                    deleteClientUserRelCommand.ExecuteNonQuery();

                    // The Client row is deleted last, after the UserLogin and mail configuration
                    // rows keyed by its id; an error in any of these statements propagates.
                    deleteClientUserRelCommand.CommandText = "DELETE FROM [Client] WHERE [Id] = @clientId";
                    deleteClientUserRelCommand.ExecuteNonQuery();
                }

                // Survey logins are removed separately on the reporting and operational servers,
                // each limited to logins whose default database is that server's client database.
                RemoveSurveyLogins(clientId, reportingConnection, DataContext.Config.GetClientReportingDatabaseName(clientId));
                RemoveSurveyLogins(clientId, surveyConnection, DataContext.Config.GetClientDatabaseName(clientId));

                //Reporting login - server level
                foreach (var login in new[] { AcuityDbTypes.A4RPT })
                {
                    try
                    {
                        using (SqlCommand cmdDropLogin = new SqlCommand(String.Format("DROP LOGIN [{0}{1}]", login, clientId), reportingConnection))
                        {
                            // Each drop has its own try so that a login that is missing or cannot
                            // be dropped does not stop the remaining ones.
                            cmdDropLogin.ExecuteNonQuery();
                        }
                    }
                    catch (SqlException e)
                    {
                        Logger.Error(e);
                    }
                }

                //Panel login - server level
                foreach (var login in new[] { AcuityDbTypes.A4PNL })
                {
                    try
                    {
                        using (SqlCommand cmdDropLogin = new SqlCommand(string.Format("DROP LOGIN [{0}{1}]", login, clientId), panelConnection))
                        {
                            cmdDropLogin.ExecuteNonQuery();
                        }
                    }
                    catch (SqlException e)
                    {
                        Logger.Error(e);
                    }
                }

                //Operational login - server level
                foreach (var login in new[] { AcuityDbTypes.A4S, AcuityDbTypes.SAT, AcuityDbTypes.VRP, AcuityDbTypes.Reporting })
                {
                    try
                    {
                        using (SqlCommand cmdDropLogin = new SqlCommand(string.Format("DROP LOGIN [{0}{1}]", login, clientId), surveyConnection))
                        {
                            cmdDropLogin.ExecuteNonQuery();
                        }
                    }
                    catch (SqlException e)
                    {
                        Logger.Error(e);
                    }
                }
            }
        }

        /// <summary>
        /// Updates the specified client with new information
        /// </summary>
        /// <param name="clientId">Client ID</param>
        /// <param name="name">Client name</param>
        /// <param name="currency">Client currency</param>
        public virtual void UpdateClient(int clientId, string name, string currency, bool disableRespondentIpPersistence, String surveyEngineURL, bool samlEnabled, ApplicationMode appMode, int recycleBinRetentionInDays, String marketSightId, String marketSightClientId, String marketSightClientSecret, String marketSightBaseUrl, int? commandCenterContextId = null)
        {
            IUnitOfWork uow = EFDataManager.NewEvsanoModel(DataContext.Config.EvsanoDBConnectionString);
            // The duplicate check skips the client's own row, so keeping the current name or
            // changing only its case passes, while any other client with the same name ignoring
            // case causes the exception.
            if(uow.Clients.Where(c => c.Id != clientId &&  c.Name.Equals(name, StringComparison.OrdinalIgnoreCase)).FirstOrDefault() != null) 
            {
                throw new ApplicationException(ErrorMessages.DuplicateName);
            }
            Client client = uow.Clients.Where(c => c.Id == clientId).FirstOrDefault();

            // An unknown client id is ignored: nothing is saved, no cache is cleared and no
            // exception is thrown.
            if (client != null)
            {
                client.Name = name;
                client.Currency = currency;
                client.DisableRespondentIpPersistence = disableRespondentIpPersistence;
                client.SurveyEngineURL = surveyEngineURL;
                client.ApplicationMode = (byte)appMode;
                client.RecycleBinRetentionInDays = recycleBinRetentionInDays;
                // The context id can only change while the client has never been synchronized;
                // once a synchronization date is set, the incoming value is ignored.
                if (client.CommandCenterSynchronizationDate == null)
                {
                    client.CommandCenterContextId = commandCenterContextId;
                }

                client.MarketSightId = marketSightId;
                client.MarketSightClientId = marketSightClientId;
                client.MarketSightClientSecret = marketSightClientSecret;
                client.MarketSightBaseUrl = marketSightBaseUrl;

                uow.SaveChanges();
                // The cache is cleared only after SaveChanges succeeds, so later reads for this
                // client load the updated row.
                ClearClientCache(client.Id);
            }
        }

        public DataTableResultDTO GetClients(DataTableParamsDTO tableParams)
        {
            IUnitOfWork uow = EFDataManager.NewEvsanoModel(DataContext.Config.EvsanoDBConnectionString);
            // The projection is a query that DataTableHelper applies the table parameters to
            // before it runs.
            var clientQuery = uow.Clients
                .Select(c => new ClientDTO
                {
                    Id = c.Id,
                    Name = c.Name,
                    Active = c.Active,
                    MarketSightId = c.MarketSightId,
                    MarketSightClientId = c.MarketSightClientId,
                    MarketSightClientSecret = c.MarketSightClientSecret,
                    MarketSightBaseUrl = c.MarketSightBaseUrl
                });
            

            DataTableResultDTO clients = DataTableHelper.GetDataTableResult(tableParams, clientQuery, false, "Id", true);
            // The enrichment runs per row of the returned result, so each row costs a
            // panel-database check, a licence check and an administrator lookup.
            foreach (ClientDTO c in clients.Data)
            {
                c.HasPanelAccess = DataContext.System.HasPanelDatabase(c.Id);
                c.HasLicense = DataContext.Get(c.Id).License.HasActiveLicense();
                var clientUser = DataContext.System.GetAdministratorUser(c.Id);
                // With no administrator user, the email, time zone and language fields stay unset
                // on that row.
                if (clientUser != null)
                {
                    c.AdminEmail = clientUser.Email;
                    c.TimeZone = clientUser.TimeZoneName;
                    c.Language = clientUser.Language;
                }
            }
            return clients;
        }

        public virtual void DeactivateClient(int clientId)
        {
            IUnitOfWork uow = EFDataManager.NewEvsanoModel(DataContext.Config.EvsanoDBConnectionString);
            Client client = uow.Clients.Where(c => c.Id == clientId).FirstOrDefault();
            // Unlike UpdateClient, a missing client is an error here.
            if (client == null)
            {
                throw new ApplicationException("Cannot find specified client - " + clientId);
            }
            client.Active = false;
            // The flag is saved before the databases are taken offline, so if a server call below
            // fails the client still stays marked inactive.
            uow.SaveChanges();

            ServersInfo serverInfo = DataContext.System.GetServersInfo(clientId, uow);
            #region Deactivate databases on servers
            using (SqlConnection reportingConnection = new SqlConnection(DataContext.Config.GetReportingServerConnectionString(serverInfo.ReportingServer)))
            using (SqlConnection connection = new SqlConnection(DataContext.Config.GetDBServerConnectionString(serverInfo.OperationServer)))
            {

                try
                {
                    reportingConnection.Open();
                    connection.Open();
                    // Takes the reporting database offline first, then the operational one; either
                    // failure propagates to the caller after the finally block closes both
                    // connections.
                    using (SqlCommand cmdRptDeactivateClientDatabase = new SqlCommand(String.Format("ALTER DATABASE {0} SET OFFLINE WITH ROLLBACK IMMEDIATE", DataContext.Config.GetClientReportingDatabaseName(clientId)), reportingConnection))
                    {
                        cmdRptDeactivateClientDatabase.CommandType = System.Data.CommandType.Text;
                        cmdRptDeactivateClientDatabase.ExecuteNonQuery();
                    }

                    using (SqlCommand cmdDeactivateClientDatabase = new SqlCommand(String.Format("ALTER DATABASE {0} SET OFFLINE WITH ROLLBACK IMMEDIATE", DataContext.Config.GetClientDatabaseName(clientId)), connection))
                    {
                        cmdDeactivateClientDatabase.CommandType = System.Data.CommandType.Text;
                        cmdDeactivateClientDatabase.ExecuteNonQuery();
                    }
                }
                finally
                {
                    // Each connection is closed only if it got past Closed, since either Open call
                    // may have thrown before the other ran.
                    if (reportingConnection.State != System.Data.ConnectionState.Closed)
                        reportingConnection.Close();

                    if (connection.State != System.Data.ConnectionState.Closed)
                        connection.Close();
                }
            }
            #endregion
        }

        #region Private methods (not DAL)
        /// <summary>
        /// Drops every SQL login on the given server whose name starts with Survey_{clientId}_ and
        /// whose default database is defaultDatabase; all SqlExceptions are logged, never thrown.
        /// </summary>
        private static void RemoveSurveyLogins(int clientId, SqlConnection serverConnection, string defaultDatabase)
        {
            try
            {
                // Names are collected first and dropped after the reader is disposed, because the
                // same connection cannot run another command while a data reader is open on it.
                Stack<String> logins = new Stack<String>();
                String surveyPrefix = String.Format("Survey_{0}_", clientId);
                // Type S limits the query to SQL logins; the substring length is built into the
                // text while the prefix and database name are bound as parameters.
                using (SqlCommand cmdClientLogins = new SqlCommand(String.Format(@"SELECT name FROM sys.server_principals 
                                                    WHERE type = 'S'
                                                    and substring(name, 0, {0}) = @LoginPrefix 
                                                    and default_database_name = @DefaultDatabase", surveyPrefix.Length + 1), serverConnection))
                {
                    cmdClientLogins.Parameters.AddWithValue("@LoginPrefix", surveyPrefix);
                    cmdClientLogins.Parameters.AddWithValue("@DefaultDatabase", defaultDatabase);
                    using (SqlDataReader loginsReader = cmdClientLogins.ExecuteReader())
                    {
                        while (loginsReader.Read())
                        {
                            logins.Push(loginsReader.GetString(0));
                        }
                    }
                }
                while (logins.Count > 0)
                {
                    String login = logins.Pop();
                    try
                    {
                        // Doubling any ] in the name keeps it valid inside the bracketed
                        // identifier of the DROP LOGIN statement.
                        using (SqlCommand cmdDropLogin = new SqlCommand(String.Format("DROP LOGIN [{0}]", login.Replace("]", "]]")), serverConnection))
                        {
                            cmdDropLogin.ExecuteNonQuery();
                        }
                    }
                    catch (SqlException e)
                    {
                        // A failed drop is logged and the loop moves on to the next login in the
                        // stack.
                        Logger.Error(e);
                    }
                }
            }
            catch (SqlException e)
            {
                // Catches errors from the login query itself, so no logins are dropped when the
                // query fails.
                Logger.Error(e);
            }
        }

        private string GetClientDBPassword(int clientId)
        {
            // The second argument selects a read from the master database, per the existing note.
            Client client = GetClient(clientId, true); //master DB
            if (client == null)
            {
                // A missing client yields an empty string instead of null.
                return string.Empty;
            }
            return client.DatabasePassword;
        }

        /// <summary>
        /// Null fails; an empty string passes because it has no characters to reject.
        /// </summary>
        private bool IsValidName(string inName)
        {
            if (inName == null) return false;
            char[] invalidChars = new char[] { '/', '\\', ';', '%', '=', '$', '>', '<', '(', ')', '.' };
            // IndexOfAny returns -1 when none of the listed characters occur, so Acme Corp passes
            // while Acme.Corp or A/B fails.
            return (inName.IndexOfAny(invalidChars) < 0);
        }
        #endregion
    }
}
