namespace Evsano.Data.Analyze
{
    /// <summary>
    /// Per-variable statistics. The nullable fields remain null for variables without numeric
    /// values.
    /// </summary>
    public class VariableStatisticsResult
    {
        /// <summary>
        /// Name of the variable (e.g., "Gender", "Position", etc.)
        /// </summary>
        public string VariableName { get; set; }

        /// <summary>
        /// Number of choices selected for this variable
        /// </summary>
        public int CaseFrequencies { get; set; }

        /// <summary>
        /// Total count of choice selections across all responses
        /// </summary>
        public int AnswerFrequencies { get; set; }

        /// <summary>
        /// Total number of responses analyzed
        /// </summary>
        public int TotalResponses { get; set; }

        /// <summary>
        /// Maximum number of times a single answer appears for any response
        /// </summary>
        public int MaxMention { get; set; }

        /// <summary>
        /// Mean/Average value (for numeric variables)
        /// </summary>
        public double? Mean { get; set; }

        /// <summary>
        /// Variance (for numeric variables)
        /// </summary>
        public double? Variance { get; set; }

        /// <summary>
        /// Standard Deviation (for numeric variables)
        /// </summary>
        public double? StdDev { get; set; }

        /// <summary>
        /// Minimum value (for continuous/integer variables)
        /// </summary>
        public double? MinValue { get; set; }

        /// <summary>
        /// Maximum value (for continuous/integer variables)
        /// </summary>
        public double? MaxValue { get; set; }
    }
}
