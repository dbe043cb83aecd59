/*
 * Declares a localized variable setting, the translatable counterpart of IVariableSetting, tied to
 * a variable and a setting definition by id and navigation property.
 */
namespace Evsano.API.Entities
{
    public interface ITranslatableVariableSetting : ILocalizableText, IEntity
    {
        int VariableId { get; set; }
        int VariableSettingDefinitionId { get; set; }
        IVariable Variable { get; set; }
        IVariableSettingDefinition VariableSettingDefinition { get; set; }
    }
}
