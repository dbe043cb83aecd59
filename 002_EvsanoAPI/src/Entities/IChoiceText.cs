/*
 * Models a choice's text in one language, linked by ChoiceId and Choice.
 */
namespace Evsano.API.Entities
{
    public interface IChoiceText : ILocalizableText, IEntity
    {
        int ChoiceId { get; set; }
        IChoice Choice { get; set; }
    }
}
