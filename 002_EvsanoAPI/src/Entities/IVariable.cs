/*
 * Declares a questionnaire variable: raw byte type codes with enum views, its owning question,
 * choice list and skip logic, and its settings. Settings come in two kinds. Plain ones hold one
 * string value each, and translatable ones are read per language. Both kinds are found by setting
 * name, and new ones are added from a setting definition.
 */
namespace Evsano.API.Entities
{
    using System.Collections.Generic;
    using Evsano.API.Enums;

    public interface IVariable : IEntity
    {
        string Name { get; set; }
        int QuestionId { get; set; }
        byte VariableType { get; set; }
        bool HasOpenEnd { get; set; }
        int MaxMention { get; set; }
        byte DataType { get; set; }
        int Position { get; set; }
        int? ChoiceListId { get; set; }
        int? ChoiceListVersion { get; set; }
        IQuestion Question { get; set; }
        IVariableSkipLogic SkipLogic { get; set; }
        IEnumerable<IVariableSetting> Settings { get; set; }
        ILocalizableTextEnumerable<ITranslatableVariableSetting> TranslatableVariableSettings { get; set; }
        IChoiceList ChoiceList { get; set; }

        // Enum conversions
        Evsano.API.Enums.VariableType VariableTypeEnum { get; set; }
        /// <summary>
        /// Enum views of the VariableType and DataType bytes.
        /// </summary>
        Evsano.API.Enums.VariableDataType DataTypeEnum { get; set; }

        // Compiled values
        int CodeWidth { get; }
        /// <summary>
        /// Read-only, unlike the settable MaxMention.
        /// </summary>
        int MaxMentionCompiled { get; }
        bool IsSecuredTemporaryVariable { get; }

        // Methods
        T GetSetting<T>(string name);
        /// <summary>
        /// Returns the setting object itself, whereas GetSetting converts the value to the
        /// requested type.
        /// </summary>
        IVariableSetting GetVariableSetting(string name);
        IVariableSetting AddSetting(IVariableSettingDefinition definition, string value);
        /// <summary>
        /// Returns only the text, while GetVariableTranslatableSetting returns the whole setting
        /// for that name and language.
        /// </summary>
        string GetTranslatableSetting(string name, string language);
        ITranslatableVariableSetting GetVariableTranslatableSetting(string name, string language);
        ITranslatableVariableSetting AddTranslatableSetting(IVariableSettingDefinition definition, string language, string text);
        IEnumerable<string> GetAllTranslatableSettingNames();
        IEnumerable<IVariableSettingDefinition> GetAllTranslatableSettings();
    }
}
