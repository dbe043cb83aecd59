using Evsano.API.DTO;

namespace Evsano.API.Projects.DTO
{
	/// <summary>
	/// StatisticsInterviewerCustomColumnDTO DTO
	/// </summary>
	public class StatisticsInterviewerCustomColumnDTO

    {
        /// <summary>
        /// Gets or sets the interviewer quota identifier.
        /// </summary>
        public int Id { get; set; }

        /// <summary>
        /// Gets or sets the origin.
        /// </summary>
        [DataTableSearchable]
        public string Owner { get; set; }

        /// <summary>
        /// Gets or sets the name.
        /// </summary>
        [DataTableSearchable]
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets the value.
        /// </summary>
        public string Value { get; set; }

        /// <summary>
        /// Indicates the users agenda position
        /// </summary>
        public int Position { get; set; }

        ///<Summary>
        /// Indicates if the information is visible.
        /// 
        /// </Summary>
        public bool Visible { get; set; }

        /// <summary>
        /// Indicates the custom information is modified.
        /// 
        /// </summary>
        public bool CanModify { get; set; } = true;

	}
}
