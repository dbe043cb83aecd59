namespace Evsano.API.Projects.DTO
{
	/// <summary>
	/// Agent DTO
	/// </summary>
	public class ProjectAssignedAgentsDTO
    {
        /// <summary>
        /// Gets or sets the agent id.
        /// </summary>
        public int AgentId { get; set; }

        /// <summary>
        /// Gets or sets the name.
        /// </summary>
        public string AgentName { get; set; }

        /// <summary>
        /// Gets or sets the project name.
        /// </summary>
        public string ProjectName { get; set; }
        /// <summary>
        /// Gets or sets the module identifier.
        /// </summary>
        public int ModuleId { get; set; }
        /// <summary>
        /// Gets or sets the module name.
        /// </summary>
        public string ModuleName { get; set; }
    }
}
