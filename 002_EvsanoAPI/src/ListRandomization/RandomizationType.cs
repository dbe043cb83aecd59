namespace Evsano.API.ListRandomization
{
    /// <summary>
    /// This enumeration needed to represent randomization type
    /// </summary>
    public enum RandomizationType : byte
    {
        /// <summary>
        /// Stored as a byte, so any new value must stay below 256.
        /// </summary>
        ChoiceOrQuestion,
        Row,
        Column,
        Variable,
        OriginalCustomOrder = 4,
        RendererOrder = 5,
        Unknown = 6
    }
}
