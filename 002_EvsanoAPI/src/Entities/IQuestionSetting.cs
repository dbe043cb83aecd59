/*
 * Models one string value of a question setting, linked to its definition by
 * QuestionSettingDefinitionId and carrying its own skip logic.
 */
namespace Evsano.API.Entities
{
    public interface IQuestionSetting : IEntity
    {
        int QuestionId { get; set; }
        string Value { get; set; }
        int QuestionSettingDefinitionId { get; set; }
        IQuestionSettingSkipLogic SkipLogic { get; set; }
        IQuestionSettingDefinition QuestionSettingDefinition { get; set; }
    }
}
