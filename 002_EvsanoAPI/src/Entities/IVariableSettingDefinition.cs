/*
 * Declares a variable setting definition: a name, a Translatable flag and a setting type.
 */
namespace Evsano.API.Entities
{
    using Evsano.API.Enums;

    public interface IVariableSettingDefinition : IEntity
    {
        string Name { get; set; }
        bool Translatable { get; set; }
        VariableSettingType Type { get; set; }
    }
}
