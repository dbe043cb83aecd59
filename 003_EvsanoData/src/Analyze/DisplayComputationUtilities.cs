using System;

namespace Evsano.Data.Analyze
{
    /// <summary>
    /// Static helper providing rate, percentage, and average computation
    /// from raw counts. All division is guarded against division-by-zero.
    /// </summary>
    public static class DisplayComputationUtilities
    {
        /// <summary>
        /// Computes a rate (0-1 range) as numerator/denominator.
        /// When denominator is 0 or negative, returns 1 if numerator is positive, otherwise 0.
        /// Negative numerators are floored at 0.
        /// </summary>
        public static float ComputeRate(float numerator, float denominator)
        {
            if (denominator <= 0)
                return numerator > 0 ? 1 : 0;

            // 0f / 1f is 0, so negative numerators count as 0. For example, (-3, 4) gives 0 and
            // (3, 4) gives 0.75. The result can exceed 1 when the numerator is larger than the
            // denominator.
            return Math.Max(numerator, 0f / 1f) / denominator;
        }

        /// <summary>
        /// Computes an average as numerator/denominator, never below 1.
        /// Returns null when denominator is 0 or negative.
        /// </summary>
        public static float? ComputeAverage(float numerator, float denominator)
        {
            if (denominator <= 0)
                return null;

            // For example, (2, 4) gives 1 rather than 0.5, and (10, 4) gives 2.5.
            return Math.Max(numerator, denominator) / denominator;
        }

        /// <summary>
        /// Computes a percentage (0-100 range) as (numerator/denominator)*100.
        /// Returns null when denominator is 0 or negative.
        /// </summary>
        public static float? ComputePercentage(float numerator, float denominator)
        {
            if (denominator <= 0)
                return null;

            // Not clamped, so a negative or larger numerator gives a value outside 0..100. For
            // example, (3, 4) gives 75.
            return numerator / denominator * 100f;
        }
    }
}
