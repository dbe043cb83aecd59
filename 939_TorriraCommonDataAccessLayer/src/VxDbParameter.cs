using System;
using System.Data;
using System.Data.SqlClient;
using System.Data.OracleClient;
using System.Data.OleDb;
using System.Linq;

namespace Torrira.Common.DataAccessLayer
{
    /// <summary>
    /// A DbParameter class that is multi database supported
    /// <para>Currently Supported Database types are :  SQLServer , Oracle and MSAccess</para>
    /// </summary>
    public class VxDbParameter : IDbDataParameter
    {
        /// <summary>
        /// Null when built by the parameterless constructor or by a typed constructor given
        /// VxDbType.Undefined (no switch case matches); every public property checks for null and
        /// falls back to a default instead of throwing.
        /// </summary>
        private IDbDataParameter _dataParameter;
        /// <summary>
        /// Picks which provider cast ParameterDbType applies to _dataParameter, so it must always
        /// match the concrete parameter class held.
        /// </summary>
        private VxDbType _DbType;

        #region constructors

        /// <summary>
        /// just a simple parameterless constructor
        /// </summary>
        public VxDbParameter()
        {
            _dataParameter = null;
            // Leaves no provider parameter, so every setter is a no-op and every getter returns
            // its fallback until DatabaseType and the inner parameter are supplied some other way.
            _DbType = VxDbType.Undefined;
        }
        /// <summary>
        /// create a new VxDbParameter
        /// </summary>
        /// <param name="DbType">the database type</param>
        public VxDbParameter(VxDbType DbType)
        {
            _DbType = DbType;
            // Any VxDbType other than Sql, Oracle or Access leaves _dataParameter null rather than
            // throwing.
            switch (_DbType)
            {
                case VxDbType.Sql:
                    _dataParameter = new SqlParameter();
                    break;

                case VxDbType.Oracle:
                    _dataParameter = new OracleParameter();
                    break;
                case VxDbType.Access:
                    _dataParameter = new OleDbParameter();
                    break;
            }
        }

        /// <summary>
        /// create a new VxDbParameter
        /// </summary>
        /// <param name="DbType">the database type</param>
        /// <param name="parameterName">The parameter name</param>
        /// <param name="obj">the value of the parameter</param>
        public VxDbParameter(VxDbType DbType, string parameterName, object obj)
        {
            _DbType = DbType;
            switch (_DbType)
            {
                case VxDbType.Sql:
                    _dataParameter = new SqlParameter(parameterName, obj);
                    break;

                case VxDbType.Oracle:
                    _dataParameter = new OracleParameter(parameterName, obj);
                    break;
                case VxDbType.Access:
                    _dataParameter = new OleDbParameter(parameterName, obj);
                    break;
            }
        }

        /// <summary>
        /// Always builds a SqlParameter but leaves _DbType at its default, so ParameterDbType takes
        /// the Sql branch only if that default is VxDbType.Sql; otherwise it reports String.
        /// </summary>
        public VxDbParameter(string parameterName, object value)
        {
            _dataParameter = new SqlParameter(parameterName, value);
        }

        /// <summary>
        /// The explicit SqlDbType overrides the type SqlParameter inferred from value.
        /// </summary>
        public VxDbParameter(string parameterName, object value, SqlDbType sqlDbType)
        {
            _dataParameter = new SqlParameter(parameterName, value);
            ((SqlParameter)_dataParameter).SqlDbType = sqlDbType;
        }

        /// <summary>
        /// TypeName names the server-side type, as with a table-valued or user-defined type
        /// parameter.
        /// </summary>
        public VxDbParameter(string parameterName, object value, SqlDbType sqlDbType, string typeName)
        {
            _dataParameter = new SqlParameter(parameterName, value)
            {
                SqlDbType = sqlDbType,
                TypeName = typeName
            };
        }

        /// <summary>
        /// create a new VxDbParameter
        /// </summary>
        /// <param name="DatabaseType">the database type</param>
        /// <param name="parameterName">the name of the parameter</param>
        /// <param name="dbType">the type of the parameter</param>
        public VxDbParameter(VxDbType DatabaseType, string parameterName, int dbType)
        {
            // dbType is cast to the provider's own enum, so the same number means a different type
            // per database; pass a value from SqlDbType, OracleType or OleDbType that matches
            // DatabaseType.
            _DbType = DatabaseType;
            switch (_DbType)
            {
                case VxDbType.Sql:
                    // For example, 8 is the int value of SqlDbType.Int here but would be read as a
                    // different OracleType or OleDbType in the other branches.
                    _dataParameter = new SqlParameter(parameterName, (SqlDbType)dbType);
                    break;
                case VxDbType.Oracle:
                    _dataParameter = new OracleParameter(parameterName, (OracleType)dbType);
                    break;
                case VxDbType.Access:
                    _dataParameter = new OleDbParameter(parameterName, (OleDbType)dbType);
                    break;
            }
        }

        /// <summary>
        /// create a new VxDbParameter
        /// </summary>
        /// <param name="DatabaseType">the database type</param>
        /// <param name="parameterName">the name of the parameter</param>
        /// <param name="dbType">the type of the parameter</param>
        /// <param name="size">the size of the parameter</param>
        public VxDbParameter(VxDbType DatabaseType, string parameterName, int dbType, int size)
        {
            _DbType = DatabaseType;
            switch (_DbType)
            {
                case VxDbType.Sql:
                    // Size is in the provider's units: bytes for binary types and characters for
                    // string types.
                    _dataParameter = new SqlParameter(parameterName, (SqlDbType)dbType, size);
                    break;
                case VxDbType.Oracle:
                    _dataParameter = new OracleParameter(parameterName, (OracleType)dbType, size);
                    break;
                case VxDbType.Access:
                    _dataParameter = new OleDbParameter(parameterName, (OleDbType)dbType, size);
                    break;
            }
        }

        /// <summary>
        /// create a new VxDbParameter
        /// </summary>
        /// <param name="DatabaseType">the database type</param>
        /// <param name="parameterName">the name of the parameter</param>
        /// <param name="dbType">the type of the parameter</param>
        /// <param name="size">the size of the parameter</param>
        /// <param name="sourceColumn">the source column</param>
        public VxDbParameter(VxDbType DatabaseType, string parameterName, int dbType, int size, string sourceColumn)
        {
            _DbType = DatabaseType;
            switch (_DbType)
            {
                case VxDbType.Sql:
                    _dataParameter = new SqlParameter(parameterName, (SqlDbType)dbType, size, sourceColumn);
                    break;
                case VxDbType.Oracle:
                    _dataParameter = new OracleParameter(parameterName, (OracleType)dbType, size, sourceColumn);
                    break;
                case VxDbType.Access:
                    _dataParameter = new OleDbParameter(parameterName, (OleDbType)dbType, size, sourceColumn);
                    break;
            }
        }

        /// <summary>
        /// create a new VxDbParameter
        /// </summary>
        /// <param name="DatabaseType">the database type</param>
        /// <param name="parameterName">the name of the parameter</param>
        /// <param name="dbType">the type of the parameter</param>
        /// <param name="size">the size of the paramter</param>
        /// <param name="direction">the direction of the parameter</param>
        /// <param name="precision">the precision of the parameter</param>
        /// <param name="scale">the scale of the parameter</param>
        /// <param name="sourceVersion">the source version of the parameter</param>
        /// <param name="value">the value of the parameter</param>
        public VxDbParameter(VxDbType DatabaseType, string parameterName, int dbType, int size, ParameterDirection direction, bool isNullable, byte precision, byte scale, string sourceColumn, DataRowVersion sourceVersion, object value)
        {
            _DbType = DatabaseType;
            switch (_DbType)
            {
                case VxDbType.Sql:
                    // All arguments pass straight through to the provider's full constructor in
                    // the same order; direction, precision and scale are not checked here.
                    _dataParameter = new SqlParameter(parameterName, (SqlDbType)dbType, size, direction, isNullable, precision, scale, sourceColumn, sourceVersion, value);
                    break;

                case VxDbType.Oracle:
                    _dataParameter = new OracleParameter(parameterName, (OracleType)dbType, size, direction, isNullable, precision, scale, sourceColumn, sourceVersion, value);
                    break;
                case VxDbType.Access:
                    _dataParameter = new OleDbParameter(parameterName, (OleDbType)dbType, size, direction, isNullable, precision, scale, sourceColumn, sourceVersion, value);
                    break;
            }
        }

        /// <summary>
        /// Wraps an existing provider parameter; an unknown DbType is stored as Undefined so
        /// ParameterDbType falls back to String instead of casting to the wrong provider class.
        /// </summary>
        internal VxDbParameter(VxDbType DbType, IDbDataParameter DataParameter)
        {
            _dataParameter = DataParameter;
            _DbType = VxDbType.Undefined;
            switch (DbType)
            {
                case VxDbType.Sql:
                case VxDbType.Oracle:
                case VxDbType.Access:
                    _DbType = DbType;
                    break;
            }
        }

        #endregion end of constructors

        #region properties

        #region private data properties
        /// <summary>
        /// Setting this does not replace the inner parameter; a value that disagrees with its
        /// concrete class makes ParameterDbType throw InvalidCastException.
        /// </summary>
        internal VxDbType DatabaseType
        {
            get { return _DbType; }
            set { _DbType = value; }
        }

        internal IDbDataParameter DataParameter
        {
            get { return _dataParameter; }
        }
        #endregion
        /// <summary>
        /// Gets or sets the <see cref="T:System.Data.DbType"/> of the parameter.
        /// </summary>
        /// <returns>One of the <see cref="T:System.Data.DbType"/> values. The default is <see cref="F:System.Data.DbType.String"/>.</returns>
        /// <exception cref="T:System.ArgumentException">The property is not set to a valid <see cref="T:System.Data.DbType"/>. </exception>
        public DbType DbType
        {
            // Always reports String whatever the inner parameter's type; use ParameterDbType for
            // the mapped .NET type.
            get
            {
                return DbType.String;
            }
            // Assignments are ignored; the provider type can only be set through a constructor.
            set { }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the parameter is input-only, output-only, bidirectional, or a stored procedure return value parameter.
        /// </summary>
        /// <returns>One of the <see cref="T:System.Data.ParameterDirection"/> values. The default is Input.</returns>
        /// <exception cref="T:System.ArgumentException">
        /// 	<paramref name="value"/> is not a valid <see cref="T:System.Data.ParameterDirection"/> value.</exception>
        public ParameterDirection Direction
        {
            get
            {
                if (_dataParameter != null)
                    return _dataParameter.Direction;
                // With no inner parameter this reports Output, not the Input default documented
                // above.
                return ParameterDirection.Output;
            }
            set
            {
                if (_dataParameter != null)
                    _dataParameter.Direction = value;
            }
        }

        /// <summary>
        /// Gets a value indicating whether the parameter accepts null values.
        /// </summary>
        /// <returns>true if null values are accepted; otherwise false.</returns>
        public bool IsNullable
        {
            get
            {
                // With no inner parameter, nulls are reported as not accepted.
                if (_dataParameter == null) return false;
                return _dataParameter.IsNullable;
            }
        }

        /// <summary>
        /// Gets or sets the name of the <see cref="T:System.Data.IDataParameter"/>.
        /// </summary>
        /// <returns>The name of the <see cref="T:System.Data.IDataParameter"/>. The default is an empty string.</returns>
        public string ParameterName
        {
            get
            {
                if (_dataParameter != null)
                    return _dataParameter.ParameterName;
                else
                    return string.Empty;
            }
            set
            {
                if (_dataParameter != null)
                    _dataParameter.ParameterName = value;
            }
        }

        /// <summary>
        /// Gets or sets the name of the source column mapped to the <see cref="T:System.Data.DataSet"/> and used for loading or returning the <see cref="P:System.Data.IDataParameter.Value"/>.
        /// </summary>
        /// <returns>The name of the source column mapped to the <see cref="T:System.Data.DataSet"/>. The default is an empty string.</returns>
        public string SourceColumn
        {
            get
            {
                if (_dataParameter != null)
                    return _dataParameter.SourceColumn;
                else
                    return string.Empty;
            }
            set
            {
                if (_dataParameter != null)
                    _dataParameter.SourceColumn = value;
            }
        }

        /// <summary>
        /// Gets or sets the <see cref="T:System.Data.DataRowVersion"/> to use when you load <see cref="P:System.Data.IDataParameter.Value"/>.
        /// </summary>
        /// <returns>One of the <see cref="T:System.Data.DataRowVersion"/> values. The default is Current.</returns>
        public DataRowVersion SourceVersion
        {
            get
            {
                if (_dataParameter != null)
                    return _dataParameter.SourceVersion;
                else
                    return DataRowVersion.Default;

            }
            set
            {
                if (_dataParameter != null)
                    _dataParameter.SourceVersion = value;
            }
        }

        /// <summary>
        /// Gets or sets the value of the parameter.
        /// </summary>
        /// <returns>An <see cref="T:System.Object"/> that is the value of the parameter. The default value is null.</returns>
        public object Value
        {
            get
            {
                if (_dataParameter != null)
                    return _dataParameter.Value;
                return null;
            }
            set
            {
                if (_dataParameter != null)
                    _dataParameter.Value = value;
            }
        }

        /// <summary>
        /// Gets or sets the maximum number of digits used to represent the <see cref="P:Torrira.Common.DataAccessLayer.VxDbParameter.Value"/> property.
        /// </summary>
        public byte Precision
        {
            get
            {
                if (_dataParameter != null)
                    return _dataParameter.Precision;
                return 0;
            }
            set
            {
                if (_dataParameter != null)
                    _dataParameter.Precision = value;
            }
        }

        /// <summary>
        /// Gets or sets the number of decimal places to which <see cref="P:Torrira.Common.DataAccessLayer.VxDbParameter.Value"/> is resolved.
        /// </summary>
        /// <returns>The number of decimal places to which <see cref="P:Torrira.Common.DataAccessLayer.VxDbParameter.Value"/> is resolved. The default is 0.</returns>
        public byte Scale
        {
            get
            {
                if (_dataParameter != null)
                    return _dataParameter.Scale;
                return 0;
            }
            set
            {
                if (_dataParameter != null)
                    _dataParameter.Scale = value;
            }
        }

        /// <summary>
        /// Gets or sets the maximum size, in bytes, of the data within the column.The default value is inferred from parameter value.
        /// </summary>
        /// <returns>The maximum size, in bytes, of the data within the column. The default value is inferred from the parameter value.</returns>
        public int Size
        {
            get
            {
                if (_dataParameter != null)
                    return _dataParameter.Size;
                return 0;
            }
            set
            {
                if (_dataParameter != null)
                    _dataParameter.Size = value;
            }
        }

        /// <summary>
        /// Maps the provider column type to its .NET CLR type, for example SqlDbType.Money to
        /// Decimal and OracleType.Number to Decimal; any provider type not listed, or an Undefined
        /// DatabaseType, yields String.
        /// </summary>
        public Type ParameterDbType
        {
            get
            {
                switch (_DbType)
                {
                    case VxDbType.Sql:
                        // The cast needs _dataParameter to be a non-null SqlParameter; a null
                        // throws NullReferenceException and another provider class throws
                        // InvalidCastException.
                        switch (((SqlParameter)_dataParameter).SqlDbType)
                        {
                            case SqlDbType.BigInt:
                                return typeof(Int64);
                            case SqlDbType.Binary:
                                return typeof(Byte[]);
                            case SqlDbType.Bit:
                                return typeof(Boolean);
                            case SqlDbType.Char:
                                return typeof(String);
                            case SqlDbType.DateTime:
                                return typeof(DateTime);
                            case SqlDbType.Decimal:
                                return typeof(Decimal);
                            case SqlDbType.Float:
                                return typeof(Double);
                            case SqlDbType.Image:
                                return typeof(Byte[]);
                            case SqlDbType.Int:
                                return typeof(Int32);
                            case SqlDbType.Money:
                                return typeof(Decimal);
                            case SqlDbType.NChar:
                                return typeof(String);
                            case SqlDbType.NText:
                                return typeof(String);
                            case SqlDbType.NVarChar:
                                return typeof(String);
                            case SqlDbType.Real:
                                return typeof(Single);
                            case SqlDbType.SmallDateTime:
                                return typeof(DateTime);
                            case SqlDbType.SmallInt:
                                return typeof(Int16);
                            case SqlDbType.SmallMoney:
                                return typeof(Decimal);
                            case SqlDbType.Text:
                                return typeof(String);
                            case SqlDbType.Timestamp:
                                // Timestamp is a row version value, so it maps to bytes rather
                                // than DateTime.
                                return typeof(Byte[]);
                            case SqlDbType.TinyInt:
                                return typeof(Byte);
                            case SqlDbType.UniqueIdentifier:
                                return typeof(Guid);
                            case SqlDbType.VarBinary:
                                return typeof(Byte[]);
                            case SqlDbType.VarChar:
                                return typeof(String);
                            case SqlDbType.Variant:
                                return typeof(Object);
                        }
                        break;
                    case VxDbType.Oracle:
                        switch (((OracleParameter)_dataParameter).OracleType)
                        {
                            case OracleType.Blob:
                                return typeof(Byte[]);
                            case OracleType.Byte:
                                return typeof(Byte);
                            case OracleType.Char:
                                return typeof(String);
                            case OracleType.Clob:
                                return typeof(String);
                            case OracleType.DateTime:
                                return typeof(DateTime);
                            case OracleType.Double:
                                return typeof(Double);
                            case OracleType.Float:
                                return typeof(Single);
                            case OracleType.Int16:
                                return typeof(Int16);
                            case OracleType.Int32:
                                return typeof(Int32);
                            case OracleType.IntervalDayToSecond:
                                return typeof(TimeSpan);
                            case OracleType.IntervalYearToMonth:
                                // An Oracle year-to-month interval is held as a whole number of
                                // months, for example 14 for one year and two months.
                                return typeof(Int32);
                            case OracleType.LongRaw:
                                return typeof(Byte[]);
                            case OracleType.LongVarChar:
                                return typeof(String);
                            case OracleType.NChar:
                                return typeof(String);
                            case OracleType.NClob:
                                return typeof(String);
                            case OracleType.Number:
                                return typeof(Decimal);
                            case OracleType.NVarChar:
                                return typeof(String);
                            case OracleType.Raw:
                                return typeof(Byte[]);
                            case OracleType.RowId:
                                return typeof(String);
                            case OracleType.SByte:
                                return typeof(SByte);
                            case OracleType.Timestamp:
                                return typeof(DateTime);
                            case OracleType.TimestampLocal:
                                return typeof(DateTime);
                            case OracleType.TimestampWithTZ:
                                return typeof(DateTime);
                            case OracleType.UInt16:
                                return typeof(UInt16);
                            case OracleType.UInt32:
                                return typeof(UInt32);
                            case OracleType.VarChar:
                                return typeof(String);
                        }
                        break;
                    case VxDbType.Access:
#pragma warning disable CA1416
                        // CA1416 is the platform compatibility analyzer warning raised for OleDb
                        // members, silenced only around this cast.
                        switch (((OleDbParameter)_dataParameter).OleDbType)
#pragma warning restore CA1416
                        {
                            case OleDbType.BigInt:
                                return typeof(Int64);
                            case OleDbType.Binary:
                                return typeof(Byte[]);
                            case OleDbType.Boolean:
                                return typeof(bool);
                            case OleDbType.BSTR:
                                return typeof(String);
                            case OleDbType.Char:
                                return typeof(String);
                            case OleDbType.Currency:
                                return typeof(Decimal);
                            case OleDbType.Date:
                                return typeof(DateTime);
                            case OleDbType.DBDate:
                                return typeof(DateTime);
                            case OleDbType.DBTime:
                                return typeof(TimeSpan);
                            case OleDbType.DBTimeStamp:
                                return typeof(DateTime);
                            case OleDbType.Decimal:
                                return typeof(Decimal);
                            case OleDbType.Double:
                                return typeof(Double);
                            case OleDbType.Error:
                                // The OLE DB error type maps to Exception, not to a data value
                                // type.
                                return typeof(Exception);
                            case OleDbType.Filetime:
                                return typeof(DateTime);
                            case OleDbType.Guid:
                                return typeof(Guid);
                            case OleDbType.IDispatch:
                                return typeof(Object);
                            case OleDbType.Integer:
                                return typeof(Int32);
                            case OleDbType.IUnknown:
                                return typeof(Object);
                            case OleDbType.LongVarBinary:
                                return typeof(Byte[]);
                            case OleDbType.LongVarChar:
                                return typeof(String);
                            case OleDbType.LongVarWChar:
                                return typeof(String);
                            case OleDbType.Numeric:
                                return typeof(Decimal);
                            case OleDbType.PropVariant:
                                return typeof(Object);
                            case OleDbType.Single:
                                return typeof(Single);
                            case OleDbType.SmallInt:
                                return typeof(Int16);
                            case OleDbType.TinyInt:
                                // OLE DB TinyInt is signed, so it maps to SByte; UnsignedTinyInt
                                // below maps to Byte.
                                return typeof(SByte);
                            case OleDbType.UnsignedBigInt:
                                return typeof(UInt64);
                            case OleDbType.UnsignedInt:
                                return typeof(UInt32);
                            case OleDbType.UnsignedSmallInt:
                                return typeof(UInt16);
                            case OleDbType.UnsignedTinyInt:
                                return typeof(Byte);
                            case OleDbType.VarBinary:
                                return typeof(Byte[]);
                            case OleDbType.VarChar:
                                return typeof(String);
                            case OleDbType.Variant:
                                return typeof(Object);
                            case OleDbType.VarNumeric:
                                return typeof(Decimal);
                            case OleDbType.VarWChar:
                                return typeof(String);
                            case OleDbType.WChar:
                                return typeof(String);
                        }
                        break;
                }
                // Fallback for unmapped provider types and for Undefined or unknown databases.
                return typeof(String);
            }
        }
        #endregion end of properties
    }

    /// <summary>
    /// A list of parameters with name-based helpers on top of List behaviour.
    /// </summary>
    public class VxDbParameters : System.Collections.Generic.List<VxDbParameter>
    {
        public void Add(string parameterName, object value)
        {
            // Adds through the SQL Server only constructor, so items built this way always wrap a
            // SqlParameter whatever database the list is used with.
            base.Add(new VxDbParameter(parameterName, value));
        }

        public bool Contains(string parameterName)
        {
            // Matches names case-insensitively with invariant culture; a wrapper with no inner
            // parameter has an empty name and only matches an empty string.
            return this.Any(parameter => parameter.ParameterName.Equals(parameterName, StringComparison.InvariantCultureIgnoreCase));
        }


    }
}
