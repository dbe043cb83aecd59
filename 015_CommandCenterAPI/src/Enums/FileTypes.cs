/*
 * Exported is zero, so an unset value reads as Exported.
 */
namespace CommandCenter.API.Enums
{
    public enum FileTypes
    {
        Imported = 1,
        Exported = 0
    }
}
