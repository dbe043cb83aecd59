/*
 * Models a question type: its group, HTML template, icon URL, editor, quick-editor and translator
 * control names, and its validator and manager names. It also holds the styles and setting
 * definitions the type supports. Setting definitions are looked up by name, either as the
 * type-specific link or as the underlying definition.
 */
using System.Collections.Generic;

namespace Evsano.API.Entities
{
    public interface IQuestionType : IEntity
    {
        string Name { get; set; }
        int QuestionTypeGroupId { get; set; }
        string QuestionHTMLTemplate { get; set; }
        string DisplayIconUrl { get; set; }
        string EditorControlName { get; set; }
        string QuickEditorControlName { get; set; }
        string TranslatorControlName { get; set; }
        string ValidatorClassName { get; set; }
        /// <summary>
        /// The manager assembly and class, and the validator, are named by plain strings rather
        /// than typed references.
        /// </summary>
        string ManagerAssemblyName { get; set; }
        string ManagerClassName { get; set; }
        bool HasNoRender { get; set; }
        bool IsSingleVariable { get; set; }
        IQuestionTypeGroup QuestionTypeGroup { get; set; }
        IEnumerable<IQuestionTypeStyle> QuestionTypeStyles { get; set; }
        IEnumerable<IQuestionTypeSettingDefinition> QuestionTypeSettingDefinitions { get; set; }
        /// <summary>
        /// HasSettingDefinition lets a caller test a name before using either of the two lookups
        /// below.
        /// </summary>
        bool HasSettingDefinition(string _name);
        IQuestionTypeSettingDefinition GetTypeSettingDefinition(string _name);
        IQuestionSettingDefinition GetSettingDefinition(string _name);
        /// <summary>
        /// Setting definitions can be attached with or without a default value, and each overload
        /// returns the type-specific link.
        /// </summary>
        IQuestionTypeSettingDefinition AddSettingDefinition(IQuestionSettingDefinition _settingDefinition);
        IQuestionTypeSettingDefinition AddSettingDefinition(IQuestionSettingDefinition _settingDefinition, string _defaultValue);
        void AddQuestionTypeStyle(IQuestionTypeStyle _questionTypeStyle);
    }
}
