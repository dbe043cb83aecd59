using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Linq.Expressions;
using System.ComponentModel;

namespace Evsano.API.Utilities
{
    /// <summary>
    /// Provides number of helper methods that are not actually related to any particular class but are useful or aid to 
    /// perform useful common operations.
    /// </summary>
    /// <example><para>The following example demonstrates how to use <c>GetProperty&lt;T,TValue&gt;</c> static 
    /// method to get the string property named Description(some kind of 
    /// an informative text) of a given object and set the value of that property.
    /// <code>
    /// public void SetDescription&lt;T&gt;(T _object) where T : class 
    /// {
    ///		PropertyInfo _property;
    ///		if (_object!=null)
    ///		if ((_property = ObjectHelpers.GetProperty&lt;T,string&gt;(_x=>_x.Description))!=null)
    ///		{	 
    ///		    _property.SetValue(_object,"Description set!",null);
    ///		}					
    /// } 
    /// </code>
    /// </para>
    /// </example>
    public static class ObjectHelpers
    {
        /// <summary>
        /// Determines whether the given class T has TValue property and returns the PropertyInfo if found.
        /// </summary>
        /// <typeparam name="T">Type of object to investigate.</typeparam>
        /// <typeparam name="TValue">Value of the property that is being looked up.</typeparam>
        /// <param name="selector">Object from which the property can be retrieved is passed in.</param>
        /// <returns>PropertyInfo of the selected member.</returns>
        /// <exception cref="InvalidOperationException">The selector is not a member access.</exception>
        public static PropertyInfo GetProperty<T, TValue>(Expression<Func<T, TValue>> selector)
        {
            // Accepts a lambda or a bare body. Only a direct member access such as x => x.Prop is
            // supported. A conversion node, as with boxing to object, throws.
            Expression body = selector;
            if (body is LambdaExpression)
            {
                body = ((LambdaExpression)body).Body;
            }

            if (body.NodeType == ExpressionType.MemberAccess)
            {
                // The member is cast straight to PropertyInfo, so a field access fails with
                // InvalidCastException here.
                return ((PropertyInfo)((MemberExpression)body).Member);
            }

            throw new InvalidOperationException();
        }

        public static Boolean TryParse<T>(String s, out T value)
        {
            // Any conversion failure, including null or badly formatted input, is caught. value is
            // then default(T) and the result is false.
            TypeConverter _converter = TypeDescriptor.GetConverter(typeof(T));
            try
            {
                value = (T)_converter.ConvertFromString(s);
                return true;
            }
            catch
            {
                value = default(T);
                return false;
            }
        }

        /// <summary>
        /// Partially sorts an array with a given range.
        /// </summary>
        /// <typeparam name="T">The System.Type of the elements contained in an array.</typeparam>
        /// <param name="array">The array to partially sort.</param>
        /// <param name="startIndex">The System.Int32 start index of the range within an array to sort.</param>
        /// <param name="endIndex">The System.Int32 end index of the range within an array to sort.</param>
        /// <remarks>
        /// This method partially sorts the elements of an array using the default comparer of T 
        /// within the given range.
        /// </remarks>
        public static void PartialSort<T>(this T[] array, int startIndex, int endIndex)
        {
            // Both indices are inclusive. For startIndex 2 and endIndex 4, three elements are
            // copied, sorted with the default comparer, and written back to positions 2 to 4.
            T[] items = new T[endIndex - startIndex + 1];
            for (Int32 i = startIndex; i <= endIndex; i++)
            {
                items[i - startIndex] = array[i];
            }
            List<T> _list = new List<T>(items);
            _list.Sort();
            items = _list.ToArray();
            for (Int32 i = 0; i < items.Length; i++)
            {
                array[i + startIndex] = items[i];
            }
        }

        /// <summary>
        /// Partially sorts an array with a given range.
        /// </summary>
        /// <typeparam name="T">The System.Type of the elements contained in an array.</typeparam>
        /// <param name="list">The IEnumerable of T to partially sort.</param>
        /// <param name="startIndex">The System.Int32 start index of the range within an array to sort.</param>
        /// <param name="endIndex">The System.Int32 end index of the range within an array to sort.</param>
        /// <remarks>
        /// This method partially sorts an array copy of the elements using the default comparer of T 
        /// within the given range.
        /// </remarks>
        public static void PartialSort<T>(this IEnumerable<T> list, int startIndex, int endIndex)
        {
            // Sorts a copy made by ToArray, so the source sequence is never changed.
            PartialSort(list.ToArray(), startIndex, endIndex);
        }
    }
}
