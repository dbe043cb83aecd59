using System;

namespace Evsano.API.Projects.DTO
{
    /// <summary>
    /// One error row reported by a server for a project. DateTime is nullable, so consumers must
    /// handle rows that have no timestamp.
    /// </summary>
    public class ErrorLog
    {
        /// <summary>
        /// Gets or sets the server name.
        /// </summary>
        public string ServerName { get; set; }

        /// <summary>
        /// Gets or sets the project name.
        /// </summary>
        public string ProjectName { get; set; }

        /// <summary>
        /// Gets or sets the error code.
        /// </summary>
        public int ErrorCode { get; set; }

        /// <summary>
        /// Gets or sets the error label.
        /// </summary>
        public string ErrorLabel { get; set; }

        /// <summary>
        /// Gets or sets the date time.
        /// </summary>
        public DateTime? DateTime { get; set; }

        /// <summary>
        /// Gets or sets the error description.
        /// </summary>
        public string Description { get; set; }
    }
}
