/*
 * Holds the dataset id, the last metadata and respondent-data update times, and the MarketSight
 * URL, user and account ids.
 */
using System;
namespace Evsano.API.DTO
{
    public class MarketSightDatasetUpdateRequest
    {
        public string DatasetId { get; set; }

        public DateTime LastUpdateMetadata { get; set; }

        public DateTime LastUpdateRespondentData { get; set; }

        public string MarketSightAPIURL { get; set; }

        public string MarketSightUserId { get; set; }

        public string MarketSightAccountId { get; set; }
    }
}
