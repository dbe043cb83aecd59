/*
 * Models a question action tied to one question through QuestionId and Question.
 */
namespace Evsano.API.Entities
{
    public interface IQuestionPreLoadAction : IQuestionAction
    {
        int QuestionId { get; set; }

        IQuestion Question { get; set; }
    }
}
