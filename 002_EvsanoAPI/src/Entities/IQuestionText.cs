/*
 * Models a question's text in one language, linked by QuestionId.
 */
namespace Evsano.API.Entities
{
    public interface IQuestionText : ILocalizableText, IEntity
    {
        int QuestionId { get; set; }
        IQuestion Question { get; set; }
    }
}
