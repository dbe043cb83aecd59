using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace System.Linq
{
    public static class IEnumerableExtensions
    {
        public static IEnumerable<T> OrderBy<T>(this IEnumerable<T> query, string propertyName, bool ascending)
        {
            // propertyName must be a property or field on T, or Expression.Property throws
            // ArgumentException. The name is matched case-insensitively.
            var prm = System.Linq.Expressions.Expression.Parameter(typeof(T), "it");
            var property = System.Linq.Expressions.Expression.Property(prm, propertyName);
            var propertyType = property.Type;

            // Get the type of the class on which we want to perform the OrderBy using Linq
            var ot = typeof(IEnumerableExtensions).GetMethod("OrderByProperty", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static);

            // Make that method generic on the class being processed
            var gm = ot.MakeGenericMethod(new Type[] { typeof(T), propertyType });

            // Invoke the resulting method on our IEnumerable<T> object
            return (System.Collections.Generic.IEnumerable<T>)gm.Invoke(null, new object[] { query, prm, property, ascending });
        }

        private static IEnumerable<T> OrderByProperty<T, P>(this IEnumerable<T> query, System.Linq.Expressions.ParameterExpression prm, System.Linq.Expressions.Expression property, bool ascending)
        {
            Func<IEnumerable<T>, Func<T, P>, IEnumerable<T>> obj = (q, p) => ascending ? q.OrderBy(p) : q.OrderByDescending(p);
            // The expression is compiled on every call, which costs time on each sort. Exceptions
            // thrown inside arrive wrapped in TargetInvocationException.
            return obj(query, System.Linq.Expressions.Expression.Lambda<Func<T, P>>(property, new System.Linq.Expressions.ParameterExpression[] { prm }).Compile());
        }

        /// <summary>
        /// Performs a null check and count check before checking
        /// if an IEnumerable has values.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="data"></param>
        /// <returns></returns>
        public static bool IsAny<T>(this IEnumerable<T> data)
        {
            // A null sequence returns false instead of throwing. Any() can enumerate one element
            // of a lazy sequence.
            return data != null && data.Any();
        }

        public static IEnumerable<TSource> DistinctBy<TSource, TKey>(this IEnumerable<TSource> source, Func<TSource, TKey> keySelector)
        {
            var seenKeys = new HashSet<TKey>();
            foreach (TSource element in source)
            {
                // HashSet.Add returns false for a key already seen, so only the first element with
                // each key is yielded. The results are lazy and in source order.
                if (seenKeys.Add(keySelector(element)))
                {
                    yield return element;
                }
            }
        }

        /// <summary>
        /// A solution to the standard Task.WhenAny method which drains the Task with an unobserved exception.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="tasks"></param>
        /// <returns></returns>
        public static IEnumerable<Task<T>> Interleaved<T>(this IEnumerable<Task<T>> tasks)
        {
            var inputTasks = tasks.ToList();

            // One bucket per input task. Buckets are filled in completion order rather than input
            // order, so the Nth result yielded is the Nth task to finish.
            var buckets = new TaskCompletionSource<T>[inputTasks.Count];
            for (int i = 0; i < buckets.Length; i++)
            {
                buckets[i] = new TaskCompletionSource<T>();
            }

            int nextTaskIndex = -1;
            Action<Task<T>> continuation = completed =>
            {
                // Interlocked.Increment starting from -1 hands each finishing task a unique slot
                // 0, 1, 2 and so on, even when tasks finish at the same time on different threads.
                var bucket = buckets[Interlocked.Increment(ref nextTaskIndex)];
                // Fault and cancellation are copied into the bucket task, so the exception is seen
                // when that task is awaited.
                if (completed.IsFaulted) bucket.TrySetException(completed.Exception.InnerExceptions);
                else if (completed.IsCanceled) bucket.TrySetCanceled();
                else bucket.TrySetResult(completed.Result);
            };

            foreach (var inputTask in inputTasks)
            {
                // ExecuteSynchronously runs the short continuation on the completing thread, with
                // no extra scheduling delay.
                inputTask.ContinueWith(continuation, CancellationToken.None, TaskContinuationOptions.ExecuteSynchronously, TaskScheduler.Default);
            }

            return buckets.Select(source => source.Task);
        }
    }
}
