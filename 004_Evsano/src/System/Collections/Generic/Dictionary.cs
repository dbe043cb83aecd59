/*
 * Adds deconstruction of KeyValuePair into key and value, so foreach (var (k, v) in dict)
 * compiles, and Compact, which copies a dictionary without the entries whose value equals
 * default(TValue).
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace System.Collections.Generic
{
    public static class KeyValuePair_Extensions
    {
        public static void Deconstruct<TKey, TValue>(this KeyValuePair<TKey, TValue> keyValuePair, out TKey key, out TValue value)
        {
            key = keyValuePair.Key;
            value = keyValuePair.Value;
        }
    }
}

namespace System.Linq
{
    public static class IDictionaryExtensions
    {
        public static IDictionary<TKey, TValue> Compact<TKey, TValue>(this IDictionary<TKey, TValue> dictionary)
        {
            // Zero and false values are dropped too, not only nulls.
            return dictionary.Where(
                d => !EqualityComparer<TValue>.Default.Equals(d.Value, default(TValue)))
                .ToDictionary(x => x.Key, x => x.Value);
        }
    }
}
