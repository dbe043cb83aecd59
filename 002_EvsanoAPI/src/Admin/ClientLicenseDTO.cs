/*
 * Holds a client license row as plain properties; only CustomerName and RequestToken carry
 * DataTableSearchable, while the created and expiration dates are plain DateTime values.
 */
using Evsano.API.DTO;
using System;

namespace Evsano.API.Admin
{
    public class ClientLicenseDTO
    {
        public int Id { get; set; }

        [DataTableSearchable]
        public string CustomerName { get; set; }
        
        [DataTableSearchable]
        public string RequestToken { get; set; }
        
        public DateTime CreatedDate { get; set; }

        public DateTime ExpirationDate { get; set; }
    }
}
