/*
 * Flat record of one completed survey case with its license counter type and completion reason.
 * SurveyName is marked as searchable in data tables.
 */
using Evsano.API.DTO;
using Evsano.API.Enums.Client;
using Evsano.Data.Security;
using System;

namespace Evsano.Data.DTO {
    public class CompletedCaseDTO {
        public int Id { get; set; }
        public int SurveyId { get; set; }
        public int LicenseId { get; set; }

        [DataTableSearchable]
        public string SurveyName { get; set; }

        public int RespondentId { get; set; }
        public DateTime CompletedDate { get; set; }
        public LicenseCounterType LicenseCounterType { get; set; }
        public SurveyLicenseCompletedReason SurveyLicenseCompletedReason { get; set; }
    }

}
