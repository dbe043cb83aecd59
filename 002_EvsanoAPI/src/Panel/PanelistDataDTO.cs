namespace Evsano.API.Panel
{
    /// <summary>
    /// Panelist data 
    /// </summary>
    public class PanelistDataDTO
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public PanelistDataDTO()
        {
        }

        /// <summary>
        /// Constructor with parameter
        /// </summary>
        /// <param name="panelistId"></param>
        /// <param name="email"></param>
        public PanelistDataDTO(int panelistId, string email)
        {
            // Email is stored as given, with no check for null or a valid format.
            PanelistId = panelistId;
            Email = email;
        }

        /// <summary>
        /// Panelist Id
        /// </summary>
        public int PanelistId { get; set; }
        /// <summary>
        /// Panelist email
        /// </summary>
        public string Email { get; set; }
    }
}
