/*
 * One row of CAPI synchronization history, with CSV mapping set on some columns.
 */
using Evsano.API.DTO;
namespace Evsano.API.Projects.DTO
{
	/// <summary>
	/// CAPI synchronization history entry
	/// </summary>
	public class CAPISyncHistory
    {
        /// <summary>
        /// CsvMapping(Export = false) here and on ProjectId keeps both ids out of CSV export, so
        /// exported rows keep ProjectName instead.
        /// </summary>
        [CsvMapping(Export = false)]
        public string LogId { get; set; }
        public System.DateTime StartDate { get; set; }
        public string ProjectName { get; set; }
        [CsvMapping(Export = false)]
        public int ProjectId { get; set; }
        public string Interviewer { get; set; }
        public string Workstation { get; set; }
        public string CaseID { get; set; }
        public string CaseResult { get; set; }
        /// <summary>
        /// Nullable, as are Status and Action, so a row may have no value for these.
        /// </summary>
        public bool? Completed { get; set; }
        public CAPIStatus? Status { get; set; }
        public string Comments { get; set; }
        public CAPIAction? Action { get; set; }
    }
}
