namespace Evsano.API.Panel
{
    /// <summary>
    /// Data transfert object used to get the number of panelist updated and the number that could not be updated
    /// </summary>
    public class RewardPanelistsResults
    {
        /// <summary>
        /// Number of panelist updated successfully
        /// </summary>
        public int SuccessCount { get; set; }
        /// <summary>
        /// Number of panelist that could not be updated
        /// </summary>
        public int FailedCount { get; set; }
    }
}
