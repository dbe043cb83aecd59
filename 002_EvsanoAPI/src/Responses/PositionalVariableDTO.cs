namespace Evsano.API.Responses
{
    /// <summary>
    /// Represents a storage response with a position to Id identification
    /// </summary>
    public class PositionalVariableDTO
    {
        /// <summary>
        /// Gets or sets the position
        /// </summary>
        public int Position { get; set; }

        /// <summary>
        /// Gets or sets the data type
        /// </summary>
        public Enums.VariableDataType DataType { get; set; }

    }
}
