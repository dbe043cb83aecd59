/*
 * Stores ASP.NET session state in SQL Server through stored procedures, plugged in as a custom
 * session state store. The static ConnectionString and SessionInformationProvider must be set
 * before any session call, since their getters throw when unset. Initialize reads the sessionState
 * configuration and takes the forms cookie name as the application name sent with every command. A
 * request's session passes through GetItemExclusive, which locks and reads the row, and then
 * through SetAndReleaseItemExclusive or ReleaseItemExclusive, which write the Base64 items and
 * unlock under the same lock id. CreateUninitializedItem inserts an empty row flagged for
 * initialization. Along the way the session information provider imports extra columns from the
 * read and adds respondent and device parameters to the create, update and release commands.
 */
using System;
using System.Configuration;
using System.Configuration.Provider;
using System.Data.SqlClient;
using System.Web;
using System.Web.Configuration;
using System.Web.Hosting;
using System.Web.Security;
using System.Web.SessionState;
using System.Data;
using System.IO;
using System.Collections.Specialized;
using Torrira.Diagnostic;

namespace Torrira.SurveyEngine.SessionStateManagement
{
    public sealed class SessionStateStoreProvider : SessionStateStoreProviderBase
    {
        /// <summary>
        /// Shared by every provider instance in the process; an empty value counts as unset, and
        /// the ConnectionString getter then throws.
        /// </summary>
        private static string DNUconnectionString = "";
        /// <summary>
        /// Static like the connection string, so whatever sets it serves every request; while it is
        /// null, the SessionInformationProvider getter throws.
        /// </summary>
        private static ISessionInfoProvider sessionProvider = null;

        /// <summary>
        /// Text of every ProviderException thrown here in place of a SQL error; the original
        /// exception is only logged, and only when WriteExceptionsToEventLog is true.
        /// </summary>
        private const string exceptionMessage =
          "An exception occurred. Please contact your administrator.";

        /// <summary>
        /// The sessionState configuration section, loaded by Initialize. ReleaseItemExclusive and
        /// the InitializeItem path of GetSessionStoreItem read its Timeout, so Initialize must run
        /// before them.
        /// </summary>
        private SessionStateSection pConfig = null;
        /// <summary>
        /// Besides logging, this flag decides whether SetAndReleaseItemExclusive,
        /// ReleaseItemExclusive, RemoveItem and CreateUninitializedItem wrap a SqlException in a
        /// ProviderException or rethrow it.
        /// </summary>
        private bool writeExceptionsToEventLog = false;

        private string applicationName = String.Empty;
        /// <summary>
        /// Used only to open the web configuration of the running application.
        /// </summary>
        private string applicationVirtualPath = String.Empty;

        public static string ConnectionString
        {
            get
            {
                // Null and empty both count as not set.
                if (string.IsNullOrEmpty(DNUconnectionString))
                {
                    throw new Exception("ConnectionString was not initialized on SessionStateProvider");
                }
                return SessionStateStoreProvider.DNUconnectionString;
            }
            set { SessionStateStoreProvider.DNUconnectionString = value; }
        }

        public static ISessionInfoProvider SessionInformationProvider
        {
            get
            {
                if (sessionProvider == null)
                {
                    throw new Exception("Session Provider was not initialized on SessionStateProvider");
                }
                return sessionProvider;
            }
            set
            {
                sessionProvider = value;
            }
        }

        /// <summary>
        /// ASP.NET calls this once when it loads the provider from configuration, before any
        /// session method runs.
        /// </summary>
        public override void Initialize(string name, NameValueCollection config)
        {
            //Initialize values from web.config

            if (config == null)
                throw new ArgumentNullException("config");

            // A missing or empty name falls back to a fixed default before the base class sees it.
            if (name == null || name.Length == 0)
                name = "SqlSessionStateStore";

            // Remove comes first because NameValueCollection.Add appends to an existing key
            // instead of replacing its empty value.
            if (String.IsNullOrEmpty(config["description"]))
            {
                config.Remove("description");
                config.Add("description",
                            "Sample Sql Session State Store provider");
            }

            // Initialize the ProviderBase.
            base.Initialize(name, config);

            applicationVirtualPath = HostingEnvironment.ApplicationVirtualPath;
            // Opens the configuration at the application's virtual path so the sessionState
            // section, and with it the session Timeout, can be read.
            System.Configuration.Configuration cfg =
                WebConfigurationManager.OpenWebConfiguration(applicationVirtualPath);
            pConfig = (SessionStateSection)cfg.GetSection("system.web/sessionState");

            // Initialize WriteExceptionsToEventLog
            writeExceptionsToEventLog = false;

            if (config["writeExceptionsToEventLog"] != null)
            {
                // Only the value "true" in any casing turns logging on; any other value, or none,
                // leaves it off.
                if (config["writeExceptionsToEventLog"].ToUpper() == "TRUE")
                    writeExceptionsToEventLog = true;
            }
            // Sessions are grouped by the forms authentication cookie name, not by the virtual
            // path read above.
            this.applicationName = FormsAuthentication.FormsCookieName;
        }

        //
        // SessionStateStoreProviderBase properties.
        //

        public string ApplicationName
        {
            get { return this.applicationName; }
        }

        /// <summary>
        /// Settable at run time, which also switches the SQL error handling described on the field.
        /// </summary>
        public bool WriteExceptionsToEventLog
        {
            get { return writeExceptionsToEventLog; }
            set { writeExceptionsToEventLog = value; }
        }

        //
        // SessionStateStoreProviderBase members.
        //

        public override void Dispose()
        {
        }

        public override bool SetItemExpireCallback(
          SessionStateItemExpireCallback expireCallback)
        {
            // Returning false tells ASP.NET that this store raises no expiration callbacks, so
            // expired sessions end without a notification from here.
            return false;
        }

        /// <summary>
        /// Writes the request's session back and clears its lock. A new or invalidated session goes
        /// through a creation procedure with a full set of parameters. An existing one is updated
        /// or merely released, with expiry, items, lock flag, id, application name and lock id.
        /// </summary>
        public override void SetAndReleaseItemExclusive(
          HttpContext context,
          string id,
          SessionStateStoreData item,
          object lockId,
          bool newItem)
        {
            // Serialized once up front; both branches send this same Base64 string as
            // @SessionItems.
            string serializedItems = Serialize((SessionStateItemCollection)item.Items);
            // Opened only after the command is fully built, and closed in the finally block below.
            SqlConnection conn = new SqlConnection(ConnectionString);
            SqlCommand cmd;
            // InvalidateCurrentSession forces the creation path even for a session id that already
            // has a row.
            if (newItem || SessionInformationProvider.InvalidateCurrentSession)
            {
                // Survey sessions are stored as active sessions. Any other session is stored empty
                // and also gets a new empty respondent session from the information provider.
                if (SessionInformationProvider.IsSurveySession)
                    cmd = CreateNewActiveSessionCreationCommand("VSE_sp_CreateActiveSession", conn, item, serializedItems, id);
                else
                {
                    cmd = CreateNewActiveSessionCreationCommand("VSE_sp_CreateEmptySession", conn, item, serializedItems, id);
                    SessionInformationProvider.CreateNewEmptyRespondentSession(context);
                }
                // Failures while adding the extra parameters are swallowed, and logged only when
                // the flag is on, so the session row is still written, possibly without those
                // parameters.
                try
                {
                    SessionInformationProvider.ExtractItemsForCreateSession(context, (SessionStateItemCollection)item.Items, cmd);
                    SessionInformationProvider.ExtractDeviceItems(context, cmd);
                }
                catch (Exception ex)
                {
                    if (WriteExceptionsToEventLog)
                    {
                        WriteToEventLog(ex, "Unable to extract session items");
                    }
                }
            }
            else
            {
                // Page requests also pass their items to the information provider for the update;
                // other requests only release the row.
                if (SessionInformationProvider.IsPageRequest)
                {
                    cmd = new SqlCommand("VSE_sp_UpdateActiveSession", conn);
                    SessionInformationProvider.ExtractItemsForUpdateSession((SessionStateItemCollection)item.Items,
                            cmd);
                }
                else
                {
                    cmd = new SqlCommand("VSE_sp_ReleaseItemExclusive", conn);
                }
                // The creation branch already set this inside
                // CreateNewActiveSessionCreationCommand; here it covers both update procedures.
                cmd.CommandType = CommandType.StoredProcedure;

                // Expiry is the current UTC time plus the item's timeout in minutes, e.g. a 20
                // minute timeout at 10:00 UTC gives 10:20 UTC.
                cmd.Parameters.Add(
                  "@Expires", SqlDbType.DateTime).Value =
                    DateTime.Now.ToUniversalTime().AddMinutes((Double)item.Timeout);
                // The parameter size is the string's own length, so long session payloads are not
                // cut to a fixed size.
                cmd.Parameters.Add(
                  "@SessionItems", SqlDbType.NVarChar, serializedItems.Length).Value = serializedItems;
                cmd.Parameters.Add(
                  "@Locked", SqlDbType.Bit).Value = false;
                cmd.Parameters.Add(
                  "@SessionId", SqlDbType.NVarChar, 80).Value = id;
                cmd.Parameters.Add(
                  "@ApplicationName", SqlDbType.NVarChar, 255).Value = ApplicationName;
                // The lock id handed out by GetItemExclusive for this request.
                cmd.Parameters.Add("@LockId", SqlDbType.Int).Value = lockId;
            }

            try
            {
                conn.Open();

                cmd.ExecuteNonQuery();
            }
            catch (SqlException e)
            {
                // Unlike GetSessionStoreItem, a SqlException is wrapped only when logging is on;
                // otherwise it is rethrown.
                if (WriteExceptionsToEventLog)
                {
                    WriteToEventLog(e, "SetAndReleaseItemExclusive");

                    throw new ProviderException(exceptionMessage);
                }
                else
                {
                    throw e;
                }
            }
            finally
            {
                // Runs even when Open failed; closing a connection that never opened does nothing.
                conn.Close();
            }
        }

        /// <summary>
        /// Builds the parameters both creation procedures share: created, expiry and lock dates
        /// from the current UTC time, lock id 0 and unlocked. Flags is 0, which is
        /// SessionStateActions.None, so the stored items are used as they are on the next read.
        /// </summary>
        private SqlCommand CreateNewActiveSessionCreationCommand(string _storedProcName, SqlConnection _conn, SessionStateStoreData _item, string _sessItems, string _sessionId)
        {
            SqlCommand cmd = new SqlCommand(_storedProcName, _conn);
            cmd.CommandType = CommandType.StoredProcedure;

            cmd.Parameters.Add(
                  "@SessionId", SqlDbType.NVarChar, 80).Value = _sessionId;
            cmd.Parameters.Add(
                  "@ApplicationName", SqlDbType.NVarChar, 255).Value = ApplicationName;
            cmd.Parameters.Add(
              "@Created", SqlDbType.DateTime).Value =
                DateTime.Now.ToUniversalTime();
            cmd.Parameters.Add(
              "@Expires", SqlDbType.DateTime).Value =
                DateTime.Now.ToUniversalTime().AddMinutes((Double)_item.Timeout);
            cmd.Parameters.Add(
              "@LockDate", SqlDbType.DateTime).Value =
                DateTime.Now.ToUniversalTime();
            cmd.Parameters.Add(
              "@LockId", SqlDbType.Int).Value = 0;
            cmd.Parameters.Add(
              "@Timeout", SqlDbType.Int).Value = _item.Timeout;
            cmd.Parameters.Add(
              "@Locked", SqlDbType.Bit).Value = false;
            cmd.Parameters.Add(
              "@SessionItems", SqlDbType.NVarChar, _sessItems.Length).Value = _sessItems;
            cmd.Parameters.Add(
              "@Flags", SqlDbType.Int).Value = 0;
            return cmd;
        }

        // GetItem retrieves the current session item information. The 
        // information includes the session item, if it is locked, and 
        // the lockId.
        public override SessionStateStoreData GetItem(
          HttpContext context,
          string id,
          out bool locked,
          out TimeSpan lockAge,
          out object lockId,
          out SessionStateActions actionFlags)
        {
            // Reads without locking; the returned lock id comes from the stored row and is not
            // changed.
            return GetSessionStoreItem(false, context, id, out locked,
              out lockAge, out lockId, out actionFlags);
        }

        // GetItemExclusive retrieves the current session item information. The 
        // information includes the session item, if it is locked, and 
        // the lockId.
        // If the URI is not Read-Only the system updates the locking.
        public override SessionStateStoreData GetItemExclusive(
          HttpContext context,
          string id,
          out bool locked,
          out TimeSpan lockAge,
          out object lockId,
          out SessionStateActions actionFlags)
        {
            // Tries to lock the row first, then reads it; on success the lock id is incremented
            // and written back.
            return GetSessionStoreItem(true, context, id, out locked,
              out lockAge, out lockId, out actionFlags);
        }

        // GetSessionStoreItem is called by both the GetItem and 
        // GetItemExclusive methods. GetSessionStoreItem retrieves the 
        // session data from the data source. If the lockRecord parameter
        // is true (in the case of GetItemExclusive), then GetSessionStoreItem
        // locks the record and sets a new LockId and LockDate.
        private SessionStateStoreData GetSessionStoreItem(
           bool lockRecord,
           HttpContext context,
           string id,
           out bool locked,
           out TimeSpan lockAge,
           out object lockId,
           out SessionStateActions actionFlags)
        {
            SqlConnection conn = null;
            SqlDataReader reader = null;
            SessionStateStoreData item = null;
            // Stays empty unless a row is read.
            string serializedItems = "";
            bool foundRecord = false;
            int timeout = 0;

            // Initial values for return value and out parameters.
            lockAge = TimeSpan.Zero;
            lockId = null;
            locked = false;
            // 0 is SessionStateActions.None.
            actionFlags = 0;

            //Get connection.
            conn = new SqlConnection(ConnectionString);

            try
            {
                conn.Open();

                // The lock attempt runs before the read, so locked reflects this request's own
                // attempt when the row is selected.
                if (lockRecord)
                {
                    //lock record.
                    SqlCommand lockCmd = new SqlCommand("VSE_sp_GetExclusiveLockOnSession", conn);

                    lockCmd.CommandType = CommandType.StoredProcedure;

                    // The lock date and expiry are both sent as the current UTC time; how the
                    // procedure uses them is decided in the database.
                    lockCmd.Parameters.Add("@LockDate", SqlDbType.DateTime).Value = DateTime.Now.ToUniversalTime();
                    lockCmd.Parameters.Add(
                      "@SessionId", SqlDbType.NVarChar, 80).Value = id;
                    lockCmd.Parameters.Add(
                      "@ApplicationName", SqlDbType.NVarChar, 255).Value = ApplicationName;
                    lockCmd.Parameters.Add(
                                      "@Expires", SqlDbType.DateTime).Value = DateTime.Now.ToUniversalTime();

                    if (lockCmd.ExecuteNonQuery() == 0)
                    {
                        //No record was updated because the record was locked or not found.
                        locked = true;
                    }
                    else
                    {
                        //The record was updated.
                        locked = false;
                    }
                }

                //Retrieve current data from data source.
                SqlCommand cmd = new SqlCommand("VSE_sp_SelectActiveSession", conn);

                cmd.CommandType = CommandType.StoredProcedure;

                cmd.Parameters.Add(
                  "@SessionId", SqlDbType.NVarChar, 80).Value = id;
                cmd.Parameters.Add(
                  "@ApplicationName", SqlDbType.NVarChar, 255).Value = ApplicationName;

                // SingleRow returns at most one row, so the loop body runs once or not at all.
                reader = cmd.ExecuteReader(CommandBehavior.SingleRow);
                while (reader.Read())
                {
                    // Columns are read by position: expiry, serialized items, lock id, lock date,
                    // action flags and timeout, in that order; further columns are left to Import.
                    DateTime expires = reader.GetDateTime(0);
                    // An expired row is still read in full, but foundRecord stays false, so no
                    // item is returned for it.
                    if (expires < DateTime.Now.ToUniversalTime())
                    {
                        //The record was expired who really cares 
                        locked = false;
                    }
                    else
                    {
                        foundRecord = true;
                    }
                    serializedItems = reader.GetString(1);
                    lockId = reader.GetInt32(2);
                    // Lock age is the current time minus the stored lock date, e.g. a lock taken
                    // at 10:00:00 and read at 10:00:30 gives 30 seconds.
                    lockAge = DateTime.Now.ToUniversalTime().Subtract(reader.GetDateTime(3));
                    actionFlags = (SessionStateActions)reader.GetInt32(4);
                    timeout = reader.GetInt32(5);

                    //get info from reader to save only once extracting basic info on the 
                    //Session retrieval
                    SessionInformationProvider.Import(context, reader);
                }
                reader.Close();


                // With no current row the session is reported unlocked, whatever the lock attempt
                // said, and the returned item stays null.
                if (!foundRecord)
                    locked = false;


                // If the record was found and you obtained a lock, then set 
                // the lockId, clear the actionFlags,
                // and create the item that is returned.
                if (foundRecord && !locked)
                {
                    // Only an exclusive read bumps the lock id, e.g. a stored 4 becomes 5. The new
                    // value goes back to ASP.NET through lockId and is what the write, release and
                    // remove calls later send.
                    if (lockRecord)
                    {
                        lockId = (int)lockId + 1;

                        // Writes the incremented lock id back to the row for this session and
                        // application.
                        SqlCommand cmd1 = new SqlCommand("VSE_sp_UpdateSessionLockIdAndResetFlag", conn);

                        cmd1.CommandType = CommandType.StoredProcedure;

                        cmd1.Parameters.Add("@LockId", SqlDbType.Int).Value = lockId;
                        cmd1.Parameters.Add(
                          "@SessionId", SqlDbType.NVarChar, 80).Value = id;
                        cmd1.Parameters.Add(
                          "@ApplicationName", SqlDbType.NVarChar, 255).Value = ApplicationName;

                        cmd1.ExecuteNonQuery();
                    }

                    // Flag 1 is written by CreateUninitializedItem. Such a row holds no items, so
                    // a fresh store with the configured session timeout is built instead of
                    // deserializing.
                    if (actionFlags == SessionStateActions.InitializeItem)
                    {
                        item = CreateNewStoreData(context, (int)pConfig.Timeout.TotalMinutes);
                    }
                    else
                    {
                        // Otherwise the stored items are restored with the timeout kept in the
                        // row.
                        item = Deserialize(context, serializedItems, timeout);
                    }
                }

                

            }
            catch (Exception e)
            {
                // Any exception is logged when the flag is on; a SqlException then becomes a
                // ProviderException, and anything else is rethrown.
                if (WriteExceptionsToEventLog)
                {
                    WriteToEventLog(e, "GetSessionStoreItem");
                }
                if (e is SqlException)
                {
                    throw new ProviderException(exceptionMessage);
                }
                else
                {
                    throw e;
                }
            }
            finally
            {
                // The reader may still be open if an exception came mid-read; closing it again
                // after the normal Close is harmless.
                if (reader != null) { reader.Close(); }
                conn.Close();
            }

            // Null when the row is missing, expired or locked by another request.
            return item;
        }

        // Serialize is called by the SetAndReleaseItemExclusive method to 
        // convert the SessionStateItemCollection into a Base64 string to    
        // be stored in an Sql Server Database.
        private string Serialize(SessionStateItemCollection items)
        {
            // A null collection writes nothing, so the result is the empty Base64 string, the same
            // empty value CreateUninitializedItem stores.
            MemoryStream ms = new MemoryStream();
            BinaryWriter writer = new BinaryWriter(ms);

            if (items != null)
                items.Serialize(writer);

            // Closing the writer flushes it into the stream; ToArray still works on the closed
            // MemoryStream.
            writer.Close();

            return Convert.ToBase64String(ms.ToArray());
        }

        // Deserialize is called by the GetSessionStoreItem method to 
        // convert the Base64 string stored in the Sql Server Database 
        // back into a SessionStateItemCollection.
        private SessionStateStoreData Deserialize(HttpContext context,
          string serializedItems, int timeout)
        {
            // An empty string decodes to zero bytes, and the length check below then leaves an
            // empty collection.
            MemoryStream ms =
              new MemoryStream(Convert.FromBase64String(serializedItems));

            SessionStateItemCollection sessionItems =
              new SessionStateItemCollection();

            if (ms.Length > 0)
            {
                BinaryReader reader = new BinaryReader(ms);
                sessionItems = SessionStateItemCollection.Deserialize(reader);
            }

            // Static objects come from the application, not from the stored row.
            return new SessionStateStoreData(sessionItems,
              SessionStateUtility.GetSessionStaticObjects(context), timeout);
        }

        // ReleaseItemExclusive is called by the ISessionStateModule_ReleaseRequestState
        // method of the SessionStateModule class for every request.
        // Sets the item expiration date and sets the locked flag to 0. 
        public override void ReleaseItemExclusive(
          HttpContext context,
          string id,
          object lockId)
        {
            // Unlocks the row and moves its expiry forward by the configured session timeout, not
            // the item's own timeout, sending device parameters along when they can be extracted.
            SqlConnection conn = new SqlConnection(ConnectionString);

            SqlCommand cmd =
              new SqlCommand("VSE_sp_SessionReleaseItemExclusive", conn);

            cmd.CommandType = CommandType.StoredProcedure;

            cmd.Parameters.Add(
              "@Expires", SqlDbType.DateTime).Value =
                DateTime.Now.ToUniversalTime().AddMinutes(
                (Double)this.pConfig.Timeout.TotalMinutes);
            cmd.Parameters.Add(
              "@SessionId", SqlDbType.NVarChar, 80).Value = id;
            cmd.Parameters.Add(
              "@ApplicationName", SqlDbType.NVarChar, 255).Value = ApplicationName;
            cmd.Parameters.Add(
              "@LockId", SqlDbType.Int).Value = lockId;

            try
            {
                // Failures here are only logged, so the release still runs.
                SessionInformationProvider.ExtractDeviceItems(context, cmd);
            }
            catch (Exception ex)
            {
                if (WriteExceptionsToEventLog)
                {
                    WriteToEventLog(ex, "Unable to extract session items");
                }
            }

            try
            {
                conn.Open();
                        
                cmd.ExecuteNonQuery();
            }
            catch (SqlException e)
            {
                if (WriteExceptionsToEventLog)
                {
                    WriteToEventLog(e, "ReleaseItemExclusive");

                    throw new ProviderException(exceptionMessage);
                }
                else
                {
                    throw e;
                }
            }
            finally
            {
                conn.Close();
            }
        }

        // RemoveItem is called by the ISessionStateModule_EndRequest method  
        // of the SessionStateModule class.
        // Removes the current session item from the data source if it has 
        // not been unlocked by another request.
        public override void RemoveItem(
          HttpContext context,
          string id,
          object lockId,
          SessionStateStoreData item)
        {
            // Deletes the session row identified by id, application name and the lock id of the
            // current request.
            SqlConnection conn = new SqlConnection(ConnectionString);
            SqlCommand cmd =
              new SqlCommand("VSE_sp_SessionRemoveItem", conn);

            cmd.CommandType = CommandType.StoredProcedure;

            cmd.Parameters.Add(
              "@SessionId", SqlDbType.NVarChar, 80).Value = id;
            cmd.Parameters.Add(
              "@ApplicationName", SqlDbType.NVarChar, 255).Value = ApplicationName;
            cmd.Parameters.Add(
              "@LockId", SqlDbType.Int).Value = lockId;

            try
            {
                conn.Open();

                cmd.ExecuteNonQuery();
            }
            catch (SqlException e)
            {
                if (WriteExceptionsToEventLog)
                {
                    WriteToEventLog(e, "RemoveItem");

                    throw new ProviderException(exceptionMessage);
                }
                else
                {
                    throw e;
                }
            }
            finally
            {
                conn.Close();
            }
        }

        // The CreateUninitializedItem creates a new SessionStateStoreData object.
        // This method is called from the ISessionStateModule_PreAcquireRequestState
        // method of the SessionStateModule class when the session is new.
        // CreateUninitializedItem adds a new session to the data source.
        public override void CreateUninitializedItem(
          HttpContext context,
          string id,
          int timeout)
        {
            // Inserts the row for a new session with empty items, unlocked, lock id 0 and the
            // item's timeout.
            SqlConnection conn = new SqlConnection(ConnectionString);

            SqlCommand cmd =
              new SqlCommand("VSE_sp_CreateUninitializedItemOrReuseSession", conn);
            cmd.CommandType = CommandType.StoredProcedure;

            cmd.Parameters.Add(
              "@SessionId", SqlDbType.NVarChar, 80).Value = id;
            cmd.Parameters.Add(
              "@ApplicationName", SqlDbType.NVarChar, 255).Value = ApplicationName;
            cmd.Parameters.Add(
              "@Created", SqlDbType.DateTime).Value =
                DateTime.Now.ToUniversalTime();
            cmd.Parameters.Add(
              "@Expires", SqlDbType.DateTime).Value =
                DateTime.Now.ToUniversalTime().AddMinutes((Double)timeout);
            cmd.Parameters.Add(
              "@LockDate", SqlDbType.DateTime).Value =
                DateTime.Now.ToUniversalTime();
            cmd.Parameters.Add(
              "@LockId", SqlDbType.Int).Value = 0;
            cmd.Parameters.Add(
              "@Timeout", SqlDbType.Int).Value = timeout;
            cmd.Parameters.Add(
              "@Locked", SqlDbType.Bit).Value = false;
            cmd.Parameters.Add(
              "@SessionItems", SqlDbType.NVarChar, "".Length).Value = "";
            // 1 is SessionStateActions.InitializeItem, so the next read builds fresh session data
            // instead of deserializing the empty items.
            cmd.Parameters.Add(
              "@Flags", SqlDbType.Int).Value = 1;

            // The respondent session is created before device parameters are added and before the
            // row is written.
            SessionInformationProvider.CreateNewEmptyRespondentSession(context);

            try
            {
                SessionInformationProvider.ExtractDeviceItems(context, cmd);
            }
            catch (Exception ex)
            {
                if (WriteExceptionsToEventLog)
                {
                    WriteToEventLog(ex, "Unable to extract session items");
                }
            }

            try
            {
                conn.Open();
                                
                cmd.ExecuteNonQuery();
            }
            catch (SqlException e)
            {
                if (WriteExceptionsToEventLog)
                {
                    WriteToEventLog(e, "CreateUninitializedItem");

                    throw new ProviderException(exceptionMessage);
                }
                else
                {
                    throw e;
                }
            }
            finally
            {
                conn.Close();
            }
        }

        // CreateNewStoreData is used by the ISessionStateModule_AcquireRequestState
        // method to create a new SessionStateStoreData for the current request.
        public override SessionStateStoreData CreateNewStoreData(
          HttpContext context, int timeout)
        {
            // Also reached from GetSessionStoreItem for rows flagged InitializeItem, so a new
            // empty respondent session is created there too.
            SessionInformationProvider.CreateNewEmptyRespondentSession(context);

            return new SessionStateStoreData(new SessionStateItemCollection(),
              SessionStateUtility.GetSessionStaticObjects(context),
              timeout);
        }

        // The following methods are not implemented.
        public override void ResetItemTimeout(
          HttpContext context,
          string id)
        {
        }

        public override void InitializeRequest(HttpContext context)
        {
        }

        public override void EndRequest(HttpContext context)
        {
        }

        //
        // Private helper methods
        //


        // WriteToEventLog writes a description of the exception and the action 
        // to the event log.
        private void WriteToEventLog(Exception e, string action)
        {
            // Logs through Logger.Error with the action name and message; callers check
            // WriteExceptionsToEventLog before calling.
            Logger.Error(e, "Action: {0}. Error: {1}", action, e.Message);
        }
    }
}
