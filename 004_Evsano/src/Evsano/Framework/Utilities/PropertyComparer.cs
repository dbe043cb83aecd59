/*
 * Treats two objects as equal when one named public property holds equal values, and can be passed
 * to LINQ operations such as Distinct that take an IEqualityComparer. The property is looked up
 * once by reflection, and an unknown name fails at construction with ArgumentException.
 */
using System;
using System.Collections.Generic;
using System.Reflection;

namespace Evsano.Framework.Utilities
{
    public class PropertyComparer<T> : IEqualityComparer<T>
    {
        private PropertyInfo propertyInfo;

        private bool ignoreCase;

        private bool nullAsNotEqual;

        public PropertyComparer (string propertyName, bool ignoreCase = false, bool nullAsNotEqual = false)
        {
            this.ignoreCase = ignoreCase;
            this.nullAsNotEqual = nullAsNotEqual;
            propertyInfo = typeof (T).GetProperty (propertyName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.GetProperty);

            if (propertyInfo == null)
            {
                throw new ArgumentException (string.Format ("{0} is not a property of type {1}.", propertyName, typeof (T)));
            }
        }

        public bool Equals (T x, T y)
        {
            object xValue = propertyInfo.GetValue (x, null);
            object yValue = propertyInfo.GetValue (y, null);
            // A null value on x matches only a null on y, and never matches when nullAsNotEqual is
            // set.
            if (xValue == null)
            {
                return (yValue == null && !nullAsNotEqual);
            }

            // A value on x whose text is empty or whitespace never matches anything, not even an
            // identical value.
            if (string.IsNullOrWhiteSpace (Convert.ToString(xValue)))
            {
                return false;
            }

            // Case is ignored only for string properties, using the invariant culture.
            if (ignoreCase && propertyInfo.PropertyType == typeof(string))
            {
                return Convert.ToString(xValue).Equals (Convert.ToString(yValue), StringComparison.InvariantCultureIgnoreCase);
            }
            return xValue.Equals (yValue);

        }

        public int GetHashCode (T obj)
        {
            object propValue = propertyInfo.GetValue (obj, null);
            if (propValue == null)
            {
                return 0;
            }

            if (ignoreCase && propertyInfo.PropertyType == typeof(string))
            {
                // Lower-casing gives values that differ only in case the same hash, consistent
                // with Equals when ignoreCase is on.
                return Convert.ToString(propValue).ToLower().GetHashCode();
            }

            return propValue.GetHashCode();
        }

    }
}
