/*
 * Links an id to an external numeric id and user name.
 */
namespace Evsano.API.DTO
{
    public class MarketSightUserAssociationDTO
    {
        public string Id { get; set; }

        public int ExternalId { get; set; }

        public string ExternalUserName { get; set; }
    }
}
