/*
 * Plain holder with no DataContract attributes that groups a project's last modification time, new
 * respondent count, raw metadata bytes and two extraction-type enums.
 */
using System;
using Evsano.API.Enums;

namespace CommandCenter.API.Definition.System
{
    public class MarketSightDatasetUpdateInfo
    {
        public int ProjectId { get; set; }
        public DateTime? LastModificationDateTime { get; set; }
        public int NewRespondentsCount { get; set; }
        public byte[] MetaData { get; set; }
        public MarketSightExtractionType ExtractionType { get; set; }
        public MarketSightCasesExtractionType CasesExtractionType { get; set; }
    }
}
