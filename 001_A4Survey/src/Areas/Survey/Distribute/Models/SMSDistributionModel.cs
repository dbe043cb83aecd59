/*
 * Form model for creating or editing an SMS distribution. It covers recipients, sender
 * configurations, message text and image, schedule, batching, the exclusion list, access
 * expiration and an email confirmation. The constructor fills in defaults and the recipient lists.
 * Computed properties turn posted text fields into lists and derive message and character counts.
 */
using Evsano.API.Enums;
using Evsano.API.Survey;
using Evsano.Data;
using Evsano.Framework.Configuration;
using Resources;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Web;
using System.Web.Mvc;

namespace A4Survey.Areas.Survey.Distribute.Models
{
    public class SMSDistributionModel
    {
        /// <summary>
        /// Runs for every instance, including bound posts. It reads the multimedia virtual path
        /// from application config and queries DataContext.Current for distribution lists. The
        /// exclusion list is on by default.
        /// </summary>
        public SMSDistributionModel()
        { 
            MultimediaUrlLink = ConfigManager.ApplicationConfig.GetString("MultimediaVirtualPath");
            UseExclusionList = true;
            AvailableRecipientLists = DataContext.Current.Distribute.GetDistributionLists(ownerId: null);
            NotificationRecipientType = EmailInvitationRecipientType.None;
        }

        public int? DistributionId { get; set; }

        public bool Disabled { get; set; }

        [StringLength(50, ErrorMessageResourceType = typeof(ErrorMessages), ErrorMessageResourceName = "MaxLengthExceeded")]
        public string Name { get; set; }

        public string Description { get; set; }

        public int SurveyId { get; set; }

        public string SurveyName { get; set; }

        public SMSInvitationRecipientType RecipientType { get; set; }

        public string Numbers { get; set; }

        /// <summary>
        /// Splits on CRLF, semicolon and comma only, not on spaces as the email lists do, so "+1
        /// 555 0100" stays a single entry. Null or blank input gives an empty array.
        /// </summary>
        public string[] NumbersList
        {
            get
            {
                if (!string.IsNullOrWhiteSpace(Numbers))
                    return Numbers.Split(new string[] { "\r\n", ";", "," }, StringSplitOptions.RemoveEmptyEntries);
                else
                    return new string[0];
            }
        }

        [AllowHtml]
        public string RespondentFilterSummary { get; set; }

        public int RespondentFilterCount { get; set; }

        public string RespondentFilter { get; set; }

        [Required(ErrorMessageResourceName = "RequiredField", ErrorMessageResourceType = typeof(ErrorMessages))]
        public string SenderOutgoingConfigIds { get; set; }

        /// <summary>
        /// Expects comma-separated integers, so "3,7" becomes [3, 7], and blank input gives an
        /// empty list. int.Parse accepts surrounding spaces, as in "3, 7". It throws
        /// FormatException on a non-numeric piece or an empty one, such as the middle of "3,,7".
        /// </summary>
        public List<int> SenderOutgoingConfigIdsList
        {
            get
            {
                return (string.IsNullOrWhiteSpace(SenderOutgoingConfigIds)) ? new List<int>() : SenderOutgoingConfigIds?.Split(',').Select(int.Parse).ToList();
            }
        }

        [Required(ErrorMessageResourceName = "RequiredField", ErrorMessageResourceType = typeof(ErrorMessages))]
        [AllowHtml]
        public string Message { get; set; }

        public InvitationSchedule Schedule { get; set; }

        public DateTime? ScheduleDate { get; set; }

        public string MessageImageURL { get; set; }

        public bool SendByBatch { get; set; }

        public int? BatchSize { get; set; }

        public int? BatchWaitingPeriod { get; set; }

        public bool UseExclusionList { get; set; }

        /// <summary>
        /// Assumes 150 characters per SMS and rounds up: 150 characters give 1, 151 give 2 and 301
        /// give 3. Null or empty text gives 0. Length is counted in UTF-16 code units.
        /// </summary>
        public int GetSMSCount
        {
            get
            {
                return (string.IsNullOrEmpty(Message)) ? 0 : Convert.ToInt32(Math.Ceiling(Message.Length / 150.0));
            }
        }

        /// <summary>
        /// Raw length of Message, or 0 when it is null.
        /// </summary>
        public int GetCharCount
        {
            get
            {
                return Message == null ? 0 : Message.Length;
            }
        }

        public string MultimediaUrlLink { get; set; }

        public bool SendConfirmation { get; set; }

        public int? EmailNotificationId { get; set; }

        public EmailInvitationRecipientType NotificationRecipientType { get; set; }

        public string NotificationEmailAddresses { get; set; }

        /// <summary>
        /// Splits on CRLF, semicolon, comma and space, like the email lists, so spaces separate
        /// entries here.
        /// </summary>
        public string[] NotificationEmailAddressesList
        {
            get
            {
                if (!string.IsNullOrWhiteSpace(NotificationEmailAddresses))
                    return NotificationEmailAddresses.Split(new string[] { "\r\n", ";", ",", " " }, StringSplitOptions.RemoveEmptyEntries);
                else
                    return new string[0];
            }
        }
        public int[] NotificationRecipientList { get; set; }
        public IEnumerable<RecipientListDTO> AvailableRecipientLists { get; set; }

        public DistributionSetRespondentAccessExpirationOption AccessExpiration { get; set; }
        public string AccessExpirationValue { get; set; }
    }
}
