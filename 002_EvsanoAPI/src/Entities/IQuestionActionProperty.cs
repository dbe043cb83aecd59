/*
 * Models one name/value property of a question action, linked by QuestionActionId.
 */
namespace Evsano.API.Entities
{
    public interface IQuestionActionProperty : IEntity
    {

        string Name { get; set; }
        string Value { get; set; }
        int QuestionActionId { get; set; }
        IQuestionAction QuestionAction { get; set; }
    }
}
