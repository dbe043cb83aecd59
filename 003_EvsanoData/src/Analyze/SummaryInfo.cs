using System;

namespace Evsano.Data.Analyze
{
    /// <summary>
    /// Survey-level counts. CompletionRate divides by Sample, not by Responses.
    /// </summary>
    public class SummaryInfo
    {
        /// <summary>
        /// Gets or sets the sample.
        /// </summary>
        /// <value>
        /// The sample.
        /// </value>
        public int Sample { get; set; }

        /// <summary>
        /// Gets or sets the objective.
        /// </summary>
        /// <value>
        /// The objective.
        /// </value>
        public int Objective { get; set; }

        /// <summary>
        /// Gets or sets the responses.
        /// </summary>
        /// <value>
        /// The responses.
        /// </value>
        public int Responses { get; set; }

        /// <summary>
        /// Gets or sets the completed.
        /// </summary>
        /// <value>
        /// The completed.
        /// </value>
        public int Completed { get; set; }

        /// <summary>
        /// Gets or sets the dropout.
        /// </summary>
        /// <value>
        /// The dropout.
        /// </value>
        public int DropOut { get; set; }

        /// <summary>
        /// Plain counts with no derived values here.
        /// </summary>
        public int Interrupted { get; set; }

        public int ScreenedOut { get; set; }

        public int Closed { get; set; }

        /// <summary>
        /// average completion time in second
        /// </summary>
        public int AvgCompletionSeconds { get; set; }

        /// <summary>
        /// Gets the average completion time.
        /// </summary>
        /// <value>
        /// The average completion time.
        /// </value>
        public TimeSpan AvgCompletionTime { get { return TimeSpan.FromSeconds(AvgCompletionSeconds); } }

        /// <summary>
        /// Gets the completion rate.
        /// </summary>
        /// <value>
        /// The completion rate.
        /// </value>
        public float CompletionRate { get { return DisplayComputationUtilities.ComputeRate(Completed, Sample); } }
    }
}
