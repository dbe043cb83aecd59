/*
 * Dialing modes with explicit values: None is -1, Default 0 and Preview 3.
 */
namespace Evsano.API.Enums.CallBacks
{
    public enum DialingModes
    {
        None = -1,
        Default = 0,
        Preview = 3
    }
}
