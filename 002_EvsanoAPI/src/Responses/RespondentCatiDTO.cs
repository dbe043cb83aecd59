using System;

namespace Evsano.API.Responses
{
    /// <summary>
    /// Represents a response value with a Id indentification to populate positional values in the response table
    /// </summary>
    public class RespondentCatiDTO
    {
        /// <summary>
        /// Gets or sets the Id identifier
        /// </summary>
        public int Id { get; set; }

        /// <summary>
        /// Gets or sets the call back date
        /// </summary>
        public DateTime? CallBackDate { get; set; }

        /// <summary>
        /// Gets or sets a value the determines if is a manual dialing
        /// </summary>
        public bool ManualDialing { get; set; }
    }
}
