namespace Evsano.API.Analyze
{
    ///<summary>
    ///model class for any type of results VariableAnswerDetail
    ///</summary>
    public abstract class ResultsVariableAnswerDetail
    {
        /// <summary>
        /// answer details item name (the answer label)
        /// </summary>
        public string Answer { get; set; }

        /// <summary>
        /// frequency for the answer
        /// </summary>
        public int Frequency { get; set; }

        /// <summary>
        /// percentage for the answers
        /// </summary>
        public double Percent { get; set; }

    }


    /// <summary>
    /// answer details for a variable of type continuous
    /// </summary>
    public class ResultContinousVariableAnswerDetail : ResultsVariableAnswerDetail
    {
    }


    /// <summary>
    /// answer details for a variable of type Discrete
    /// </summary>
    public class ResultDiscreteVariableAnswerResultDetail : ResultsVariableAnswerDetail
    {
        /// <summary>
        ///  choice code
        /// </summary>
        public string ChoiceCode { get; set; }

        /// <summary>
        /// percentage computed on the table number of responses
        /// </summary>
        public double ResponsesPercent { get; set; }
    }
}
