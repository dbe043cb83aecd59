/*
 * Respondent detail record with audit fields, contact, device, language, time zone, location and
 * an optional panelist link.
 */
using System;


namespace Evsano.Data.DTO {
    public class RespondentInfoDTO {

        public RespondentInfoDTO() {

        }

        public bool Active { get; set; }

        public int? CreatedBy { get; set; }

        public string CreatedByName { get; set; }

        public DateTime? CreatedDate { get; set; }

        public byte? DeviceType { get; set; }

        public string Email { get; set; }

        public decimal? Latitude { get; set; }

        public decimal? Longitude { get; set; }

        /// <summary>
        /// Longitude comes first, then latitude, joined by a comma and a space. A null coordinate
        /// renders as empty, so with both null the result is ", ".
        /// </summary>
        public string Geolocation {
            get {
                return Longitude.ToString() + ", " + Latitude.ToString();
            }
        }
        public string Language { get; set; }

        public int? ModifiedBy { get; set; }

        public string ModifiedByName { get; set; }

        public DateTime? ModifiedDate { get; set; }

        public int NbExcludeEmails { get; set; }

        public string PIN { get; set; }

        public string TimeZone { get; set; }

        public int? PanelistId { get; set; }
    }
}
