/*
 * SMS statuses in a byte, numbered 0 to 9. The Sms_ members 6 to 9 are values separate from 1 to
 * 5.
 */
namespace Evsano.API.Enums
{
    public enum SMSStatus : byte
    {
        All = 0,
        NoSMSSent = 1,
        AtLeastOneSMSSent = 2,
        Received = 3,
        NotReceived = 4,
        None = 5,
        Sms_NonSent = 6,
        Sms_NonValid = 7,
        Sms_Sent = 8,
        Sms_Valid = 9,
    }
}
