/*
 * Direction of a CAPI exchange: Received is zero, Sent is one.
 */
namespace CommandCenter.API.Enums
{
    public enum CAPIAction
    {
        Received = 0,
        Sent = 1
    }
}
