using System;

namespace Evsano.API.Survey
{
    /// <summary>
    /// An entry of the exclusion (unsubscribe) list: an email or phone number that receives no more
    /// invitations, for one survey or for all (no survey), with its custom fields.
    /// </summary>
    public class ExclusionListItemDTO
    {
        public int Id { get; set; }
        public bool Active { get; set; }
        public string Email { get; set; }
        public string Phone { get; set; }
        public int? SurveyId { get; set; }
        public string SurveyName { get; set; }
        public int RespondentId { get; set; }
        public string Custom1 { get; set; }
        public string Custom2 { get; set; }
        public string Custom3 { get; set; }
        public string Custom4 { get; set; }
        public string Custom5 { get; set; }
        public string Custom6 { get; set; }
        public string Custom7 { get; set; }
        public string Custom8 { get; set; }
        public string Custom9 { get; set; }
        public string Custom10 { get; set; }
        public int? CreatedById { get; set; }
        public string CreatedBy { get; set; }
        public DateTime? CreatedOn { get; set; }
        public int? ModifiedById { get; set; }
        public string ModifiedBy { get; set; }
        public DateTime? ModifiedOn { get; set; }
    }
}
