using System;
using System.IO;
using System.Xml;
using NLog;
using Torrira.Installer;
using System.Collections;
using System.Diagnostics;
using System.Threading;
using System.Data.SqlClient;
using System.Data;
using System.Collections.Generic;
using System.Text;

namespace Torrira.Installer
{
    /// <summary>
    /// Creates and updates SQL Server databases from versioned script folders.
    /// </summary>
    public class DatabaseUpdater
    {
        internal readonly BaseInstallerModule InstallerModule;
        #region Constructors
        /// <summary>
        /// Constructor
        /// </summary>
        public DatabaseUpdater()
        {
        }

        /// <summary>
        /// Constructor (Should not be used outside the installer).
        /// </summary>
        /// <param name="_installerModule">The installer module receiving the verbose messages</param>
        public DatabaseUpdater(BaseInstallerModule _installerModule)
        {
            InstallerModule = _installerModule;
        }
        #endregion

        #region Database update methods

        protected const string CONTROL_FILE = "DbVersion.xml";
        protected const string VERSION_TABLE = "TorriraDBVersion";

        /// <summary>
        /// Main database update method
        /// </summary>
        /// <param name="_dbCredentials"> The system database credentials</param>
        /// <param name="_targetDatabaseName">The name of the database to update</param>
        /// <param name="_scriptFolder">The path to the folder containing the SQL script to execute on update</param>
        /// <param name="_dbUserOwner">The user owner of the newly created database: If null it will use the user defined in the SqlCredentials system</param>
        /// <param name="_dbUserPassword">The password of the user owner of the newly created database</param>
        /// <param name="_scriptParameters"> The list of parameters and their values that shoud be replaced in the script files</param>
        /// <param name="_forceRunAllScripts">Flag a the database as new : the Version table will be created and all the version scripts will be run</param>
        /// <param name="_dontCreateProjectDB">Skip project databases that do not exist instead of creating them</param>
        /// <param name="_schema">the schema prefix wich result in database name like  [dbname].[schema].[tablename]  </param>
        /// <returns>The version number recorded in the updated database</returns>
        public int UpdateDatabase(DBCredentials _dbCredentials, string _targetDatabaseName,
                                    string _scriptFolder, string _dbUserOwner = null,
                                    string _dbUserPassword = null, Hashtable _scriptParameters = null, bool _forceRunAllScripts = false, bool _dontCreateProjectDB = true, string _schema = "dbo")
        {

            VersionStep objRecentStep = null;
            int updatedVersion = 0;
            SqlTransaction mainSQLTransaction = null;
            SqlConnection connection = null;
            string databaseName = null;
            bool versionTableExist = false;
            bool DatabaseExist = false;

            if (_dbCredentials == null || string.IsNullOrEmpty(_targetDatabaseName) || string.IsNullOrEmpty(_scriptFolder))
            {
                DoVerboseStep("Update database: invalid input parameters", InstallationProcessState.Error,
                             InstallationHealthState.Error, true);
                throw new Exception("Update database: invalid input parameters");
            }
            if (_dontCreateProjectDB)
            {
                if (_targetDatabaseName.ToLower().IndexOf("torrira_project_") == 0)
                {
                    DoVerboseStep(string.Format("Update database '{0}'", _targetDatabaseName),
                    InstallationProcessState.Processing, InstallationHealthState.Good, true);
                }
                else
                {
                    DoVerboseStep(string.Format("Create/Update database '{0}'", _targetDatabaseName),
                    InstallationProcessState.Processing, InstallationHealthState.Good, true);
                }
            }
            else
            {
                DoVerboseStep(string.Format("Create/Update database '{0}'", _targetDatabaseName),
                    InstallationProcessState.Processing, InstallationHealthState.Good, true);
            }
            try
            {
                DoVerboseStep(string.Format("Load scripts from {0}", _scriptFolder),
                              InstallationProcessState.Processing, InstallationHealthState.Good, true);
                UpdateSteps listSteps = ParseControlFile(_scriptFolder);

                listSteps.DatabaseName = _targetDatabaseName;
                databaseName = listSteps.DatabaseName;

                versionTableExist = false;
                try
                {
                    connection = new SqlConnection(_dbCredentials.GenerateConnectionString(false));
                }
                catch (Exception ex)
                {
                    DoVerboseStep("Update database exception while building connection string : ", ex, InstallationProcessState.Error, InstallationHealthState.Error, true);
                    throw ex;
                }

                // Masks the password before the connection string is logged. This assumes the
                // generated string contains "Password": if it does not, index is -1 and Substring
                // throws. endOfPass is measured from index, so it serves as a length from index;
                // when no ';' follows, the whole tail from index is masked.
                int index = connection.ConnectionString.IndexOf("Password", StringComparison.InvariantCultureIgnoreCase);
                int endOfPass = connection.ConnectionString.Substring(index).IndexOf(";");
                string objectToDisplay = "";
                if (endOfPass > 0)
                {
                    objectToDisplay = connection.ConnectionString.Replace(connection.ConnectionString.Substring(index, endOfPass), "Password=*****");
                } else
                {
                    objectToDisplay = connection.ConnectionString.Replace(connection.ConnectionString.Substring(index), "Password=*****");
                }
                DoVerboseStep(string.Format("Opening connection {0}...", objectToDisplay),
                              InstallationProcessState.Processing, InstallationHealthState.Good, true);
                // Two attempts with no delay between them. The first failure is logged as a
                // warning, and the second is rethrown as an error carrying only the message text.
                for (int attemptNbr = 0; attemptNbr < 2; attemptNbr++)
                {
                    //Try to open connection 2 times to give enough time to the SQL server to completion of a previous task like database creation.
                    try
                    {
                        connection.Open();
                        break;
                    }
                    catch (Exception ex)
                    {
                        DoVerboseStep(string.Format("Update database '{0}': connection to SQL server failed: ", _targetDatabaseName), ex,
                                    InstallationProcessState.Processing, InstallationHealthState.Warning, true);
                        if (attemptNbr > 0)
                        {
                            DoVerboseStep(string.Format("Update database '{0}': connection to SQL server failed: {1}",
                            _targetDatabaseName, ex.Message), InstallationProcessState.Error, InstallationHealthState.Error, true);
                            throw new Exception("UpdateDatabase exception: " + ex.Message);
                        }
                    }
                }

                DoVerboseStep(string.Format("Testing database '{0}'", databaseName),
                                   InstallationProcessState.Processing, InstallationHealthState.Good, true);
                DatabaseExist = IsDatabaseExist(connection, databaseName);
                if (DatabaseExist) 
                {
                    DoVerboseStep("Database exists: testing Version table ",
                                  InstallationProcessState.Processing, InstallationHealthState.Good, true);
                    // Is Database TorriraSystem_Prod exist, if so is it an upgrade or a new installation?
                    versionTableExist = IsTableExist(connection, databaseName, VERSION_TABLE, _schema);
                }
                if (DatabaseExist == false)
                {
                    // Is it a project? Then don't recreate it if not exist.
                    if (_dontCreateProjectDB && databaseName.ToLower().IndexOf("torrira_project_") == 0)
                    {
                        DoVerboseStep(string.Format("[{0}] is referenced in the system database but does not exist. Skip processing.", databaseName),
                        InstallationProcessState.Processing, InstallationHealthState.Good, true);
                        return 0;
                    }

                    DoVerboseStep(string.Format("Database does not exist. Creating the database '{0}'", databaseName),
                                  InstallationProcessState.Processing, InstallationHealthState.Good, true);
                    CreateDatabase(connection, databaseName, _dbUserOwner, _dbUserPassword, _schema);
                }
                // Verify Schema here, in case a new project DB has been installed but system has not been upgraded..
                CreateSchema(connection, databaseName, _schema);

                if (DatabaseExist && versionTableExist == false)
                {
                    DoVerboseStep(string.Format("The  database '{0}' already exists! Creating 'TorriraDBVersion' table", databaseName),
                                  InstallationProcessState.Processing, InstallationHealthState.Good, true);
                    CreateDBVersionTable(connection, databaseName, _schema);
                }

                // The condition repeats the one above so the two work together. A database that
                // exists with no version table gets a fresh table, and is then stamped with the
                // last step's version without running any script, unless _forceRunAllScripts is
                // set. Nothing is checked against what the database really contains.
                if (DatabaseExist && versionTableExist == false && _forceRunAllScripts == false)
                {
                    //If The Database already exist but not the version table, then "The Updater" assume that the database is up to date
                    objRecentStep = listSteps.VersionsSteps[listSteps.VersionsSteps.Count - 1];
                    UpdateDBVersionTable(connection, null, databaseName, objRecentStep.Version,
                                            "The Database already exists but not the version table, The Updater is assuming that the database is up to date", _schema);
                }
                else
                {
                    //Run the creation SQL scripts (update TorriraSystenm  before running framework scripts)
                    if (string.Compare(_targetDatabaseName, "TorriraSystem", true) == 0)
                    {
                        RunFrameWorkScripts(_scriptFolder, _dbCredentials);
                    }
                    // Run the version SQL scripts
                    bool newDatabase = IsNewDataBase(connection, null, databaseName, _schema);
                    // -99 means no step is left to run. Either the database is new and no step has
                    // a Create script, or the current version is already at or beyond every step,
                    // or reading the version failed.
                    int StartIndex = GetStartIndex(connection, listSteps.VersionsSteps, newDatabase);

                    // When -99 comes back, the version loop is skipped and -99 is what the method
                    // returns, but the mandatory scripts below still run.
                    if (StartIndex == -99)
                    {
                        updatedVersion = -99;
                    }
                    else
                    {
                        // For a new database, the starting (Create) step runs its Create scripts
                        // but skips its Update scripts. The Create script is expected to produce
                        // that version's schema on its own. Later steps run both kinds, because
                        // newDatabase is re-evaluated after each commit.
                        int forceRunscript = -1;
                        if (newDatabase)
                        {
                            forceRunscript = listSteps.VersionsSteps[StartIndex].Version;
                        }

                        for (int iStep = StartIndex; iStep < listSteps.VersionsSteps.Count; iStep++)
                        {
                            VersionStep objStep = listSteps.VersionsSteps[iStep];

                            DoVerboseStep("[*] Update Database " + databaseName + " to Version : " + objStep.Version,
                                               InstallationProcessState.Processing, InstallationHealthState.Good, true);

                            bool lbRetVal = true;
                            string lastScriptFailName = "";
                            // transaction on this set
                            mainSQLTransaction = connection.BeginTransaction();
                            DoVerboseStep(databaseName + " Update transaction BEGIN",
                            InstallationProcessState.Processing, InstallationHealthState.Good, true);

                            foreach (Script r in objStep.Scripts)
                            {
                                // The flag starts at false before each script. If the last script
                                // in the step is skipped by a continue, the flag stays false and
                                // the whole step rolls back and throws, even though nothing
                                // failed.
                                lbRetVal = false;
                                // Create scripts run only while the database is still considered
                                // new.
                                if (r.ScriptType == ScriptType.Create && newDatabase == false)
                                    continue;
                                if (forceRunscript > -1 && forceRunscript == objStep.Version && r.ScriptType == ScriptType.Update)
                                    continue;

                                // Script paths resolve relative to the script folder, using a
                                // Windows separator.
                                string lscriptFile = _scriptFolder + "\\" + r.FileName;
                                FileInfo f = new FileInfo(lscriptFile);
                                DoVerboseStep("Executing " + f.Name + " SQL script file",
                                              InstallationProcessState.Processing, InstallationHealthState.Good, true);

                                if (File.Exists(lscriptFile) == false)
                                    throw new Exception(string.Format("CreateDB : Could not find creation script file {0}", lscriptFile));

                                // ExecuteScript throws on any SQL error rather than returning
                                // false, so failures usually reach the outer catch. There, the
                                // still-open mainSQLTransaction is rolled back.
                                lbRetVal = ExecuteScript(connection, mainSQLTransaction, lscriptFile, _scriptParameters);
                                if (!lbRetVal)
                                {
                                    lastScriptFailName = "\r\nError executing the script " + lscriptFile + " of Step Version = " + objStep.Version;
                                    break;
                                }
                            }

                            if (lbRetVal)
                            {
                                //Update the version table if every things goes ok
                                string comment = string.IsNullOrWhiteSpace(objStep.Comment)
                                    ? $"Updated at version  {objStep.Version}"
                                    : $"Updated at version  {objStep.Version}   Comment: {objStep.Comment}";
                                // The version row is written inside the step's transaction, so it
                                // exists only if every script of the step committed.
                                UpdateDBVersionTable(connection, mainSQLTransaction, databaseName, objStep.Version, comment, _schema);
                                mainSQLTransaction.Commit();
                                // Set to null so the outer catch does not roll back a transaction
                                // that has already been committed.
                                mainSQLTransaction = null;
                                DoVerboseStep(databaseName + " Update transaction COMMITED ",
                                                  InstallationProcessState.Processing, InstallationHealthState.Good, true);
                                DoVerboseStep("[*OK] Success Update Database " + databaseName + " to Version : " + objStep.Version,
                                                  InstallationProcessState.Processing, InstallationHealthState.Good, true);
                            }
                            else
                            {
                                //Rollback the full transaction if error 
                                mainSQLTransaction.Rollback();
                                mainSQLTransaction = null;
                                DoVerboseStep(databaseName + " Update transaction ROLLBACK ",
                                                  InstallationProcessState.Processing, InstallationHealthState.Good, true);
                                DoVerboseStep("[*ERR] Success Update Database " + databaseName + " to Version : " + objStep.Version,
                                                  InstallationProcessState.Processing, InstallationHealthState.Good, true);
                                throw new Exception(string.Format("CreateDB : Error(s) in update Step version:{0}, SQLTransaction rolled back, The DB has not beed updated to this Step version  ///  File Error:{1} ", objStep.Version, lastScriptFailName));
                            }
                            // After the first committed step the version table has a row, so later
                            // steps no longer run Create scripts.
                            newDatabase = IsNewDataBase(connection, mainSQLTransaction, databaseName, _schema);
                        }
                    }
                    // Run the mandatory SQL scripts
                    DoVerboseStep("Executing mandatory steps",
                                  InstallationProcessState.Processing, InstallationHealthState.Good, true);
                    // Mandatory scripts run on every update after the version steps, each in its
                    // own transaction. One failing script stops the rest, but scripts already
                    // committed stay in place.
                    foreach (Script r in listSteps.MandatoryScripts)
                    {
                        string lscriptFile = _scriptFolder + "\\" + r.FileName;
                        FileInfo f = new FileInfo(lscriptFile);
                        DoVerboseStep("Executing " + f.Name + " SQL script file",
                                      InstallationProcessState.Processing, InstallationHealthState.Good, true);
                        if (File.Exists(lscriptFile) == false)
                            throw new Exception(string.Format("CreateDB : Could not find creation script file {0}", lscriptFile));
                        // The transaction is opened only after the file check, so a missing file
                        // throws without any transaction pending.
                        mainSQLTransaction = connection.BeginTransaction();
                        if (ExecuteScript(connection, mainSQLTransaction, lscriptFile, _scriptParameters))
                        {
                            mainSQLTransaction.Commit();
                            mainSQLTransaction = null;
                        }
                        else {
                            mainSQLTransaction.Rollback();
                            mainSQLTransaction = null;
                            throw new Exception(string.Format("CreateDB : Could not run creation script {0}", lscriptFile));
                        }
                    }
                }
                // Fix for Bug # 52505 - BM26: (SQler) Error: CANS Installer cannot create Datbase on SQL 2008 instance
                // Assign role only if not sa because sa does not have to be sysadmin but has to own the database

                if (_dbUserOwner != null && _dbUserOwner.Length > 0 && string.Compare("sa", _dbUserOwner, true) != 0)
                {
                    bool lbOpenConnection = false;
                    if (connection.State != ConnectionState.Open)
                    {
                        lbOpenConnection = true;
                        connection.Open();
                    }
                    if (ConnectionState.Open == connection.State)
                    {
                        // Bug #54190 makes sure the owner user gets the sysadmin role! Were are not limited to only 1 user!
                        SqlCommand cmd = new SqlCommand("USE Master", connection);
                        cmd.ExecuteNonQuery();

                        DoVerboseStep(string.Format("Setting '{0}' as sysadmin...", _dbUserOwner),
                                       InstallationProcessState.Processing, InstallationHealthState.Good, true);
                        // Idempotent: the role is added only when the owner is not yet a member of
                        // sysadmin. Both names are quoted as literals.
                        cmd.CommandText = "IF NOT EXISTS (SELECT r.* FROM sys.server_role_members AS x INNER JOIN sys.server_principals AS p ON p.[principal_id] = x.[member_principal_id] INNER JOIN sys.server_principals AS r ON r.[principal_id] = x.[role_principal_id] WHERE p.[name]=" + QuoteLiteral(_dbUserOwner) + " AND r.[name]='sysadmin')exec sp_addsrvrolemember " + QuoteLiteral(_dbUserOwner) + ",'sysadmin'";

                        cmd.ExecuteNonQuery();
                        DoVerboseStep(string.Format("'{0}' is now sysadmin.", _dbUserOwner),
                                                  InstallationProcessState.Processing, InstallationHealthState.Good, true);
                        // Restore Connection State
                        if (lbOpenConnection)
                            connection.Close();
                    }
                }

                // The return value is the last step's version when the database was stamped
                // without scripts. Otherwise it is 0, or -99 when no step applied, because
                // updatedVersion is never set to the version actually reached.
                if (objRecentStep != null)
                    return objRecentStep.Version;
                else
                    return updatedVersion;

            }
            catch (Exception ex)
            {
                // Any exception is wrapped with only its message text, which drops the original
                // stack trace.
                DoVerboseStep("[*ERR] Update database exception, All pending version transaction are rolled back",
                             ex, InstallationProcessState.Error, InstallationHealthState.Error, true);
                // Not null only when a step or mandatory transaction was open at the moment of
                // failure.
                if (mainSQLTransaction != null)
                {
                    mainSQLTransaction.Rollback();
                    mainSQLTransaction = null;
                }
                throw new Exception("UpdateDatabase exception: " + ex.Message);
            }
            finally
            {
                if (connection != null)
                {
                    if (connection.State == ConnectionState.Open)
                    {
                        connection.Close();
                    }
                    connection.Dispose();
                    connection = null;
                }
            }
        }
        #endregion

        #region Torrira Admin Methods

        /// <summary>
        /// The return value tells whether the check itself ran. The existence result comes back
        /// through _databaseExists. A null name is queried as an empty string.
        /// </summary>
        public bool DatabaseExists(DBCredentials _dbCredentials, string _dbToTest, out bool _databaseExists)
        {

            bool retVal = false;
            SqlConnection connection = null;
            SqlCommand cmd = null;
            _databaseExists = false;
            ulong iID = 0L;

            try
            {
                connection = new SqlConnection(_dbCredentials.GenerateConnectionString(false));
                connection.Open();
                if (ConnectionState.Open == connection.State)
                {
                    connection.ChangeDatabase("master");
                    cmd = new SqlCommand("SELECT DB_ID(@databaseName)", connection);
                    cmd.Parameters.AddWithValue("@databaseName", _dbToTest ?? "");
                    object o = cmd.ExecuteScalar();
                    // DB_ID returns NULL for an unknown database, so only a non-null numeric id
                    // counts as existing.
                    if (System.DBNull.Value != o && ulong.TryParse(o.ToString(), out iID))
                    {
                        _databaseExists = true;
                    }
                    connection.Close();
                    connection.Dispose();
                    connection = null;

                    retVal = true;
                }
                else
                    DoVerboseStep("Could not open connection to SQL Server",
                                InstallationProcessState.Error, InstallationHealthState.Error, true
                        );
            }

            catch (Exception lex)
            {
                retVal = false;
                DoVerboseStep("Database Exist Test Exception ", lex,
                                InstallationProcessState.Error, InstallationHealthState.Error, true);
                throw lex;
            }
            finally
            {
                if (cmd != null)
                {
                    cmd.Dispose();
                    cmd = null;
                }
                if (connection != null)
                {
                    connection.Close();
                    connection.Dispose();
                    connection = null;
                }
            }
            return retVal;
        }

        /// <summary>
        /// Creates the login if it is missing, then tries to connect as that login to prove the
        /// credentials work. A login created only for this test is dropped afterwards. For a login
        /// that already existed, sysadmin membership is reported instead. The caller's
        /// _dbCredentials is changed temporarily.
        /// </summary>
        public bool TestUserCreation(DBCredentials _dbCredentials, string _userToCreate, string _pwdToCreate, out bool _userAlreadyExist, out bool _isSysAdmin)
        {
            bool retVal = false;
            SqlConnection connection = null;
            SqlCommand cmd = null;
            _userAlreadyExist = false;
            _isSysAdmin = false;
            try
            {
                connection = new SqlConnection(_dbCredentials.GenerateConnectionString(false));
                connection.Open();
                if (ConnectionState.Open == connection.State)
                {
                    if (IsLoginExist(connection, _userToCreate) == false)
                    {
                        cmd = new SqlCommand("USE Master", connection);
                        cmd.ExecuteNonQuery();
                        // The IF NOT EXISTS check repeats the one in IsLoginExist, which protects
                        // against a race between the two. Password policy and expiration are
                        // turned off so that any password is accepted.
                        cmd.CommandText = string.Format("IF NOT EXISTS (SELECT * FROM syslogins WHERE [name]={0}) CREATE LOGIN {1} WITH PASSWORD={2},CHECK_EXPIRATION=OFF,CHECK_POLICY=OFF", QuoteLiteral(_userToCreate), QuoteName(_userToCreate), QuoteLiteral(_pwdToCreate));
                        cmd.ExecuteNonQuery();
                        cmd.Dispose();
                        cmd = null;
                    }
                    else
                        _userAlreadyExist = true;

                    connection.Close();
                    connection.Dispose();
                    connection = null;

                    // Let's verify if we can login using his account

                    string currentSaUser = _dbCredentials.UserName;
                    string currentSaPassword = _dbCredentials.UserPassword;
                    // From here the shared credentials object holds the test login. If opening the
                    // connection throws, the original user and password are not restored.
                    _dbCredentials.UserName = _userToCreate;
                    _dbCredentials.UserPassword = _pwdToCreate;

                    connection = new SqlConnection(_dbCredentials.GenerateConnectionString(false));
                    connection.Open();
                    retVal = (ConnectionState.Open == connection.State);

                    if (_userAlreadyExist == false)
                    {
                        // Delete user if Test only
                        connection.Close();
                        // Clears the pool for this login so that no pooled session keeps it in
                        // use, which would make DROP LOGIN fail.
                        SqlConnection.ClearPool(connection);
                        connection.Dispose();

                        // The administrator credentials must be restored before reconnecting,
                        // because dropping the login needs the original account.
                        _dbCredentials.UserName = currentSaUser;
                        _dbCredentials.UserPassword = currentSaPassword;

                        connection = new SqlConnection(_dbCredentials.GenerateConnectionString(false));
                        connection.Open();

                        cmd = new SqlCommand("USE Master", connection);
                        cmd.ExecuteNonQuery();
                        cmd.CommandText = string.Format("DROP LOGIN {0}", QuoteName(_userToCreate));
                        cmd.ExecuteNonQuery();
                    }
                    else if (retVal)
                    {
                        // Is sysadmin?
                        cmd = new SqlCommand("USE Master", connection);
                        cmd.ExecuteNonQuery();
                        cmd.CommandText = "EXEC sp_helpsrvrolemember 'sysadmin'";
                        // In sp_helpsrvrolemember output, column 1 is the member name. The
                        // comparison ignores case.
                        SqlDataReader dr = cmd.ExecuteReader();
                        while (dr.Read())
                        {
                            if (string.Compare(dr.GetString(1), _userToCreate, true) == 0)
                            {
                                _isSysAdmin = true;
                                break;
                            }
                        }
                    }
                }
            }

            catch (Exception lex)
            {
                retVal = false;
                DoVerboseStep("Test User Creation Exception ", lex,
                                InstallationProcessState.Error, InstallationHealthState.Error, true);
                throw lex;
            }
            finally
            {
                if (cmd != null)
                {
                    cmd.Dispose();
                    cmd = null;
                }
                if (connection != null)
                {
                    connection.Close();
                    connection.Dispose();
                    connection = null;
                }
            }
            return retVal;
        }
        /// <summary>
        /// The catalog is forced to master only while the connection string is built, then restored
        /// at once. This keeps the caller's credentials unchanged and avoids connecting to the
        /// database about to be dropped.
        /// </summary>
        public void DeleteDatabase(DBCredentials _dbCredentials, string _databaseName)
        {
            SqlConnection connection = null;
            SqlCommand cmd = null;
            string currentCatalog = null;
            try
            {
                currentCatalog = _dbCredentials.InitialCatalog;
                _dbCredentials.InitialCatalog = "master";
                connection = new SqlConnection(_dbCredentials.GenerateConnectionString(false));
                _dbCredentials.InitialCatalog = currentCatalog;
                connection.Open();
                if (ConnectionState.Open == connection.State)
                {
                    // SINGLE_USER WITH ROLLBACK IMMEDIATE disconnects other sessions and rolls
                    // back their work, because DROP DATABASE fails while the database is in use.
                    // Both statements do nothing for a database that does not exist.
                    cmd = new SqlCommand(string.Format("IF DB_ID({0}) IS NOT NULL ALTER DATABASE {1} SET SINGLE_USER WITH ROLLBACK IMMEDIATE", QuoteLiteral(_databaseName), QuoteName(_databaseName)), connection);
                    cmd.ExecuteNonQuery();
                    cmd = new SqlCommand(string.Format("IF DB_ID({0}) IS NOT NULL DROP DATABASE {1}", QuoteLiteral(_databaseName), QuoteName(_databaseName)), connection);
                    cmd.ExecuteNonQuery();

                }
            }

            catch (Exception lex)
            {
                DoVerboseStep("DeleteDatabase Exception ", lex,
                                InstallationProcessState.Error, InstallationHealthState.Error, true);
                throw lex;
            }
            finally
            {
                if (cmd != null)
                {
                    cmd.Dispose();
                    cmd = null;
                }
                if (connection != null)
                {
                    connection.Close();
                    connection.Dispose();
                    connection = null;
                }
            }
        }
        #endregion

        #region Database helpers methods
        /// <summary>
        /// Returns the index of the first step to run, or -99 when there is none. The steps are
        /// assumed to be ordered by ascending version, as they appear in the control file.
        /// </summary>
        private int GetStartIndex(SqlConnection _connection, List<VersionStep> _versionSteps, bool _isNewDatabase)
        {
            if (_isNewDatabase)
            {

                //Search last Create step for run as new database version install
                for (int i = _versionSteps.Count - 1; i >= 0; i--)
                {
                    // Refers to the step's ScriptType, which is distinct from the types of its
                    // scripts.
                    if (_versionSteps[i].ScriptType == ScriptType.Create)
                        return i;
                }
                return -99;
            }
            else
            {
                // The table name is unqualified, so it resolves against the connection's current
                // database and default schema rather than databaseName and _schema. An empty table
                // gives NULL, and Convert.ToInt32 turns DBNull into 0 only if DBNull converts;
                // otherwise it throws and -99 is returned.
                SqlCommand cmd = new SqlCommand("SELECT Max(Version) FROM TorriraDBVersion", _connection);
                int currentDbVersion;
                try
                {
                    currentDbVersion = Convert.ToInt32(cmd.ExecuteScalar());
                }
                catch (Exception ex)
                {
                    Logger logger = LogManager.GetLogger("TorriraInstaller");
                    logger.Error(ex, ex.Message);
                    return -99;
                }
                // Returns the first step with a higher version. For example, with steps 1, 2, 5
                // and current version 2, the index of step 5 is returned.
                for (int i = 0; i < _versionSteps.Count; i++)
                {
                    VersionStep step = _versionSteps[i];
                    if (currentDbVersion < step.Version)
                        return i;
                }
            }
            return -99;
        }
        /// <summary>
        /// Create a database and a database version table
        /// </summary>
        /// <param name="_connection"> Must be connected to server</param>
        /// <param name="_databaseName"> Name  of the DB that will be created</param>
        /// <param name="_username"> Optional Owner login of the database</param>
        /// <param name="_pword">  username password</param>
        /// <param name="_schema">The schema of the version table</param>
        protected void CreateDatabase(SqlConnection _connection, string _databaseName, string _username, string _pword, string _schema)
        {
            SqlCommand cmd = null;
            Exception ex0 = null;
            try
            {
                string createDBQuery = string.Format("CREATE DATABASE {0}", QuoteName(_databaseName));
                int retry = 0;
                // A second attempt is made after 10 seconds. If that also fails, the first
                // exception is thrown, not the second.
                while (true) //Bug 31139: Error: The permissions to restore the database were denied. Restore process failed
                {
                    try
                    {
                        if (_connection.State != ConnectionState.Open)
                            _connection.Open();

                        cmd = new SqlCommand(createDBQuery, _connection);
                        cmd.ExecuteNonQuery();
                        break;
                    }
                    catch (Exception ex)
                    {
                        Logger logger = LogManager.GetLogger("TorriraInstaller");
                        logger.Error(ex, ex.Message);
                        if (retry == 0)
                        {
                            ex0 = ex;
                            retry++;
                            Thread.Sleep(10000);
                        }
                        else
                            throw ex0;
                    }
                }
                CreateSchema(_connection, _databaseName, _schema);
                CreateDBVersionTable(_connection, _databaseName, _schema);
                // The schema and version table are created right after the database. The owner
                // user is created only for a non-null name other than "sa".
                if (_username != null && _username.Equals("sa",StringComparison.InvariantCultureIgnoreCase) == false)
                {
                    CreateUser(_connection, _databaseName, _username, _pword);
                }
            }
            catch (Exception ex)
            {
                Logger logger = LogManager.GetLogger("TorriraInstaller");
                logger.Error(ex, ex.Message);
                string lerrstr = "Exception in CreateDatabase : " + ex.Message;
                if (cmd != null)
                {
                    lerrstr += " (";
                    lerrstr += cmd.CommandText;
                    lerrstr += ")";
                }
                throw new Exception(lerrstr);
            }
        }



        /// <summary>
        /// Create a user login, a user and give it "db_owner" and "sysadmin" roles on the database
        /// </summary>
        /// <param name="_connection">must be connected</param>
        /// <param name="_databaseName">name of the database</param>
        /// <param name="_username">user to create</param>
        /// <param name="_pword">user password</param>
        protected void CreateUser(SqlConnection _connection, string _databaseName, string _username, string _pword)
        {
            SqlCommand cmd = null;
            try
            {
                // The login is server-level and is created from master. The user is created in the
                // target database, which the later USE statement switches to on the same
                // connection.
                cmd = new SqlCommand("USE Master", _connection);
                cmd.ExecuteNonQuery();

                if (IsLoginExist(_connection, _username) == false)
                {
                    cmd.CommandText = "CREATE LOGIN " + QuoteName(_username) + " WITH PASSWORD = " + QuoteLiteral(_pword) + ",CHECK_EXPIRATION=OFF,CHECK_POLICY=OFF";
                    cmd.ExecuteNonQuery();
                }

                // Adaptation for new SQL 2008
                cmd.CommandText = "USE " + QuoteName(_databaseName);
                cmd.ExecuteNonQuery();
                cmd.CommandText = "CREATE USER " + QuoteName(_username) + " FOR LOGIN " + QuoteName(_username);
                cmd.ExecuteNonQuery();
                cmd.CommandText = "exec sp_addrolemember 'db_owner', " + QuoteLiteral(_username);
                cmd.ExecuteNonQuery();
                cmd.CommandText = "exec sp_addsrvrolemember " + QuoteLiteral(_username) + ",'sysadmin'";
                cmd.ExecuteNonQuery();
                cmd.CommandText = "exec sp_defaultdb " + QuoteLiteral(_username) + " , " + QuoteLiteral(_databaseName);
                cmd.ExecuteNonQuery();

            }
            catch (Exception ex)
            {
                Logger logger = LogManager.GetLogger("TorriraInstaller");
                logger.Error(ex, ex.Message);
                string lerrstr = "Exception in CreateUser : " + ex.Message;
                // The failing statement is appended to the message only when it does not contain a
                // password.
                if (cmd != null && cmd.CommandText.IndexOf("PASSWORD", StringComparison.OrdinalIgnoreCase) < 0)
                {
                    lerrstr += " (";
                    lerrstr += cmd.CommandText;
                    lerrstr += ")";
                }
                throw new Exception(lerrstr);
            }
        }



        /// <summary>
        /// Verify if a SQL user exist 
        /// </summary>
        /// <param name="_connection">must be connected</param>
        /// <param name="_username">The name of the user to verify</param>
        /// <returns>true if the user exist</returns>
        protected bool IsLoginExist(SqlConnection _connection, string _username)
        {
            bool lbExist = false;

            string lSql = "SELECT COUNT(*) FROM syslogins WHERE [name]=@username";

            SqlCommand cmd = new SqlCommand(lSql, _connection);
            cmd.Parameters.AddWithValue("@username", _username ?? "");

            object ret = cmd.ExecuteScalar();
            if (ret != null)
            {
                lbExist = Convert.ToInt32(ret) > 0 ? true : false;
            }

            return lbExist;
        }
        /// <summary>
        /// Test if a database need setup because the system tables does not exist 
        /// </summary>
        /// <param name="_connection">must be connected</param>
        /// <param name="_trans">The pending transaction, or null</param>
        /// <param name="_databaseName">the name of the database to verify</param>
        /// <param name="_schema">The schema of the version table</param>
        /// <returns>true if the database need setup because the system tables does not exist </returns>
        protected bool IsNewDataBase(SqlConnection _connection, SqlTransaction _trans, string _databaseName, string _schema)
        {
            // Verify if this is a new database: table holding the versions does not exist
            StringBuilder query = new StringBuilder();
            // Placeholders: {0} is the database, {1} the bare table name, {2} the schema as a
            // literal, {3} the schema as an identifier. INFORMATION_SCHEMA is read in the
            // connection's current database, not necessarily {0}.
            query.AppendLine("IF exists ( SELECT * FROM INFORMATION_SCHEMA.TABLES  WHERE TABLE_SCHEMA = {2}   AND  TABLE_NAME = '{1}'  )");
            query.AppendLine("BEGIN");
            query.AppendLine("     select count(*) from {0}.{3}.{1}");
            query.AppendLine("END ELSE");
            query.AppendLine("BEGIN");
            query.AppendLine("     select 0");
            query.AppendLine("END");

            string sql = string.Format(query.ToString(), QuoteName(_databaseName), VERSION_TABLE, QuoteLiteral(_schema), QuoteName(_schema));

            SqlCommand cmd;
            if (_trans != null)
                cmd = new SqlCommand(sql, _connection, _trans);
            else
                cmd = new SqlCommand(sql, _connection);
            object ret = cmd.ExecuteScalar();

            // The cast to int works because COUNT(*) and the constant 0 are both int.
            if (ret == null)
                return true;//Torrira 2008 database with schema '[Torrira_System]' return null
            else if ((int)ret == 0)
                return true;

            return false;
        }

        /// <summary>
        /// Test if the database exist
        /// </summary>
        /// <param name="_connection">must be connected</param>
        /// <param name="_databaseName">the name of the database to verify</param>
        /// <returns>true if the database exist</returns>
        protected bool IsDatabaseExist(SqlConnection _connection, string _databaseName)
        {
            try
            {
                // This switches the connection to master as a side effect, and later unqualified
                // commands on the same connection run there.
                SqlCommand cmd = new SqlCommand(string.Format("use master;IF DB_ID({0}) IS NULL SELECT 0 ELSE SELECT 1", QuoteLiteral(_databaseName)), _connection);
                cmd.CommandTimeout = 60;

                object ret = cmd.ExecuteScalar();
                if (ret == null)
                    return false;
                if (DBNull.Value == ret)
                    return false;
                int iRet = 0;
                if (int.TryParse(ret.ToString(), out iRet) == false)
                    throw new Exception("Could not detect presence of TorriraSystem");

                return iRet > 0 ? true : false;
            }
            catch (Exception st)
            {
                Logger logger = LogManager.GetLogger("TorriraInstaller");
                logger.Error(st, st.Message);
                DoVerboseStep("Checking database exception: ", st, InstallationProcessState.Error, InstallationHealthState.Error, true);
                throw st;
            }
        }

        // Bug #21452 - BM15: [Database] Cannot create new voxcosYstem databse when existing SQL users are unassigned.
        // rewrote function to accept database name as parameter instead of "TorriraSystem"

        // Bug #20710 - BM15: [Database] SQLer "IsTorriraDatabaseExist" CheckList entry checks now for SP instead of table....rename!
        protected bool IsTableExist(SqlConnection _connection, string _databaseName, string _tablename, string _schema)
        {
            if (IsDatabaseExist(_connection, _databaseName) == false)
                return false;

            // This leaves the connection using the target database afterwards.
            SqlCommand cmd = new SqlCommand(string.Format("use {0};IF EXISTS(SELECT * FROM INFORMATION_SCHEMA.TABLES WHERE TABLE_SCHEMA = {2}  AND TABLE_NAME = {1}) SELECT 1 ELSE SELECT 0 ", QuoteName(_databaseName), QuoteLiteral(_tablename), QuoteLiteral(_schema)), _connection);
            object ret = cmd.ExecuteScalar();
            if (ret == null || Convert.ToInt32(ret) == 0)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Create the schema in the database when it is not "dbo" and does not exist yet
        /// </summary>
        /// <param name="_connection">must be connected</param>
        /// <param name="_databaseName">The name of the database where the schema must be created</param>
        /// <param name="_schema">The schema to create</param>
        protected void CreateSchema(SqlConnection _connection, string _databaseName, string _schema)
        {
            string createSchemaQuery = "USE {0}; IF NOT EXISTS(SELECT * FROM sys.schemas WHERE name = {1}) BEGIN    EXEC({2}) END ";
            // "dbo" is skipped because it always exists. Other schemas are created through EXEC,
            // since CREATE SCHEMA must be the only statement in its batch.
            if (_schema.Equals("dbo", StringComparison.InvariantCultureIgnoreCase) == false)
            {
                SqlCommand cmd = _connection.CreateCommand();
                cmd.CommandText = string.Format(createSchemaQuery, QuoteName(_databaseName), QuoteLiteral(_schema), QuoteLiteral("CREATE SCHEMA " + QuoteName(_schema)));
                cmd.ExecuteNonQuery();
            }
        }

        /// <summary>
        ///  Create the versioning table TorriraDBVersion
        /// </summary>
        /// <param name="_connection">must be connected</param>
        /// <param name="_databaseName">The name of the database where the table must be create </param>
        /// <param name="_schema">The prefix of the database</param>
        protected void CreateDBVersionTable(SqlConnection _connection, string _databaseName, string _schema)
        {
            // The USE statement and the CREATE TABLE run in one batch. This throws if the table
            // already exists, so callers must call it only when it is absent.
            string tableColumnDefinition = "USE {0};\r\n CREATE TABLE {2}.[{1}] ( [VersionId] int NOT NULL IDENTITY (1, 1),  [Version] int NOT NULL,  [UpgradeDate] datetime NOT NULL,  [Comment] varchar (256) NOT NULL,  CONSTRAINT [PK_TorriraDBVersion] PRIMARY KEY CLUSTERED ([VersionId] ASC)WITH (PAD_INDEX  = OFF, IGNORE_DUP_KEY = OFF) ON [PRIMARY] ) ON [PRIMARY]";
            tableColumnDefinition = string.Format(tableColumnDefinition, QuoteName(_databaseName), VERSION_TABLE, QuoteName(_schema));
            SqlCommand cmd = _connection.CreateCommand();
            cmd.CommandText = tableColumnDefinition;
            cmd.ExecuteNonQuery();
        }

        protected void UpdateDBVersionTable(SqlConnection _connection, SqlTransaction _transaction,
                                                string _databaseName, int _version, string _comments, string _schema)
        {
            // The version is an int formatted into the SQL directly. The comment is passed as a
            // parameter.
            string sql = "INSERT INTO {0}.{2}.TorriraDBVersion ( [Version], [UpgradeDate], [Comment]) VALUES ({1}, GETDATE(), @comment ) ";
            sql = string.Format(sql, QuoteName(_databaseName), _version, QuoteName(_schema));
            SqlCommand cmd;
            if (_transaction != null)
                cmd = new SqlCommand(sql, _connection, _transaction);
            else
                cmd = new SqlCommand(sql, _connection);
            cmd.Parameters.AddWithValue("@comment", _comments ?? "");

            cmd.ExecuteNonQuery();
        }

        /// <summary>
        /// Load or parse errors are logged and swallowed, so a bad or missing control file yields
        /// an empty result. A missing version attribute throws, and an unparsable one yields 0.
        /// Steps stay in file order. Scripts inside a step are numbered with one running counter
        /// across the whole file.
        /// </summary>
        public static UpdateSteps ParseControlFile(string _scriptFolder)
        {
            UpdateSteps retVal = new UpdateSteps();
            try
            {
                XmlDocument xmlDoc = new XmlDocument();
                xmlDoc.Load(_scriptFolder + "\\" + CONTROL_FILE);
                retVal.DatabaseName = "";
                if (xmlDoc.GetElementsByTagName("Name").Count > 0)
                {
                    // Only the first Name element is used. UpdateDatabase later overwrites the
                    // name anyway.
                    retVal.DatabaseName = xmlDoc.GetElementsByTagName("Name")[0].InnerText;
                }

                int scriptExecutionOrder = 0;
                foreach (XmlElement node in xmlDoc.GetElementsByTagName("Step"))
                {
                    int version;
                    int.TryParse(node.Attributes.GetNamedItem("version").InnerText, out version);
                    string comment = "";

                    //Bug #19920 - BM15: [Installer] Setup show finished when error on database script

                    if (node.HasAttribute("comment"))
                    {
                        comment = node.Attributes.GetNamedItem("comment").InnerText;
                    }

                    VersionStep versionStep = new VersionStep(version, comment);
                    retVal.VersionsSteps.Add(versionStep);

                    // GetElementsByTagName also finds nested descendant Script elements, not only
                    // direct children.
                    foreach (XmlNode xmlSubNode in node.GetElementsByTagName("Script"))
                    {
                        ScriptType type;
                        string strTesttype = "";
                        strTesttype = xmlSubNode.Attributes.GetNamedItem("type").InnerText;

                        if (strTesttype.ToLower().Trim() == "create")
                            type = ScriptType.Create;
                        else if (strTesttype.ToLower().Trim() == "update")
                            type = ScriptType.Update;
                        else if (strTesttype.ToLower().Trim() == "always")
                            type = ScriptType.Always;
                        else
                            type = ScriptType.Unknow;

                        string file = xmlSubNode.InnerText;

                        Script script = new Script(version, type, file, scriptExecutionOrder++);
                        versionStep.Scripts.Add(script);
                    }

                    // Bug #5738 - BM08:  Delete and restore the database always need running the create script 
                    // revised the algorithm for script ordering, now since all scripts are stored in a list, the ordering
                    // is dependant on the "ScriptType". We need to sort them so they are executed in the right order.
                    if (versionStep.Scripts.Count > 1)
                        versionStep.Scripts.Sort();  // Sorting uses the IComparable interface implemented in the Script class

                }

                scriptExecutionOrder = 0;
                foreach (XmlElement node in xmlDoc.GetElementsByTagName("MandatoryStep"))
                {
                    ScriptType type = ScriptType.Mandatory;
                    string file = node.InnerText;
                    // 32767 is given as the version of every mandatory script. Ordering among them
                    // then depends on Script.CompareTo.
                    Script script = new Script(32767, type, file, scriptExecutionOrder++);
                    retVal.MandatoryScripts.Add(script);
                }
                retVal.MandatoryScripts.Sort();          // Bug #5738 - BM08:  Delete and restore the database always need running the create script 
            }
            catch (Exception ex)
            {
                Logger logger = LogManager.GetLogger("TorriraInstaller");
                logger.Error(ex, ex.Message);
            }
            return retVal;
        }

        /// <summary>
        /// Verbose a non Public message or an exception in the Installer module (without a GUI form) or in the NLog console 
        /// </summary>
        /// <param name="_text">the message or the Exception .ToString</param>
        /// <param name="_processState">The installation process state</param>
        /// <param name="_healthState">The installation health state</param>
        /// <param name="_isPublic">Whether the message is public</param>
        internal void DoVerboseStep(string _text, InstallationProcessState _processState, InstallationHealthState _healthState, bool _isPublic)
        {
            // When an installer module is present, all messages are passed to it. Otherwise error
            // states go to NLog at Error level and everything else at Trace level.
            if (InstallerModule != null)
            {
                InstallerModule.DoVerboseStep(InstallerModule, _text, _processState, _healthState, _isPublic);
            }
            else if (_processState == InstallationProcessState.Error)
            {
                Logger logger = LogManager.GetLogger("TorriraInstaller");
                logger.Error(_text);
            }
            else
            {
                Logger logger = LogManager.GetLogger("TorriraInstaller");
                logger.Trace(_text);
            }
        }

        /// <summary>
        /// Verbose a non Public Exception message in the Installer module (without a GUI form) or in the NLog console 
        /// </summary>
        /// <param name="_text">the user message that you want to add to the Exception</param>
        /// <param name="_ex">the Exception message</param>
        /// <param name="_processState">The installation process state</param>
        /// <param name="_healthState">The installation health state</param>
        /// <param name="_isPublic">Whether the message is public</param>
        internal void DoVerboseStep(string _text, Exception _ex, InstallationProcessState _processState, InstallationHealthState _healthState, bool _isPublic)
        {
            if (InstallerModule != null)
            {
                InstallerModule.DoVerboseStep(InstallerModule, _text, _ex, _processState, _healthState, _isPublic);
            }
            else if (_processState == InstallationProcessState.Error)
            {
                Logger logger = LogManager.GetLogger("TorriraInstaller");
                // In this overload, only the exception text is logged to NLog and _text is
                // dropped.
                logger.Error(_ex, _ex.Message);
            }
            else
            {
                Logger logger = LogManager.GetLogger("TorriraInstaller");
                logger.Trace(_ex, _ex.Message);
            }
        }

        /// <summary>
        /// Bracket a SQL identifier
        /// </summary>
        private static string QuoteName(string _name)
        {
            // Doubling ']' keeps names that contain a bracket inside the identifier. Null becomes
            // "[]".
            return "[" + (_name ?? "").Replace("]", "]]") + "]";
        }

        /// <summary>
        /// Quote a SQL string literal
        /// </summary>
        private static string QuoteLiteral(string _value)
        {
            // An N prefix makes the literal Unicode, and doubled quotes escape embedded quotes.
            // Null becomes an empty literal.
            return "N'" + (_value ?? "").Replace("'", "''") + "'";
        }

        #endregion

        #region Script execution

        /// <summary>
        /// Execute a Script with the possibility to replace string in the Script
        /// </summary>
        /// <param name="_conn">must be connected</param>
        /// <param name="_transaction">The transaction the script runs in</param>
        /// <param name="_scriptFile">The path of the script file</param>
        /// <param name="_scriptParameters">The Hashtable contains a <string SearchWord>, <string to replace> list for all the SearchWords</param>
        /// <returns>true if the script was executed</returns>
        protected bool ExecuteScript(SqlConnection _conn, SqlTransaction _transaction, string _scriptFile, Hashtable _scriptParameters)
        {
            SqlCommand _cmd = null;
            StreamReader sqlFile = null;
            string _sqlcommandbuilder = string.Empty;
            bool _retValue = false;
            FileInfo objFileInfo = null;
            int iSQLLinesCounter = 1;
            int iLastCommitIndex = 1;

            try
            {

                #region Execute the script
                objFileInfo = new FileInfo(_scriptFile);

                DoVerboseStep(string.Format("Executing script file {0} on {1}.", objFileInfo.Name, _conn.Database),
                              InstallationProcessState.Processing, InstallationHealthState.Good, true);

                // A closed connection executes nothing and returns false.
                if (ConnectionState.Open == _conn.State)
                {
                    sqlFile = new StreamReader(_scriptFile, System.Text.Encoding.UTF8);
                    string commandLine;

                    while ((commandLine = sqlFile.ReadLine()) != null)
                    {
                        // The counter starts at 1 and is incremented before each line is
                        // processed, so it is one ahead of the 1-based line number. Reported line
                        // numbers are shifted by that amount.
                        iSQLLinesCounter++;

                        if (commandLine.Trim().Length <= 0)
                            continue;

                        //Possibility to set default variable that will be replace with a specific values
                        if (_scriptParameters != null) 
                        {
                            commandLine = ParseParametersInScriptLine(commandLine, _scriptParameters);
                        }

                        // Replace tabs so they don't get mixed up in SQL code with end of lines
                        // Bug#1724 - BM05 Orphan users - replace not only at the end of word
                        commandLine = commandLine.Replace('\t', ' ');

                        // Any trimmed line that starts with GO counts as a separator, including
                        // words such as GOTO or GOVERNOR. Whatever follows the first two
                        // characters is carried into the next batch. For example, "GO -- x" leaves
                        // "-- x".
                        if (commandLine.ToUpper().Trim().IndexOf("GO") == 0)
                        {
                            if (!string.IsNullOrEmpty(_sqlcommandbuilder.Trim("\r\n".ToCharArray())))
                            {
                                DoVerboseStep(string.Format("{0} : executing line {1} to {2} on {3}", objFileInfo.Name, iLastCommitIndex, iSQLLinesCounter, _conn.Database),
                                              InstallationProcessState.Processing, InstallationHealthState.Good, true);
                                _cmd = new SqlCommand(_sqlcommandbuilder, _conn, _transaction);
                                // A timeout of 0 lets a batch run without limit.
                                _cmd.CommandTimeout = 0;
                                _cmd.ExecuteNonQuery();
                            }
                            _sqlcommandbuilder = commandLine.Substring(2).TrimEnd();
                            iLastCommitIndex = iSQLLinesCounter;
                        }
                        else
                            _sqlcommandbuilder = _sqlcommandbuilder + commandLine + "\r\n";
                    }

                    // The last batch runs even without a trailing GO.
                    if (!string.IsNullOrEmpty(_sqlcommandbuilder.Trim("\r\n".ToCharArray())))
                    {
                        DoVerboseStep(string.Format("{0} : executing line {1} to {2} on {3}", objFileInfo.Name, iLastCommitIndex, iSQLLinesCounter, _conn.Database),
                                      InstallationProcessState.Processing, InstallationHealthState.Good, true);
                        _cmd = new SqlCommand(_sqlcommandbuilder, _conn, _transaction);
                        _cmd.CommandTimeout = 0;
                        _cmd.ExecuteNonQuery();
                    }
                    _retValue = true;
                }
                DoVerboseStep(string.Format("Script file {0} on {1}: done.", objFileInfo.Name, _conn.Database),
                              InstallationProcessState.Processing, InstallationHealthState.Good, true);
                #endregion

            }
            catch (Exception ex)
            {
                Logger logger = LogManager.GetLogger("TorriraInstaller");
                logger.Error(ex, ex.Message);
                string lerrstr = string.Format("ExecuteScript exception on {0}: {1}", _conn.Database, ex.Message);
                if (objFileInfo != null)
                {
                    lerrstr += string.Format(" in script {0} at line {1}", objFileInfo.Name, iSQLLinesCounter);
                }
                if (_cmd != null)
                {
                    lerrstr += string.Format(" for query {0}", _cmd.CommandText);
                }
                // SQL errors surface as exceptions, never as a false return value.
                throw new Exception(lerrstr, ex);
            }
            finally
            {
                if (sqlFile != null)
                    sqlFile.Close();
                if (_cmd != null)
                    _cmd.Dispose();
            }
            return _retValue;
        }

        /// <summary>
        /// Statically parce a line for a replace, Exemple "#VOXCOKEYPAIR#" with "MyNewKeyPairValue"   
        /// </summary>
        /// <param name="_input">The script line</param>
        /// <param name="_scriptParameters"> HashTaAble<SearchWord,ReplaceWord> contain corespondance words for search and replace operation</param>
        /// <returns>The line with the parameters replaced</returns>
        protected static string ParseParametersInScriptLine(string _input,Hashtable _scriptParameters)
        {
            if (_scriptParameters == null || _input == null)
                return _input;

            // Keys are matched without regard to case, and only the first occurrence of each key
            // on a line is replaced. The result depends on Hashtable enumeration order when values
            // contain other keys.
            foreach (DictionaryEntry para in _scriptParameters) 
            {
                string paraKey= para.Key.ToString().ToUpper();
                int index = _input.ToUpper().IndexOf(paraKey);
                if (index != -1)
                {
                    // A null value removes the key text entirely.
                    _input = _input.Substring(0, index)+ para.Value?.ToString() + _input.Substring(index + paraKey.Length);
                }
            }
            return _input;
        }
        #endregion

        #region Execute framework exe scripts

        /// <summary>
        /// Running SQL creation script for TORRIRA by calling an external .exe
        /// </summary>
        /// <param name="_scriptFolder">The folder holding the Framework sub folder</param>
        /// <param name="_dbCredentials">The system database credentials</param>
        protected void RunFrameWorkScripts(string _scriptFolder, DBCredentials _dbCredentials)
        {
            // The process-wide current directory is changed so the external tool finds its
            // relative files. It is always restored in finally, but other threads see the change
            // while it is in effect.
            string currentPath = System.Environment.CurrentDirectory;
            // Bug #5738 - BM08:  Delete and restore the database always need running the create script 
            string path = _scriptFolder + @"\Framework";
            string Arguments = null;

            try
            {

                if (_dbCredentials == null || string.IsNullOrEmpty(_scriptFolder))
                    throw new Exception("RunFrameWorkScripts : invalid parameters.");

                if (Directory.Exists(path))
                {
                    System.Environment.CurrentDirectory = path;

                    //run .exe to build all the database
                    if (File.Exists("TorriraDBUpgrade.exe"))
                    {
                        DoVerboseStep("Running FrameWork script TorriraDBUpgrade.exe",
                                      InstallationProcessState.Processing, InstallationHealthState.Good, true);
                        // Bug #28014:
                        // Special characters in the passwords (e.g. $ or &) can cause problems when passing these to the SQL database create script.
                        // Special characters have to be "escaped" by using double quotes around them.
                        string theEscapedPassword = _dbCredentials.UserPassword.Replace("\"", "\"\"");
                        Arguments = string.Format("\"TorriraSystem\" \"{0}\" \"{1}\" \"{2}\" Application_Database.xml _ \"Framework upgrade\"", _dbCredentials.GetDataSource(), _dbCredentials.UserName, theEscapedPassword);
                        ProcessBatchFile("TorriraDBUpgrade.exe", Arguments);
                    }
                }

            }
            catch (Exception ex)
            {
                Logger logger = LogManager.GetLogger("TorriraInstaller");
                logger.Error(ex, ex.Message);
                throw;
            }
            finally
            {
                System.Environment.CurrentDirectory = currentPath;
            }
        }


        /// <summary>
        /// Execute a exe file 
        /// </summary>
        /// <param name="_processPath">path of the exe</param>
        /// <param name="_processArguments">argument to pass to the exe</param>
        /// <returns>The result of the Process.ExitCode value</returns>
        private int ProcessBatchFile(string _processPath, string _processArguments)
        {
            Process P = null;
            try
            {
                P = new Process();
                P.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;
                P.StartInfo.FileName = _processPath;
                if (_processArguments != null && _processArguments.Length > 0)
                {
                    P.StartInfo.Arguments = _processArguments;
                }

                // The tool is given five minutes and is killed when it runs longer. A nonzero exit
                // code throws. If Start returns false, reading ExitCode throws as well.
                if (P.Start())
                {
                    //Wait 5 minute for the process to complete, terminate it otherwise
                    if (P.WaitForExit(300000) == false)
                    {
                        P.Kill();
                        throw new Exception("Process timed out.");
                    }
                    else
                    {
                        if (P.ExitCode != 0)
                            throw new Exception(string.Format("Process '{0}' returned {1}.", _processPath, P.ExitCode));
                    }
                }
                return P.ExitCode;
            }
            catch (Exception ex)
            {
                Logger logger = LogManager.GetLogger("TorriraInstaller");
                logger.Error(ex, ex.Message);
                throw new Exception(string.Format("ProcessBatchFile [{0}]: exception {1}", _processPath, ex.Message));
            }
        }

        #endregion


    }
}
