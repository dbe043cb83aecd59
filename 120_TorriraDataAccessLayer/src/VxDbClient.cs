using System;
using System.Data;
using System.Xml;
using System.Data.SqlClient;

using NLog;

namespace Torrira.DataAccessLayer {
  /// <summary>
  /// Torrira database access object, wrapping the Microsoft data connection API
  /// </summary>
  public class VxDbClient : IDisposable {

    #region Private attributes
    /// <summary>
    /// Created lazily by CheckSetConnection from the connection string and database type, and
    /// reused by every later call on this instance.
    /// </summary>
    private VxDbConnection _connection;
    private VxDbTransaction _transaction;
    /// <summary>
    /// Set only when BeginTransaction had to open the connection, so commit or rollback closes it
    /// only in that case.
    /// </summary>
    private bool _transactionOpenedConnection;
    private VxDbType _databaseType = VxDbType.Sql;
    /// <summary>
    /// Time in seconds to wait for the command to execute. 0 means no timeout. default is 600
    /// </summary>
    private int _cmdTimeout = 600;
    private string _connectionString = string.Empty;
    private VxDataAdapter _adapter;
    private VxDbCommand _cmd;
    #endregion

    /// <summary>
    /// Initializes a new instance of the <see cref="VxDbClient"/> class.
    /// </summary>
    public VxDbClient() {

      _connection = null;
      _databaseType = VxDbType.Sql;
    }
    /// <summary>
    /// When true, a connection opened by a single call stays open afterwards instead of being
    /// closed when that call ends.
    /// </summary>
    private bool persistableConnection;
    /// <summary>
    /// Gets or sets a value indicating whether [persistable connection].
    /// </summary>
    /// <value>
    /// 	<c>true</c> if [persistable connection]; otherwise, <c>false</c>.
    /// </value>
    public bool PersistableConnection {
      get {
        return persistableConnection;
      }
      set {
        persistableConnection = value;
      }
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="VxDbClient" /> class.
    /// </summary>
    /// <param name="_persistableConnection">if set to <c>true</c> [_persistable connection].</param>
    public VxDbClient(bool _persistableConnection) {

      persistableConnection = _persistableConnection;
      _connection = null;
      _databaseType = VxDbType.Sql;
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="VxDbClient"/> class, uses SQL Server by default
    /// </summary>
    /// <param name="ConnectionString">
    /// The connection string.
    /// </param>
    public VxDbClient(string ConnectionString) : this(VxDbType.Sql, ConnectionString) {
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="VxDbClient"/> class.
    /// </summary>
    /// <param name="DatabaseType">
    /// Type of the database to connect to.  A <see cref="VxDbType"/> value must be provided.
    /// </param>
    /// <param name="ConnectionString">
    /// A connection string on which to connect to the database specified by <paramref name="DatabaseType"/>
    /// </param>
    public VxDbClient(VxDbType DatabaseType, string ConnectionString) {

      _connectionString = ConnectionString;
      _databaseType = DatabaseType;
    }

    /// <summary>
    /// Gets or sets the type of the database.
    /// </summary>
    /// <value>The type of the database.</value>
    public VxDbType DatabaseType {
      get {
        return _databaseType;
      }
      set {
        _databaseType = value;
      }
    }

    /// <summary>
    /// Gets or sets the database connection string.
    /// </summary>
    /// <value>The connection string used to connect to the database.</value>
    public string ConnectionString {
      get {
        return _connectionString;
      }
      set {
        _connectionString = value;
      }
    }

    /// <summary>
    /// Gets or sets the connection.
    /// </summary>
    /// <value>The connection.</value>
    public VxDbConnection Connection {
      get {
        return _connection;
      }
      set {
        _connection = value;
      }
    }

    /// <summary>
    /// Gets or sets the command timeout.
    /// </summary>
    /// <value>Time in seconds to wait for the command to execute. 0 means no timeout.</value>
    public int CommandTimeout {
      get {
        return _cmdTimeout;
      }
      set {
        _cmdTimeout = value;
      }
    }

    /// <summary>
    /// Gets the adapter.
    /// </summary>
    /// <value>The adapter.</value>
    public VxDataAdapter Adapter {
      get {
        return _adapter;
      }
    }

    #region Generic Database Methods



    #region Non-Stored Procedures
    /// <summary>
    /// Tests the connection.
    /// </summary>
    /// <returns></returns>
    public bool TestConnection() {
      var bIsConnected = false;
      VxDbConnection con = null;
      try {
        // If the string is empty or the type is None, con stays null and Open throws; the catch
        // then reports false instead of letting the exception escape.
        if (_connectionString.Length > 0 && _databaseType != VxDbType.None) {
          con = new VxDbConnection(_databaseType, _connectionString);
        }

        // Uses its own connection, so testing never changes the state of the shared connection.
        con.Open();
        bIsConnected = true;
      } catch (Exception exp) {
        LogManager.GetLogger("Torrira.Framework").Warn("Could not establish connection to database. {0}", exp.Message);

        bIsConnected = false;

      } finally {
        if (con != null) {
          con.Close();
        }
      }
      return bIsConnected;
    }
    /// <summary>
    /// Executes the non query.
    /// </summary>
    /// <param name="sQuery">The s query.</param>
    /// <returns>Returns true if the statement was executed</returns>
    public bool ExecuteNonQuery(string sQuery) {
      bool result = false;
      bool opened = true;

      // Only one command is kept per client; starting a new call disposes the previous one, so a
      // reader or result still tied to it must be finished first.
      if (_cmd != null) {
        _cmd.Dispose();
      }

      _cmd = null;

      // An empty or blank query counts as success without touching the database. A null query
      // throws here before any connection is made.
      if (sQuery.Trim().Length == 0) {
        return true;
      }

      if (!CheckSetConnection()) {
        return false;
      }

      try {
        // open connection if for some reason it isn't open
        if (_connection.State != ConnectionState.Open) {
          // Remembers that this call opened the connection, so finally closes only what it opened
          // unless the connection is persistable.
          opened = false;
          _connection.Open();
        }

        _cmd = new VxDbCommand(sQuery, _connection);

        if (_cmd != null) {
          // Every command joins the current transaction when one is active; a null transaction
          // leaves it outside any transaction.
          _cmd.Transaction = _transaction;
          _cmd.CommandTimeout = _cmdTimeout;

          _cmd.ExecuteNonQuery();
          result = true;
        }
      } catch (Exception exp) {
        LogManager.GetLogger("Torrira.Framework").ErrorException(exp.Message, exp);
        throw exp;

      } finally {
        if (!opened && !persistableConnection) { _connection.Close(); }
      }

      return result;
    }

    /// <summary>
    /// Executes the non query.
    /// </summary>
    /// <param name="sQuery">The query string to execute.</param>
    /// <param name="Params">The params.</param>
    /// <returns>Returns the number of rows affected by the non query statement</returns>
    public int ExecuteNonQuery(string sQuery, VxDbParameter[] Params) {
      var open = true;
      int result = -1;

      if (_cmd != null) {
          _cmd.Dispose();
      }

      _cmd = null;

      // A blank query returns 0 affected rows, while a missing connection returns -1, so callers
      // can tell the two cases apart.
      if (sQuery.Trim().Length == 0) {
        return 0;
      }

      if (!CheckSetConnection()) {
        return -1;
      }

      try {
        _cmd = new VxDbCommand(sQuery, _connection);
        _cmd.Transaction = _transaction;
        _cmd.CommandTimeout = _cmdTimeout;

        if (Params != null) {
          foreach (var t in Params) {
            // Parameters are added to this command and cleared again in finally, so the same
            // parameter objects can be passed to a later call.
            _cmd.Parameters.Add(t);
          }
        }

        // open connection if for some reason it isn't open
        if (_connection.State != ConnectionState.Open) {
          open = false;
          _connection.Open();
        }

        result = _cmd.ExecuteNonQuery();

        if (!open) {
          if (!persistableConnection) {
            _connection.Close();
          }

          // Reset after the normal close so finally does not close the connection a second time.
          open = true;
        }       
      } catch (Exception exp) {
        LogManager.GetLogger("Torrira.Framework").ErrorException(exp.Message, exp);
        throw exp;

      } finally {
        if (_cmd != null) {
          _cmd.Parameters.Clear();
        }
        if (!open && !persistableConnection) { _connection.Close(); }
      }

      return result;
    }

    /// <summary>
    /// Executes the query.
    /// </summary>
    /// <param name="sQuery">The query string to execute.</param>
    /// <returns></returns>
    public DataSet ExecuteQuery(string sQuery) {

      return ExecuteQuery(sQuery, (VxDbParameter[])null);
    }
    public DataSet ExecuteQuery(string sQuery, bool RowIndex) {

      return ExecuteQuery(sQuery, (VxDbParameter[])null, RowIndex);
    }

    /// <summary>
    /// Executes the query.
    /// </summary>
    /// <param name="sQuery">The S query.</param>
    /// <param name="Params">The params.</param>
    /// <returns></returns>
    public DataSet ExecuteQuery(string sQuery, VxDbParameter[] Params) {

      return ExecuteQuery(sQuery, Params, false);
    }

    /// <summary>
    /// Executes the query.
    /// </summary>
    /// <param name="sQuery">The S query.</param>
    /// <param name="Params">The params.</param>
    /// <param name="RowIndex">if set to <c>true</c> [row index].</param>
    /// <returns></returns>
    public DataSet ExecuteQuery(string sQuery, VxDbParameter[] Params, bool RowIndex) {
      DataSet ds = null;
      try {
        ds = new DataSet();
        // A false result means neither a data set nor a table was usable or no connection could be
        // made; the empty data set is disposed and null is returned.
        if (!ExecuteQuery(sQuery, ds, Params, null, RowIndex, null)) {
          if (ds != null) {
            ds.Dispose();
          }
          ds = null;
        }
      } catch (Exception exp) {

        LogManager.GetLogger("Torrira.Framework").ErrorException(exp.Message + ": " + sQuery, exp);

        if (ds != null) {
          ds.Dispose();
        }
        throw;
      }

      return ds;
    }

    /// <summary>
    /// Executes the query.
    /// </summary>
    /// <param name="sQuery">The S query.</param>
    /// <param name="dt">The dt.</param>
    /// <returns></returns>
    public bool ExecuteQuery(string sQuery, DataTable dt) {

      return ExecuteQuery(sQuery, null, null, dt, false, null);
    }

    /// <summary>
    /// Executes the query.
    /// </summary>
    /// <param name="sQuery">The S query.</param>
    /// <param name="dt">The dt.</param>
    /// <param name="RowIndex">if set to <c>true</c> [row index].</param>
    /// <returns></returns>
    public bool ExecuteQuery(string sQuery, DataTable dt, bool RowIndex) {

      return ExecuteQuery(sQuery, null, null, dt, RowIndex, null);
    }

    /// <summary>
    /// Executes the query.
    /// </summary>
    /// <param name="_sQuery">The S query.</param>
    /// <param name="_ds">The DataSet.</param>
    /// <param name="_mappingTableNames">The mapping table names.</param>
    /// <returns></returns>
    public bool ExecuteQuery(string _sQuery, DataSet _ds, string[] _mappingTableNames) {

      return ExecuteQuery(_sQuery, _ds, null, null, false, _mappingTableNames);
    }

    /// <summary>
    /// Executes the query.
    /// </summary>
    /// <param name="sQuery">The S query.</param>
    /// <param name="ds">The ds.</param>
    /// <param name="Params">The params.</param>
    /// <param name="dt">The dt.</param>
    /// <param name="RowIndex">if set to <c>true</c> [row index].</param>
    /// <param name="_mappingTableNames">The mapping table names.</param>
    /// <returns></returns>
    public bool ExecuteQuery(string sQuery, DataSet ds, VxDbParameter[] Params, DataTable dt, bool RowIndex, string[] _mappingTableNames) {
      bool result = false;

      // At least one target is needed; when both are given, only the table is filled.
      if ((ds == null) && (dt == null)) {
        return false;
      }

      if (_adapter != null) {
        _adapter.Dispose();
      }

      _adapter = null;

      if (_cmd != null) {
        _cmd.Parameters.Clear();
        _cmd.Dispose();
      }

      _cmd = null;
      if (!CheckSetConnection()) {
        return false;
      }

      try {
        _cmd = new VxDbCommand(sQuery, _connection);

        if (_cmd != null) {
          // The connection is not opened here; the adapter's Fill opens and closes it itself when
          // it finds it closed.
          _cmd.Transaction = _transaction;
          _cmd.CommandTimeout = _cmdTimeout;

          if (Params != null) {
            _cmd.Parameters.Clear();
            for (int idx = 0; idx < Params.Length; idx++) {
              _cmd.Parameters.Add(Params[idx]);
            }
          }

          _adapter = new VxDataAdapter(_cmd);

          if (_adapter != null) {
            if (dt != null) {
              if (RowIndex) {
                // The auto-increment ROWINDEX column is added before Fill, so each loaded row gets
                // a sequential key 0, 1, 2 and so on, which serves as the primary key.
                var datacolumn = new DataColumn("ROWINDEX") { AutoIncrement = true };
                dt.Columns.Add(datacolumn);
                dt.PrimaryKey = new[] { datacolumn };
              }

              _adapter.Fill(dt);
              result = true;
            } else {
              if (RowIndex) {
                // With a data set, the index column goes into a table named "table", which is
                // separate from the adapter's default "Table" unless the data set compares names
                // without regard to case.
                var dtTable = new DataTable("table");
                var datacolumn = new DataColumn("ROWINDEX") { AutoIncrement = true };
                dtTable.Columns.Add(datacolumn);
                dtTable.PrimaryKey = new[] { datacolumn };
                ds.Tables.Add(dtTable);
              }

              if ((_mappingTableNames != null) && (_mappingTableNames.Length > 0)) {
                for (int idx = 0; idx < _mappingTableNames.Length; idx++) {
                  // The adapter names result sets Table, Table1, Table2 and so on, so with names
                  // {"A","B"} the first result set becomes A and the second becomes B.
                  if (idx > 0) {
                    _adapter.TableMappings.Add(string.Format("Table{0}", idx), _mappingTableNames[idx]);
                  } else {
                    _adapter.TableMappings.Add("Table", _mappingTableNames[0]);
                  }
                }
              }

              _adapter.Fill(ds);
              if (_cmd != null) {
                _cmd.Parameters.Clear();
              }

              result = true;
            }
          }
        }
      } catch (Exception exp) {
        LogManager.GetLogger("Torrira.Framework").ErrorException(exp.Message, exp);
        // The caller's data set is disposed on failure, so it must not be used after an exception.
        if (ds != null) {
          ds.Dispose();
        }
        throw exp;
      }

      return result;
    }

    /// <summary>
    /// Executes the reader.
    /// </summary>
    /// <param name="sQuery">The S query.</param>
    /// <returns></returns>
    public VxDataReader ExecuteReader(string sQuery) {
      VxDataReader result = null;

      if (_cmd != null) {
        _cmd.Dispose();
      }

      _cmd = null;

      if (!CheckSetConnection()) {
        return null;
      }

      // Unlike the other calls, no try block is used here, so a failure propagates without being
      // logged.
      _cmd = new VxDbCommand(sQuery, _connection);

      if (_cmd != null) {
        _cmd.Transaction = _transaction;
        _cmd.CommandTimeout = _cmdTimeout;

        // open connection if for some reason it isn't open
        if (_connection.State != ConnectionState.Open) {
          _connection.Open();
        }

        // The reader depends on the open connection and on _cmd; the next call on this client
        // disposes that command, so the reader has to be read to the end first.
        result = _cmd.ExecuteReader();
      }

      return result;
    }

    /// <summary>
    /// Executes the reader.
    /// </summary>
    /// <param name="sQuery">The S query.</param>
    /// <param name="Params">The params.</param>
    /// <returns></returns>
    public VxDataReader ExecuteReader(string sQuery, VxDbParameter[] Params) {
      VxDataReader result = null;

      if (_cmd != null) {
        _cmd.Dispose();
      }

      _cmd = null;

      if (!CheckSetConnection()) {
        return null;
      }

      _cmd = new VxDbCommand(sQuery, _connection);

      if (_cmd != null) {
        _cmd.Transaction = _transaction;
        _cmd.CommandTimeout = _cmdTimeout;
        if (Params != null) {
          for (int idx = 0; idx < Params.Length; idx++) {
            _cmd.Parameters.Add(Params[idx]);
          }
        }

        // open connection if for some reason it isn't open
        if (_connection.State != ConnectionState.Open) {
          _connection.Open();
        }

        // CloseConnection closes the shared connection when the reader is closed, so any later
        // call will open it again.
        result = _cmd.ExecuteReader(CommandBehavior.CloseConnection);
      }
      return result;
    }

    /// <summary>
    /// Executes the XML.
    /// </summary>
    /// <param name="sQuery">The S query.</param>
    /// <returns></returns>
    public XmlReader ExecuteXML(string sQuery) {
      XmlReader result = null;

      if (_cmd != null) {
        _cmd.Dispose();
      }
      _cmd = null;
      if (!CheckSetConnection()) {
        return null;
      }

      _cmd = new VxDbCommand(sQuery, _connection);

      if (_cmd != null) {
        _cmd.Transaction = _transaction;
        _cmd.CommandTimeout = _cmdTimeout;

        // open connection if for some reason it isn't open
        if (_connection.State != ConnectionState.Open) {
          _connection.Open();
        }
        // Works only when the command wraps a SqlCommand; for any other database type the cast
        // throws.
        result = ((SqlCommand)_cmd.DbCommand).ExecuteXmlReader();
      }

      return result;
    }

    /// <summary>
    /// Retrieves the scalar.
    /// </summary>
    /// <param name="sQuery">The query string to execute.</param>
    /// <returns>Scalar value of the specified query</returns>
    public object RetrieveScalar(string sQuery) {

      return RetrieveScalar(sQuery, null);
    }

    /// <summary>
    /// Retrieves the scalar.
    /// </summary>
    /// <param name="sQuery">The S query.</param>
    /// <param name="Params">The params.</param>
    /// <returns></returns>
    public object RetrieveScalar(string sQuery, VxDbParameter[] Params) {

      var open = true;
      if (_cmd != null) {
        _cmd.Dispose();
      }

      _cmd = null;

      if (!CheckSetConnection()) {
        return null;
      }

      try {
        _cmd = new VxDbCommand(sQuery, _connection);

        if (_cmd != null) {
          _cmd.Transaction = _transaction;
          _cmd.CommandTimeout = _cmdTimeout;

          if (Params != null) {
            for (int i = 0; i < Params.Length; i++) {
              _cmd.Parameters.Add(Params[i]);
            }
          }

          // open connection if it is closed
          if (_connection.State == ConnectionState.Closed) {
            open = false;
            _connection.Open();
          }

          // The value is returned from inside try, so finally still clears the parameters and
          // closes the connection when this call opened it.
          return _cmd.ExecuteScalar();
        }
      } catch (Exception exp) {
        LogManager.GetLogger("Torrira.Framework").ErrorException(exp.Message, exp);
        throw exp;

      } finally {
        if (_cmd != null) {
          _cmd.Parameters.Clear();
        }
        // The connection was already confirmed by CheckSetConnection; this extra null test only
        // guards finally.
        if (_connection != null && !open && !persistableConnection) { _connection.Close(); }
      }

      return null;
    }
    #endregion

    #region Stored Procedures

    /// <summary>
    /// Executes the stored proc.
    /// </summary>
    /// <param name="spName">The stored procedure name to execute.</param>
    /// <param name="Params">Array of the applicable parameters</param>
    /// <returns>Returns a <see cref="DataSet"/> with the results of the stored procedure</returns>
    public DataSet ExecuteStoredProc(string spName, VxDbParameter[] Params) {
      DataSet ds = null;
      var open = true;
      if (_adapter != null) {
        _adapter.Dispose();
      }
      _adapter = null;

      if (_cmd != null) {
        _cmd.Dispose();
      }

      _cmd = null;

      if (!CheckSetConnection()) {
        return null;
      }

      try {
        _cmd = new VxDbCommand(spName, _connection);
        _cmd.Transaction = _transaction;
        _cmd.CommandTimeout = _cmdTimeout;

        // The name is sent as a procedure name, not as SQL text, so it must not contain arguments.
        _cmd.CommandType = CommandType.StoredProcedure;

        if (Params != null) {
          for (int i = 0; i < Params.Length; i++) {
            _cmd.Parameters.Add(Params[i]);
          }
        }

        // open connection if for some reason it isn't open
        if (_connection.State != ConnectionState.Open) {
          open = false;
          _connection.Open();
        }

        _adapter = new VxDataAdapter(_cmd);
        ds = new DataSet();
        // Each result set of the procedure becomes its own table, named Table, Table1 and so on.
        _adapter.Fill(ds);

        if (!open) {
          if (!persistableConnection) {
            _connection.Close();
          }

          open = true;
        }
      } catch (Exception exp) {
        if (ds != null) {
          ds.Dispose();
        }

        LogManager.GetLogger("Torrira.Framework").ErrorException(exp.Message + "  " + spName, exp);
        throw exp;
      } finally {
        if (_cmd != null) {
          _cmd.Parameters.Clear();
        }
        if (!open && !persistableConnection) { _connection.Close(); }
        if (_adapter != null) {
          // The adapter is disposed but the field still refers to it, so a later Update call will
          // use the disposed adapter.
          _adapter.Dispose();

        }
      }



      return ds;
    }

    /// <summary>
    /// Executes the stored proc.
    /// </summary>
    /// <param name="dt">The dt.</param>
    /// <param name="spName">Name of the sp.</param>
    /// <param name="Params">The params.</param>
    /// <returns></returns>
    public DataSet ExecuteStoredProc(DataTable dt, string spName, params VxDbParameter[] Params) {
      DataSet ds = null;
      var open = true;

      if (_adapter != null) {
        _adapter.Dispose();
      }

      _adapter = null;

      if (_cmd != null) {
        _cmd.Dispose();
      }

      _cmd = null;

      if (!CheckSetConnection()) {
        return null;
      }
      try {
        _cmd = new VxDbCommand(spName, _connection);
        _cmd.Transaction = _transaction;
        _cmd.CommandTimeout = _cmdTimeout;

        _cmd.CommandType = CommandType.StoredProcedure;

        if (Params != null) {
          for (int i = 0; i < Params.Length; i++) {
            _cmd.Parameters.Add(Params[i]);
          }
        }

        // open connection if for some reason it isn't open
        if (_connection.State != ConnectionState.Open) {
          open = false;
          _connection.Open();
        }

        _adapter = new VxDataAdapter(_cmd);
        ds = new DataSet();
        // The rows go into the caller's table; the returned data set stays empty.
        _adapter.Fill(dt);

        if (!open) {
          if (!persistableConnection) {
            _connection.Close();
          }

          open = true;
        }
      } catch (Exception exp) {
        if (ds != null) {
          ds.Dispose();
        }

        LogManager.GetLogger("Torrira.Framework").ErrorException(exp.Message + " : " + spName, exp);
        throw exp;
      } finally {
        if (_cmd != null) {
          _cmd.Parameters.Clear();
        }
        if (!open && !persistableConnection) { _connection.Close(); }
        if (_adapter != null) {
          _adapter.Dispose();
        }
      }

      return ds;
    }

    /// <summary>
    /// Executes the stored proc.
    /// </summary>
    /// <param name="spName">Name of the sp.</param>
    /// <param name="Params">Array of the applicable parameters</param>
    /// <returns>Returns a <see cref="VxDbCommand.ExecuteNonQuery"/> Value</returns>
    public int ExecuteNonQueryStoredProc(string spName, VxDbParameter[] Params) {
      var open = true;
      int result = -1;

      if (_cmd != null) {
        _cmd.Dispose();
      }

      _cmd = null;

      if (!CheckSetConnection()) {
        return -1;
      }

      try {
        _cmd = new VxDbCommand(spName, _connection);
        _cmd.Transaction = _transaction;
        _cmd.CommandTimeout = _cmdTimeout;

        _cmd.CommandType = CommandType.StoredProcedure;

        if (Params != null) {
          for (int i = 0; i < Params.Length; i++) {
            _cmd.Parameters.Add(Params[i]);
          }
        }

        // open connection if for some reason it isn't open
        if (_connection.State != ConnectionState.Open) {
          open = false;
          _connection.Open();
        }

        result = _cmd.ExecuteNonQuery();

        if (!open) {
          if (!persistableConnection) {
            _connection.Close();
          }

          open = true;
        }
      } catch (Exception exp) {
        LogManager.GetLogger("Torrira.Framework").ErrorException(exp.Message + " : " + spName, exp);
        throw exp;
      } finally {
        if (_cmd != null) {
          _cmd.Parameters.Clear();
        }
        if (!open && !persistableConnection) { _connection.Close(); }
      }

      return result;
    }

    /// <summary>
    /// Retrieves the scalar stored procedure.
    /// </summary>
    /// <param name="spName">Name of the sp.</param>
    /// <param name="Params">Array of the applicable parameters</param>
    /// <returns>Returns The first column of the first row in the resultset from
    ///     the stored procedure. Extra columns or rows are ignored</returns>
    public object RetrieveScalarStoredProc(string spName, VxDbParameter[] Params) {
      bool open = true;
      if (_cmd != null) {
        _cmd.Dispose();
      }

      _cmd = null;

      if (!CheckSetConnection()) {
        // A missing connection returns -1 as an object rather than null, so callers cannot tell it
        // from a real value of -1.
        return -1;
      }

      try {
        _cmd = new VxDbCommand(spName, _connection);
        _cmd.Transaction = _transaction;
        _cmd.CommandTimeout = _cmdTimeout;

        _cmd.CommandType = CommandType.StoredProcedure;

        if (Params != null) {
          for (int i = 0; i < Params.Length; i++) {
            _cmd.Parameters.Add(Params[i]);
          }
        }

        // open connection if for some reason it isn't open
        if (_connection.State != ConnectionState.Open) {
          open = false;
          _connection.Open();
        }

        object retVal = _cmd.ExecuteScalar();

        if (!open) {
          if (!persistableConnection) {
            _connection.Close();
          }

          open = true;
        }
        // Returning inside try still runs finally, which clears the parameters.
        return retVal;
      } catch (Exception exp) {
        LogManager.GetLogger("Torrira.Framework").ErrorException(exp.Message + " : " + spName, exp);
        throw exp;
      } finally {
        if (_cmd != null) {
          _cmd.Parameters.Clear();
        }
        if (!open && !persistableConnection) { _connection.Close(); }
      }
    }
    #endregion
    #endregion


    #region Adapter
    /// <summary>
    /// Updates the specified data set.
    /// </summary>
    /// <param name="dataSet">The data set.</param>
    /// <returns></returns>
    public int Update(DataSet dataSet) {

      // The Update overloads use the adapter left by the last query or stored procedure call, so
      // that call must come first.
      if (!CheckSetConnection()) {
        throw new NullReferenceException("No connection specified");
      }
      if (_adapter == null) {
        throw new NullReferenceException("No adapter specified");
      }
      return _adapter.Update(dataSet);
    }

    /// <summary>
    /// Updates the specified table.
    /// </summary>
    /// <param name="table">The table.</param>
    /// <returns></returns>
    public int Update(DataTable table) {

      if (!CheckSetConnection()) {
        throw new NullReferenceException("No connection specified");
      }

      if (_adapter == null) {
        throw new NullReferenceException("No adapter specified");
      }
      return _adapter.Update(table);
    }

    /// <summary>
    /// Updates the specified data set.
    /// </summary>
    /// <param name="dataSet">The data set.</param>
    /// <param name="srcTable">The source table.</param>
    /// <returns></returns>
    public int Update(DataSet dataSet, string srcTable) {

      if (!CheckSetConnection()) {
        throw new NullReferenceException("No connection specified");
      }
      if (_adapter == null) {
        throw new NullReferenceException("No adapter specified");
      }
      return _adapter.Update(dataSet, srcTable);
    }

    /// <summary>
    /// Updates the specified data rows.
    /// </summary>
    /// <param name="dataRows">The data rows.</param>
    /// <returns></returns>
    public int Update(DataRow[] dataRows) {

      if (!CheckSetConnection()) {
        throw new NullReferenceException("No connection specified");
      }

      if (_adapter == null) {
        throw new NullReferenceException("No adapter specified");
      }
      return _adapter.Update(dataRows);
    }

    /// <summary>
    /// Updates the specified table.
    /// </summary>
    /// <param name="table">The table.</param>
    /// <param name="sMatchingSelectStatement">A valid select statement to mat the task being updated</param>
    /// <returns></returns>
    public int Update(DataTable table, string sMatchingSelectStatement) {

      if (!CheckSetConnection()) {
        throw new NullReferenceException("No connection specified");
      }

      if (_adapter != null) {
        _adapter.Dispose();
      }

      // The select must return the key columns of a single table, because the command builder
      // derives its insert, update and delete statements from it.
      _adapter = new VxDataAdapter(sMatchingSelectStatement, _connection);
      // OverwriteChanges builds update and delete statements that match rows by key only, so the
      // last writer wins instead of failing on a concurrency check.
      VxDbCommandBuilder builder = new VxDbCommandBuilder(_adapter) { ConflictOptions = ConflictOption.OverwriteChanges };
      
      return Update(table);
    }

    /// <summary>
    /// Updates the from select.
    /// </summary>
    /// <param name="dataSet">The data set.</param>
    /// <param name="sMatchingSelectStatement">The s matching select statement.</param>
    /// <returns></returns>
    public int UpdateFromSelect(DataSet dataSet, string sMatchingSelectStatement) {

      if (!CheckSetConnection()) {
        throw new NullReferenceException("No connection specified");
      }

      if (_adapter != null) {
        _adapter.Dispose();
      }

      _adapter = new VxDataAdapter(sMatchingSelectStatement, _connection);
      // Kept only to attach the builder to the adapter; it uses the default conflict option, which
      // compares every original value on update.
      VxDbCommandBuilder builder = new VxDbCommandBuilder(_adapter);

      return Update(dataSet);
    }

    /// <summary>
    /// Updates from select with table.
    /// </summary>
    /// <param name="dataSet">The data set.</param>
    /// <param name="srcTable">The source table.</param>
    /// <param name="sMatchingSelectStatement">The s matching select statement.</param>
    /// <returns></returns>
    public int UpdateFromSelectWithTable(DataSet dataSet,
                                         string srcTable,
                                         string sMatchingSelectStatement) {

      return UpdateFromSelectWithTable(dataSet, srcTable, sMatchingSelectStatement, null, null);

    }

    /// <summary>
    /// Updates from select with table.
    /// </summary>
    /// <param name="dataSet">The data set.</param>
    /// <param name="srcTable">The source table.</param>
    /// <param name="sMatchingSelectStatement">The s matching select statement.</param>
    /// <param name="updateCommand">The update command.</param>
    /// <returns></returns>
    public int UpdateFromSelectWithTable(DataSet dataSet, string srcTable,
                                         string sMatchingSelectStatement,
                                         VxDbCommand updateCommand) {
      return UpdateFromSelectWithTable(dataSet, srcTable, sMatchingSelectStatement, updateCommand, null);

    }

    /// <summary>
    /// Updates from select with table.
    /// </summary>
    /// <param name="dataSet">The data set.</param>
    /// <param name="srcTable">The source table.</param>
    /// <param name="sMatchingSelectStatement">The s matching select statement.</param>
    /// <param name="updateCommand">The update command.</param>
    /// <param name="deleteCommand">The delete command.</param>
    /// <returns></returns>
    public int UpdateFromSelectWithTable(DataSet dataSet,
                                         string srcTable,
                                         string sMatchingSelectStatement,
                                         VxDbCommand updateCommand,
                                         VxDbCommand deleteCommand) {

      if (!CheckSetConnection()) {
        throw new NullReferenceException("No connection specified");
      }

      if (_adapter != null) {
        _adapter.Dispose();
      }

      _adapter = new VxDataAdapter(sMatchingSelectStatement, _connection);

      if (updateCommand != null) {
        // A supplied command replaces the one the builder would generate, and it is rebound to
        // this client's connection.
        _adapter.UpdateCommand = updateCommand;
        updateCommand.Connection = _connection;
      }

      if (deleteCommand != null) {
        _adapter.DeleteCommand = deleteCommand;
        deleteCommand.Connection = _connection;
      }

      VxDbCommandBuilder builder = new VxDbCommandBuilder(_adapter);

      return Update(dataSet, srcTable);
    }
    #endregion

    #region Transactions
    /// <summary>
    /// Begins the transaction.
    /// </summary>
    public void BeginTransaction() {

      if (!CheckSetConnection()) {
        throw new NullReferenceException("No connection specified");
      }


      if (_connection.State != ConnectionState.Open) {
        _connection.Open();
        // The flag records who opened the connection, so CommitTransaction and RollBackTransaction
        // know whether they may close it.
        _transactionOpenedConnection = true;
      } else {
        _transactionOpenedConnection = false;
      }

      // Calls made before commit or rollback all pass this transaction to their commands.
      _transaction = _connection.BeginTransaction();
    }

    /// <summary>
    /// Commits the transaction.
    /// </summary>
    public void CommitTransaction() {

      if (_transaction != null) {
        _transaction.Commit();
        _transaction = null;

        if (_transactionOpenedConnection) {
          if (_connection != null) {
            _connection.Close();
            // Setting the field to null makes the next call build a fresh connection from the
            // connection string.
            _connection = null;
            _transactionOpenedConnection = false;
          }
        }
      }
    }

    /// <summary>
    /// Rolls the back transaction.
    /// </summary>
    public void RollBackTransaction() {

      if (_transaction != null) {
        _transaction.Rollback();
        _transaction = null;

        if (_transactionOpenedConnection) {
          if (_connection != null) {
            _connection.Close();
            _connection = null;
            _transactionOpenedConnection = false;
          }
        }
      }
    }

    /// <summary>
    /// Gets a value indicating whether this instance is in transaction.
    /// </summary>
    /// <value>
    ///     <c>true</c> if this instance is in transaction; otherwise, <c>false</c>.
    /// </value>
    public bool IsInTransaction {
      get {
        return (_transaction != null);
      }
    }
    #endregion

    #region Connection Information Methods
    /// <summary>
    /// Opens the connection.
    /// </summary>
    /// <returns></returns>
    public bool OpenConnection() {

      if (!CheckSetConnection()) {
        return false;
      }

      if (_connection.State != ConnectionState.Open) {
        _connection.Open();
      }

      return ConnectionState.Open == _connection.State;
    }

    /// <summary>
    /// Closes the connection.
    /// </summary>
    /// <returns></returns>
    public bool CloseConnection() {

      if (!CheckSetConnection()) {
        return false;
      }

      if (_connection.State != ConnectionState.Closed) {
        _connection.Close();
        // The field still holds the disposed connection; CheckSetConnection will not replace it,
        // because it is not null.
        _connection.Dispose();
      }

      return _connection.State == ConnectionState.Closed;
    }
    #endregion

    /// <summary>
    /// Checks the set connection.
    /// </summary>
    /// <returns></returns>
    private bool CheckSetConnection() {

      // only set _connection to a new instance if null
      if (_connection == null) {
        // See if we have enough information to even set up connection properly	
        if (_connectionString.Length > 0 && _databaseType != VxDbType.None) {
          // Nothing is created without a connection string and a type other than None; callers
          // then get their failure value or an exception.
          _connection = new VxDbConnection(_databaseType, _connectionString);
        }
      }
      return _connection != null;
    }
    #region IDisposable Members

    /// <summary>
    /// Performs application-defined tasks associated with freeing, releasing, or resetting unmanaged resources.
    /// </summary>
    public void Dispose() {

      if (_cmd != null) {
        _cmd.Dispose();
      }

      if (_adapter != null) {
        _adapter.Dispose();
      }

      if (_connection != null) {
        // Closes only an open connection before disposing; an open transaction is not committed,
        // so disposing rolls its work back.
        if (ConnectionState.Open == _connection.State) {
          _connection.Close();
        }

        _connection.Dispose();
      }

      // Clearing the string stops CheckSetConnection from building a new connection once the
      // existing one is gone.
      _connectionString = string.Empty;
    }

    #endregion
  }
}
