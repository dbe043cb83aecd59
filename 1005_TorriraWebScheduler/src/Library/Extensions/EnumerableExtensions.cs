/*
 * Sorts in-memory sequences either by a property named at run time, read through reflection, or by
 * a key selector with the direction given as a flag.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;

namespace Torrira.WebScheduler.Library.Extensions {
    public static class EnumerableExtensions {
        public static IEnumerable<T> OrderBy<T>(this IEnumerable<T> _collection, string _propertyName, bool _ascending) {
            // Turns the input into an array once, so Any, First and the sort don't each enumerate
            // the source.
            var enumerable = _collection as T[] ?? _collection.ToArray();
            if (!enumerable.Any() || string.IsNullOrEmpty(_propertyName))
                return enumerable;

            // The property is looked up on the runtime type of the first element, ignoring case.
            // If nothing matches, _propertyInfo is null and the lambdas throw when the result is
            // enumerated.
            var _propertyInfo = enumerable.First().GetType().GetProperty(_propertyName, BindingFlags.IgnoreCase | BindingFlags.Instance | BindingFlags.Public);
            return _ascending
                ? enumerable.OrderBy(e => _propertyInfo.GetValue(e, null))
                : enumerable.OrderByDescending(e => _propertyInfo.GetValue(e, null));
        }
        public static IOrderedEnumerable<TSource> OrderByWithDirection<TSource, TKey>(this IEnumerable<TSource> _source, Func<TSource, TKey> _keySelector, bool _ascending) =>
            _ascending ? _source.OrderBy(_keySelector) : _source.OrderByDescending(_keySelector);
    }
}
