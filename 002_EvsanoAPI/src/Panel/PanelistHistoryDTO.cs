/*
 * One entry in a panelist's activity history. The disposition, email invitation and SMS status
 * fields are nullable, so an entry can lack any of them, and Index is a separate integer alongside
 * Id.
 */
using Evsano.API.Enums;
using System;

namespace Evsano.API.Panel
{
    public class PanelistHistoryDTO
    {
        public int Id { get; set; }
        public int Index { get; set; }
        public string Event { get; set; }
        public int SurveyId { get; set; }
        public string SurveyName { get; set; }
        public DispositionCode? DispositionCode { get; set; }
        public int? EmailInvitationId { get; set; }
        public string EmailInvitationName { get; set; }
        public EmailInvitationStatus? EmailInvitationStatus { get; set; }
        public SMSMessageStatus? SmsInvitationStatus { get; set; }
        public DateTime DateTime { get; set; }
    }
}
