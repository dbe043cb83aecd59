using System;

namespace Evsano.Framework.Utilities
{
    /// <summary>
    ///     A generic range type that can be used for comparison between types that implement IComparable interface
    /// </summary>
    public partial class Range<T> where T : IComparable<T>
    {
        public T Minimum { get; set; }
        public T Maximum { get; set; }

        public Range() { }

        public Range(T minimum, T maximum)
        {
            Minimum = minimum;
            Maximum = maximum;
        }

        public override string ToString() { return $"[{Minimum} - {Maximum}]"; }

        public bool IsValid()
        {
            return Minimum.CompareTo(Maximum) <= 0;
        }

        /// <summary>
        ///     Returns true if this range is in the range provided
        /// </summary>
        public bool IsInsideRange(Range<T> Range)
        {
            return IsValid() && Range.IsValid() && Range.ContainsValue(Minimum) && Range.ContainsValue(Maximum);
        }

        /// <summary>
        ///     Returns true if this range contains the range provided
        /// </summary>
        public bool ContainsRange(Range<T> Range)
        {
            return IsValid() && Range.IsValid() && ContainsValue(Range.Minimum) && ContainsValue(Range.Maximum);
        }
    }
}
