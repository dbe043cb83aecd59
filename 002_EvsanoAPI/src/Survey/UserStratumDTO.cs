using Evsano.API.Enums;

namespace Evsano.API.Survey
{
    /// <summary>
    /// A quota stratum with the share of it given to one user (interviewer): the stratum's
    /// objective and counts, and the user's.
    /// </summary>
    public class UserStratumDTO
    {
        public int UserId { get; set; }
        public string UserName { get; set; }
        public int? UserStatus { get; set; }
        public QuotaStatus? UserStatusEnum { get; set; }
        public int UserObjective { get; set; }
        public int? UserCompleted { get; set; }
        public int UserToDo { get; set; }

        public int StratumId { get; set; }
        public int Position { get; set; }
        public string Criterion { get; set; }
        public string Label { get; set; }
        /// <summary>The stratum's variables, separated by commas.</summary>
        public string Variables { get; set; }
        public int? Status { get; set; }
        public QuotaStatus? StatusEnum { get; set; }
        public int? Objective { get; set; }
        public int? ObjectivePercentage { get; set; }
        public int? Completed { get; set; }
        public int? ToDo { get; set; }
    }
}
