/*
 * Wraps a SqlParameterCollection or an OleDbParameterCollection, and casts it to the concrete type
 * named by its VxDbType tag before each call. Lookups wrap each provider parameter they find in a
 * new VxDbParameter, and Add(VxDbParameter) unwraps one through DataParameter. With no collection,
 * or with a tag that is neither Sql nor Access, the tag-switched members return false, -1, 0 or
 * null. Mutators then do nothing, apart from the type check some of them run first.
 */
#region Using Directives

using System;
using System.Collections;
using System.Data;
using System.Data.SqlClient;
using System.Data.OleDb;

#endregion

namespace Torrira.DataAccessLayer
{
	/// <summary>
	/// Summary description for VxParameterCollection.
	/// </summary>
	public class VxParameterCollection
	{
		#region Private Fields

		/// <summary>
		/// The provider collection. Every member acts on it directly, so changes are visible to
		/// anyone else holding the same collection.
		/// </summary>
		private IDataParameterCollection	_collection;
		/// <summary>
		/// Must name the collection's real provider, since every tag-switched member casts by this
		/// value alone.
		/// </summary>
		private VxDbType					_DbType;

		#endregion

		#region Constructors

		internal VxParameterCollection()
		{
			_collection = null;
			_DbType = VxDbType.Undefined;
		}

		/// <summary>
		/// Takes the tag without checking it against the collection's class.
		/// </summary>
		internal VxParameterCollection(VxDbType DbType, IDataParameterCollection Collection)
		{
			_DbType = DbType;
			_collection = Collection;
		}

		#endregion

		#region Public Properties

		internal VxDbType DatabaseType
		{
			get
			{
				return _DbType;
			}
		}

		internal IDataParameterCollection DataParameterCollection
		{
			get
			{
				return _collection;
			}
		}

		/// <summary>
		/// SyncRoot
		/// </summary>
		public object SyncRoot
		{
			// SyncRoot, IsFixedSize and IsReadOnly forward through the interface without a cast,
			// so they work whatever the tag.
			get
			{
				if (_collection != null )
					return _collection.SyncRoot;
				return null;
			}
		}

		/// <summary>
		/// IsFixedSize
		/// </summary>
		public bool IsFixedSize
		{
			get
			{
				if (_collection != null )
					return _collection.IsFixedSize;
				return false;
			}
		}

		/// <summary>
		/// IsReadOnly
		/// </summary>
		public bool IsReadOnly
		{
			get
			{
				if (_collection != null )
					return _collection.IsReadOnly;
				// With no collection the wrapper reports itself as read-only.
				return true;
			}
		}

		/// <summary>
		/// Contains(string parameterName): Public Member
		/// </summary>
		public bool Contains(string parameterName)
		{
			if (_collection != null )
			{	
				switch (_DbType)
				{
					case VxDbType.Sql:
						return ((SqlParameterCollection)_collection).Contains(parameterName);
					case VxDbType.Access:
						return ((OleDbParameterCollection)_collection).Contains(parameterName);
				}
			}
			// An unknown name gives false from the provider; a missing collection or an unhandled
			// tag gives false here.
			return false;
		}

		/// <summary>
		/// IndexOf(string parameterName): Public Member
		/// </summary>
		public int IndexOf(string parameterName)
		{
			if (_collection != null )
			{	
				switch (_DbType)
				{
					case VxDbType.Sql:
						return ((SqlParameterCollection)_collection).IndexOf(parameterName);
					case VxDbType.Access:
						return ((OleDbParameterCollection)_collection).IndexOf(parameterName);	
				}
			}
			// Gives -1 for a missing collection or an unhandled tag, the same value a not-found
			// lookup returns.
			return -1;
		}

		/// <summary>
		/// Public Member IndexOf(object obj)
		/// </summary>
		public int IndexOf(object obj)
		{
			
			// The check compares exact runtime types, so subclasses of VxDbParameter are refused,
			// and a null argument throws NullReferenceException from GetType. The same check opens
			// Contains, Insert, Remove and both object-taking Add overloads.
			if (typeof(VxDbParameter) != obj.GetType())
			{
				throw new InvalidCastException("Object is not a " + typeof(VxDbParameter).ToString());
			}
			if (_collection != null )
			{	
				switch (_DbType)
				{
					case VxDbType.Sql:
						return ((SqlParameterCollection)_collection).IndexOf(obj);
					case VxDbType.Access:
						return ((OleDbParameterCollection)_collection).IndexOf(obj);
				}
			}
			return -1;
		}

		/// <summary>
		/// Public Member Item[string s]
		/// </summary>
		public VxDbParameter this [string sIndex] 
		{
			get 
			{
				IDbDataParameter dataParameter = null;
				if (_collection != null )
				{
					switch (_DbType)
					{
						case VxDbType.Sql:
							dataParameter = ((SqlParameterCollection)_collection)[sIndex];
							break;
						case VxDbType.Access:
							dataParameter = ((OleDbParameterCollection)_collection)[sIndex];
							break;
					}
					// Every read builds a new wrapper, so two reads of the same name are not
					// reference-equal, though they share one provider parameter.
					if (dataParameter != null)
						return new VxDbParameter(_DbType, dataParameter);
				}
				return null;
			}
			set 
			{
				if (_collection != null )
				{
					// The setter unwraps the given VxDbParameter and casts its provider object to
					// the collection's parameter class.
					switch (_DbType)
					{
						case VxDbType.Sql:
							((SqlParameterCollection)_collection)[sIndex] = (SqlParameter) value.DataParameter;
							break;
						case VxDbType.Access:
							((OleDbParameterCollection)_collection)[sIndex] = (OleDbParameter) value.DataParameter;
							break;
					}
				}
			}
		}

		/// <summary>
		/// Public Member Item[int]
		/// </summary>
		public VxDbParameter this [int nIndex] 
		{
			get 
			{
				IDbDataParameter dataParameter = null;
				if (_collection != null )
				{
					switch (_DbType)
					{
						case VxDbType.Sql:
							dataParameter = ((SqlParameterCollection)_collection)[nIndex];
							break;
						case VxDbType.Access:
							dataParameter = ((OleDbParameterCollection)_collection)[nIndex];
							break;
					}
					// Positional reads wrap the parameter the same way as reads by name.
					if (dataParameter != null)
						return new VxDbParameter(_DbType, dataParameter);
				}
				return null;
			}
			set 
			{
				if (_collection != null )
				{
					switch (_DbType)
					{
						case VxDbType.Sql:
							((SqlParameterCollection)_collection)[nIndex] = (SqlParameter) value.DataParameter;
							break;
						case VxDbType.Access:
							((OleDbParameterCollection)_collection)[nIndex] = (OleDbParameter) value.DataParameter;
							break;
					}
				}
			}
		}
		
		public void CopyTo( System.Array array, int index )
		{
			// Copies the raw provider parameters, not wrappers, into the array starting at index.
			if (_collection != null )
			{	
				switch (_DbType)
				{
					case VxDbType.Sql:
						((SqlParameterCollection)_collection).CopyTo(array, index);
						break;
					case VxDbType.Access:
						((OleDbParameterCollection)_collection).CopyTo(array, index);
						break;
				}
			}
		}

		public int Count
		{
			get
			{	
				if (_collection != null )
				{	
					switch (_DbType)
					{
						case VxDbType.Sql:
							return ((SqlParameterCollection)_collection).Count;
						case VxDbType.Access:
							return ((OleDbParameterCollection)_collection).Count;
					}
				}
				// Also 0 when a collection exists but the tag is neither Sql nor Access.
				return 0;
			}
		}
		
		/// <summary>
		/// Enumerates raw SqlParameter or OleDbParameter objects, not VxDbParameter wrappers. With
		/// no collection it returns null rather than an empty enumerator.
		/// </summary>
		public IEnumerator GetEnumerator() 
		{
			if (_collection != null )
			{	
				switch (_DbType)
				{
					case VxDbType.Sql:
						return ((SqlParameterCollection)_collection).GetEnumerator();
					case VxDbType.Access:
						return ((OleDbParameterCollection)_collection).GetEnumerator();
				}
			}
			return null;
		}

		/// <summary>
		/// Clear
		/// </summary>
		public void Clear()
		{
			if (_collection != null )
			{	
				switch (_DbType)
				{
					case VxDbType.Sql:
						((SqlParameterCollection)_collection).Clear();
						break;
					case VxDbType.Access:
						((OleDbParameterCollection)_collection).Clear();
						break;
				}
			}
		}

		/// <summary>
		/// Contains(object obj)
		/// </summary>
		public bool Contains(object obj)
		{
			if (typeof(VxDbParameter) != obj.GetType())
			{
				throw new InvalidCastException("Object is not a " + typeof(VxDbParameter).ToString());
			}
			if (_collection != null )
			{	
				switch (_DbType)
				{
					case VxDbType.Sql:
						return ((SqlParameterCollection)_collection).Contains(obj);
					case VxDbType.Access:
						return ((OleDbParameterCollection)_collection).Contains(obj);
				}
			}
			return false;
		}
		
		public void Insert(int index,object obj)
		{
			if (typeof(VxDbParameter) != obj.GetType())
			{
				throw new InvalidCastException("Object is not a " + typeof(VxDbParameter).ToString());
			}
			if (_collection != null )
			{	
				switch (_DbType)
				{
					case VxDbType.Sql:
						((SqlParameterCollection)_collection).Insert(index, obj);
						break;
					case VxDbType.Access:
						((OleDbParameterCollection)_collection).Insert(index, obj);
						break;
				}
			}
		}

		/// <summary>
		/// Remove
		/// </summary>
		public void Remove(object obj)
		{
			if (typeof(VxDbParameter) != obj.GetType())
			{
				throw new InvalidCastException("Object is not a " + typeof(VxDbParameter).ToString());
			}
			if (_collection != null )
			{	
				switch (_DbType)
				{
					case VxDbType.Sql:
						((SqlParameterCollection)_collection).Remove(obj);
						break;
					case VxDbType.Access:
						((OleDbParameterCollection)_collection).Remove(obj);
						break;
				}
			}
		}

		/// <summary>
		/// RemoveAt
		/// </summary>
		public void RemoveAt(int index)
		{
			if (_collection != null )
			{	
				switch (_DbType)
				{
					case VxDbType.Sql:
						((SqlParameterCollection)_collection).RemoveAt(index);
						break;
					case VxDbType.Access:
						((OleDbParameterCollection)_collection).RemoveAt(index);
						break;
				}
			}
		}

		/// <summary>
		/// RemoveAt 
		/// </summary>
		public void RemoveAt(string parameterName)
		{
			if (_collection != null )
			{	
				switch (_DbType)
				{
					case VxDbType.Sql:
						((SqlParameterCollection)_collection).RemoveAt(parameterName);
						break;
					case VxDbType.Access:
						((OleDbParameterCollection)_collection).RemoveAt(parameterName);
						break;
				}
			}
		}

		/// <summary>
		/// Add
		/// </summary>
		public int Add(object obj)
		{
			if (typeof(VxDbParameter) != obj.GetType())
			{
				throw new InvalidCastException("Object is not a " + typeof(VxDbParameter).ToString());
			}
			if (_collection != null )
			{	
				switch (_DbType)
				{
					case VxDbType.Sql:
						return ((SqlParameterCollection)_collection).Add(obj);
					case VxDbType.Access:
						return ((OleDbParameterCollection)_collection).Add(obj);
				}
			}
			return -1;
		}

		/// <summary>
		/// Add a VxDbParameter
		/// </summary>
		public int Add(VxDbParameter param)
		{
			// Adds the unwrapped provider object and returns the provider's index for it, or -1
			// when nothing was added here.
			if (_collection != null )
			{	
				switch (_DbType)
				{
					case VxDbType.Sql:
						return ((SqlParameterCollection)_collection).Add(param.DataParameter);
					case VxDbType.Access:
						return ((OleDbParameterCollection)_collection).Add(param.DataParameter);
				}
			}
			return -1;
		}

		/// <summary>
		/// Add
		/// </summary>
		public VxDbParameter Add(string paramName, object obj)
		{
			if (typeof(VxDbParameter) != obj.GetType())
			{
				throw new InvalidCastException("Object is not a " + typeof(VxDbParameter).ToString());
			}
			// After the type check, obj becomes the value of a new parameter named paramName, and
			// the created provider parameter comes back wrapped.
			if (_collection != null )
			{	
				IDbDataParameter paramResult = null;
				switch (_DbType)
				{
					case VxDbType.Sql:
						paramResult = ((SqlParameterCollection)_collection).AddWithValue(paramName, obj);
						break;
					case VxDbType.Access:
						paramResult = ((OleDbParameterCollection)_collection).AddWithValue(paramName, obj);
						break;
				}
				if (paramResult != null)
					return new VxDbParameter(_DbType, paramResult);
			}
			return null;
		}

		/// <summary>
		/// Add
		/// </summary>
		public VxDbParameter Add(string paramName, int dataType)
		{
			if (_collection != null )
			{	
				IDbDataParameter paramResult = null;
				switch (_DbType)
				{
					case VxDbType.Sql:
						// The integer is cast by the tag to SqlDbType or OleDbType. The same
						// number picks a different type on each provider, so it must come from the
						// matching enum.
						paramResult = ((SqlParameterCollection)_collection).Add(paramName, (SqlDbType)dataType);
						break;
					case VxDbType.Access:
						paramResult = ((OleDbParameterCollection)_collection).Add(paramName, (System.Data.OleDb.OleDbType)dataType);
						break;
				}
				if (paramResult != null)
					return new VxDbParameter(_DbType, paramResult);
			}
			return null;
		}

		/// <summary>
		/// Add
		/// </summary>
		public VxDbParameter Add(string paramName, int dataType, int nSize)
		{
			if (_collection != null )
			{	
				IDbDataParameter paramResult = null;
				switch (_DbType)
				{
					case VxDbType.Sql:
						// Works like the two-argument form, with nSize passed on as the new
						// parameter's size.
						paramResult = ((SqlParameterCollection)_collection).Add(paramName, (SqlDbType)dataType, nSize);
						break;
					case VxDbType.Access:
						paramResult = ((OleDbParameterCollection)_collection).Add(paramName, (System.Data.OleDb.OleDbType)dataType, nSize);
						break;
				}
				if (paramResult != null)
					return new VxDbParameter(_DbType, paramResult);
			}
			return null;
		}

		/// <summary>
		/// Add
		/// </summary>
		public VxDbParameter Add(string paramName, int dataType, int nSize, string sourceColumn)
		{
			if (_collection != null )
			{	
				IDbDataParameter paramResult = null;
				switch (_DbType)
				{
					case VxDbType.Sql:
						// sourceColumn is passed on as well, binding the parameter to that
						// DataTable column for adapter updates.
						paramResult = ((SqlParameterCollection)_collection).Add(paramName, (SqlDbType)dataType, nSize, sourceColumn);
						break;
					case VxDbType.Access:
						paramResult = ((OleDbParameterCollection)_collection).Add(paramName, (System.Data.OleDb.OleDbType)dataType, nSize, sourceColumn);
						break;
				}
				if (paramResult != null)
					return new VxDbParameter(_DbType, paramResult);
			}
			return null;
		}
		#endregion
	}
}
