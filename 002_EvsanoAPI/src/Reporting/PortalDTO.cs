/*
 * Holds a portal's name, description, active flag and style, with an optional external id;
 * ActiveLabel turns the flag into a localized text.
 */
using Evsano.API.DTO;
using Evsano.API.Interfaces;

namespace Evsano.API.Reporting
{
    public class PortalDTO
    {
        public int Id { get; set; }

        public int? ExternalId { get; set; }

        [DataTableSearchable]
        public string Name { get; set; }

        [DataTableSearchable]
        public string Description { get; set; }

        public bool Active { get; set; }

        public string ActiveLabel
        {
            get
            {
                // Chosen on each read from Resources.Labels, so it follows the current culture of
                // the resource lookup.
                return this.Active ? Resources.Labels.Active : Resources.Labels.Inactive;
            }
        }

        public bool UseDefaultTheme { get; set; }

        public PortalStyleDTO Style { get; set; }
    }
}
