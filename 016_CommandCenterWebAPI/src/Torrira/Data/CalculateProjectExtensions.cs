using Torrira.Common.DataAccessLayer;

namespace Torrira.Data
{
    /// <summary>
    /// The part of the statistics calculator (CalculateProject) that the Web API's statistics
    /// refresh calls and that the calculator does not hold.
    /// </summary>
    public static class CalculateProjectExtensions
    {
        /// <summary>
        /// Brings the CAPI interviewers' statistics (modules, cases, completed cases, last
        /// synchronization) up to date in the system database, through its procedure, as the
        /// session counts are read through sp_IntWeb_GetActiveSessions.
        /// </summary>
        public static void FeedCAPIInterviewers(this CalculateProject calculator, VxDbClient systemDb)
        {
            systemDb.ExecuteStoredProc("VX_sp_FeedCAPIInterviewers", new VxDbParameter[0]);
        }
    }
}
