/*
 * Names SendEmail properties, 0 to 6 in order, with Recipient pinned to 7.
 */
namespace Evsano.API.Enums.Actions
{
    public enum SendEmailProperties
    {
        From,
        To,
        CC,
        ReplyTo,
        Subject,
        Body,
        AttachResponses,
        Recipient = 7
    }
}
