/*
 * Row shape for an email template listing, with only Id and Name tagged DataTableSearchable.
 */
using Evsano.API.DTO;

namespace Evsano.API.Panel
{
    public class EmailTemplateDTO
    {
        [DataTableSearchable]
        public int Id { get; set; }

        [DataTableSearchable]
        public string Name { get; set; }

        public string Email { get; set; }

        public int TemplateId { get; set; }
    }
}
