/*
 * Lazily yields, in source order, the first element seen for each distinct key.
 */
using System;
using System.Collections.Generic;


namespace Torrira.Agent.UIHelper.Extensions
{
    public static class IEnumerableExtensions
    {
        public static IEnumerable<TSource> DistinctBy<TSource, TKey>(this IEnumerable<TSource> source, Func<TSource, TKey> keySelector)
        {
            var seenKeys = new HashSet<TKey>();

            foreach (TSource element in source)
                if (seenKeys.Add(keySelector(element)))
                    yield return element;
        }
    }
}
