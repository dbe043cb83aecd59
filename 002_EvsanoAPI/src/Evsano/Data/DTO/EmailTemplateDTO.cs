/*
 * Email template list row. Name and Subject are searchable in data tables, and the timestamps are
 * nullable.
 */
using Evsano.API.DTO;
using System;

namespace Evsano.Data.DTO {
    public class EmailTemplateDTO {
        public int Id { get; set; }

        [DataTableSearchable]
        public string Name { get; set; }

        [DataTableSearchable]
        public string Subject { get; set; }

        public DateTime? CreatedOn { get; set; }
        public DateTime? LastModifiedOn { get; set; }
    }
}
