/*
 * Stores one answer from a panelist in a survey, keyed by respondent and variable along with the
 * Matrix and Mention numbers, with Content holding the answer text.
 */
namespace Evsano.Model.Panel
{
    public class PanelistSurveyResponse
    {
        public int Id { get; set; }
        public int SurveyId { get; set; }
        public int RespondentId { get; set; }
        public int PanelistId { get; set; }
        public int VariableId { get; set; }
        public string VariableName { get; set; }
        public int Matrix { get; set; }
        public int Mention { get; set; }
        public string Content { get; set; }

        public virtual Panelist Panelist { get; set; }
    }
}
