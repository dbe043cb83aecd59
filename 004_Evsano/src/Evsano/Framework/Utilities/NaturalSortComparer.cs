/*
 * Orders strings so that embedded numbers compare by value, placing Item9 before Item10, in
 * ascending or descending order. Each string is split once into text and digit runs, and the parts
 * are kept in a per-instance table. Dispose empties that table and sets it to null, after which
 * Compare can no longer be used.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace Evsano.Framework.Utilities
{
    /// <summary>
    ///         A comparer that sorts strings meaningfully if they contain numbers or numberic ranges.
    /// </summary>
    public class NaturalSortComparer<T> : IComparer<string>, IDisposable
    {
        #region Private readonly members

        private readonly bool isAscending;

        #endregion

        public NaturalSortComparer(bool inAscendingOrder = true)
        {
            this.isAscending = inAscendingOrder;
        }

        #region Private members

        /// <summary>
        /// Grows with every distinct string compared until Dispose.
        /// </summary>
        private Dictionary<string, string[]> table = new Dictionary<string, string[]>();

        #endregion

        #region IComparer<string> Members

        int IComparer<string>.Compare(string x, string y)
        {
            // Identical strings, or two nulls, return 0 before any splitting. A single null
            // argument throws at Replace.
            if (x == y)
                return 0;

            string[] x1, y1;
            if (!table.TryGetValue(x, out x1))
            {
                // Spaces are removed, and the capturing group keeps the digit runs: Item10 splits
                // into Item, 10 and an empty trailing part.
                x1 = Regex.Split(x.Replace(" ", ""), "([0-9]+)");
                table.Add(x, x1);
            }
            if (!table.TryGetValue(y, out y1))
            {
                y1 = Regex.Split(y.Replace(" ", ""), "([0-9]+)");
                table.Add(y, y1);
            }

            int returnVal;

            for (int i = 0; i < x1.Length && i < y1.Length; i++)
            {
                if (x1[i] != y1[i])
                {
                    // The first differing part decides. For Item9 against Item10, Item matches,
                    // then 9 and 10 parse as numbers and Item9 sorts first.
                    returnVal = PartCompare(x1[i], y1[i]);
                    return isAscending ? returnVal : -returnVal;
                }
            }
            // When all shared parts are equal, the string with more parts gets -1 and sorts first
            // in ascending order.
            if (y1.Length > x1.Length)
            {
                returnVal = 1;
            }
            else if (x1.Length > y1.Length)
            {
                returnVal = -1;
            }
            else
            {
                returnVal = 0;
            }
            return isAscending ? returnVal : -returnVal;
        }


        private static int PartCompare(string left, string right)
        {
            int x, y;
            // Parts compare as numbers only when both parse as int. Text parts and digit runs
            // beyond int range fall back to culture-sensitive string comparison.
            if (!int.TryParse(left, out x))
                return left.CompareTo(right);

            if (!int.TryParse(right, out y))
                return left.CompareTo(right);

            return x.CompareTo(y);
        }



        #endregion

        public void Dispose()
        {
            if (table != null)
            {
                table.Clear();
            }

            table = null;
        }
    }
}
