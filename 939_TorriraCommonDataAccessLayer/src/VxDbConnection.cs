/*
 * Wraps one ADO.NET provider connection (SQL Server, Oracle or OLE DB for Access) behind
 * IDbConnection. The provider is chosen from an explicit VxDbType, from the runtime type of a
 * supplied connection, or by parsing the Provider key of a connection string. Each constructor
 * that builds or receives a recognised connection subscribes to its StateChange and InfoMessage
 * events and relays them through this object's own events, turning each provider's info-message
 * arguments into VxInfoMessageEventArgs. Most IDbConnection members forward to the inner
 * connection and fall back to a neutral value (null, empty string, -1 or Closed) when no
 * connection is held. Commands and transactions come back wrapped as VxDbCommand and
 * VxDbTransaction, while the explicit interface versions return the raw provider objects.
 */
using System;
using System.Data;
#region Oracle
using System.Data.OracleClient;
#endregion //Oracle
#region SQL
using System.Data.SqlClient;
#endregion //SQL
#region Access
using System.Data.OleDb;
#endregion //Access

namespace Torrira.Common.DataAccessLayer
{
    public class VxDbConnection : IDbConnection
    {
        /// <summary>
        /// Provider connection being wrapped; it is null when no recognised type was given or after
        /// DatabaseType changes, and every forwarding member checks for that before using it.
        /// </summary>
        private IDbConnection _connection;
        /// <summary>
        /// Provider kind that the casts in DataSource, ServerVersion and the event wiring rely on;
        /// it has to match the runtime type of _connection.
        /// </summary>
        private VxDbType _databaseType;
        /// <summary>
        /// Raised for each state change of the wrapped connection once the relay handler is
        /// attached.
        /// </summary>
        public event StateChangeEventHandler StateChange;
        /// <summary>
        /// Raised with provider-neutral VxInfoMessageEventArgs for each info message of the wrapped
        /// connection.
        /// </summary>
        public event VxInfoMessageEventHandler InfoMessage;
        /// <summary>
        /// Direct cast: yields null when no connection is held and throws InvalidCastException when
        /// the wrapped connection is an Oracle or OLE DB one.
        /// </summary>
        public SqlConnection SqlConnectionObject => (SqlConnection)_connection;
        /// <summary>
        /// Read by each constructor; field initializers run before any constructor body, so
        /// constructors see true here.
        /// </summary>
        private bool _bEventSubscribed = true;
        #region Constructors

        /// <summary>
        /// Leaves the wrapper empty: with no connection, Open and Close do nothing and State
        /// reports Closed.
        /// </summary>
        public VxDbConnection()
        {
            _connection = null;
            _databaseType = VxDbType.Undefined;
        }
        /// <summary>
        /// Adopts an existing provider connection and infers the type from its exact runtime type;
        /// a subclass of one of the three provider classes matches none of the comparisons and is
        /// held with type Undefined.
        /// </summary>
        internal VxDbConnection(IDbConnection conn)
        {
            _connection = conn;
            Type connType;

            // A null connection leaves the type at its default and the connection null.
            if (conn == null)
            {
                return;
            }

            connType = conn.GetType();
            if (connType == typeof(SqlConnection))
            {  // SQL Server DB
                _databaseType = VxDbType.Sql;
                // Hooks the relay handlers so callers subscribe to this object's events instead of
                // the provider's.
                if (_bEventSubscribed)
                {
                    ((SqlConnection)conn).StateChange += VxDbConnection_StateChange;
                    ((SqlConnection)conn).InfoMessage += SqlVxDbConnection_InfoMessage;
                }
                return;
            }

            if (connType == typeof(OracleConnection))
            {  // Oracle DB
                _databaseType = VxDbType.Oracle;
                if (_bEventSubscribed)
                {
                    ((OracleConnection)conn).StateChange += VxDbConnection_StateChange;
                    ((OracleConnection)conn).InfoMessage += OraVxDbConnection_InfoMessage;
                }
                return;
            }

            if (connType == typeof(OleDbConnection))
            {  // OLE DB
                _databaseType = VxDbType.Access;
                if (_bEventSubscribed)
                {
                    ((OleDbConnection)conn).StateChange += VxDbConnection_StateChange;
                    ((OleDbConnection)conn).InfoMessage += OleDbVxDbConnection_InfoMessage;
                }
                return;
            }

            // only support above 3 types
            _databaseType = VxDbType.Undefined;
        }

        /// <summary>
        /// Infers the provider from the Provider key of the string; an unrecognised string leaves
        /// the object empty, with no connection created.
        /// </summary>
        public VxDbConnection(string connectionString)
        {
            if ((_databaseType == VxDbType.Undefined))
            {
                _databaseType = ParseConnectionString(connectionString);
            }
            if ((_databaseType == VxDbType.Undefined))
            {
                return;
            }
            switch (_databaseType)
            {
                case VxDbType.Sql:
                    // The full string, Provider key included, goes to the provider unchanged.
                    _connection = new SqlConnection(connectionString);
                    if (_bEventSubscribed)
                    {
                        ((SqlConnection)_connection).StateChange += VxDbConnection_StateChange;
                        ((SqlConnection)_connection).InfoMessage += SqlVxDbConnection_InfoMessage;
                    }
                    break;
                case VxDbType.Oracle:
                    _connection = new OracleConnection(connectionString);
                    if (_bEventSubscribed)
                    {
                        ((OracleConnection)_connection).StateChange += VxDbConnection_StateChange;
                        ((OracleConnection)_connection).InfoMessage += OraVxDbConnection_InfoMessage;
                    }
                    break;
                case VxDbType.Access:
                    _connection = new OleDbConnection(connectionString);
                    if (_bEventSubscribed)
                    {
                        ((OleDbConnection)_connection).StateChange += VxDbConnection_StateChange;
                        ((OleDbConnection)_connection).InfoMessage += OleDbVxDbConnection_InfoMessage;
                    }
                    break;
            }
        }


        /// <summary>
        /// Goes through the DatabaseType setter, so an Undefined type or one outside the named
        /// cases leaves no connection; the string is handed unparsed to the chosen provider.
        /// </summary>
        public VxDbConnection(VxDbType type, string connectionString)
        {
            DatabaseType = type;
            if ((DatabaseType == VxDbType.Undefined))
            {
                return;
            }
            switch (_databaseType)
            {
                case VxDbType.Sql:
                    _connection = new SqlConnection(connectionString);
                    if (_bEventSubscribed)
                    {
                        ((SqlConnection)_connection).StateChange += VxDbConnection_StateChange;
                        ((SqlConnection)_connection).InfoMessage += SqlVxDbConnection_InfoMessage;
                    }
                    break;
                case VxDbType.Oracle:
                    _connection = new OracleConnection(connectionString);
                    if (_bEventSubscribed)
                    {
                        ((OracleConnection)_connection).StateChange += VxDbConnection_StateChange;
                        ((OracleConnection)_connection).InfoMessage += OraVxDbConnection_InfoMessage;
                    }
                    break;
                case VxDbType.Access:
                    _connection = new OleDbConnection(connectionString);
                    if (_bEventSubscribed)
                    {
                        ((OleDbConnection)_connection).StateChange += VxDbConnection_StateChange;
                        ((OleDbConnection)_connection).InfoMessage += OleDbVxDbConnection_InfoMessage;
                    }
                    break;
                default:
                    // only support above 3 types
                    break;
            }
        }

        /// <summary>
        /// Same as the two-argument constructor but builds a provider connection with no connection
        /// string, which a caller sets later through ConnectionString.
        /// </summary>
        public VxDbConnection(VxDbType type)
        {
            DatabaseType = type;
            if ((DatabaseType == VxDbType.Undefined))
            {
                return;
            }
            switch (_databaseType)
            {
                case VxDbType.Sql:
                    _connection = new SqlConnection();
                    if (_bEventSubscribed)
                    {
                        ((SqlConnection)_connection).StateChange += VxDbConnection_StateChange;
                        ((SqlConnection)_connection).InfoMessage += SqlVxDbConnection_InfoMessage;
                    }
                    break;
                case VxDbType.Oracle:
                    _connection = new OracleConnection();
                    if (_bEventSubscribed)
                    {
                        ((OracleConnection)_connection).StateChange += VxDbConnection_StateChange;
                        ((OracleConnection)_connection).InfoMessage += OraVxDbConnection_InfoMessage;
                    }
                    break;
                case VxDbType.Access:
                    _connection = new OleDbConnection();
                    if (_bEventSubscribed)
                    {
                        ((OleDbConnection)_connection).StateChange += VxDbConnection_StateChange;
                        ((OleDbConnection)_connection).InfoMessage += OleDbVxDbConnection_InfoMessage;
                    }
                    break;
                default:
                    // only support above 3 types
                    break;
            }
        }

        #endregion //Constructors

        #region Most Common Property and Method

        /// <summary>
        /// Changing the type closes and disposes any held connection and leaves _connection null
        /// without building a new one, so afterwards the forwarding members return their fallbacks.
        /// Setting Undefined over a defined type is ignored and the old type and connection stay.
        /// </summary>
        public VxDbType DatabaseType
        {
            get { return _databaseType; }
            set
            {
                if ((_databaseType != value))
                {
                    // A value outside the named cases returns here, before anything is stored or
                    // disposed.
                    switch (value)
                    {
                        case VxDbType.Undefined:
                            return;
                        case VxDbType.Sql:
                            if ((_connection != null))
                            {
                                if ((ConnectionState.Open == _connection.State))
                                {
                                    _connection.Close();
                                }
                                _connection.Dispose();
                                _connection = null;
                            }
                            break;
                        case VxDbType.Oracle:
                            if ((_connection != null))
                            {
                                if ((ConnectionState.Open == _connection.State))
                                {
                                    _connection.Close();
                                }
                                _connection.Dispose();
                                _connection = null;
                            }
                            break;
                        case VxDbType.Access:
                            if ((_connection != null))
                            {
                                if ((ConnectionState.Open == _connection.State))
                                {
                                    _connection.Close();
                                }
                                _connection.Dispose();
                                _connection = null;
                            }
                            break;
                        default:
                            return;
                    }
                }
                // Also reached when the value equals the current one; any value whose integer is
                // above that of Access is stored as Undefined.
                if (((int)value <= (int)VxDbType.Access))
                {
                    _databaseType = value;
                }
                else
                {
                    _databaseType = VxDbType.Undefined;
                }
            }
        }
        public bool EventSubscribed
        {
            get { return _bEventSubscribed; }
            set
            {
                if ((_bEventSubscribed != value))
                {
                    if ((_connection != null))
                    {
                        switch (_databaseType)
                        {
                            case VxDbType.Sql:
                                _connection = new SqlConnection();
                                if (value)
                                {
                                    ((SqlConnection)_connection).StateChange += VxDbConnection_StateChange;
                                    ((SqlConnection)_connection).InfoMessage += SqlVxDbConnection_InfoMessage;
                                }
                                else
                                {
                                    ((SqlConnection)_connection).StateChange -= VxDbConnection_StateChange;
                                    ((SqlConnection)_connection).InfoMessage -= SqlVxDbConnection_InfoMessage;
                                }
                                break;
                            case VxDbType.Oracle:
                                _connection = new OracleConnection();
                                if (value)
                                {
                                    ((OracleConnection)_connection).StateChange += VxDbConnection_StateChange;
                                    ((OracleConnection)_connection).InfoMessage += OraVxDbConnection_InfoMessage;
                                }
                                else
                                {
                                    ((OracleConnection)_connection).StateChange -= VxDbConnection_StateChange;
                                    ((OracleConnection)_connection).InfoMessage -= OraVxDbConnection_InfoMessage;
                                }
                                break;
                            case VxDbType.Access:
                                _connection = new OleDbConnection();
                                if (value)
                                {
                                    ((OleDbConnection)_connection).StateChange += VxDbConnection_StateChange;
                                    ((OleDbConnection)_connection).InfoMessage += OleDbVxDbConnection_InfoMessage;
                                }
                                else
                                {
                                    ((OleDbConnection)_connection).StateChange -= VxDbConnection_StateChange;
                                    ((OleDbConnection)_connection).InfoMessage -= OleDbVxDbConnection_InfoMessage;
                                }
                                break;
                        }
                    }
                    _bEventSubscribed = value;
                }
            }
        }
        /// <summary>
        /// Gives other classes of the assembly the raw provider connection.
        /// </summary>
        internal IDbConnection Connection => _connection;

        /// <summary>
        /// Splits on both ';' and '=' and walks the pieces two at a time as key/value pairs, so an
        /// '=' inside a value or an empty piece from a doubled ';' shifts the pairing. A null
        /// string throws at Split.
        /// </summary>
        internal static VxDbType ParseConnectionString(string connectionString)
        {
            var type = VxDbType.Undefined;
            string[] keyVal = null;

            keyVal = connectionString.Split(';', '=');
            // Example: "Provider=SQLOLEDB;Data Source=srv" splits into Provider, SQLOLEDB, Data
            // Source, srv; at i = 0 the key holds PROVIDER and the value holds SQL, so Sql is
            // returned.
            for (var i = 0; ((
                (i < keyVal.Length) && (type == VxDbType.Undefined))); i += 2)
            {
                // Keys are matched by substring after upper-casing, and the value tests run in
                // order, so a value containing both SQL and ORA yields Sql.
                if ((keyVal[i].ToUpper().IndexOf("PROVIDER") != -1))
                {
                    // A Provider key at the very end has no value, and the search stops with
                    // Undefined.
                    if (keyVal.Length <= i + 1 || keyVal[i + 1] == null)
                        break;
                    if ((keyVal[i + 1].ToUpper().IndexOf("SQL") != -1))
                    {  // SQL Server
                        return VxDbType.Sql;
                    }
                    if ((keyVal[i + 1].ToUpper().IndexOf("ORA") != -1))
                    {  // Oracle
                        return VxDbType.Oracle;
                    }
                    // A Jet provider alone is not enough; Access also needs an .mdb file, checked
                    // in the second pass.
                    if ((keyVal[i + 1].ToUpper().IndexOf(".JET") != -1))
                    {  // Access
                        type = VxDbType.Access;
                        break;
                    }
                    if ((keyVal[i + 1].ToUpper().IndexOf("MYSQL") != -1))
                    {  // MySQL
                        break;
                    }
                    // unrecognized provider
                    break;
                }
            }
            // Example: "Provider=X.Jet.OleDb;Data Source=shop.mdb" passes the provider test, then
            // the Data Source value contains .MDB and Access is returned; with a .accdb file or no
            // source key the result is Undefined.
            if ((VxDbType.Access == type) && keyVal != null)
            {
                type = VxDbType.Undefined;
                for (var i = 0; ((
                    (i < keyVal.Length) && (type == VxDbType.Undefined))); i += 2)
                {
                    string uppKeyVal = keyVal[i].ToUpper();
                    if ((uppKeyVal.IndexOf("DATA SOURCE") != -1) || (uppKeyVal.IndexOf("SERVER") != -1) || (uppKeyVal.IndexOf("ADDR") != -1))
                    {
                        if (keyVal.Length > i + 1 && keyVal[i + 1] != null)
                        {
                            uppKeyVal = keyVal[(i + 1)].ToUpper();
                            if ((uppKeyVal.IndexOf(".MDB") != -1))
                            {  // Access
                                return VxDbType.Access;
                            }
                        }
                    }
                }
            }
            // unrecognized connection string
            return VxDbType.Undefined;
        }
        /// <summary>
        /// Casts by the stored type and reads the provider-specific DataSource; returns an empty
        /// string when no connection is held or the type is Undefined.
        /// </summary>
        public string DataSource
        {
            get
            {
                if ((_connection != null))
                {
                    switch (_databaseType)
                    {
                        case VxDbType.Sql:
                            return ((SqlConnection)_connection).DataSource;
                        case VxDbType.Oracle:
                            return ((OracleConnection)_connection).DataSource;
                        case VxDbType.Access:
                            return ((OleDbConnection)_connection).DataSource;
                    }
                }
                return string.Empty;

            }
        }
        /// <summary>
        /// Same casting scheme as DataSource, with an empty string as the fallback.
        /// </summary>
        public string ServerVersion
        {
            get
            {
                if ((_connection != null))
                {
                    switch (_databaseType)
                    {
                        case VxDbType.Sql:
                            return ((SqlConnection)_connection).ServerVersion;
                        case VxDbType.Oracle:
                            return ((OracleConnection)_connection).ServerVersion;
                        case VxDbType.Access:
                            return ((OleDbConnection)_connection).ServerVersion;
                    }
                }
                return string.Empty;

            }
        }

        #endregion //Most Common Property and Method

      
        #region IDbConnection Member
        /// <summary>
        /// With no connection held, a new string is dropped; it neither creates a connection nor
        /// infers a type.
        /// </summary>
        public string ConnectionString
        {
            get
            {
                if ((_connection != null))
                {
                    return _connection.ConnectionString;
                }
                return string.Empty;

            }
            set
            {
                if ((_connection != null))
                {
                    _connection.ConnectionString = value;
                }
            }
        }
        /// <summary>
        /// -1 signals that no connection is held.
        /// </summary>
        public int ConnectionTimeout
        {
            get
            {
                if ((_connection != null))
                {
                    return _connection.ConnectionTimeout;
                }
                return -1;

            }
        }
        public string Database
        {
            get
            {
                if ((_connection != null))
                {
                    return _connection.Database;
                }
                return string.Empty;

            }
        }
        /// <summary>
        /// With no connection the wrapper reports Closed.
        /// </summary>
        public ConnectionState State
        {
            get
            {
                if ((_connection != null))
                {
                    return _connection.State;
                }
                return ConnectionState.Closed;

            }
        }
        /// <summary>
        /// Returns a VxDbTransaction over the provider transaction, or null when no connection is
        /// held; errors raised by the provider propagate unchanged.
        /// </summary>
        public VxDbTransaction BeginTransaction()
        {
            // Local copy so the null check and the call use the same reference.
            var conn = _connection;
            if ((conn != null))
            {
                var trans = conn.BeginTransaction();
                if ((trans != null))
                {
                    return new VxDbTransaction(trans);
                }
            }
            return null;
        }
        /// <summary>
        /// Explicit interface form hands back the raw provider transaction, not a VxDbTransaction.
        /// </summary>
        IDbTransaction IDbConnection.BeginTransaction()
        {
            if ((_connection != null))
            {
                return _connection.BeginTransaction();
            }
            return null;
        }
        /// <summary>
        /// Same as the parameterless overload, passing the isolation level through to the provider.
        /// </summary>
        public VxDbTransaction BeginTransaction(IsolationLevel il)
        {
            var conn = _connection;
            if ((conn != null))
            {
                var trans = conn.BeginTransaction(il);
                if ((trans != null))
                {
                    return new VxDbTransaction(trans);
                }
            }
            return null;
        }
        IDbTransaction IDbConnection.BeginTransaction(IsolationLevel il)
        {
            if ((_connection != null))
            {
                return _connection.BeginTransaction(il);
            }
            return null;
        }
        /// <summary>
        /// Does nothing when no connection is held.
        /// </summary>
        public void ChangeDatabase(string databaseName)
        {
            if ((_connection != null))
            {
                _connection.ChangeDatabase(databaseName);
            }
        }
        /// <summary>
        /// Does nothing when no connection is held.
        /// </summary>
        public void Close()
        {
            if ((_connection != null))
            {
                _connection.Close();
            }
        }
        /// <summary>
        /// Wraps the provider command in a VxDbCommand tagged with the stored type and points its
        /// Connection at this wrapper rather than at the provider connection.
        /// </summary>
        public VxDbCommand CreateCommand()
        {
            var conn = _connection;
            if ((conn != null))
            {
                var cmd = conn.CreateCommand();
                if ((cmd != null))
                {
                    var command = new VxDbCommand(_databaseType, cmd) { Connection = this };
                    return command;
                }
            }
            return null;
        }
        /// <summary>
        /// Explicit interface form returns the raw provider command, with no VxDbCommand wrapping.
        /// </summary>
        IDbCommand IDbConnection.CreateCommand()
        {
            if ((_connection != null))
            {
                return _connection.CreateCommand();
            }
            return null;
        }
        /// <summary>
        /// Does nothing when no connection is held, so opening an empty wrapper raises no error.
        /// </summary>
        public void Open()
        {
            if ((_connection != null))
            {
                _connection.Open();
            }
        }
        // required by the IDbConnection interface
        public void Dispose()
        {
            // Disposes the inner provider connection; the wrapper keeps its reference and its
            // type.
            if ((_connection != null))
            {
                _connection.Dispose();
            }
        }
        #endregion //IDbConnection Member
        #region Event-Handling Member

        /// <summary>
        /// Relays the provider's state change with the provider connection as sender, not this
        /// wrapper.
        /// </summary>
        private void VxDbConnection_StateChange(object sender, StateChangeEventArgs e)
        {
            if ((StateChange != null))
            {
                StateChange(sender, e);
            }
        }
        /// <summary>
        /// SQL Server info messages carry no code here, so Code stays 0.
        /// </summary>
        private void SqlVxDbConnection_InfoMessage(object sender, SqlInfoMessageEventArgs e)
        {
            if ((InfoMessage != null))
            {
                var args = new VxInfoMessageEventArgs(e.Message, e.Source);
                InfoMessage(sender, args);
            }
        }
        /// <summary>
        /// Copies the Oracle message code into Code.
        /// </summary>
        private void OraVxDbConnection_InfoMessage(object sender, OracleInfoMessageEventArgs e)
        {
            if ((InfoMessage != null))
            {
                var args = new VxInfoMessageEventArgs(e.Message, e.Source);
                args.Code = e.Code;
                InfoMessage(sender, args);
            }
        }
        /// <summary>
        /// Uses the OLE DB ErrorCode as Code.
        /// </summary>
        private void OleDbVxDbConnection_InfoMessage(object sender, OleDbInfoMessageEventArgs e)
        {
            if ((InfoMessage != null))
            {
                var args = new VxInfoMessageEventArgs(e.Message, e.Source);
                args.Code = e.ErrorCode;
                InfoMessage(sender, args);
            }
        }

        #endregion //Event-Handling Member
    }
}
