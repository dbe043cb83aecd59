/*
 * Models one name/value property of a question type style, and uses new to redeclare Name and
 * Value.
 */
namespace Evsano.API.Entities
{
    public interface IQuestionTypeStyleProperty : IEntity, IBaseQuestionTypeStyleProperty
    {
        new string Name { get; set; }
        new string Value { get; set; }
        IQuestionTypeStyle QuestionTypeStyle { get; set; }
    }
}
