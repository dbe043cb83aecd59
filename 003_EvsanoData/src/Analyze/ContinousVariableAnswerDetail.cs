namespace Evsano.Data.Analyze
{
    /// <summary>
    /// Frequency and share of one answer to a continuous variable.
    /// </summary>
    public class ContinousVariableAnswerDetail
    {
        /// <summary>
        /// Gets or sets the answer.
        /// </summary>
        /// <value>
        /// The answer.
        /// </value>
        public string Answer { get; set; }

        /// <summary>
        /// populate count
        /// </summary>
        public int Frequency { get; set; }

        /// <summary>
        /// calculated percente
        /// </summary>
        public double Percent { get; set; }
    }
}
