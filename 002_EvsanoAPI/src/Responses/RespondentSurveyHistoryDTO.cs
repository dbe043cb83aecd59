using System;
using Resources;
using Evsano.API.DTO;
using Evsano.API.Enums;
using Evsano.API.Security;

namespace Evsano.API.Responses
{
    /// <summary>
    /// Wraps a logic about the survey interviews
    /// </summary>
    public class RespondentSurveyHistoryDTO : IObfuscatable
    {
        /// <summary>
        /// Gets or sets when the activity was registered
        /// </summary>
        public DateTime DateTime { get; set; }

        /// <summary>
        /// Gets or sets the survey activity disposition
        /// </summary>
        public string Disposition { get; set; }

        /// <summary>
        /// Gets the survey activity enum disposition
        /// </summary>
        public DispositionCode DispositionEnum
        {
            get
            {
                int disposition = 0;
                // An unparsable or null Disposition leaves 0, so the result is the DispositionCode
                // whose value is 0.
                int.TryParse(Disposition, out disposition);
                // The cast through byte wraps values outside 0 to 255; for example 256 becomes 0
                // and 300 becomes 44.
                return (DispositionCode)(byte)disposition;
            }
        }

        /// <summary>
        /// Gets or sets how long took the survey
        /// </summary>
        public int Duration { get; set; }

        /// <summary>
        /// Gets how long took the survey
        /// </summary>
        public TimeSpan DurationTime
        {
            get
            {
                // Duration is taken as seconds: 90 gives 00:01:30.
                return TimeSpan.FromSeconds(Duration);
            }
        }

        /// <summary>
        /// Gets or sets the survey activity device type
        /// </summary>
        public DeviceType Device { get; set; }

        /// <summary>
        /// Gets or sets the GPS latitude.
        /// </summary>
        public decimal? Latitude { get; set; }

        /// <summary>
        /// Gets or sets the GPS longitude.
        /// </summary>
        public decimal? Longitude { get; set; }

        /// <summary>
        /// Gets the location part of the survay activity
        /// </summary>
        public string Location
        {
            get
            {
                // Once masked, the placeholder is shown even if coordinates are set again
                // afterwards.
                if (IsPersonalInformationObfuscated)
                    return Resources.Labels.SecurePlaceholder;

                // Either coordinate missing gives an empty string, unlike
                // RespondentDTO.GeoPosition, which returns null.
                if (Latitude == null || Longitude == null)
                    return string.Empty;
                else
                    return string.Format("{0}, {1}", Latitude, Longitude);
            }
        }


        /// <summary>
        /// Gets or sets the username through which the survey activity was triggered.
        /// </summary>
        public string UserName { get; set; }

        /// <summary>
        /// Gets the IsPersonalInformationObfuscated flag.
        /// </summary>
        public bool IsPersonalInformationObfuscated { get; private set; }

        /// <summary>
        /// <see cref="IObfuscatable.ReplacePersonalDataWithPlaceholder"/>
        /// </summary>
        public void ReplacePersonalDataWithPlaceholder()
        {
            // Coordinates are cleared as well, so Location stays masked through the flag alone.
            IsPersonalInformationObfuscated = true;
            this.Latitude = null;
            this.Longitude = null;

        }
    }

}
