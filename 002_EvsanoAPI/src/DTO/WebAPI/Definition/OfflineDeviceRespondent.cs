using Evsano.API.Enums;
using Evsano.API.WebAPI.Definition;
using System;
using System.ComponentModel;
using System.Runtime.Serialization;

namespace Evsano.API.DTO.WebAPI.Definition
{
	/// <summary>
	/// A respondent synchronizing on a device
	/// </summary>
	[DataContract, Description("Describes a respondent residing on an offline device")]
    public class OfflineDeviceRespondent
    {
		/// <summary>
		/// Respondent's Id on the device
		/// </summary>
		[DataMember, Description("Id of the respondent on the device")]
		public string Id { get; set; }

		/// <summary>
		/// Respondent's Id on the server
		/// </summary>
		[DataMember, Description("Id of the respondent on the server")]
		public int? RespondentId { get; set; }

		/// <summary>
		/// Survey ID
		/// </summary>
		[DataMember, Description("Id of the survey")]
		public int SurveyId { get; set; }

		/// <summary>
		/// Respondent's phone
		/// </summary>
		[DataMember, Description("Phone of the respondent")]
		public string Phone { get; set; }

		/// <summary>
		/// Respondent's language code (2 letter ISO)
		/// </summary>
		[DataMember, Description("Language code of the respondent (2 letter code - ISO 639-1:2002 - http://www.iso.org/iso/home/standards/language_codes.htm)")]
		public string Language { get; set; }

		/// <summary>
		/// Respondent's email
		/// </summary>
		[DataMember, Description("Email of the respondent")]
		public string Email { get; set; }

		/// <summary>
		/// Respondent's time zone Id
		/// </summary>
		[DataMember, Description("TimeZone of the respondent")]
		public string TimeZone { get; set; }

		/// <summary>
		/// Respondent's device location
		/// </summary>
		[DataMember, Description("Location of the respondent")]
		public Location Location { get; set; }

		/// <summary>
		/// Respondent's disposition
		/// </summary>
		[DataMember, Description("Disposition code for the respondent of this survey")]
		public DispositionCode? Disposition { get; set; }

		/// <summary>
		/// Date the survey was started
		/// </summary>
		[DataMember, Description("Date of the start of the interview")]
		public DateTime? StartDate { get; set; }

		/// <summary>
		/// Date the respondent's data was last modified
		/// </summary>
		[DataMember, Description("Date the respondent was last modified")]
		public DateTime? ModifiedOn { get; set; }

		/// <summary>
		/// Date the respondent's data was last synchronised
		/// </summary>
		[DataMember, Description("Date the respondent was last synchronized")]
		public DateTime? SyncedDate { get; set; }

		/// <summary>
		/// Date the respondent's data was deleted from the device
		/// </summary>
		[DataMember, Description("Date the respondent was deleted from the device")]
		public DateTime? DeletedDate { get; set; }

		/// <summary>
		/// Date the respondent's data will be deleted from the device
		/// </summary>
		[DataMember, Description("Date the respondent will be permanently purged from the device")]
		public DateTime? PurgeDate { get; set; }

		/// <summary>
		/// First answered question
		/// </summary>
		[DataMember, Description("First answered question of the survey")]
		public string FirstAnsweredQuestion { get; set; }

		/// <summary>
		/// Last answered question
		/// </summary>
		[DataMember, Description("Last answered question of the survey")]
		public string LastAnsweredQuestion { get; set; }
	
		/// <summary>
		/// Last activity date
		/// </summary>
		[DataMember, Description("Last access date time of the respondent")]
		public DateTime? LastActivity { get; set; }
	}
}
