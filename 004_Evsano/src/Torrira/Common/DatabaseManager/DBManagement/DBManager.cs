/*
 * Creates a SQL Server database and applies the numbered scripts listed in an XML definition. All
 * work goes through one main connection opened by Connect, plus a cache of extra connections keyed
 * by connection string for scripts aimed at other databases. CreateDatabase checks master, creates
 * the database, connects and runs the before-upgrade creation scripts. UpgradeDatabase then
 * collects pending upgrade scripts, runs them in definition order, records each applied number and
 * a version row, and runs the always-run and after-creation scripts. Script files are split into
 * batches on GO lines, and each batch runs with no command timeout.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Text;
using System.Xml.Serialization;
using SystemDatabase.xml;
using Torrira.Diagnostic;
using System.Security.Cryptography;
using Evsano.Utilities;

namespace Torrira.Common.DatabaseManager.DBManagement
{
	/// <summary>
	/// Creates SQL Server databases and brings them up to date by running the script files named in
	/// an XML definition. Applied upgrade numbers are recorded in TorriraDBUpgrade, and version
	/// rows are recorded in TorriraDBVersion.
	/// </summary>
	public class DBManager : IDisposable
	{
		#region Events, Delegates
		/// <summary>
		/// Raised with the text of each script batch just before that batch is executed.
		/// </summary>
		public event MessageHandler OnMessage;
		public delegate void MessageHandler(string message);
		#endregion Events, Delegates

		#region Private Members
		/// <summary>
		/// Set by Connect once the main connection opens and cleared by Disconnect; CreateDatabase
		/// runs its creation scripts only when it is true.
		/// </summary>
		private bool connected;
		private SqlConnection Connection { get; set; }

		/// <summary>
		/// Returns one cached SqlConnection per connection string, creating it unopened on first
		/// use; ExecuteCommand and ExecuteScript open it on demand, and it stays open until Dispose
		/// closes it.
		/// </summary>
		private SqlConnection GetConnection(string connectionString)
		{
			if (!connections.ContainsKey(connectionString))
			{
				SqlConnectionStringBuilder b = new SqlConnectionStringBuilder(connectionString);
				connections.Add(b.ConnectionString, new SqlConnection(b.ConnectionString));
			}
			return connections[connectionString];
		}
		private Dictionary<string, SqlConnection> connections = new Dictionary<string, SqlConnection>();
		/// <summary>
		/// Upgrade numbers read from the upgrade table as strings. They are loaded on the first
		/// IsUpgradeAlreadyApplied call and kept for the life of the instance, so rows inserted
		/// later are not reflected here.
		/// </summary>
		List<string> existingUpgrades;

		#endregion Private Members

		#region Constructors
		/// <summary>
		/// This overload leaves DBScriptFolder and DatabaseDefinitionFile null, so both must be set
		/// before any method that loads the definition file.
		/// </summary>
		public DBManager(String server, String dbName, String userName, String password)
		{
			Server = server;
			DBName = dbName;
			UserName = userName;
			Password = password;
		}

		public DBManager(String server, String dbName, String userName, String password, String DBScriptFolder)
			: this(server, dbName, userName, password, DBScriptFolder, "SystemDatabase.xml")
		{ }

		public DBManager(String server, String dbName, String userName, String password, String dbScriptFolder, string databaseDefinitionFile)
		{
			Server = server;
			DBName = dbName;
			UserName = userName;
			Password = password;
			DBScriptFolder = dbScriptFolder;
			DatabaseDefinitionFile = databaseDefinitionFile;
		}
		#endregion Constructors

		#region Methods
		/// <summary>
		/// Clears every pooled SQL Server connection in the process, not only the ones made by this
		/// instance.
		/// </summary>
		public static void ClearAllPools()
		{
			SqlConnection.ClearAllPools();
		}
		#endregion Methods

		#region Properties
		public Boolean Connected { get { return connected; } }
		public string Server { get; set; }
		public string DBName { get; set; }
		public string UserName { get; set; }
		public string Password { get; set; }
		public string DBScriptFolder { get; set; }
		public string DatabaseDefinitionFile { get; set; }

		public string ConnectionString
		{
			get
			{
				return GetConnectString();
			}
		}

		/// <summary>
		/// Builds a connection string for Server and either the given catalog or DBName. A blank or
		/// whitespace UserName switches to Windows integrated security, and Password is then
		/// ignored; GetConnectString("master") targets master with the same credentials.
		/// </summary>
		public string GetConnectString(string initialCatalog = null)
		{
			SqlConnectionStringBuilder connectionStringBuilder = new SqlConnectionStringBuilder();
			connectionStringBuilder.DataSource = Server;
			connectionStringBuilder.InitialCatalog = initialCatalog != null ? initialCatalog : DBName;
			if (string.IsNullOrWhiteSpace(UserName))
			{
				connectionStringBuilder.IntegratedSecurity = true;
			}
			else
			{
				connectionStringBuilder.UserID = UserName;
				connectionStringBuilder.Password = Password;
			}
			return connectionStringBuilder.ToString();
		}

		#endregion Properties

		/// <summary>
		/// Appends a new version row stamped with the server time through the main Connection,
		/// doubling single quotes in both values. Earlier rows are kept, and CurrentDatabaseVersion
		/// reads the newest by date.
		/// </summary>
		public void SetDatabaseVersion(string version, string comment)
		{
			string command = String.Format("INSERT INTO TorriraDBVersion (Version, UpgradeDate, Comment) VALUES ('{0}', GetDate(), '{1}')",
				version == null ? null : version.Replace("'", "''"), comment == null ? null : comment.Replace("'", "''"));
			ExecuteCommand(command, Connection);
		}

		public void ClearDatabaseVersion()
		{
		}

		/// <summary>
		/// Checks if the Torrira version tables exists and if not sets up
		/// tables to store version information. Records are not deleted.
		/// </summary>
		private void CreateTorriraVersionTables()
		{
			try
			{
				// The IF NOT EXISTS guard creates the table only once in the current schema and
				// leaves existing rows untouched, so repeated calls do no harm.
				string TorriraDBVersionExistsExpr = @"IF NOT EXISTS(SELECT * FROM sys.objects WHERE object_id = OBJECT_ID(N'[TorriraDBVersion]') AND type in (N'U') AND [schema_id] = schema_id())
CREATE TABLE TorriraDBVersion(
	VersionId int IDENTITY(1,1) NOT NULL,
	Version varchar(100) NOT NULL,
	UpgradeDate datetime NULL,
	Comment nvarchar(255) NULL,
	CONSTRAINT PK_TorriraDBVersion PRIMARY KEY CLUSTERED (VersionId ASC)
) ";
				ExecuteCommand(TorriraDBVersionExistsExpr, Connection);
			}
			catch { Logger.Warning("Could not create TorriraDBVersion"); }

			try
			{
				// The UNIQUE constraint lets each upgrade number be stored only once, backing up
				// the IF NOT EXISTS check used when applied scripts are recorded.
				string TorriraDBUpgradeExists = @"IF NOT EXISTS(SELECT * FROM sys.objects WHERE object_id = OBJECT_ID(N'[TorriraDBUpgrade]') AND type in (N'U') AND [schema_id] = schema_id())
CREATE TABLE TorriraDBUpgrade(
	UpgradeId int IDENTITY(1,1) NOT NULL,
	UpgradeNumber int NOT NULL,
	UpgradeDate [datetime] NOT NULL,
	UpgradeComment nvarchar(255) NULL,
	UNIQUE NONCLUSTERED (UpgradeNumber ASC)
)";
				ExecuteCommand(TorriraDBUpgradeExists, Connection);
			}
			catch { Logger.Warning("Could not create TorriraDBUpgrade"); }
		}

		/// <summary>
		/// The current database version
		/// </summary>
		public string CurrentDatabaseVersion
		{
			get
			{
				// Any failure, an empty table or a null Version yields an empty string instead of
				// an exception.
				try
				{
					//This might fail if database is of a earlier version that have yet to be upgraded. If it fails we return "".
					CreateTorriraVersionTables();

					// Orders by UpgradeDate, so the row from the latest SetDatabaseVersion call
					// wins.
					SqlDataAdapter dbVersion = new SqlDataAdapter("Select TOP 1 * from TorriraDBVersion ORDER BY UpgradeDate DESC", Connection);
					DataTable versionTable = new DataTable();
					dbVersion.Fill(versionTable);

					if (versionTable.Rows.Count == 0)
						return "";

					string result = versionTable.Rows[0]["Version"] as string;
					if (result != null)
						return result;
					else
						return "";
				}
				catch
				{
					return "";
				}
			}
		}

		/// <summary>
		/// Updates the database with new upgrades if they exist.
		/// </summary>
		public void ValidateUpgradeDatabase(bool creatingNewDatabase)
		{
			// Runs with an empty comment on the main Connection, so Connect must have succeeded
			// first.
			UpgradeDatabase("", creatingNewDatabase);
		}


		#region Upgrade methods

		/// <summary>
		/// When creatingDatabase is true, every upgrade script is returned without checking
		/// TorriraDBUpgrade. Scripts come out in definition order: by version, then by listed
		/// order within each version.
		/// </summary>
		public List<Script> GetDatabaseUpgradeScripts(String upgradeComment, Boolean creatingDatabase, SqlConnection connectionToUse)
		{
			List<Script> scriptsToExecute = new List<Script>();

			try
			{
				// The definition is read again from DBScriptFolder and DatabaseDefinitionFile on
				// every call; with no Version elements the list comes back empty.
				ApplicationDatabase dbDefinition = GetDatabaseDefinition(DBScriptFolder);

				if (dbDefinition.Versions.Count > 0)
				{
					//Run all scripts that haven't been executed

					foreach (SystemDatabase.xml.Version version in dbDefinition.Versions)
					{
						foreach (Script script in version.UpgradeScripts)
						{
							// Because of the short-circuit, the upgrade table is never queried
							// when creating, which matters because that table may not exist yet.
							if (creatingDatabase || !IsUpgradeAlreadyApplied(script, connectionToUse))
							{
								scriptsToExecute.Add(script);
							}
						}

					}
				}
			}
			catch (Exception ex)
			{
				// Errors are logged here and then rethrown unchanged.
				Logger.Info("----------- ERROR -----------");
				Logger.Error(ex);
				if (ex.InnerException != null)
					Logger.Info(ex.InnerException.Message);
				Logger.Info("----------- ERROR -----------");

				throw;
			}

			return scriptsToExecute;
		}

		/// <summary>
		/// Collects pending scripts, or uses the supplied list, then creates the tracking tables
		/// when creating and runs the before-upgrade always-run scripts. It runs and records each
		/// pending upgrade script, writes a version row, runs the after-upgrade always-run scripts
		/// and, on creation, the after-upgrade creation scripts. Any failing script throws and
		/// skips the later steps; true is returned only when every step passes.
		/// </summary>
		public bool UpgradeDatabase(string upgradeComment, bool creatingDatabase, SqlConnection connectionToUse = null, List<Script> scriptsToExecute = null)
		{
			// Upgrade scripts and their tracking rows use this connection. The tracking tables,
			// the version row and the general scripts use or derive from the main Connection, so
			// Connect is needed even when a connection is passed in.
			SqlConnection connection = connectionToUse ?? Connection;
			try
			{
				// Scripts are gathered before the tracking tables are created; with
				// creatingDatabase true no table lookup happens, so this order still works on a
				// new database.
				scriptsToExecute = scriptsToExecute ?? GetDatabaseUpgradeScripts(upgradeComment, creatingDatabase, connection);
				
				if (creatingDatabase)
				{
					CreateTorriraVersionTables();
				}

				ApplicationDatabase dbDefinition = GetDatabaseDefinition(DBScriptFolder);

				RunScripts(GetBeforeUpgradeAlwaysRunScriptFiles(dbDefinition));

				string applicationDatabaseVersion = "";
				if (dbDefinition.Versions.Count > 0 && scriptsToExecute != null && scriptsToExecute.Count > 0)
				{
					// The recorded version is the number of the last Version element in the
					// definition, whichever scripts were actually pending.
					applicationDatabaseVersion = dbDefinition.Versions[dbDefinition.Versions.Count - 1].number;

					//Run all scripts that haven't been executed
					foreach (Script script in scriptsToExecute)
					{
						String scriptname = GetScriptNumber(script);
						if (!File.Exists(DBScriptFolder + @"\" + script.fileName))
						{
							throw new Exception("File " + script.fileName + " does not exist. Make sure you have all upgrade files in " + DBScriptFolder);
						}

						string errorMessage = "";
						// Stops at the first script with a failing batch and throws with the batch
						// error as the inner exception; scripts run before it stay applied and
						// recorded.
						if (!ExecuteScript(DBScriptFolder + @"\" + script.fileName, out errorMessage, connection))
						{
							Logger.Warning(errorMessage);
							Logger.Info("Upgrading stopped at script " + scriptname);
							throw new Exception("Upgrading stopped at script " + scriptname, new Exception(errorMessage));
						}
						// The applied-number cache was loaded before this loop, so this check sees
						// the state before the run. The SQL guard and the unique constraint keep a
						// number from being stored twice.
						if (!IsUpgradeAlreadyApplied(script, connection))
						{
							string command = string.Format(@"IF NOT EXISTS (SELECT 1 FROM TorriraDbUpgrade WHERE UpgradeNumber={0}) BEGIN INSERT INTO TorriraDBUpgrade (UpgradeNumber, UpgradeDate, UpgradeComment) VALUES ({0}, GetDate(), '{1} was executed') END",
								GetScriptNumber(script), script.fileName.Replace("'", "''"));
							ExecuteCommand(command, connection);
						}
					}
				}
				else
				{
					applicationDatabaseVersion = "1.0.0.0";
					Logger.Info("No versions found in SystemDatabase xml input");
					ClearDatabaseVersion();
				}

				SetDatabaseVersion(applicationDatabaseVersion, upgradeComment);
                // These run on every upgrade, including scripts whose whenToRun is left empty.
                foreach (Script script in GetScriptToAlwaysRunAfterUpgrade(dbDefinition))
				{
					String scriptFileName = script.fileName;
					if (!File.Exists(DBScriptFolder + @"\" + scriptFileName))
					{
						throw new Exception("File " + scriptFileName + " does not exist. Make sure you have all upgrade files in " + System.Environment.CurrentDirectory);
					}

					// The target database is DBName plus any postfix: DBName "Sales" with postfix
					// "_Log" gives "Sales_Log".
					String dbName = DBName;
					if (!string.IsNullOrEmpty(script.databasePostFix))
					{
						dbName += script.databasePostFix;
					}

					string errorMessage = "";
					// The connection string is made by replacing the main connection's database
					// name inside ConnectionString with the target name, and the connection is
					// then fetched from the cache.
					if (!ExecuteScript(DBScriptFolder + @"\" + scriptFileName, out errorMessage, GetConnection(GetNewConnectionString(ConnectionString, Connection.Database, dbName))))
					{
						Logger.Warning(errorMessage);
						Logger.Info("Error in " + scriptFileName + ". " + errorMessage);
						throw new Exception("Error in " + scriptFileName, new Exception(errorMessage));
					}
				}

				if (creatingDatabase)
				{
					RunScripts(GetAfterUpgradeCreationScriptFiles(dbDefinition));

					// For one specific database name, random key and vector bytes are generated on
					// creation and stored as Base64 application settings through a stored
					// procedure. The 24 key bytes encode to 32 characters and the 8 vector bytes
					// to 12.
					if (DBName == "Evsano")
					{
						RNGCryptoServiceProvider rng = new RNGCryptoServiceProvider();
						byte[] keyBytes = new byte[24]; rng.GetBytes(keyBytes);
						byte[] vectorBytes = new byte[8]; rng.GetBytes(vectorBytes);
						string query = "exec [dbo].[VFW_sp_AddApplicationSetting] '{0}', '{1}', 1";
						ExecuteCommand(string.Format(query, "CriptoKey", Convert.ToBase64String(keyBytes)), connection);
						ExecuteCommand(string.Format(query, "CriptoVector", Convert.ToBase64String(vectorBytes)), connection);
					}
				}
				return true;
			}
			catch (Exception ex)
			{
				Logger.Info("----------- ERROR -----------");
				Logger.Error(ex);
				if (ex.InnerException != null)
					Logger.Info(ex.InnerException.Message);
				Logger.Info("----------- ERROR -----------");

				throw;
			}
		}
		/// <summary>
		/// Selects AlwaysRun general scripts whose whenToRun is exactly BeforeUpgrade; an empty
		/// whenToRun puts a script in the after-upgrade list instead.
		/// </summary>
		private ArrayList GetBeforeUpgradeAlwaysRunScriptFiles(ApplicationDatabase dbDefinition)
		{
			ArrayList scripts = new ArrayList();

			foreach (Script script in dbDefinition.GeneralScripts)
			{
				if (script.type == "AlwaysRun" && script.whenToRun == "BeforeUpgrade")
				{
					scripts.Add(script);
				}
			}

			return scripts;
		}
		/// <summary>
		/// Selects CreateScript entries with empty or BeforeUpgrade timing; CreateDatabase runs
		/// these right after it creates the database.
		/// </summary>
		private ArrayList GetBeforeUpgradeCreationScriptFiles(ApplicationDatabase dbDefinition)
		{
			ArrayList scripts = new ArrayList();

			foreach (Script script in dbDefinition.GeneralScripts)
			{
				if (script.type == "CreateScript")
				{
					if (string.IsNullOrEmpty(script.whenToRun) || script.whenToRun == "BeforeUpgrade")
					{
						scripts.Add(script);
					}
				}
			}

			return scripts;
		}
		/// <summary>
		/// Selects only CreateScript entries marked AfterUpgrade; these run at the end of
		/// UpgradeDatabase when creating.
		/// </summary>
		private ArrayList GetAfterUpgradeCreationScriptFiles(ApplicationDatabase dbDefinition)
		{
			ArrayList scripts = new ArrayList();

			foreach (Script script in dbDefinition.GeneralScripts)
			{
				if (script.type == "CreateScript" && script.whenToRun == "AfterUpgrade")
				{
					scripts.Add(script);
				}
			}

			return scripts;
		}

		private ArrayList GetScriptToAlwaysRunAfterUpgrade(ApplicationDatabase dbDefinition)
		{
			ArrayList scripts = new ArrayList();

			if (dbDefinition.GeneralScripts.Count > 0)
			{
				foreach (Script script in dbDefinition.GeneralScripts)
				{
					if (script.type == "AlwaysRun")
					{
						if (string.IsNullOrEmpty(script.whenToRun) || script.whenToRun == "AfterUpgrade")
						{
							scripts.Add(script);
						}
					}
				}
			}

			return scripts;
		}

		/// <summary>
		/// Takes the text between the last underscore and the last ".sql" and strips "Update", so
		/// "Schema_Update17.sql" gives "17". A name with no underscore throws; a name lacking
		/// ".sql" makes the length negative, and Substring throws.
		/// </summary>
		private string GetScriptNumber(Script _script)
		{
			string scriptName = _script.fileName;
			int s = scriptName.LastIndexOf("_");

			if (s == -1)
			{
				throw new Exception("Invalid script name + " + scriptName);
			}

			int e = scriptName.LastIndexOf(".sql");
			return scriptName.Substring((s + 1), (e - s - 1)).Replace("Update", "");
		}

		private bool IsUpgradeAlreadyApplied(Script _script, SqlConnection connection)
		{
			string scriptName = GetScriptNumber(_script);
			if (existingUpgrades == null)
			{
				existingUpgrades = new List<string>();

				SqlCommand sql = null;
				SqlDataReader reader = null;
				try
				{
					sql = new SqlCommand(@"SELECT UpgradeNumber FROM TorriraDBUpgrade", connection);
					reader = sql.ExecuteReader();
					while (reader.Read())
						existingUpgrades.Add(reader[0].ToString());
				}
				finally
				{
					if (reader != null)
						reader.Close();
					if (sql != null)
						sql.Dispose();
				}
			}

			// The comparison is on strings, so the number taken from the file name must equal the
			// stored integer's ToString text exactly.
			return existingUpgrades.Contains(scriptName);
		}

		private ApplicationDatabase GetDatabaseDefinition(String _dbUpgradeFolder)
		{
			FileStream inFile = null;

			try
			{
				string dbUpgradeFile = _dbUpgradeFolder + @"\" + DatabaseDefinitionFile;

				XmlSerializer serializer = new XmlSerializer(typeof(ApplicationDatabase));
				inFile = new FileStream(dbUpgradeFile, FileMode.Open, FileAccess.Read);

				// The file stream is closed in the finally block whether or not deserialization
				// throws.
				ApplicationDatabase db = (ApplicationDatabase)serializer.Deserialize(inFile);
				return db;
			}
			finally
			{
				if (inFile != null)
				{
					inFile.Close();
				}
			}
		}
		#endregion Upgrade methods

		/// <summary>
		/// Creates the main connection on the first call and reopens it when it is closed or
		/// broken. On failure it logs a warning, calls Disconnect and returns without throwing, so
		/// callers must check Connected.
		/// </summary>
		public void Connect()
		{
			try
			{
				// Open
				if (Connection == null)
					Connection = new SqlConnection(ConnectionString);
				if (Connection.State == ConnectionState.Closed || Connection.State == ConnectionState.Broken)
					Connection.Open();

				connected = true;
			}
			catch (Exception ex)
			{
				Disconnect();
				Logger.Warning("Could not connect to database {0} on server {1}: {2}", DBName, Server, ex.Message);
				return;
			}
		}

		/// <summary>
		/// Closing an open connection also drops it, so the next Connect builds a new one from the
		/// current properties. A connection already closed or broken is kept, and only the flag is
		/// cleared.
		/// </summary>
		public void Disconnect()
		{
			// Close
			if (Connection == null)
				return;
			if (Connection.State != ConnectionState.Closed && Connection.State != ConnectionState.Broken)
			{
				Connection.Close();
				Connection = null;
			}
			connected = false;
		}

		#region Execute command

		private bool ExecuteCommand(string command)
		{
			string command1 = null;
			return ExecuteCommand(command, Connection, out command1);
		}

		private bool ExecuteCommand(string command, string connectionString)
		{
			string command1 = null;
			return ExecuteCommand(command, connectionString, out command1);
		}

		/// <summary>
		/// An empty connection string falls back to the main Connection; otherwise the cached
		/// connection for that string is used.
		/// </summary>
		private bool ExecuteCommand(string command, string connectionString, out string errorMessage)
		{
			errorMessage = "";
			SqlConnection connection = Connection;
			if (!string.IsNullOrEmpty(connectionString))
			{
				connection = GetConnection(connectionString);
			}
			return ExecuteCommand(command, connection, out errorMessage);
		}

		private bool ExecuteCommand(string _command, SqlConnection _connection)
		{
			string command1 = null;
			return ExecuteCommand(_command, _connection, out command1);
		}

		/// <summary>
		/// Opens the connection if needed and runs the text with CommandTimeout 0, which means no
		/// time limit. Exceptions are logged and turned into false plus the message; they are never
		/// rethrown.
		/// </summary>
		private bool ExecuteCommand(string command, SqlConnection connection, out string errorMessage)
		{
			errorMessage = "";
			try
			{
				if (ConnectionState.Open != connection.State)
				{
					connection.Open();
				}

				SqlCommand cmd = new SqlCommand(command, connection);
				cmd.CommandTimeout = 0;
				using (SqlCommand query = cmd)
				{
					query.ExecuteNonQuery();
				}
				return true;
			}
			catch (Exception ex)
			{
				Logger.Error(ex, ex.Message);
				errorMessage = ex.Message;
				return false;
			}
		}
		#endregion

		/// <summary>
		/// Opens a separate connection from the given string and asks DB_ID for the name. A NULL
		/// result arrives as DBNull and means the database does not exist, and the connection is
		/// closed in finally.
		/// </summary>
		private bool DatabaseExists(string _databaseName, string _connectionString)
		{
			if (string.IsNullOrEmpty(_databaseName) || string.IsNullOrEmpty(_connectionString))
			{
				throw new Exception("Missing parameters in DatabaseExists()");
			}

			string databaseName = Validator.SanitizeSQLObjectName(_databaseName);
			SqlConnection masterConnection = null;
			try
			{
				masterConnection = new SqlConnection(_connectionString);
				masterConnection.Open();
				var command = new SqlCommand(String.Format(@"SELECT DB_ID('{0}')", databaseName), masterConnection);
				object resultObj = command.ExecuteScalar();
				if (resultObj != null && resultObj != DBNull.Value)
				{
					return true;
				}
				return false;
			}
			catch (Exception ex)
			{
				throw ex;
			}
			finally
			{
				if (masterConnection != null && masterConnection.State == ConnectionState.Open)
					masterConnection.Close();
			}
		}

		public bool CreateDatabase(string masterDatabase)
		{
			return CreateDatabase(masterDatabase, null);
		}

		/// <summary>
		/// Connects to master to check whether DBName exists. When it is absent, creates it,
		/// connects, runs the before-upgrade creation scripts and returns true; when it already
		/// exists, only connects and returns false.
		/// </summary>
		public bool CreateDatabase(string masterDatabase, string collation)
		{
			string connectionString = GetConnectString("master");

			var databaseName = Validator.SanitizeSQLObjectName(DBName);
			if (!DatabaseExists(databaseName, connectionString))
			{
				if (String.IsNullOrEmpty(collation))
				{
					ExecuteCommand("CREATE DATABASE " + databaseName, connectionString);
					// Two specific database names are switched to the simple recovery model.
					if (databaseName == "EvsanoSessions" || databaseName == "EvsanoDiagnostic")
					{
						ExecuteCommand($"ALTER DATABASE [{databaseName}] SET RECOVERY SIMPLE", connectionString);
					}
					try
					{
						// Reads the data files (type 0) that grow by a fixed size and resets each
						// to 15360 KB (15 MB) with 10% growth. Failures here are only logged, and
						// this step is skipped when a collation is given.
						using (var conn = new SqlConnection(connectionString))
						using (var cmd = new SqlCommand($"SELECT name FROM sys.master_files WHERE database_id = DB_ID('{databaseName}') AND type = 0 AND is_percent_growth = 0", conn))
						{
							conn.Open();
							List<string> filesToUpdate = new List<string>();
							using (var reader = cmd.ExecuteReader())
							{
								while (reader.Read())
								{
									filesToUpdate.Add(reader.GetString(0));
								}
							}

							// Query all database files to set proper auto grow
							foreach (string fileName in filesToUpdate)
							{
								// Single quotes in file names are doubled because each name is
								// embedded in a string literal.
								cmd.CommandText = $"ALTER DATABASE [{databaseName}] MODIFY FILE ( NAME = N'{fileName.Replace("'", "''")}', SIZE = 15360KB, FILEGROWTH = 10%)";
								cmd.ExecuteNonQuery();
							}
						}
					}
					catch (Exception ex)
					{
						Logger.Warning(ex.ToString());
					}
				}
				else
				{
					ExecuteCommand("CREATE DATABASE " + databaseName + " COLLATE " + collation, connectionString);
				}

				Connect();

				// Creation scripts need the new database's connection, so they are skipped if
				// Connect failed.
				if (this.connected)
				{
					ApplicationDatabase dbDefinition = GetDatabaseDefinition(DBScriptFolder);
					RunScripts(GetBeforeUpgradeCreationScriptFiles(dbDefinition));
				}

				return true;
			}
			else
			{
				Connect();
			}

			return false;
		}

		public bool ExecuteScript(string fileName, out string errorMessage)
		{
			return ExecuteScript(fileName, out errorMessage, Connection);
		}

		/// <summary>
		/// Reads the file line by line, replacing tabs with spaces, and gathers lines into a batch
		/// until a line that is only GO (any case) or the end of the file. Each non-blank batch is
		/// published, has ###SA_USER### replaced by UserName and is executed. The loop stops after
		/// the first failing batch, and cur counts the lines read for error messages.
		/// </summary>
		private bool ExecuteScript(string fileName, out string errorMessage, SqlConnection connection)
		{
			bool success = false;
			int cur = 0;

			errorMessage = String.Empty;
			try
			{
				// The connection is opened here if needed and is left open afterwards.
				if (ConnectionState.Open != connection.State)
				{
					connection.Open();
				}
				if (ConnectionState.Open == connection.State)
				{
					using (StreamReader reader = new StreamReader(fileName, System.Text.Encoding.Default))
					{
						cur = 0;
						string command = String.Empty;
						success = true;

						string line;
						do
						{
							cur++;
							line = reader.ReadLine();
							if (line != null)
								line = line.Replace('\t', ' ');
							if (line == null || line.Trim().Equals("GO", StringComparison.InvariantCultureIgnoreCase))
							{
								if (!String.IsNullOrWhiteSpace(command))
								{
									PublishMessage(command + "\r\n");
									command = command.Replace("###SA_USER###", UserName);
									if (!ExecuteCommand(command, connection, out errorMessage))
									{
										success = false;
										Logger.Info(string.Format("{0} - Error occured in {1} at line {2}", connection.Database, fileName, cur));
									}
								}
								// The trimmed line is exactly GO here, so this resets the next
								// batch to an empty string.
								if (line != null)
									command = line.Trim().Substring(2);
							}
							else
							{
								command = command + line + "\r\n";
							}
						}
						while (success && line != null);
					}
				}
			}
			catch (Exception ex)
			{
				errorMessage = "Database: " + connection.Database +
					" ExecuteScript: " + Path.GetFileName(fileName) + "(Line " + cur + "): " + ex.Message;
				success = false;
			}

			return success;
		}
		private void PublishMessage(string _message)
		{
			if (OnMessage != null)
			{
				OnMessage(_message);
			}
		}

		/// <summary>
		/// Returns the first dot-separated part only when there are at least two parts: "3.1" gives
		/// 3, but "3" gives 0. A non-numeric part throws FormatException.
		/// </summary>
		public static int GetMajorNumber(string _version)
		{
			string[] arr = _version.Split('.');
			if (arr.Length > 1)
				return int.Parse(arr[0]);
			return 0;
		}

		public static int GetMinorNumber(string _version)
		{
			string[] arr = _version.Split('.');
			if (arr.Length >= 2)
				return int.Parse(arr[1]);
			return 0;
		}

		public static int GetReleaseNumber(string _version)
		{
			string[] arr = _version.Split('.');
			if (arr.Length >= 3)
				return int.Parse(arr[2]);
			return 0;
		}
		public static int GetBuildNumber(string _version)
		{
			String[] arr = _version.Split('.');
			if (arr.Length == 4)
				return int.Parse(arr[3]);
			else
				return 0;
		}

		public int CompareVersions(string _v1, string _v2)
		{
			if (_v1 == _v2)
				return 0;

			int maj = GetMajorNumber(_v1) - GetMajorNumber(_v2);
			int min = GetMinorNumber(_v1) - GetMinorNumber(_v2);
			int rel = GetReleaseNumber(_v1) - GetReleaseNumber(_v2);
			int build = GetBuildNumber(_v1) - GetBuildNumber(_v2);

			if (maj != 0)
				return maj / Math.Abs(maj);
			if (min != 0)
				return min / Math.Abs(min);
			if (rel != 0)
				return rel / Math.Abs(rel);
			if (build == 0)
				return 0;

			return build / Math.Abs(build);
		}

		/// <summary>
		/// Swaps every occurrence of the old name in the string for the new one.
		/// </summary>
		private string GetNewConnectionString(string _connectionString, string _oldDbName, string _newDbName)
		{
			return _connectionString.Replace(_oldDbName, _newDbName);
		}
		
		/// <summary>
		/// Each script targets its databaseName or DBName, plus any postfix. If that differs from
		/// the main connection's database (ignoring case), a cached connection is built from the
		/// master string with "master" replaced by the target. A missing file or a failing script
		/// throws and stops the remaining scripts.
		/// </summary>
		private void RunScripts(ArrayList _scripts)
		{
			foreach (Script script in _scripts)
			{
				if (!File.Exists(DBScriptFolder + @"\" + script.fileName))
				{
					throw new Exception("File " + script.fileName + " does not exist. Make sure you have all upgrade files in " + System.Environment.CurrentDirectory);
				}

				Logger.Info("Running creation script File: " + script.fileName);

				string errorMessage = "";
				//If no dabase is specified in xml file, use default DBName. if a postfix is set, use that too.
				string dbName = script.databaseName;
				if (string.IsNullOrEmpty(dbName))
				{
					dbName = DBName;
				}

				if (!string.IsNullOrEmpty(script.databasePostFix))
				{
					dbName += script.databasePostFix;
				}

				SqlConnection conn = this.Connection;
				if (this.Connection.Database.ToLower() != dbName.ToLower())
				{
					string masterConnString = GetConnectString("master");
					conn = GetConnection(GetNewConnectionString(masterConnString, "master", dbName));
				}

				if (!ExecuteScript(DBScriptFolder + @"\" + script.fileName, out errorMessage, conn))
				{
					Logger.Warning(errorMessage);
					Logger.Info("Error in " + script.fileName + ". " + errorMessage);
					throw new Exception("Error in " + script.fileName, new Exception(errorMessage));
				}
			}
		}
		
		/// <summary>
		/// Replaces placeholder tokens in every Value of the settings table, when that table
		/// exists, with this instance's database, server, user and password. A license address is
		/// taken as the server part before any backslash, so "host\SQL01" gives "host". All five
		/// updates run, and the result is true only if all succeed; a null Password or Server
		/// throws, and the catch turns that into false.
		/// </summary>
		public bool UpdateApplicationSettings()
		{
			try
			{
				bool success = true;
				string query = "IF EXISTS (SELECT * FROM sys.tables WHERE [type]='U' AND [name]='VFW_ApplicationSettings') UPDATE [VFW_ApplicationSettings] SET Value=REPLACE(Value, '{0}', '{1}')";
				success &= ExecuteCommand(string.Format(query, "###DB_NAME###", DBName == null ? null : DBName.Replace("'", "''")));
				success &= ExecuteCommand(string.Format(query, "###SQL_ADDRESS###", Server == null ? null : Server.Replace("'", "''")));
				success &= ExecuteCommand(string.Format(query, "###SA_USER###", UserName == null ? null : UserName.Replace("'", "''")));
				success &= ExecuteCommand(string.Format(query, "###SA_PASSWORD###", Password.Replace("'", "''")));
				string licenseServer = this.Server.Split('\\')[0];
				success &= ExecuteCommand(string.Format(query, "###LICENSE_ADRESS###", licenseServer.Replace("'", "''")));
				return success;
			}
			catch (Exception ex)
			{
				Logger.Error(ex);
				return false;
			}
		}

		/// <summary>
		/// Closes the main connection, then closes any open cached connections and empties the
		/// cache.
		/// </summary>
		public void Dispose()
		{
			this.Disconnect();
			if (connections != null && connections.Count > 0)
			{
				foreach (var kvp in connections)
				{
					if (kvp.Value.State == ConnectionState.Open)
						kvp.Value.Close();
				}
			}
			connections.Clear();
		}
	}
}
