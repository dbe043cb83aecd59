using System;

namespace Torrira.SurveyEngine.BLL.SessionManagement
{
    /// <summary>
    /// Represents a displayed variable.
    /// </summary>
    [Serializable]
    public class DisplayedVariable
    {
        /// <summary> Represents the matrix that the variable was displayed in. </summary>
        public int Matrix;
        /// <summary> Name of the variable. </summary>
        public string VariableName;

        /// <summary> Constructor. </summary>
        /// <param name="variableName">Name of the variable.</param>
        /// <param name="matrix">Id of the matrix.</param>
        public DisplayedVariable(string variableName, int matrix)
        {
            // Plain public fields; a null name is stored as given.
            Matrix = matrix;
            VariableName = variableName;
        }
    }
}
