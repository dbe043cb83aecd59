/*
 * Models a questionnaire's own text for a message code in one language, keyed by ErrorMessageId
 * and QuestionnaireId.
 */
namespace Evsano.API.Entities
{
    public interface IQuestionnaireMessageText : ILocalizableText, IEntity, IMessageText
    {
        int ErrorMessageId { get; set; }
        int QuestionnaireId { get; set; }
        IMessageCode MessageCode { get; set; }
        IQuestionnaireVersion Questionnaire { get; set; }
    }
}
