/*
 * Links a client's item to a MarketSight dataset, with IsProject telling what kind of item ItemId
 * points to. It also stores the dataset name, folder, extraction status and the last successful
 * extraction date, which is nullable.
 */
using Evsano.API.Enums;
using System;

namespace Evsano.API.DTO
{
    public class MarketSightDatasetInfoDTO
    {
        public int Id { get; set; }

        public int ClientId { get; set; }

        public int ItemId { get; set; }

        public bool IsProject { get; set; }

        public string DatasetId { get; set; }

        public string DatasetName { get; set; }

        public string DatasetFolderPath { get; set; }

        public DateTime CreationDate { get; set; }

        public MarketSightSyncStatus ExtractionStatus { get; set; }

        public DateTime? LastSucceededExtractionDate { get; set; }
    }
}
