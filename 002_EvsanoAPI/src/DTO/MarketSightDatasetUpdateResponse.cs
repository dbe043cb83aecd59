/*
 * Returns the respondent count after an update.
 */
namespace Evsano.API.DTO
{
    public class MarketSightDatasetUpdateResponse
    {
        public int RespondentsCount { get; set; }
    }
}
