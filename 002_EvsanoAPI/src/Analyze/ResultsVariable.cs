using Evsano.Model.SAT.Enums;

namespace Evsano.API.Analyze
{
    /// <summary>
    /// represents a variable in the response dataset
    /// </summary>
    public class ResultsVariable
    {
        /// <summary>
        /// variable type indicator : continuous or discrete
        /// </summary>
        private API.Enums.VariableType variableType;

        /// <summary>
        /// Survey identifier
        /// </summary>
        public int SurveyId { get; set; }
        /// <summary>
        /// variable id
        /// </summary>
        public int Id { get; set; }
        /// <summary>
        /// variable position
        /// </summary>
        public int Position { get; set; }
        /// <summary>
        /// (nullable) id of the column 
        /// </summary>
        /// <remarks>this is usefull in due to matrix result request, a matrix can appear multiple times in a result dataset</remarks>
        public int? ColumnId { get; set; }
        /// <summary>
        /// variable name
        /// </summary>
        public string Name { get; set; }
        /// <summary>
        /// variable label
        /// </summary>
        public string Label { get; set; }
        /// <summary>
        /// variable type
        /// </summary>
        public API.Enums.VariableType Type
        {
            // RespondentLanguage questions always report Discrete, whatever was assigned; the
            // stored value is kept but ignored for that question type.
            get
            {
                if (QuestionType == QuestionTypes.RespondentLanguage)
                    return API.Enums.VariableType.Discrete;
                else
                    return variableType;
            }
            // The setter only stores the backing field, so reading Type back can differ from what
            // was set when QuestionType is RespondentLanguage.
            set { variableType = value; }
        }
        /// <summary>
        /// Question type enumeration
        /// </summary>
        public QuestionTypes QuestionType { get; set; }
        /// <summary>
        /// determines if the variable is of type multiterm
        /// </summary>
        public bool IsMultiMention { get; set; }
        /// <summary>
        /// determine if the variable should not be render in the results view
        /// </summary>
        public bool NoRender { get; set; }
        /// <summary>
        /// Define the max times this question can be answer
        /// </summary>
        public int MaxMention { get; set; }
        /// <summary>
        /// integer indicating if variable comes from distribution(1) or surveyEngine(0)
        /// </summary>
        public int SourceKey { get; set; }
    }
}
