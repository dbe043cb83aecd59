/*
 * Wraps an ADO.NET parameter collection for SQL Server, Oracle or OLE DB (Access) behind one
 * provider-neutral API. Most members check that a collection is wrapped, switch on the stored
 * VxDbType, cast the collection to that provider's parameter collection type and forward the call.
 * Parameters come back as new VxDbParameter wrappers built with the same VxDbType, and parameters
 * going in are unwrapped through their DataParameter property. With no collection wrapped, members
 * return fixed defaults such as false, -1, 0 or null and change nothing; with an Undefined type,
 * the switching members reach the same defaults.
 */
using System;
using System.Collections;

namespace Torrira.Common.DataAccessLayer
{

	/// <summary>
	/// Holds no parameters of its own: every read and write goes through the wrapped provider
	/// collection, so changes are seen by whatever command owns that collection.
	/// </summary>
	public class VxParameterCollection 
	{
		// MEMBERS
		//-----------------------------------
		private System.Data.IDataParameterCollection _collection;
		/// <summary>
		/// Chooses the provider branch in every switch. The VxDbType aliases such as VarChar or Int
		/// all equal Sql, so a collection built with any of them takes the SQL Server branch.
		/// </summary>
		private VxDbType _DbType;

		// METHODS
		//-----------------------------------
		internal VxParameterCollection()
		{
			// Leaves the wrapper empty, so every member takes its fallback path until an instance
			// is built with the two-argument constructor.
			_collection	= null;
			_DbType = VxDbType.Undefined;
		}

		/// <summary>
		/// DbType must match the real class of Collection, because each switch branch casts to that
		/// provider's collection type and a mismatch throws InvalidCastException at the first call.
		/// </summary>
		internal VxParameterCollection(VxDbType DbType, System.Data.IDataParameterCollection Collection)
		{
			_DbType = DbType;
			_collection	= Collection;
		}

		/// <summary>
		/// Exposes the provider type to other classes in this assembly, which can pair it with
		/// DataParameterCollection to work on the raw collection.
		/// </summary>
		internal VxDbType DatabaseType
		{
			get
			{
				return _DbType;
			}
		}

		internal System.Data.IDataParameterCollection DataParameterCollection
		{
			get
			{
				return _collection;
			}
		}

		// PROPERTIES
		//-----------------------------------

		private bool IsSynchronized
		{
			get
			{
				// Without a wrapped collection there is nothing to lock, so the wrapper reports
				// itself as not synchronized.
				if(_collection != null)
					return _collection.IsSynchronized;

				return false;
			}
		}

		public object SyncRoot
		{
			get
			{
				if (_collection != null)
				{
					return _collection.SyncRoot;
				}
				// Returns null when nothing is wrapped, so a lock on this value would throw
				// ArgumentNullException.
				return null;
			}
		}

		public bool IsFixedSize
		{
			get
			{
				if(_collection != null)
					return _collection.IsFixedSize;

				return false;
			}
		}

		public bool IsReadOnly
		{
			get
			{
				if(_collection != null)
					return _collection.IsReadOnly;

				// An empty wrapper reports read-only, matching the way Add, Insert and Remove
				// change nothing when no collection is wrapped.
				return true;
			}
		}

		public bool Contains(string parameterName)
		{
			if(_collection != null)
			{
				switch(_DbType)
				{
					case VxDbType.Sql :
						return ((System.Data.SqlClient.SqlParameterCollection)_collection).Contains(parameterName);
					case VxDbType.Oracle :
						return ((System.Data.OracleClient.OracleParameterCollection)_collection).Contains(parameterName);
					case VxDbType.Access :
						return ((System.Data.OleDb.OleDbParameterCollection)_collection).Contains(parameterName);
				}
			}

			// Also reached when _DbType is Undefined, since no case matches.
			return false;
		}

		public int IndexOf(string parameterName)
		{
			if(_collection != null)
			{
				switch(_DbType)
				{
					case VxDbType.Sql :
						return ((System.Data.SqlClient.SqlParameterCollection)_collection).IndexOf(parameterName);
					case VxDbType.Oracle :
						return ((System.Data.OracleClient.OracleParameterCollection)_collection).IndexOf(parameterName);
					case VxDbType.Access :
						return ((System.Data.OleDb.OleDbParameterCollection)_collection).IndexOf(parameterName);
				}
			}

			// -1 matches the provider collections' own not-found result, so callers test one value
			// either way.
			return -1;
		}

		public int IndexOf(Object obj)
		{
			// The check wants the exact class: a subclass of VxDbParameter is rejected, and a null
			// obj throws NullReferenceException from GetType before the check can report anything.
			if(typeof(VxDbParameter) != obj.GetType())
			{
				throw(new System.InvalidCastException("Object is not a Torrira.Common.DataAccessLayer.VxDbParameter"));
			}

			if (_collection != null) 
			{
				switch(_DbType)
				{
					case VxDbType.Sql :
						return ((System.Data.SqlClient.SqlParameterCollection)_collection).IndexOf(obj);
					case VxDbType.Oracle :
						return ((System.Data.OracleClient.OracleParameterCollection)_collection).IndexOf(obj);
					case VxDbType.Access :
						return ((System.Data.OleDb.OleDbParameterCollection)_collection).IndexOf(obj);
				}
			}

			return -1;
		}

		public VxDbParameter this[string sIndex]
		{
			get
			{
				// Stays null when _DbType matches no case, which makes the getter return null
				// below.
				System.Data.IDbDataParameter oDBParameter = null;

				if(_collection != null)
				{
					switch(_DbType)
					{
						case VxDbType.Sql :
							oDBParameter = ((System.Data.SqlClient.SqlParameterCollection)_collection)[sIndex];
							break;
						case VxDbType.Oracle :
							oDBParameter = ((System.Data.OracleClient.OracleParameterCollection)_collection)[sIndex];
							break;
						case VxDbType.Access :
							oDBParameter = ((System.Data.OleDb.OleDbParameterCollection)_collection)[sIndex];
							break;
					}

					if(oDBParameter != null)
					{
						// Builds a new wrapper on every get, so two reads of the same name give
						// different VxDbParameter objects around the same provider parameter.
						return new VxDbParameter(_DbType,oDBParameter);
					}
				}

				return null;
			}

			set
			{
				if(_collection != null)
				{
					switch(_DbType)
					{
						// The provider cast fails with InvalidCastException when value wraps a
						// parameter from another provider, so the value must have been created for
						// this collection's provider.
						case VxDbType.Sql :
							((System.Data.SqlClient.SqlParameterCollection)_collection)[sIndex] = (System.Data.SqlClient.SqlParameter)value.DataParameter;
							break;
						case VxDbType.Oracle :
							((System.Data.OracleClient.OracleParameterCollection)_collection)[sIndex] = (System.Data.OracleClient.OracleParameter)value.DataParameter;
							break;
						case VxDbType.Access :
							((System.Data.OleDb.OleDbParameterCollection)_collection)[sIndex] = (System.Data.OleDb.OleDbParameter)value.DataParameter;
							break;
					}
				}
			}
		}

		public VxDbParameter this[int nIndex]
		{
			get
			{
				System.Data.IDbDataParameter oDBParameter = null;

				if(_collection != null)
				{
					switch(_DbType)
					{
						case VxDbType.Sql :
							oDBParameter = ((System.Data.SqlClient.SqlParameterCollection)_collection)[nIndex];
							break;
						case VxDbType.Oracle :
							oDBParameter = ((System.Data.OracleClient.OracleParameterCollection)_collection)[nIndex];
							break;
						case VxDbType.Access :
							oDBParameter = ((System.Data.OleDb.OleDbParameterCollection)_collection)[nIndex];
							break;
					}

					if(oDBParameter != null)
					{
						// As with the name indexer, each read makes a fresh wrapper; index range
						// checks are left to the provider collection.
						return new VxDbParameter(_DbType,oDBParameter);
					}
				}

				return null;
			}

			set
			{
				if(_collection != null)
				{
					switch(_DbType)
					{
						case VxDbType.Sql :
							((System.Data.SqlClient.SqlParameterCollection)_collection)[nIndex] = (System.Data.SqlClient.SqlParameter)value.DataParameter;
							break;
						case VxDbType.Oracle :
							((System.Data.OracleClient.OracleParameterCollection)_collection)[nIndex] = (System.Data.OracleClient.OracleParameter)value.DataParameter;
							break;
						case VxDbType.Access :
							((System.Data.OleDb.OleDbParameterCollection)_collection)[nIndex] = (System.Data.OleDb.OleDbParameter)value.DataParameter;
							break;
					}
				}
			}
		}

		/// <summary>
		/// Copies the raw provider parameter objects, not VxDbParameter wrappers, so the target
		/// array must accept the provider's parameter type.
		/// </summary>
		public void CopyTo(
			System.Array array,
			int index)
		{
			if(_collection != null)
			{
				switch(_DbType)
				{
					case VxDbType.Sql :
						((System.Data.SqlClient.SqlParameterCollection)_collection).CopyTo(array, index);
						break;
					case VxDbType.Oracle :
						((System.Data.OracleClient.OracleParameterCollection)_collection).CopyTo(array,index);
						break;
					case VxDbType.Access :
						((System.Data.OleDb.OleDbParameterCollection)_collection).CopyTo(array,index);
						break;
				}
			}
		}

		public int Count
		{
			get
			{
				if(_collection != null)
				{
					switch(_DbType)
					{
						case VxDbType.Sql :
							return ((System.Data.SqlClient.SqlParameterCollection)_collection).Count;
						case VxDbType.Oracle :
							return ((System.Data.OracleClient.OracleParameterCollection)_collection).Count;
						case VxDbType.Access :
							return ((System.Data.OleDb.OleDbParameterCollection)_collection).Count;
					}
				}

				// An empty wrapper counts as zero parameters, so a loop from 0 to Count runs no
				// times.
				return 0;
			}
		}

		/// <summary>
		/// The enumerator yields raw provider parameters (for example SqlParameter), not
		/// VxDbParameter wrappers.
		/// </summary>
		public System.Collections.IEnumerator GetEnumerator()
		{
			if(_collection != null)
			{
				switch(_DbType)
				{
					case VxDbType.Sql :
						return ((System.Data.SqlClient.SqlParameterCollection)_collection).GetEnumerator();
					case VxDbType.Oracle :
						return ((System.Data.OracleClient.OracleParameterCollection)_collection).GetEnumerator();
					case VxDbType.Access :
						return ((System.Data.OleDb.OleDbParameterCollection)_collection).GetEnumerator();
				}
			}

			// Returns null rather than an empty enumerator, so callers should check the result
			// before iterating when no collection may be wrapped.
			return null;
		}

		public void Clear()
		{
			if(_collection != null)
			{
				switch(_DbType)
				{
					case VxDbType.Sql :
						((System.Data.SqlClient.SqlParameterCollection)_collection).Clear();
						break;
					case VxDbType.Oracle :
						((System.Data.OracleClient.OracleParameterCollection)_collection).Clear();
						break;
					case VxDbType.Access :
						((System.Data.OleDb.OleDbParameterCollection)_collection).Clear();
						break;
				}
			}
		}

		/// <summary>
		/// Applies the same exact-type check as IndexOf(Object), then forwards obj unchanged to the
		/// provider collection.
		/// </summary>
		public bool Contains(Object obj)
		{
			if(typeof(VxDbParameter) != obj.GetType())
			{
				throw(new System.InvalidCastException("Object is not a Torrira.Common.DataAccessLayer.VxDbParameter"));
			}

			if(_collection != null)
			{
				switch(_DbType)
				{
					case VxDbType.Sql :
						return ((System.Data.SqlClient.SqlParameterCollection)_collection).Contains(obj);
					case VxDbType.Oracle :
						return ((System.Data.OracleClient.OracleParameterCollection)_collection).Contains(obj);
					case VxDbType.Access :
						return ((System.Data.OleDb.OleDbParameterCollection)_collection).Contains(obj);
				}
			}

			return false;
		}

		public void Insert(
			int index,
			Object obj)
		{
			// The type check runs before the null-collection test, so a wrong type throws even on
			// an empty wrapper.
			if(typeof(VxDbParameter) != obj.GetType())
			{
				throw(new System.InvalidCastException("Object is not a Torrira.Common.DataAccessLayer.VxDbParameter"));
			}

			if(_collection != null)
			{
				switch(_DbType)
				{
					case VxDbType.Sql :
						((System.Data.SqlClient.SqlParameterCollection)_collection).Insert(index, obj);
						break;
					case VxDbType.Oracle :
						((System.Data.OracleClient.OracleParameterCollection)_collection).Insert(index, obj);
						break;
					case VxDbType.Access :
						((System.Data.OleDb.OleDbParameterCollection)_collection).Insert(index, obj);
						break;
				}
			}
		}

		public void Remove(Object obj)
		{
			if(typeof(VxDbParameter) != obj.GetType())
			{
				throw(new System.InvalidCastException("Object is not a Torrira.Common.DataAccessLayer.VxDbParameter"));
			}

			if(_collection != null)
			{
				switch(_DbType)
				{
					case VxDbType.Sql :
						((System.Data.SqlClient.SqlParameterCollection)_collection).Remove(obj);
						break;
					case VxDbType.Oracle :
						((System.Data.OracleClient.OracleParameterCollection)_collection).Remove(obj);
						break;
					case VxDbType.Access :
						((System.Data.OleDb.OleDbParameterCollection)_collection).Remove(obj);
						break;
				}
			}
		}

		public void RemoveAt(int index)
		{
			if(_collection != null)
			{
				switch(_DbType)
				{
					case VxDbType.Sql :
						((System.Data.SqlClient.SqlParameterCollection)_collection).RemoveAt(index);
						break;
					case VxDbType.Oracle :
						((System.Data.OracleClient.OracleParameterCollection)_collection).RemoveAt(index);
						break;
					case VxDbType.Access :
						((System.Data.OleDb.OleDbParameterCollection)_collection).RemoveAt(index);
						break;
				}
			}
		}

		/// <summary>
		/// Removes by parameter name; with an Undefined type or no collection the call does
		/// nothing.
		/// </summary>
		public void RemoveAt(string parameterName)
		{
			if(_collection != null)
			{
				switch(_DbType)
				{
					case VxDbType.Sql :
						((System.Data.SqlClient.SqlParameterCollection)_collection).RemoveAt(parameterName);
						break;
					case VxDbType.Oracle :
						((System.Data.OracleClient.OracleParameterCollection)_collection).RemoveAt(parameterName);
						break;
					case VxDbType.Access :
						((System.Data.OleDb.OleDbParameterCollection)_collection).RemoveAt(parameterName);
						break;
				}
			}
		}

		/// <summary>
		/// Casts straight to SqlParameterCollection without consulting _DbType, so an Oracle or OLE
		/// DB collection makes this throw InvalidCastException. The created parameter is discarded;
		/// Add(string, Object) returns it instead.
		/// </summary>
		public void AddWithValue(
			string parameterName,
			object value)
		{
			if(_collection != null)
				((System.Data.SqlClient.SqlParameterCollection)_collection).AddWithValue(parameterName, value);
		}

		public int Add(Object obj)
		{
			if(typeof(VxDbParameter) != obj.GetType())
			{
				throw(new System.InvalidCastException("Object is not a Torrira.Common.DataAccessLayer.VxDbParameter"));
			}

			if(_collection != null)
			{
				switch(_DbType)
				{
					case VxDbType.Sql :
						return ((System.Data.SqlClient.SqlParameterCollection)_collection).Add(obj);
					case VxDbType.Oracle :
						return ((System.Data.OracleClient.OracleParameterCollection)_collection).Add(obj);
					case VxDbType.Access :
						return ((System.Data.OleDb.OleDbParameterCollection)_collection).Add(obj);
				}
			}

			return -1;
		}

		/// <summary>
		/// Unwraps param to its provider parameter before adding it, and returns the provider's
		/// index for it, or -1 when nothing is wrapped.
		/// </summary>
		public int Add(VxDbParameter param)
		{
			if(_collection != null)
			{
				switch(_DbType)
				{
					case VxDbType.Sql :
						return ((System.Data.SqlClient.SqlParameterCollection)_collection).Add((object)param.DataParameter);
					case VxDbType.Oracle :
						return ((System.Data.OracleClient.OracleParameterCollection)_collection).Add((object)param.DataParameter);
					case VxDbType.Access :
						return ((System.Data.OleDb.OleDbParameterCollection)_collection).Add((object)param.DataParameter);
				}
			}

			return -1;
		}

		public VxDbParameter Add(
			string paramName,
			Object obj)
		{
			if(_collection != null)
			{
				System.Data.IDbDataParameter oDBParameter = null;

				switch(_DbType)
				{
					case VxDbType.Sql :
						// The provider infers the parameter's type from obj, and the new parameter
						// is wrapped and returned so the caller can set direction or size.
						oDBParameter = ((System.Data.SqlClient.SqlParameterCollection)_collection).AddWithValue(paramName,obj);
						break;
					case VxDbType.Oracle :
						oDBParameter = ((System.Data.OracleClient.OracleParameterCollection)_collection).AddWithValue(paramName,obj);
						break;
					case VxDbType.Access :
						oDBParameter = ((System.Data.OleDb.OleDbParameterCollection)_collection).AddWithValue(paramName,obj);
						break;
				}

				if(oDBParameter != null)
				{
					return new VxDbParameter(_DbType,oDBParameter);
				}
			}

			return null;
		}

		/// <summary>
		/// dataType is cast to the provider's own type enum, so the same number means different
		/// types per provider: SqlDbType.Int is 8 while OleDbType.Integer is 3. Callers must pass a
		/// value from the enum of this collection's provider.
		/// </summary>
		public VxDbParameter Add(
			string paramName,
			int dataType)
		{
			if(_collection != null)
			{
				System.Data.IDbDataParameter oDBParameter = null;

				switch(_DbType)
				{
					case VxDbType.Sql :
						oDBParameter = ((System.Data.SqlClient.SqlParameterCollection)_collection).Add(paramName, (System.Data.SqlDbType)dataType);
						break;
					case VxDbType.Oracle :
						oDBParameter = ((System.Data.OracleClient.OracleParameterCollection)_collection).Add(paramName, (System.Data.OracleClient.OracleType)dataType);
						break;
					case VxDbType.Access :
						oDBParameter = ((System.Data.OleDb.OleDbParameterCollection)_collection).Add(paramName, (System.Data.OleDb.OleDbType)dataType);
						break;
				}

				if(oDBParameter != null)
				{
					return new VxDbParameter(_DbType,oDBParameter);
				}
			}

			return null;
		}

		/// <summary>
		/// nSize sets the parameter's size, such as the maximum length of a string column, and is
		/// passed unchanged to the provider.
		/// </summary>
		public VxDbParameter Add(
			string paramName,
			int dataType,
			int nSize)
		{
			if(_collection != null)
			{
				System.Data.IDbDataParameter oDBParameter = null;

				switch(_DbType)
				{
					case VxDbType.Sql :
						oDBParameter = ((System.Data.SqlClient.SqlParameterCollection)_collection).Add(paramName, (System.Data.SqlDbType)dataType, nSize);
						break;
					case VxDbType.Oracle :
						oDBParameter = ((System.Data.OracleClient.OracleParameterCollection)_collection).Add(paramName, (System.Data.OracleClient.OracleType)dataType, nSize);
						break;
					case VxDbType.Access :
						oDBParameter = ((System.Data.OleDb.OleDbParameterCollection)_collection).Add(paramName, (System.Data.OleDb.OleDbType)dataType, nSize);
						break;
				}

				if(oDBParameter != null)
				{
					return new VxDbParameter(_DbType,oDBParameter);
				}
			}

			return null;
		}

		/// <summary>
		/// sourceColumn ties the parameter to a DataTable column, so a data adapter can fill its
		/// value from each row during updates.
		/// </summary>
		public VxDbParameter Add(
			string paramName,
			int dataType,
			int nSize,
			string sourceColumn)
		{
			if(_collection != null)
			{
				System.Data.IDbDataParameter oDBParameter = null;

				switch(_DbType)
				{
					case VxDbType.Sql :
						oDBParameter = ((System.Data.SqlClient.SqlParameterCollection)_collection).Add(paramName,(System.Data.SqlDbType)dataType,nSize,sourceColumn);
						break;
					case VxDbType.Oracle :
						oDBParameter = ((System.Data.OracleClient.OracleParameterCollection)_collection).Add(paramName,(System.Data.OracleClient.OracleType)dataType,nSize,sourceColumn);
						break;
					case VxDbType.Access :
						oDBParameter = ((System.Data.OleDb.OleDbParameterCollection)_collection).Add(paramName,(System.Data.OleDb.OleDbType)dataType,nSize,sourceColumn);
						break;
				}

				if(oDBParameter != null)
				{
					return new VxDbParameter(_DbType,oDBParameter);
				}
			}

			return null;
		}

	}

}
