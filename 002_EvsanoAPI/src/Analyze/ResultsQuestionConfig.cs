/*
 * Holds a question's optional visibility flag and raw settings string, plus a separate
 * displayed-variables holder.
 */
namespace Evsano.API.Analyze
{
    public class ResultsQuestionConfig
    {
        public bool? Visible { get; set; }

        public string Settings { get; set; }
    }

    public class ResultsQuestionConfigSettings { 

        public string[] DisplayedVariables { get; set; }
    }
}
