using Evsano.API.DTO;
using System;

namespace Evsano.API.Projects.DTO
{
	/// <summary>
	/// CAPI Module DTO
	/// </summary>
	public class StatisticsCAPIModuleDTO
    {
        /// <summary>
        /// Module identifier.
        /// </summary>
        public int Id { get; set; }

        /// <summary>
        /// Module name.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Parent project name.
        /// </summary>
        public string ProjectName { get; set; }

        /// <summary>
        /// Parent project identifier.
        /// </summary>
        public int ProjectId { get; set; }

        /// <summary>
        /// Modules current case count.
        /// </summary>
        public int Cases { get; set; }

        /// <summary>
        /// Modules defined objective count.
        /// </summary>
        public int? Objective { get; set; }

        /// <summary>
        /// Modules completed count.
        /// </summary>
        public int Completed { get; set; }

        /// <summary>
        /// Number of dispatched cases.
        /// </summary>
        public int? Dispatched { get; set; }

        /// <summary>
        /// Gets or sets the interviewers assigned to this module.
        /// </summary>
        public int Interviewers { get; set; }

        /// <summary>
        /// Gets or sets the last synchronize date.
        /// </summary>
        public DateTime? LastSyncDate { get; set; }

        /// <summary>
        /// Modules permissions container.
        /// </summary>
        public MultiModeObjectPermissionsDTO Permissions { get; set; }
    }
}
