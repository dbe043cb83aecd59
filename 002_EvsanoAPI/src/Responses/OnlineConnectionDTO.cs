using System;
using Evsano.API.DTO;

namespace Evsano.API.Responses
{
    /// <summary>
    /// Represent a respondent activity for online inspection feature
    /// </summary>
    public class OnlineConnectionDTO
    {
        /// <summary>
        /// Gets or sets the identifier
        /// </summary>
        public string Id { get; set; }

        /// <summary>
        /// Survey name remote respondent is interviewing
        /// </summary>
        [DataTableSearchable]
        public string SurveyName { get; set; }

        /// <summary>
        /// Respondent ipaddress
        /// </summary>
        [DataTableSearchable]
        public string IpAddress { get; set; }

        /// <summary>
        /// Gets or set the session duration as a string
        /// </summary>
        public string SessionDuration { get; set; }

        /// <summary>
        /// Gets or sets the case for the respondent, empty or null if anonymous mode
        /// </summary>
        public string CaseId { get; set; }

        /// <summary>
        /// Gets or sets the current question/page
        /// </summary>
        public string CurrentQuestion { get; set; }

        /// <summary>
        /// Gets or sets the login date time for the session (shoud be null if it'preview session)
        /// </summary>
        public DateTime? LoginDateTime { get; set; }

        /// <summary>
        /// Gets or sets the last request date time for the session (shoud be null if it's preview session)
        /// </summary>
        public DateTime? LastRequest { get; set; }
    }

}
