/*
 * Three buffer size levels, numbered 0 to 2 implicitly.
 */
namespace Torrira.Telephony.Dashboard.Core.Enums
{
    public enum BufferSize
    {
        Small,
        Normal,
        Large
    }
}
