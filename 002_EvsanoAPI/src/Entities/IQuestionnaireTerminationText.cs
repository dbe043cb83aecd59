/*
 * Models a questionnaire version's termination text in one language.
 */
namespace Evsano.API.Entities
{
    public interface IQuestionnaireTerminationText : ILocalizableText, IEntity
    {
        int QuestionnaireId { get; set; }
        IQuestionnaireVersion Questionnaire { get; set; }
    }
}
