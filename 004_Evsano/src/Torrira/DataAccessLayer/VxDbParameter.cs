/*
 * Wraps either a SqlParameter or an OleDbParameter behind IDbDataParameter, chosen by a VxDbType
 * tag given at construction. Each property forwards to the wrapped parameter and falls back to a
 * fixed default when there is none. That happens with the parameterless constructor and with any
 * tag other than Sql or Access. VxParameterCollection reads DataParameter to hand the provider
 * object to its collection. ParameterDbType maps the provider's own type enum to a CLR type.
 */
#region Using Directives

using System;
using System.Data;
using System.Data.SqlClient;
using System.Data.OleDb;
using System.Diagnostics;

#endregion

namespace Torrira.DataAccessLayer
{
	/// <summary>
	/// Summary description for VxDbParameter.
	/// </summary>
	public class VxDbParameter : IDbDataParameter
	{
		#region Private Fields

		/// <summary>
		/// The provider parameter. It is null when no provider matched the tag, and every
		/// forwarding member checks for that.
		/// </summary>
		private IDbDataParameter	_dataParameter;
		/// <summary>
		/// Selects which provider class ParameterDbType casts the wrapped parameter to.
		/// </summary>
		private VxDbType			_DbType;

		#endregion

		#region Constructors

		/// <summary>
		/// Leaves both fields empty, so the object reports defaults and ignores every setter.
		/// </summary>
		public VxDbParameter()
		{
			_dataParameter = null;
			_DbType = VxDbType.Undefined;
		}

		/// <summary>
		/// Constructor
		/// </summary>
		public VxDbParameter(VxDbType DbType)
		{
			_DbType = DbType;
			// Tags other than Sql and Access match no case and leave _dataParameter null.
			switch (_DbType)
			{
				case VxDbType.Sql:
					_dataParameter = new SqlParameter();
					break;
				case VxDbType.Access:
					_dataParameter = new OleDbParameter();
					break;
			}
		}

		/// <summary>
		/// Constructor
		/// </summary>
		public VxDbParameter(VxDbType DbType, string parameterName, object obj)
		{
			_DbType = DbType;
			switch (_DbType)
			{
				case VxDbType.Sql:
					// The object argument becomes the new parameter's value.
					_dataParameter = new SqlParameter(parameterName, obj);
					break;
				case VxDbType.Access:
					_dataParameter = new OleDbParameter(parameterName, obj);
					break;
			}
		}

		/// <summary>
		/// Constructor
		/// </summary>
		public VxDbParameter(VxDbType DatabaseType, string parameterName, int dbType)
		{
			_DbType = DatabaseType;
			switch (_DbType)
			{
				case VxDbType.Sql:
					_dataParameter = new SqlParameter(parameterName, dbType);
					break;
				case VxDbType.Access:
					_dataParameter = new OleDbParameter(parameterName, dbType);
					break;
			}
		}

		/// <summary>
		/// Constructor
		/// </summary>
		public VxDbParameter(VxDbType DatabaseType, string parameterName, int dbType, int size)
		{
			_DbType = DatabaseType;
			switch (_DbType)
			{
				case VxDbType.Sql:
					// The integer is cast to the enum of the chosen provider, so the caller must
					// pass a SqlDbType value for Sql and an OleDbType value for Access. The same
					// number names different types in each enum.
					_dataParameter = new SqlParameter(parameterName, (SqlDbType)dbType, size);
					break;
				case VxDbType.Access:
					_dataParameter = new OleDbParameter(parameterName, (System.Data.OleDb.OleDbType)dbType, size);
					break;
			}
		}

		/// <summary>
		/// Constructor
		/// </summary>
		public VxDbParameter(VxDbType DatabaseType, string parameterName, int dbType, int size, string sourceColumn)
		{
			_DbType = DatabaseType;
			switch (_DbType)
			{
				case VxDbType.Sql:
					_dataParameter = new SqlParameter(parameterName, (SqlDbType)dbType, size, sourceColumn);
					break;
				case VxDbType.Access:
					_dataParameter = new OleDbParameter(parameterName, (System.Data.OleDb.OleDbType)dbType, size, sourceColumn);
					break;
			}
		}

		/// <summary>
		/// Constructor.
		/// </summary>
		public VxDbParameter(VxDbType DatabaseType, string parameterName, int dbType, int size, ParameterDirection direction, bool isNullable, byte precision, byte scale, string sourceColumn, DataRowVersion sourceVersion, object value)
		{
			_DbType = DatabaseType;
			switch (_DbType)
			{
				case VxDbType.Sql:
					_dataParameter = new SqlParameter(parameterName, (SqlDbType)dbType, size, direction, isNullable, precision, scale, sourceColumn, sourceVersion, value);
					break;
				case VxDbType.Access:
					_dataParameter = new OleDbParameter(parameterName, (System.Data.OleDb.OleDbType)dbType, size, direction, isNullable, precision, scale, sourceColumn, sourceVersion, value);
					break;
			}
		}

		/// <summary>
		/// Adopts an existing provider parameter. The parameter is kept whatever the tag, but the
		/// tag itself is kept only for Sql or Access and otherwise becomes Undefined.
		/// </summary>
		internal VxDbParameter(VxDbType DbType, IDbDataParameter DataParameter)
		{
			_dataParameter = DataParameter;
			_DbType = VxDbType.Undefined;
			switch (DbType)
			{
				case VxDbType.Sql:
				case VxDbType.Access:
					_DbType = DbType;
					break;
			}
		}

		#endregion

		#region Public Properties

		/// <summary>
		/// The setter changes only the tag and leaves the wrapped parameter as it is.
		/// ParameterDbType then casts that parameter according to the new tag.
		/// </summary>
		internal VxDbType DatabaseType
		{
			get
			{
				return _DbType;
			}
			set
			{
				_DbType = value;
			}
		}


		/// <summary>
		/// Exposes the raw provider object, which VxParameterCollection passes to the underlying
		/// collection.
		/// </summary>
		internal IDbDataParameter DataParameter
		{
			get
			{
				return _dataParameter;
			}
		}

		/// <summary>
		/// DbType
		/// </summary>
		public DbType DbType
		{
			// Always reports String, whatever the wrapped parameter holds. The setter stores
			// nothing and only raises an assertion in debug builds.
			get
			{
				return DbType.String;
			}
			set
			{
				Debug.Assert(false, "Cannot be used for this database.");
			}
		}

		/// <summary>
		/// Direction
		/// </summary>
		public ParameterDirection Direction
		{
			set
			{
				if (_dataParameter != null)
					_dataParameter.Direction = value;
			}
			get
			{
				if (_dataParameter != null)
					return _dataParameter.Direction;
				// With no wrapped parameter the reported direction is Output, not the ADO.NET
				// default of Input.
				return ParameterDirection.Output;
			}
		}

		/// <summary>
		/// IsNullable
		/// </summary>
		public bool IsNullable
		{
			// There is no setter here. The flag can only come from the full constructor or from an
			// adopted provider parameter.
			get
			{
				if (_dataParameter != null)
					return _dataParameter.IsNullable;
				return false;
			}
		}
	
		/// <summary>
		/// ParameterName
		/// </summary>
		public string ParameterName
		{
			set
			{
				if (_dataParameter != null)
					_dataParameter.ParameterName = value;
			}
			get
			{
				if (_dataParameter != null)
					return _dataParameter.ParameterName;
				// Returns an empty string rather than null when nothing is wrapped; SourceColumn
				// behaves the same way.
				return String.Empty;
			}
		}

		/// <summary>
		/// SourceColumn
		/// </summary>
		public string SourceColumn
		{
			set
			{
				if (_dataParameter != null)
					_dataParameter.SourceColumn = value;
			}
			get
			{
				if (_dataParameter != null)
					return _dataParameter.SourceColumn;
				return String.Empty;
			}
		}

		/// <summary>
		/// SourceVersion
		/// </summary>
		public DataRowVersion SourceVersion
		{
			set
			{
				if (_dataParameter != null)
					_dataParameter.SourceVersion = value;
			}
			get
			{
				if (_dataParameter != null)
					return _dataParameter.SourceVersion;
				// Without a wrapped parameter the version is Default. Value gives null, and
				// Precision, Scale and Size give 0.
				return DataRowVersion.Default;
			}
		}
	
		/// <summary>
		/// Value
		/// </summary>
		public object Value
		{
			set
			{
				if (_dataParameter != null)
					_dataParameter.Value = value;
			}
			get
			{
				if (_dataParameter != null)
					return _dataParameter.Value;
				// This null cannot be told apart from a wrapped parameter whose value is null.
				return null;
			}
		}

		/// <summary>
		/// Precision
		/// </summary>
		public byte Precision
		{
			set
			{
				if (_dataParameter != null)
					_dataParameter.Precision = value;
			}
			get
			{
				if (_dataParameter != null)
					return _dataParameter.Precision;
				return 0;
			}
		}

		/// <summary>
		/// Scale
		/// </summary>
		public byte Scale
		{
			set
			{
				if (_dataParameter != null)
					_dataParameter.Scale = value;
			}
			get
			{
				if (_dataParameter != null)
					return _dataParameter.Scale;
				return 0;
			}
		}

		/// <summary>
		/// Size
		/// </summary>
		public int Size
		{
			set
			{
				if (_dataParameter != null)
					_dataParameter.Size = value;
			}
			get
			{
				if (_dataParameter != null)
					return _dataParameter.Size;
				return 0;
			}
		}

		/// <summary>
		/// get property ParameterDbType
		/// Parameter Database Type
		/// </summary>
		public Type ParameterDbType
		{
			get
			{
				// The tag must match the wrapped object's real class, because the cast follows the
				// tag alone.
				switch(_DbType)
				{
					case VxDbType.Sql:
						// SQL Server types map to the CLR types ADO.NET uses for them; for
						// example, TinyInt gives byte and Money gives decimal.
						switch (((SqlParameter)_dataParameter).SqlDbType)
						{
							case System.Data.SqlDbType.BigInt:
								return typeof(long);
							case System.Data.SqlDbType.Binary:
								return typeof(byte[]);
							case System.Data.SqlDbType.Bit:
								return typeof(bool);
							case System.Data.SqlDbType.Char:
								return typeof(string);
							case System.Data.SqlDbType.DateTime:
								return typeof(DateTime);
							case System.Data.SqlDbType.Decimal:
								return typeof(decimal);
							case System.Data.SqlDbType.Float:
								return typeof(double);
							case System.Data.SqlDbType.Image:
								return typeof(byte[]);
							case System.Data.SqlDbType.Int:
								return typeof(int);
							case System.Data.SqlDbType.Money:
								return typeof(decimal);
							case System.Data.SqlDbType.NChar:
								return typeof(string);
							case System.Data.SqlDbType.NText:
								return typeof(string);
							case System.Data.SqlDbType.NVarChar:
								return typeof(string);
							case System.Data.SqlDbType.Real:
								return typeof(float);
							case System.Data.SqlDbType.SmallDateTime:
								return typeof(DateTime);
							case System.Data.SqlDbType.SmallInt:
								return typeof(short);
							case System.Data.SqlDbType.SmallMoney:
								return typeof(decimal);
							case System.Data.SqlDbType.Text:
								return typeof(string);
							case System.Data.SqlDbType.Timestamp:
								return typeof(byte[]);
							case System.Data.SqlDbType.TinyInt:
								return typeof(byte);
							case System.Data.SqlDbType.UniqueIdentifier:
								return typeof(System.Guid);
							case System.Data.SqlDbType.VarBinary:
								return typeof(byte[]);
							case System.Data.SqlDbType.VarChar:
								return typeof(string);
							case System.Data.SqlDbType.Variant:
								return typeof(object);
						}
						break;
					case VxDbType.Access:
						// OLE DB types are mapped separately. Here TinyInt gives sbyte and
						// UnsignedTinyInt gives byte, unlike the SQL side, where TinyInt gives
						// byte.
						switch (((OleDbParameter)_dataParameter).OleDbType)
						{
							case System.Data.OleDb.OleDbType.BigInt:
								return typeof(long);
							case System.Data.OleDb.OleDbType.Binary:
								return typeof(byte[]);
							case System.Data.OleDb.OleDbType.Boolean:
								return typeof(bool);
							case System.Data.OleDb.OleDbType.BSTR:
								return typeof(string);
							case System.Data.OleDb.OleDbType.Char:
								return typeof(string);
							case System.Data.OleDb.OleDbType.Currency:
								return typeof(decimal);
							case System.Data.OleDb.OleDbType.Date:
								return typeof(DateTime);
							case System.Data.OleDb.OleDbType.DBDate:
								return typeof(DateTime);
							case System.Data.OleDb.OleDbType.DBTime:
								return typeof(TimeSpan);
							case System.Data.OleDb.OleDbType.DBTimeStamp:
								return typeof(DateTime);
							case System.Data.OleDb.OleDbType.Decimal:
								return typeof(decimal);
							case System.Data.OleDb.OleDbType.Double:
								return typeof(double);
							case System.Data.OleDb.OleDbType.Error:
								return typeof(Exception);
							case System.Data.OleDb.OleDbType.Filetime:
								return typeof(DateTime);
							case System.Data.OleDb.OleDbType.Guid:
								return typeof(System.Guid);
							case System.Data.OleDb.OleDbType.IDispatch:
								return typeof(object);
							case System.Data.OleDb.OleDbType.Integer:
								return typeof(int);
							case System.Data.OleDb.OleDbType.IUnknown:
								return typeof(object);
							case System.Data.OleDb.OleDbType.LongVarBinary:
								return typeof(byte[]);
							case System.Data.OleDb.OleDbType.LongVarChar:
								return typeof(string);
							case System.Data.OleDb.OleDbType.LongVarWChar:
								return typeof(string);
							case System.Data.OleDb.OleDbType.Numeric:
								return typeof(decimal);
							case System.Data.OleDb.OleDbType.PropVariant:
								return typeof(object);
							case System.Data.OleDb.OleDbType.Single:
								return typeof(float);
							case System.Data.OleDb.OleDbType.SmallInt:
								return typeof(short);
							case System.Data.OleDb.OleDbType.TinyInt:
								return typeof(sbyte);
							case System.Data.OleDb.OleDbType.UnsignedBigInt:
								return typeof(ulong);
							case System.Data.OleDb.OleDbType.UnsignedInt:
								return typeof(uint);
							case System.Data.OleDb.OleDbType.UnsignedSmallInt:
								return typeof(ushort);
							case System.Data.OleDb.OleDbType.UnsignedTinyInt:
								return typeof(byte);
							case System.Data.OleDb.OleDbType.VarBinary:
								return typeof(byte[]);
							case System.Data.OleDb.OleDbType.VarChar:
								return typeof(string);
							case System.Data.OleDb.OleDbType.Variant:
								return typeof(object);
							case System.Data.OleDb.OleDbType.VarNumeric:
								return typeof(decimal);
							case System.Data.OleDb.OleDbType.VarWChar:
								return typeof(string);
							case System.Data.OleDb.OleDbType.WChar:
								return typeof(string);
						}
						break;
				}
				// Reached for an Undefined tag or for any provider type not listed, such as
				// SqlDbType.Xml. Debug builds assert, and every build falls back to string.
				Debug.Assert(false, "Cannot find valid Db type");
				return typeof(string);
			}
		}

		#endregion

	}
}
