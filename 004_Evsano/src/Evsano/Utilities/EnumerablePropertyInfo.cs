using System;
using System.Linq;
using System.Reflection;

namespace Evsano.Utilities
{
	/// <summary>
	/// Wraps a property whose type is generic, such as IEnumerable&lt;T&gt;, so that sequences of T
	/// can be built through reflection.
	/// </summary>
	public class EnumerablePropertyInfo
	{
		/// <summary>
		/// The wrapped property.
		/// </summary>
		public PropertyInfo PropertyInfo
		{
			get;
		}

        public EnumerablePropertyInfo(PropertyInfo property)
		{
			PropertyInfo = property;
		}

		private Type genericType;

		/// <summary>
		/// The lazily resolved first generic argument of the property type.
		/// </summary>
		public Type GenericType
		{
			get
			{
				if (genericType == null)
				{
					// Throws InvalidOperationException when the property type is not generic,
					// because First() runs on an empty array. For Dictionary<K,V>, only K is used.
					genericType = PropertyInfo.PropertyType.GetGenericArguments().First();
				}
				return genericType;
			}
		}

		private object empty;

		/// <summary>
		/// Is the lazy-invoked typeof(Enumerable).Empty() result for GenericType.
		/// </summary>
		public object Empty
		{
			get
			{
				// Enumerable.Empty<T>() returns a cached instance, so storing it here gives every
				// caller one shared empty sequence.
				if (empty == null)
				{
					empty = typeof(Enumerable)
						.GetMethod("Empty")
						.MakeGenericMethod(GenericType)
						.Invoke(null, null);
				}
				return empty;
			}
		}

		private MethodInfo appendMethodInfo;

		/// <summary>
		/// The lazily resolved Enumerable.Append method closed over GenericType.
		/// </summary>
		public MethodInfo AppendMethodInfo
		{
			get
			{
				if (appendMethodInfo == null)
				{
					appendMethodInfo = typeof(Enumerable)
						.GetMethod("Append")
						.MakeGenericMethod(GenericType);
				}

				return appendMethodInfo;
			}
		}

		/// <summary>
		/// Invokes Enumerable.Append() on the given enumerable and returns the resulting sequence.
		/// </summary>
		public object Append(object enumerable, object value)
		{
			// Append is lazy and returns a new sequence; the input sequence is left unchanged, so
			// the result must be stored.
			return AppendMethodInfo.Invoke(null, new[] { enumerable, value });
		}
	}
}
