/*
 * Declares a localized question setting tied to a question and a setting definition, each held as
 * an id plus a navigation property, and carrying its own skip logic.
 */
namespace Evsano.API.Entities
{
    public interface ITranslatableQuestionSetting : ILocalizableText, IEntity
    {
        int QuestionId { get; set; }
        int QuestionSettingDefinitionId { get; set; }
        IQuestion Question { get; set; }
        IQuestionSettingSkipLogic SkipLogic { get; set; }
        IQuestionSettingDefinition QuestionSettingDefinition { get; set; }

    }
}
