/*
 * Holds one logged request: its URL, start and end times, the serving application and server, and
 * the caller's user, client and survey ids, IP and browser string.
 */
using Evsano.API.DTO;
using System;

namespace Evsano.API.Admin
{
    public class RequestLogDTO
    {
        public int Id { get; set; }
        
        public string Url { get; set; }
        
        public DateTime StartDate { get; set; }

        public DateTime EndDate { get; set; }

        /// <summary>
        /// Stored rather than computed from StartDate and EndDate here, so whoever fills the DTO
        /// must keep the three consistent.
        /// </summary>
        public int Duration { get; set; }
        
        [DataTableSearchable]
        public string Application { get; set; }

        [DataTableSearchable]
        public string Server { get; set; }

        public int UserId { get; set; }

        public int ClientId { get; set; }

        public int SurveyId { get; set; }

        public string ClientIp { get; set; }

        public string ClientBrowser { get; set; }
    }
}
