/*
 * Holds a company's name and contact details, with an optional external id; the name and contact
 * fields carry the searchable attribute.
 */
using Evsano.API.DTO;
using Evsano.API.Interfaces;

namespace Evsano.API.Reporting
{
    public class CompanyDTO
    {
        public int Id { get; set; }
        
        /// <summary>
        /// Nullable, so a company need not have an external id.
        /// </summary>
        public int? ExternalId { get; set; }

        [DataTableSearchable]
        public string Name { get; set; }

        [DataTableSearchable]
        public string FirstName { get; set; }

        [DataTableSearchable]
        public string LastName { get; set; }

        [DataTableSearchable]
        public string Email { get; set; }

        [DataTableSearchable]
        public string PhoneNumber { get; set; }
    }
}
