/*
 * Creates email distributions and the email invitations behind them, and reports delivery figures
 * for a distribution from its invitation history. The public DTO entry point passes its fields to
 * the private builder, which resolves recipients by type, creates the invitation through
 * CreateOrUpdateEmailInvitation and then saves the distribution linked to the new invitation id.
 * An invitation is always saved before any distribution that references it, because the
 * distribution needs the generated id. All persistence goes through the shared UnitOfWork, with
 * DataContext used for change logs, tracking tasks and distribution lookups, and ClientId used for
 * the client.
 */
using Evsano.API.DTO.Distribution;
using Evsano.API.Enums;
using Evsano.API.Survey;
using Evsano.Data.Converters;
using Evsano.Data.Respondent;
using Evsano.Framework.Utilities;
using Evsano.Model;
using Evsano.Model.ClientDatabase;
using Evsano.Utilities;
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using System.Text;
using ChangeLogEventType = Evsano.Model.ClientDatabase.ChangeLogEventType;
using ChangeLogObjectType = Evsano.Model.ClientDatabase.ChangeLogObjectType;

namespace Evsano.Data.Facades.Survey
{
	public partial class DistributeFacade : DataContextFacade
	{
		/// <summary>
		/// Returns the main invitation's id, not the distribution id. When CreateReminder is set, a
		/// second distribution of type Reminder is created from the same recipients, sender and
		/// template, linked to the main invitation.
		/// </summary>
		public int CreateEmailDistribution(Evsano.API.DTO.Distribution.EmailDistributionDTO emailDistribution)
		{
			// The main distribution has no reminder link (null reminderOfInvitationId) and carries
			// the caller's schedule and time zone.
			var distribution = CreateEmailDistribution(
				emailDistribution.SurveyId,
				emailDistribution.UserId,
				emailDistribution.Name,
				emailDistribution.Description,
				emailDistribution.Recipients,
				emailDistribution.SenderEmail,
				emailDistribution.SenderName,
				emailDistribution.TemplateId,
				DistributionType.Distribution,
				emailDistribution.AdvancedOptions,
				emailDistribution.SendDate,
				emailDistribution.OutgoingMailConfigurationId,
				default(int?),
				emailDistribution.Schedule,
				emailDistribution.UserTimeZoneInfo);

			// Create log activity
			DataContext.System.AppendChangeLogWithDescription(emailDistribution.SurveyId, ClientId, emailDistribution.UserId, ChangeLogEventType.Create, ChangeLogObjectType.DistributionEmailInvitation, distribution.EmailInvitationId, emailDistribution.Name, $"##ChangeLog_EmailInvitationDistributionCreate:{emailDistribution.Name}##");

			// Check if it is necessary to create a reminder
			if (emailDistribution.CreateReminder)
			{
				// The reminder uses ReminderName and ReminderDate, but no schedule or time zone is
				// passed, so its dates stay UTC. Its result is discarded and no change-log entry
				// is written for it.
				CreateEmailDistribution(
					emailDistribution.SurveyId,
					emailDistribution.UserId,
					emailDistribution.ReminderName,
					emailDistribution.Description,
					emailDistribution.Recipients,
					emailDistribution.SenderEmail,
					emailDistribution.SenderName,
					emailDistribution.TemplateId,
					DistributionType.Reminder,
					emailDistribution.AdvancedOptions,
					emailDistribution.ReminderDate,
					emailDistribution.OutgoingMailConfigurationId,
					distribution.EmailInvitationId);
			}

			return distribution.EmailInvitationId;
		}

		/// <summary>
		/// Takes an already built EmailInvitation and wraps it in a Distribution-type distribution.
		/// The recipient type defaults to RespondentFilter and becomes EmailAddress only when the
		/// address string yields valid entries.
		/// </summary>
		public int CreateEmailInvitation(EmailInvitation invitation, int sourceDistributionId, string recipientEmailAddresses, string schedule = null, TimeZoneInfo userTimeZoneInfo = null)
		{
			UnitOfWork.EmailInvitations.Add(invitation);
			// Saving first gives invitation.Id a value, which the distribution's EmailInvitationId
			// needs below.
			UnitOfWork.SaveChanges();

			//Create Distribution
			var distribution = new EmailDistribution
			{
				Name = InputSanitizer.SanitizeRequestInput(invitation.Name),
				Description = InputSanitizer.SanitizeRequestInput(invitation.Description),
				Type = (byte)DistributionType.Distribution,
				Status = (byte)TaskStatus.Scheduled,
				SurveyId = invitation.ProjectId,
				CreatedBy = invitation.CreatedBy,
				CreationDate = userTimeZoneInfo != null ? TimeZoneInfo.ConvertTimeFromUtc(DateTime.UtcNow, userTimeZoneInfo) : DateTime.UtcNow,
				ModifiedBy = invitation.CreatedBy,
				ModificationDate = userTimeZoneInfo != null ? TimeZoneInfo.ConvertTimeFromUtc(DateTime.UtcNow, userTimeZoneInfo) : DateTime.UtcNow,
				InvitationRecipientType = EmailInvitationRecipientType.RespondentFilter,
				EmailInvitationId = invitation.Id,
				Schedule = schedule,
			};

			var addresses = new List<string>();

			if (!string.IsNullOrEmpty(recipientEmailAddresses))
			{
				addresses = recipientEmailAddresses.Split(';').Where(r => Validator.ValidateEmail(r)).ToList();
			}

			// If no address survives validation, Recipients stays unset and the type stays
			// RespondentFilter.
			if (addresses.Any())
			{
				distribution.Recipients = addresses.Select(r => new Recipient { Email = r }).ToArray();

				distribution.InvitationRecipientType = EmailInvitationRecipientType.EmailAddress;
			}

			UnitOfWork.Distributions.Add(distribution);
			// The distribution is saved here so that distribution.Id exists for
			// CopyEmailNotification.
			UnitOfWork.SaveChanges();

			//Create response form email notification
			// Is there a source distribution to copy response form email notification from?
			if (sourceDistributionId > 0)
			{
				// A non-positive sourceDistributionId skips the copy entirely, and so does a
				// lookup that returns null.
				var sourceDistribution = DataContext.Current.Distribute.GetDistribution(sourceDistributionId);
				if (sourceDistribution != null)
				{
					// Does the source distribution have a response form email notification to copy?
					if (sourceDistribution.EmailNotificationId.HasValue)
					{
						// Copy the response form email notification
						if (distribution.CreatedBy != null)
						{
							// The notification is copied only when the distribution has a creator.
							// That creator is passed as the acting user.
							CopyEmailNotification(distribution.CreatedBy.Value, distribution.SurveyId, (int)sourceDistribution.EmailNotificationId, distribution.Id);
						}
					}
				}
			}

			// This only reaches the database when the invitation's EmailClientId is greater than
			// zero; see CreateEmailInvitationConfiguration.
			CreateEmailInvitationConfiguration(invitation.ProjectId, invitation.EmailClientId, invitation.Id, invitation.Name, invitation.FromName);

			// Create System_Tasks record - In order to create the url for this invitation
			DataContext.SystemTask.CreateTrackingTask(invitation.Id, ClientId, ScheduleType.Permanent, invitation.SendDateTime, TaskStatus.Scheduled, TaskApplication.VexEmailer);

			return invitation.Id;
		}

		/// <summary>
		/// The status is Scheduled when sendDate has a value and StandBy otherwise. The same status
		/// is handed to the invitation and its tracking task. The recipient count computed in the
		/// switch becomes the invitation's RespondentFilterCount.
		/// </summary>
		private EmailDistribution CreateEmailDistribution(int surveyId, int userId, string name, string description, EmailDistributionRecipientsDTO recipients, string senderEmail, string senderName, int templateId, DistributionType distributionType, EmailDistributionAdvancedOptionsDTO advancedOptions, DateTime? sendDate, int? outgoingMailConfigurationId, int? reminderOfInvitationId = default(int?), string schedule = null, TimeZoneInfo userTimeZoneInfo = null)
		{
			// Both values stay 0 for the address and list branches, so those invitations store
			// RespondentFilterId 0.
			var respondentFilterId = 0;
			var recipientCount = 0;

			var distribution =
				new EmailDistribution
				{
					Name = InputSanitizer.SanitizeRequestInput(name),
					Description = InputSanitizer.SanitizeRequestInput(description),
					Type = (byte)distributionType,
					Status = (byte)(sendDate.HasValue ? TaskStatus.Scheduled : TaskStatus.StandBy),
					SurveyId = surveyId,
					CreatedBy = userId,
					CreationDate = userTimeZoneInfo != null ? TimeZoneInfo.ConvertTimeFromUtc(DateTime.UtcNow, userTimeZoneInfo) : DateTime.UtcNow,
					ModifiedBy = userId,
					ModificationDate = userTimeZoneInfo != null ? TimeZoneInfo.ConvertTimeFromUtc(DateTime.UtcNow, userTimeZoneInfo) : DateTime.UtcNow,
					InvitationRecipientType = recipients.RecipientType,
					Schedule = schedule,
					OutgoingMailConfigurationId = outgoingMailConfigurationId
				};

			// The default branch covers RespondentFilter and any other recipient type not listed.
			switch (recipients.RecipientType)
			{
				case EmailInvitationRecipientType.EmailAddress:
					// Invalid addresses are dropped silently, so the count covers only valid ones.
					// Duplicates are not removed, so the same address given twice counts as 2.
					var emailAddresses = recipients.EmailAddresses.Where(r => Validator.ValidateEmail(r)).ToArray();

					distribution.Recipients = emailAddresses.Select(r => new Recipient { Email = r }).ToArray();

					recipientCount = emailAddresses.Count();
					break;

				case EmailInvitationRecipientType.CustomList:
					// Loads only the lists whose ids appear in the DTO. Unknown ids simply match
					// nothing.
					var recipientLists = UnitOfWork.RecipientLists.Where(r => recipients.RecipientLists.Contains(r.Id)).ToArray();

					// Recipients from every selected list are merged and passed through Distinct
					// before counting. An entry that Distinct treats as equal across two lists
					// therefore counts once.
					recipientCount = recipientLists.SelectMany(l => l.Recipients).Distinct().Count();

					distribution.RecipientLists = recipientLists;
					break;

				default:
					// Without a filter in the DTO, a new RespondentFilter is built for this client
					// and survey. FilterId is read after CreateRespondentFilter, which persists
					// the filter.
					var respondentFilter = recipients.RespondentFilter != null ? RespondentFilterConverter.Convert(recipients.RespondentFilter) : new RespondentFilter(ClientId, surveyId);
					Context.Survey.CreateRespondentFilter(respondentFilter);
					respondentFilterId = respondentFilter.FilterId;
					recipientCount = Context.Respondent[surveyId].GetRespondentCount(respondentFilter, true, false);
					break;
			}

			// Passing invitationId 0 forces the create path. No time zone is passed, so the
			// invitation's dates are UTC even when the distribution's dates are local.
			var emailInvitationId = CreateOrUpdateEmailInvitation(surveyId, userId, 0, name, description, (TaskStatus)distribution.Status,
				senderEmail, senderName, templateId, GetEmailType(distributionType), advancedOptions, sendDate, reminderOfInvitationId,
				recipientCount, respondentFilterId);

			// The distribution is added only after the invitation exists, so its foreign key is
			// set before the save.
			distribution.EmailInvitationId = emailInvitationId;

			UnitOfWork.Distributions.Add(distribution);
			UnitOfWork.SaveChanges();

			return distribution;
		}

		/// <summary>
		/// Updates the invitation when invitationId is positive and found, and otherwise builds a
		/// new one. It then overwrites the shared fields, applies any advanced options and saves.
		/// Finally it creates configuration and a tracking task for new invitations, or updates the
		/// tracking task for existing ones.
		/// </summary>
		private int CreateOrUpdateEmailInvitation(int surveyId, int userId, int invitationId, string name,
			string description, TaskStatus status, string senderEmail, string senderName, int templateId, EmailType type,
			EmailDistributionAdvancedOptionsDTO advancedOptions, DateTime? sendDate, int? reminderOfInvitationId,
			int respondentFilterCount = 0, int respondentFilterId = 0, TimeZoneInfo userTimeZoneInfo = null)
		{
			EmailInvitation invitation = null;

			if (invitationId > 0)
			{
				invitation = UnitOfWork.EmailInvitations.FirstOrDefault(i => i.Id == invitationId);
			}

			if (invitation == null)
			{
				// These fields are set only on creation. ReminderOfInvitationId becomes 0 for
				// non-reminders, and UseExclusionList starts true but can be overridden by
				// advanced options below.
				invitation = new EmailInvitation
				{
					ProjectId = surveyId,
					InvitationType = type.ToString(),
					CreatedBy = userId,
					CreationDate = userTimeZoneInfo != null ? TimeZoneInfo.ConvertTimeFromUtc(DateTime.UtcNow, userTimeZoneInfo) : DateTime.UtcNow,
					ReminderOfInvitationId = reminderOfInvitationId ?? 0,
					UseExclusionList = true
				};

				UnitOfWork.EmailInvitations.Add(invitation);
			}

			invitation.Name = InputSanitizer.SanitizeRequestInput(name);
			invitation.Description = InputSanitizer.SanitizeRequestInput(description);
			invitation.Status = status.ToString();
			invitation.FromEmailAddress = senderEmail;
			// A null sender name is stored as an empty string.
			invitation.FromName = senderName ?? string.Empty;
			invitation.DefaultTemplateId = templateId;
			invitation.DefaultTemplateName = GetEmailTemplateName(templateId);
			invitation.SendDateTime = sendDate;
			invitation.RespondentFilterCount = respondentFilterCount;
			invitation.RespondentFilterId = respondentFilterId;
			invitation.ModifiedBy = userId;
			invitation.ModificationDate = userTimeZoneInfo != null ? TimeZoneInfo.ConvertTimeFromUtc(DateTime.UtcNow, userTimeZoneInfo) : DateTime.UtcNow;
			// EmailClientId is reset to 0 on every call. Throughput starts at All and changes to
			// Batch only below.
			invitation.EmailClientId = 0;
			invitation.DeliveryThroughput = DeliveryThroughput.All.ToString();

			// With null advanced options, the reply-to addresses, batch settings, template
			// conditions, exclusion flag and expiration all keep their current or default values.
			if (advancedOptions != null)
			{
				UpdateInvitationReplyToEmails(invitation, advancedOptions.ReplyToAddressesList);

				invitation.AnonymizeReplyAddresses = advancedOptions.ReplyToHideAddresses;

				// When batching is off, BatchSize and WaitingPeriod are left as they were, while
				// throughput is All.
				if (advancedOptions.SendEmailsByBatch)
				{
					invitation.DeliveryThroughput = DeliveryThroughput.Batch.ToString();
					invitation.BatchSize = advancedOptions.BatchSize;
					invitation.WaitingPeriod = advancedOptions.BatchWaitingPeriod;
				}

				// Template conditions
				// First delete all current template conditions
				if (advancedOptions.ConditionalTemplates != null)
				{
					// A null ConditionalTemplates leaves the existing conditions untouched, while
					// an empty list removes them all. ToArray takes a snapshot so removals don't
					// disturb the enumeration.
					foreach (var templateCondition in invitation.TemplateConditions.ToArray())
					{
						UnitOfWork.InvitationTemplateConditions.Remove(templateCondition);
					}
					foreach (var templateCondition in advancedOptions.ConditionalTemplates)
					{
						var condition = new InvitationTemplateCondition
						{
							Position = templateCondition.Position,
							TemplateId = templateCondition.TemplateId,
							Condition = templateCondition.Condition
						};
						// Added through the navigation collection, so the new condition is tied to
						// this invitation when changes are saved.
						invitation.TemplateConditions.Add(condition);
					}
				}

				invitation.UseExclusionList = advancedOptions.UseExclusionList;

				invitation.UseListUnsubscribeHeader = advancedOptions.UseListUnsubscribeHeader;

				invitation.AccessExpiration = (byte)advancedOptions.AccessExpiration;
				// The Never option always stores an empty value, whatever the DTO holds.
				invitation.AccessExpirationValue = advancedOptions.AccessExpiration == DistributionSetRespondentAccessExpirationOption.Never ? string.Empty : advancedOptions.AccessExpirationValue;
			}

			// Saving before the tracking calls gives a new invitation its Id.
			UnitOfWork.SaveChanges();

			// Configuration and tracking-task creation happen only on the create path. Updates
			// just push the new status and send time to the existing task.
			if (invitationId == 0)
			{
				CreateEmailInvitationConfiguration(invitation.ProjectId, invitation.EmailClientId, invitation.Id, invitation.Name, invitation.FromName);
				// Create System_Tasks record - In order to create the url for this invitation
				DataContext.SystemTask.CreateTrackingTask(invitation.Id, ClientId, ScheduleType.Permanent, invitation.SendDateTime, status, TaskApplication.VexEmailer);
			}
			else
			{
				DataContext.SystemTask.UpdateTrackingTask(invitation.Id, ClientId, TaskApplication.VexEmailer, status, invitation.SendDateTime, null);
			}

			return invitation.Id;
		}

		/// <summary>
		/// Synchronises the reply-to set with exact string comparison, then saves. For example,
		/// current {a, b} and new {b, c} removes a and adds c. A null or empty list removes every
		/// entry.
		/// </summary>
		private void UpdateInvitationReplyToEmails(EmailInvitation invitation, IEnumerable<string> replyToEmails)
		{
			// Iterates a snapshot so that Remove cannot alter the collection being looped over.
			var current = invitation.VEM_InvitationReplyToEmail.ToArray();
			for (int i = 0; i < current.Length; i++)
			{
				var replyToEmail = current[i];
				if (replyToEmails == null || replyToEmails.Count() == 0 || !replyToEmails.Any(x => x == replyToEmail.Email))
				{
					UnitOfWork.EmailInvitationReplyToEmails.Remove(replyToEmail);
				}
			}
			if (replyToEmails != null)
			{
				foreach (string email in replyToEmails)
				{
					if (!invitation.VEM_InvitationReplyToEmail.Any(x => x.Email == email))
					{
						invitation.VEM_InvitationReplyToEmail.Add(new EmailInvitationReplyToEmail { Email = email });
					}
				}
			}

			UnitOfWork.SaveChanges();
		}

		/// <summary>
		/// Only adds addresses, never removing stored ones. The input is de-duplicated ignoring
		/// case, then addresses already stored for the invitation are excluded, and blank entries
		/// are skipped.
		/// </summary>
		private void UpdateInvitationRecipients(int invitationId, IEnumerable<string> recipients)
		{
			// get any existing email addresses
			var current = UnitOfWork.EmailRecipients.Where(r => r.InvitationId == invitationId).Select(r => r.Email).ToArray();

			// add any new email addresses
			var add = recipients.Distinct(StringComparer.InvariantCultureIgnoreCase).Except(current);
			foreach (var email in add)
			{
				if (!string.IsNullOrWhiteSpace(email))
				{
					UnitOfWork.EmailRecipients.Add(new EmailRecipient { InvitationId = invitationId, Email = email });
				}
			}

			UnitOfWork.SaveChanges();
		}

		/// <summary>
		/// Runs only for a positive emailClientId. It calls the stored procedure on its own new
		/// connection, outside the UnitOfWork, and discards the scalar result.
		/// </summary>
		private void CreateEmailInvitationConfiguration(int surveyId, int? emailClientId, int emailInvitationId, string name, string fromName)
		{
			// Create link between the client's A4Panel and the emailClient
			if (emailClientId > 0)
			{
				using (SqlConnection connection = DataContext.Config.CreateNewConnection(DataContext.Config.EvsanoDBConnectionString))
				{
					connection.Open();

					using (SqlCommand command = new SqlCommand("VEM_sp_CreateEmailInvitationMailConfiguration", connection))
					{
						command.CommandType = System.Data.CommandType.StoredProcedure;
						command.Parameters.AddWithValue("@iClientId", ClientId);
						command.Parameters.AddWithValue("@iEmailClientId", !emailClientId.HasValue || emailClientId == -1 ? (object)DBNull.Value : emailClientId.Value);
						command.Parameters.AddWithValue("@iProjectId", surveyId);
						command.Parameters.AddWithValue("@iEmailInvitationId", emailInvitationId);
						command.Parameters.AddWithValue("@nvcInvitationName", fromName);
						command.ExecuteScalar();
					}
				}
			}
		}

		/// <summary>
		/// Builds status figures from the invitation's history rows. Recipients is the stored
		/// RespondentFilterCount (0 when null).
		/// </summary>
		public Evsano.API.Survey.EmailDistributionDTO GetEmailDistributionStatus(int distributionId)
		{
			var distribution = UnitOfWork.Distributions.OfType<EmailDistribution>().Where(d => d.Id == distributionId).FirstOrDefault();

			var invitationHistory = distribution.EmailInvitation.VEM_InvitationHistory.ToList();

			// Sent, Started and Completed rows are excluded here, and only each respondent's
			// latest remaining event is kept. For example, a respondent with Delivered and then a
			// later Bounced row counts only as Bounced.
			var invitationHistoryByRecipient = invitationHistory.Where(i => !new[] { "Sent", "Started", "Completed" }.Any(x => x.Equals(i.Status, StringComparison.OrdinalIgnoreCase))).OrderByDescending(i => i.TimeStampGMT).GroupBy(i => i.RespondentId).Select(i => i.FirstOrDefault()).ToList();

			// Sent counts distinct respondents with any history row. Started and Completed count
			// raw rows, so repeated rows for one respondent are counted more than once.
			var status = new Evsano.API.Survey.EmailDistributionDTO
			{
				Id = distribution.Id,
				InvitationId = distribution.EmailInvitationId,
				Name = distribution.Name,
				SendDate = distribution.EmailInvitation.SendDateTime,
				Status = distribution.Status,
				StatusMessage = distribution.EmailInvitation.StatusMessage,
				Recipients = distribution.EmailInvitation.RespondentFilterCount ?? 0,
				Sent = invitationHistory.Select(i => i.RespondentId).Distinct().Count(),
				Delivered = invitationHistoryByRecipient.Count(i => new[] { "Delivered", "Clicked", "Opened" }.Any(x => x.Equals(i.Status, StringComparison.OrdinalIgnoreCase))),
				Bounced = invitationHistoryByRecipient.Count(i => new[] { "Bounced", "Dropped", "Blocked", "Unsubscribed", "SPAM" }.Any(x => x.Equals(i.Status, StringComparison.OrdinalIgnoreCase))),
				Started = invitationHistory.Count(i => i.Status.Equals("Started", StringComparison.OrdinalIgnoreCase)),
				Completed = invitationHistory.Count(i => i.Status.Equals("Completed", StringComparison.OrdinalIgnoreCase))
			};

			return status;
		}
	}
}
