using System;

namespace Evsano.Framework.Utilities
{
    public partial class Range<T> where T : IComparable<T>
    {
        /// <summary>
        ///     Returns true if the value lies between Minimum and Maximum, both included
        /// </summary>
        public bool ContainsValue(T value)
        {
            return Minimum.CompareTo(value) <= 0 && value.CompareTo(Maximum) <= 0;
        }
    }
}
