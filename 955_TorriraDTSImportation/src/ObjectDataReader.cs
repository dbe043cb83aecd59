using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;

namespace Torrira.DTS.Importation
{
    /// <summary>
    /// The object data reader.
    /// </summary>
    /// <typeparam name="TData">the datatype to read</typeparam>
    public class ObjectDataReader<TData> : IDataReader
    {
        /// <summary>
        /// The _data enumerator.
        /// </summary>
        private IEnumerator<TData> _dataEnumerator;
        /// <summary>
        /// The _accessors.
        /// </summary>
        private readonly Func<TData, object>[] _accessors;
        /// <summary>
        /// The _ordinal lookup.
        /// </summary>
        private readonly Dictionary<string, int> _ordinalLookup;

        /// <summary>
        /// Initializes a new instance of the <see cref="ObjectDataReader{TData}"/> class.
        /// </summary>
        /// <param name="_data">The _data.</param>
        public ObjectDataReader(IEnumerable<TData> _data)
        {
            // The enumerator is taken at once and held until disposal; a null _data throws here.
            // Rows are pulled lazily, one per Read.
            _dataEnumerator = _data.GetEnumerator();
            // Columns are the public readable instance properties in reflection order, and each
            // one's index becomes its ordinal. The Select index is taken after the CanRead filter,
            // so ordinals stay contiguous from zero: with properties Id, Name and a write-only
            // Code, Id is 0 and Name is 1. Each getter is compiled once here, not read by
            // reflection per row.
            var proppies = typeof(TData).GetProperties(BindingFlags.Instance | BindingFlags.Public).Where(_p => _p.CanRead).Select((_p, _i) => new { Index = _i, Property = _p, Accessor = CreatePropertyAccessor(_p) }).ToArray();
            _accessors = proppies.Select(_p => _p.Accessor).ToArray();
            // Names are matched ignoring case, so a caller asking for "id" gets the ordinal of Id.
            // Two properties whose names differ only by case make ToDictionary throw, so such a
            // TData cannot be read.
            _ordinalLookup = proppies.ToDictionary(_p => _p.Property.Name, _p => _p.Index, StringComparer.OrdinalIgnoreCase);
        }

        /// <summary>
        /// The create property accessor.
        /// </summary>
        /// <param name="_p">The _p.</param>
        /// <returns>The <see cref="Func{TData, Object}"/>.</returns>
        private Func<TData, object> CreatePropertyAccessor(PropertyInfo _p)
        {
            var instance = Expression.Parameter(typeof(TData), "input");
            // TypeAs boxes value-type results so that one delegate type serves every column. A
            // null property value comes back as null, not DBNull.Value.
            return Expression.Lambda<Func<TData, object>>(Expression.TypeAs(Expression.Property(instance, _p.GetGetMethod()), typeof(object)), instance).Compile();
        }

        /// <summary>
        /// The close.
        /// </summary>
        public void Close()
        {
            // Close and Dispose do the same thing, so the reader cannot be reopened after Close.
            Dispose();
        }

        /// <summary>
        /// Gets the depth.
        /// </summary>
        public int Depth
        {
            // Depth is fixed at 1 and does not change as rows are read.
            get { return 1; }
        }

        /// <summary>
        /// The get schema table.
        /// </summary>
        /// <returns>The <see cref="DataTable"/>.</returns>
        public DataTable GetSchemaTable()
        {
            // No schema is offered. A consumer must map columns by name or ordinal through
            // GetOrdinal and GetValue.
            return null;
        }

        /// <summary>
        /// Gets a value indicating whether is closed.
        /// </summary>
        public bool IsClosed
        {
            // The reader counts as closed exactly when the enumerator has been released by
            // Dispose.
            get { return _dataEnumerator == null; }
        }

        /// <summary>
        /// The next result.
        /// </summary>
        /// <returns>The <see cref="bool"/>.</returns>
        public bool NextResult()
        {
            // There is always exactly one result set.
            return false;
        }

        /// <summary>
        /// The read.
        /// </summary>
        /// <returns>The <see cref="bool"/>.</returns>
        /// <exception cref="ObjectDisposedException">if the object is disposed already</exception>
        public bool Read()
        {
            // Calling Read after Close or Dispose throws instead of failing on a null enumerator.
            if (_dataEnumerator == null)
                throw new ObjectDisposedException("ObjectDataReader");

            // Returns false once the source is exhausted; an empty source gives false on the first
            // call.
            return _dataEnumerator.MoveNext();
        }

        /// <summary>
        /// Gets the records affected.
        /// </summary>
        public int RecordsAffected
        {
            // -1 is the IDataReader value for a reader that changes no rows.
            get { return -1; }
        }

        /// <summary>
        /// The dispose.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// The dispose.
        /// </summary>
        /// <param name="_disposing">The _disposing.</param>
        protected void Dispose(bool _disposing)
        {
            // Only the managed enumerator is released, and setting it to null makes repeated
            // Dispose calls do nothing.
            if (_disposing && _dataEnumerator != null)
            {
                _dataEnumerator.Dispose();
                _dataEnumerator = null;
            }
        }

        /// <summary>
        /// Gets the field count.
        /// </summary>
        public int FieldCount
        {
            // The field count is fixed at construction and does not depend on how many rows there
            // are.
            get { return _accessors.Length; }
        }

        /// <summary>
        /// The get boolean.
        /// </summary>
        /// <param name="_i">The _i.</param>
        /// <returns>The <see cref="bool"/>.</returns>
        /// <exception cref="NotSupportedException"></exception>
        public bool GetBoolean(int _i)
        {
            // Typed getters are not supported. Only GetOrdinal, GetValue and FieldCount can be
            // used to read data.
            throw new NotSupportedException();
        }

        /// <summary>
        /// The get byte.
        /// </summary>
        /// <param name="_i">The _i.</param>
        /// <returns>The <see cref="byte"/>.</returns>
        /// <exception cref="NotSupportedException"></exception>
        public byte GetByte(int _i)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// The get bytes.
        /// </summary>
        /// <param name="_i">The _i.</param>
        /// <param name="_fieldOffset">The _field offset.</param>
        /// <param name="_buffer">The _buffer.</param>
        /// <param name="_bufferoffset">The _bufferoffset.</param>
        /// <param name="_length">The _length.</param>
        /// <returns>The <see cref="long"/>.</returns>
        /// <exception cref="NotSupportedException"></exception>
        public long GetBytes(int _i, long _fieldOffset, byte[] _buffer, int _bufferoffset, int _length)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// The get char.
        /// </summary>
        /// <param name="_i">The _i.</param>
        /// <returns>The <see cref="char"/>.</returns>
        /// <exception cref="NotSupportedException"></exception>
        public char GetChar(int _i)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// The get chars.
        /// </summary>
        /// <param name="_i">The _i.</param>
        /// <param name="_fieldoffset">The _fieldoffset.</param>
        /// <param name="_buffer">The _buffer.</param>
        /// <param name="_bufferoffset">The _bufferoffset.</param>
        /// <param name="_length">The _length.</param>
        /// <returns>The <see cref="long"/>.</returns>
        /// <exception cref="NotSupportedException"></exception>
        public long GetChars(int _i, long _fieldoffset, char[] _buffer, int _bufferoffset, int _length)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// The get data.
        /// </summary>
        /// <param name="_i">The _i.</param>
        /// <returns>The <see cref="IDataReader"/>.</returns>
        /// <exception cref="NotSupportedException"></exception>
        public IDataReader GetData(int _i)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// The get data type name.
        /// </summary>
        /// <param name="_i">The _i.</param>
        /// <returns>The <see cref="string"/>.</returns>
        /// <exception cref="NotSupportedException"></exception>
        public string GetDataTypeName(int _i)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// The get date time.
        /// </summary>
        /// <param name="_i">The _i.</param>
        /// <returns>The <see cref="DateTime"/>.</returns>
        /// <exception cref="NotSupportedException"></exception>
        public DateTime GetDateTime(int _i)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// The get decimal.
        /// </summary>
        /// <param name="_i">The _i.</param>
        /// <returns>The <see cref="decimal"/>.</returns>
        /// <exception cref="NotSupportedException"></exception>
        public decimal GetDecimal(int _i)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// The get double.
        /// </summary>
        /// <param name="_i">The _i.</param>
        /// <returns>The <see cref="double"/>.</returns>
        /// <exception cref="NotSupportedException"></exception>
        public double GetDouble(int _i)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// The get field type.
        /// </summary>
        /// <param name="_i">The _i.</param>
        /// <returns>The <see cref="Type"/>.</returns>
        /// <exception cref="NotSupportedException"></exception>
        public Type GetFieldType(int _i)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// The get float.
        /// </summary>
        /// <param name="_i">The _i.</param>
        /// <returns>The <see cref="float"/>.</returns>
        /// <exception cref="NotSupportedException"></exception>
        public float GetFloat(int _i)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// The get guid.
        /// </summary>
        /// <param name="_i">The _i.</param>
        /// <returns>The <see cref="Guid"/>.</returns>
        /// <exception cref="NotSupportedException"></exception>
        public Guid GetGuid(int _i)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// The get int 16.
        /// </summary>
        /// <param name="_i">The _i.</param>
        /// <returns>The <see cref="short"/>.</returns>
        /// <exception cref="NotSupportedException"></exception>
        public short GetInt16(int _i)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// The get int 32.
        /// </summary>
        /// <param name="_i">The _i.</param>
        /// <returns>The <see cref="int"/>.</returns>
        /// <exception cref="NotSupportedException"></exception>
        public int GetInt32(int _i)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// The get int 64.
        /// </summary>
        /// <param name="_i">The _i.</param>
        /// <returns>The <see cref="long"/>.</returns>
        /// <exception cref="NotSupportedException"></exception>
        public long GetInt64(int _i)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// The get name.
        /// </summary>
        /// <param name="_i">The _i.</param>
        /// <returns>The <see cref="string"/>.</returns>
        /// <exception cref="NotSupportedException"></exception>
        public string GetName(int _i)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// The get ordinal.
        /// </summary>
        /// <param name="_name">The _name.</param>
        /// <returns>The <see cref="int"/>.</returns>
        /// <exception cref="InvalidOperationException"></exception>
        public int GetOrdinal(string _name)
        {
            // Unknown names throw, so every column named by the consumer must match a readable
            // public property of TData.
            if (!_ordinalLookup.TryGetValue(_name, out var index))
                throw new InvalidOperationException("Unknown parameter name " + _name);

            return index;
        }

        /// <summary>
        /// The get string.
        /// </summary>
        /// <param name="_i">The _i.</param>
        /// <returns>The <see cref="string"/>.</returns>
        /// <exception cref="NotSupportedException"></exception>
        public string GetString(int _i)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// The get value.
        /// </summary>
        /// <param name="_i">The _i.</param>
        /// <returns>The <see cref="object"/>.</returns>
        /// <exception cref="ObjectDisposedException">if the data object has already been disposed</exception>
        public object GetValue(int _i)
        {
            if (_dataEnumerator == null)
                throw new ObjectDisposedException("ObjectDataReader");

            // The value comes from the current element. GetValue is valid only after Read has
            // returned true; an out-of-range ordinal throws IndexOutOfRangeException from the
            // array.
            return _accessors[_i](_dataEnumerator.Current);
        }

        /// <summary>
        /// The get values.
        /// </summary>
        /// <param name="_values">The _values.</param>
        /// <returns>The <see cref="int"/>.</returns>
        /// <exception cref="NotSupportedException"></exception>
        public int GetValues(object[] _values)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// The is db null.
        /// </summary>
        /// <param name="_i">The _i.</param>
        /// <returns>The <see cref="bool"/>.</returns>
        /// <exception cref="NotSupportedException"></exception>
        public bool IsDBNull(int _i)
        {
            // IsDBNull is not supported, so a consumer that checks for nulls through it will throw
            // rather than see a null column.
            throw new NotSupportedException();
        }

        /// <summary>
        /// Gets the value of the named field.
        /// </summary>
        /// <param name="_name">The string.</param>
        /// <exception cref="NotSupportedException"></exception>
        public object this[string _name]
        {
            get { throw new NotSupportedException(); }
        }

        /// <summary>
        /// Gets the value of the field at the given index.
        /// </summary>
        /// <param name="_i">The int.</param>
        /// <exception cref="NotSupportedException"></exception>
        public object this[int _i]
        {
            get { throw new NotSupportedException(); }
        }
    }
}
