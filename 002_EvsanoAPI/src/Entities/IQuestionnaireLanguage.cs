/*
 * Models a language attached to a questionnaire version through QuestionnaireId.
 */
namespace Evsano.API.Entities
{
    public interface IQuestionnaireLanguage : IEntity
    {
        string Language { get; set; }
        int QuestionnaireId { get; set; }
        IQuestionnaireVersion Questionnaire { get; set; }
    }
}
