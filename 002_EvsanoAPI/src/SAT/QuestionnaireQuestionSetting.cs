/*
 * Holds one name/value setting string attached to a question by QuestionId.
 */
namespace Evsano.API.SAT
{
    public class QuestionnaireQuestionSetting
    {
        public int QuestionId { get; set; }
        public string Name { get; set; }
        public string Value { get; set; }
    }
}
