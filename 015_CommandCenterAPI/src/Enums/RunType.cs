/*
 * Run mode: Once is zero and the default, Every is one.
 */
namespace CommandCenter.API.Enums
{
    public enum RunType
    {
        Once = 0,
        Every = 1
    }
}
