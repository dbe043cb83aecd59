/*
 * Declares a named localized setting attached to one choice by id and navigation property.
 */
namespace Evsano.API.Entities
{
    public interface ITranslatableChoiceSetting : ILocalizableText, IEntity
    {
        string Name { get; set; }
        int ChoiceId { get; set; }
        IChoice Choice { get; set; }
    }
}
