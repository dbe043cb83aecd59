using Evsano.API.DTO;
using Evsano.API.Enums;
using System;

namespace Evsano.API.Projects.DTO
{
    /// <summary>
    /// Module DTO
    /// </summary>
    public class StatisticsModuleDTO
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
        /// Parent project identifier.
        /// </summary>
        public int ProjectId { get; set; }

        /// <summary>
        /// Parent project name.
        /// </summary>
        public string ProjectName { get; set; }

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
        /// The number of interviewers currently assigned to this module.
        /// </summary>
        public int Interviewers { get; set; }

        /// <summary>
        /// The number of currently online interviewers assigned to this module.
        /// </summary>
        public int OnlineInterviewers { get; set; }

        /// <summary>
        /// Indicates the date of this modules last call.
        /// </summary>
        public DateTime? LastUpdate { get; set; }

        /// <summary>
        /// Modules status.
        /// </summary>
        public int Status { get; set; }

        /// <summary>
        /// Gets the status.
        /// </summary>
        public SurveyStatus StatusEnum => (SurveyStatus)Status;

        /// <summary>
        /// Modules permissions container.
        /// </summary>
        public MultiModeObjectPermissionsDTO Permissions { get; set; }
    }
}
