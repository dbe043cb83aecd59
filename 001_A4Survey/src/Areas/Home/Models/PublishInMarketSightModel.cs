using Evsano.API.Enums;

namespace A4Survey.Areas.Home.Models
{
    /// <summary>
    /// The publish-in-MarketSight dialog of a survey or project (Home AnalyticsController): the item, its status, which
    /// cases to send and whether the dataset is replaced. Written from its caller.
    /// </summary>
    public class PublishInMarketSightModel
    {
        public PublishInMarketSightModel()
        {
        }

        public PublishInMarketSightModel(int itemId, int itemStatus, bool isProject)
        {
            ItemId = itemId;
            ItemStatus = itemStatus;
            IsProject = isProject;
        }

        public int ItemId { get; set; }

        public int ItemStatus { get; set; }

        public bool IsProject { get; set; }

        public MarketSightCasesExtractionType CasesExtractionType { get; set; }

        public bool ReplaceDataset { get; set; }
    }
}
