/*
 * Models skip logic attached to a question setting, linked to a question by QuestionId.
 */
namespace Evsano.API.Entities
{
    public interface IQuestionSettingSkipLogic : ISkipLogic, IEntity
    {
        int QuestionId { get; set; }
        IQuestion Question { get; set; }
    }
}
