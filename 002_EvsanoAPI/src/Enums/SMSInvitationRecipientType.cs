/*
 * Sources of SMS invitation recipients in a byte, numbered 0 to 3.
 */
namespace Evsano.API.Enums
{
    public enum SMSInvitationRecipientType : byte
    {
        Numbers = 0,
        RespondentFilter = 1,
        ManualOrFile = 2,
        StaticList = 3,
    }
}
