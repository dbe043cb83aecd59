/*
 * Creates and upgrades a SQL Server database from .sql files listed in an XML definition, which
 * XmlSerializer reads into ApplicationDatabase. A caller builds DBManager, then calls Connect or
 * CreateDatabase to open the main connection, then UpgradeDatabase. UpgradeDatabase reads the
 * stored version, runs always-run and per-version scripts in a fixed order, and records each
 * version it applies in TorriraDBVersion. Every script goes through ExecuteScript, which splits
 * the file into batches at GO lines and sends each batch through ExecuteCommand. Connections to
 * other databases are cached by connection string and closed by Dispose.
 */
using NLog;
using NLog.Config;
using NLog.Targets;
using SystemDatabase.xml;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Text;
using System.Xml.Serialization;
namespace Torrira.Common.DatabaseManager.DBManagement
{
  /// <summary>
  /// Holds one main connection for the configured database plus a cache of extra connections. Most
  /// members use the main connection directly, so Connect, or CreateDatabase, which calls it, must
  /// have run first.
  /// </summary>
  public class DBManager : IDisposable
  {
    /// <summary>
    /// Built once by Connect from server, database, user and password. UpgradeDatabase also uses it
    /// as the template for connection strings to postfixed databases.
    /// </summary>
    private string connectionString = "";
    private string databaseDefinitionFile = "";
    private bool connected;
    /// <summary>
    /// Main connection, created by Connect. Disconnect sets it back to null only when it was open
    /// at that moment.
    /// </summary>
    private SqlConnection connection;
    /// <summary>
    /// Extra connections keyed by their full connection string. ExecuteCommand or ExecuteScript
    /// opens each one on first use, it stays open afterwards, and only Dispose closes it.
    /// </summary>
    private Dictionary<string, SqlConnection> connections = new Dictionary<string, SqlConnection>();
    private string server = "";
    private string dbName = "";
    private string userName = "";
    private string password = "";
    private string dbScriptFolder = "";
    private string directoryServerAddress = "";
    /// <summary>
    /// Either supplied by the caller or created by InitLog. Almost every method logs through it, so
    /// it must be set before other calls.
    /// </summary>
    private Logger logger;

    /// <summary>
    /// Returns the cached connection for this exact string, adding a new unopened one on the first
    /// request. Two strings that differ only in spacing or case get separate entries.
    /// </summary>
    private SqlConnection GetConnection(string _connectionString)
    {
      if (!this.connections.ContainsKey(_connectionString))
        this.connections.Add(_connectionString, new SqlConnection(_connectionString));
      return this.connections[_connectionString];
    }

    /// <summary>
    /// Raised by ExecuteScript with the text of each batch just before that batch runs; when no
    /// handler is attached nothing is raised.
    /// </summary>
    public event DBManager.MessageHandler OnMessage;

    /// <summary>
    /// Uses the caller's logger and reads the definition from SystemDatabase.xml in the script
    /// folder.
    /// </summary>
    public DBManager(
      string _server,
      string _dbName,
      string _userName,
      string _password,
      string _dbScriptFolder,
      string _directoryServerAddress,
      Logger _logger)
    {
      this.logger = _logger;
      this.Initialize(_server, _dbName, _userName, _password, _dbScriptFolder, _directoryServerAddress, "SystemDatabase.xml");
    }

    public DBManager(
      string _server,
      string _dbName,
      string _userName,
      string _password,
      string _dbScriptFolder,
      string _directoryServerAddress,
      string _databaseDefinitionFile,
      Logger _logger)
    {
      this.logger = _logger;
      this.Initialize(_server, _dbName, _userName, _password, _dbScriptFolder, _directoryServerAddress, _databaseDefinitionFile);
    }

    /// <summary>
    /// With no logger given, InitLog replaces the process-wide NLog configuration before
    /// initialising, which affects every other logger in the process.
    /// </summary>
    public DBManager(
      string _server,
      string _dbName,
      string _userName,
      string _password,
      string _dbScriptFolder,
      string _directoryServerAddress)
    {
      this.InitLog(nameof (DBManager));
      this.Initialize(_server, _dbName, _userName, _password, _dbScriptFolder, _directoryServerAddress, "SystemDatabase.xml");
    }

    public DBManager(
      string _server,
      string _dbName,
      string _userName,
      string _password,
      string _dbScriptFolder,
      string _directoryServerAddress,
      string _databaseDefinitionFile)
    {
      this.InitLog(nameof (DBManager));
      this.Initialize(_server, _dbName, _userName, _password, _dbScriptFolder, _directoryServerAddress, _databaseDefinitionFile);
    }

    /// <summary>
    /// Sends every logger's messages at Trace level and above to both a coloured console and a
    /// daily log file under the application base directory.
    /// </summary>
    private void InitLog(string _productName)
    {
      LoggingConfiguration configuration = new LoggingConfiguration();
      ColoredConsoleTarget coloredConsoleTarget = new ColoredConsoleTarget();
      configuration.AddTarget("console", (Target) coloredConsoleTarget);
      FileTarget fileTarget = new FileTarget();
      configuration.AddTarget("file", (Target) fileTarget);
      coloredConsoleTarget.Layout = (NLog.Layouts.Layout) "${logger} ${message}";
      fileTarget.FileName = (NLog.Layouts.Layout) "${basedir}/DbUpgrade_${date:format=yyyy-MM-dd}.log";
      fileTarget.Layout = (NLog.Layouts.Layout) "${date:format=yyyy/MM/dd}|${date:format=T}|${level}|${threadid}|${message} ${exception:format=tostring}";
      configuration.LoggingRules.Add(new LoggingRule("*", LogLevel.Trace, (Target) coloredConsoleTarget));
      configuration.LoggingRules.Add(new LoggingRule("*", LogLevel.Trace, (Target) fileTarget));
      LogManager.Configuration = configuration;
      this.logger = LogManager.GetLogger(_productName);
    }

    /// <summary>
    /// Only stores the settings and does not connect. Changes to server, database or credentials
    /// made after the first successful Connect do not reach the main connection while it is still
    /// held.
    /// </summary>
    public void Initialize(
      string _server,
      string _dbName,
      string _userName,
      string _password,
      string _dbScriptFolder,
      string _directoryServerAddress,
      string _databaseDefinitionFile)
    {
      this.server = _server;
      this.dbName = _dbName;
      this.userName = _userName;
      this.password = _password;
      this.dbScriptFolder = _dbScriptFolder;
      this.databaseDefinitionFile = _databaseDefinitionFile;
      this.directoryServerAddress = _directoryServerAddress;
      // A null or empty directory server address falls back to the SQL server name, which
      // UpdateApplicationSettings later writes into the settings table.
      if (string.IsNullOrEmpty(this.directoryServerAddress))
        this.directoryServerAddress = this.server;
    }

    /// <summary>
    /// Static and process-wide: empties every SqlClient connection pool, not only the pools this
    /// instance uses.
    /// </summary>
    public static void ClearAllPools() => SqlConnection.ClearAllPools();

    public bool Connected => this.connected;

    public string Server
    {
      get => this.server;
      set => this.server = value;
    }

    public string DBName
    {
      get => this.dbName;
      set => this.dbName = value;
    }

    public string UserName
    {
      get => this.userName;
      set => this.userName = value;
    }

    public string Password
    {
      get => this.password;
      set => this.password = value;
    }

    public string DBScriptFolder
    {
      get => this.dbScriptFolder;
      set => this.dbScriptFolder = value;
    }

    public string DirectoryServerAddress
    {
      get => this.directoryServerAddress;
      set => this.directoryServerAddress = value;
    }

    /// <summary>
    /// Appends a row stamped with the current server time, and CurrentDatabaseVersion reads the
    /// newest row by that time, so the last call wins. Single quotes are doubled so they stay
    /// inside the literals. A failed insert is only logged by ExecuteCommand and is not reported
    /// here.
    /// </summary>
    public void SetDatabaseVersion(string _version, string _comment) => this.ExecuteCommand(string.Format("INSERT INTO TorriraDBVersion (Version, UpgradeDate, Comment) VALUES ('{0}', GETDATE(), '{1}')", (object) (_version ?? "").Replace("'", "''"), (object) (_comment ?? "").Replace("'", "''")), this.connection);

    public void ClearDatabaseVersion()
    {
    }

    /// <summary>
    /// Creates the version and upgrade tracking tables only when they are missing, so it can run on
    /// every version read. Each table is attempted separately, so a failure on the first does not
    /// stop the second.
    /// </summary>
    private void CreateTorriraVersionTables()
    {
      try
      {
        this.logger.Info("Creating TorriraDBVersion");
        this.ExecuteCommand("IF NOT EXISTS (SELECT * FROM sys.objects WHERE object_id = OBJECT_ID(N'[dbo].[TorriraDBVersion]') AND type in (N'U'))   Create table [TorriraDBVersion] ([Version] Varchar(100) NOT NULL, [UpgradeDate] Datetime NULL, [Comment] Nvarchar(255) NULL)", this.connection);
      }
      catch
      {
        this.logger.Info("Could not create TorriraDBVersion");
      }
      try
      {
        this.logger.Info("Creating TorriraDBUpgrade");
        this.ExecuteCommand("IF NOT EXISTS (SELECT * FROM sys.objects WHERE object_id = OBJECT_ID(N'[dbo].[TorriraDBUpgrade]') AND type in (N'U'))   Create table [TorriraDBUpgrade] ([UpgradeId] Integer Identity NOT NULL, [UpgradeNumber] Integer NOT NULL, [UpgradeDate] Datetime NOT NULL, [UpgradeComment] Nvarchar(255) NULL, Constraint [pk_TorriraDBUpgrade] Primary Key ([UpgradeId]))", this.connection);
      }
      catch
      {
        this.logger.Info("Could not create TorriraDBUpgrade");
      }
    }

    /// <summary>
    /// Returns the newest recorded version. The result is an empty string when there is no row,
    /// when Version is not a string, or when anything throws, so callers treat all those cases
    /// alike.
    /// </summary>
    public string CurrentDatabaseVersion
    {
      get
      {
        try
        {
          // Runs first so the table exists before the SELECT. It also ensures TorriraDBUpgrade
          // exists before IsUpgradeAlreadyApplied queries it during an upgrade.
          this.CreateTorriraVersionTables();
          this.logger.Info("Getting version from TorriraDBVersion");
          DataTable dataTable = new DataTable();
          // SqlDataAdapter.Fill opens the connection itself if it is closed, and closes it again
          // afterwards.
          new SqlDataAdapter("Select TOP 1 * from TorriraDBVersion ORDER BY UpgradeDate DESC", this.connection).Fill(dataTable);
          if (dataTable.Rows.Count == 0)
            return "";
          return dataTable.Rows[0]["Version"] is string str ? str : "";
        }
        catch
        {
          return "";
        }
      }
    }

    /// <summary>
    /// Runs a full upgrade with an empty comment and capi placeholder handling switched on.
    /// </summary>
    public void ValidateUpgradeDatabase(bool _creatingNewDatabase) => this.UpgradeDatabase("", _creatingNewDatabase, true);

    /// <summary>
    /// Steps run in this order: before-upgrade always-run scripts, then each newer version's
    /// scripts, then after-upgrade always-run scripts, and, only when creating, after-upgrade
    /// creation scripts. The capi flag reaches every script run here. No main database name is ever
    /// passed, so the special creation-file handling in ExecuteScript never applies on this path.
    /// </summary>
    public void UpgradeDatabase(string _upgradeComment, bool _creatingDatabase, bool _capi)
    {
      try
      {
        this.logger.Info(string.Format("About to validate upgrade database {0}", (object) this.dbName));
        // Read before any script runs, so versions are compared against the state at entry rather
        // than after the always-run scripts.
        string currentDatabaseVersion = this.CurrentDatabaseVersion;
        ApplicationDatabase databaseDefinition = this.GetDatabaseDefinition(this.dbScriptFolder);
        this.RunScripts((string) null, this.GetBeforeUpgradeAlwaysRunScriptFiles(databaseDefinition), _capi);
        if (databaseDefinition.Versions.Count > 0)
        {
          foreach (SystemDatabase.xml.Version version in databaseDefinition.Versions)
          {
            // Stops at the first listed version that is not newer than the stored one, so later
            // entries are never checked. With a stored 1.2 and a list of 1.3, 1.1, 1.4, only 1.3
            // is applied. An empty stored version reads as all zeros, so any entry above 0 counts
            // as newer.
            if (this.CompareVersions(currentDatabaseVersion, version.number) >= 0)
              break;
            this.logger.Info(string.Format("Upgrading to versoin {0}", (object) version.number));
            foreach (Script upgradeScript in version.UpgradeScripts)
            {
              // A script whose upgrade number is already in TorriraDBUpgrade is skipped, but the
              // version row below is still written.
              if (!this.IsUpgradeAlreadyApplied(upgradeScript))
              {
                // The file is checked just before its own script runs, so when a missing file
                // stops the upgrade, earlier scripts of the same version have already run.
                if (!File.Exists(this.dbScriptFolder + "\\" + upgradeScript.fileName))
                  throw new Exception("File " + upgradeScript.fileName + " does not exist. Make sure you have all upgrade files in " + this.dbScriptFolder);
                string _errMsg = "";
                if (!this.ExecuteScript(this.dbScriptFolder + "\\" + upgradeScript.fileName, out _errMsg, _capi))
                {
                  this.logger.Warn(_errMsg);
                  this.logger.Info("Upgrading stopped at version " + version.number);
                  throw new Exception("Upgrading stopped at version " + version.number, new Exception(_errMsg));
                }
              }
            }
            // Recorded only after every script of this version succeeds; a failing script throws
            // first, so its version is never recorded.
            this.SetDatabaseVersion(version.number, _upgradeComment);
          }
        }
        else
        {
          this.logger.Info("No versions found in SystemDatabase xml input");
          this.ClearDatabaseVersion();
        }
        // These run against the main database name plus the script's postfix. Each uses a cached
        // connection whose string is the main one with the current database name swapped for the
        // target.
        foreach (Script scriptToAlwaysRunAfterUpgrade in this.GetScriptToAlwaysRunAfterUpgrade(databaseDefinition))
        {
          string fileName = scriptToAlwaysRunAfterUpgrade.fileName;
          if (!File.Exists(this.dbScriptFolder + "\\" + fileName))
            throw new Exception("File " + fileName + " does not exist. Make sure you have all upgrade files in " + Environment.CurrentDirectory);
          this.logger.Info("Running SP File: " + fileName);
          string dbName = this.dbName;
          if (!string.IsNullOrEmpty(scriptToAlwaysRunAfterUpgrade.databasePostFix))
            dbName += scriptToAlwaysRunAfterUpgrade.databasePostFix;
          string _errMsg = "";
          if (!this.ExecuteScript(this.dbScriptFolder + "\\" + fileName, out _errMsg, this.GetConnection(this.GetNewConnectionString(this.connectionString, this.connection.Database, dbName)), (string) null, _capi))
          {
            this.logger.Warn(_errMsg);
            this.logger.Info("Error in " + fileName + ". " + _errMsg);
            throw new Exception("Error in " + fileName, new Exception(_errMsg));
          }
        }
        // Creation scripts marked AfterUpgrade run only when the caller says the database is new.
        if (_creatingDatabase)
          this.RunScripts((string) null, this.GetAfterUpgradeCreationScriptFiles(databaseDefinition), _capi);
        this.logger.Info<string, string>("Database {0} on Server {1} was upgraded successfully.", this.dbName, this.server);
      }
      catch (Exception ex)
      {
        this.logger.Info("----------- ERROR -----------");
        this.logger.Info(ex.Message);
        if (ex.InnerException != null)
          this.logger.Info(ex.InnerException.Message);
        this.logger.Info("----------- ERROR -----------");
        // Rethrows after logging the outer and inner messages, so callers still see the failure.
        throw ex;
      }
    }

    public void UpgradeDatabase(string _upgradeComment, bool _creatingDatabase) => this.UpgradeDatabase(_upgradeComment, _creatingDatabase, false);

    /// <summary>
    /// Picks AlwaysRun scripts whose whenToRun is exactly BeforeUpgrade. The tests are
    /// case-sensitive, and an empty whenToRun does not qualify here.
    /// </summary>
    private ArrayList GetBeforeUpgradeAlwaysRunScriptFiles(
      ApplicationDatabase _dbDefinition)
    {
      ArrayList beforeUpgradeAlwaysRunScriptFiles = new ArrayList();
      foreach (Script generalScript in _dbDefinition.GeneralScripts)
      {
        if (generalScript.type == "AlwaysRun" && generalScript.whenToRun == "BeforeUpgrade")
          beforeUpgradeAlwaysRunScriptFiles.Add((object) generalScript);
      }
      return beforeUpgradeAlwaysRunScriptFiles;
    }

    /// <summary>
    /// For CreateScript entries an empty whenToRun counts as BeforeUpgrade; CreateDatabase runs the
    /// scripts this returns.
    /// </summary>
    private ArrayList GetBeforeUpgradeCreationScriptFiles(
      ApplicationDatabase _dbDefinition)
    {
      ArrayList upgradeCreationScriptFiles = new ArrayList();
      foreach (Script generalScript in _dbDefinition.GeneralScripts)
      {
        if (generalScript.type == "CreateScript" && (string.IsNullOrEmpty(generalScript.whenToRun) || generalScript.whenToRun == "BeforeUpgrade"))
          upgradeCreationScriptFiles.Add((object) generalScript);
      }
      return upgradeCreationScriptFiles;
    }

    private ArrayList GetAfterUpgradeCreationScriptFiles(
      ApplicationDatabase _dbDefinition)
    {
      ArrayList upgradeCreationScriptFiles = new ArrayList();
      foreach (Script generalScript in _dbDefinition.GeneralScripts)
      {
        if (generalScript.type == "CreateScript" && generalScript.whenToRun == "AfterUpgrade")
          upgradeCreationScriptFiles.Add((object) generalScript);
      }
      return upgradeCreationScriptFiles;
    }

    /// <summary>
    /// For AlwaysRun entries an empty whenToRun counts as AfterUpgrade, the opposite default to
    /// creation scripts.
    /// </summary>
    private ArrayList GetScriptToAlwaysRunAfterUpgrade(
      ApplicationDatabase _dbDefinition)
    {
      ArrayList alwaysRunAfterUpgrade = new ArrayList();
      if (_dbDefinition.GeneralScripts.Count > 0)
      {
        foreach (Script generalScript in _dbDefinition.GeneralScripts)
        {
          if (generalScript.type == "AlwaysRun" && (string.IsNullOrEmpty(generalScript.whenToRun) || generalScript.whenToRun == "AfterUpgrade"))
            alwaysRunAfterUpgrade.Add((object) generalScript);
        }
      }
      return alwaysRunAfterUpgrade;
    }

    /// <summary>
    /// Derives the upgrade number from the file name and checks for a matching TorriraDBUpgrade row
    /// on the main connection, which ExecuteReader requires to be open already.
    /// </summary>
    private bool IsUpgradeAlreadyApplied(Script _script)
    {
      SqlCommand sqlCommand = (SqlCommand) null;
      SqlDataReader sqlDataReader = (SqlDataReader) null;
      string fileName = _script.fileName;
      try
      {
        // Takes the text between the last underscore and .sql and removes Update, so
        // Proj_Update12.sql gives 12. A name without an underscore throws.
        int num = fileName.LastIndexOf("_");
        if (num == -1)
          throw new Exception("Invalid script name + " + fileName);
        int length = fileName.LastIndexOf(".sql");
        string str = fileName.Substring(num + 1, length - num - 1).Replace("Update", "");
        sqlCommand = new SqlCommand("SELECT * FROM TorriraDBUpgrade WHERE UpgradeNumber = @UpgradeNumber", this.connection);
        sqlCommand.Parameters.AddWithValue("@UpgradeNumber", (object) str);
        sqlDataReader = sqlCommand.ExecuteReader();
        return sqlDataReader.HasRows;
      }
      finally
      {
        if (sqlDataReader != null)
          sqlDataReader.Close();
        if (sqlCommand != null)
          sqlCommand.Dispose();
      }
    }

    /// <summary>
    /// Deserialises the definition file from the given folder; a missing or malformed file throws
    /// to the caller.
    /// </summary>
    private ApplicationDatabase GetDatabaseDefinition(string _dbUpgradeFolder)
    {
      FileStream fileStream = (FileStream) null;
      try
      {
        string path = $"{_dbUpgradeFolder}\\{this.databaseDefinitionFile}";
        return (ApplicationDatabase) new XmlSerializer(typeof (ApplicationDatabase)).Deserialize((Stream) (fileStream = new FileStream(path, FileMode.Open, FileAccess.Read)));
      }
      finally
      {
        if (fileStream != null)
          fileStream.Close();
      }
    }

    /// <summary>
    /// Builds the connection only when none is held, then opens it if it is closed or broken.
    /// Failures are logged, not thrown, so callers must check Connected afterwards.
    /// </summary>
    public void Connect()
    {
      try
      {
        if (this.connection == null)
        {
          // Doubling single quotes keeps a quote inside the password from ending the quoted value
          // early.
          string str = this.password.Replace("'", "''");
          this.connectionString = $"Data Source={this.server};Initial Catalog={this.dbName};user id={this.userName};password='{str}'";
          this.connection = new SqlConnection(this.connectionString);
        }
        if (this.connection.State == ConnectionState.Closed || this.connection.State == ConnectionState.Broken)
          this.connection.Open();
        this.connected = true;
        this.logger.Info<string, string>("Connected to database {0} on server {1}", this.dbName, this.server);
      }
      catch (Exception ex)
      {
        // Disconnects first, so Connected reads false after a failed attempt.
        this.Disconnect();
        this.logger.Info("Could not connect to database {0} on server {1}: {2}", (object) this.dbName, (object) this.server, (object) ex.Message);
      }
    }

    /// <summary>
    /// Only an open connection is closed and dropped. A closed or broken one is kept, and the next
    /// Connect reopens that same object.
    /// </summary>
    public void Disconnect()
    {
      if (this.connection == null)
        return;
      if (this.connection.State != ConnectionState.Closed && this.connection.State != ConnectionState.Broken)
      {
        this.connection.Close();
        this.connection = (SqlConnection) null;
      }
      this.connected = false;
    }

    /// <summary>
    /// The overloads differ only in how the connection is chosen. All of them end in the overload
    /// that runs the command and reports errors through its out message.
    /// </summary>
    private bool ExecuteCommand(string _command)
    {
      string _errMsg = (string) null;
      return this.ExecuteCommand(_command, this.connection, out _errMsg);
    }

    private bool ExecuteCommand(string _command, string _connectionString)
    {
      string _errMsg = (string) null;
      return this.ExecuteCommand(_command, _connectionString, out _errMsg);
    }

    /// <summary>
    /// An empty connection string means the main connection; any other string goes through the
    /// cache.
    /// </summary>
    private bool ExecuteCommand(string _command, string _connectionString, out string _errMsg)
    {
      _errMsg = "";
      SqlConnection _connection = this.connection;
      if (!string.IsNullOrEmpty(_connectionString))
        _connection = this.GetConnection(_connectionString);
      return this.ExecuteCommand(_command, _connection, out _errMsg);
    }

    private bool ExecuteCommand(string _command, SqlConnection _connection)
    {
      string _errMsg = (string) null;
      return this.ExecuteCommand(_command, _connection, out _errMsg);
    }

    /// <summary>
    /// Opens the connection when needed and leaves it open. Errors are logged and returned as false
    /// with the message, so no exception escapes from here.
    /// </summary>
    private bool ExecuteCommand(string _command, SqlConnection _connection, out string _errMsg)
    {
      _errMsg = "";
      SqlCommand sqlCommand = (SqlCommand) null;
      try
      {
        if (ConnectionState.Open != _connection.State)
          _connection.Open();
        (sqlCommand = new SqlCommand(_command, _connection)).CommandTimeout = 0;
        sqlCommand.ExecuteNonQuery();
        return true;
      }
      catch (Exception ex)
      {
        this.logger.ErrorException(ex.Message, ex);
        _errMsg = ex.Message;
        return false;
      }
      finally
      {
        if (sqlCommand != null)
        {
          sqlCommand.Dispose();
          sqlCommand = (SqlCommand) null;
        }
      }
    }

    /// <summary>
    /// Opens a fresh connection rather than a cached one, and closes it again in the finally block.
    /// DB_ID returns NULL for an unknown name, which arrives here as DBNull.
    /// </summary>
    private bool DatabaseExists(string _databaseName, string _connectionString)
    {
      this.logger.Info("Verify if Database " + _databaseName + " exists ");
      if (string.IsNullOrEmpty(_databaseName) || string.IsNullOrEmpty(_connectionString))
        throw new Exception("Missing parameters in DatabaseExists()");
      SqlConnection sqlConnection = (SqlConnection) null;
      try
      {
        (sqlConnection = new SqlConnection(_connectionString)).Open();
        this.logger.Info("Connection Openned");
        SqlCommand sqlCommand = new SqlCommand("SELECT DB_ID(@DatabaseName)", sqlConnection);
        sqlCommand.Parameters.AddWithValue("@DatabaseName", (object) _databaseName);
        this.logger.Info("Command created");
        object obj = sqlCommand.ExecuteScalar();
        this.logger.Info("Command Execute Scalar done");
        return obj != null && obj != DBNull.Value;
      }
      catch (Exception ex)
      {
        this.logger.Info("Error in DatabaseExists ");
        throw ex;
      }
      finally
      {
        if (sqlConnection != null && sqlConnection.State == ConnectionState.Open)
          sqlConnection.Close();
      }
    }

    public bool CreateDatabase(string _masterDatabase) => this.CreateDatabase(_masterDatabase, (string) null);

    /// <summary>
    /// Connects to master with the same credentials and creates the database if it is missing. It
    /// then connects and runs the before-upgrade creation scripts, passing the given master name on
    /// as the main database. True means the database did not exist beforehand; false means it
    /// already existed, and only Connect runs.
    /// </summary>
    public bool CreateDatabase(string _masterDatabase, string _collation)
    {
      this.logger.Info("Entering CreateDatabase");
      string str1 = this.password.Replace("'", "''");
      string str2 = $"Data Source={this.server};Initial Catalog=master;user id={this.userName};password='{str1}'";
      if (!this.DatabaseExists(this.dbName, str2))
      {
        this.logger.Info("Create Database " + this.dbName);
        // The name is bracket-quoted with closing brackets doubled, so a name containing spaces or
        // ] still forms one identifier. The collation is appended exactly as given.
        string quotedDbName = "[" + this.dbName.Replace("]", "]]") + "]";
        if (string.IsNullOrEmpty(_collation))
          this.ExecuteCommand("CREATE DATABASE " + quotedDbName, str2);
        else
          this.ExecuteCommand("CREATE DATABASE " + quotedDbName + " COLLATE " + _collation, str2);
        this.logger.Info("Create Database " + this.dbName + " Done! ");
        // If Connect fails, connected stays false and the creation scripts are skipped.
        this.Connect();
        if (this.connected)
        {
          ApplicationDatabase definition = this.GetDatabaseDefinition(this.dbScriptFolder);
          this.RunScripts(_masterDatabase, this.GetBeforeUpgradeCreationScriptFiles(definition));
        }
        return true;
      }
      this.logger.Info("Create Database " + this.dbName + " Already created ");
      this.Connect();
      return false;
    }

    /// <summary>
    /// These public entry points run a file on the main connection with no main database name.
    /// </summary>
    public bool ExecuteScript(string _script, out string _errMsg, bool _capi) => this.ExecuteScript(_script, out _errMsg, this.connection, (string) null, _capi);

    public bool ExecuteScript(string _script, out string _errMsg) => this.ExecuteScript(_script, out _errMsg, this.connection, (string) null, false);

    private bool ExecuteScript(
      string fileName,
      out string _errMsg,
      SqlConnection _connection,
      string _mainDatabase)
    {
      return this.ExecuteScript(fileName, out _errMsg, _connection, _mainDatabase, false);
    }

    /// <summary>
    /// Reads the file line by line and collects lines into a batch until a GO line, running each
    /// batch on the given connection. The last batch runs after the file ends. Returns false with
    /// an error message when a batch fails, or with the file name and line number when opening or
    /// reading throws.
    /// </summary>
    private bool ExecuteScript(
      string fileName,
      out string _errMsg,
      SqlConnection _connection,
      string _mainDatabase,
      bool _capi)
    {
      StreamReader streamReader = (StreamReader) null;
      string _command = string.Empty;
      bool flag = false;
      FileInfo fileInfo = (FileInfo) null;
      bool _excludeAdminInfo = false;
      // Counts the lines read, used only in the error message.
      uint num = 0;
      // Set inside a batch that held a placeholder in capi mode; the whole batch is dropped at its
      // closing GO.
      bool flag1 = false;
      _errMsg = string.Empty;
      try
      {
        fileInfo = new FileInfo(fileName);
        // Only TorriraProject_Creation1.sql, run with a main database name containing capi, drops
        // placeholder lines one at a time instead of whole batches. In that mode a failure of the
        // final batch is also tolerated.
        if (string.Compare(fileInfo.Name, "TorriraProject_Creation1.sql", true) == 0 && _mainDatabase != null && _mainDatabase.IndexOf("capi", StringComparison.InvariantCultureIgnoreCase) != -1)
          _excludeAdminInfo = true;
        if (ConnectionState.Open != _connection.State)
          _connection.Open();
        if (ConnectionState.Open == _connection.State)
        {
          streamReader = new StreamReader(fileName, Encoding.Default);
          num = 0U;
          string str;
          while ((str = streamReader.ReadLine()) != null)
          {
            ++num;
            // In that excluded mode a line holding #TorriraSystemDatabaseName# or #ProjectID# is
            // skipped on its own.
            bool flag2 = _excludeAdminInfo && str.IndexOf("#TorriraSystemDatabaseName#", StringComparison.InvariantCultureIgnoreCase) >= 0;
            bool flag3 = _excludeAdminInfo && str.IndexOf("#ProjectID#", StringComparison.InvariantCultureIgnoreCase) >= 0;
            if (!flag2 && !flag3)
            {
              // In capi mode such a line is skipped and marks its batch for dropping. For UPDATE
              // x, then SET y = '#ProjectID#', then GO: the UPDATE line is collected, the second
              // line sets the mark, and the GO clears the batch, so nothing runs.
              if (_capi && str.IndexOf("#TorriraSystemDatabaseName#", StringComparison.InvariantCultureIgnoreCase) >= 0)
                flag1 = true;
              else if (_capi && str.IndexOf("#ProjectID#", StringComparison.InvariantCultureIgnoreCase) >= 0)
                flag1 = true;
              else if (str.Trim().Length > 0)
              {
                string s = str.Replace('\t', ' ');
                // A separator is any line whose text, after tabs become spaces, starts with GO in
                // any case. Leading spaces stop it counting, while lines such as GOTO do count. A
                // GO that closes an empty batch is dropped.
                if (s.ToUpper().IndexOf("GO") == 0 && !flag1)
                {
                  if (_command.Trim() != "")
                  {
                    this.PublishMessage($"{_command}\r\n");
                    if (!this.ExecuteCommand(_command, _connection, out _errMsg))
                      return false;
                    // Whatever follows GO on the same line starts the next batch; for a plain GO
                    // the next batch starts empty.
                    _command = s.Substring(2).TrimEnd(new char[0]);
                  }
                }
                else
                  _command = _command + s + "\r\n";
                // Reached when a GO closes a marked batch: that GO line was appended above, and
                // the whole batch is now discarded.
                if (s.ToUpper().IndexOf("GO") == 0 && flag1)
                {
                  flag1 = false;
                  _command = "";
                }
              }
            }
          }
          // A last batch with no closing GO still runs, unless it is marked for dropping.
          if (_command.Length > 0 && !flag1 && _command.Trim() != "")
          {
            this.PublishMessage($"{_command}\r\n");
            // In excluded mode a failure here is ignored and the method still returns true.
            if (!this.ExecuteCommand(_command, _connection, out _errMsg) && !_excludeAdminInfo)
              return false;
          }
          flag = true;
        }
      }
      catch (Exception ex)
      {
        // ExecuteCommand catches SQL errors itself, so this catch mainly sees failures to open the
        // connection or to read the file.
        _errMsg = "ExecuteScript " + fileInfo?.Name + "(Line " + num.ToString() + "): " + ex.Message;
        flag = false;
      }
      finally
      {
        if (streamReader != null)
        {
          streamReader.Close();
          streamReader = (StreamReader) null;
        }
      }
      return flag;
    }

    private void PublishMessage(string _message)
    {
      if (this.OnMessage == null)
        return;
      this.OnMessage(_message);
    }

    /// <summary>
    /// Version strings split on dots, and a part that is not a number makes int.Parse throw. The
    /// major part is read only when there are at least two parts, so 7 gives 0 while 7.0 gives 7.
    /// </summary>
    public static int GetMajorNumber(string _version)
    {
      string[] strArray = _version.Split('.');
      return strArray.Length > 1 ? int.Parse(strArray[0]) : 0;
    }

    public static int GetMinorNumber(string _version)
    {
      string[] strArray = _version.Split('.');
      return strArray.Length >= 2 ? int.Parse(strArray[1]) : 0;
    }

    public static int GetReleaseNumber(string _version)
    {
      string[] strArray = _version.Split('.');
      return strArray.Length >= 3 ? int.Parse(strArray[2]) : 0;
    }

    public static int GetBuildNumber(string _version)
    {
      string[] strArray = _version.Split('.');
      return strArray.Length == 4 ? int.Parse(strArray[3]) : 0;
    }

    /// <summary>
    /// Returns -1, 0 or 1 by comparing the major, minor, release and build numbers in that order.
    /// 1.10 against 1.9 gives 1, and 1.0 against 1.0.0 gives 0 because missing parts read as 0.
    /// </summary>
    public int CompareVersions(string _v1, string _v2)
    {
      if (_v1 == _v2)
        return 0;
      int majorNumber = DBManager.GetMajorNumber(_v1);
      int minorNumber = DBManager.GetMinorNumber(_v1);
      int releaseNumber = DBManager.GetReleaseNumber(_v1);
      int buildNumber = DBManager.GetBuildNumber(_v1);
      int num1 = majorNumber - DBManager.GetMajorNumber(_v2);
      int num2 = minorNumber - DBManager.GetMinorNumber(_v2);
      int num3 = releaseNumber - DBManager.GetReleaseNumber(_v2);
      int num4 = buildNumber - DBManager.GetBuildNumber(_v2);
      // Dividing by the absolute value reduces any difference to its sign, so a difference of 5
      // returns 1.
      if (num1 != 0)
        return num1 / Math.Abs(num1);
      if (num2 != 0)
        return num2 / Math.Abs(num2);
      if (num3 != 0)
        return num3 / Math.Abs(num3);
      return num4 != 0 ? num4 / Math.Abs(num4) : 0;
    }

    /// <summary>
    /// A plain text replacement, so every occurrence of the old name anywhere in the string
    /// changes, not only the catalog value. Replacing master with Sales turns Initial
    /// Catalog=master into Initial Catalog=Sales.
    /// </summary>
    private string GetNewConnectionString(
      string _connectionString,
      string _oldDbName,
      string _newDbName)
    {
      return _connectionString.Replace(_oldDbName, _newDbName);
    }

    /// <summary>
    /// Runs each listed script against its target database: the script's databaseName, or else the
    /// main name, plus any postfix. The first missing or failing file throws, and later scripts do
    /// not run.
    /// </summary>
    private void RunScripts(string _mainDatabase, ArrayList _scripts, bool _capi)
    {
      foreach (Script script in _scripts)
      {
        if (!File.Exists(this.dbScriptFolder + "\\" + script.fileName))
          throw new Exception("File " + script.fileName + " does not exist. Make sure you have all upgrade files in " + Environment.CurrentDirectory);
        this.logger.Info("Running creation script File: " + script.fileName);
        string _errMsg = "";
        string dbName = script.databaseName;
        if (string.IsNullOrEmpty(dbName))
          dbName = this.dbName;
        if (!string.IsNullOrEmpty(script.databasePostFix))
          dbName += script.databasePostFix;
        SqlConnection _connection = this.connection;
        // When the target differs from the main connection's database, ignoring case, a cached
        // connection is built from a master string with master swapped for the target name.
        if (this.connection.Database.ToLower() != dbName.ToLower())
        {
          string str = this.password.Replace("'", "''");
          string _connectionString = $"Data Source={this.server};Initial Catalog=master;user id={this.userName};password='{str}'";
          _connection = this.GetConnection(this.GetNewConnectionString(_connectionString, "master", dbName));
        }
        if (!this.ExecuteScript(this.dbScriptFolder + "\\" + script.fileName, out _errMsg, _connection, _mainDatabase, _capi))
        {
          this.logger.Warn(_errMsg);
          this.logger.Info("Error in " + script.fileName + ". " + _errMsg);
          throw new Exception("Error in " + script.fileName, new Exception(_errMsg));
        }
      }
    }

    private void RunScripts(string _mainDatabase, ArrayList _scripts) => this.RunScripts(_mainDatabase, _scripts, false);

    /// <summary>
    /// Fills placeholders in the Value column of VFW_ApplicationSettings, when that table exists,
    /// with the database name, server, password, directory server and licence host. Errors are
    /// logged and not rethrown.
    /// </summary>
    public void UpdateApplicationSettings()
    {
      try
      {
        string str = "IF EXISTS (SELECT * FROM sys.tables WHERE [type]='U' AND [name]='VFW_ApplicationSettings') UPDATE [VFW_ApplicationSettings] SET Value=REPLACE(Value, '{0}', '{1}')";
        this.ExecuteCommand(string.Format(str, (object) "###DB_NAME###", (object) (this.dbName ?? "").Replace("'", "''")));
        this.ExecuteCommand(string.Format(str, (object) "###SQL_ADDRESS###", (object) (this.server ?? "").Replace("'", "''")));
        this.ExecuteCommand(string.Format(str, (object) "###SA_PASSWORD###", (object) this.password.Replace("'", "''")));
        this.ExecuteCommand(string.Format(str, (object) "###DIRECTORY_SERVER_ADDRESS###", (object) (this.directoryServerAddress ?? "").Replace("'", "''")));
        // The licence host is the server name before any backslash, so SQL01\INST gives SQL01.
        string str1 = this.server.Split('\\')[0];
        this.ExecuteCommand(string.Format(str, (object) "###LICENSE_ADRESS###", (object) str1.Replace("'", "''")));
      }
      catch (Exception ex)
      {
        this.logger.Info("UpdateApplicationSettings failed : " + ex.Message + "\r\n" + ex.StackTrace);
      }
    }

    /// <summary>
    /// Closes the main connection and every open cached one, then empties the cache, so later calls
    /// build new connections.
    /// </summary>
    public void Dispose()
    {
      this.Disconnect();
      if (this.connections != null && this.connections.Count > 0)
      {
        foreach (KeyValuePair<string, SqlConnection> keyValuePair in this.connections)
        {
          if (keyValuePair.Value.State == ConnectionState.Open)
            keyValuePair.Value.Close();
        }
      }
      this.connections.Clear();
    }

    /// <summary>
    /// Signature for OnMessage handlers; the argument is one batch of SQL text followed by a line
    /// break.
    /// </summary>
    public delegate void MessageHandler(string _message);
  }
}
