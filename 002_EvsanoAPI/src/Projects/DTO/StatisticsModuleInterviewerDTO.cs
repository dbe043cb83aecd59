namespace Evsano.API.Projects.DTO
{
	/// <summary>
	/// Module DTO
	/// </summary>
	public class StatisticsModuleInterviewerDTO
    {
        /// <summary>
        /// Interviewer identifier.
        /// </summary>
        public int InterviewerId { get; set; }

        /// <summary>
        /// Interviewer name.
        /// </summary>
        public string InterviewerName { get; set; }

        /// <summary>
        /// Module identifier.
        /// </summary>
        public int ModuleId { get; set; }

        /// <summary>
        /// Module name.
        /// </summary>
        public string ModuleName { get; set; }

        /// <summary>
        /// Parent project name.
        /// </summary>
        public string ProjectName { get; set; }
    }
}
