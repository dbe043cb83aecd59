/*
 * Serves outgoing and incoming mail server settings, plus per-client checks on survey databases,
 * from the system-level data facade. Mail configurations are read and written through an Entity
 * Framework unit of work. The update, last-connection and delete methods each open one and load
 * the entity through GetOutgoingMailbox with that same unit of work, so their changes are tracked
 * and saved together; create adds its new entity to its own unit of work. Create and update then
 * store sender addresses through the client's distribute facade. The boolean replication and
 * reporting checks run SQL on a client's databases with plain ADO.NET and return false after
 * logging any exception. GetSurveyVersion feeds SurveySchemaIsOutdated, and
 * UpgradeDatabaseSurveySchema runs a script against the project database and records the
 * configured version for later checks.
 */
using Evsano.API.DTO;
using Evsano.API.Email;
using Evsano.Data.DataGrid;
using Evsano.Utilities;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Entity;
using System.Data.SqlClient;
using System.Diagnostics;
using System.Linq;
using System.Linq.Expressions;
using Torrira.Diagnostic;

namespace Evsano.Data.Facades
{
	public partial class SystemFacade
	{
		/// <summary>
		/// Returns the active outgoing mail configurations whose ClientId equals the given id.
		/// Server-wide configurations with no client are not included.
		/// </summary>
		public IEnumerable<Evsano.Model.EvsanoDatabase.OutgoingMailConfiguration> GetOutgoingMailConfigurationsForClient(int clientId)
		{
			Logger.Trace("GetOutgoingMailConfigurationsForClient");

			// The query is deferred. Any, Count and the name list below each run their own
			// database query, and the caller's enumeration runs it again. The returned rows can
			// therefore differ from what was logged if the table changes in between.
			IQueryable<Evsano.Model.EvsanoDatabase.OutgoingMailConfiguration> configs
				= DataContext.Config.GetEvsanoEntities().OutgoingMailConfigurations
					.Where(config => (config.ClientId == clientId) && config.Active);

			if (configs.Any())
			{
				string configNames = string.Join(", ", configs.Select(config => config.DisplayName));
				Logger.Debug($"{configs.Count()} active client mail configuration(s) found: {configNames}");
			}
			else
			{
				Logger.Debug($"No active client mail configurations found");
			}

			return configs;

		}

        /// <summary>
        /// Records a connection test result through a stored procedure, storing the flag as a bit.
        /// Unlike the checks below, failures are logged and then rethrown to the caller.
        /// </summary>
        public void UpdateOutgoingMailConfigurationStatus(int configId, bool connected, string message)
        {
            Logger.Trace("UpdateOutgoingMailConfigurationStatus");

            try
            {
                using (SqlConnection connection = DataContext.Config.CreateNewConnection(DataContext.Config.EvsanoDBConnectionString))
                using (SqlCommand cmd = new SqlCommand("[VEM_sp_UpdateOutgoingMailConfigurationStatus]", connection))
                {
                    connection.Open();
                    cmd.CommandType = CommandType.StoredProcedure;
                    cmd.Parameters.AddWithValue("@iMailConfigId", configId);
                    cmd.Parameters.AddWithValue("@bStatus", connected ? 1 : 0);

                    // Both null and empty messages are stored as database NULL, so a successful
                    // test can leave no status text at all.
                    if (string.IsNullOrEmpty(message))
                    {
                        cmd.Parameters.AddWithValue("@nvcMessage", DBNull.Value);
                    }
                    else
                    {
                        cmd.Parameters.AddWithValue("@nvcMessage", message);
                    }

                    cmd.ExecuteNonQuery();
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                throw;
            }
        }

        /// <summary>
        /// Asks the client database whether replication covers one survey. The procedure name is
        /// prefixed with the client database name, so the call works even if the connection's
        /// default database differs. Any failure returns false, including a cast error if the
        /// output bit comes back as DBNull.
        /// </summary>
        public bool SurveyReplicationIsActive(int clientId, int surveyId)
        {
            bool result = true;

            try
            {
                // The initial true is only returned if the procedure runs. Every error path
                // returns false instead.
                using (SqlConnection conn = new SqlConnection(DataContext.Config.GetClientDBConnectionString(clientId)))
                using (SqlCommand cmd = new SqlCommand(DataContext.Config.GetClientDatabaseName(clientId) + @".[dbo].[VX_sp_ReplicationIsActiveForSurvey]", conn)
                {
                    CommandType = CommandType.StoredProcedure
                })
                {
                    conn.Open();
                    cmd.Parameters.Add(new SqlParameter("@surveyId", surveyId));
                    cmd.Parameters.Add(new SqlParameter("@result", SqlDbType.Bit) { Direction = ParameterDirection.Output });

                    cmd.ExecuteNonQuery();
                    result = (bool)cmd.Parameters["@result"].Value;
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                return false;
            }

            return result;
        }

        /// <summary>
        /// Same pattern as SurveyReplicationIsActive, but scoped to the whole client: no survey
        /// parameter is sent, only the output bit is read.
        /// </summary>
        public bool ClientReplicationIsActive(int clientId)
        {
            bool result = true;

            try
            {
                using (SqlConnection conn = new SqlConnection(DataContext.Config.GetClientDBConnectionString(clientId)))
                using (SqlCommand cmd = new SqlCommand(DataContext.Config.GetClientDatabaseName(clientId) + @".[dbo].[VX_sp_ReplicationIsActiveForClient]", conn)
                {
                    CommandType = CommandType.StoredProcedure
                })
                {
                    conn.Open();
                    cmd.Parameters.Add(new SqlParameter("@result", SqlDbType.Bit) { Direction = ParameterDirection.Output });

                    cmd.ExecuteNonQuery();
                    result = (bool)cmd.Parameters["@result"].Value;
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                return false;
            }

            return result;
        }

        /// <summary>
        /// Decides whether the client's survey database has a subscription to its reporting
        /// counterpart. It runs a text query instead of a stored procedure and treats only a scalar
        /// of exactly 1 as true. Any other result or any error gives false.
        /// </summary>
        public bool ClientReplicationIsActiveForReporting(int clientId)
        {
            bool result = true;

            // The inner check compares each subscription's dest_db with the current database name
            // after replacing 'Survey' by 'Reporting'. For example, a database named ClientSurvey
            // matches a subscription to ClientReporting.
            string sql1 = "IF EXISTS (SELECT * FROM sys.tables WHERE object_id = OBJECT_ID(N'[dbo].[[syssubscriptions]]')) BEGIN \tIF EXISTS(SELECT * FROM dbo.[syssubscriptions] WHERE dest_db = REPLACE(DB_NAME(),'Survey','Reporting')) SELECT 1 ELSE SELECT 0 END ELSE SELECT 0";

            try
            {
                using (SqlConnection conn = new SqlConnection(DataContext.Config.GetClientDBConnectionString(clientId)))
                using (SqlCommand cmd = new SqlCommand(sql1, conn)
                {
                    CommandType = CommandType.Text
                })
                {
                    conn.Open();
                    result = ((int)cmd.ExecuteScalar()) == 1;
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                return false;
            }

            return result;
        }

        /// <summary>
        /// Reports reporting data as stale when the reporting-side response count differs from the
        /// operational count. When the counts match and are non-zero, it also checks whether the
        /// latest modification times differ.
        /// </summary>
        public bool SurveyReportingDataIsOutOfDate(int clientId, int surveyId)
        {
            bool result = false;

            try
            {
                var responses = DataContext.Config.GetSurveyDataEntities(clientId, surveyId);
                // this might produce false positives
                // instead of comparing the last x responses in both dbs (response and SurveyData)
                // we only check the count and the latest modified date
                int sqlDWResponsesCount = responses.Responses.Count();

                // This is a second entity context over the operational response store. Its count
                // is compared with the one above.
                var torriraResponses = DataContext.Config.GetResponseEntities(clientId, surveyId);
                int torriraResponsesCount = torriraResponses.Response_Responses.Count();

                result = sqlDWResponsesCount != torriraResponsesCount;

                // Equal counts of zero skip the date check, so two empty stores count as up to
                // date. Max is only reached when rows exist, which avoids taking the maximum of an
                // empty set.
                if (!result && sqlDWResponsesCount > 0)
                {
                    DateTime sqlDWResponsesModifiedDate = responses.Responses.Max(x => x.ModifiedDateTime).Value;
                    DateTime torriraResponsesModifiedDate = torriraResponses.Response_Responses.Max(x => x.modified).Value;

                    // Comparison is by ticks, so even a sub-millisecond difference between the two
                    // stores marks the survey as out of date. Example: equal counts of 250 and
                    // latest times of 10:00:00.1230000 and 10:00:00.1231000 give true.
                    result = sqlDWResponsesModifiedDate.Ticks != torriraResponsesModifiedDate.Ticks;
                }

            }
            catch (Exception ex)
            {
                // Any exception, including a null latest modification date reaching .Value, is
                // logged and reported as not out of date.
                Logger.Error(ex);
                return false;
            }

            return result;
        }

        public string GetSurveyVersion(int clientId, int surveyId)
        {
            string surveyVersion = "latest";
            try
            {
                // PARSENAME numbers parts from the right, so part 4 is the leftmost segment of a
                // four-part version. The ordering therefore runs from major down to the last
                // segment.
                using (SqlConnection conn = new SqlConnection(DataContext.Config.GetProjectDatabaseConnectionString(clientId, surveyId)))
                using (SqlCommand cmd = new SqlCommand(@"SELECT TOP 1 [Version] FROM [TorriraDBVersion] ORDER BY CONVERT(INT, PARSENAME([Version], 4)) DESC, CONVERT(INT, PARSENAME([Version], 3)) DESC, CONVERT(INT, PARSENAME([Version], 2)) DESC, CONVERT(INT, PARSENAME([Version], 1)) DESC", conn))
                {
                    conn.Open();
                    surveyVersion = cmd.ExecuteScalar() as string;
                }
            }
            catch
            {
                Logger.Error(new Exception($"Could not get last db upgrade version for client: {clientId}, survey: {surveyId}"));
            }
            return surveyVersion;
        }

        /// <summary>
        /// Asks the client's operational database server to add replication for one survey. The
        /// client and server lookups sit outside the try, so their errors reach the caller, while
        /// errors from the procedure call are logged and swallowed.
        /// </summary>
        public void ReActivateReplicationOnSurvey(int clientId, int surveyId)
        {
            Evsano.Model.EvsanoDatabase.Client client = DataContext.System.GetClient(clientId);
            Evsano.Model.EvsanoDatabase.DatabaseServer operationDBServer = DataContext.System.GetServer(client.OperationDBServerId);
            Evsano.Model.EvsanoDatabase.DatabaseServer reportingDBServer = DataContext.System.GetServer(client.ReportingDBServerId);

            try
            {
                // The command timeout comes from the SqlLongOperationTimeout setting, defaulting
                // to 900 seconds, because adding replication can outlast the normal command
                // timeout.
                using (SqlConnection conn = new SqlConnection(DataContext.Config.GetDBServerConnectionString(operationDBServer)))
                using (SqlCommand cmd = new SqlCommand(DataContext.Config.GetClientDatabaseName(clientId) + @".[dbo].[VX_sp_AddReplicationToSurvey]", conn)
                {
                    CommandType = CommandType.StoredProcedure,
                    CommandTimeout = Framework.Configuration.ConfigManager.ApplicationConfig.GetInt("SqlLongOperationTimeout", 900)
                })
                {
                    conn.Open();
                    cmd.Parameters.Add(new SqlParameter("@surveyId", surveyId));
                    cmd.ExecuteNonQuery();
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }

        /// <summary>
        /// Compares the project database version with the SurveyUpgradeVersion setting after
        /// removing the dots from both and reading them as integers. Example: "1.2.150" becomes
        /// 12150 and a setting of "1.3.000" becomes 13000, so the schema is outdated. A null or
        /// blank version returns false.
        /// </summary>
        public bool SurveySchemaIsOutdated(int clientId, int surveyId)
        {
            bool result = false;

            string surveyVersion = DataContext.System.GetSurveyVersion(clientId, surveyId);
            if (!string.IsNullOrWhiteSpace(surveyVersion))
            {
                string surveyVersionParts = surveyVersion.Substring(surveyVersion.LastIndexOf('.') + 1);
                if (surveyVersionParts.Length < 3)
                {
                    surveyVersion.PadRight(surveyVersion.Length + (3 - surveyVersionParts.Length), '0');
                }
                // A version with non-digit characters, such as the "latest" fallback from
                // GetSurveyVersion, makes Convert.ToInt32 throw, and this method does not catch
                // it.
                int surveyVersionInt = Convert.ToInt32(surveyVersion.Replace(".", ""));
                int surveyUpgradeVersion = Convert.ToInt32(Framework.Configuration.ConfigManager.ApplicationConfig.GetString("SurveyUpgradeVersion", "0").Replace(".", ""));
                result = surveyVersionInt < surveyUpgradeVersion;
            }

            return result;
        }

        /// <summary>
        /// Runs the configured upgrade script against one survey's project database, then records
        /// the upgrade version in the same batch. This is what SurveySchemaIsOutdated later reads.
        /// A missing script file does nothing, and any error is logged and swallowed.
        /// </summary>
        public void UpgradeDatabaseSurveySchema(int clientId, int surveyId)
        {
            // the database schema update scripts are run from the
            // database directory path with the script file name from
            // the configuration settings
            string databasePath = Framework.Configuration.ConfigManager.ApplicationConfig.GetString("A4InstallationPath", @"C:\Projects\Evsano.Survey\");
            // With no SurveyUpgradeScript setting, the combined path below is just the directory.
            // File.Exists returns false for a directory, so nothing runs.
            string scriptFilePath = Framework.Configuration.ConfigManager.ApplicationConfig.GetString("SurveyUpgradeScript", null);

            // A trailing backslash is required because every later segment is appended by plain
            // concatenation.
            if (!databasePath.EndsWith(@"\"))
            {
                databasePath += @"\";
            }

            // Outside the debugger, the installed layout is assumed. "Torrira\" and "A4S\" are
            // appended unless already present. For example, "D:\Apps\" becomes
            // "D:\Apps\Torrira\A4S\Evsano.Database\ProjectDatabase\". Under the debugger, only
            // the final segment is added.
            if (!Debugger.IsAttached)
            {
                if (databasePath.IndexOf(@"\Torrira", StringComparison.OrdinalIgnoreCase) == -1)
                {
                    databasePath += @"Torrira\";
                }

                if (databasePath.IndexOf(@"\A4S", StringComparison.OrdinalIgnoreCase) == -1)
                {
                    databasePath += @"A4S\";
                }
            }

            databasePath += @"Evsano.Database\ProjectDatabase\";

            try
            {
                // The script path is built inside the try, so the catch can log whichever path was
                // attempted.
                scriptFilePath = databasePath + scriptFilePath;

                // if the script file exists, execute it
                if (System.IO.File.Exists(scriptFilePath))
                {
                    string databaseSchemaUpdateScriptSql = System.IO.File.ReadAllText(scriptFilePath);

                    using (SqlConnection conn = DataContext.Config.GetProjectDatabaseConnection(clientId, surveyId))
                    {
                        conn.Open();

                        string upgradeVersion = Framework.Configuration.ConfigManager.ApplicationConfig.GetString("SurveyUpgradeVersion", "0");

                        // The version row is appended after the script text in the same command,
                        // so it is only inserted if the script itself does not fail first. Single
                        // quotes in the configured version are doubled to keep the literal intact,
                        // and the upgrade time is stored in UTC.
                        databaseSchemaUpdateScriptSql = databaseSchemaUpdateScriptSql + "; INSERT INTO [TorriraDBVersion] ([Version],[UpgradeDate],[Comment]) VALUES ('" + (upgradeVersion ?? string.Empty).Replace("'", "''") + "', GETUTCDATE(), 'Upgrade outdated survey schema');";
                        // create a SQL command object
                        SqlCommand cmd = new SqlCommand(databaseSchemaUpdateScriptSql, conn);

                        // run the script file
                        cmd.ExecuteNonQuery();
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex, $"Script file is {scriptFilePath}");
            }
        }

      

        /// <summary>
        /// Read an Outgoing Mail Configuration from the database.
        /// </summary>
        /// <param name="uof">Certain calling methods (e.g. either UpdateOutgoingMailbox or CreateOutgoingMailbox) require a manner to use a 
        /// UnitOfWork across multiple DAL method calls to allow for transaction rollback if an error occurs. 
        /// If provided, it will be used. Otherwise a transient unit of work is initiated and garbage collected upon method end.</param>

        public virtual Evsano.Model.EvsanoDatabase.OutgoingMailConfiguration GetOutgoingMailbox(int? outgoingMailConfigurationId, Evsano.Model.EvsanoDatabase.IUnitOfWork uof = null, int? clientId = null)
        {
            // Matching is by id only, optionally narrowed to one client. Inactive configurations
            // are returned too. When a unit of work is passed in, the returned entity is tracked
            // by it, so the caller can change it and save through the same unit of work.
            Logger.Debug($"GetOutgoingMailbox; outgoingMailConfigurations.Id: {outgoingMailConfigurationId} clientId: {clientId}");

            Evsano.Model.EvsanoDatabase.OutgoingMailConfiguration config
                = (uof ?? EFDataManager.NewEvsanoModel(DataContext.Config.EvsanoDBConnectionString))
                .OutgoingMailConfigurations
                .Where(mailConfig => (mailConfig.Id == outgoingMailConfigurationId)
                    && (clientId == null || mailConfig.ClientId == clientId)
                )
                .FirstOrDefault();

            if (config != null)
            {
                Logger.Debug("Active outgoing mail configuration found; " 
                    + $"clientId: {clientId}, " 
                    + $"name: " + config.DisplayName + ", "
                    + $"serverType: {config.ServerType}, "
                    + $"serverAddress: " + config.ServerAddress + ", "
                    + $"serverPort: {config.ServerPort}, "
                    + $"useSSL: {config.UseSSL}, "
                    + $"username: " + config.Username + ", "
                    + $"connected: {config.Connected}, "
                    + $"statusMessage: " + config.StatusMessage + ", "
                    + $"lastConnectionDate: {config.LastConnectionDate}, "
                    + $"createdBy: {config.CreatedBy}, "
                    + $"creationDate: {config.CreationDate}, "
                    + $"modifiedBy: {config.ModifiedBy}, "
                    + $"modificationDate: {config.ModificationDate}"
                    + $"defaultConfiguraton: {config.DefaultConfiguration}"
                    );

                // A null or non-positive client id falls back to the current context's client.
                // Sender addresses are only loaded when that resolves to a non-zero id.
                int cId = (clientId == null || clientId < 1) ? DataContext.Current.ClientId : (int)clientId;

                if (cId != 0)
                {
                    config.SenderEmailAddresses = DataContext.Get(cId).Distribute.GetSenderEmailAddresses(outgoingMailConfigurationId).Select(x=>x.Email);
                }

            }
            else
            {
                Logger.Debug($"No active outgoing mail configurations found");
            }

            return config;
        }

        /// <summary>
        /// Adds an outgoing mail configuration and returns its new id. The default flag actually
        /// stored is the value returned by UnsetDefaultOutgoingMailConfiguration, not necessarily
        /// the one passed in.
        /// </summary>
        public int CreateOutgoingMailbox(
            int? clientId
            , API.Email.OutgoingServerType serverType
            , string serverAddress, int? serverPort
            , bool active
            , string username
            , string password
            , bool useSSL
            , string displayName
            , string tenantID
            , string senderEmails = null
            , string region = null
            , bool isSetDefault = false
            )
        {
            // client mailboxes only: should this newly added 
            // mail config be the sole, default mail server
            // for all A4 Messages? if so, set the other, existing
            // mail configs to "not default"
            Evsano.Model.EvsanoDatabase.IUnitOfWork uof = EFDataManager.NewEvsanoModel(DataContext.Config.EvsanoDBConnectionString);
            isSetDefault = UnsetDefaultOutgoingMailConfiguration(uof, clientId, active, isSetDefault);
            // Exchange Online gets special treatment: a blank address becomes
            // DefaultOutlookSmtpAddress, SSL is forced on, and a tenant id is kept only for this
            // server type.
            bool isOfficeServer = (serverType == API.Email.OutgoingServerType.ExchangeOnlineSMTP);
            // create a new record
            Evsano.Model.EvsanoDatabase.OutgoingMailConfiguration config =
                new Evsano.Model.EvsanoDatabase.OutgoingMailConfiguration()
                {
                    ClientId = clientId,
                    ServerType = (byte)serverType,
                    ServerAddress = isOfficeServer & String.IsNullOrWhiteSpace(serverAddress) ? DefaultOutlookSmtpAddress : serverAddress,
                    ServerPort = serverPort,
                    Active = active,
                    Username = username == null ? string.Empty : username.Trim(),
                    Password = password == null ? string.Empty : password.Trim(),
                    UseSSL = isOfficeServer | useSSL,
                    DisplayName = displayName,
                    DefaultConfiguration = isSetDefault,
                    CreationDate = DateTime.UtcNow,
                    TenantID = isOfficeServer ? tenantID : string.Empty
                };

            // Only Amazon SES configurations get the child record carrying the region. For other
            // server types the region argument is ignored.
            if (serverType == API.Email.OutgoingServerType.AmazonSES)
            {
                config.AmazonSesOutgoingMailConfiguration = new Evsano.Model.EvsanoDatabase.AmazonSesOutgoingMailConfiguration
                {
                    Region = region
                };
            }

            uof.OutgoingMailConfigurations.Add(config);
			// Saving first assigns the database-generated Id, which SaveSenderEmails needs. The
			// sender addresses are saved in a separate step after this save, so a failure there
			// leaves the mailbox already created.
			uof.SaveChanges();
            SaveSenderEmails(clientId, config.Id, senderEmails);

			return config.Id;
        }

        /// <summary>
        /// Overwrites an existing outgoing configuration with the given values and then replaces
        /// its sender addresses. The entity is loaded through this method's own unit of work so the
        /// single SaveChanges persists both the default changes and the edits.
        /// </summary>
        public virtual void UpdateOutgoingMailbox(int id, 
            int? clientId, 
            API.Email.OutgoingServerType serverType, 
            string serverAddress, 
            int? serverPort, 
            bool active, 
            string username, 
            string password, 
            bool useSSL, 
            string displayName, 
            string tenantID, 
            string senderEmails = null, 
            string region = null,
            bool isSetDefault = false)
        {
            Evsano.Model.EvsanoDatabase.IUnitOfWork uof = EFDataManager.NewEvsanoModel(DataContext.Config.EvsanoDBConnectionString);
            Evsano.Model.EvsanoDatabase.OutgoingMailConfiguration config = GetOutgoingMailbox(id, uof);
            // This records whether the caller is changing the default flag relative to what is
            // stored. ModifyDefaultOutgoingMailConfiguration receives it alongside the requested
            // flag and returns the flag to store.
            bool isSetDefaultChanged = isSetDefault != config.DefaultConfiguration;
            isSetDefault = ModifyDefaultOutgoingMailConfiguration(uof, 
                clientId, 
                active, 
                isSetDefault,
                id,
                isSetDefaultChanged);

            if (config != null)
            {
                bool isOfficeServer = (serverType == API.Email.OutgoingServerType.ExchangeOnlineSMTP);
                config.ClientId = clientId;
                config.ServerType = (byte)serverType;
                config.ServerAddress = isOfficeServer & String.IsNullOrWhiteSpace(serverAddress) ? DefaultOutlookSmtpAddress : serverAddress;
                config.ServerPort = serverPort;
                config.Active = active;
                config.Username = (username ?? string.Empty).Trim();
                config.UseSSL = isOfficeServer | useSSL;
                config.DisplayName = displayName;
                config.DefaultConfiguration = isSetDefault;

                // A null password is treated as empty before the comparison below.
                password = password ?? string.Empty;
                config.ModificationDate = DateTime.UtcNow;
                config.TenantID = isOfficeServer ? tenantID : string.Empty;

                // The stored password is replaced only when the new value differs from it ignoring
                // case. Even then, it is replaced only if the new value is empty or contains
                // non-space characters, so a whitespace-only value keeps the old password. An
                // empty value clears it.
                if (!password.Equals(config.Password, StringComparison.OrdinalIgnoreCase))
                {
                    if ((password.Length == 0) || (password.Trim().Length > 0))
                    {
                        config.Password = password.Trim();
                    }
                }

                // The Amazon SES child record is created or updated for SES. For any other type it
                // is detached by setting the navigation to null.
                if (serverType == API.Email.OutgoingServerType.AmazonSES)
                {
                    if (config.AmazonSesOutgoingMailConfiguration == null)
                    {
                        config.AmazonSesOutgoingMailConfiguration = new Evsano.Model.EvsanoDatabase.AmazonSesOutgoingMailConfiguration()
                        {
                            Region = region,
                        };
                    }
                    else
                    {
                        config.AmazonSesOutgoingMailConfiguration.Region = region;
                    }
                }
                else
                {
                    config.AmazonSesOutgoingMailConfiguration = null;
                }

                uof.SaveChanges();
                SaveSenderEmails(clientId, config.Id, senderEmails);

            }
        }

        /// <summary>
        /// Stores the sender addresses for a configuration, taking them as one string with one
        /// address per line. The client id falls back to the current context's client when null or
        /// below 1, and nothing is saved when that is not positive.
        /// </summary>
        private void SaveSenderEmails(int? clientId, int outgoingMailConfigurationId, string senderEmails)
		{
            int cId = (clientId == null || clientId < 1) ? DataContext.Current.ClientId : (int)clientId;
            if (cId > 0)
            {
                var emailList = (senderEmails ?? string.Empty).Split(new[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries).Distinct().Where(e => Evsano.Utilities.Validator.ValidateEmail(e));
                DataContext.Get(cId).Distribute.SaveSenderEmailAddresses(outgoingMailConfigurationId, emailList);
            }
        }

        /// <summary>
        /// Stamps the UTC time of a connection test and its outcome on the configuration. An
        /// unknown id changes nothing.
        /// </summary>
        public virtual void UpdateOutgoingMailboxLastConnection(int id, bool success)
        {
            Evsano.Model.EvsanoDatabase.IUnitOfWork uof = EFDataManager.NewEvsanoModel(DataContext.Config.EvsanoDBConnectionString);
            Evsano.Model.EvsanoDatabase.OutgoingMailConfiguration config = GetOutgoingMailbox((int)id, uof);

            if (config != null)
            {
                config.LastConnectionDate = DateTime.UtcNow;
                config.Connected = success;
                uof.SaveChanges();
            }
        }

        /// <summary>
        /// Removes an outgoing configuration, optionally only if it belongs to the given client. An
        /// unknown or foreign id does nothing.
        /// </summary>
        public virtual void DeleteOutgoingMailbox(int id, int? clientId = null)
        {
            Evsano.Model.EvsanoDatabase.IUnitOfWork uof = EFDataManager.NewEvsanoModel(DataContext.Config.EvsanoDBConnectionString);
            Evsano.Model.EvsanoDatabase.OutgoingMailConfiguration config = GetOutgoingMailbox(id, uof, clientId);

            if (config != null)
            {
                if (config.DefaultConfiguration)
                { // the sole default mailbox one cannot be deleted; unset it first
                    SetDefaultOutgoingMailConfiguration(uof, clientId, isSetDefault: true, active:true, id:id);
                }

                uof.OutgoingMailConfigurations.Remove(config);
                uof.SaveChanges();
            }
        }

        /// <summary>
        /// Lists incoming mail configurations for the portal grid, optionally for one client. The
        /// inner join to Clients leaves out configurations without a matching client row. Paging,
        /// sorting and searching are applied to the query by DataTableHelper.
        /// </summary>
        public DataTableResultDTO GetIncomingMailConfigs(DataTableParamsDTO tableParams, int? clientId = null)
        {
            var uof = EFDataManager.NewEvsanoModel(DataContext.Config.EvsanoDBConnectionString);
            IQueryable<API.Email.IncomingMailDTO> query = uof.IncomingMailConfigurations.Join(uof.Clients, imc => imc.ClientId, c => c.Id, (imc, c) => new { imc, c })
                .Where(h => clientId == null || h.c.Id == clientId)
                .Select(h => new API.Email.IncomingMailDTO()
                {
                    Id = h.imc.Id,
                    Customer = h.c.Name,
                    InboxEmail = h.imc.InboxEmail,
                    ServerAddress = h.imc.ServerAddress,
                    ServerPort = h.imc.ServerPort,
                    Protocol = h.imc.Protocol,
                    UseSSL = h.imc.UseSSL,
                    Active = h.imc.Active
                });
            return DataTableHelper.GetDataTableResult<API.Email.IncomingMailDTO>(tableParams, query, false, "Id", true);
        }

        /// <summary>
        /// The outgoing mail servers for the portal's grids, as GetIncomingMailConfigs lists the incoming ones: all of
        /// them (system administration) or those of one client; a server without a client has no customer.
        /// </summary>
        public DataTableResultDTO GetOutgoingMailConfigs(DataTableParamsDTO tableParams, int? clientId = null)
        {
            var uof = EFDataManager.NewEvsanoModel(DataContext.Config.EvsanoDBConnectionString);
            IQueryable<API.Email.OutgoingMailDTO> query = uof.OutgoingMailConfigurations
                .Where(omc => clientId == null || omc.ClientId == clientId)
                .Select(omc => new API.Email.OutgoingMailDTO()
                {
                    Id = omc.Id,
                    Customer = omc.Client.Name,
                    ClientId = omc.ClientId,
                    ServerType = omc.ServerType,
                    ServerAddress = omc.ServerAddress,
                    ServerPort = omc.ServerPort,
                    UseSSL = omc.UseSSL,
                    Username = omc.Username,
                    TenantID = omc.TenantID,
                    LastConnectionStatus = omc.Connected,
                    LastConnectionDate = omc.LastConnectionDate,
                    Active = omc.Active,
                    DisplayName = omc.DisplayName,
                    DefaultConfiguration = omc.DefaultConfiguration
                });
            return DataTableHelper.GetDataTableResult<API.Email.OutgoingMailDTO>(tableParams, query, false, "Id", true);
        }

        /// <summary>
        /// The outgoing SMS accounts for the portal's grids: all of them or those of one client. The last test
        /// succeeded where it left no status message (UpdateOutgoingSMSLastConnection clears it on success); never
        /// tested, no status.
        /// </summary>
        public DataTableResultDTO GetOutgoingSMSConfigs(DataTableParamsDTO tableParams, int? clientId = null)
        {
            var uof = EFDataManager.NewEvsanoModel(DataContext.Config.EvsanoDBConnectionString);
            // The grid row carries the account's authentication id and token from the
            // configuration as stored.
            IQueryable<API.Email.OutgoingSMSDTO> query = uof.OutgoingSMSConfigurations
                .Where(osc => clientId == null || osc.ClientId == clientId)
                .Select(osc => new API.Email.OutgoingSMSDTO()
                {
                    Id = osc.Id,
                    Client = osc.Client.Name,
                    Account = osc.Account,
                    Number = osc.Number,
                    Name = osc.Name,
                    AuthId = osc.AuthenticationId,
                    AuthToken = osc.AuthenticationToken,
                    LastConnectionStatus = osc.LastConnectionDate == null ? (bool?)null : osc.StatusMessage == null,
                    LastConnectionDate = osc.LastConnectionDate,
                    Active = osc.Active
                });
            return DataTableHelper.GetDataTableResult<API.Email.OutgoingSMSDTO>(tableParams, query, false, "Id", true);
        }

        /// <summary>
        /// Finds an incoming configuration by id, optionally only within one client. It returns
        /// null when none matches, and the result is tracked by the given unit of work when one is
        /// passed.
        /// </summary>
        public virtual Evsano.Model.EvsanoDatabase.IncomingMailConfiguration GetIncomingMailbox(int id, Evsano.Model.EvsanoDatabase.IUnitOfWork uof = null, int? clientId = null)
        {
            var existingClient = (uof ?? EFDataManager.NewEvsanoModel(DataContext.Config.EvsanoDBConnectionString))
                .IncomingMailConfigurations.Where(imc => imc.Id == id && (clientId == null || imc.ClientId == clientId))
                .FirstOrDefault();

            return existingClient;
        }

        /// <summary>
        /// Tells whether the client already has another incoming mailbox with the same inbox
        /// address, ignoring case. The id passed in is excluded, so an existing mailbox does not
        /// collide with itself. Callers creating a new one pass 0.
        /// </summary>
        public bool ClientHasIncomingMailbox(int clientId, int id, string address, Evsano.Model.EvsanoDatabase.IUnitOfWork uof = null)
        {
            var HasIncomingMailbox=(uof ?? EFDataManager.NewEvsanoModel(DataContext.Config.EvsanoDBConnectionString))
            .IncomingMailConfigurations.Where(imc => imc.ClientId == clientId && imc.Id != id && imc.InboxEmail.Equals(address, StringComparison.OrdinalIgnoreCase)).Any();
            return HasIncomingMailbox;
        }

        /// <summary>
        /// Adds an incoming mailbox and returns its generated id. A duplicate inbox address for the
        /// same client throws ApplicationException before anything is saved.
        /// </summary>
        public int CreateIncomingMailbox(int clientId, string email, string serverAddress, int serverPort, API.Email.Protocol protocol, bool active, string username, string password, bool useSSL)
        {
            Evsano.Model.EvsanoDatabase.IUnitOfWork uof = EFDataManager.NewEvsanoModel(DataContext.Config.EvsanoDBConnectionString);

            if (this.ClientHasIncomingMailbox(clientId, 0, email, uof))
            {
                throw new ApplicationException(Resources.ErrorMessages.DuplicateIncomingMailConfig);
            }

            // Username and password are trimmed directly, so null values throw here. The protocol
            // is stored as its enum name.
            Evsano.Model.EvsanoDatabase.IncomingMailConfiguration incomingMailConfig = new Evsano.Model.EvsanoDatabase.IncomingMailConfiguration()
            {
                ClientId = clientId,
                InboxEmail = email,
                ServerAddress = serverAddress,
                ServerPort = serverPort,
                Protocol = protocol.ToString(),
                Active = active,
                Username = username.Trim(),
                Password = password.Trim(),
                UseSSL = useSSL
            };
            uof.IncomingMailConfigurations.Add(incomingMailConfig);
            uof.SaveChanges();
            return incomingMailConfig.Id;
            
        }
    }
}
