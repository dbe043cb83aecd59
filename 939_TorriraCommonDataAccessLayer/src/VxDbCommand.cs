/*
 * Wraps one provider command (SqlCommand, OracleCommand or OleDbCommand) behind IDbCommand, with
 * the provider chosen from a VxDbType in Init. Most members forward to the command held in
 * _DbCommand. When no command was created, because the type was unrecognised and no connection
 * supplied one, they do nothing and return fallbacks such as null, -1 or CommandType.Text instead
 * of throwing. Connections, transactions, parameters and readers are returned wrapped in their Vx
 * counterparts, which receive _DbType. The explicit IDbCommand members return the raw provider
 * objects instead. Init creates the command before it assigns the connection, text and
 * transaction, because every setter ignores assignments while _DbCommand is null.
 */
using System.Data;
using System.Data.OleDb;
using System.Data.OracleClient;
using System.Data.SqlClient;

namespace Torrira.Common.DataAccessLayer
{
    public class VxDbCommand : IDbCommand
    {
        /// <summary>
        /// Provider command created by Init or passed to the internal constructor. Null means no
        /// supported provider was resolved, and the forwarding members test for that before
        /// touching it.
        /// </summary>
        private IDbCommand _DbCommand;
        /// <summary>
        /// Cached connection wrapper. It is filled from Init, from the Connection setter, or lazily
        /// by the Connection getter.
        /// </summary>
        private VxDbConnection _conn;
        /// <summary>
        /// Decides which concrete class the type-specific members cast _DbCommand to. If this value
        /// and the command's real class disagree, those casts throw InvalidCastException.
        /// </summary>
        private VxDbType _DbType;

        /// <summary>
        /// Defaults to SQL Server, so a SqlCommand is created with no text, connection or
        /// transaction.
        /// </summary>
        public VxDbCommand()
        {
            this.Init(VxDbType.Sql, null, null, null);
        }

        /// <summary>
        /// Passing Undefined or an unlisted type leaves the wrapper empty, because there is no
        /// connection from which Init could take a provider.
        /// </summary>
        public VxDbCommand(VxDbType type)
        {
            this.Init(type, null, null, null);
        }

        public VxDbCommand(VxDbType type, string sQuery)
        {
            this.Init(type, sQuery, null, null);
        }

        /// <summary>
        /// This overload and the next always pass Sql to Init, so the connection's own DatabaseType
        /// is not used to pick the provider here.
        /// </summary>
        public VxDbCommand(string sQuery, VxDbConnection conn)
        {
            this.Init(VxDbType.Sql, sQuery, conn, null);
        }

        public VxDbCommand(string sQuery, VxDbConnection conn, VxDbTransaction trans)
        {
            this.Init(VxDbType.Sql, sQuery, conn, trans);
        }

        /// <summary>
        /// DesignTimeVisible is not part of IDbCommand, so it is reached by casting to the class
        /// named by _DbType. With no command or an unlisted type, the getter returns false and the
        /// setter does nothing.
        /// </summary>
        public bool DesignTimeVisible
        {
            get
            {
                if (this._DbCommand != null)
                {
                    switch (this._DbType)
                    {
                        case VxDbType.Sql:
                            return ((SqlCommand)_DbCommand).DesignTimeVisible;
                        case VxDbType.Oracle:
                            return ((OracleCommand)_DbCommand).DesignTimeVisible;
                        case VxDbType.Access:
                            return ((OleDbCommand)_DbCommand).DesignTimeVisible;
                    }
                }

                return false;
            }

            set
            {
                if (this._DbCommand != null)
                {
                    switch (this._DbType)
                    {
                        case VxDbType.Sql:
                            ((SqlCommand)_DbCommand).DesignTimeVisible = value;
                            break;
                        case VxDbType.Oracle:
                            ((OracleCommand)_DbCommand).DesignTimeVisible = value;
                            break;
                        case VxDbType.Access:
                            ((OleDbCommand)_DbCommand).DesignTimeVisible = value;
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Reads and writes go straight to the provider command. Without one, the getter returns
        /// null and assignments are dropped.
        /// </summary>
        public string CommandText
        {
            get
            {
                if (this._DbCommand != null)
                {
                    return this._DbCommand.CommandText;
                }

                return null;
            }

            set
            {
                if (this._DbCommand != null)
                {
                    this._DbCommand.CommandText = value;
                }
            }
        }

        /// <summary>
        /// The getter returns -1 only when no provider command exists.
        /// </summary>
        public int CommandTimeout
        {
            get
            {
                if (this._DbCommand != null)
                {
                    return this._DbCommand.CommandTimeout;
                }

                return -1;
            }

            set
            {
                if (this._DbCommand != null)
                {
                    this._DbCommand.CommandTimeout = value;
                }
            }
        }

        public CommandType CommandType
        {
            get
            {
                if (this._DbCommand != null)
                {
                    return this._DbCommand.CommandType;
                }

                return CommandType.Text;
            }

            set
            {
                if (this._DbCommand != null)
                {
                    this._DbCommand.CommandType = value;
                }
            }
        }

        /// <summary>
        /// The getter prefers the cached wrapper. Otherwise it wraps whatever connection the
        /// provider command currently holds, which may be null, and caches that wrapper so later
        /// reads return the same object.
        /// </summary>
        public VxDbConnection Connection
        {
            get
            {
                if (this._DbCommand != null)
                {
                    if (this._conn != null)
                    {
                        return this._conn;
                    }

                    this._conn = new VxDbConnection(this._DbCommand.Connection);
                    return this._conn;
                }

                return null;
            }

            set
            {
                if (this._DbCommand != null)
                {
                    // The wrapper is cached and its underlying provider connection is handed to
                    // the command. Assigning null clears both.
                    this._conn = value;

                    if (this._conn != null)
                    {
                        this._DbCommand.Connection = this._conn.Connection;
                    }
                    else
                    {
                        this._DbCommand.Connection = null;
                    }
                }
            }
        }

        /// <summary>
        /// This explicit interface version works on the provider connection directly and leaves
        /// _conn untouched, so the typed Connection getter keeps returning any wrapper cached
        /// earlier.
        /// </summary>
        IDbConnection IDbCommand.Connection
        {
            get
            {
                if (this._DbCommand != null)
                {
                    return this._DbCommand.Connection;
                }

                return null;
            }

            set
            {
                if (this._DbCommand != null)
                {
                    this._DbCommand.Connection = value;
                }
            }
        }

        /// <summary>
        /// Each read builds a new VxParameterCollection around the provider's own collection and
        /// passes _DbType along.
        /// </summary>
        public VxParameterCollection Parameters
        {
            get
            {
                if (this._DbCommand != null)
                {
                    return new VxParameterCollection(this._DbType, this._DbCommand.Parameters);
                }

                return null;
            }
        }

        /// <summary>
        /// Returns the provider's collection itself, read through the public DbCommand property.
        /// </summary>
        IDataParameterCollection IDbCommand.Parameters
        {
            get
            {
                if (this._DbCommand != null)
                {
                    return this.DbCommand.Parameters;
                }

                return null;
            }
        }

        /// <summary>
        /// Nothing is cached here: each read wraps the provider's current transaction in a new
        /// VxDbTransaction, or returns null when there is none.
        /// </summary>
        public VxDbTransaction Transaction
        {
            get
            {
                if (this._DbCommand != null)
                {
                    var transaction = this._DbCommand.Transaction;

                    if (transaction != null)
                    {
                        return new VxDbTransaction(transaction);
                    }
                }

                return null;
            }

            set
            {
                if (this._DbCommand != null)
                {
                    // The setter unwraps to the provider transaction held by the wrapper. Null
                    // detaches the command from any transaction.
                    if (value != null)
                    {
                        this._DbCommand.Transaction = value.Transaction;
                    }
                    else
                    {
                        this._DbCommand.Transaction = null;
                    }
                }
            }
        }

        IDbTransaction IDbCommand.Transaction
        {
            get
            {
                if (this._DbCommand != null)
                {
                    return this._DbCommand.Transaction;
                }

                return null;
            }

            set
            {
                if (this._DbCommand != null)
                {
                    this._DbCommand.Transaction = value;
                }
            }
        }

        public UpdateRowSource UpdatedRowSource
        {
            get
            {
                if (this._DbCommand != null)
                {
                    return this._DbCommand.UpdatedRowSource;
                }

                return UpdateRowSource.None;
            }

            set
            {
                if (this._DbCommand != null)
                {
                    this._DbCommand.UpdatedRowSource = value;
                }
            }
        }

        public void Cancel()
        {
            if (this._DbCommand != null)
            {
                this._DbCommand.Cancel();
            }
        }

        /// <summary>
        /// The provider creates the parameter, so it is the matching provider class, and it is then
        /// wrapped together with _DbType.
        /// </summary>
        public VxDbParameter CreateParameter()
        {
            if (this._DbCommand != null)
            {
                return new VxDbParameter(this._DbType, this._DbCommand.CreateParameter());
            }

            return null;
        }

        IDbDataParameter IDbCommand.CreateParameter()
        {
            if (this._DbCommand != null)
            {
                return this._DbCommand.CreateParameter();
            }

            return null;
        }

        /// <summary>
        /// -1 here means no command exists. ADO.NET providers also return -1 for statements such as
        /// SELECT, so -1 alone does not show that the command was missing.
        /// </summary>
        public int ExecuteNonQuery()
        {
            if (this._DbCommand != null)
            {
                return this._DbCommand.ExecuteNonQuery();
            }

            return -1;
        }

        /// <summary>
        /// Wraps the provider reader with _DbType. The explicit IDbCommand overloads below return
        /// the unwrapped provider reader instead.
        /// </summary>
        public VxDataReader ExecuteReader()
        {
            if (this._DbCommand != null)
            {
                return new VxDataReader(this._DbType, this._DbCommand.ExecuteReader());
            }

            return null;
        }

        IDataReader IDbCommand.ExecuteReader()
        {
            if (this._DbCommand != null)
            {
                return this._DbCommand.ExecuteReader();
            }

            return null;
        }

        public VxDataReader ExecuteReader(CommandBehavior behavior)
        {
            if (this._DbCommand != null)
            {
                return new VxDataReader(this._DbType, this._DbCommand.ExecuteReader(behavior));
            }

            return null;
        }

        IDataReader IDbCommand.ExecuteReader(CommandBehavior behavior)
        {
            if (this._DbCommand != null)
            {
                return this._DbCommand.ExecuteReader(behavior);
            }

            return null;
        }

        /// <summary>
        /// Null can mean that no command exists, or that the provider found an empty result set.
        /// </summary>
        public object ExecuteScalar()
        {
            if (this._DbCommand != null)
            {
                return this._DbCommand.ExecuteScalar();
            }

            return null;
        }

        public void Prepare()
        {
            if (this._DbCommand != null)
            {
                this._DbCommand.Prepare();
            }
        }

        /// <summary>
        /// Disposes only the provider command. The reference in _DbCommand and the cached _conn
        /// wrapper are kept as they are.
        /// </summary>
        public void Dispose()
        {
            if (this._DbCommand != null)
            {
                this._DbCommand.Dispose();
            }
        }

        /// <summary>
        /// Only SqlCommand and OleDbCommand are handled, so for Oracle this call does nothing.
        /// </summary>
        public void ResetCommandTimeout()
        {
            if (this._DbCommand != null)
            {
                switch (this._DbType)
                {
                    case VxDbType.Sql:
                        ((SqlCommand)_DbCommand).ResetCommandTimeout();
                        break;
                    case VxDbType.Access:
                        ((OleDbCommand)_DbCommand).ResetCommandTimeout();
                        break;
                }
            }
        }

        /// <summary>
        /// Wraps an existing provider command without calling Init, so no type check happens and
        /// the caller must pass a dbType that matches the command's class. VxDbCommandBuilder uses
        /// this for the commands it generates. _conn starts null, so the Connection getter will
        /// wrap the command's connection on first read.
        /// </summary>
        internal VxDbCommand(VxDbType dbType, IDbCommand command)
        {
            this._DbType = dbType;
            this._DbCommand = command;
        }

        internal VxDbType DatabaseType
        {
            get { return this._DbType; }
        }

        /// <summary>
        /// Exposes the raw provider command, or null, for callers that need the concrete class.
        /// </summary>
        public IDbCommand DbCommand
        {
            get
            {
                return this._DbCommand;
            }
        }

        private void Init(VxDbType type, string sQuery, VxDbConnection vxConn, VxDbTransaction vxTrans)
        {
            // All fields are reset first, so a type that cannot be resolved leaves the wrapper
            // empty rather than half-built.
            this._DbCommand = null;
            this._conn = null;
            this._DbType = VxDbType.Undefined;

            // A supported explicit type takes priority, and any other value falls back to the
            // connection's DatabaseType. Example: Init(Undefined, q, conn) with conn.DatabaseType
            // Oracle gives _DbType Oracle and an OracleCommand. Init(Undefined, q, null, null)
            // leaves every field null or Undefined.
            switch (type)
            {
                case VxDbType.Sql:
                case VxDbType.Oracle:
                case VxDbType.Access:
                    this._DbType = type;
                    break;
                default:
                    if (vxConn != null)
                    {
                        switch (vxConn.DatabaseType)
                        {
                            case VxDbType.Sql:
                            case VxDbType.Oracle:
                            case VxDbType.Access:
                                this._DbType = vxConn.DatabaseType;
                                break;
                        }
                    }

                    break;
            }

            if (this._DbType != VxDbType.Undefined)
            {
                if (vxConn != null)
                {
                    this._conn = vxConn;
                }

                switch (this._DbType)
                {
                    case VxDbType.Sql:
                        this._DbCommand = new SqlCommand();
                        break;
                    case VxDbType.Oracle:
                        this._DbCommand = new OracleCommand();
                        break;
                    case VxDbType.Access:
                        this._DbCommand = new OleDbCommand();
                        break;
                }

                // The command must exist before the next three assignments, because the
                // Connection, CommandText and Transaction setters ignore values while _DbCommand
                // is null.
                if (this._DbCommand != null)
                {
                    if (vxConn != null)
                    {
                        // Goes through the Connection setter so that the provider command receives
                        // the underlying connection, not only the cached wrapper.
                        this.Connection = vxConn;
                    }

                    if (sQuery != null)
                    {
                        // CommandText receives a separate string instance holding the same text.
                        this.CommandText = string.Copy(sQuery);
                    }

                    if (vxTrans != null)
                    {
                        // The Transaction setter unwraps this into the provider transaction.
                        this.Transaction = vxTrans;
                    }
                }
            }
        }
    }
}
