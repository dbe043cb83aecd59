/*
 * Outcome levels Ok, Error and Warning; Warning's value is above Error's.
 */
namespace CommandCenter.API.Enums
{
    public enum CAPIStatus
    {
        Ok = 0,
        Error = 1,
        Warning = 2
    }
}
