/*
 * Row shape for a panel email template listing. Every column except ModifiedOn and the Default
 * flag is tagged DataTableSearchable, including the EmailTemplateType Type.
 */
using Evsano.API.DTO;
using System;

namespace Evsano.API.Panel
{
    public class PanelEmailTemplateDTO
    {
        [DataTableSearchable]
        public int Id { get; set; }
        [DataTableSearchable]
        public EmailTemplateType Type { get; set; }
        [DataTableSearchable]
        public string TemplateName { get; set; }
        [DataTableSearchable]
        public string Language { get; set; }
        [DataTableSearchable]
        public string ModifiedBy { get; set; }
        public DateTime ModifiedOn { get; set; }
        public Boolean Default { get; set; }
    }
}
