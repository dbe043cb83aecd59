/*
 * Models a question's short text in one language, linked by QuestionId.
 */
namespace Evsano.API.Entities
{
    public interface IQuestionShortText : ILocalizableText, IEntity
    {
        int QuestionId { get; set; }
        IQuestion Question { get; set; }
    }
}
