/*
 * Dashboard settings: working context, refresh intervals for events, nodes and servers, token
 * lifetimes and clock skew, command center and Number service endpoints, and accepted element
 * names per event type.
 */
using System.Collections.Generic;
using Torrira.Telephony.Dashboard.Core.Enums;

namespace Torrira.Telephony.Dashboard.Core.Model
{
    public class DashboardOptions
    {
        // --- Connection ---
        public string Context { get; set; }

        // --- Caching ---
        public double EventsRefreshRateSeconds { get; set; }
        public int NodesRefreshRateSeconds { get; set; }
        public int ServersRefreshRateSeconds { get; set; }

        // --- JWT ---
        public double TokenLifetimeMinutes { get; set; }
        public double RefreshTokenLifetimeMinutes { get; set; }
        public double TokenValidationClockSkewSeconds { get; set; }


        // --- CommandCenter ---
        public string CommandCenterUrl { get; set; }
        public int CommandCenterTimeoutSeconds { get; set; }
        public string CommandCenterCryptoKey { get; set; }
        public string CommandCenterCryptoVector { get; set; }

        // --- Number ---

        public string EvsanoUrl { get; set; }
        public int EvsanoTimeoutSeconds { get; set; }

        /// <summary>
        /// Maps each event type to its accepted element names; a set gives fast lookups and ignores
        /// duplicates.
        /// </summary>
        public IDictionary<EventType, HashSet<string>> AllowedElements { get; set; }

        /// <summary>
        /// A new six-entry array is built on each read; other types such as ACD, IVR or Blend are
        /// left out.
        /// </summary>
        public IEnumerable<ProntoModuleType> ValidModuleTypes => new[]
        {
            ProntoModuleType.Manual, ProntoModuleType.Predictive, ProntoModuleType.NonPredictive,
            ProntoModuleType.Hybrid, ProntoModuleType.Preview, ProntoModuleType.IVRMMOutbound
        };
    }
}
