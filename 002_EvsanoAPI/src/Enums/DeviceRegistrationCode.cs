/*
 * Byte-backed registration outcomes from 0 to 3, with Failed last.
 */
namespace Evsano.API.Enums
{
    public enum DeviceRegistrationCode : byte
    {
        AlreadyRegistered = 0,
        ActivationEmailSent = 1,
        PendindEmailConfirmation = 2,
        Failed = 3
    }
}
