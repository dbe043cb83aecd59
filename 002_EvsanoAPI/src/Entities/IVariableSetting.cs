/*
 * Declares one plain variable setting whose value is a string, tied to its variable and
 * definition.
 */
namespace Evsano.API.Entities
{
    public interface IVariableSetting : IEntity
    {
        string Value { get; set; }
        int VariableId { get; set; }
        int VariableSettingDefinitionId { get; set; }
        IVariable Variable { get; set; }
        IVariableSettingDefinition VariableSettingDefinition { get; set; }
    }
}
