/*
 * Patch operations are numbered one to three; zero names no action.
 */
namespace CommandCenter.API.Enums
{
    public enum PatchActions
    {
        Add = 1,
        Remove = 2,
        Update = 3
    }
}
