/*
 * Byte-backed expiration modes, where None (0) and Never (3) are distinct values.
 */
namespace Evsano.API.Enums
{
    public enum DistributionSetRespondentAccessExpirationOption : byte
    {
        None = 0,
        AbsoluteDate = 1,
        NumberOfDays = 2,
        Never = 3,
    }
}
