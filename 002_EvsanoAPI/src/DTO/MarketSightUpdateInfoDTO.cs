/*
 * Holds what a project's MarketSight update needs: the last modification time, the new respondent
 * count, the metadata bytes and the two extraction types.
 */
using Evsano.API.Enums;
using System;

namespace Evsano.API.DTO
{
    public class MarketSightUpdateInfoDTO
    {
        public int ProjectId { get; set; }

        public DateTime? LastModificationDateTime { get; set; }

        public int NewRespondentsCount { get; set; }

        public byte[] MetaData { get; set; }

        public MarketSightExtractionType ExtractionType { get; set; }

        public MarketSightCasesExtractionType CasesExtractionType { get; set; }
    }
}
