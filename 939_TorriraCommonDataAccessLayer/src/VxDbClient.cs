using System;
using System.Data;
using System.Data.SqlClient;
using System.Xml;
using System.Data.Common;
using Torrira.Common.Logging;

namespace Torrira.Common.DataAccessLayer
{
    /// <summary>
    ///	class VxDbClient ?? 
    ///	Provides functionality to interact with database client. Contains all provided APIs
    ///	which would be used to insert, update and retrieve recordsets.It also contains properties of 
    ///	Adapter and Command.
    /// </summary>
    public class VxDbClient : IDisposable
    {
		/// <summary>
		/// Reads straight through the connection field. This needs Connection to be set, or an
		/// earlier call to have created it, or it throws.
		/// </summary>
		public System.Data.SqlClient.SqlConnection SqlConnectionObject 
		{
			get
			{
				 return connection.SqlConnectionObject;
			}
		}
        

		

        private VxDbConnection connection;
        private VxDbTransaction transaction;
        /// <summary>
        /// Set only by BeginTransaction. It tells commit and rollback whether they own the
        /// connection and must close it.
        /// </summary>
        private bool transactionOpenedConnection;
        private VxDataAdapter adapter;
        private VxDbCommand cmd;
        /// <summary>
        /// When true, connections opened by calls stay open after each call. Only CloseConnection,
        /// a commit or rollback of a transaction that opened them, or Dispose ends them.
        /// </summary>
        private bool persistableConnection;
        private VxDbClientIsolationLevel isolationLevel;
        /// <summary>
        /// The command timeout is in seconds and is applied to every command this client creates.
        /// The default of 600 is ten minutes, and in ADO.NET 0 means no limit.
        /// </summary>
        private int cmdTimeout = 600;
        private string connectionString = string.Empty;
        private VxDbType databaseType = VxDbType.Sql;
        private object lockObj = new object();

        /// <summary>
        ///	Public constructor to create and initialize a new connection.
        /// </summary>
        /// <returns>void</returns>
        public VxDbClient()
        {
            // No connection string is set here. The Connection property or the ConnectionString
            // property must be set before any call can reach a database.
            connection = null;
            databaseType = VxDbType.Sql;
        }

        /// <summary>
        ///	Public constructor to create and initialize a new connection.
        /// </summary>
        /// <returns>void</returns>
        public VxDbClient(VxDbClientIsolationLevel _isolationLevel)
        {
            this.isolationLevel = _isolationLevel;
            connection = null;
            databaseType = VxDbType.Sql;
        }

        /// <summary>
        ///	public VxDbClient ??
        /// Public constructor to create and initialize a new connection.
        /// </summary>
        /// <param name="_persistableConnection">bool</param>
        /// <returns>void</returns>
        public VxDbClient(bool _persistableConnection)
        {
            persistableConnection = _persistableConnection;
            connection = null;
            databaseType = VxDbType.Sql;
        }

        ///	<summary>
        ///	public VxDbClient ??
        /// Public constructor to create and initialize a new connection with isolationlevel.
        ///	</summary>
        ///	<returns>void</returns>
        public VxDbClient(bool _persistableConnection, VxDbClientIsolationLevel _isolationLevel)
        {
            this.isolationLevel = _isolationLevel;
            persistableConnection = _persistableConnection;
            connection = null;
            databaseType = VxDbType.Sql;
        }

        ///	<summary>
        ///	public VxDbClient ??
        /// Public constructor to create a new connection from a database type.
        ///	</summary>
        ///	<param name="DatabaseType">VxDbType</param>
        ///	<returns>void</returns>
        public VxDbClient(VxDbType DatabaseType, string ConnectionString)
        {
            // The connection is not created here. CheckSetConnection builds it on the first call
            // that needs it.
            connectionString = ConnectionString;
            databaseType = DatabaseType;
        }

        ///	<summary>
        ///	public VxDbClient ??
        /// Public constructor to create a new connection from a database type with isolationlevel.
        ///	</summary>
        ///	<param name="DatabaseType">VxDbType</param>
        ///	<returns>void</returns>
        public VxDbClient(VxDbType DatabaseType, string ConnectionString, VxDbClientIsolationLevel _isolationLevel)
        {
            this.isolationLevel = _isolationLevel;
            connectionString = ConnectionString;
            databaseType = DatabaseType;
        }

        ///	<summary>
        ///	public bool PersistableConnection ?? { set , get }
        /// Returns or sets if the connection is shared. A persistable connection does not close till close is called explicitly,
        /// else they open and close on demand.
        ///	</summary>
        ///	<returns>bool - specifies if connection is persistable</returns>
        public bool PersistableConnection
        {
            get { return this.persistableConnection; }
            set { this.persistableConnection = value; }
        }


        ///	<summary>
        ///	public VxDbType DatabaseType ?? { set , get }
        /// Returns or sets the database type..
        ///	</summary>
        ///	<returns>VxDbType - specifies database type</returns>
        public VxDbType DatabaseType
        {
            get { return this.databaseType; }
            set { this.databaseType = value; }
        }

        ///	<summary>
        ///	public string ConnectionString ?? { set , get }
        /// Returns or sets the connection string..
        ///	</summary>
        ///	<returns>string - specifies connection string</returns>
        public string ConnectionString
        {
            get { return this.connectionString; }
            set { this.connectionString = value; }
        }

        ///	<summary>
        ///	public VxDbConnection Connection ?? { set , get }
        /// Holds value of the database connection. Returns or sets the database connection..
        ///	</summary>
        ///	<returns>VxDbConnection - database connection</returns>
        public VxDbConnection Connection
        {
            get { return this.connection; }
            set { this.connection = value; }
        }

        #region methods

        public int CommandTimeout
        {
            get { return this.cmdTimeout; }
            set { this.cmdTimeout = value; }
        }

        public VxDataAdapter Adapter
        {
            get { return this.adapter; }
        }

        #region test connection

        /// <summary>
        /// Opens and closes a separate connection, and leaves the client's own connection alone.
        /// Any failure, including no connection string, is logged and reported as false.
        /// </summary>
        public bool TestConnection()
        {
            bool result = false;
			VxDbConnection conn = null;
            try
            {
                if (connectionString.Length > 0 && databaseType != VxDbType.Undefined)
                {
					conn = new VxDbConnection(databaseType, connectionString);
                }
                // With no connection string, conn is still null here. The exception that follows
                // is caught below and reported as false.
                conn.Open();
                result = true;
            }
            catch (Exception ex)
            {
                VxLogger.Instance.LogError("Could not establish connection to database", ex);
                result = false;
            }
            finally
            {
                if (conn != null)
                {
                    conn.Close();
                }
                
            }
            return result;
        }

        #endregion

        #region public bool ExecuteNonQuery(string sQuery)

        ///	<summary>
        ///	public bool ExecuteNonQuery(string sQuery) - Execute the non-query.
        ///	</summary>
        ///	<param name="sQuery">string - Query string to be executed on the database..</param>
        ///	<returns>bool - denotes success..</returns>
        public bool ExecuteNonQuery(string _sQuery)
        {
            // The prefix is added before the empty-query check. With any level other than Default,
            // a blank query is no longer blank after trimming, so the early "nothing to run"
            // return only happens under Default.
            _sQuery = GetIsolationLevelCommand() + _sQuery;
            bool result = false;
            bool wasOpen = true;
            if (cmd != null)
            {
                cmd.Dispose();
            }
            cmd = null;
            // A blank query counts as success, and no connection is made.
            if (_sQuery.Trim().Length == 0)
            {
                return true;
            }
            else if (!CheckSetConnection())
            {
                return false;
            }
            try
            {
                // wasOpen records whether this call opened the connection. Only a connection this
                // call opened may be closed here.
                if (connection.State != ConnectionState.Open)
                {
                    wasOpen = false;
                    connection.Open();
                }
                // Each call replaces the shared command, so the command from any earlier call is
                // no longer reachable through CurrentCommand.
                cmd = new VxDbCommand(_sQuery, connection);
                if (cmd != null)
                {
                    cmd.Transaction = transaction;
                    cmd.CommandTimeout = cmdTimeout;
                    cmd.ExecuteNonQuery();
                    result = true;
                }
            }
            catch (Exception ex)
            {
                VxLogger.Instance.LogError("Execute Non Query Exception", ex);
                throw ex;
            }
            finally
            {
                // The connection is closed only when this call opened it and the connection is not
                // persistable. A connection that was already open, for example one held by a
                // transaction, stays open.
                if (!wasOpen && !persistableConnection)
                {
                    connection.Close();
                }
            }
            return result;
        }
        #endregion

        #region public int ExecuteNonQuery(string sQuery, VxDbParameter[] Params)

        ///	<summary>
        ///	public int ExecuteNonQuery(string sQuery, VxDbParameter[] Params) - Execute the non-query..
        ///	</summary>
        ///	<param name="sQuery">string - Query string to be executed on the database..</param>
        ///	<param name="Params">VxDbParameter[] - . </param>
        ///	<returns>int - denotes success..</returns>
        public int ExecuteNonQuery(string _sQuery, VxDbParameter[] Params)
        {
            // The prefix is added before the blank check, so an empty query returns 0 only when
            // the level is Default.
            _sQuery = GetIsolationLevelCommand() + _sQuery;
            bool wasOpen = true;
            int result = -1;
            if (cmd != null)
            {
                cmd.Dispose();
            }
            cmd = null;
            if (_sQuery.Trim().Length == 0)
            {
                return 0;
            }
            else if (!CheckSetConnection())
            {
                return -1;
            }
            try
            {
                cmd = new VxDbCommand(_sQuery, connection);
                cmd.Transaction = transaction;
                cmd.CommandTimeout = cmdTimeout;
                // The caller's parameter objects are added as they are, so their output values can
                // be read on the caller's side after the call.
                if (Params != null)
                {
                    for (int i = 0; i < Params.Length; i++)
                    {
                        cmd.Parameters.Add(Params[i]);
                    }
                }
                if (connection.State != ConnectionState.Open)
                {
                    wasOpen = false;
                    connection.Open();
                }
                result = cmd.ExecuteNonQuery();
                // The connection is closed as soon as the work succeeds, and wasOpen is set to
                // true. This stops the finally block from closing it a second time.
                if (!wasOpen)
                {
                    if (!persistableConnection)
                    {
                        connection.Close();
                    }
                    wasOpen = true;
                }
            }
            catch (Exception ex)
            {
                VxLogger.Instance.LogError("Execute Non Query Exception", ex);
                throw ex;
            }
            finally
            {
                if (cmd != null)
                {
                    // The caller's parameters are detached even on failure, so the same array can
                    // be reused on another call.
                    cmd.Parameters.Clear();
                }
                // This only runs on the error path, because the success path has already closed
                // the connection and set wasOpen.
                if (!wasOpen && !persistableConnection)
                {
                    connection.Close();
                }
            }
            return result;
        }
        #endregion

        #region public int ExecuteNonQuery(VxDbCommand command)

        /// <summary>
        /// Executes the command. Assigns the connection and transaction to the command
        /// </summary>
        /// <param name="command"></param>
        /// <returns></returns>
        public int ExecuteNonQuery(VxDbCommand command)
        {
            // This writes the prefix back into the caller's own command. Passing the same command
            // again adds the prefix a second time at the front.
            command.CommandText = GetIsolationLevelCommand() + command.CommandText;
            bool wasOpen = true;
            // Under any level other than Default the text is never blank here, because the prefix
            // was already added.
            if (command.CommandText.Trim().Length == 0)
            {
                return 0;
            }
            else if (!CheckSetConnection())
            {
                return -1;
            }

            try
            {
                // The caller's command is moved onto this client's connection and transaction. Any
                // connection or transaction the command had before is replaced.
                command.Connection = this.connection;
                command.Transaction = this.transaction;
                command.CommandTimeout = this.cmdTimeout;
                if (connection.State != ConnectionState.Open)
                {
                    wasOpen = false;
                    connection.Open();
                }
                // The return happens inside try, so the finally block still closes a connection
                // that this call opened.
                return command.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                VxLogger.Instance.LogError("Execute Non Query Exception", ex);
                throw ex;
            }
            finally
            {
                if (!wasOpen && !persistableConnection)
                {
                    connection.Close();
                }
            }
        }

        #endregion

        #region public DataSet ExecuteQuery(string sQuery)

        ///	<summary>
        ///	public DataSet ExecuteQuery(string sQuery) - Execute the query.
        ///	</summary>
        ///	<param name="sQuery">string - Query string to be executed on the database.</param>
        ///	<returns>DataSet value denotes result..</returns>
        public DataSet ExecuteQuery(string _sQuery)
        {
            return ExecuteQuery(_sQuery, (VxDbParameter[])null);
        }

        public DataSet ExecuteQuery(string _sQuery, bool RowIndex)
        {
            return ExecuteQuery(_sQuery, (VxDbParameter[])null, RowIndex);
        }
        #endregion

        #region public DataSet ExecuteQuery(string sQuery, VxDbParameter[] Params)

        ///	<summary>
        ///	public DataSet ExecuteQuery(string sQuery, VxDbParameter[] Params) - Execute the query.
        ///	</summary>
        ///	<param name="sQuery">string - Query string to be executed on the database.</param>
        ///	<param name="Params"> - </param>
        ///	<returns>DataSet value denotes result..</returns>
        public DataSet ExecuteQuery(string _sQuery, VxDbParameter[] Params)
        {
            return ExecuteQuery(_sQuery, Params, false);
        }

        public DataSet ExecuteQuery(string _sQuery, VxDbParameter[] Params, bool RowIndex)
        {
            DataSet result = null;
            try
            {
                result = new DataSet();
                // A false result from the worker means there was no connection. The empty data set
                // is dropped, and the caller gets null.
                if (!ExecuteQuery(_sQuery, result, Params, null, RowIndex, null))
                {
                    if (result != null)
                    {
                        result.Dispose();
                    }
                    result = null;
                }
            }
            catch (Exception ex)
            {
                VxLogger.Instance.LogError("Execute query exception", ex);
                // The data set created here is released if the query throws, and the exception
                // then propagates to the caller.
                if (result != null)
                {
                    result.Dispose();
                }
                throw;
            }
            return result;
        }
        #endregion

        #region ExecuteQuery (string sQuery, DataTable dt)
        public bool ExecuteQuery(string _sQuery, DataTable dt)
        {
            return ExecuteQuery(_sQuery, null, null, dt, false, null);
        }

        public bool ExecuteQuery(string _sQuery, DataTable dt, bool RowIndex)
        {
            return ExecuteQuery(_sQuery, null, null, dt, RowIndex, null);
        }
        #endregion

        #region ExecuteQuery (string sQuery, DataSet thedataset, DataTableNameArray)

        ///	<summary>
        ///	ExecuteQuery (string sQuery, DataSet thedataSet, DataTableNameArray) - Execute query and add the tables to a dataset.
        ///	</summary>
        ///	<param name="sQuery">string - Query string to be executed on the database.</param>
        ///	<param name="_ds">DataSet - Data set to which the query is to be saved.</param>
        ///	<param name="_mappingTableNames">string[] - table names is used to fill the respective tables in a dataset</param>
        ///	<returns>bool denotes result</returns>
        public bool ExecuteQuery(string _sQuery, DataSet _ds, string[] _mappingTableNames)
        {
            return ExecuteQuery(_sQuery, _ds, null, null, false, _mappingTableNames);
        }
        #endregion

        #region ExecuteQuery (sQuery, dataset, mapStringArray, nameStringArray)

        ///	<summary>
        ///	ExecuteQuery (sQuery, dataset, mapStringArray, nameStringArray) - Execute query and
        /// add the tables to a dataset.
        ///	</summary>
        ///	<param name="_sQuery">string - Query string to be executed on the database.</param>
        ///	<param name="ds">DataSet - Data set to which the query is to be saved.</param>
        ///	<param name="Params">VxDbParameter[] - </param>
        ///	<param name="dt">DataTable - </param>
        ///	<param name="RowIndex">bool - </param>
        ///	<param name="_mappingTableNames">string[] - table names is used to fill the respective tables in a dataset</param>
        ///	<returns>bool denotes result</returns>
        public bool ExecuteQuery(string _sQuery, DataSet ds, VxDbParameter[] Params, DataTable dt, bool RowIndex, String[] _mappingTableNames)
        {
            _sQuery = GetIsolationLevelCommand() + _sQuery;
            bool result = false;
            // Results need somewhere to go: a data set, or a table, or both. When a table is
            // given, it takes priority and the data set is ignored.
            if (ds == null && dt == null)
            {
                return false;
            }
            // The previous adapter and command are released before new ones are built. Update(...)
            // afterwards works on the adapter created by the most recent query.
            if (adapter != null)
            {
                adapter.Dispose();
            }
            adapter = null;
            if (cmd != null)
            {
                // Parameters are cleared before the command is disposed so that the caller's
                // parameter objects are detached. A parameter object can belong to only one
                // parameter collection at a time.
                cmd.Parameters.Clear();
                cmd.Dispose();
            }
            cmd = null;

            if (!CheckSetConnection())
            {
                return false;
            }
            try
            {
                cmd = new VxDbCommand(_sQuery, connection);
                if (cmd != null)
                {
                    cmd.Transaction = transaction;
                    cmd.CommandTimeout = cmdTimeout;
                    if (Params != null)
                    {
                        cmd.Parameters.Clear();
                        for (int i = 0; i < Params.Length; i++)
                        {
                            cmd.Parameters.Add(Params[i]);
                        }
                    }
                    adapter = new VxDataAdapter(cmd);
                    if (adapter != null)
                    {
                        if (dt != null)
                        {
                            if (RowIndex)
                            {

                                // The ROWINDEX column is added before Fill so it comes first and
                                // takes an auto-increment value for each filled row, starting at
                                // 0. It is also set as the primary key, which replaces any key the
                                // table already had. Adding it to a table that already has a
                                // ROWINDEX column throws.
                                DataColumn RISequence = new DataColumn("ROWINDEX");
                                RISequence.AutoIncrement = true;
                                dt.Columns.Add(RISequence);
                                dt.PrimaryKey = new DataColumn[] { RISequence };
                            }
                            adapter.Fill(dt);
                            result = true;

                        }
                        else
                        {
                            if (RowIndex)
                            {
                                // An empty table named "table" is added to the data set ahead of
                                // Fill, so it holds only the ROWINDEX key column until Fill runs.
                                DataTable table1 = new DataTable("table");
                                DataColumn RISequence = new DataColumn("ROWINDEX");
                                RISequence.AutoIncrement = true;
                                table1.Columns.Add(RISequence);
                                table1.PrimaryKey = new DataColumn[] { RISequence };
                                ds.Tables.Add(table1);
                            }

                            #region Add the mapping table names
                            if (_mappingTableNames != null && _mappingTableNames.Length > 0)
                            {
                                for (int tCount = 0; tCount < _mappingTableNames.Length; tCount++)
                                {
                                    if (tCount > 0)
                                    {
                                        // The adapter names the result sets it fills "Table",
                                        // "Table1", "Table2" and so on, in order. Mapping names by
                                        // position sends each result set to its own table. For
                                        // example, {"Orders","Lines"} maps Table to Orders and
                                        // Table1 to Lines.
                                        adapter.TableMappings.Add(string.Format("Table{0}", tCount), _mappingTableNames[tCount]);
                                    }
                                    else
                                    {
                                        // The first result set has no numeric suffix, so it needs
                                        // a separate mapping key.
                                        adapter.TableMappings.Add("Table", _mappingTableNames[0]);
                                    }
                                }
                            }
                            #endregion

                            adapter.Fill(ds);

                            if (null != cmd)
                            {
                                // Parameters are detached once Fill is done so that the same
                                // parameter array can be passed to a later call.
                                cmd.Parameters.Clear();
                            }

                            result = true;

                        }
                    }
                }
            }
            catch (Exception ex)
            {
                VxLogger.Instance.LogError("Execute Query Exception", ex);
                // On failure the caller's data set is disposed before the exception is rethrown.
                // This includes a data set the caller created and passed in.
                if (ds != null)
                {
                    ds.Dispose();
                }
                throw ex;
            }
            return result;
        }
        #endregion


        #region ExecuteReader

        /// <summary>
        /// No isolation prefix is added here; the query text runs exactly as given.
        /// </summary>
        public VxDataReader ExecuteReader(string _sQuery)
        {
            VxDataReader reader = null;
            if (cmd != null)
            {
                cmd.Dispose();
            }
            cmd = null;

            if (!CheckSetConnection())
            {
                return null;
            }
            cmd = new VxDbCommand(_sQuery, connection);
            if (cmd != null)
            {
                cmd.Transaction = transaction;
                cmd.CommandTimeout = cmdTimeout;
                if (connection.State != ConnectionState.Open)
                {
                    // The connection is opened here but never closed by this method. It stays open
                    // after the reader is read until the caller closes it.
                    connection.Open();
                }
                // The reader keeps using the connection, so no other command can run on the
                // connection until the reader is closed.
                reader = cmd.ExecuteReader();
            }
            return reader;
        }

        public VxDataReader ExecuteReader(string _sQuery, VxDbParameter[] Params)
        {
            // Unlike the single-argument overload, this one prefixes the isolation level.
            _sQuery = GetIsolationLevelCommand() + _sQuery;
            VxDataReader reader = null;
            if (cmd != null)
            {
                cmd.Dispose();
            }
            cmd = null;

            if (!CheckSetConnection())
            {
                return null;
            }
            cmd = new VxDbCommand(_sQuery, connection);
            if (cmd != null)
            {
                cmd.Transaction = transaction;
                cmd.CommandTimeout = cmdTimeout;
                if (Params != null)
                {
                    for (int i = 0; i < Params.Length; i++)
                    {
                        cmd.Parameters.Add(Params[i]);
                    }
                }
                if (connection.State != ConnectionState.Open)
                {
                    connection.Open();
                }                
                // With CloseConnection, closing the returned reader also closes the connection.
                // This happens even when the connection was open before the call, including one
                // that is persistable.
                reader = cmd.ExecuteReader(CommandBehavior.CloseConnection);
            }
            return reader;
        }

        /// <summary>
        /// Returns the current command being executed
        /// </summary>
        public VxDbCommand CurrentCommand
        {
            // Only this getter takes lockObj. Other members replace cmd without taking it, so the
            // lock covers only the read of the reference.
            get { lock (lockObj) { return cmd; } }
        }
        #endregion

        #region GetXml

        public XmlReader ExecuteXML(string _sQuery)
        {
            _sQuery = GetIsolationLevelCommand() + _sQuery;
            XmlReader xmlReader = null;
            if (cmd != null)
            {
                cmd.Dispose();
            }
            cmd = null;

            if (!CheckSetConnection())
            {
                return null;
            }
            cmd = new VxDbCommand(_sQuery, connection);
            if (cmd != null)
            {
                cmd.Transaction = transaction;
                cmd.CommandTimeout = cmdTimeout;
                if (connection.State != ConnectionState.Open)
                {
                    connection.Open();
                }
                // This works only when the wrapped command is a SqlCommand. Any other database
                // type raises an InvalidCastException. The connection stays open for the caller to
                // close once the XML has been read.
                xmlReader = ((SqlCommand)cmd.DbCommand).ExecuteXmlReader();
            }
            return xmlReader;
        }
        #endregion

        #region RetrieveScalar

        ///	<summary>
        ///	RetrieveScalar (string query) - .
        ///	</summary>
        ///	<param name="sQuery">string - </param>
        ///	<returns>object</returns>
        public object RetrieveScalar(string sQuery)
        {
            return RetrieveScalar(sQuery, null);
        }

        ///	<summary>
        ///	RetrieveScalar (string query, VxDbParameter[] Params) - .
        ///	</summary>
        ///	<param name="sQuery">string - </param>
        ///	<param name="Params">VxDbParameter[] - </param>
        ///	<returns>object</returns>
        public object RetrieveScalar(string sQuery, VxDbParameter[] Params)
        {
            bool wasOpen = true;
            if (cmd != null)
            {
                cmd.Dispose();
            }
            cmd = null;

            if (!CheckSetConnection())
            {
                return null;
            }
            try
            {
                cmd = new VxDbCommand(sQuery, connection);
                if (cmd != null)
                {
                    cmd.Transaction = transaction;
                    cmd.CommandTimeout = cmdTimeout;
                    if (Params != null)
                    {
                        for (int i = 0; i < Params.Length; i++)
                        {
                            cmd.Parameters.Add(Params[i]);
                        }
                    }
                    // Only a Closed connection is opened and marked for closing. Any other state
                    // is left as it is.
                    if (connection.State == ConnectionState.Closed)
                    {
                        wasOpen = false;
                        connection.Open();
                    }
                    // When the query returns no rows, ExecuteScalar gives null, and a database
                    // NULL comes back as DBNull.Value.
                    return cmd.ExecuteScalar();
                }
            }
            catch (Exception ex)
            {
                VxLogger.Instance.LogError("Retrieve Scalar Exception", ex);
                throw ex;
            }
            finally
            {
                if (cmd != null)
                {
                    cmd.Parameters.Clear();
                }
                // The connection is checked for null because this finally block also runs on paths
                // where the connection may not have been set up.
                if (connection != null)
                {
                    if (!wasOpen && !persistableConnection)
                    {
                        connection.Close();
                    }
                }
            }
            return null;
        }
        #endregion


        #region public DataSet ExecuteStoredProc(string spName, VxDbParameter[] Params)

        ///	<summary>
        ///	ExecuteStoredProc(string spName, VxDbParameter[] Params) - .
        ///	</summary>
        ///	<param name="spName">string - </param>
        ///	<param name="Params">VxDbParameter[] - </param>
        ///	<returns>DataSet </returns>
        public DataSet ExecuteStoredProc(string spName, VxDbParameter[] Params)
        {
            DataSet result = null;
            bool wasOpen = true;

            if (adapter != null)
            {
                adapter.Dispose();
            }
            adapter = null;
            if (cmd != null)
            {
                cmd.Dispose();
            }
            cmd = null;
            if (CheckSetConnection() == false)
            {
                return null;
            }
            try
            {
                cmd = new VxDbCommand(spName, connection);
                cmd.Transaction = transaction;
                cmd.CommandTimeout = cmdTimeout;
                // With StoredProcedure, the command text is taken as a procedure name, and the
                // parameters bind by name.
                cmd.CommandType = CommandType.StoredProcedure;
                if (Params != null)
                {
                    for (int i = 0; i < Params.Length; i++)
                    {
                        cmd.Parameters.Add(Params[i]);
                    }
                }
                if (connection.State != ConnectionState.Open)
                {
                    wasOpen = false;
                    connection.Open();
                }
                adapter = new VxDataAdapter(cmd);
                result = new DataSet();
                // Fill adds one table for each result set the procedure returns: Table, Table1,
                // and so on.
                adapter.Fill(result);
                // The connection is closed early on success, and wasOpen is set so the finally
                // block does not close it again.
                if (!wasOpen)
                {
                    if (!persistableConnection)
                    {
                        connection.Close();
                    }
                    wasOpen = true;
                }
            }
            catch (Exception ex)
            {
                if (result != null)
                {
                    result.Dispose();
                }
                VxLogger.Instance.LogError(string.Format("ExecuteStoredProc {0}", spName), ex);
                throw ex;
            }
            finally
            {
                if (cmd != null)
                {
                    cmd.Parameters.Clear();
                }
                if (!wasOpen && !persistableConnection)
                {
                    connection.Close();
                }
                // The adapter is disposed, but the field still refers to it.
                if (adapter != null)
                {
                    adapter.Dispose();
                }
            }
            return result;
        }

        #endregion

        #region public DataSet ExecuteStoredProc(DataTable dt, string spName, params VxDbParameter[] Params)

        ///	<summary>
        ///	ExecuteStoredProc(DataTable dt, string spName, params VxDbParameter[] Params) - .
        ///	</summary>
        ///	<param name="dt">DataTable - </param>
        ///	<param name="spName">string - </param>
        ///	<param name="Params">VxDbParameter[] - </param>
        ///	<returns>DataSet </returns>
        public DataSet ExecuteStoredProc(DataTable dt, string spName, params VxDbParameter[] Params)
        {
            DataSet result = null;
            bool wasOpen = true;

            if (adapter != null)
            {
                adapter.Dispose();
            }
            adapter = null;
            if (cmd != null)
            {
                cmd.Dispose();
            }
            cmd = null;
            if (CheckSetConnection() == false)
            {
                return null;
            }
            try
            {
                cmd = new VxDbCommand(spName, connection);
                cmd.Transaction = transaction;
                cmd.CommandTimeout = cmdTimeout;
                cmd.CommandType = CommandType.StoredProcedure;
                if (Params != null)
                {
                    for (int i = 0; i < Params.Length; i++)
                    {
                        cmd.Parameters.Add(Params[i]);
                    }
                }
                if (connection.State != ConnectionState.Open)
                {
                    wasOpen = false;
                    connection.Open();
                }
                adapter = new VxDataAdapter(cmd);
                result = new DataSet();
                // The results go into the caller's table. The data set that is returned stays
                // empty.
                adapter.Fill(dt);
                if (!wasOpen)
                {
                    if (!persistableConnection)
                    {
                        connection.Close();
                    }
                    wasOpen = true;
                }
            }
            catch (Exception ex)
            {
                if (result != null)
                {
                    result.Dispose();
                }
                VxLogger.Instance.LogError(string.Format("ExecuteStoredProc {0}", spName), ex);
                throw ex;
            }
            finally
            {
                if (cmd != null)
                {
                    cmd.Parameters.Clear();
                }
                if (!wasOpen && !persistableConnection)
                {
                    connection.Close();
                }
                if (adapter != null)
                {
                    adapter.Dispose();
                }
            }
            return result;
        }

        #endregion

        #region ExecuteNonQueryStoredProc(string spName, VxDbParameter[] Params)

        /// <summary>
        /// Returns the count of affected rows reported by the procedure, which is -1 when the
        /// procedure turns counting off.
        /// </summary>
        public int ExecuteNonQueryStoredProc(string spName, VxDbParameter[] Params)
        {
            bool wasOpen = true;
            int result = -1;
            if (cmd != null)
            {
                cmd.Dispose();
            }
            cmd = null;

            if (CheckSetConnection() == false)
            {
                return -1;
            }
            try
            {
                cmd = new VxDbCommand(spName, connection);
                cmd.Transaction = transaction;
                cmd.CommandTimeout = cmdTimeout;
                cmd.CommandType = CommandType.StoredProcedure;
                if (Params != null)
                {
                    for (int i = 0; i < Params.Length; i++)
                    {
                        cmd.Parameters.Add(Params[i]);
                    }
                }
                if (connection.State != ConnectionState.Open)
                {
                    wasOpen = false;
                    connection.Open();
                }
                result = cmd.ExecuteNonQuery();
                if (!wasOpen)
                {
                    if (!persistableConnection)
                    {
                        connection.Close();
                    }
                    wasOpen = true;
                }
            }
            catch (Exception ex)
            {
                VxLogger.Instance.LogError(string.Format("Execute Non query StoredProc {0}", spName), ex);
                throw ex;
            }
            finally
            {
                if (cmd != null)
                {
                    cmd.Parameters.Clear();
                }
                if (!wasOpen && !persistableConnection)
                {
                    connection.Close();
                }
            }
            return result;
        }
        #endregion

        #region RetrieveScalarStoredProc

        public object RetrieveScalarStoredProc(string spName, VxDbParameter[] Params)
        {
            bool wasOpen = true;
            if (cmd != null)
            {
                cmd.Dispose();
            }
            cmd = null;

            // Without a connection this returns the boxed integer -1, not null.
            if (CheckSetConnection() == false)
            {
                // -1 here means no connection, not a result from the procedure.
                return -1;
            }
            object result;
            try
            {
                cmd = new VxDbCommand(spName, connection);
                cmd.Transaction = transaction;
                cmd.CommandTimeout = cmdTimeout;
                cmd.CommandType = CommandType.StoredProcedure;
                if (Params != null)
                {
                    for (int i = 0; i < Params.Length; i++)
                    {
                        cmd.Parameters.Add(Params[i]);
                    }
                }
                if (connection.State != ConnectionState.Open)
                {
                    wasOpen = false;
                    connection.Open();
                }
                // The scalar is the first column of the first row of the procedure's first result
                // set, or null when no rows come back.
                result = cmd.ExecuteScalar();
                if (!wasOpen)
                {
                    if (!persistableConnection)
                    {
                        connection.Close();
                    }
                    wasOpen = true;
                }
            }
            catch (Exception ex)
            {
                VxLogger.Instance.LogError(string.Format("Execute Non query StoredProc {0}", spName), ex);
                throw ex;
            }
            finally
            {
                if (cmd != null)
                {
                    cmd.Parameters.Clear();
                }
                if (!wasOpen && !persistableConnection)
                {
                    connection.Close();
                }
            }
            return result;
        }

        #endregion

        #region public int Update(DataSet dataSet)

        ///	<summary>
        ///	public int Update(DataSet dataSet) - Update the dataset.
        ///	</summary>
        ///	<param name="dataSet">DataSet - Data set to be updated..</param>
        ///	<returns>int - denotes result..</returns>
        public int Update(DataSet dataSet)
        {
            // Every Update overload needs a connection; without one it throws instead of returning
            // a count.
            if (!CheckSetConnection())
            {
                throw new NullReferenceException("No connection specified");
            }
            // This uses the adapter left by the last query or Update(table, select). Its commands
            // decide how the changes are written back.
            if (adapter != null)
            {
                // The returned value is the number of rows the adapter wrote back.
                return adapter.Update(dataSet);
            }
            else
            {
                throw new NullReferenceException("No adapter specified");
            }
        }

        #endregion

        #region public int Update(DataTable table)

        public int Update(DataTable table)
        {
            if (!CheckSetConnection())
            {
                throw new NullReferenceException("No connection specified");
            }
            if (adapter != null)
            {
                return adapter.Update(table);
            }
            else
            {
                throw new NullReferenceException("No adapter specified");
            }
        }
        #endregion

        #region public int Update(DataSet dataSet, string srcTable)

        ///	<summary>
        ///	public int Update(DataSet dataSet, string srcTable) - Update the dataset with specified table.
        ///	</summary>
        ///	<param name="dataSet">DataSet - Data set to be updated..</param>
        ///	<param name="srcTable">string - source data table..</param>
        ///	<returns>int - denotes result..</returns>
        public int Update(DataSet dataSet, string srcTable)
        {
            if (!CheckSetConnection())
            {
                throw new NullReferenceException("No connection specified");
            }
            if (adapter != null)
            {
                return adapter.Update(dataSet, srcTable);
            }
            else
            {
                throw new NullReferenceException("No adapter specified");
            }
        }
        #endregion

        #region public int Update(DataRow[] dataRows)

        ///	<summary>
        ///	public int Update(DataRow[] dataRows) - Update the dataset with specified DataRow[..</summary>
        ///	<param name="dataRows">DataRow[] - Data rows to be updated..</param>
        ///	<returns>int - denotes result..</returns>
        public int Update(DataRow[] dataRows)
        {
            if (!CheckSetConnection())
            {
                throw new NullReferenceException("No connection specified");
            }
            if (adapter != null)
            {
                return adapter.Update(dataRows);
            }
            else
            {
                throw new NullReferenceException("No adapter specified");
            }
        }
        #endregion

        #region public int Update(DataTable table, String sMatchingSelectStatement)

        ///	<summary>
        ///	public int Update(DataTable table, String sMatchingSelectStatement) - Update the datatable with the specified select statement.
        ///	</summary>
        ///	<param name="table">DataTable - Table to be updated.</param>
        ///	<param name="sMatchingSelectStatement">string - Specifies Select query to be executed.</param>
        ///	<returns>int - denotes result..</returns>
        public int Update(DataTable table, String sMatchingSelectStatement)
        {
            if (!CheckSetConnection())
            {
                throw new NullReferenceException("No connection specified");
            }
            if (adapter != null)
            {
                adapter.Dispose();
            }
            // The select statement has to return the table's key columns. The command builder
            // derives the insert, update and delete statements from this select.
            adapter = new VxDataAdapter(sMatchingSelectStatement, connection);
            // The builder attaches itself to the adapter. No further reference is needed for it to
            // supply the generated commands.
            VxDbCommandBuilder cmdBldr = new VxDbCommandBuilder(adapter);
            // With OverwriteChanges, the generated update and delete match rows by key alone and
            // ignore the original column values. Changes made by others are therefore overwritten
            // without a concurrency error.
            cmdBldr.ConflictOptions = ConflictOption.OverwriteChanges;
            return Update(table);
        }
        #endregion

        #region public int UpdateFromSelect(DataSet dataSet, string sMatchingSelectStatement)

        ///	<summary>
        ///	public int UpdateFromSelect(DataSet dataSet, string sMatchingSelectStatement) - Update the dataset with the specified select statement.
        ///	</summary>
        ///	<param name="dataSet">DataSet - Updated DataSet..</param>
        ///	<param name="sMatchingSelectStatement">string - Specifies Select query to be executed.</param>
        ///	<returns>int - denotes result..</returns>
        public int UpdateFromSelect(DataSet dataSet, string sMatchingSelectStatement)
        {
            if (!CheckSetConnection())
            {
                throw new NullReferenceException("No connection specified");
            }
            if (adapter != null)
            {
                adapter.Dispose();
            }
            adapter = new VxDataAdapter(sMatchingSelectStatement, connection);
            // The builder attaches itself to the adapter and supplies any commands that are
            // missing, using its default conflict option.
            VxDbCommandBuilder cmdBldr = new VxDbCommandBuilder(adapter);
            return Update(dataSet);
        }
        #endregion

        #region public int UpdateFromSelectWithTable(DataSet dataSet, string srcTable, string sMatchingSelectStatement)

        ///	<summary>
        ///	public int UpdateFromSelectWithTable(DataSet dataSet, string srcTable, string sMatchingSelectStatement) - update the specified table in the dataset with the 
        ///	results of the specifed select statement.
        ///	</summary>
        ///	<param name="dataSet">DataSet - Updated DataSet</param>
        ///	<param name="srcTable">string - source table name</param>
        ///	<param name="sMatchingSelectStatement">string - specifies select statement to be executed.</param>
        ///	<returns>int - denotes result..</returns>
        public int UpdateFromSelectWithTable(DataSet dataSet, string srcTable, string sMatchingSelectStatement)
        {
            return UpdateFromSelectWithTable(dataSet, srcTable, sMatchingSelectStatement, null);
        }
        #endregion

        #region public int UpdateFromSelectWithTable(DataSet dataSet, string srcTable, string sMatchingSelectStatement, VxDbCommand updateCommand)

        ///	<summary>
        ///	public int UpdateFromSelectWithTable(DataSet dataSet, string srcTable, string sMatchingSelectStatement, VxDbCommand updateCommand)
        ///	- update the specified table in the dataset with the results of the specifed select statement.
        ///	</summary>
        ///	<param name="dataSet">DataSet - Updated DataSet</param>
        ///	<param name="srcTable">string - source table name</param>
        ///	<param name="sMatchingSelectStatement">string - specifies select statement to be executed.</param>
        ///	<param name="updateCommand">VxDbCommand - </param>
        ///	<returns>int - denotes result..</returns>
        public int UpdateFromSelectWithTable(DataSet dataSet, string srcTable, string sMatchingSelectStatement, VxDbCommand updateCommand)
        {
            return UpdateFromSelectWithTable(dataSet, srcTable, sMatchingSelectStatement, updateCommand, null);
        }
        #endregion

        #region public int UpdateFromSelectWithTable(DataSet dataSet, string srcTable, string sMatchingSelectStatement, VxDbCommand updateCommand, VxDbCommand deleteCommand)

        ///	<summary>
        ///	public int UpdateFromSelectWithTable(DataSet dataSet, string srcTable, string sMatchingSelectStatement, 
        ///	VxDbCommand updateCommand, VxDbCommand deleteCommand) - update the specified table in the dataset with the 
        ///	results of the specifed select statement..</summary>
        ///	<param name="dataSet">DataSet - Updated DataSet.</param>
        ///	<param name="srcTable">string - source table name</param>
        ///	<param name="sMatchingSelectStatement">string - specifies select statement to be executed.</param>
        ///	<param name="updateCommand">VxDbCommand - Command to be executed for update.</param>
        ///	<param name="deleteCommand">VxDbCommand - Command to be executed for delete.</param>
        ///	<returns>int - denotes result..</returns>
        public int UpdateFromSelectWithTable(DataSet dataSet, string srcTable, string sMatchingSelectStatement, VxDbCommand updateCommand, VxDbCommand deleteCommand)
        {
            return UpdateFromSelectWithTable(dataSet, srcTable, sMatchingSelectStatement, updateCommand, deleteCommand, null);
        }
        #endregion

        #region UpdateFromSelectWithTable(DataSet dataSet, string srcTable, string sMatchingSelectStatement, VxDbCommand updateCommand, VxDbCommand deleteCommand, VxDbCommand insertCommand)

        ///	<summary>
        ///	public int UpdateFromSelectWithTable(DataSet dataSet, string srcTable, string sMatchingSelectStatement, 
        ///	VxDbCommand updateCommand, VxDbCommand deleteCommand, VxDbCommand insertCommand) - update the specified 
        ///	table in the dataset with the results of the specifed select statement.
        ///	</summary>
        ///	<param name="dataSet">DataSet - Updated DataSet</param>
        ///	<param name="srcTable">string - source table name</param>
        ///	<param name="sMatchingSelectStatement">string - specifies select statement to be executed.</param>
        ///	<param name="updateCommand">VxDbCommand - Command to be executed for update.</param>
        ///	<param name="deleteCommand">VxDbCommand - Command to be executed for delete.</param>
        ///	<param name="insertCommand">VxDbCommand - Command to be executed for insert</param>
        ///	<returns>int - denotes result..</returns>
        public int UpdateFromSelectWithTable(DataSet dataSet, string srcTable, string sMatchingSelectStatement, VxDbCommand updateCommand, VxDbCommand deleteCommand, VxDbCommand insertCommand)
        {
            if (!CheckSetConnection())
            {
                throw new NullReferenceException("No connection specified");
            }
            if (adapter != null)
            {
                adapter.Dispose();
            }
            adapter = new VxDataAdapter(sMatchingSelectStatement, connection);
            // Each command that is supplied is put on the adapter and moved onto this connection.
            // The builder then generates only the commands still missing. For example, giving only
            // an updateCommand means insert and delete are generated.
            if (updateCommand != null)
            {
                adapter.UpdateCommand = updateCommand;
                updateCommand.Connection = connection;
            }
            if (deleteCommand != null)
            {
                adapter.DeleteCommand = deleteCommand;
                deleteCommand.Connection = connection;
            }
            if (insertCommand != null)
            {
                adapter.InsertCommand = insertCommand;
                insertCommand.Connection = connection;
            }
            VxDbCommandBuilder cmdBldr = new VxDbCommandBuilder(adapter);
            // Only the rows of srcTable in the data set are written back.
            return Update(dataSet, srcTable);
        }
        #endregion

        #region BeginTransaction

        ///	<summary>
        ///	BeginTransaction() - Begins a transaction.
        ///	</summary>
        public VxDbTransaction BeginTransaction()
        {
            if (!CheckSetConnection())
            {
                throw new NullReferenceException("No connection specified");
            }
            // The flag records whether the transaction opened the connection. Commit and rollback
            // close it only in that case.
            if (connection.State != ConnectionState.Open)
            {
                connection.Open();
                transactionOpenedConnection = true;
            }
            else
            {
                transactionOpenedConnection = false;
            }
            // Every command created afterwards takes this transaction, until a commit or rollback
            // clears it.
            transaction = connection.BeginTransaction();
            return transaction;
        }
        #endregion

        #region CommitTransaction

        ///	<summary>
        ///	CommitTransaction() - Commits a transaction.
        ///	</summary>
        public void CommitTransaction()
        {
            if (transaction != null)
            {
                transaction.Commit();
                // The field is cleared so that later commands run outside any transaction.
                transaction = null;
                if (transactionOpenedConnection)
                {
                    if (connection != null)
                    {
                        connection.Close();
                        // The field is set to null so that the next call builds a fresh connection
                        // from the connection string. If the string is empty, that next call finds
                        // no connection.
                        connection = null;
                        transactionOpenedConnection = false;
                    }
                }
            }
        }
        #endregion

        #region RollBackTransaction

        ///	<summary>
        ///	RollBackTransaction() - Rolls back a transaction from a pending state.
        ///	</summary>
        public void RollBackTransaction()
        {
            if (transaction != null)
            {
                transaction.Rollback();
                // The rollback path disposes the transaction, while the commit path only drops the
                // reference.
                transaction.Dispose();
                transaction = null;
                if (transactionOpenedConnection)
                {
                    if (connection != null)
                    {
                        connection.Close();
                        // The connection is dropped just as it is after a commit, so the next call
                        // builds a new one.
                        connection = null;
                        transactionOpenedConnection = false;
                    }
                }
            }
        }
        #endregion

        #region public bool  IsInTransaction()

        ///	<summary>
        ///	IsInTransaction() - Does the connection have a pending transaction ?.
        ///	</summary>
        ///	<returns>bool - is pending ..</returns>
        public bool IsInTransaction
        {
            get
            {
                // True from BeginTransaction until a commit or rollback clears the field.
                return (transaction != null);
            }
        }
        #endregion

        #region OpenConnection

        ///	<summary>
        ///	OpenConnection() - Open the connection..
        ///	</summary>
        ///	<returns>bool - denotes success</returns>
        public bool OpenConnection()
        {
            // This also creates the connection from the string and type if none exists yet. It
            // returns false when neither is available.
            if (!CheckSetConnection())
            {
                return false;
            }
            // Opening the connection here keeps it open across later calls, because each method
            // closes only connections it opened itself.
            if (connection.State != ConnectionState.Open)
            {
                connection.Open();
            }
            return ConnectionState.Open == connection.State;
        }
        #endregion

        #region CloseConnection

        ///	<summary>
        ///	CloseConnection() - Close the connection..
        ///	</summary>
        ///	<returns>bool - denotes success</returns>
        public bool CloseConnection()
        {
            if (!CheckSetConnection())
            {
                return false;
            }
            // An already closed connection is left as it is, and the result is true.
            if (connection.State != ConnectionState.Closed)
            {
                // The connection is disposed but the field keeps it. Later calls reuse this same
                // object and do not build a new one.
                connection.Close();
                connection.Dispose();
            }
            return ConnectionState.Closed == connection.State;
        }
        #endregion

        #region GetIsolationLevelCommand

        /// <summary>
        /// Return the isolation level command string
        /// </summary>
        /// <returns></returns>
        private String GetIsolationLevelCommand()
        {
            // Default and any value not listed give an empty prefix, so the query text goes out
            // unchanged.
            switch (this.isolationLevel)
            {
                case VxDbClientIsolationLevel.Default:
                    return "";
                case VxDbClientIsolationLevel.ReadCommitted:
                    // The isolation level travels as text in front of the query, not through the
                    // connection's transaction API. SET TRANSACTION ISOLATION LEVEL applies to the
                    // session from that point on, so it covers the statement that follows in the
                    // same batch. For example, ReadCommitted with "SELECT 1" sends "\r\n SET
                    // TRANSACTION ISOLATION LEVEL READ COMMITTED \r\nSELECT 1". The line breaks
                    // keep the SET statement apart from whatever text follows it.
                    return "\r\n SET TRANSACTION ISOLATION LEVEL READ COMMITTED \r\n";
                case VxDbClientIsolationLevel.ReadUncommitted:
                    return "\r\n SET TRANSACTION ISOLATION LEVEL READ UNCOMMITTED \r\n";

                case VxDbClientIsolationLevel.RepeatableRead:
                    return "\r\n SET TRANSACTION ISOLATION LEVEL REPEATABLE READ \r\n";
                case VxDbClientIsolationLevel.Snapshot:
                    return "\r\n SET TRANSACTION ISOLATION LEVEL SNAPSHOT \r\n";
                case VxDbClientIsolationLevel.Serializable:
                    return "\r\n SET TRANSACTION ISOLATION LEVEL SERIALIZABLE \r\n";
                default:
                    return "";
            }
        }
        #endregion

        #region CheckSetConnection
        /// <summary>
        /// The connection is built lazily, only when none exists and both a non-empty connection
        /// string and a database type other than None are set. A connection set through the
        /// Connection property is used as it is. False means there is nothing to run against.
        /// </summary>
        private bool CheckSetConnection()
        {
            if (connection == null)
            {
                // An empty connection string or VxDbType.Undefined leaves the connection null, so
                // callers return their failure value or throw.
                if (this.connectionString.Length > 0 && this.databaseType != VxDbType.Undefined)
                {
                    connection = new VxDbConnection(this.databaseType, this.connectionString);
                }
            }
            return connection != null;
        }
        #endregion

        #region Dispose

        /// <summary>
        /// Releases the command, the adapter and the connection. It does not roll back a pending
        /// transaction.
        /// </summary>
        public void Dispose()
        {
            if (cmd != null)
            {
                cmd.Dispose();
            }
            if (adapter != null)
            {
                adapter.Dispose();
            }
            if (connection != null)
            {
                if (ConnectionState.Open == connection.State)
                {
                    connection.Close();
                }
                connection.Dispose();
            }
            // The connection string is cleared, but the field keeps the disposed connection.
            this.connectionString = string.Empty;
        }
        #endregion

        #endregion

        #region ENUM

        /// <summary>
        /// Holds available transaction isolation levels
        /// </summary>
        public enum VxDbClientIsolationLevel
        {
            /// <summary>
            /// Default
            /// </summary>
            Default = 0,
            /// <summary>
            /// ReadUncommitted
            /// </summary>
            ReadUncommitted = 1,
            /// <summary>
            /// ReadCommitted
            /// </summary>
            ReadCommitted = 2,
            /// <summary>
            /// RepeatableRead
            /// </summary>
            RepeatableRead = 3,
            /// <summary>
            /// Snapshot
            /// </summary>
            Snapshot = 4,
            /// <summary>
            /// Serializable
            /// </summary>
            Serializable = 5
        };
        #endregion
    }
}
