/*
 * Models skip logic attached to a question action as its execution condition.
 */
namespace Evsano.API.Entities
{
    public interface IQuestionActionExecutionCondition : ISkipLogic, IEntity
    {

        IQuestionAction QuestionAction { get; set; }
    }
}
