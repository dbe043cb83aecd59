namespace Evsano.API.Enums
{
    /// <summary>
    /// Delivery mode. Zero sends everything at once.
    /// </summary>
    public enum DeliveryThroughput : byte
    {
        AllAtOnce     = 0,
        SplitIntoBatch     = 1
    }
}
