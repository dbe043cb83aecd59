/*
 * Holds a user group's name, description, optional external id and the ids of the portals it can
 * use.
 */
using Evsano.API.DTO;
using Evsano.API.Interfaces;
using System.Collections.Generic;

namespace Evsano.API.Reporting
{
    public class PortalUserGroupDTO
    {
        public int Id { get; set; }

        public int? ExternalId { get; set; }

        [DataTableSearchable]
        public string Name { get; set; }

        [DataTableSearchable]
        public string Description { get; set; }

        public IEnumerable<int> PortalIds { get; set; }

        /// <summary>
        /// GroupId is a separate field from Id; nothing here keeps the two equal.
        /// </summary>
        public int GroupId { get; set; }
    }
}
