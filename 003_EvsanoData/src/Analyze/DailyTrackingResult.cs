using Newtonsoft.Json;
using System;

namespace Evsano.Data.Analyze
{
    /// <summary>
    /// One day's completion figures. The totals repeat the values for the whole survey on every
    /// row.
    /// </summary>
    public class DailyTrackingResult
    {
        #region Data Model

        /// <summary>
        /// Gets or sets the date.
        /// </summary>
        /// <value>
        /// The date.
        /// </value>
        [JsonConverter(typeof(ShortDateStringConverter)), JsonProperty(PropertyName = "Date")]
        public DateTime? Date { get; set; }

        /// <summary>
        /// Gets or sets the completed.
        /// </summary>
        /// <value>
        /// The completed.
        /// </value>
        public int Completed { get; set; }

        /// <summary>
        /// Divisor for CompletionRate.
        /// </summary>
        public int Responses { get; set; }

        /// <summary>
        /// Divisor for CompletedPercentage. A zero value yields 100 if Completed is positive,
        /// otherwise 0.
        /// </summary>
        public int TotalCompleted { get; set; }
        public int TotalSurveySessions { get; set; }

        #endregion

        #region Calculated properties

        /// <summary>
        /// Gets the completed percentage.
        /// </summary>
        /// <value>
        /// The completed percentage.
        /// </value>
        public double CompletedPercentage { get { return DisplayComputationUtilities.ComputeRate(Completed, TotalCompleted) * 100; } }

        /// <summary>
        /// Gets the completion rate.
        /// </summary>
        public double CompletionRate { get { return DisplayComputationUtilities.ComputeRate(Completed, Responses) * 100; } }

        #endregion

    }
}
