/*
 * Project run modes stored in one byte and numbered 0 to 14 without gaps, so Test at 0 is the
 * default value.
 */
namespace Evsano.API.Enums
{
    public enum ProjectMode : byte
    {
        Test = 0,
        Preview = 1,
        Normal = 2,
        Simulation = 3,
        Live = 4,
        Current = 5,
        Debug = 6,
        View = 7,
        Manage = 8,
        Run = 9,
        Survey = 10,
        Module = 11,
        Panel = 12,
        DeActivated = 13,
        LaunchTest = 14
    }
}
