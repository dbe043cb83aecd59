namespace Torrira.Parser
{
    /// <summary>
    /// Options for configuring the behavior of <see cref="RespondentFilterGenerator"/>.
    /// </summary>
    public class RespondentFilterGeneratorOptions
    {
        /// <summary>
        /// Private so that only the Default instance uses the built-in interviewer condition;
        /// callers wanting another policy must pass a builder to the public constructor.
        /// </summary>
        private RespondentFilterGeneratorOptions() 
        {
            // Interviewer filters render against the ResIntervCall field with values quoted, so
            // non-numeric interviewer ids stay string literals in SQL.
            this.InterviewerIdsSqlConditionBuilder = new SqlConditionBuilder("ResIntervCall", true);
        }

        /// <param name="interviewerIdsSqlConditionBuilder">Builder strategy for interviewer conditions in generated SQL.</param>
        public RespondentFilterGeneratorOptions(ISqlConditionBuilder interviewerIdsSqlConditionBuilder)
        {
            // Stored as given with no null check, so a null builder only surfaces when the
            // generator first renders an interviewer condition.
            this.InterviewerIdsSqlConditionBuilder = interviewerIdsSqlConditionBuilder;
        }

        /// <summary>
        /// Gets the SQL condition builder used for interviewer filters.
        /// </summary>
        public ISqlConditionBuilder InterviewerIdsSqlConditionBuilder { get; }

        /// <summary>
        /// Gets the default options instance with single-quote interviewer filters.
        /// </summary>
        public static RespondentFilterGeneratorOptions Default { get; } = new RespondentFilterGeneratorOptions();
    }
}
