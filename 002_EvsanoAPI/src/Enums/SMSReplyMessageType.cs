/*
 * SMS reply kinds in a byte; Help, at 0, is the only member.
 */
namespace Evsano.API.Enums
{
    public enum SMSReplyMessageType : byte
    {
        Help = 0
    }
}
