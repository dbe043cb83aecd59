/*
 * Wraps a provider data reader behind IDataReader, together with the VxDbType it came from. Most
 * members forward straight to the wrapped reader and return a fixed default when it is null.
 * HasRows, GetBinary and GetTimeSpan instead cast to SqlDataReader, OracleDataReader or
 * OleDbDataReader according to the type. They return defaults for any provider their switch does
 * not handle.
 */
using System;
using System.Data;
using System.Data.SqlTypes;
using System.Data.SqlClient;
using System.Data.OleDb;
using System.Data.OracleClient;

namespace Torrira.Common.DataAccessLayer
{
	public class VxDataReader : IDataReader
	{
		#region Global Variables

		/// <summary>
		/// Null only after the parameterless constructor or when a null reader is passed in; every
		/// member checks it before forwarding.
		/// </summary>
		private IDataReader _dataReader;		//IDataReader object
		private VxDbType _DbType;				//VxDbType enumeration
		#endregion

		#region Constructors
		/// <summary>
		/// Zero argument constructor
		/// </summary>
		internal VxDataReader()
		{
			_dataReader = null;
		}

		/// <summary>
		/// Any type other than Sql, Oracle or Access is stored as Undefined, but the reader is
		/// still kept. Generic forwarding therefore works, while the type-specific members return
		/// defaults.
		/// </summary>
		internal VxDataReader(VxDbType dbType, IDataReader DataReader)
		{
			switch(dbType)
			{
				case VxDbType.Sql:
				case VxDbType.Oracle:
				case VxDbType.Access:
					_DbType = dbType;
					break;

				default:
					_DbType = VxDbType.Undefined;
					break;
			}
			
			_dataReader = DataReader;
		}

		#endregion

		#region Destructors
		/// <summary>
		/// Disposes only the wrapped reader and does nothing when there is none.
		/// </summary>
		public void Dispose()
		{
			if(_dataReader != null)
			{
				_dataReader.Dispose();
			}
		}
		#endregion

		#region Properties

		/// <summary>
		/// Returns the database type for this reader.  This will equal one of the
		/// VxDbType enumeration values
		/// </summary>
		public VxDbType DatabaseType
		{
			get { return _DbType; }
		}

		/// <summary>
		/// HasRows is not on IDataReader, so it is read from the concrete reader chosen by _DbType;
		/// Undefined gives false.
		/// </summary>
		public bool HasRows
		{
			get
			{
				if(_dataReader != null)
				{
					switch(_DbType)
					{
						case VxDbType.Sql:
							return ((SqlDataReader)_dataReader).HasRows;

						case VxDbType.Oracle:
							return ((OracleDataReader)_dataReader).HasRows;

						case VxDbType.Access:
							return ((OleDbDataReader)_dataReader).HasRows;
					}
				}

				return false;
			}
		}

		public int Depth
		{
			get
			{
				if(_dataReader != null)
				{
					return _dataReader.Depth;
				}

				// With no reader the result is -1, which is below any real nesting depth, since
				// those start at 0.
				return -1;
			}
		}

		public bool IsClosed
		{
			get
			{
				if(_dataReader != null)
				{
					return _dataReader.IsClosed;
				}

				// A missing reader counts as closed.
				return true;
			}
		}

		public int RecordsAffected
		{
			get
			{
				if(_dataReader != null)
				{
					return _dataReader.RecordsAffected;
				}

				return 0;
			}
		}
		#endregion

		#region Methods

		public void Close()
		{
			if(_dataReader != null)
			{
				_dataReader.Close();
			}
		}

		public DataTable GetSchemaTable()
		{
			if(_dataReader != null)
			{
				return _dataReader.GetSchemaTable();
			}

			return null;
		}

		public bool NextResult()
		{
			if(_dataReader != null)
			{
				return _dataReader.NextResult();
			}

			return false;
		}

		/// <summary>
		/// Without a reader Read returns false, so a while (Read()) loop ends at once.
		/// </summary>
		public bool Read()
		{
			if(_dataReader != null)
			{
				return _dataReader.Read();
			}

			return false;
		}
		#endregion

		#region IDataRecord Members

		#region Properties

		public int FieldCount
		{
			get
			{
				if(_dataReader != null)
				{
					return _dataReader.FieldCount;
				}
			
				return 0;
			}
		}

		public object this[string sIndex]
		{
			get
			{
				if(_dataReader != null)
				{
					return _dataReader[sIndex];
				}

				// With no reader a name lookup yields null, not DBNull.
				return null;
			}
		}

		public object this[int nIndex]
		{
			get
			{
				if(_dataReader != null)
				{
					return _dataReader[nIndex];
				}

				return null;
			}
		}
		#endregion

		#region Data Type Methods

		#region .NET Data Type Methods
		public Boolean GetBoolean(int column)
		{
			if(_dataReader != null)
			{
				return _dataReader.GetBoolean(column);
			}

			return false;
		}

		public byte GetByte(int column)
		{
			if(_dataReader != null)
			{
				return _dataReader.GetByte(column);
			}

			return 0;
		}

		public long GetBytes(int i, long fieldOffset, byte[] buffer, int bufferoffset, int length)
		{
			if(_dataReader != null)
			{
				return _dataReader.GetBytes(i, fieldOffset, buffer, bufferoffset, length);
			}

			// With no reader, 0 is reported as the count read and the buffer is left untouched.
			return 0;
		}

		public Char GetChar(int column)
		{
			if(_dataReader != null)
			{
				return _dataReader.GetChar(column);
			}

			return ' ';
		}

		public long GetChars(int i, long fieldoffset, char[] buffer, int bufferoffset, int length)
		{
			if(_dataReader != null)
			{
				return _dataReader.GetChars(i, fieldoffset, buffer, bufferoffset, length);
			}

			return 0;
		}

		public IDataReader GetData(int column)
		{
			if(_dataReader != null)
			{
				return _dataReader.GetData(column);
			}

			return null;
		}

		public string GetDataTypeName(int column)
		{
			if(_dataReader != null)
			{
				return _dataReader.GetDataTypeName(column);
			}

			return String.Empty;
		}

		public DateTime GetDateTime(int column)
		{
			if(_dataReader != null)
			{
				return _dataReader.GetDateTime(column);
			}

			// With no reader the current local time is returned, so the value differs on every
			// call.
			return DateTime.Now;
		}

		public decimal GetDecimal(int column)
		{
			if(_dataReader != null)
			{
				return _dataReader.GetDecimal(column);
			}

			return decimal.Zero;
		}

		public double GetDouble(int column)
		{
			if(_dataReader != null)
			{
				return _dataReader.GetDouble(column);
			}

			return 0.0;
		}

		public Type GetFieldType(int column)
		{
			if(_dataReader != null)
			{
				return _dataReader.GetFieldType(column);
			}

			return null;
		}

		public float GetFloat(int column)
		{
			if(_dataReader != null)
			{
				return _dataReader.GetFloat(column);
			}

			return 0.0f;
		}

		public Guid GetGuid(int column)
		{
			if(_dataReader != null)
			{
				return _dataReader.GetGuid(column);
			}

			return Guid.Empty;
		}

		public Int16 GetInt16(int column)
		{
			if(_dataReader != null)
			{
				return _dataReader.GetInt16(column);
			}

			return 0;
		}

		public Int32 GetInt32(int column)
		{
			if(_dataReader != null)
			{
				return _dataReader.GetInt32(column);
			}

			return 0;
		}

		public Int64 GetInt64(int column)
		{
			if(_dataReader != null)
			{
				return _dataReader.GetInt64(column);
			}

			return 0;
		}

		public string GetName(int column)
		{
			if(_dataReader != null)
			{
				return _dataReader.GetName(column);
			}

			return String.Empty;
		}

		public int GetOrdinal(string name)
		{
			if(_dataReader != null)
			{
				return _dataReader.GetOrdinal(name);
			}

			// With no reader this returns 0, which is also the ordinal of the first real column.
			return 0;
		}

		public String GetString(int column)
		{
			if(_dataReader != null)
			{
				return _dataReader.GetString(column);
			}

			return null;
		}

		public object GetValue(int column)
		{
			if(_dataReader != null)
			{
				return _dataReader.GetValue(column);
			}

			return null;
		}

		public int GetValues(object[] values)
		{
			if(_dataReader != null)
			{

				return _dataReader.GetValues(values);
			}

			return 0;
		}

		public bool IsDBNull(int column)
		{
			if(_dataReader != null)
			{
				return _dataReader.IsDBNull(column);
			}

			// With no reader every column is reported as not null.
			return false;
		}
		#endregion

		#region Other / Custom Data Type Methods

		/// <summary>
		/// Reads a column as a byte array through the provider's binary type: GetSqlBinary for Sql
		/// and GetOracleBinary for Oracle. A database NULL gives null instead of throwing. Access
		/// and Undefined readers always give null.
		/// </summary>
		public byte[] GetBinary(int column)
		{
			if(_dataReader != null)
			{
				switch(_DbType)
				{
					case VxDbType.Sql:
						SqlBinary sBin = ((SqlDataReader)_dataReader).GetSqlBinary(column);
						if(!sBin.IsNull)
							return sBin.Value;
						break;

					case VxDbType.Oracle:
						OracleBinary oBin = ((OracleDataReader)_dataReader).GetOracleBinary(column);
						if(!oBin.IsNull)
							return oBin.Value;
						break;
				}
							
			}

			return null;
		}

		/// <summary>
		/// Only the Oracle and OLE DB readers are asked. For Sql, Undefined or no reader the result
		/// is a zero-length TimeSpan.
		/// </summary>
		public TimeSpan GetTimeSpan(int column)
		{
			if(_dataReader != null)
			{
				switch(_DbType)
				{
					case VxDbType.Oracle:
						return ((OracleDataReader)_dataReader).GetTimeSpan(column);

					case VxDbType.Access:
						return ((OleDbDataReader)_dataReader).GetTimeSpan(column);
				}
			}

			return new TimeSpan(0);
		}
		#endregion

		#endregion
		#endregion
	}
}
