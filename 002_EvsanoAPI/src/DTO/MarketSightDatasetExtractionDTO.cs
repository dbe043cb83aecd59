/*
 * Records one MarketSight dataset extraction with its dataset id, file name, creation date, job id
 * and status text.
 */
using Evsano.API.Enums;
using System;

namespace Evsano.API.DTO
{
    public class MarketSightDatasetExtractionDTO
    {
        public int Id { get; set; }

        public string MarketSightDatasetId { get; set; }

        public string FileName { get; set; }

        public DateTime CreationDate { get; set; }

        public string MarketSightJobId { get; set; }

        public string Status { get; set; }
    }
}
