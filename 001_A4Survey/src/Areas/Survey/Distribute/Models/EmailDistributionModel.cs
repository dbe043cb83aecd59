/*
 * Form model for creating or editing an email distribution. It covers recipients, sender, template
 * and body, schedules, a reminder, advanced options and a confirmation notification. The
 * constructor preloads the available recipient lists from DataContext.Current and sets defaults.
 * The address text fields are turned into arrays by the List properties, which all use the same
 * separators.
 */
using Evsano.API.Survey;
using Evsano.API.Enums;
using System;
using System.Collections.Generic;
using System.Web.Mvc;
using System.ComponentModel.DataAnnotations;
using Evsano.Data;
using Resources;

namespace A4Survey.Areas.Survey.Distribute.Models
{
    public class EmailDistributionModel
    {
        /// <summary>
        /// Runs for every instance, including the one model binding creates on a post. Each
        /// construction therefore queries the data layer for distribution lists, and
        /// DataContext.Current must be available. AdvancedOptions starts as a new, non-null object,
        /// and notification recipients default to None.
        /// </summary>
        public EmailDistributionModel()
        { 
            AdvancedOptions = new EmailDistributionAdvancedOptionsDTO();
            AvailableRecipientLists = DataContext.Current.Distribute.GetDistributionLists(ownerId: null);
            NotificationRecipientType = EmailInvitationRecipientType.None;
        }

        public IEnumerable<RecipientListDTO> AvailableRecipientLists { get; set; }

        public int? DistributionId { get; set; }

        [StringLength(50, ErrorMessageResourceType = typeof(ErrorMessages), ErrorMessageResourceName = "MaxLengthExceeded")]
        public string Name { get; set; }

        public string Description { get; set; }

        public bool Disabled { get; set; }

        public int SurveyId { get; set; }

        public string SurveyName { get; set; }

        public EmailInvitationRecipientType RecipientType { get; set; }

        public string EmailAddresses { get; set; }

        public string[] EmailAddressesList
        {
            get
            {
                if (!string.IsNullOrWhiteSpace(EmailAddresses))
                    return EmailAddresses.Split(new string[] { "\r\n", ";", ",", " " }, StringSplitOptions.RemoveEmptyEntries);
                else
                    return new string[0];
            }
        }

        public int[] RecipientList { get; set; }

        public string RespondentFilter { get; set; }

        /// <summary>
        /// AllowHtml exempts this property from ASP.NET request validation, so posted markup is
        /// accepted as it is.
        /// </summary>
        [AllowHtml]
        public string RespondentFilterSummary { get; set; }

        public int RespondentFilterCount { get; set; }

        public int? OutgoingMailConfigurationId { get; set; }

        public string OutgoingMailConfigurationName { get; set; }

        public bool SetOutgoingMailConfigurationAsSurveyDefault { get; set; }

        [Required(AllowEmptyStrings = false, ErrorMessageResourceType = typeof(ErrorMessages), ErrorMessageResourceName = "RequiredField")]
        public string SenderEmail { get; set; }

        [StringLength(50, ErrorMessageResourceType = typeof(ErrorMessages), ErrorMessageResourceName = "MaxLengthExceeded")]
        public string SenderName { get; set; }

        public bool CreateNewTemplate { get; set; }

        public string NewTemplateName { get; set; }

        public int? TemplateId { get; set; }

        public string TemplateName { get; set; }

        public string Subject { get; set; }

        /// <summary>
        /// Also exempt from request validation, so the HTML body can be posted with its markup.
        /// </summary>
        [AllowHtml]
        public string HtmlBody { get; set; }

        public string TextBody { get; set; }

        public InvitationSchedule Schedule { get; set; }

        public DateTime? ScheduleDate { get; set; }

        public InvitationSchedule ReminderSchedule { get; set; }

        public DateTime? ReminderScheduleDate { get; set; }

        public bool CreateReminder { get; set; }

        public EmailDistributionAdvancedOptionsDTO AdvancedOptions { get; set; }

        public bool CanReceiveEmails { get; set; }

        public bool SendConfirmation { get; set; }

        public EmailInvitationRecipientType NotificationRecipientType { get; set; }

        public string NotificationEmailAddresses { get; set; }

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

        public int? EmailNotificationId { get; set; }
    }
}
