namespace Evsano.Data.Analyze
{
    /// <summary>
    /// One choice row of a discrete variable. The two percents use different divisors, respondents
    /// versus responses, so they differ when respondents answer more than once.
    /// </summary>
    public class DiscreteVariableAnswerResultDetail
    {
        /// <summary>
        /// A descriptive definition of a choice when categorical variables are used.
        /// Examples: set in the definition file when a question has the choice value 0 = None; 1 = Tuesday; 2 = Afternoon shift, etc.
        /// When numeric or date type variables are used this attribute is not set.
        /// </summary>
        public string ChoiceCode { get; set; }

        /// <summary>
        /// A descriptive text of a choice.
        /// </summary>
        public string ChoiceText { get; set; }

        /// <summary>
        /// The actual reported frequency value.
        /// </summary>
        public int Frequency { get; set; }

        /// <summary>
        /// Frequency of respondent choose this answer / total number of unique respondents.
        /// </summary>
        public double RespondentsPercent { get; set; }

        /// <summary>
        /// Frequency of respondent choose this answer / total number of  respondents responses.
        /// </summary>
        public double ResponsesPercent { get; set; }
    }
}
