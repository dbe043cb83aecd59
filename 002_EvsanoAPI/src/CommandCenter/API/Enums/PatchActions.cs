/*
 * Names three patch operations, numbered 1 to 3; no member has value 0.
 */
namespace CommandCenter.API.Enums
{
    public enum PatchActions : int
    {
        Add = 1,
        Remove = 2,
        Update = 3
    }
}
