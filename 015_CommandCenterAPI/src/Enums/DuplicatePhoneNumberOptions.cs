/*
 * Two option sets that share the Ignore and Abort values; only the middle option differs.
 */
namespace CommandCenter.API.Enums
{
    public enum DuplicatePhoneNumbersOptions
    {
        Ignore = 0,
        Allow = 1,
        Abort = 2
    }

    public enum DuplicateRecordNumbersOptions
    {
        Ignore = 0,
        Update = 1,
        Abort = 2
    }
}
