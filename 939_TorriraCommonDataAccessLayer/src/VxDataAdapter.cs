/*
 * Presents one data adapter over SQL Server, Oracle or OLE DB (Access) by holding a provider
 * adapter chosen from a VxDbType. Each constructor records the type and the connection, calls
 * CreateAdapter and, if that succeeds, installs a select command taken from a VxDbCommand's
 * DbCommand. Members then forward to the held adapter, casting to the concrete class where a
 * member is not on IDbDataAdapter. When there is no adapter, as with an Undefined type, they
 * return a fixed default. Only the SQL Server adapter has its FillError, RowUpdated and
 * RowUpdating events relayed to this class's events.
 */
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using System.Data.OleDb;
using System.Data.OracleClient;

namespace Torrira.Common.DataAccessLayer
{
	public class VxDataAdapter : IDataAdapter, IDbDataAdapter
	{
		#region Global Variables
		/// <summary>
		/// Set only by the constructors. Every switch below uses it to pick the concrete cast, so
		/// it must match the runtime class of _dataAdapter.
		/// </summary>
		private VxDbType _DbType;
		/// <summary>
		/// Stays null unless CreateAdapter succeeds. Every member checks it first and falls back to
		/// a default instead of calling into it.
		/// </summary>
		private IDbDataAdapter _dataAdapter;
		/// <summary>
		/// Attached to each VxDbCommand that the command getters build, so those wrappers carry
		/// this adapter's connection.
		/// </summary>
		private VxDbConnection _conn;
		#endregion

		#region Events
		/// <summary>
		/// Raised only for the SQL Server adapter, because CreateAdapter subscribes to the provider
		/// events in that branch alone.
		/// </summary>
		public event FillErrorEventHandler FillError;
		public event VxRowUpdatedEventHandler RowUpdated;
		public event VxRowUpdatingEventHandler RowUpdating;
		#endregion

		#region Constructors

		/// <summary>
		/// No other member sets the type or creates the adapter, so an instance built this way
		/// keeps returning defaults.
		/// </summary>
		public VxDataAdapter()
		{
			_DbType = VxDbType.Undefined;
			_dataAdapter = null;
			_conn = null;
		}

		public VxDataAdapter(VxDbCommand cmd)
		{
			_DbType = VxDbType.Undefined;
			_dataAdapter = null;
			_conn = null;

			// A null command leaves the type Undefined and the adapter null.
			if(cmd!=null)
			{
				_DbType = cmd.DatabaseType;
				_conn = cmd.Connection;
				if(CreateAdapter())
				{
					// The provider command that the caller's VxDbCommand already holds becomes the
					// select command directly.
					_dataAdapter.SelectCommand = cmd.DbCommand;
				}
			}
		}

		public VxDataAdapter(string selectCommandText, VxDbConnection Connection)
		{
			_DbType = VxDbType.Undefined;
			_dataAdapter = null;
			_conn = null;

			if(Connection != null)
			{
				_DbType = Connection.DatabaseType;
				_conn = Connection;
				if(CreateAdapter())
				{
					// The select text is wrapped in a new command bound to the given connection,
					// and that command's provider object becomes the select command.
					VxDbCommand cmd = new VxDbCommand(selectCommandText, Connection);
					_dataAdapter.SelectCommand = cmd.DbCommand;
				}
			}
		}

		public VxDataAdapter(string selectCommandText, string connectionString)
		{
			_DbType = VxDbType.Undefined;
			_dataAdapter = null;
			// The connection is built here from the string, and its DatabaseType then decides
			// which provider adapter is created.
			_conn = new VxDbConnection(connectionString);

			if(_conn != null)
			{
				_DbType = _conn.DatabaseType;
				if(CreateAdapter())
				{
					VxDbCommand cmd = new VxDbCommand(selectCommandText, _conn);
					_dataAdapter.SelectCommand = cmd.DbCommand;
				}
			}
		}

		#endregion

		#region Properties

		internal IDbDataAdapter DataAdapter
		{
			get { return _dataAdapter; }
		}

		internal VxDbType DatabaseType
		{
			get { return _DbType; }
		}

		#region Data Adapter Specific Properties

		/// <summary>
		/// Replaces _dataAdapter with a new provider adapter for _DbType and reports whether one
		/// was made. Sql, Oracle and Access map to SqlDataAdapter, OracleDataAdapter and
		/// OleDbDataAdapter. Any other value leaves null and returns false, so the constructors
		/// skip installing a select command.
		/// </summary>
		private bool CreateAdapter()
		{
			_dataAdapter = null;
			switch(_DbType)
			{
				case VxDbType.Sql : 
					// Only this branch subscribes to provider events; the private handlers below
					// pass them on to this class's events.
					_dataAdapter = new SqlDataAdapter();
					((SqlDataAdapter)_dataAdapter).FillError += new FillErrorEventHandler(VxDataAdapter_FillError);
					((SqlDataAdapter)_dataAdapter).RowUpdated += new SqlRowUpdatedEventHandler(SqlVxDataAdapter_RowUpdated);
					((SqlDataAdapter)_dataAdapter).RowUpdating += new SqlRowUpdatingEventHandler(SqlVxDataAdapter_RowUpdating);
					break;

				case VxDbType.Oracle:
					_dataAdapter = new OracleDataAdapter();
					break;

				case VxDbType.Access:
					_dataAdapter = new OleDbDataAdapter();
					break;
			}

			return (_dataAdapter == null ? false : true);
		}

		/// <summary>
		/// Gets or sets the VxDbCommand used during update operation when a
		/// row in the data table is deleted.
		/// </summary>
		public VxDbCommand DeleteCommand
		{
			get
			{
				if(_dataAdapter != null)
				{
					// Each read builds a fresh wrapper tagged with this adapter's type and
					// connection, so two reads return different wrapper objects.
					return new VxDbCommand(_DbType, _dataAdapter.DeleteCommand) { Connection=_conn };
				}

				return null;
			}

			set
			{
				if(_dataAdapter != null)
				{
					// Only the provider command inside the wrapper is stored; the VxDbCommand
					// object itself is not kept.
					_dataAdapter.DeleteCommand = value.DbCommand;
				}
			}
		}

		/// <summary>
		/// The explicit interface version works with raw provider commands and does no wrapping.
		/// </summary>
		IDbCommand IDbDataAdapter.DeleteCommand
		{
			get
			{
				if(_dataAdapter != null)
				{
					return _dataAdapter.DeleteCommand;
				}

				return null;
			}

			set
			{
				if(_dataAdapter != null)
				{
					_dataAdapter.DeleteCommand = value;
				}
			}
		}
 
		/// <summary>
		/// Gets or sets the VxDbCommand used during update operation when a
		/// new row is inserted into the data table.
		/// </summary>
		public VxDbCommand InsertCommand
		{
			get
			{
				if(_dataAdapter != null)
				{
					// Wrapped the same way as DeleteCommand, with a new VxDbCommand on each read.
					return new VxDbCommand (_DbType,  _dataAdapter.InsertCommand) { Connection=_conn };
				}

				return null;
 
			}
			set
			{
				if(_dataAdapter != null)
				{
					_dataAdapter.InsertCommand = value.DbCommand;
				}
			}
		}

		IDbCommand IDbDataAdapter.InsertCommand
		{
			get
			{
				if(_dataAdapter != null)
				{
					return _dataAdapter.InsertCommand;
				}

				return null;
 
			}
			set
			{
				if(_dataAdapter != null)
				{
					_dataAdapter.InsertCommand = value;
				}
			}
		}

		/// <summary>
		/// Gets or sets a VxDbCommand used during Fill operation to select records.
		/// </summary>
		public VxDbCommand SelectCommand
		{
			get
			{
				if(_dataAdapter != null)
				{
					return new VxDbCommand (_DbType, _dataAdapter.SelectCommand) { Connection=_conn };
				}

				return null;
 
			}
			set
			{
				if(_dataAdapter != null)
				{
					// Replaces any select command that a constructor installed.
					_dataAdapter.SelectCommand = value.DbCommand;
				}
			}
		}

		IDbCommand IDbDataAdapter.SelectCommand
		{
			get
			{
				if(_dataAdapter != null)
				{
					return _dataAdapter.SelectCommand;
				}

				return null;
 
			}
			set
			{
				if(_dataAdapter != null)
				{
					_dataAdapter.SelectCommand = value;
				}
			}
		}

		/// <summary>
		/// Gets or sets a VxDbCommand used during the update operation when a row in
		/// the DataTable has been modified.
		/// </summary>
		public VxDbCommand UpdateCommand
		{
			get
			{
				if(_dataAdapter != null)
				{
					return new VxDbCommand(_DbType, _dataAdapter.UpdateCommand) { Connection=_conn };
				}

				return null;
			}

			set
			{
				if(_dataAdapter != null)
				{
					_dataAdapter.UpdateCommand = value.DbCommand;
				}
			}
		}

		IDbCommand IDbDataAdapter.UpdateCommand
		{
			get
			{
				if(_dataAdapter != null)
				{
					return _dataAdapter.UpdateCommand;
				}

				return null;
			}

			set
			{
				if(_dataAdapter != null)
				{
					_dataAdapter.UpdateCommand = value;
				}
			}
		}

		/// <summary>
		/// Gets or sets the action taken when incoming data has no matching
		/// table or column mapping.
		/// </summary>
		public MissingMappingAction MissingMappingAction
		{
			get 
			{ 
				if(_dataAdapter != null)
				{
					return _dataAdapter.MissingMappingAction; 
				}

				// With no adapter, the getter reports Error and the setter discards the value.
				return MissingMappingAction.Error;
			}
			set 
			{ 
				if(_dataAdapter != null)
				{
					_dataAdapter.MissingMappingAction = value; 
				}
			}
		}

		/// <summary>
		/// Gets or sets a value indicating whether the schema will be added to the 
		/// System.Data.DataSet according to the existing schema or based on the 
		/// incoming data.
		/// </summary>
		public MissingSchemaAction MissingSchemaAction
		{
			get
			{
				if(_dataAdapter != null)
				{
					return _dataAdapter.MissingSchemaAction; 
				}

				return MissingSchemaAction.Error;
			}
			set 
			{
				if(_dataAdapter != null)
				{
					_dataAdapter.MissingSchemaAction = value; 
				}
			}
		}

		/// <summary>
		/// Gets a collection that provides the master mappings  between 
		/// a source table and a System.Data.DataTable
		/// </summary>
		public DataTableMappingCollection TableMappings
		{
			// The typed DataTableMappingCollection is declared on the concrete adapter classes,
			// while IDbDataAdapter exposes only ITableMappingCollection. That is why the cast is
			// chosen by _DbType, and an unlisted type returns null.
			get
			{
				if(_dataAdapter != null)
				{
					switch(_DbType)
					{
						case VxDbType.Sql :
							return ((SqlDataAdapter)_dataAdapter).TableMappings; 

						case VxDbType.Oracle:
							return ((OracleDataAdapter)_dataAdapter).TableMappings; 

						case VxDbType.Access:
							return ((OleDbDataAdapter)_dataAdapter).TableMappings; 
					}

				}

				return null;
			}
		}

		ITableMappingCollection IDataAdapter.TableMappings
		{
			get
			{
				if(_dataAdapter != null)
				{
					// Returns the same mappings through their interface type.
					return _dataAdapter.TableMappings; 
				}

				return null;
			}
		}


		#endregion //Data Adapter Specific Properties

		#endregion //Properties

		#region Methods

		#region Fill Methods

		/// <summary>
		/// Adds or refreshes rows in the System.Data.DataSet to match those in the data 
		/// source using the System.Data.DataSet name, and creates a System.Data.DataTable 
		/// named "Table".
		/// </summary>
		public int Fill(DataSet dataset)
		{
			// Fill(DataSet) is declared on IDataAdapter, so no provider cast is needed; with no
			// adapter it reports zero rows.
			if(_dataAdapter != null)
			{
				return _dataAdapter.Fill(dataset);
			}

			return 0;
		}

		public DataTable[] FillSchema(DataSet dataset, SchemaType schemaType)
		{
			if(_dataAdapter != null)
			{
				return _dataAdapter.FillSchema(dataset, schemaType);
			}

			return null;
		}

		/// <summary>
		/// Copies each fill parameter of the held adapter into a new VxDbParameter tagged with this
		/// adapter's type. The copy takes DbType, Direction, name, source column, source version
		/// and value. Returns null when there is no adapter or the adapter yields a null array; an
		/// empty array gives an empty array.
		/// </summary>
		public VxDbParameter[] GetFillParameters()
		{
			if(_dataAdapter != null)
			{
				IDataParameter[] dp = _dataAdapter.GetFillParameters();
				if(dp != null)
				{
					VxDbParameter[] ap = new VxDbParameter[ dp.Length ];

					for(int i=0; i<ap.Length; i++)
					{
						ap[i] = new VxDbParameter();
						ap[i].DatabaseType = _DbType;

						ap[i].DbType = dp[i].DbType;
						ap[i].Direction = dp[i].Direction;
						ap[i].ParameterName = dp[i].ParameterName;
						ap[i].SourceColumn = dp[i].SourceColumn;
						ap[i].SourceVersion = dp[i].SourceVersion;
						ap[i].Value = dp[i].Value;
					}
					
					return ap;
				}
			}

			return null;
		}

		IDataParameter[] IDataAdapter.GetFillParameters()
		{
			if(_dataAdapter != null)
			{
				return _dataAdapter.GetFillParameters();
			}

			return null;
		}
		#endregion //Fill Methods

		#region Update Methods

		/// <summary>
		/// Sends the inserted, updated and deleted rows of the System.Data.DataSet
		/// to the data source.
		/// </summary>
		public int Update(DataSet dataSet)
		{
			if(_dataAdapter != null)
			{
				// Forwards through the interface without a cast and returns the adapter's count of
				// affected rows; with no adapter it returns 0.
				return _dataAdapter.Update(dataSet);
			}

			return 0;
		}

		/// <summary>
		/// Sends the changes in the given array of System.Data.DataRow objects
		/// to the data source.
		/// </summary>
		public int Update(DataRow[] dataRows)
		{
			// The DataRow[] overload exists only on the concrete adapter classes, so the call goes
			// through a cast chosen by _DbType. An unlisted type or a missing adapter yields 0.
			if(_dataAdapter != null)
			{
				switch(_DbType)
				{
					case VxDbType.Sql:
						return ((SqlDataAdapter)_dataAdapter).Update(dataRows);

					case VxDbType.Oracle:
						return ((OracleDataAdapter)_dataAdapter).Update(dataRows);

					case VxDbType.Access:
						return ((OleDbDataAdapter)_dataAdapter).Update(dataRows); 
				}
			}

			return 0;
		}

		/// <summary>
		/// Sends the changes in the given System.Data.DataTable to the data source.
		/// </summary>
		public int Update(DataTable dataTable)
		{
			if(_dataAdapter != null)
			{
				switch(_DbType)
				{
					case VxDbType.Sql:
						return ((SqlDataAdapter)_dataAdapter).Update(dataTable); 

					case VxDbType.Oracle:
						return ((OracleDataAdapter)_dataAdapter).Update(dataTable); 

					case VxDbType.Access:
						return ((OleDbDataAdapter)_dataAdapter).Update(dataTable); 
				}
			}

			return 0;
		}

		/// <summary>
		/// Sends the changes in the named table of the System.Data.DataSet
		/// to the data source.
		/// </summary>
		public int Update(DataSet dataSet, string srcTable)
		{
			// srcTable names the table inside dataSet whose changes are sent; the other overloads
			// use the same per-provider cast.
			if(_dataAdapter != null)
			{
				switch(_DbType)
				{
					case VxDbType.Sql:
						return ((SqlDataAdapter)_dataAdapter).Update(dataSet, srcTable); 

					case VxDbType.Oracle:
						return ((OracleDataAdapter)_dataAdapter).Update(dataSet, srcTable); 

					case VxDbType.Access:
						return ((OleDbDataAdapter)_dataAdapter).Update(dataSet, srcTable); 
				}
			}

			return 0;
		}
		#endregion //Update Methods

		#region Methods

		#region Data Adapter Specific Methods and Properties

		/// <summary>
		/// AcceptChangesDuringFill is declared on the DataAdapter base class rather than on
		/// IDbDataAdapter, so both accessors cast per provider. Without an adapter the getter
		/// returns false and the setter does nothing.
		/// </summary>
		public bool AcceptChangesDuringFill
		{
			get
			{
				if(_dataAdapter != null)
				{
					switch(_DbType)
					{
						case VxDbType.Sql:
							return ((SqlDataAdapter)_dataAdapter).AcceptChangesDuringFill;

						case VxDbType.Oracle:
							return ((OracleDataAdapter)_dataAdapter).AcceptChangesDuringFill;

						case VxDbType.Access:
							return ((OleDbDataAdapter)_dataAdapter).AcceptChangesDuringFill;
					}
				}

				return false;
			}

			set
			{
				if(_dataAdapter != null)
				{
					switch(_DbType)
					{
						case VxDbType.Sql:
							((SqlDataAdapter)_dataAdapter).AcceptChangesDuringFill = value;
							break;

						case VxDbType.Oracle:
							((OracleDataAdapter)_dataAdapter).AcceptChangesDuringFill = value;
							break;

						case VxDbType.Access:
							((OleDbDataAdapter)_dataAdapter).AcceptChangesDuringFill = value;
							break;
					}
				}
			}
		}

		/// <summary>
		/// When true, an update keeps going past rows that fail instead of stopping at the first
		/// error. Like AcceptChangesDuringFill, it is reached through a per-provider cast.
		/// </summary>
		public bool ContinueUpdateOnError
		{
			get
			{
				if(_dataAdapter != null)
				{
					switch(_DbType)
					{
						case VxDbType.Sql:
							return ((SqlDataAdapter)_dataAdapter).ContinueUpdateOnError;

						case VxDbType.Oracle:
							return ((OracleDataAdapter)_dataAdapter).ContinueUpdateOnError;

						case VxDbType.Access:
							return ((OleDbDataAdapter)_dataAdapter).ContinueUpdateOnError;
					}
				}

				return false;
			}

			set
			{
				if(_dataAdapter != null)
				{
					switch(_DbType)
					{
						case VxDbType.Sql:
							((SqlDataAdapter)_dataAdapter).ContinueUpdateOnError = value;
							break;

						case VxDbType.Oracle:
							((OracleDataAdapter)_dataAdapter).ContinueUpdateOnError = value;
							break;

						case VxDbType.Access:
							((OleDbDataAdapter)_dataAdapter).ContinueUpdateOnError = value;
							break;
					}
				}
			}
		}

		#endregion //Data Adapter Specific Methods and Properties

		#region General Methods

		/// <summary>
		/// Example: startRecord 10 and maxRecords 5 load the zero-based rows 10 to 14 of the select
		/// result into the table named srcTable. A maxRecords of 0 takes every row after
		/// startRecord.
		/// </summary>
		public int Fill(DataSet dataset, int startRecord, int maxRecords, string srcTable)
		{
			if(_dataAdapter != null)
			{
				switch(_DbType)
				{
					case VxDbType.Sql:
						return ((SqlDataAdapter)_dataAdapter).Fill(dataset, startRecord, maxRecords, srcTable); 

					case VxDbType.Oracle:
						return ((OracleDataAdapter)_dataAdapter).Fill(dataset, startRecord, maxRecords, srcTable); 

					case VxDbType.Access:
						return ((OleDbDataAdapter)_dataAdapter).Fill(dataset, startRecord, maxRecords,srcTable); 
				}
			}

			return 0;
		}

		/// <summary>
		/// Maps the select result to the table named srcTable inside dataset; this overload also
		/// needs the concrete class.
		/// </summary>
		public int Fill(DataSet dataset, string srcTable)
		{
			if(_dataAdapter != null)
			{
				switch(_DbType)
				{
					case VxDbType.Sql:
						return ((SqlDataAdapter)_dataAdapter).Fill(dataset, srcTable); 

					case VxDbType.Oracle:
						return ((OracleDataAdapter)_dataAdapter).Fill(dataset, srcTable); 

					case VxDbType.Access:
						return ((OleDbDataAdapter)_dataAdapter).Fill(dataset, srcTable); 
				}
			}

			return 0;
		}

		/// <summary>
		/// Filling a single DataTable is likewise only on the concrete classes; an unlisted type
		/// returns 0 rows.
		/// </summary>
		public int Fill(DataTable dataTable)
		{
			if(_dataAdapter != null)
			{
				switch(_DbType)
				{
					case VxDbType.Sql:
						return ((SqlDataAdapter)_dataAdapter).Fill(dataTable); 

					case VxDbType.Oracle:
						return ((OracleDataAdapter)_dataAdapter).Fill(dataTable); 

					case VxDbType.Access:
						return ((OleDbDataAdapter)_dataAdapter).Fill(dataTable); 
				}
			}

			return 0;
		}
		#endregion

		#endregion

		#endregion

		#region Event Handlers

		/// <summary>
		/// Relays with the original sender, which is the provider adapter and not this wrapper.
		/// Handlers can set e.Continue to keep filling.
		/// </summary>
		private void VxDataAdapter_FillError(object sender, FillErrorEventArgs e)
		{
			if(FillError != null)
			{
				FillError(sender, e);
			}
		}

		/// <summary>
		/// Passes the SQL-specific event arguments unchanged to RowUpdated subscribers.
		/// </summary>
		private void SqlVxDataAdapter_RowUpdated(object sender, SqlRowUpdatedEventArgs e)
		{
			if(this.RowUpdated != null)
			{
				this.RowUpdated(sender, e);
			}
		}

		private void SqlVxDataAdapter_RowUpdating(object sender, SqlRowUpdatingEventArgs e)
		{
			if(this.RowUpdating != null)
			{
				this.RowUpdating(sender, e);
			}
		}
		#endregion

		#region Destructors

		/// <summary>
		/// Disposes only the provider adapter and leaves the connection in _conn alone. IDisposable
		/// is not among this class's interfaces, so callers must call this method directly.
		/// </summary>
		public void Dispose()
		{
			if(_dataAdapter != null)
			{
				switch(_DbType)
				{
					case VxDbType.Sql:
						((SqlDataAdapter)_dataAdapter).Dispose(); 
						break;

					case VxDbType.Oracle:
						((OracleDataAdapter)_dataAdapter).Dispose(); 
						break;

					case VxDbType.Access:
						((OleDbDataAdapter)_dataAdapter).Dispose(); 
						break;
				}
			}
		}

		#endregion
	}
}
