/*
 * Frequency and percentage of one answer value in a result breakdown.
 */
namespace Evsano.API.WebAPI.Definition.Respondent
{
    public class AnswerDetail
    {
        public string Answer { get; set; }
        public int Frequency { get; set; }
        public double Percentage { get; set; }
    }
}
