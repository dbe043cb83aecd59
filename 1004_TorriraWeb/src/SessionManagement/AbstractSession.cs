/*
 * Stores session values either in the ASP.NET session or, for DataSet, DataTable and DataRow
 * values, as XML rows in a SQL Sessions table. Add, Get and Remove pick the store per key: when
 * ForcePersistDataProcess is on, a data object is written through PersistObject, and a marker
 * entry "<key>-Persistant" = "Y" in the ASP.NET session records that the key lives in the
 * database. Later Get and Remove calls check that marker to choose the store. When the database is
 * unavailable or an insert fails, values fall back to the memory session. Subclasses supply Scope,
 * Module and RemoveAll.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Data;
using System.Data.SqlClient;
using System.Web.Configuration;


namespace Torrira.Web.SessionManagement
{
    /// <summary>
    /// Type of object supported by the session
    /// </summary>
    public enum ObjectType
    {
        /// <summary>
        /// These numeric values are written as smallint into the ObjectType column, so renumbering
        /// them changes the meaning of rows already stored.
        /// </summary>
        Memory = 0,
        DataSet = 1,
        DataTable = 2,
        DataRow = 3
    }

    /// <summary>
    /// Scope of the session
    /// </summary>
    public enum ScopeSession
    {
        /// <summary>
        /// Written as smallint into the Scope column of persisted rows.
        /// </summary>
        User = 1,
        Module = 2,
        Page = 3
    }

    /// <summary>
    /// Abstract class for sessions
    /// </summary>
    [Serializable]
    public abstract class AbstractSession
    {
        #region Properties
        /// <summary>
        /// Instance flag, so each session object has its own setting. SessionManager's setter
        /// applies one value to both the module session and the user session.
        /// </summary>
        public bool ForcePersistDataProcess = false;

        /// <summary>
        /// When true, every Remove ends with a full GC.Collect through GarbageCollect.
        /// </summary>
        public bool ForceGarbageCollectAfterSessionRemove = false;

        public abstract ScopeSession Scope { get; }
        public abstract string Module { get; set; }

        /// <summary>
        /// Counts every entry in the whole ASP.NET session, including other scopes' values and the
        /// "-Persistant" marker entries, not just this object's keys.
        /// </summary>
        public int Count
        {
            get
            {
                return HttpContext.Current.Session.Count;
            }
        }

        public string SessionID
        {
            get
            {
                return HttpContext.Current.Session.SessionID;
            }
        }

        /// <summary>
        /// Routes through Add and Get, so the persistence rules apply to indexer access as well.
        /// </summary>
        public object this[string key]
        {
            get
            {
                return Get(key);
            }
            set
            {
                Add(key, value);
            }
        }

        /// <summary>
        /// Reads and writes the ASP.NET session slot by position directly, bypassing the
        /// persistence markers and any database copy.
        /// </summary>
        public object this[int index]
        {
            get
            {
                return HttpContext.Current.Session[index];
            }
            set
            {
                HttpContext.Current.Session[index] = value;
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Add an element in the session
        /// </summary>
        /// <param name="key">key of the element</param>
        /// <param name="value">value of the element</param>
        public void Add(string key, object value)
        {
            // The markers are only set or honoured while this flag is on. With it off, every
            // value, data objects included, goes straight into the memory session.
            if (ForcePersistDataProcess == true)
            {
                // Only DataSet, DataTable and DataRow values are candidates for the database.
                // Anything else, including null, is handled as a memory value.
                if (GetType(value) != ObjectType.Memory)
                {
                    // A key already marked as persisted is rewritten with an UPDATE rather than a
                    // second INSERT.
                    if (IsPersistant(key) == true)
                    {
                        PersistObject.Update(key, Scope, Module, value);
                    }
                    else
                    {
                        bool ret = PersistObject.Add(key, Scope, Module, value);
                        if (ret == true)
                        {
                            // The marker is set only after a successful insert, and the value is
                            // not also placed in Session[key]. Get therefore reads this key from
                            // the database from now on.
                            HttpContext.Current.Session[GetPersistantStateString(key)] = "Y";
                        }
                        else
                        {
                            //if persist process failed, we used memory session
                            HttpContext.Current.Session[key] = value;
                        }
                    }
                }
                else
                {
                    // Replacing a persisted key with a plain value clears its marker. Without
                    // this, Get would keep returning the old database copy instead of the new
                    // memory value.
                    HttpContext.Current.Session[key] = value;
                    HttpContext.Current.Session.Remove(GetPersistantStateString(key));
                }
            }
            else
            {
                HttpContext.Current.Session[key] = value;
            }
        }

        /// <summary>
        /// Return a value in the session
        /// </summary>
        /// <param name="key">key of the element</param>
        /// <returns>return the value of the key, if the key don't exist, return null</returns>
        public object Get(string key)
        {
            object ret = null;

            // Values stored in the database are not in Session[key]. Reading them with this flag
            // turned off therefore returns null.
            if (ForcePersistDataProcess == true)
            {
                if (IsPersistant(key) == true)
                {
                    // Always yields a DataSet rebuilt from XML, even if a DataTable or DataRow was
                    // stored, or null when the row is missing or the read fails.
                    ret = PersistObject.Get(key);
                }
                else
                {
                    ret = HttpContext.Current.Session[key];
                }
            }
            else
            {
                ret = HttpContext.Current.Session[key];
            }

            return ret;
        }

        /// <summary>
        /// Remove an element from the session
        /// </summary>
        /// <param name="key">key of the element</param>
        public void Remove(string key)
        {
            // Removing a persisted key deletes the database row and its marker. The memory slot is
            // left alone because the value was never placed there.
            if (ForcePersistDataProcess == true)
            {
                if (IsPersistant(key) == true)
                {
                    PersistObject.Remove(key);
                    HttpContext.Current.Session.Remove(GetPersistantStateString(key));
                }
                else
                {
                    HttpContext.Current.Session.Remove(key);
                }
            }
            else
            {
                HttpContext.Current.Session.Remove(key);
            }

            // Runs after either branch, so the optional forced collection follows every removal.
            GarbageCollect();
        }

        /// <summary>
        /// Clear the session
        /// </summary>
        public void Clear()
        {
            // Empties the entire ASP.NET session, including other scopes' values and all markers.
            // Database rows are not deleted here.
            HttpContext.Current.Session.Clear();
        }

        /// <summary>
        /// Remove all element from the session
        /// </summary>
        public abstract void RemoveAll();

        public void Abandon()
        {
            HttpContext.Current.Session.Abandon();
        }
        #endregion

        #region Private method
        /// <summary>
        /// Return a specific state string this session
        /// </summary>
        /// <param name="key">key of the element</param>
        /// <returns>return a string</returns>
        protected string GetPersistantStateString(string key)
        {
            // For example, key "orders" gives "orders-Persistant", which shares the session
            // namespace with ordinary keys.
            return key + "-Persistant";
        }


        /// <summary>
        /// Determine if the element can be persist or not
        /// </summary>
        /// <param name="key">key of the element</param>
        /// <returns>true or false</returns>
        protected bool IsPersistant(string key)
        {
            object ret = HttpContext.Current.Session[GetPersistantStateString(key)];
            // The marker entry must hold a string, because the cast runs before the comparison.
            // Only the exact value "Y" counts as persisted.
            if (ret != null && ((string)ret).Equals("Y"))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Force the garbage collector
        /// </summary>
        protected void GarbageCollect()
        {
            if (ForceGarbageCollectAfterSessionRemove == true)
            {
                GC.Collect();
            }
        }

        #endregion

        #region Static method private
        /// <summary>
        /// Checks run from most to least specific. A null value fails every "is" test and is
        /// classed as Memory.
        /// </summary>
        private static ObjectType GetType(object value)
        {
            if (value is DataSet)
            {
                return ObjectType.DataSet;
            }
            else if (value is DataTable)
            {
                return ObjectType.DataTable;
            }
            else if (value is DataRow)
            {
                return ObjectType.DataRow;
            }
            else
            {
                return ObjectType.Memory;
            }
        }
        #endregion

        /// <summary>
        /// Every method reads the "SessionManagerConnection" connection string and creates its own
        /// SqlConnection. Rows are keyed by the current ASP.NET SessionID together with the
        /// caller's key. Each method first checks SessionManager.SessionManagerDatabaseExists,
        /// which probes or creates the table once per session, and all database errors are caught
        /// inside.
        /// </summary>
        protected static class PersistObject
        {
            #region Methods
            public static bool Add(string key, ScopeSession scope, string module, object value)
            {
                bool ret;
                // When the table could not be confirmed or created, the method reports failure
                // immediately, and AbstractSession.Add then keeps the value in memory.
                if (SessionManager.SessionManagerDatabaseExists)
                {
                    try
                    {
                        string connString = WebConfigurationManager.ConnectionStrings["SessionManagerConnection"].ConnectionString;

                        SqlConnection conn = new SqlConnection(connString);
                        ObjectType type = AbstractSession.GetType(value);
                        if (type == ObjectType.Memory)
                        {
                            // This exception is caught below and becomes a false return.
                            throw new InvalidOperationException("This type of object isn't persistant");
                        }

                        DataSet data = Convert(value);
                        if (data != null)
                        {
                            // GetXml writes the data of every table in the DataSet without a
                            // schema. Because a DataTable or DataRow is converted to its owning
                            // DataSet, persisting a single row stores all rows of all tables in
                            // that set.
                            string xml = data.GetXml();
                            // The Scope and ObjectType enums go in as their integer values. A key
                            // longer than the column size defined in SessionManagerDatabase makes
                            // the insert fail, and the caller falls back to memory.
                            SqlCommand sql = new SqlCommand("INSERT INTO Sessions(SessionID, Scope, Module, ObjectType, KeySession, Value) Values(@SessionID, @Scope, @Module, @ObjectType, @KeySession, @Value)", conn);

                            SqlParameter cmdSessionID = new SqlParameter("@SessionID", System.Data.SqlDbType.NVarChar);
                            cmdSessionID.Value = HttpContext.Current.Session.SessionID;
                            sql.Parameters.Add(cmdSessionID);

                            SqlParameter cmdScope = new SqlParameter("@Scope", System.Data.SqlDbType.SmallInt);
                            cmdScope.Value = (int)scope;
                            sql.Parameters.Add(cmdScope);

                            SqlParameter cmdModule = new SqlParameter("@Module", System.Data.SqlDbType.NVarChar);
                            cmdModule.Value = module;
                            sql.Parameters.Add(cmdModule);

                            SqlParameter cmdObjectType = new SqlParameter("@ObjectType", System.Data.SqlDbType.SmallInt);
                            cmdObjectType.Value = (int)type;
                            sql.Parameters.Add(cmdObjectType);

                            SqlParameter cmdKeySession = new SqlParameter("@KeySession", System.Data.SqlDbType.NVarChar);
                            cmdKeySession.Value = key;
                            sql.Parameters.Add(cmdKeySession);

                            SqlParameter cmdValue = new SqlParameter("@Value", System.Data.SqlDbType.Xml);
                            cmdValue.Value = xml;
                            sql.Parameters.Add(cmdValue);

                            conn.Open();
                            sql.ExecuteNonQuery();
                        }

                        ret = true;
                    }
                    catch (Exception)
                    {
                        ret = false;
                    }
                }
                else
                {
                    return false;
                }

                return ret;
            }

            public static bool Update(string key, ScopeSession scope, string module, object value)
            {
                bool ret;
                if (SessionManager.SessionManagerDatabaseExists)
                {
                    try
                    {
                        string connString = WebConfigurationManager.ConnectionStrings["SessionManagerConnection"].ConnectionString;

                        SqlConnection conn = new SqlConnection(connString);
                        ObjectType type = AbstractSession.GetType(value);
                        if (type == ObjectType.Memory)
                        {
                            throw new InvalidOperationException("This type of object isn't persistant");
                        }

                        DataSet data = Convert(value);
                        if (data != null)
                        {
                            string xml = data.GetXml();
                            // Matches on SessionID, Module and key. Scope, ObjectType and the XML
                            // value are overwritten in place.
                            SqlCommand sql = new SqlCommand("UPDATE Sessions SET Scope=@Scope, ObjectType=@ObjectType, Value=@Value WHERE SessionID=@SessionID AND Module=@Module AND KeySession=@KeySession", conn);

                            SqlParameter cmdSessionID = new SqlParameter("@SessionID", System.Data.SqlDbType.NVarChar);
                            cmdSessionID.Value = HttpContext.Current.Session.SessionID;
                            sql.Parameters.Add(cmdSessionID);

                            SqlParameter cmdScope = new SqlParameter("@Scope", System.Data.SqlDbType.SmallInt);
                            cmdScope.Value = (int)scope;
                            sql.Parameters.Add(cmdScope);

                            SqlParameter cmdModule = new SqlParameter("@Module", System.Data.SqlDbType.NVarChar);
                            cmdModule.Value = module;
                            sql.Parameters.Add(cmdModule);

                            SqlParameter cmdObjectType = new SqlParameter("@ObjectType", System.Data.SqlDbType.SmallInt);
                            cmdObjectType.Value = (int)type;
                            sql.Parameters.Add(cmdObjectType);

                            SqlParameter cmdKeySession = new SqlParameter("@KeySession", System.Data.SqlDbType.NVarChar);
                            cmdKeySession.Value = key;
                            sql.Parameters.Add(cmdKeySession);

                            SqlParameter cmdValue = new SqlParameter("@Value", System.Data.SqlDbType.Xml);
                            cmdValue.Value = xml;
                            sql.Parameters.Add(cmdValue);

                            conn.Open();
                            sql.ExecuteNonQuery();
                        }

                        ret = true;
                    }
                    catch (Exception)
                    {
                        ret = false;
                    }
                }
                else
                {
                    return false;
                }

                return ret;
            }

            public static DataSet Get(string key)
            {
                if (SessionManager.SessionManagerDatabaseExists)
                {
                    try
                    {
                        string connString = WebConfigurationManager.ConnectionStrings["SessionManagerConnection"].ConnectionString;

                        SqlConnection conn = new SqlConnection(connString);
                        // Unlike Update, the lookup does not filter on Module, so any row with
                        // this session and key can match.
                        SqlCommand sql = new SqlCommand("SELECT * FROM Sessions WHERE SessionID=@SessionID AND KeySession=@KeySession", conn);

                        SqlParameter cmdSessionID = new SqlParameter("@SessionID", System.Data.SqlDbType.NVarChar);
                        cmdSessionID.Value = HttpContext.Current.Session.SessionID;
                        sql.Parameters.Add(cmdSessionID);

                        SqlParameter cmdKeySession = new SqlParameter("@KeySession", System.Data.SqlDbType.NVarChar);
                        cmdKeySession.Value = key;
                        sql.Parameters.Add(cmdKeySession);

                        conn.Open();
                        SqlDataReader drResult = sql.ExecuteReader();
                        // Only the first matching row is read. No row, or any exception, ends in
                        // the null return below.
                        if (drResult.Read())
                        {
                            DataSet bdData = new DataSet();
                            System.IO.StringReader sr = new System.IO.StringReader((string)drResult["Value"]);
                            // The stored XML carries no schema, so ReadXml infers one and the
                            // rebuilt columns come back typed as strings rather than their
                            // original types.
                            bdData.ReadXml(sr);
                            return bdData;
                        }
                    }
                    catch (Exception)
                    {
                    }
                }

                return null;
            }

            public static void Remove(string key)
            {
                if (SessionManager.SessionManagerDatabaseExists)
                {
                    try
                    {
                        string connString = WebConfigurationManager.ConnectionStrings["SessionManagerConnection"].ConnectionString;

                        SqlConnection conn = new SqlConnection(connString);
                        // Deletes every row for this key in the current session, whatever its
                        // module.
                        SqlCommand sql = new SqlCommand("DELETE FROM Sessions WHERE SessionID=@SessionID AND KeySession=@KeySession", conn);

                        SqlParameter cmdSessionID = new SqlParameter("@SessionID", System.Data.SqlDbType.NVarChar);
                        cmdSessionID.Value = HttpContext.Current.Session.SessionID;
                        sql.Parameters.Add(cmdSessionID);

                        SqlParameter cmdKeySession = new SqlParameter("@KeySession", System.Data.SqlDbType.NVarChar);
                        cmdKeySession.Value = key;
                        sql.Parameters.Add(cmdKeySession);

                        conn.Open();
                        sql.ExecuteNonQuery();
                    }
                    catch (Exception)
                    {
                    }
                }
            }

            public static void RemoveAll(string module)
            {
                if (SessionManager.SessionManagerDatabaseExists)
                {
                    try
                    {
                        string connString = WebConfigurationManager.ConnectionStrings["SessionManagerConnection"].ConnectionString;

                        SqlConnection conn = new SqlConnection(connString);
                        // Deletes all rows of the current session that belong to the given module.
                        SqlCommand sql = new SqlCommand("DELETE FROM Sessions WHERE SessionID=@SessionID AND Module=@Module", conn);

                        SqlParameter cmdSessionID = new SqlParameter("@SessionID", System.Data.SqlDbType.NVarChar);
                        cmdSessionID.Value = HttpContext.Current.Session.SessionID;
                        sql.Parameters.Add(cmdSessionID);

                        SqlParameter cmdModule = new SqlParameter("@Module", System.Data.SqlDbType.NVarChar);
                        cmdModule.Value = module;
                        sql.Parameters.Add(cmdModule);

                        conn.Open();
                        sql.ExecuteNonQuery();
                    }
                    catch (Exception)
                    {
                    }
                }
            }

            public static void RemoveAll()
            {
                if (SessionManager.SessionManagerDatabaseExists)
                {
                    try
                    {
                        string connString = WebConfigurationManager.ConnectionStrings["SessionManagerConnection"].ConnectionString;

                        SqlConnection conn = new SqlConnection(connString);
                        // Deletes every row of the current session across all scopes and modules.
                        SqlCommand sql = new SqlCommand("DELETE FROM Sessions WHERE SessionID=@SessionID ", conn);

                        SqlParameter cmdSessionID = new SqlParameter("@SessionID", System.Data.SqlDbType.NVarChar);
                        cmdSessionID.Value = HttpContext.Current.Session.SessionID;
                        sql.Parameters.Add(cmdSessionID);

                        conn.Open();
                        sql.ExecuteNonQuery();
                    }
                    catch (Exception)
                    {
                    }
                }
            }
            #endregion

            #region Static private method
            /// <summary>
            /// Dispatch uses the runtime type, and the casts select the typed overloads below.
            /// Anything other than the three data types yields null.
            /// </summary>
            public static DataSet Convert(object value)
            {
                if (value is DataSet)
                {
                    return (DataSet)value;
                }
                else if (value is DataTable)
                {
                    return Convert((DataTable)value);
                }
                else if (value is DataRow)
                {
                    return Convert((DataRow)value);
                }
                else
                {
                    return null;
                }
            }

            private static DataSet Convert(DataTable dt)
            {
                if (dt != null)
                {
                    // DataSet is null when the table does not belong to any DataSet, so such a
                    // table yields null.
                    return dt.DataSet;
                }
                else
                {
                    return null;
                }
            }

            private static DataSet Convert(DataRow dr)
            {
                if (dr != null)
                {
                    // Resolves a row to the DataSet that owns its table, so the whole set is what
                    // gets persisted.
                    return dr.Table.DataSet;
                }
                else
                {
                    return null;
                }
            }
            #endregion
        }
    }
}
