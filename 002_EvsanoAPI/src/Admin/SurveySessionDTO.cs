/*
 * Holds one survey session row: survey id and name, client and respondent ids, IP address, current
 * question and a double Progress, plus created, expiry and lock times.
 */
using Evsano.API.DTO;
using System;

namespace Evsano.API.Admin
{
    public class SurveySessionDTO
    {
        /// <summary>
        /// Unlike the Id in SessionDTO, this string Id carries no DataTableSearchable mark.
        /// </summary>
        public string Id { get; set; }

        public DateTime Created { get; set; }

        public DateTime Expires { get; set; }

        public DateTime Locked { get; set; }

        [DataTableSearchable]
        public int SurveyId { get; set; }

        [DataTableSearchable]
        public string SurveyName { get; set; }

        [DataTableSearchable]
        public int ClientId { get; set; }

        [DataTableSearchable]
        public int RespondentId { get; set; }

        [DataTableSearchable]
        public string IpAddress { get; set; }

        [DataTableSearchable]
        public string CurrentQuestion { get; set; }

        public double Progress { get; set; }
    }
}
