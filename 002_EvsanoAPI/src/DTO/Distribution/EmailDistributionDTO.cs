/*
 * Describes an email distribution for a survey: sender, template, recipients and advanced options,
 * optional send and reminder dates, a schedule string and the user's time zone. DistributionId,
 * OutgoingMailConfigurationId and both dates are nullable, so each may be absent; CreateReminder
 * is a flag held apart from ReminderDate.
 */
using Evsano.API.Survey;
using System;

namespace Evsano.API.DTO.Distribution
{
	public class EmailDistributionDTO
	{
		public int SurveyId { get; set; }

		public int UserId { get; set; }

		public int? DistributionId { get; set; }

		public string Name { get; set; }

		public string Description { get; set; }

		public EmailDistributionRecipientsDTO Recipients { get; set; }

		public string SenderEmail { get; set; }

		public string SenderName { get; set; }

		public int TemplateId { get; set; }

		public EmailDistributionAdvancedOptionsDTO AdvancedOptions { get; set; }

		public DateTime? SendDate { get; set; }

		public bool CreateReminder { get; set; }

		public string ReminderName { get; set; }

		public DateTime? ReminderDate { get; set; }

		public string Schedule { get; set; }

		public TimeZoneInfo UserTimeZoneInfo { get; set; }

		public int? OutgoingMailConfigurationId { get; set; }
	}
}
