namespace Evsano.API.ListRandomization
{
    /// <summary>
    /// This is an interface to find out randomization model from answer randomization and question randomization
    /// </summary>
    public interface IRandomizable
    {
        /// <summary>
        /// A sequentially fixed item keeps its place when the rest of the list is shuffled.
        /// </summary>
        bool SequentiallyFixed { get; }

        string Label { get; }

        string Code { get; }
    }
}
