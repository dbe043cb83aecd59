using System;

namespace Evsano.API.Projects.DTO
{
	/// <summary>
	/// CAPI Interviewer DTO
	/// </summary>
	public class StatisticsCAPIInterviewerDTO
    {
        /// <summary>
        /// Gets or sets the interviewer id.
        /// </summary>
        public int Id { get; set; }

        /// <summary>
        /// Gets or sets the name.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets the modules.
        /// </summary>
        public int Modules { get; set; }

        /// <summary>
        /// Gets or sets the quotas.
        /// </summary>
        public int Quotas { get; set; }

        /// <summary>
        /// Gets or sets the cases.
        /// </summary>
        public int Cases { get; set; }

        /// <summary>
        /// Gets or sets the completed.
        /// </summary>
        public int Completed { get; set; }

        /// <summary>
        /// Gets or sets the last synchronize date.
        /// </summary>
        public DateTime? LastSyncDate { get; set; }
    }
}
