/*
 * Row shape for one email invitation in a list. Id, Name and SurveyName are tagged
 * DataTableSearchable; the schedule, status and survey id fields are not.
 */
using Evsano.API.DTO;
using System;

namespace Evsano.API.Panel
{
    public class EmailInvitationDTO
    {
        [DataTableSearchable]
        public int Id { get; set; }
        [DataTableSearchable]
        public string Name { get; set; }
        [DataTableSearchable]
        public string SurveyName { get; set; }
        public DateTime? ScheduledDateTime { get; set; }
        public string Status { get; set; }
        /// <summary>
        /// Wraps the raw Status text in a token on every read, so Status "Sent" yields
        /// "##Global_Sent##".
        /// </summary>
        public string StatusName { get {  return $"##Global_{Status.ToString()}##"; } }
        public int SurveyId { get; set; }
    }
}
