using System;
using Evsano.API;
using Evsano.API.DTO;
using Evsano.API.SurveyEngine;
using Evsano.API.Security;
using Evsano.API.Enums.CallBacks;
using Evsano.API.Interfaces.Facades;
using Newtonsoft.Json;
using Resources;

namespace Evsano.API.Responses
{
    /// <summary>
    /// Represent a surevey case
    /// </summary>
    public class RespondentDTO : IObfuscatable, IPhoneSurveyRespondent
    {

        /// <summary>
        /// Case identifier
        /// </summary>
        public int Id { get; set; }

        /// <summary>
        /// Case pin
        /// </summary>
        [DataTableSearchable]
        public string Pin { get; set; }

        /// <summary>
        /// Case email invitation
        /// </summary>
        [DataTableSearchable]
        public string Email { get; set; }

        /// <summary>
        /// Case email status distribution
        /// </summary>
        public Enums.EmailInvitationStatus EmailStatus { get; set; }

        /// <summary>
        /// Case phone number for phone survey
        /// </summary>
        [DataTableSearchable]
        public string Phone { get; set; }

        /// <summary>
        /// Case phone message status distribution
        /// </summary>
        public Enums.SMSMessageStatus PhoneStatus { get; set; }

        /// <summary>
        /// Defines the dialing mode for CATI survying
        /// </summary>
        public DialingModes? DialingMode { get; set; }

        /// <summary>
        /// Case language
        /// </summary>
        public string Language { get; set; }

        /// <summary>
        /// Case time zone
        /// </summary>
        public string TimeZone { get; set; }

        /// <summary>
        /// Determines if the case is set to Active
        /// </summary>
        public bool Active { get; set; }

        /// <summary>
        /// Case exclusion list
        /// </summary>
        public bool ExclusionList { get; set; }

        /// <summary>
        /// Determines if a case is simulated
        /// </summary>
        public bool Simulated { get; set; }

        /// <summary>
        /// Represents where the case is in the population (extracted, backup, undefined)
        /// </summary>
        public Enums.RespondentLocation Location { get; set; }

        /// <summary>
        /// Represents where the case is in the population (extracted, backup, undefined)
        /// </summary>
        public int LocationValue { get { return (byte)Location; } }

        /// <summary>
        /// Gets or set the username who have created the case, should be set if Respondent is populate from and offline side.
        /// </summary>
        public string OfflineUserName { get; set; }

        /// <summary>
        /// Case disposition result
        /// </summary>
        public Enums.DispositionCode Disposition { get; set; }

        /// <summary>
        /// Case raw result
        /// </summary>
        public string Result { get; set; }

        /// <summary>
        /// Case device type
        /// </summary>
        public DeviceType Device { get; set; }

        /// <summary>
        /// Latitude
        /// </summary>
        public decimal? Latitude { get; set; }

        /// <summary>
        /// Longitude
        /// </summary>
        public decimal? Longitude { get; set; }

        /// <summary>
        /// GeoPosition for UI purpose
        /// </summary>
        public string GeoPosition
        {
            get
            {
                // Both coordinates are required; with either missing no partial position is shown.
                if (Latitude == null || Longitude == null)
                    return null;
                else
                    return string.Format("{0}, {1}", Latitude, Longitude);
            }
        }

        /// <summary>
        /// Case panelist informations
        /// </summary>
        public int? PanelistId { get; set; }

        /// <summary>
        /// Case command center identifier
        /// </summary>
        public int? CommandCenterId { get; set; }

        /// <summary>
        /// Case panel reference
        /// </summary>
        public string PanelName { get; set; }

        /// <summary>
        /// Case last activity
        /// </summary>
        public DateTime? LastActivity { get; set; }

        /// <summary>
        /// Case appointment date
        /// </summary>
        public DateTime? AppointmentDate { get; set; }

        /// <summary>
        /// Case access expiration date
        /// </summary>
        public DateTime? AccessExpirationDate { get; set; }

        /// <summary>
        /// Case owner
        /// </summary>
        public string CreatedBy { get; set; }

        /// <summary>
        /// Case creation date
        /// </summary>
        public DateTime? CreatedOn { get; set; }

        /// <summary>
        /// Case last modifier
        /// </summary>
        public string ModifiedBy { get; set; }

        /// <summary>
        /// Case modification date
        /// </summary>
        public DateTime? ModifiedOn { get; set; }

        /// <summary>
        /// Case survey token
        /// </summary>
        public string SurveyToken { get; set; }

        /// <summary>
        /// Gets the Anonymized flag responses are anonymized or not.
        /// </summary>
        public bool IsAnonymized { get; set; }

        /// <summary>
        /// Case belong to property
        /// </summary>
        public string BelongsTo { get; set; }

        /// <summary>
        /// Case seed
        /// </summary>
        public double? Seed { get; set; }

        /// <summary>
        /// Gets or set if the Respondent was blocked by tript-hop check.
        /// </summary>
        public bool Blocked { get; set; }

        /// <summary>
        /// Defines if the case is a callback respondent
        /// </summary>
        public bool CallBack { get; set; }

        /// <summary>
        /// Defines the callback date
        /// </summary>
        /// <remarks>The date can have the unspecified DateTimeKind</remarks>
        public DateTime? CallbackDate { get; set; }

        /// <summary>
        /// Defines if a respondent opted to be removed from a calling list.
        /// </summary>
        public bool DoNotCall { get; set; }

        /// <summary>
        /// Represents a backing field for the Completed property that is not mapped by entity framework
        /// </summary>
        public bool Completed { get; set; }

        /// <summary>
        /// Backing fields for the ten custom variables; each setter stores the file name instead of
        /// the raw JSON when the value describes an uploaded file.
        /// </summary>
        private string variable0,
                        variable1,
                        variable2,
                        variable3,
                        variable4,
                        variable5,
                        variable6,
                        variable7,
                        variable8,
                        variable9;

        /// <summary>
        /// Respondent custom variable position 0
        /// </summary>
        public string Variable0
        {
            get { return variable0; }
            set { variable0 = GetVariableContent(value); }
        }

        /// <summary>
        /// Respondent custom variable position 1
        /// </summary>
        public string Variable1
        {
            get { return variable1; }
            set { variable1 = GetVariableContent(value); }
        }

        /// <summary>
        /// Respondent custom variable position 2
        /// </summary>
        public string Variable2
        {
            get { return variable2; }
            set { variable2 = GetVariableContent(value); }
        }

        /// <summary>
        /// Respondent custom variable position 3
        /// </summary>
        public string Variable3
        {
            get { return variable3; }
            set { variable3 = GetVariableContent(value); }
        }

        /// <summary>
        /// Respondent custom variable position 4
        /// </summary>
        public string Variable4
        {
            get { return variable4; }
            set { variable4 = GetVariableContent(value); }
        }

        /// <summary>
        /// Respondent custom variable position 5
        /// </summary>
        public string Variable5
        {
            get { return variable5; }
            set { variable5 = GetVariableContent(value); }
        }

        /// <summary>
        /// Respondent custom variable position 6
        /// </summary>
        public string Variable6
        {
            get { return variable6; }
            set { variable6 = GetVariableContent(value); }
        }

        /// <summary>
        /// Respondent custom variable position 7
        /// </summary>
        public string Variable7
        {
            get { return variable7; }
            set { variable7 = GetVariableContent(value); }
        }

        /// <summary>
        /// Respondent custom variable position 8
        /// </summary>
        public string Variable8
        {
            get { return variable8; }
            set { variable8 = GetVariableContent(value); }
        }

        /// <summary>
        /// Respondent custom variable position 9
        /// </summary>
        public string Variable9
        {
            get { return variable9; }
            set { variable9 = GetVariableContent(value); }
        }

        private bool IsValidJson(string value)
        {
            // Only a shape check on the outer brackets, not a parse; whitespace-only or null
            // values never reach deserialization.
            return !string.IsNullOrWhiteSpace(value) && (value.StartsWith("{") && value.EndsWith("}") || value.StartsWith("[") && value.EndsWith("]"));
        }

        private string GetVariableContent(string value)
        {
            // Values that look like JSON are tried as file upload info; an array shape or
            // malformed JSON throws, is caught, and the raw value is kept.
            if (IsValidJson(value))
            {
                try
                {
                    FileUploadInfo fileInfo = JsonConvert.DeserializeObject<FileUploadInfo>(value);
                    if (fileInfo != null)
                    {
                        // A JSON object that deserializes but has no FileName yields null, so the
                        // stored value becomes null rather than the raw text.
                        return fileInfo.FileName;
                    }
                }
                catch
                { }
            }
            // Plain text, and JSON that failed to deserialize, are stored unchanged.
            return value;
        }

        /// <summary>
        /// <see cref="IObfuscatable.ReplacePersonalDataWithPlaceholder"/>
        /// </summary>
        public void ReplacePersonalDataWithPlaceholder()
        {
            // Only Email, Phone, Device and coordinates are masked; Pin, the custom variables,
            // SurveyToken and other fields keep their values.
            IsPersonalInformationObfuscated = true;
            Email = Labels.SecurePlaceholder;
            Phone = Labels.SecurePlaceholder;
            // Latitude and Longitude are cleared rather than replaced, so GeoPosition becomes null
            // after masking.
            Device = DeviceType.Unknown;
            Latitude = null;
            Longitude = null;
        }

        /// <summary>
        /// <see cref="IObfuscatable.IsPersonalInformationObfuscated"/>
        /// </summary>
        public bool IsPersonalInformationObfuscated { get; private set; }


    }
}
