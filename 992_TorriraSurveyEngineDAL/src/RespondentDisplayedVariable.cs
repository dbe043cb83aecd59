/*
 * Pairs a displayed variable name with the matrix it was shown in; both values stay settable after
 * construction.
 */
using Evsano.API.SurveyEngine;

namespace Torrira.SurveyEngine.DAL
{
    public class RespondentDisplayedVariable : IRespondentDisplayedVariable
    {
        public RespondentDisplayedVariable(string variableName, int matrix)
        {
            VariableName = variableName;
            Matrix = matrix;
        }

        public string VariableName { get; set; }

        public int Matrix { get; set; }
    }
}
