/*
 * Models a message code's default text in one language; it redeclares Language and Text, which
 * both of its base text interfaces also carry.
 */
namespace Evsano.API.Entities
{
    public interface IDefaultMessageText : IEntity, ILocalizableText, IMessageText
    {
        int ErrorMessageId { get; set; }
        string Language { get; set; }
        string Text { get; set; }
        IMessageCode MessageCode { get; set; }

    }
}
