namespace Evsano.API.Enums
{
    /// <summary>
    /// The type of the consumer for a given web api call. (Web browser, program, etc.)
    /// </summary>
    public enum WebApiConsumer
    {
        /// <summary>
        /// Unknown is zero, so a default consumer reads as Unknown.
        /// </summary>
        Unknown = 0,
        TorriraMobile = 1
    }
}
