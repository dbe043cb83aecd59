using System;

namespace Evsano.API.Projects.DTO
{
	/// <summary>
	/// Cawi Connection DTO
	/// </summary>
	public class ProjectCawiConnection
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
        /// Gets or sets the ip address.
        /// </summary>
        public string IPAddress { get; set; }

        /// <summary>
        /// Gets or sets the record no.
        /// </summary>
        public string RecordNo { get; set; }

        /// <summary>
        /// Gets or sets the result code.
        /// </summary>
        public string ResultCode { get; set; }

        /// <summary>
        /// Gets or sets the last question.
        /// </summary>
        public string LastQuestion { get; set; }

        /// <summary>
        /// Gets or sets the login time.
        /// </summary>
        public DateTime LoginTime { get; set; }

        /// <summary>
        /// Gets or sets the logout time.
        /// </summary>
        public DateTime? LogoutTime { get; set; }
    }
}
