/*
 * Holds a sample order's id, questionnaire, sample, amount and creator for listing in a data
 * table, where only the questionnaire text is marked searchable.
 */
using Evsano.API.DTO;
using System;

namespace Evsano.API.Distribution.DTO
{
    /// <summary>
    /// Contains minimal information on a sample order
    /// </summary>
    public class SampleOrderDTO
    {
        public int Id { get; set; }
        [DataTableSearchable]
        public string Questionnaire { get; set; }
        public int Sample { get; set; }
        public decimal Amount { get; set; }
        public string CreatedBy { get; set; }
        public DateTime? CreatedOn { get; set; }
    }
}
