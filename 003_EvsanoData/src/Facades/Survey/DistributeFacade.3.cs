/*
 * Copies email, SMS and pop-up distributions into another survey, looks up email distributions and
 * their reminder invitations, deletes distributions, and updates an email distribution's
 * recipients. Each copy method reads the source entity, rebuilds its recipients and options as
 * DTOs and passes them to this class's Create methods, then copies any attached email
 * notification. Deletion removes email invitations through a stored procedure and other
 * distributions through the unit of work, then writes a change-log entry. The update saves entity
 * changes first and only then calls CreateOrUpdateEmailInvitation with the status, audience count
 * and filter id it derived, so that order must be kept.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using Evsano.API.DTO.Distribution;
using Evsano.API.Enums;
using Evsano.API.Responses;
using Evsano.API.Survey;
using Evsano.Framework.Configuration;
using Evsano.Framework.Utilities;
using Evsano.Model.ClientDatabase;
using Evsano.Utilities;
using Evsano.Resources;

namespace Evsano.Data.Facades.Survey
{
    public partial class DistributeFacade : DataContextFacade
    {
        /// <summary>
        /// Rebuilds a source email distribution as a new one in the destination survey; passing
        /// reminderOfInvitationId turns the copy into an EmailReminder instead of a TaskInvitation,
        /// and a Create change-log entry is written, keyed by the new EmailInvitationId.
        /// </summary>
        private EmailDistribution CopyEmailDistribution(EmailDistribution source, int destinationSurveyId, int userId, TimeZoneInfo timeZone, int? reminderOfInvitationId = null)
        {
            var recipients = new EmailDistributionRecipientsDTO
            {
                RecipientType = (EmailInvitationRecipientType)source.RecipientType,
                EmailAddresses = source.Recipients.Select(x => x.Email).ToArray(),
                RecipientLists = source.RecipientLists.Select(x => x.Id).ToArray()
            };

            // The filter is fetched from the source survey, so a missing filter simply leaves the
            // copy without one.
            var respondentFilter = GetRespondentFilter(source.SurveyId, source.EmailInvitation.RespondentFilterId);
            if (respondentFilter != null)
            {
                // Clearing the Id and setting SurveyId to the destination makes the copied filter
                // carry no identity from the source survey's filter.
                respondentFilter.Id = 0;
                respondentFilter.SurveyId = destinationSurveyId;
                recipients.RespondentFilter = respondentFilter;
            }

            // Batch settings, conditional templates and reply-to options are copied one to one;
            // only the throughput flag and reply-to addresses are transformed.
            var advancedOptions = new EmailDistributionAdvancedOptionsDTO
            {
                BatchSize = source.EmailInvitation.BatchSize,
                BatchWaitingPeriod = source.EmailInvitation.WaitingPeriod,
                SendEmailsByBatch = source.EmailInvitation.DeliveryThroughput == DeliveryThroughput.ByNumber.ToString(),
                ConditionalTemplates = source.EmailInvitation.TemplateConditions.Select(x => new EmailConditionalTemplateDTO
                {
                    Position = x.Position,
                    Condition = x.Condition,
                    TemplateId = x.TemplateId
                }).ToList(),
                ReplyToAddresses = string.Join(",", source.EmailInvitation.VEM_InvitationReplyToEmail.Select(x => x.Email)),
                ReplyToHideAddresses = source.EmailInvitation.AnonymizeReplyAddresses,
                UseExclusionList = source.EmailInvitation.UseExclusionList,
                UseListUnsubscribeHeader = source.EmailInvitation.UseListUnsubscribeHeader
            };

            // The send date is worked out from the source schedule in the caller's time zone, and
            // the schedule itself is also passed on to the new distribution.
            var sendDate = FindDistributionSendDate(source.Distribution.Schedule, timeZone);
            var distributionType = reminderOfInvitationId == null ? DistributionType.TaskInvitation : DistributionType.EmailReminder;

            // DefaultTemplateId.Value requires the source invitation to have a default template; a
            // null value throws InvalidOperationException here.
            var destination = CreateEmailDistribution(destinationSurveyId, userId, source.Distribution.Name, source.Distribution.Description, recipients, source.EmailInvitation.FromEmailAddress,
                source.EmailInvitation.FromName, source.EmailInvitation.DefaultTemplateId.Value, distributionType, advancedOptions, sendDate, source.OutgoingMailConfigurationId,
                reminderOfInvitationId, source.Distribution.Schedule);

            // The notification is copied after creation because it must be linked to
            // destination.Id.
            if (source.Distribution.EmailNotificationId.HasValue)
                CopyEmailNotification(userId, destinationSurveyId, source.Distribution.EmailNotificationId.Value, destination.Id);

            DataContext.System.AppendChangeLogWithDescription(destinationSurveyId, ClientId, userId, ChangeLogEventType.Create, ChangeLogObjectType.Distribution, destination.EmailInvitationId,
                source.Distribution.Name, string.Format("##ChangeLog_EmailInvitationDistributionCreate:{0}##", source.Distribution.Name));

            return destination;
        }

        /// <summary>
        /// Copies an SMS distribution into the destination survey; recipients start as the source
        /// phone numbers with type ManualOrFile and switch to RespondentFilter only when the source
        /// has a filter id and that filter is found. No change-log entry is written here.
        /// </summary>
        private SMS_Distribution CopySMSDistribution(SMS_Distribution source, int destinationSurveyId, int userId, TimeZoneInfo timeZone)
        {
            var recipients = new SMSDistributionRecipientsDTO
            {
                RecipientType = SMSInvitationRecipientType.ManualOrFile,
                Numbers = source.Recipients.Select(x => x.Phone).ToArray()
            };

            if (source.RespondentFilterId != null)
            {
                var respondentFilter = GetRespondentFilter(source.SurveyId, source.RespondentFilterId.Value);
                if (respondentFilter != null)
                {
                    respondentFilter.SurveyId = destinationSurveyId;
                    // The phone numbers set above stay in the DTO; only the recipient type and
                    // filter change.
                    recipients.RecipientType = SMSInvitationRecipientType.RespondentFilter;
                    recipients.RespondentFilter = respondentFilter;
                }
            }

            var sendDate = FindDistributionSendDate(source.Distribution.Schedule, timeZone);
            // A null AccessExpiration is read as option value 0.
            var respondentAccessExpiration = (DistributionSetRespondentAccessExpirationOption)(source.AccessExpiration ?? 0);

            // The null-conditional chain yields null when there is no provider configuration
            // collection, which is replaced by an empty list below so the ref call always gets a
            // list.
            List<int> providerConfigIds = source?.Distributions_OutgoingSMSConfigurations?.Select(x => x.OutgoingConfigurationId).ToList();

            if (providerConfigIds == null)
                providerConfigIds = new();

            // The list is passed by ref, so this call can add to or replace the provider
            // configuration ids based on the source FromNumber before they are used.
            DataContext.Current.Distribute.GetSMSDistributionProviderConfigIds(source.FromNumber, ref providerConfigIds);

            var destination = CreateSMSDistribution(destinationSurveyId, userId, source.Distribution.Name, source.Distribution.Description, providerConfigIds,
                source.Message, source.Image, sendDate, recipients, true, source.BatchSize, source.WaitingPeriod, source.UseExclusionList, respondentAccessExpiration,
                source.AccessExpirationValue, source.Distribution.Schedule);

            if (source.Distribution.EmailNotificationId.HasValue)
                CopyEmailNotification(userId, destinationSurveyId, source.Distribution.EmailNotificationId.Value, destination.Id);

            return destination;
        }

        /// <summary>
        /// Copies a notification by reading the recipient emails of an existing one and creating a
        /// new notification for the given distribution; when no emails come back, an empty
        /// recipient sequence is passed and the notification is still created.
        /// </summary>
        public void CopyEmailNotification(int userId, int surveyId, int notificationId, int distributionId)
        {
            var notificationEmails = GetRecipientEmails(notificationId);
            var emails = notificationEmails?.Select(r => new Recipient { Email = r }) ?? Enumerable.Empty<Recipient>(); ;

            CreateEmailNotification(userId, surveyId, distributionId, emails, TaskApplication.TaskInvitation);
        }

        /// <summary>
        /// Only the name, pop-up type, frequency and the three texts are carried over; the
        /// description is not copied.
        /// </summary>
        private void CopyPopupDistribution(PopUpDistribution source, int destinationSurveyId, int userId)
        {
            CreatePopUpDistribution(destinationSurveyId, userId, source.Distribution.Name, (DistributionPopUpType)source.PopUpType, source.Frequency, source.Text, source.LinkText, source.CancelText);
        }

        /// <summary>
        /// Every type other than TaskInvitation maps to Reminder, e.g. EmailReminder gives Reminder
        /// and TaskInvitation gives Email.
        /// </summary>
        private EmailType GetEmailType(DistributionType distributionType)
        {
            return distributionType != DistributionType.TaskInvitation ? EmailType.Reminder : EmailType.Email;
        }

        #region Distribution

        public EmailDistribution GetEmailDistribution(int distributionId)
        {
            // Returns null when the id is unknown or belongs to a distribution that is not an
            // email distribution.
            return UnitOfWork.Distributions.OfType<EmailDistribution>().FirstOrDefault(i => i.Id == distributionId);
        }

        /// <summary>
        /// Get the email distribution that is a reminder of the given email distribution.
        /// </summary>
        /// <param name="distributionId">The id of the email distribution.</param>
        /// <returns>An email distribution or null if email invitation isn't a reminder of any email distribution.</returns>
        public EmailDistribution GetReminderOfEmailDistribution(int distributionId)
        {
            var distribution = GetEmailDistribution(distributionId);
            EmailDistribution reminderDistribution = null;
            // Matches any invitation whose ReminderOfInvitationId points at this one, without
            // checking InvitationType, and takes the first email distribution of that invitation.
            var reminder = UnitOfWork.EmailInvitations.FirstOrDefault(i => i.ReminderOfInvitationId == distribution.EmailInvitation.Id);
            if (reminder != null)
                reminderDistribution = reminder.EmailDistributions.FirstOrDefault();
            return reminderDistribution;
        }

        public EmailInvitation GetEmailInvitation(int invitationId)
        {
            return UnitOfWork.EmailInvitations.Where(emailInvite => emailInvite.Id == invitationId).FirstOrDefault();
        }

        /// <summary>
        /// Get the email invitation that is a reminder of the given email invitation.
        /// </summary>
        /// <param name="invitationId">The id of the email invitation.</param>
        /// <returns>An email invitation or null if email invitation isn't a reminder of any other email invitation.</returns>
        public EmailInvitation GetReminderOfInvitation(int invitationId)
        {
            // The enum name is read into a local before the query so it is compared as a string
            // against InvitationType; both conditions must hold and only the first match is
            // returned.
            var reminderString = EmailType.Reminder.ToString();
            return UnitOfWork.EmailInvitations.Where(reminder => reminder.ReminderOfInvitationId == invitationId
                && reminder.InvitationType == reminderString).FirstOrDefault();
        }

        public Evsano.API.Survey.EmailDistributionDTO GetEmailDistributionByInvitation(int invitationId)
        {
            // Projects only SurveyId and Id into the DTO; null when no email distribution uses the
            // invitation.
            return UnitOfWork.Distributions.OfType<EmailDistribution>().Where(d => d.EmailInvitationId == invitationId).Select(d => new Evsano.API.Survey.EmailDistributionDTO
            {
                SurveyId = d.SurveyId,
                Id = d.Id
            }).FirstOrDefault();
        }

        public int GetEmailDistributionId(int invitationId)
        {
            // Returns 0 when no email distribution uses the invitation.
            int result = 0;
            EmailDistribution distribution = UnitOfWork.Distributions.OfType<EmailDistribution>().FirstOrDefault(d => d.EmailInvitationId == invitationId);
            if (distribution != null)
                result = distribution.Id;
            return result;
        }

        /// <summary>
        /// Returns false when the id is unknown and true once deletion has run; email and SMS
        /// distributions that are Sending or Suspended throw ApplicationException before anything
        /// is removed.
        /// </summary>
        public bool DeleteDistribution(int distributionId, int userId)
        {
            var distribution = UnitOfWork.Distributions.FirstOrDefault(l => l.Id == distributionId);
            if (distribution != null)
            {
                if (distribution.DistributionType == DistributionType.TaskInvitation || distribution.DistributionType == DistributionType.SMS)
                {
                    if (distribution.Status == (byte)TaskStatus.Sending || distribution.Status == (byte)TaskStatus.Suspended)
                        throw new ApplicationException();
                }

                // Email invitation distributions are removed through the invitation's stored
                // procedure; every other type is removed from the unit of work and saved
                // immediately.
                if (distribution.DistributionType == DistributionType.TaskInvitation)
                {
                    EmailDistribution emailDistribution = UnitOfWork.Distributions.OfType<EmailDistribution>().FirstOrDefault(l => l.Id == distributionId);
                    if (emailDistribution != null)
                        DeleteEmailInvitation(emailDistribution.EmailInvitationId, userId);
                }
                else
                {
                    UnitOfWork.Distributions.Remove(distribution);
                    UnitOfWork.SaveChanges();
                }

                // An attached notification has its recipient emails deleted first and is then
                // removed through the same stored-procedure path as an invitation.
                if (distribution.EmailNotificationId != null)
                {
                    DeleteRecipientEmails(distribution.EmailNotificationId.Value);

                    DeleteEmailInvitation(distribution.EmailNotificationId.Value, userId);
                }

                // Reminders are deleted without a log entry; the object name maps TaskInvitation
                // to EmailInvitation and PopUp to WebsitePopup, while other types keep their enum
                // name, e.g. SMS gives "##ChangeLog_SMSDistributionDelete:{0}##".
                if (distribution.DistributionType != DistributionType.EmailReminder)
                {
                    string objectId = distribution.DistributionType.ToString();
                    if (distribution.DistributionType == DistributionType.TaskInvitation)
                        objectId = "EmailInvitation";
                    else if (distribution.DistributionType == DistributionType.PopUp)
                        objectId = "WebsitePopup";

                    string descriptionId = "##ChangeLog_" + objectId + "DistributionDelete:{0}##";
                    DataContext.System.AppendChangeLogWithDescription(distribution.SurveyId, ClientId, userId, ChangeLogEventType.Delete, ChangeLogObjectType.Distribution, distributionId, distribution.Name, string.Format(descriptionId, distribution.Name));
                }
            }
            return distribution != null;
        }

        /// <summary>
        /// Runs the delete procedure on a new client connection, then removes the invitation's
        /// tracking task; an exception from the procedure skips the tracking-task removal.
        /// </summary>
        private void DeleteEmailInvitation(int invitationId, int userId)
        {
            try
            {
                using (SqlConnection conn = DataContext.Config.CreateNewConnection(ClientId))
                {
                    using (SqlCommand cmd = new("VEM_sp_DeleteEmailInvitation", conn))
                    {
                        conn.Open();
                        cmd.CommandType = CommandType.StoredProcedure;
                        // Timeout comes from the SqlLongOperationTimeout setting, falling back to
                        // 15 * 60 = 900 seconds.
                        cmd.CommandTimeout = ConfigManager.ApplicationConfig.GetInt("SqlLongOperationTimeout", 15 * 60);
                        cmd.Parameters.AddWithValue("@iEmailInvitationId", invitationId);
                        cmd.ExecuteNonQuery();
                    }

                    DataContext.SystemTask.DeleteTrackingTask(invitationId, ClientId, TaskApplication.TaskInvitation);
                }
            }
            catch (SqlException ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Applies edited email distribution settings; nothing happens when the distribution is not
        /// found or has no email invitation.
        /// </summary>
        public void UpdateEmailDistribution(Evsano.API.DTO.Distribution.EmailDistributionDTO emailDistribution)
        {
            var distribution = UnitOfWork.Distributions.OfType<EmailDistribution>().FirstOrDefault(d => d.Id == emailDistribution.DistributionId);
            if (distribution != null && distribution.EmailInvitation != null)
            {
                // Both stay 0 unless a branch below sets them; the File and RecipientLists
                // branches never set filterId.
                var filterId = 0;
                var audience = 0;

                distribution.Name = emailDistribution.Name;
                distribution.Description = emailDistribution.Description;
                distribution.RecipientType = (byte)emailDistribution.Recipients.RecipientType;
                // The modification date is stored in the user's time zone when one is given,
                // otherwise in UTC.
                distribution.ModificationDate = emailDistribution.UserTimeZoneInfo != null
                    ? TimeZoneInfo.ConvertTimeFromUtc(DateTime.UtcNow, emailDistribution.UserTimeZoneInfo)
                    : DateTime.UtcNow;
                distribution.ModifiedBy = emailDistribution.UserId;
                // Status is reset from the request alone: Scheduled when a send date is given,
                // otherwise Draft.
                distribution.Status = (byte)(emailDistribution.SendDate != null
                    ? TaskStatus.Scheduled
                    : TaskStatus.Draft);

                distribution.OutgoingMailConfigurationId = emailDistribution.OutgoingMailConfigurationId;

                // File recipients are synced by email: invalid addresses are dropped first, then,
                // e.g., current {a, b} and new {b, c} add c and remove a.
                if (emailDistribution.Recipients.RecipientType == EmailInvitationRecipientType.File)
                {
                    var currentRecipients = distribution.Recipients.ToArray();
                    var newRecipients = emailDistribution.Recipients.EmailAddresses.Where(r => r.ValidateEmail()).Select(r => new Recipient { Email = r }).ToArray();
                    audience = newRecipients.Count();
                    var comparer = new PropertyComparer<Recipient>("Email");
                    var insert = newRecipients.Except(currentRecipients, comparer);
                    var removed = currentRecipients.Except(newRecipients, comparer);
                    foreach (var item in insert)
                        distribution.Recipients.Add(item);
                    foreach (var item in removed)
                    {
                        distribution.Recipients.Remove(item);
                        // Removed recipients are also deleted from the Recipients set, not only
                        // unlinked from the distribution.
                        UnitOfWork.Recipients.Remove(item);
                    }
                }
                else if (emailDistribution.Recipients.RecipientType == EmailInvitationRecipientType.RecipientLists)
                {
                    var currentRecipientLists = distribution.RecipientLists.ToArray();
                    // Lists are loaded by the requested ids; audience counts distinct recipient
                    // entities across them, and removed lists are only unlinked, not deleted.
                    var newRecipientLists = UnitOfWork.RecipientLists.Where(r => emailDistribution.Recipients.RecipientLists.Contains(r.Id)).ToArray();
                    audience = newRecipientLists.SelectMany(l => l.Recipients).Distinct().Count();
                    var insert = newRecipientLists.Except(currentRecipientLists);
                    var removed = currentRecipientLists.Except(newRecipientLists);
                    foreach (var item in insert)
                        distribution.RecipientLists.Add(item);
                    foreach (var item in removed)
                        distribution.RecipientLists.Remove(item);
                }
                else
                {
                    // An incoming filter with a positive id updates the existing filter, otherwise
                    // a new filter is created; FilterId is read again afterwards so a newly
                    // created filter's id is the one passed on.
                    var filter = Converters.RespondentFilterConverter.Convert(emailDistribution.Recipients.RespondentFilter);
                    filterId = filter.FilterId;

                    if (filterId > 0)
                        Context.Survey.UpdateRespondentFilter(filterId, filter);
                    else
                        Context.Survey.CreateRespondentFilter(filter);

                    filterId = filter.FilterId;
                    // Audience here is the number of survey respondents matching the filter.
                    audience = Context.Respondent[emailDistribution.SurveyId].GetRespondentCount(filter);
                }

                // Survey Change Log
                DataContext.System.AppendChangeLogWithDescription(emailDistribution.SurveyId, ClientId, emailDistribution.UserId, ChangeLogEventType.Update,
                    ChangeLogObjectType.Distribution, distribution.EmailInvitationId, emailDistribution.Name,
                    string.Format("##ChangeLog_EmailInvitationDistributionUpdate:{0}##", emailDistribution.Name));

                // Saving before CreateOrUpdateEmailInvitation makes the recipient changes persist
                // before the invitation is updated with the derived status, audience and filter
                // id.
                UnitOfWork.SaveChanges();

                CreateOrUpdateEmailInvitation(emailDistribution.SurveyId, emailDistribution.UserId, distribution.EmailInvitationId, emailDistribution.Name, emailDistribution.Description, (TaskStatus)distribution.Status,
                    emailDistribution.SenderEmail, emailDistribution.SenderName, emailDistribution.TemplateId, GetEmailType((DistributionType)distribution.Type),
                    emailDistribution.AdvancedOptions, emailDistribution.SendDate, null, audience, filterId, emailDistribution.UserTimeZoneInfo);
            }
        }
        #endregion
    }
}
