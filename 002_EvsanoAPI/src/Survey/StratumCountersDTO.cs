/*
 * Holds nullable per-stratum counters along with an optional offline user id.
 */
namespace Evsano.API.Survey
{
	public class StratumCountersDTO
    {
		public int? OfflineUserId { get; set; }
        public int? Sample { get; set; } 
        public int? Active { get; set; } 
        public int? Completed { get; set; } 
        public int? Used { get; set; }
        public StratumCountersDTO() { }
    }
}
