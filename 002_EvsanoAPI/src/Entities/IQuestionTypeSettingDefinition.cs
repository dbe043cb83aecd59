/*
 * Links a setting definition to a question type with a default value; unlike most entities here,
 * it does not extend IEntity.
 */
using Evsano.API.Enums;

namespace Evsano.API.Entities
{
    public interface IQuestionTypeSettingDefinition
    {
        string DefaultValue { get; set; }
        int QuestionSettingDefinitionId { get; set; }
        int QuestionTypeId { get; set; }
        IQuestionSettingDefinition QuestionSettingDefinition { get; set; }
        IQuestionType QuestionType { get; set; }
    }
}
