namespace Evsano.Data.Analyze
{
    /// <summary>
    /// Invitation counts. Rates are in the 0-1 range, and averages are null when the divisor is 0.
    /// </summary>
    public class InvitationStatistics
    {
        /// <summary>
        /// Gets or sets the total invitations.
        /// </summary>
        /// <value>
        /// The total invitations.
        /// </value>
        public int TotalInvitations { get; set; }

        /// <summary>
        /// Gets or sets the total response.
        /// </summary>
        /// <value>
        /// The total response.
        /// </value>
        public int TotalResponses { get; set; }

        /// <summary>
        /// Gets or sets the total question participated.
        /// </summary>
        /// <value>
        /// The total question participated.
        /// </value>
        public int TotalParticipated { get; set; }

        /// <summary>
        /// Gets or sets the total question completed.
        /// </summary>
        /// <value>
        /// The total question completed.
        /// </value>
        public int TotalCompleted { get; set; }

        /// <summary>
        /// Gets or sets the total sent.
        /// </summary>
        /// <value>
        /// The total sent.
        /// </value>
        public int TotalSent { get; set; }

        /// <summary>
        /// Gets or sets the total question bounced.
        /// </summary>
        /// <value>
        /// The total question bounced.
        /// </value>
        public int TotalBounced { get; set; }

        #region Calculated Properties

        /// <summary>
        /// Gets the percentage of participated.
        /// </summary>
        /// <value>
        /// The percentage of participated.
        /// </value>
        public float ParticipationRate { get { return DisplayComputationUtilities.ComputeRate(TotalParticipated, TotalResponses); } }

        /// <summary>
        /// Gets the bounce rate.
        /// </summary>
        /// <value>
        /// The bounce rate.
        /// </value>
        public float BouncedRate { get { return DisplayComputationUtilities.ComputeRate(TotalBounced, TotalSent); } }

        /// <summary>
        /// Gets the average per response.
        /// </summary>
        /// <value>
        /// The average per response.
        /// </value>
        public float? AveragePerResponse { get { return DisplayComputationUtilities.ComputeAverage(TotalSent, TotalParticipated); } }

        /// <summary>
        /// Gets the average per completed.
        /// </summary>
        /// <value>
        /// The average per completed.
        /// </value>
        public float? AveragePerCompleted { get { return DisplayComputationUtilities.ComputeAverage(TotalSent, TotalCompleted); } }
        #endregion
    }
}
