/*
 * Persists the installer's environment model in SQL Server: servers with their roles, role
 * templates, per-server configuration values, patches with their per-server details and zip files,
 * and install packages with their server activities and logs. Every public method opens its own
 * connection through Open, which switches to TorriraEnvironment unless told otherwise, runs one
 * batch through the private helpers and closes the connection, so no state lives between calls and
 * no two calls share a transaction. Readers fill caller-owned dictionaries under composite keys
 * and writers take the same value objects back. Role templates must be loaded before servers,
 * because roles are resolved to template keys. CreateConfigDbAndTables has to run before the rest,
 * since every other command expects the database and its tables to exist.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Text;

namespace Torrira.Installer.EnvironmentConfig
{
    /// <summary>
    /// Data access of the environment configuration: reads and writes the TorriraEnvironment
    /// database (servers, their roles, role templates, configuration values, patches and install
    /// packages) for TorriraEnvironmentConfig, which keeps them in memory. The connection string
    /// names the SQL server; every command runs in TorriraEnvironment, whose tables
    /// CreateConfigDbAndTables makes when they are missing. Values are passed as parameters.
    /// </summary>
    internal static class Manager
    {
        /// <summary>
        /// The database every command uses after Open. CreateConfigDbAndTables also pastes this
        /// name into its CREATE DATABASE text, so it must stay a plain identifier.
        /// </summary>
        private const string DatabaseName = "TorriraEnvironment";

        #region SQL helpers

        /// <summary>
        /// Opens a new connection to the server the connection string names and, unless _database
        /// is null, switches it to that database. Null keeps the connection string's own initial
        /// database, which the create and existence checks need because TorriraEnvironment may not
        /// exist yet. The caller owns and disposes the returned connection.
        /// </summary>
        private static SqlConnection Open(string _connectionString, string _database = DatabaseName)
        {
            SqlConnection connection = new SqlConnection(_connectionString);
            connection.Open();
            if (_database != null)
                connection.ChangeDatabase(_database);
            return connection;
        }

        /// <summary>
        /// Builds a command; _parameters holds name/value pairs, null values go as DBNull.
        /// </summary>
        private static SqlCommand Command(SqlConnection _connection, string _sql, object[] _parameters)
        {
            // _parameters is a flat array of alternating names and values: { "@Id", 5, "@Name",
            // null } adds @Id=5 and @Name=DBNull. The loop steps by two and runs only while a full
            // pair remains, so a trailing name with no value is ignored. AddWithValue types each
            // value from its runtime type, so a bool goes as bit and a Guid as uniqueidentifier. A
            // DateTime? without a value boxes to null and is caught by the ?? test.
            SqlCommand cmd = new SqlCommand(_sql, _connection);
            for (int i = 0; i + 1 < _parameters.Length; i += 2)
                cmd.Parameters.AddWithValue((string)_parameters[i], _parameters[i + 1] ?? DBNull.Value);
            return cmd;
        }

        private static int Execute(string _connectionString, string _sql, params object[] _parameters)
        {
            // The connection is opened and closed on each call, so each write is its own round
            // trip and commits on its own.
            using (SqlConnection connection = Open(_connectionString))
            using (SqlCommand cmd = Command(connection, _sql, _parameters))
                return cmd.ExecuteNonQuery();
        }

        private static object Scalar(string _connectionString, string _sql, params object[] _parameters)
        {
            using (SqlConnection connection = Open(_connectionString))
            using (SqlCommand cmd = Command(connection, _sql, _parameters))
            {
                // ExecuteScalar reads the first column of the first row. It gives null when there
                // is no row and DBNull when the value is NULL; both come back as null, so callers
                // test for one value only.
                object value = cmd.ExecuteScalar();
                return value == DBNull.Value ? null : value;
            }
        }

        private static int Insert(string _connectionString, string _sql, params object[] _parameters)
        {
            // The identity query goes into the same batch, so SCOPE_IDENTITY reads the id produced
            // by this INSERT in this scope and not one produced by another session. The SQL passed
            // in must insert into a table with an IDENTITY Id; the result is that new Id.
            return Convert.ToInt32(Scalar(_connectionString, _sql + "; SELECT CAST(SCOPE_IDENTITY() AS int)", _parameters));
        }

        private static DataTable Table(string _connectionString, string _sql, params object[] _parameters)
        {
            using (SqlConnection connection = Open(_connectionString))
            using (SqlCommand cmd = Command(connection, _sql, _parameters))
            using (SqlDataAdapter adapter = new SqlDataAdapter(cmd))
            {
                DataTable dt = new DataTable();
                // Fill loads every row into memory on the already open connection. Column names
                // follow the SELECT, so readers index rows by those names.
                adapter.Fill(dt);
                return dt;
            }
        }

        private static string Text(object _value)
        {
            // Null and DBNull both become null; readers add ?? "" where the model wants an empty
            // string instead.
            return _value == null || _value == DBNull.Value ? null : _value.ToString();
        }

        private static DateTime? Date(object _value)
        {
            // A NULL date stays missing rather than becoming DateTime.MinValue, so nullable model
            // dates go back to the table as NULL through Command.
            return _value == null || _value == DBNull.Value ? (DateTime?)null : Convert.ToDateTime(_value);
        }

        private static int Int(object _value, int _default = -1)
        {
            // A missing value becomes -1 by default. SaveRoles reads the same -1 as "not inserted
            // yet", and GetInstallServerActivityId returns it for "none left".
            return _value == null || _value == DBNull.Value ? _default : Convert.ToInt32(_value);
        }

        #endregion

        #region Database and tables

        /// <summary>
        /// Each table is created only when OBJECT_ID finds none, so the script can run again
        /// without error, and an existing table is left as it is, columns included. There are no
        /// foreign keys: rows link through Id columns such as ServerId and RoleTemplateId, or
        /// through ServerGuid, and the delete methods remove child rows themselves. Date defaults
        /// use GETUTCDATE, matching the UTC comparisons in IsServiceUpgradeTimedout and
        /// IsInstallationInProgress.
        /// </summary>
        private const string CreateTablesSql = @"
IF OBJECT_ID('Role_Template') IS NULL CREATE TABLE Role_Template ([Id] int IDENTITY(1,1) PRIMARY KEY, [ProductKey] nvarchar(256) NOT NULL, [ModuleName] nvarchar(256), [Version] nvarchar(64), [VersionDateTime] nvarchar(64), [AssemblyName] nvarchar(256), [AssemblyType] nvarchar(256), [ApplicationFamily] nvarchar(64), [Obsolete] bit NOT NULL DEFAULT 0, [ZipFileNameList] nvarchar(max));
IF OBJECT_ID('Server') IS NULL CREATE TABLE Server ([Id] int IDENTITY(1,1) PRIMARY KEY, [ServerGuid] uniqueidentifier NOT NULL, [ServerAddress] nvarchar(256), [Req] nvarchar(max), [ForceInstall] bit NOT NULL DEFAULT 0, [ForceUninstall] bit NOT NULL DEFAULT 0, [InstallState] nvarchar(64), [IsUpgradingService] bit NOT NULL DEFAULT 0, [UpgradeStartDate] datetime NULL);
IF OBJECT_ID('Server_Role') IS NULL CREATE TABLE Server_Role ([Id] int IDENTITY(1,1) PRIMARY KEY, [ServerId] int NOT NULL, [RoleTemplateId] int NOT NULL, [Selected] bit NOT NULL, [VersionPatch] nvarchar(64), [ConfigDate] datetime NULL, [ConfigVersion] nvarchar(64), [InstallDate] datetime NULL, [InstallVersion] nvarchar(64), [InstallState] nvarchar(64));
IF OBJECT_ID('Config') IS NULL CREATE TABLE Config ([Id] int IDENTITY(1,1) PRIMARY KEY, [ServerGuid] uniqueidentifier NOT NULL, [Product] nvarchar(256) NULL, [ConfigKey] nvarchar(256) NOT NULL, [ConfigValue] nvarchar(max));
IF OBJECT_ID('Patch') IS NULL CREATE TABLE Patch ([Id] int IDENTITY(1,1) PRIMARY KEY, [Version] nvarchar(64) NOT NULL, [PatchNumber] int NOT NULL, [PatchName] nvarchar(256), [PatchDate] datetime NULL, [InstallId] int NULL, [InstallDate] datetime NULL, [InstallState] nvarchar(64), [Prerequisite] nvarchar(max), [Revoked] bit NOT NULL DEFAULT 0);
IF OBJECT_ID('Patch_Detail') IS NULL CREATE TABLE Patch_Detail ([Id] int IDENTITY(1,1) PRIMARY KEY, [Version] nvarchar(64) NOT NULL, [PatchNumber] int NOT NULL, [ServerId] int NOT NULL, [ModuleName] nvarchar(256), [ModuleVersion] nvarchar(64), [ServerRoleId] int NULL, [InstallId] int NULL, [InstallDate] datetime NULL, [InstallState] nvarchar(64), [SupersededByPatch] nvarchar(64));
IF OBJECT_ID('Patch_Detail_ZipFile') IS NULL CREATE TABLE Patch_Detail_ZipFile ([Id] int IDENTITY(1,1) PRIMARY KEY, [ServerRolePatchId] int NOT NULL, [ServerId] int NULL, [ServerRoleId] int NULL, [ModuleName] nvarchar(256), [ZipFileName] nvarchar(256), [BackupFileName] nvarchar(max));
IF OBJECT_ID('Install_Package') IS NULL CREATE TABLE Install_Package ([Id] int IDENTITY(1,1) PRIMARY KEY, [Version] nvarchar(64), [InstallType] nvarchar(64), [InstallAction] nvarchar(64), [UninstallPackageId] int NULL, [ProgressState] nvarchar(64), [HealthState] nvarchar(64), [CreatedDate] datetime NOT NULL DEFAULT GETUTCDATE(), [ModifiedDate] datetime NOT NULL DEFAULT GETUTCDATE());
IF OBJECT_ID('Install_Package_Server') IS NULL CREATE TABLE Install_Package_Server ([Id] int IDENTITY(1,1) PRIMARY KEY, [InstallPackageId] int NOT NULL, [ServerGuid] uniqueidentifier NOT NULL, [ServerAddress] nvarchar(256), [ProgressState] nvarchar(64), [HealthState] nvarchar(64), [ModifiedDate] datetime NOT NULL DEFAULT GETUTCDATE());
IF OBJECT_ID('Install_Package_Patch') IS NULL CREATE TABLE Install_Package_Patch ([Id] int IDENTITY(1,1) PRIMARY KEY, [InstallPackageId] int NOT NULL, [InstallSequence] int NOT NULL, [PatchNumber] int NOT NULL);
IF OBJECT_ID('Install_Server_Activity') IS NULL CREATE TABLE Install_Server_Activity ([Id] int IDENTITY(1,1) PRIMARY KEY, [InstallPackageId] int NOT NULL, [InstallPackagePatchId] int NOT NULL, [InstallSequence] int NOT NULL, [PatchNumber] int NOT NULL, [ServerGuid] uniqueidentifier NOT NULL, [ServerAddress] nvarchar(256), [ProgressState] nvarchar(64), [HealthState] nvarchar(64), [ModifiedDate] datetime NOT NULL DEFAULT GETUTCDATE());
IF OBJECT_ID('Install_Log') IS NULL CREATE TABLE Install_Log ([Id] int IDENTITY(1,1) PRIMARY KEY, [InstallId] int NOT NULL, [ServerGuid] uniqueidentifier NOT NULL, [ServerAddress] nvarchar(256), [ModuleName] nvarchar(256), [VerboseSequence] int NOT NULL, [Message] nvarchar(max), [ExceptionMessage] nvarchar(max), [StackTrace] nvarchar(max), [ProcessState] nvarchar(64), [HealthState] nvarchar(64), [IsPublic] bit NOT NULL, [ModifiedDate] datetime NOT NULL);";

        public static void CreateConfigDbAndTables(string _connectionString)
        {
            // Opened without switching database, because TorriraEnvironment may not exist yet.
            using (SqlConnection connection = Open(_connectionString, null))
            {
                // CREATE DATABASE cannot take its name as a parameter, so the constant is written
                // into the EXEC text while the existence test uses @name. The creation runs only
                // when DB_ID finds no such database.
                using (SqlCommand cmd = Command(connection, "IF DB_ID(@name) IS NULL EXEC('CREATE DATABASE [" + DatabaseName + "]')", new object[] { "@name", DatabaseName }))
                    cmd.ExecuteNonQuery();
                // Switching after the creation makes the unqualified table names in
                // CreateTablesSql land in TorriraEnvironment.
                connection.ChangeDatabase(DatabaseName);
                using (SqlCommand cmd = new SqlCommand(CreateTablesSql, connection))
                    cmd.ExecuteNonQuery();
            }
        }

        public static bool IsSystemDatabaseInstalled(string _connectionString)
        {
            // Looks up a database named TorriraSystem on the server. When it is absent, DB_ID
            // yields NULL, which ExecuteScalar returns as DBNull.
            using (SqlConnection connection = Open(_connectionString, null))
            using (SqlCommand cmd = Command(connection, "SELECT DB_ID(@name)", new object[] { "@name", "TorriraSystem" }))
                return cmd.ExecuteScalar() != DBNull.Value;
        }

        #endregion

        #region Role templates and servers

        public static void GetRoleTemplate(string _connectionString, Dictionary<string, RoleTemplate> _roleTemplate)
        {
            // Adds or replaces entries keyed by ProductKey without clearing the dictionary first,
            // so entries already present and absent from the table stay. A later row with the same
            // ProductKey replaces an earlier one. Obsolete is NOT NULL in the schema, so the
            // direct bool cast never meets DBNull.
            foreach (DataRow dr in Table(_connectionString, "SELECT * FROM Role_Template").Rows)
            {
                RoleTemplate template = new RoleTemplate();
                template.Id = Int(dr["Id"]);
                template.ModuleName = Text(dr["ModuleName"]) ?? "";
                template.Version = Text(dr["Version"]) ?? "";
                template.VersionDateTime = Text(dr["VersionDateTime"]) ?? "";
                template.AssemblyName = Text(dr["AssemblyName"]) ?? "";
                template.AssemblyType = Text(dr["AssemblyType"]) ?? "";
                template.ApplicationFamily = Text(dr["ApplicationFamily"]) ?? "";
                template.Obsolete = (bool)dr["Obsolete"];
                template.ZipFileNameList = Text(dr["ZipFileNameList"]) ?? "";
                _roleTemplate[(string)dr["ProductKey"]] = template;
            }
        }

        private static object[] RoleTemplateParameters(string _key, RoleTemplate _template)
        {
            // Shared by insert and update so both send the same columns. The INSERT text ignores
            // @Id; the UPDATE uses it in its WHERE clause.
            return new object[] { "@Id", _template.Id, "@ProductKey", _key, "@ModuleName", _template.ModuleName, "@Version", _template.Version,
                "@VersionDateTime", _template.VersionDateTime, "@AssemblyName", _template.AssemblyName, "@AssemblyType", _template.AssemblyType,
                "@ApplicationFamily", _template.ApplicationFamily, "@Obsolete", _template.Obsolete, "@ZipFileNameList", _template.ZipFileNameList };
        }

        public static int InsertRoleTemplate(string _connectionString, string _key, RoleTemplate _template)
        {
            // Returns the new row id but does not write it back to _template, so the caller must
            // set Id before a later UpdateRoleTemplate can find the row.
            return Insert(_connectionString, "INSERT INTO Role_Template ([ProductKey], [ModuleName], [Version], [VersionDateTime], [AssemblyName], [AssemblyType], [ApplicationFamily], [Obsolete], [ZipFileNameList]) " +
                "VALUES (@ProductKey, @ModuleName, @Version, @VersionDateTime, @AssemblyName, @AssemblyType, @ApplicationFamily, @Obsolete, @ZipFileNameList)", RoleTemplateParameters(_key, _template));
        }

        public static void UpdateRoleTemplate(string _connectionString, string _key, RoleTemplate _template)
        {
            // The row is found by the template's Id, so ProductKey itself can be changed here.
            Execute(_connectionString, "UPDATE Role_Template SET [ProductKey]=@ProductKey, [ModuleName]=@ModuleName, [Version]=@Version, [VersionDateTime]=@VersionDateTime, [AssemblyName]=@AssemblyName, " +
                "[AssemblyType]=@AssemblyType, [ApplicationFamily]=@ApplicationFamily, [Obsolete]=@Obsolete, [ZipFileNameList]=@ZipFileNameList WHERE [Id]=@Id", RoleTemplateParameters(_key, _template));
        }

        /// <summary>
        /// Reloads the servers and their roles. A role is keyed by the product key of its
        /// template; roles whose template is unknown are skipped.
        /// </summary>
        public static void GetServers(string _connectionString, Dictionary<Guid, Server> _serverList, Dictionary<string, RoleTemplate> _roleTemplate)
        {
            _serverList.Clear();
            // byId maps the table Id to the server object so the second pass can attach role rows,
            // which refer to their server by ServerId and not by guid.
            Dictionary<int, Server> byId = new Dictionary<int, Server>();
            foreach (DataRow dr in Table(_connectionString, "SELECT * FROM Server").Rows)
            {
                // IsUpgradingService and UpgradeStartDate are not read into the server; the
                // service-upgrade methods below reach them directly.
                Server server = new Server();
                server.Id = Int(dr["Id"]);
                server.ServerGuid = (Guid)dr["ServerGuid"];
                server.ServerAddress = Text(dr["ServerAddress"]) ?? "";
                server.Req = Text(dr["Req"]) ?? "";
                server.ForceInstall = (bool)dr["ForceInstall"];
                server.ForceUninstall = (bool)dr["ForceUninstall"];
                server.InstallState = Text(dr["InstallState"]) ?? "";
                // Keyed by guid for callers. A second row with the same guid replaces the first in
                // _serverList but keeps its own entry in byId.
                _serverList[server.ServerGuid] = server;
                byId[server.Id] = server;
            }

            foreach (DataRow dr in Table(_connectionString, "SELECT * FROM Server_Role").Rows)
            {
                Server server;
                // A role row whose server row no longer exists is dropped.
                if (!byId.TryGetValue(Int(dr["ServerId"]), out server))
                    continue;
                int templateId = Int(dr["RoleTemplateId"]);
                // _roleTemplate is keyed by product key, so the template is found by Id with a
                // linear scan. GetRoleTemplate must therefore have filled it before this call, or
                // every role is skipped.
                foreach (KeyValuePair<string, RoleTemplate> template in _roleTemplate)
                {
                    if (template.Value.Id != templateId)
                        continue;
                    Role role = new Role();
                    role.Id = Int(dr["Id"]);
                    role.RoleTemplateId = templateId;
                    role.Selected = (bool)dr["Selected"];
                    role.VersionPatch = Text(dr["VersionPatch"]) ?? "";
                    role.ConfigDate = Date(dr["ConfigDate"]);
                    role.ConfigVersion = Text(dr["ConfigVersion"]) ?? "";
                    role.InstallDate = Date(dr["InstallDate"]);
                    role.InstallVersion = Text(dr["InstallVersion"]) ?? "";
                    role.InstallState = Text(dr["InstallState"]) ?? "";
                    // Keyed by product key, so a server holds at most one role per template, and a
                    // second row for the same template replaces the first. The break ends the scan
                    // at the first template with that Id.
                    server.RoleList[template.Key] = role;
                    break;
                }
            }
        }

        private static object[] ServerParameters(Server _server)
        {
            // Used by both insert and update. The upgrade columns IsUpgradingService and
            // UpgradeStartDate are not among these parameters, so saving a server never changes
            // them.
            return new object[] { "@Id", _server.Id, "@ServerGuid", _server.ServerGuid, "@ServerAddress", _server.ServerAddress, "@Req", _server.Req,
                "@ForceInstall", _server.ForceInstall, "@ForceUninstall", _server.ForceUninstall, "@InstallState", _server.InstallState };
        }

        public static int InsertServer(string _connectionString, Server _server)
        {
            // The new id is stored on the server before SaveRoles runs, because each role row is
            // written with @ServerId taken from _server.Id.
            _server.Id = Insert(_connectionString, "INSERT INTO Server ([ServerGuid], [ServerAddress], [Req], [ForceInstall], [ForceUninstall], [InstallState]) " +
                "VALUES (@ServerGuid, @ServerAddress, @Req, @ForceInstall, @ForceUninstall, @InstallState)", ServerParameters(_server));
            // Roles added to the server before this insert carry Id -1, so SaveRoles inserts them
            // all here.
            SaveRoles(_connectionString, _server);
            return _server.Id;
        }

        public static void UpdateServer(string _connectionString, Server _server)
        {
            Execute(_connectionString, "UPDATE Server SET [ServerGuid]=@ServerGuid, [ServerAddress]=@ServerAddress, [Req]=@Req, [ForceInstall]=@ForceInstall, " +
                "[ForceUninstall]=@ForceUninstall, [InstallState]=@InstallState WHERE [Id]=@Id", ServerParameters(_server));
            // Only roles still in RoleList are written. A role removed from the list keeps its row
            // until DeleteServerModule deletes it.
            SaveRoles(_connectionString, _server);
        }

        /// <summary>
        /// Saves the roles of a server: new ones (Id -1) are inserted and get their id.
        /// </summary>
        private static void SaveRoles(string _connectionString, Server _server)
        {
            foreach (Role role in _server.RoleList.Values)
            {
                // Built once per role and used by either statement. Unset nullable dates go to the
                // table as DBNull through Command.
                object[] parameters = { "@Id", role.Id, "@ServerId", _server.Id, "@RoleTemplateId", role.RoleTemplateId, "@Selected", role.Selected,
                    "@VersionPatch", role.VersionPatch, "@ConfigDate", role.ConfigDate, "@ConfigVersion", role.ConfigVersion, "@InstallDate", role.InstallDate,
                    "@InstallVersion", role.InstallVersion, "@InstallState", role.InstallState };
                // -1 marks a role not yet in the table, the same value Int returns for a missing
                // value. The new id is written back, so saving again updates the row instead of
                // inserting a second one.
                if (role.Id == -1)
                    role.Id = Insert(_connectionString, "INSERT INTO Server_Role ([ServerId], [RoleTemplateId], [Selected], [VersionPatch], [ConfigDate], [ConfigVersion], [InstallDate], [InstallVersion], [InstallState]) " +
                        "VALUES (@ServerId, @RoleTemplateId, @Selected, @VersionPatch, @ConfigDate, @ConfigVersion, @InstallDate, @InstallVersion, @InstallState)", parameters);
                else
                    Execute(_connectionString, "UPDATE Server_Role SET [ServerId]=@ServerId, [RoleTemplateId]=@RoleTemplateId, [Selected]=@Selected, [VersionPatch]=@VersionPatch, [ConfigDate]=@ConfigDate, " +
                        "[ConfigVersion]=@ConfigVersion, [InstallDate]=@InstallDate, [InstallVersion]=@InstallVersion, [InstallState]=@InstallState WHERE [Id]=@Id", parameters);
            }
        }

        public static void DeleteServerModule(string _connectionString, int _serverRoleId, Guid _serverGuid, int _roleTemplateId)
        {
            // All three conditions must hold, so a role id that belongs to another server or
            // another template deletes nothing. The server is matched through a subquery on its
            // guid.
            Execute(_connectionString, "DELETE FROM Server_Role WHERE [Id]=@Id AND [RoleTemplateId]=@RoleTemplateId AND [ServerId] IN (SELECT [Id] FROM Server WHERE [ServerGuid]=@ServerGuid)",
                "@Id", _serverRoleId, "@RoleTemplateId", _roleTemplateId, "@ServerGuid", _serverGuid);
        }

        public static void DeleteServer(string _connectionString, Server _server)
        {
            // One batch deletes the server's roles, then its configuration values (matched by
            // guid), then the server row itself, children first.
            Execute(_connectionString, "DELETE FROM Server_Role WHERE [ServerId]=@Id; DELETE FROM Config WHERE [ServerGuid]=@ServerGuid; DELETE FROM Server WHERE [Id]=@Id",
                "@Id", _server.Id, "@ServerGuid", _server.ServerGuid);
        }

        public static bool IsServiceUpgradeInProgress(string _connectionString, Guid _serverGuid)
        {
            // Any non-zero count converts to true, so several rows with that guid still read as
            // one true.
            return Convert.ToBoolean(Scalar(_connectionString, "SELECT COUNT(*) FROM Server WHERE [ServerGuid]=@ServerGuid AND [IsUpgradingService]=1", "@ServerGuid", _serverGuid));
        }

        /// <summary>
        /// True when the server's service upgrade started more than _upgradeTimeoutInMinutes ago
        /// and is still flagged as in progress.
        /// </summary>
        public static bool IsServiceUpgradeTimedout(string _connectionString, Guid _serverGuid, int _upgradeTimeoutInMinutes)
        {
            // With a timeout of 30 and a start at 10:00 UTC, the bound at 10:31 is 10:01; the
            // start is earlier, so the result is true, while at 10:20 it is false. A NULL start
            // date fails the comparison and counts as not timed out.
            return Convert.ToBoolean(Scalar(_connectionString, "SELECT COUNT(*) FROM Server WHERE [ServerGuid]=@ServerGuid AND [IsUpgradingService]=1 AND [UpgradeStartDate] < DATEADD(minute, -@Timeout, GETUTCDATE())",
                "@ServerGuid", _serverGuid, "@Timeout", _upgradeTimeoutInMinutes));
        }

        public static void SetServiceUpgradeFlag(string _connectionString, Guid _serverGuid, bool _isUpgradingService)
        {
            // Setting the flag stamps the start time in UTC and clearing it sets the time to NULL.
            // Setting it again while it is already set restarts the clock.
            Execute(_connectionString, "UPDATE Server SET [IsUpgradingService]=@Flag, [UpgradeStartDate]=CASE WHEN @Flag=1 THEN GETUTCDATE() ELSE NULL END WHERE [ServerGuid]=@ServerGuid",
                "@ServerGuid", _serverGuid, "@Flag", _isUpgradingService);
        }

        #endregion

        #region Configuration values

        /// <summary>
        /// Reloads every configuration value; an empty product is read back as null, the product
        /// of global and server-wide values.
        /// </summary>
        public static void GetConfig(string _connectionString, Dictionary<ConfigKey, ConfigValues> _configDetail)
        {
            // Rebuilt from scratch. When the table holds several rows with the same guid, product
            // and key name, the last row read wins.
            _configDetail.Clear();
            foreach (DataRow dr in Table(_connectionString, "SELECT * FROM Config").Rows)
            {
                ConfigKey key = new ConfigKey((Guid)dr["ServerGuid"], Text(dr["Product"]), (string)dr["ConfigKey"]);
                // The row Id travels with the value, so UpdateConfig and DeleteConfig can address
                // the row later.
                _configDetail[key] = new ConfigValues(Int(dr["Id"]), Text(dr["ConfigValue"]) ?? "");
            }
        }

        public static int InsertConfig(string _connectionString, ConfigKey _key, ConfigValues _value)
        {
            // Null and empty products both go in as NULL, so GetConfig returns a single key form
            // for them.
            return Insert(_connectionString, "INSERT INTO Config ([ServerGuid], [Product], [ConfigKey], [ConfigValue]) VALUES (@ServerGuid, @Product, @ConfigKey, @ConfigValue)",
                "@ServerGuid", _key.serverGuid, "@Product", string.IsNullOrEmpty(_key.product) ? null : _key.product, "@ConfigKey", _key.configKey, "@ConfigValue", _value.ConfigValue);
        }

        public static void UpdateConfig(string _connectionString, ConfigKey _key, ConfigValues _value)
        {
            // The row is addressed only by the value's Id, so only the value changes; guid,
            // product and key name stay as inserted.
            Execute(_connectionString, "UPDATE Config SET [ConfigValue]=@ConfigValue WHERE [Id]=@Id", "@Id", _value.Id, "@ConfigValue", _value.ConfigValue);
        }

        public static void DeleteConfig(string _connectionString, int _id)
        {
            Execute(_connectionString, "DELETE FROM Config WHERE [Id]=@Id", "@Id", _id);
        }

        public static void DeleteModuleConfig(string _connectionString, Guid _serverGuid, string _product)
        {
            // Removes every value of one product on one server; values of other products or other
            // servers stay.
            Execute(_connectionString, "DELETE FROM Config WHERE [ServerGuid]=@ServerGuid AND [Product]=@Product", "@ServerGuid", _serverGuid, "@Product", _product);
        }

        #endregion

        #region Patches

        public static void GetInstalledPatches(string _connectionString, Dictionary<PatchKey, PatchValue> _patchList, string _version)
        {
            // Adds the patches of one version without clearing the dictionary, so loading several
            // versions into one dictionary collects all of them under (Version, PatchNumber).
            foreach (DataRow dr in Table(_connectionString, "SELECT * FROM Patch WHERE [Version]=@Version", "@Version", _version).Rows)
            {
                PatchValue patch = new PatchValue(Int(dr["Id"]), (string)dr["Version"], Int(dr["PatchNumber"]), false, Text(dr["PatchName"]) ?? "", Date(dr["PatchDate"]),
                    Int(dr["InstallId"]), Date(dr["InstallDate"]), Text(dr["InstallState"]) ?? "", Text(dr["Prerequisite"]) ?? "", (bool)dr["Revoked"]);
                _patchList[new PatchKey(patch.Version, patch.PatchNumber)] = patch;
            }
        }

        private static object[] PatchParameters(PatchValue _patch)
        {
            // Shared by insert and update; the INSERT text ignores @Id.
            return new object[] { "@Id", _patch.Id, "@Version", _patch.Version, "@PatchNumber", _patch.PatchNumber, "@PatchName", _patch.PatchName, "@PatchDate", _patch.PatchDate,
                "@InstallId", _patch.InstallId, "@InstallDate", _patch.InstallDate, "@InstallState", _patch.InstallState, "@Prerequisite", _patch.Prerequisite, "@Revoked", _patch.Revoked };
        }

        public static int InsertPatch(string _connectionString, PatchValue _patch)
        {
            // Returns the new id but leaves _patch.Id unchanged.
            return Insert(_connectionString, "INSERT INTO Patch ([Version], [PatchNumber], [PatchName], [PatchDate], [InstallId], [InstallDate], [InstallState], [Prerequisite], [Revoked]) " +
                "VALUES (@Version, @PatchNumber, @PatchName, @PatchDate, @InstallId, @InstallDate, @InstallState, @Prerequisite, @Revoked)", PatchParameters(_patch));
        }

        public static void UpdatePatch(string _connectionString, PatchValue _patch)
        {
            // Found by Id, so version and patch number can be rewritten too.
            Execute(_connectionString, "UPDATE Patch SET [Version]=@Version, [PatchNumber]=@PatchNumber, [PatchName]=@PatchName, [PatchDate]=@PatchDate, [InstallId]=@InstallId, " +
                "[InstallDate]=@InstallDate, [InstallState]=@InstallState, [Prerequisite]=@Prerequisite, [Revoked]=@Revoked WHERE [Id]=@Id", PatchParameters(_patch));
        }

        public static void GetInstalledPatchDetails(string _connectionString, Dictionary<PatchDetailKey, PatchDetailValue> _patchDetailList, string _version)
        {
            // The inner join drops detail rows whose server no longer exists and supplies the
            // server's guid and address, which Patch_Detail does not store.
            foreach (DataRow dr in Table(_connectionString, "SELECT d.*, s.[ServerGuid], s.[ServerAddress] FROM Patch_Detail d INNER JOIN Server s ON s.[Id]=d.[ServerId] WHERE d.[Version]=@Version", "@Version", _version).Rows)
            {
                PatchDetailValue detail = new PatchDetailValue(Int(dr["Id"]), (string)dr["Version"], Int(dr["PatchNumber"]), Int(dr["ServerId"]), Text(dr["ModuleName"]) ?? "",
                    Text(dr["ModuleVersion"]) ?? "", Text(dr["ServerAddress"]), (Guid)dr["ServerGuid"], Int(dr["ServerRoleId"]), Int(dr["InstallId"]), Date(dr["InstallDate"]),
                    Text(dr["InstallState"]) ?? "", Text(dr["SupersededByPatch"]) ?? "");
                // Keyed by version, patch number, server id and module name; duplicates keep the
                // last row read.
                _patchDetailList[new PatchDetailKey(detail.Version, detail.PatchNumber, detail.ServerId, detail.ModuleName)] = detail;
            }
        }

        private static object[] PatchDetailParameters(PatchDetailValue _detail)
        {
            return new object[] { "@Id", _detail.Id, "@Version", _detail.Version, "@PatchNumber", _detail.PatchNumber, "@ServerId", _detail.ServerId, "@ModuleName", _detail.ModuleName,
                "@ModuleVersion", _detail.ModuleVersion, "@ServerRoleId", _detail.ServerRoleId, "@InstallId", _detail.InstallId, "@InstallDate", _detail.InstallDate,
                "@InstallState", _detail.InstallState, "@SupersededByPatch", _detail.SupersededByPatch };
        }

        public static int InsertPatchDetail(string _connectionString, PatchDetailValue _detail)
        {
            return Insert(_connectionString, "INSERT INTO Patch_Detail ([Version], [PatchNumber], [ServerId], [ModuleName], [ModuleVersion], [ServerRoleId], [InstallId], [InstallDate], [InstallState], [SupersededByPatch]) " +
                "VALUES (@Version, @PatchNumber, @ServerId, @ModuleName, @ModuleVersion, @ServerRoleId, @InstallId, @InstallDate, @InstallState, @SupersededByPatch)", PatchDetailParameters(_detail));
        }

        public static void UpdatePatchDetail(string _connectionString, PatchDetailValue _detail)
        {
            Execute(_connectionString, "UPDATE Patch_Detail SET [Version]=@Version, [PatchNumber]=@PatchNumber, [ServerId]=@ServerId, [ModuleName]=@ModuleName, [ModuleVersion]=@ModuleVersion, " +
                "[ServerRoleId]=@ServerRoleId, [InstallId]=@InstallId, [InstallDate]=@InstallDate, [InstallState]=@InstallState, [SupersededByPatch]=@SupersededByPatch WHERE [Id]=@Id", PatchDetailParameters(_detail));
        }

        public static void GetInstalledPatchDetailZipFileList(string _connectionString, Dictionary<PatchDetailZipFileKey, PatchDetailZipFileValue> _zipFileList, int _serverRolePatchId)
        {
            // Loads the rows with the given ServerRolePatchId, keyed by that id, module name and
            // zip file name, without clearing the dictionary.
            foreach (DataRow dr in Table(_connectionString, "SELECT * FROM Patch_Detail_ZipFile WHERE [ServerRolePatchId]=@Id", "@Id", _serverRolePatchId).Rows)
            {
                PatchDetailZipFileValue zipFile = new PatchDetailZipFileValue(Int(dr["Id"]), Int(dr["ServerRolePatchId"]), Int(dr["ServerId"]), Int(dr["ServerRoleId"]),
                    Text(dr["ModuleName"]) ?? "", Text(dr["ZipFileName"]) ?? "", Text(dr["BackupFileName"]) ?? "");
                _zipFileList[new PatchDetailZipFileKey(zipFile.ServerRolePatchId, zipFile.ModuleName, zipFile.ZipFileName)] = zipFile;
            }
        }

        public static int InsertPatchDetailZipFile(string _connectionString, PatchDetailZipFileValue _zipFile)
        {
            // Unlike InsertPatch, this also writes the new id back into _zipFile.
            _zipFile.Id = Insert(_connectionString, "INSERT INTO Patch_Detail_ZipFile ([ServerRolePatchId], [ServerId], [ServerRoleId], [ModuleName], [ZipFileName], [BackupFileName]) " +
                "VALUES (@ServerRolePatchId, @ServerId, @ServerRoleId, @ModuleName, @ZipFileName, @BackupFileName)",
                "@ServerRolePatchId", _zipFile.ServerRolePatchId, "@ServerId", _zipFile.ServerId, "@ServerRoleId", _zipFile.ServerRoleId,
                "@ModuleName", _zipFile.ModuleName, "@ZipFileName", _zipFile.ZipFileName, "@BackupFileName", _zipFile.BackupFileName);
            return _zipFile.Id;
        }

        public static void UpdatePatchDetailZipFile(string _connectionString, PatchDetailZipFileValue _zipFile)
        {
            // After insert only the backup file name can change; the other columns stay as
            // inserted.
            Execute(_connectionString, "UPDATE Patch_Detail_ZipFile SET [BackupFileName]=@BackupFileName WHERE [Id]=@Id", "@Id", _zipFile.Id, "@BackupFileName", _zipFile.BackupFileName);
        }

        public static void DeleteInstalledPatchDetailZipFile(string _connectionString, int _id)
        {
            Execute(_connectionString, "DELETE FROM Patch_Detail_ZipFile WHERE [Id]=@Id", "@Id", _id);
        }

        #endregion

        #region Install packages and logs

        public static int CreateInstallPackage(string _connectionString, string _version, string _installType, string _installAction, int _uninstallPackageId)
        {
            // A new package starts Processing with Good health, and its CreatedDate and
            // ModifiedDate come from the UTC column defaults.
            return Insert(_connectionString, "INSERT INTO Install_Package ([Version], [InstallType], [InstallAction], [UninstallPackageId], [ProgressState], [HealthState]) " +
                "VALUES (@Version, @InstallType, @InstallAction, @UninstallPackageId, 'Processing', 'Good')",
                "@Version", _version, "@InstallType", _installType, "@InstallAction", _installAction, "@UninstallPackageId", _uninstallPackageId);
        }

        public static int CreateInstallPackageServer(string _connectionString, int _installPackageId, Guid _serverGuid, string _serverAddress)
        {
            // Each server of a package starts Idle with Good health.
            return Insert(_connectionString, "INSERT INTO Install_Package_Server ([InstallPackageId], [ServerGuid], [ServerAddress], [ProgressState], [HealthState]) VALUES (@InstallPackageId, @ServerGuid, @ServerAddress, 'Idle', 'Good')",
                "@InstallPackageId", _installPackageId, "@ServerGuid", _serverGuid, "@ServerAddress", _serverAddress);
        }

        public static int CreateInstallPackagePatch(string _connectionString, int _installPackageId, int _installSequence, int _patchNumber)
        {
            // InstallSequence orders the patches inside a package; activities copy it so they run
            // in the same order.
            return Insert(_connectionString, "INSERT INTO Install_Package_Patch ([InstallPackageId], [InstallSequence], [PatchNumber]) VALUES (@InstallPackageId, @InstallSequence, @PatchNumber)",
                "@InstallPackageId", _installPackageId, "@InstallSequence", _installSequence, "@PatchNumber", _patchNumber);
        }

        public static int CreateInstallPackageActivities(string _connectionString, int _installPackageId, int _installPackagePatchId, int _installSequence, int _patchNumber, Guid _serverGuid, string _serverAddress)
        {
            // One activity per server and patch. It starts Idle with Good health until
            // UpdateServerActivityProgress moves it on.
            return Insert(_connectionString, "INSERT INTO Install_Server_Activity ([InstallPackageId], [InstallPackagePatchId], [InstallSequence], [PatchNumber], [ServerGuid], [ServerAddress], [ProgressState], [HealthState]) " +
                "VALUES (@InstallPackageId, @InstallPackagePatchId, @InstallSequence, @PatchNumber, @ServerGuid, @ServerAddress, 'Idle', 'Good')",
                "@InstallPackageId", _installPackageId, "@InstallPackagePatchId", _installPackagePatchId, "@InstallSequence", _installSequence, "@PatchNumber", _patchNumber,
                "@ServerGuid", _serverGuid, "@ServerAddress", _serverAddress);
        }

        /// <summary>
        /// The first activity of the server in the package that is not done yet, in install
        /// sequence; -1 when none is left.
        /// </summary>
        public static int GetInstallServerActivityId(string _connectionString, int _installPackageId, Guid _serverGuid)
        {
            // ISNULL makes a NULL state count as not done. With sequences 1 Done, 2 Idle and 3
            // Idle, the id of sequence 2 comes back. When no row is left, Scalar returns null and
            // Int turns it into -1.
            return Int(Scalar(_connectionString, "SELECT TOP 1 [Id] FROM Install_Server_Activity WHERE [InstallPackageId]=@InstallPackageId AND [ServerGuid]=@ServerGuid AND ISNULL([ProgressState], '') NOT IN ('Done', 'Error') ORDER BY [InstallSequence]",
                "@InstallPackageId", _installPackageId, "@ServerGuid", _serverGuid));
        }

        public static Dictionary<int, PatchServerActivity> GetInstallServerActivities(string _connectionString, int _installPackageId, Guid _serverGuid)
        {
            Dictionary<int, PatchServerActivity> activities = new Dictionary<int, PatchServerActivity>();
            foreach (DataRow dr in Table(_connectionString, "SELECT * FROM Install_Server_Activity WHERE [InstallPackageId]=@InstallPackageId AND [ServerGuid]=@ServerGuid ORDER BY [InstallSequence]",
                "@InstallPackageId", _installPackageId, "@ServerGuid", _serverGuid).Rows)
            {
                PatchServerActivity activity = new PatchServerActivity(Int(dr["Id"]), Int(dr["InstallPackageId"]), Int(dr["InstallPackagePatchId"]), Int(dr["InstallSequence"]),
                    Int(dr["PatchNumber"]), (Guid)dr["ServerGuid"], Text(dr["ServerAddress"]));
                // Keyed by activity Id, the table's primary key, so Add never meets a duplicate.
                activities.Add(activity.patchActivityId, activity);
            }
            return activities;
        }

        /// <summary>
        /// A patch is completed when every server activity of it is Done or Error; its health is
        /// Error when one of them failed, else Good.
        /// </summary>
        public static bool IsPatchInstallCompleted(string _connectionString, int _installPackageId, int _installPackagePatchId, int _patchNumber, out string _patchHealth)
        {
            DataTable dt = Table(_connectionString, "SELECT [ProgressState], [HealthState] FROM Install_Server_Activity WHERE [InstallPackageId]=@InstallPackageId AND [InstallPackagePatchId]=@InstallPackagePatchId AND [PatchNumber]=@PatchNumber",
                "@InstallPackageId", _installPackageId, "@InstallPackagePatchId", _installPackagePatchId, "@PatchNumber", _patchNumber);
            // An empty result leaves completed true and health Good, so a patch with no activities
            // reads as completed.
            bool completed = true;
            _patchHealth = "Good";
            foreach (DataRow dr in dt.Rows)
            {
                string progress = Text(dr["ProgressState"]);
                if (progress != "Done" && progress != "Error")
                    completed = false;
                // Health is checked on every row, finished or not, so Error can be reported while
                // completed is still false. Done/Good with Error/Good gives true and Error;
                // Done/Good with Processing/Good gives false and Good.
                if (progress == "Error" || Text(dr["HealthState"]) == "Error")
                    _patchHealth = "Error";
            }
            return completed;
        }

        public static void UpdateServerActivityProgress(string _connectionString, int _installPackageId, int _serverActivityId, int _patchNumber, string _progressState, string _healthState)
        {
            // The activity is matched by id, package and patch number together. The second
            // statement touches the package's ModifiedDate on every call, even when no activity
            // matched, and that keeps a running package inside IsInstallationInProgress's window.
            Execute(_connectionString, "UPDATE Install_Server_Activity SET [ProgressState]=@ProgressState, [HealthState]=@HealthState, [ModifiedDate]=GETUTCDATE() WHERE [Id]=@Id AND [InstallPackageId]=@InstallPackageId AND [PatchNumber]=@PatchNumber; " +
                "UPDATE Install_Package SET [ModifiedDate]=GETUTCDATE() WHERE [Id]=@InstallPackageId",
                "@Id", _serverActivityId, "@InstallPackageId", _installPackageId, "@PatchNumber", _patchNumber, "@ProgressState", _progressState, "@HealthState", _healthState);
        }

        public static void UpdateInstallPackageServerProgress(string _connectionString, int _installPackageId, Guid _serverGuid, string _progressState, string _healthState)
        {
            // Updates every row of this server in the package, then refreshes the package's
            // ModifiedDate the same way as the activity update.
            Execute(_connectionString, "UPDATE Install_Package_Server SET [ProgressState]=@ProgressState, [HealthState]=@HealthState, [ModifiedDate]=GETUTCDATE() WHERE [InstallPackageId]=@InstallPackageId AND [ServerGuid]=@ServerGuid; " +
                "UPDATE Install_Package SET [ModifiedDate]=GETUTCDATE() WHERE [Id]=@InstallPackageId",
                "@InstallPackageId", _installPackageId, "@ServerGuid", _serverGuid, "@ProgressState", _progressState, "@HealthState", _healthState);
        }

        public static void UpdateInstallPackageProgress(string _connectionString, int _installPackageId, string _progressState, string _healthState)
        {
            Execute(_connectionString, "UPDATE Install_Package SET [ProgressState]=@ProgressState, [HealthState]=@HealthState, [ModifiedDate]=GETUTCDATE() WHERE [Id]=@Id",
                "@Id", _installPackageId, "@ProgressState", _progressState, "@HealthState", _healthState);
        }

        public static void DeleteInstallPackage(string _connectionString, int _installId)
        {
            // Children are deleted first: logs (whose InstallId is the package id), activities,
            // patches, servers, then the package itself.
            Execute(_connectionString, "DELETE FROM Install_Log WHERE [InstallId]=@Id; DELETE FROM Install_Server_Activity WHERE [InstallPackageId]=@Id; DELETE FROM Install_Package_Patch WHERE [InstallPackageId]=@Id; " +
                "DELETE FROM Install_Package_Server WHERE [InstallPackageId]=@Id; DELETE FROM Install_Package WHERE [Id]=@Id", "@Id", _installId);
        }

        public static DataTable GetInstallPackageList(string _connectionString)
        {
            // Newest package first, by identity order.
            return Table(_connectionString, "SELECT * FROM Install_Package ORDER BY [Id] DESC");
        }

        public static DataTable GetInstallPackageSumaryLog(string _connectionString, int _installId)
        {
            // One row per server entry of the package, sorted by address for display.
            return Table(_connectionString, "SELECT * FROM Install_Package_Server WHERE [InstallPackageId]=@Id ORDER BY [ServerAddress]", "@Id", _installId);
        }

        /// <summary>
        /// The log rows of one server in an install, in verbose order; with _allRows false, only
        /// the last one (the one holding the highest VerboseSequence).
        /// </summary>
        public static DataTable GetServerInstallPackageLog(string _connectionString, int _installId, Guid _serverGuid, bool _allRows)
        {
            return Table(_connectionString, _allRows
                ? "SELECT * FROM Install_Log WHERE [InstallId]=@Id AND [ServerGuid]=@ServerGuid ORDER BY [VerboseSequence]"
                : "SELECT TOP 1 * FROM Install_Log WHERE [InstallId]=@Id AND [ServerGuid]=@ServerGuid ORDER BY [VerboseSequence] DESC",
                "@Id", _installId, "@ServerGuid", _serverGuid);
        }

        /// <summary>
        /// The servers of an install: the known server object when the list holds it, else a
        /// new one with the logged guid and address.
        /// </summary>
        public static List<Server> GetLogServerList(string _connectionString, int _installId, Dictionary<Guid, Server> _serverList)
        {
            List<Server> servers = new List<Server>();
            // Grouping by guid gives one row per server even when the package holds several rows
            // for it; MAX picks one address among them.
            foreach (DataRow dr in Table(_connectionString, "SELECT [ServerGuid], MAX([ServerAddress]) AS [ServerAddress] FROM Install_Package_Server WHERE [InstallPackageId]=@Id GROUP BY [ServerGuid]", "@Id", _installId).Rows)
            {
                Guid serverGuid = (Guid)dr["ServerGuid"];
                Server server;
                // A server found in _serverList is returned as that same object, so changes made
                // through the result show in the list. With a null list every entry is newly
                // built.
                if (_serverList == null || !_serverList.TryGetValue(serverGuid, out server))
                {
                    server = new Server();
                    server.ServerGuid = serverGuid;
                    server.ServerAddress = Text(dr["ServerAddress"]) ?? "";
                }
                servers.Add(server);
            }
            return servers;
        }

        /// <summary>
        /// The public messages of an install, one a line, in time order.
        /// </summary>
        public static string GetInstallPackageLog(string _connectionString, int _installId)
        {
            StringBuilder log = new StringBuilder();
            // Only public rows are read. Sorting by Id after ModifiedDate keeps rows with equal
            // times in insertion order.
            foreach (DataRow dr in Table(_connectionString, "SELECT [ModifiedDate], [ServerAddress], [ModuleName], [Message], [ExceptionMessage] FROM Install_Log WHERE [InstallId]=@Id AND [IsPublic]=1 ORDER BY [ModifiedDate], [Id]", "@Id", _installId).Rows)
            {
                // Each line has the form "date time [server] module: message", and a NULL column
                // prints as empty text.
                log.AppendFormat("{0:yyyy-MM-dd HH:mm:ss} [{1}] {2}: {3}", dr["ModifiedDate"], dr["ServerAddress"], dr["ModuleName"], dr["Message"]);
                if (!string.IsNullOrEmpty(Text(dr["ExceptionMessage"])))
                    log.Append(" - ").Append(dr["ExceptionMessage"]);
                log.AppendLine();
            }
            return log.ToString();
        }

        /// <summary>
        /// An install is in progress while a package is still Processing and has moved within
        /// the last _inactivityDelayInMinutes.
        /// </summary>
        public static bool IsInstallationInProgress(string _connectionString, int _inactivityDelayInMinutes)
        {
            // With a delay of 15, a Processing package last modified 10 minutes ago gives true; at
            // 20 minutes it no longer counts, so a stalled install stops blocking.
            return Convert.ToInt32(Scalar(_connectionString, "SELECT COUNT(*) FROM Install_Package WHERE [ProgressState]='Processing' AND [ModifiedDate] > DATEADD(minute, -@Delay, GETUTCDATE())",
                "@Delay", _inactivityDelayInMinutes)) > 0;
        }

        public static bool InstallLogsExists(string _connectionString)
        {
            // A row in Install_Log from any install gives true.
            return Convert.ToInt32(Scalar(_connectionString, "SELECT COUNT(*) FROM Install_Log")) > 0;
        }

        #endregion

        #region A4Survey (Evsano database) and system database

        /// <summary>
        /// A4Survey counts as installed when the Evsano database exists; its installation path
        /// is the global value A4S_InstallationPath ("...\Torrira\A4S\"), when set.
        /// </summary>
        public static bool IsA4SurveyInstalled(string _connectionString, out string _installationPath)
        {
            // The path is read from Config in TorriraEnvironment under the empty guid used for
            // global values. It is set even when the database check below returns false, and
            // becomes "" when there is no row.
            _installationPath = Text(Scalar(_connectionString, "SELECT TOP 1 [ConfigValue] FROM Config WHERE [ServerGuid]=@Empty AND [ConfigKey]='A4S_InstallationPath'", "@Empty", Guid.Empty)) ?? "";
            // The existence check runs on the connection's initial database and looks up Evsano by
            // name.
            using (SqlConnection connection = Open(_connectionString, null))
            using (SqlCommand cmd = Command(connection, "SELECT DB_ID(@name)", new object[] { "@name", "Evsano" }))
                return cmd.ExecuteScalar() != DBNull.Value;
        }

        public static bool IsA4SurveyClientCreated(string _connectionString)
        {
            // The IF guard keeps the query from running when Evsano is missing; ExecuteScalar then
            // returns null. An empty Client table also returns null, so both cases read as false.
            return Scalar(_connectionString, "IF DB_ID('Evsano') IS NOT NULL SELECT TOP 1 [Id] FROM [Evsano].[dbo].[Client]") != null;
        }

        public static void UpdateA4SApplicationSetting(string _connectionString, string _settingName, string _value)
        {
            // An upsert by key that uses three-part names to reach Evsano while the connection
            // sits in TorriraEnvironment. A new row is stored with Active set to 1.
            Execute(_connectionString, "IF EXISTS (SELECT * FROM [Evsano].[dbo].[ApplicationSetting] WHERE [Key]=@Key) UPDATE [Evsano].[dbo].[ApplicationSetting] SET [Value]=@Value WHERE [Key]=@Key " +
                "ELSE INSERT INTO [Evsano].[dbo].[ApplicationSetting] ([Key], [Value], [Active]) VALUES (@Key, @Value, 1)", "@Key", _settingName, "@Value", _value);
        }

        /// <summary>
        /// The notification mail server settings of A4Survey, kept in its application settings.
        /// The password is stored encrypted.
        /// </summary>
        public static void UpdateNotificationSMTPSettings(string _connectionString, string _serverName, string _serverPort, string _useSSL, string _smtpUserName, string _smtpPassword)
        {
            // Each setting is written by its own command and connection, so a failure partway
            // through leaves the earlier settings saved.
            UpdateA4SApplicationSetting(_connectionString, "NotificationSMTPServerName", _serverName);
            UpdateA4SApplicationSetting(_connectionString, "NotificationSMTPServerPort", _serverPort);
            UpdateA4SApplicationSetting(_connectionString, "NotificationSMTPUseSSL", _useSSL);
            UpdateA4SApplicationSetting(_connectionString, "NotificationSMTPUserName", _smtpUserName);
            // Only the password goes through encryption; the other values are stored as given.
            UpdateA4SApplicationSetting(_connectionString, "NotificationSMTPPassword", EncryptA4SSetting(_smtpPassword));
        }

        /// <summary>
        /// Encrypts the A4Survey application settings that hold a connection string and are
        /// still in clear text (they do not decrypt).
        /// </summary>
        public static void EncryptA4SConnectionStrings(string _connectionString)
        {
            // LIKE selects every key that contains ConnectionString anywhere in its name.
            foreach (DataRow dr in Table(_connectionString, "SELECT [Key], [Value] FROM [Evsano].[dbo].[ApplicationSetting] WHERE [Key] LIKE '%ConnectionString%'").Rows)
            {
                string value = Text(dr["Value"]) ?? "";
                try
                {
                    // A value that decrypts without error is taken as already encrypted and
                    // skipped. A throw from the decryption marks it as clear text, so running this
                    // again never encrypts a value twice.
                    DecryptA4SSetting(value);
                    continue;
                }
                catch (Exception)
                {
                }
                // Written back through the same upsert, which finds the existing key here.
                UpdateA4SApplicationSetting(_connectionString, (string)dr["Key"], EncryptA4SSetting(value));
            }
        }

        public static string EncryptA4SSetting(string _setting)
        {
            // Uses TorriraEnvironmentConfig's built-in key, unlike EncryptSetting, which takes its
            // key and vector from the caller.
            return TorriraEnvironmentConfig.Encrypt(_setting);
        }

        public static string DecryptA4SSetting(string _value)
        {
            return TorriraEnvironmentConfig.Decrypt(_value);
        }

        public static string EncryptSetting(string _key, string _vector, string _setting)
        {
            // Key and vector come from the caller and must match those given to DecryptSetting for
            // the value to come back.
            return TorriraEnvironmentConfig.Encrypt(_setting, _key, _vector);
        }

        public static string DecryptSetting(string _key, string _vector, string _setting)
        {
            return TorriraEnvironmentConfig.Decrypt(_setting, _key, _vector);
        }

        /// <summary>
        /// The stored password of a Command Center user of a context, read from the system
        /// database's USM tables; null when the user is not found.
        /// </summary>
        public static string GetCCAdministratorPassword(string _connectionString, string _torriraSystemDBName, string _context, string _userName)
        {
            // Opens in the named system database instead of TorriraEnvironment. The user is
            // matched by context name and user name, the first match wins, and the value is
            // returned as stored, with no decryption here.
            using (SqlConnection connection = Open(_connectionString, _torriraSystemDBName))
            using (SqlCommand cmd = Command(connection, "SELECT TOP 1 u.[Password] FROM [USM_User] u INNER JOIN [USM_Context] c ON c.[ContextId]=u.[ContextId] WHERE c.[ContextName]=@Context AND u.[UserName]=@UserName",
                new object[] { "@Context", _context, "@UserName", _userName }))
                return Text(cmd.ExecuteScalar());
        }

        #endregion
    }
}
