using System;

namespace Torrira.SurveyEngine.BLL.SessionManagement
{
    /// <summary>
    /// Represents a displayed question.
    /// </summary>
    [Serializable]
    public class DisplayedQuestion
    {
        /// <summary> Represents the matrix that the question was displayed in. </summary>
        public int Matrix;
        /// <summary> Id of the question. </summary>
        public int Id;

        /// <summary> Constructor. </summary>
        /// <param name="id">Id of the question.</param>
        /// <param name="matrix">Id of the matrix.</param>
        public DisplayedQuestion(int id, int matrix)
        {
            // Plain public fields with no checks; any id or matrix value is stored as given.
            Matrix = matrix;
            Id = id;
        }
    }
}
