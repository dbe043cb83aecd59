/*
 * Holds CAPI project settings: messaging contact ids, the interviewer appointment columns and the
 * quota enforcement rule. It does not derive from ModuleSettingsDTO.
 */
using Evsano.API.Enums;
using System.Collections.Generic;

namespace Evsano.API.Projects.DTO
{
    public class CAPISettingsDTO
    {
        public IEnumerable<int> MessagingContactsIds { get; set; }
        public IEnumerable<InterviewerAppointmentDTO> InterviewerAppointmentColumns { get; set; }
        public QuotaEnforcementRuleType QuotasEnforcementRule { get; set; }
    }

    /// <summary>
    /// One configurable appointment column. Custom, ReadOnly and Visible are independent flags.
    /// </summary>
    public class InterviewerAppointmentDTO
    {
        public int Id { get; set; }
        public string Column { get; set; }
        public string Variable { get; set; }
        public string VariableName { get; set; }
        public bool ReadOnly { get; set; }
        public bool Visible { get; set; }
        public bool Custom { get; set; }
    }
}
