/*
 * Models a named setting of a choice, stored as a string Value and read through a generic
 * GetValue<T>.
 */
namespace Evsano.API.Entities
{
    public interface IChoiceSetting : IEntity
    {
        T GetValue<T>();
        int ChoiceId { get; set; }
        string Name { get; set; }
        string Value { get; set; }
        IChoice Choice { get; set; }
    }
}
