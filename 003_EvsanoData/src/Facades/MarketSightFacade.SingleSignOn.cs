// Stand-in (sign-in to an outside host): the single sign-on link the portal sends a user to MarketSight with
// (IMarketSightFacade.GetSingleSignOnUrl). No file shows the sign-on address or protocol MarketSight takes, so no
// sign-on is made: the link is the client's MarketSight address, where the user signs in.

namespace Evsano.Data.Facades
{
    public partial class MarketSightFacade
    {
        /// <summary>
        /// The client's MarketSight base address; the dataset is not opened (see the top of this file).
        /// </summary>
        public string GetSingleSignOnUrl(int userId, string datasetId = null)
        {
            return Client.MarketSightBaseUrl;
        }
    }
}
