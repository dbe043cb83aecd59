/*
 * Manages email and SMS distributions for one client. It reads paged respondent lists through a
 * stored procedure, keeps each outgoing mail configuration's sender addresses in step with a
 * supplied list, and moves distributions and email invitations between task states. It also
 * maintains recipient address lists. Most methods load entities from UnitOfWork, change them, call
 * SaveChanges and then call DataContext.SystemTask.UpdateTrackingTask so the tracking task matches
 * the stored status. Status is kept twice: as a byte on the distribution and as the enum name
 * string on its EmailInvitation, so status changes usually write both. CreateSenderEmailAddress
 * stages its insert without saving, so a later SaveChanges on the same UnitOfWork is needed.
 */
using Evsano.API.DTO;
using Evsano.API.Enums;
using Evsano.API.Survey;
using Evsano.Data.DataGrid;
using Evsano.Model.EvsanoDatabase;
using Evsano.Model.ClientDatabase;
using Torrira.Diagnostic;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.Entity;
using System.Data.SqlClient;
using System.Linq;

namespace Evsano.Data.Facades.Survey
{
    public partial class DistributeFacade : DataContextFacade
    {
        #region EmailDistributions

        public DataTableResultDTO<DistributionRespondentDTO> GetEmailDistributionRespondents(DataTableParamsDTO tableParams, int surveyId, int distributionId)
        {
            DataTableResultDTO<DistributionRespondentDTO> result = new DataTableResultDTO<DistributionRespondentDTO>();
            result.Echo = tableParams.Echo;
            // When searching is off, an empty string is sent rather than the stored search text,
            // so the procedure receives no filter.
            string search = tableParams.IsSearch ? tableParams.Search : string.Empty;
            string status = tableParams.GetQuickFilterParam<string>("status");

            var unitOfWork = EFDataManager.Current.GetClientModel(this.ClientId);
            using (var conn = new SqlConnection(Evsano.Data.DataContext.Config.GetClientDBConnectionString(ClientId, AcuityDbTypes.A4S)))
            {
                using (SqlCommand cmd = new SqlCommand("A4S_sp_GetEmailDistributionRespondents", conn))
                {
                    cmd.CommandType = CommandType.StoredProcedure;
                    cmd.Parameters.AddWithValue("surveyId", surveyId);
                    cmd.Parameters.AddWithValue("distributionId", distributionId);
                    cmd.Parameters.AddWithValue("search", search);
                    // Sort order and the start/end row window come from the grid parameters, so
                    // sorting and paging happen in SQL and only one page of rows comes back.
                    cmd.Parameters.AddWithValue("sort", tableParams.GetSqlSort());
                    cmd.Parameters.AddWithValue("startIndex", tableParams.GetSqlIndexStart());
                    cmd.Parameters.AddWithValue("endIndex", tableParams.GetSqlIndexEnd());
                    cmd.Parameters.AddWithValue("invitationStatus", status);

                    // The connection is opened before the command is handed to DataTableHelper,
                    // which runs it against this open connection.
                    conn.Open();

                    result = DataTableHelper.ExecuteSQLQuery<DistributionRespondentDTO>(unitOfWork, cmd, tableParams);
                }
            }

            return result;
        }

        public System.Collections.IEnumerable GetSenderEmailAddressesForAutoComplete(int? outgoingMailConfigId = null)
        {
            // Trim makes whitespace-only addresses count as blank, so they are left out along with
            // empty ones.
            var query = UnitOfWork.EmailSenderAddresses.Where(x => x.Email.Trim() != "");

            // With no configuration id, addresses from every configuration are returned.
            if (outgoingMailConfigId.HasValue)
                query = query.Where(x => x.OutgoingMailConfigurationId == outgoingMailConfigId);

            // Each address becomes a Value/Label pair with both set to the email, sorted by email;
            // ToArray runs the query before returning.
            return query.OrderBy(x => x.Email).Select(x => new { Value = x.Email, Label = x.Email }).ToArray();
        }

        public IEnumerable<EmailSenderAddress> GetSenderEmailAddresses(int? outgoingMailConfigurationId)
        {
            // The query is returned unexecuted; callers that enumerate it twice query the database
            // twice.
            return UnitOfWork.EmailSenderAddresses.Where(x => x.OutgoingMailConfigurationId == outgoingMailConfigurationId);
        }

        public void CreateSenderEmailAddress(int? outgoingMailConfigurationId, string email)
        {
            // The result is typed as IEnumerable, so the Any below loads this configuration's
            // addresses and compares them in memory with exact, case-sensitive string equality.
            var senderEmails = this.GetSenderEmailAddresses(outgoingMailConfigurationId);
            if (!senderEmails.Any(x => x.Email == email))
            {
                // Only staged on the UnitOfWork; nothing is written until the caller saves.
                UnitOfWork.EmailSenderAddresses.Add(new EmailSenderAddress() { Email = email, OutgoingMailConfigurationId = outgoingMailConfigurationId });
            }
        }

        public void SaveSenderEmailAddresses(int outgoingMailConfigurationId, IEnumerable<string> emails)
        {
            var senderEmails = this.GetSenderEmailAddresses(outgoingMailConfigurationId);
            // Together these lines compute a set difference. Example: stored {a, b} and incoming
            // {b, c} remove a and add c. Except also drops duplicates from the incoming list.
            var emailsToRemove = senderEmails.Where(x => !emails.Contains(x.Email)); // remove current emails that are not in emails collection
            var emailsToSave = emails.Except(senderEmails.Select(x => x.Email)); // save new emails that are not in current emails

            foreach (var emailRecord in emailsToRemove)
                UnitOfWork.EmailSenderAddresses.Remove(emailRecord);

            foreach (var email in emailsToSave)
                UnitOfWork.EmailSenderAddresses.Add(new EmailSenderAddress() { Email = email, OutgoingMailConfigurationId = outgoingMailConfigurationId });

            // One SaveChanges commits the removals and additions together.
            UnitOfWork.SaveChanges();
        }

        public void DeleteSenderEmailAddress(string address, int? outgoingMailConfigId = null)
        {
            // Without a configuration id, this matches the address in any configuration, and only
            // the first match is removed.
            var query = UnitOfWork.EmailSenderAddresses.Where(x => x.Email == address);
            if (outgoingMailConfigId.HasValue)
                query = query.Where(x => x.OutgoingMailConfigurationId == outgoingMailConfigId);
            var emailSenderAddress = query.FirstOrDefault();

            if (emailSenderAddress != null)
            {
                UnitOfWork.EmailSenderAddresses.Remove(emailSenderAddress);
                UnitOfWork.SaveChanges();
            }
        }

        public void UpdateDistributionStatus(int userId, int distributionId, TaskStatus status, DateTime? scheduleDate = null, ScheduleType? scheduleType = null, string schedule = null)
        {
            // A missing distribution id is silently ignored.
            var distribution = UnitOfWork.Distributions.FirstOrDefault(x => x.Id == distributionId);
            if (distribution != null)
            {
                // This blocks only one case: a request for Pending when the stored status is
                // Running, so a send in progress is not reset. Any other pair is applied,
                // including Running to Running.
                if (status != TaskStatus.Pending || distribution.Status != (int)TaskStatus.Running)
                {
                    // The change-log entry is written before the status changes, so it records the
                    // old and new status names, e.g. "Pending;Running".
                    DataContext.System.AppendChangeLogWithDescription(distribution.SurveyId, this.ClientId, userId, ChangeLogEventType.Update, ChangeLogObjectType.EmailInvitation, distributionId, distribution.Name, "##ChangeLog_EmailInvitationDistributionStatusUpdate:" + distribution.Name + ";" + ((TaskStatus)distribution.Status).ToString() + ";" + (status).ToString() + "##");

                    // ModifiedBy is set only when a schedule string is given and the user id is
                    // positive; a status-only change keeps the previous modifier.
                    if (schedule != null)
                    {
                        distribution.Schedule = schedule;
                        if (userId > 0)
                            distribution.ModifiedBy = userId;
                    }

                    distribution.Status = (byte)status;
                    distribution.ModificationDate = DateTime.UtcNow;

                    // Only EmailDistribution and SMS_Distribution get invitation, send-date and
                    // tracking updates; any other subtype only has its byte status and
                    // modification date saved.
                    var hasEmailInvitation = distribution is Evsano.Model.ClientDatabase.EmailDistribution;
                    if (hasEmailInvitation)
                        ((Evsano.Model.ClientDatabase.EmailDistribution)distribution).EmailInvitation.Status = status.ToString();

                    if (scheduleDate.HasValue)
                    {
                        // Both Local and Unspecified kinds are converted, so a caller passing a
                        // UTC value must set Kind to Utc or it will be shifted.
                        if (scheduleDate.Value.Kind != DateTimeKind.Utc)
                            scheduleDate = scheduleDate.Value.DstSafeConvertTimeToUtc();

                        if (hasEmailInvitation)
                            ((Evsano.Model.ClientDatabase.EmailDistribution)distribution).EmailInvitation.SendDateTime = scheduleDate;
                        else if (distribution is SMS_Distribution)
                            ((SMS_Distribution)distribution).SendDate = scheduleDate;
                    }

                    // Saved before the tracking task is updated, so the tracking record does not
                    // run ahead of the stored status.
                    UnitOfWork.SaveChanges();

                    if (hasEmailInvitation)
                    {
                        // Email tracking is keyed by the invitation id, whereas SMS tracking below
                        // uses the distribution id.
                        DataContext.SystemTask.UpdateTrackingTask(((Evsano.Model.ClientDatabase.EmailDistribution)distribution).EmailInvitationId, ClientId, TaskApplication.EmailInvitation, status, scheduleDate, scheduleType);
                    }
                    else if (distribution is SMS_Distribution)
                    {
                        DataContext.SystemTask.UpdateTrackingTask(distribution.Id, ClientId, TaskApplication.SMSDistribution, status, scheduleDate, scheduleType);
                    }
                }
            }
        }

        public void UpdateDistributionEmailNotificationId(int distributionId, int? emailNotificationId)
        {
            var distribution = UnitOfWork.Distributions.FirstOrDefault(x => x.Id == distributionId);
            if (distribution != null)
            {
                // Old notification data is deleted only when the notification is cleared; swapping
                // one id for another leaves the previous invitation and its recipients in place.
                if (distribution.EmailNotificationId.HasValue && !emailNotificationId.HasValue)
                {
                    // remove old notification
                    DeleteRecipientEmails(distribution.EmailNotificationId.Value);
                    DeleteEmailInvitation(distribution.EmailNotificationId.Value);
                }

                distribution.EmailNotificationId = emailNotificationId;

                UnitOfWork.SaveChanges();
            }
        }

        public void UpdateEmailInvitationStatus(int invitationId, TaskStatus status, string message = null, bool? tested = null)
        {
            try
            {
                var invitation = GetEmailInvitation(invitationId);
                if (invitation != null)
                {
                    // Going from Running to Pending throws here. The exception is caught below and
                    // logged, so nothing is saved and the caller sees no error.
                    if (status == TaskStatus.Pending)
                    {
                        if (invitation.Status.Equals(TaskStatus.Running.ToString()))
                            throw new OptimisticConcurrencyException(string.Format("Trying to update running task to pending emailInvitationId {0}, clientId {1}", invitationId, ClientId));
                    }

                    // The invitation stores the enum name, e.g. "Completed", while the
                    // distribution below stores the numeric byte.
                    invitation.Status = status.ToString();
                    if (message != null)
                        invitation.StatusMessage = message;
                    if (tested != null)
                        invitation.Tested = tested.Value;

                    // Only the first linked distribution gets the new status.
                    var distribution = invitation.EmailDistributions.FirstOrDefault();
                    if (distribution != null)
                        distribution.Status = (byte)status;

                    UnitOfWork.SaveChanges();

                    // The tracking task keeps the invitation's existing send time.
                    DataContext.SystemTask.UpdateTrackingTask(invitationId, ClientId, TaskApplication.EmailInvitation, status, invitation.SendDateTime);
                }
            }
            catch (OptimisticConcurrencyException ex)
            {
                Logger.Error(invitationId, null, ex, "Concurrency exception for email invitationId");
            }
        }

        public void SendDistributionNow(int userId, int distributionId)
        {
            var distribution = UnitOfWork.Distributions.FirstOrDefault(x => x.Id == distributionId);
            // A distribution that is running is left alone; any other status is reset to Pending.
            if (distribution != null && distribution.Status != (int)TaskStatus.Running)
            {
                distribution.Status = (byte)TaskStatus.Pending;
                distribution.ModificationDate = DateTime.UtcNow;

                var hasEmailInvitation = distribution is Evsano.Model.ClientDatabase.EmailDistribution;
                if (distribution is Evsano.Model.ClientDatabase.EmailDistribution)
                {
                    ((Evsano.Model.ClientDatabase.EmailDistribution)distribution).EmailInvitation.Status = TaskStatus.Pending.ToString();
                    ((Evsano.Model.ClientDatabase.EmailDistribution)distribution).EmailInvitation.SendDateTime = DateTime.UtcNow;
                }
                else if (distribution is SMS_Distribution)
                {
                    ((SMS_Distribution)distribution).SendDate = DateTime.UtcNow;
                }

                DataContext.System.AppendChangeLogWithDescription(distribution.SurveyId, ClientId, userId, ChangeLogEventType.Update, ChangeLogObjectType.EmailInvitation, distribution.Id, distribution.Name, "##ChangeLog_DistributionSendNow:" + distribution.Name + "##");

                if (hasEmailInvitation)
                {
                    // Here the tracking task is updated before SaveChanges, unlike
                    // UpdateDistributionStatus, so it can show Pending even if the save then
                    // fails.
                    DataContext.SystemTask.UpdateTrackingTask(((Evsano.Model.ClientDatabase.EmailDistribution)distribution).EmailInvitationId, ClientId, TaskApplication.EmailInvitation, TaskStatus.Pending, DateTime.UtcNow, ScheduleType.Application);
                }
                else if (distribution is SMS_Distribution)
                {
                    DataContext.SystemTask.UpdateTrackingTask(distribution.Id, ClientId, TaskApplication.SMSDistribution, TaskStatus.Pending, DateTime.UtcNow, ScheduleType.Application);
                }

                UnitOfWork.SaveChanges();
            }
        }

        public void RefreshDistributionStatus(int userId, int surveyId, int distributionId)
        {
            // Update trigger schdeule communcation
            var distribution = UnitOfWork.Distributions.FirstOrDefault(x => x.Id == distributionId);
            // Only trigger-schedule distributions are refreshed; other types and unknown ids do
            // nothing.
            if (distribution != null && distribution.DistributionType == DistributionType.TriggerSchedule)
            {
                var recurForDistribution = DataContext.System.GetAllRecurringTaskForApplicationType(distributionId, ClientId, surveyId, TaskApplication.CommunicationTrigger);
                // A new daily recurring task is created only when none is pending or running, so
                // repeated refreshes do not stack duplicates. A null list counts as none.
                if (recurForDistribution == null || !recurForDistribution.Exists(x => x.CurrentScheduleExecutionStatus == TaskStatus.Pending.ToString() || x.CurrentScheduleExecutionStatus == TaskStatus.Running.ToString()))
                {
                    DataContext.System.CreateRecurringTask(ClientId, surveyId, distributionId, TaskApplication.CommunicationTrigger, TaskStatus.Pending.ToString(), RecurrenceTypeEnum.Daily, false);
                }
            }
        }

        #endregion

        #region SMSDistributions

        public void UpdateSMSDistributiontionStatus(int distributionId, TaskStatus status, int? recipientCount = null, string message = null, bool? tested = null)
        {
            try
            {
                SMS_Distribution distribution = GetSMSDistribution(distributionId);
                if (distribution != null)
                {
                    // Same guard as the email version: Running to Pending throws, is caught and
                    // logged, and nothing is saved.
                    if (status == TaskStatus.Pending)
                    {
                        if (distribution.Status == (byte)TaskStatus.Running)
                            throw new OptimisticConcurrencyException(string.Format("Trying to update running task to pending emailInvitationId {0}, clientId {1}", distributionId, ClientId));
                    }

                    distribution.Status = (byte)status;
                    if (message != null)
                        distribution.StatusMessage = message;
                    // The recipient count is overwritten only when one is supplied.
                    if (recipientCount.HasValue)
                        distribution.RespondentFilterCount = recipientCount.Value;


                    UnitOfWork.SaveChanges();

                    // No send date is passed here, unlike RescheduleSMSDistribution.
                    DataContext.SystemTask.UpdateTrackingTask(distributionId, ClientId, TaskApplication.SMSDistribution, status);
                }
            }
            catch (OptimisticConcurrencyException ex)
            {
                Logger.Error(distributionId, null, ex, "Concurrency exception for SMS distribution");
            }
        }

        public void RescheduleSMSDistribution(int distributionId, DateTime date)
        {
            try
            {
                SMS_Distribution distribution = GetSMSDistribution(distributionId);
                if (distribution != null)
                {
                    // Unlike the status update above, this sets Pending without checking for
                    // Running.
                    distribution.Status = (byte)TaskStatus.Pending;
                    // The date is stored as given, with no UTC conversion.
                    distribution.SendDate = date;

                    UnitOfWork.SaveChanges();
                    // User id 0 is passed, so the change-log entry has no acting user.
                    DataContext.System.AppendChangeLogWithDescription(distribution.SurveyId, this.ClientId, 0, ChangeLogEventType.Update, ChangeLogObjectType.EmailInvitation, distribution.Id, distribution.Name, "##ChangeLog_SMSDistributionUpdate:" + distribution.Name + "##");
                    DataContext.SystemTask.UpdateTrackingTask(distribution.Id, ClientId, TaskApplication.SMSDistribution, TaskStatus.Pending, date);

                }
            }
            catch (OptimisticConcurrencyException ex)
            {
                Logger.Error(distributionId, null, ex, "Concurrency exception for distribution");
            }
        }

        /// <summary>
        /// Results are appended to the caller's list, which must not be null. Numbers are split on
        /// commas and trimmed; for "a, b" each of "a" and "b" is looked up, and unmatched numbers
        /// are skipped.
        /// </summary>
        public void GetSMSDistributionProviderConfigIds(string fromNumbers, ref List<int> configIds)
        {
            if (!string.IsNullOrWhiteSpace(fromNumbers))
            {
                try
                {
                    var smsNumbers = fromNumbers.Split(new char[] { ',' }, System.StringSplitOptions.RemoveEmptyEntries).ToList();
                    foreach (string smsNumber in smsNumbers)
                    {
                        var config = DataContext.System.GetOutgoingSMSByNumber(smsNumber.Trim());
                        if (config != null)
                        {
                            configIds.Add(config.Id);
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Any failure is logged and swallowed, and ids found before it stay in the
                    // list.
                    Logger.Error(null, null, ex, "Exception occured for distribution while finding outgoing sms configuration for " + fromNumbers);
                }
            }
        }

        public string[] GetSMSDistributionProviderNumbers(List<int> configIds)
        {
            var configs = DataContext.System.GetOutgoingSMSConfigurationForClient(ClientId);
            // Returns the numbers of all of this client's outgoing SMS configurations that have a
            // non-blank number; a null configuration list gives an empty array.
            return configs?.Where(b => !string.IsNullOrWhiteSpace(b.Number))?.Select(r => r.Number).ToArray() ?? new string[] { };
        }
        #endregion SMSDistributions

        public void AddRecipientEmails(int invitationId, IEnumerable<string> emails)
        {
            // Distinct is case-sensitive, but the existence check ignores case and sees only saved
            // rows.
            foreach (var email in emails.Distinct())
            {
                if (!UnitOfWork.EmailRecipients.Any(e => e.InvitationId == invitationId && e.Email.ToLower() == email.ToLower()))
                    UnitOfWork.EmailRecipients.Add(new EmailRecipient { InvitationId = invitationId, Email = email });
            }

            UnitOfWork.SaveChanges();
        }

        public bool ReplaceDistributionRecipientEmail(int distributionId, string email)
        {
            var dist = UnitOfWork.Distributions.FirstOrDefault(d => d.Id == distributionId);
            if (dist != null)
            {
                // Clear removes every existing recipient, so the distribution ends up with exactly
                // the one address given.
                dist.Recipients.Clear();
                dist.Recipients.Add(new Recipient
                {
                    Email = email
                });
            }

            // An unknown distribution id changes nothing, so SaveChanges returns 0 and the method
            // returns false.
            return UnitOfWork.SaveChanges() > 0;
        }

        public IEnumerable<string> GetRecipientEmails(int invitationId)
        {
            // ToArray runs the query now, so the result does not depend on the UnitOfWork later.
            return UnitOfWork.EmailRecipients.Where(r => r.InvitationId == invitationId).Select(r => r.Email).ToArray();
        }

        public string GetRecipientCcEmails(int invitationId)
        {
            string ccEmails = null;
            // An invitation whose CC is an empty string returns null, the same as a missing
            // invitation; otherwise a second query reads the CC value.
            if (UnitOfWork.EmailInvitations.Any(x => x.Id == invitationId && x.EmailCC != ""))
            {
                ccEmails = UnitOfWork.EmailInvitations.FirstOrDefault(x => x.Id == invitationId).EmailCC;
            }

            return ccEmails;
        }
    }
}
