/*
 * Models a localized message text keyed by ErrorMessageId, and redeclares Language and Text.
 */
namespace Evsano.API.Entities
{
    public interface IMessageText : ILocalizableText, IEntity
    {
        int ErrorMessageId { get; set; }
        string Language { get; set; }
        string Text { get; set; }
    }
}
