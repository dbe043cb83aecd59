using Evsano.API.Enums;

namespace Evsano.API.Entities
{
    /// <summary>
    /// Models a question's title in one language, linked by QuestionId.
    /// </summary>
    public interface IQuestionTitle : ILocalizableText, IEntity
    {
        int QuestionId { get; set; }
        IQuestion Question { get; set; }
    }
}
