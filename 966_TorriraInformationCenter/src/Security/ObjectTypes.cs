/*
 * Object kinds with implicit values from zero: Portal 0, Dashboard 1, Widget 2.
 */
namespace Torrira.InformationCenter.Security
{
    public enum ObjectTypes
    {
        Portal,
        Dashboard,
        Widget,
    }
}
