/*
 * Holds an optional offline user id and a respondent location. The location is All until Assign
 * sets both values together.
 */
using Evsano.API.Enums;

namespace Evsano.Data.DataService {
    public class EvaluateResult {
        public void Assign(int? offlineUserId, RespondentLocation location) {
            OfflineUserId = offlineUserId;
            Location = location;
        }
        public int? OfflineUserId { get; set; }
        public RespondentLocation Location { get; set; }

        public EvaluateResult() {
            this.Location = RespondentLocation.All;
        }
    }
}
