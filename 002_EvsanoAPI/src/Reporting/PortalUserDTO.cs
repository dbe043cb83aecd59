/*
 * Holds a portal user's identity, company, default portal, locale, password, active and PII-access
 * flags, plus the user's groups, portals and survey and project rights. Name, user name and
 * company name fields carry the searchable attribute.
 */
using Evsano.API.DTO;
using Evsano.API.Interfaces;
using System.Collections.Generic;

namespace Evsano.API.Reporting
{
    public class PortalUserDTO
    {
        public int Id { get; set; }

        public int? ExternalId { get; set; }

        [DataTableSearchable]
        public string UserName { get; set; }

        [DataTableSearchable]
        public string FirstName { get; set; }

        public string MiddleName { get; set; }

        [DataTableSearchable]
        public string LastName { get; set; }

        public string Email { get; set; }

        /// <summary>
        /// CompanyId and DefaultPortalId are nullable; the matching name fields are set on their
        /// own and are not derived from the ids.
        /// </summary>
        public int? CompanyId { get; set; }
		
        [DataTableSearchable]
        public string CompanyName { get; set; }

        public int? DefaultPortalId { get; set; }

        public string DefaultPortalName { get; set; }

        public string Language { get; set; }

        public string TimeZone { get; set; }

        public string Password { get; set; }

        public bool Active { get; set; }

        public bool HasPIIAccess { get; set; }

        public string ActiveLabel
        {
            get
            {
                // Chosen on each read from Resources.Labels, giving the localized active or
                // inactive text.
                return this.Active ? Resources.Labels.Active : Resources.Labels.Inactive;
            }
        }

		public IEnumerable<int> GroupIds { get; set; }

        public IEnumerable<PortalDTO> Portals { get; set; }
        
		public IEnumerable<string> SurveyRights { get; set; }
        
		public IEnumerable<string> ProjectRights { get; set; }
    }
}
