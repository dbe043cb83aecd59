/*
 * All uses minus one, which leaves zero to Enabled as the default.
 */
namespace CommandCenter.API.Enums
{
    public enum CyclePhoneNumberEnum
    {
        All = -1,
        Enabled = 0,
        EnabledAndResetCounter = 1,
        Disabled = 2
    }
}
