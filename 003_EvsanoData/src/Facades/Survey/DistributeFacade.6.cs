/*
 * Manages email distribution data for one client database: recipient lists, email invitations used
 * as notifications or one-off survey emails, invitation history and survey-status records, and
 * respondent filter lookups. Entity changes go through UnitOfWork and are persisted with
 * SaveChanges. History, status, attachment and deletion work runs stored procedures on a
 * connection built for ClientId. Creating an invitation follows a fixed order: the row is saved
 * first so its Id is available, then recipients, configuration and a tracking task are attached
 * using that Id. The tracking task is created already in progress so that a background job service
 * picks up the send.
 */
using Evsano.API;
using Evsano.API.Client.DTO;
using Evsano.API.DTO;
using Evsano.API.Enums;
using Evsano.API.Exceptions;
using Evsano.API.Responses;
using Evsano.API.Survey;
using Evsano.Data.Converters;
using Evsano.Data.DataGrid;
using Evsano.Framework;
using Evsano.Framework.Configuration;
using Evsano.Model;
using Evsano.Model.ClientDatabase;
using Evsano.Utilities;
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Drawing;
using System.Linq;
using System.Linq.Expressions;
using System.Text;
using Torrira.Diagnostic;

namespace Evsano.Data.Facades.Survey
{
    public partial class DistributeFacade : DataContextFacade
    {
        #region Email methods
        /// <summary>
        /// Removes every EmailRecipient row of the given invitation and saves once; when nothing
        /// matches, no save is issued.
        /// </summary>
        public void DeleteRecipientEmails(int invitationId)
        {
            // The matches are materialised into an array so the removal loop works on a fixed set
            // rather than a query re-run against a changing collection.
            EmailRecipient[] items = UnitOfWork.EmailRecipients.Where(e => e.InvitationId == invitationId).ToArray();
            if (items.Count() > 0)
            {
                foreach (EmailRecipient item in items)
                {
                    UnitOfWork.EmailRecipients.Remove(item);
                }
                // A single save commits all removals together.
                UnitOfWork.SaveChanges();
            }
        }
        #endregion Email methods

        #region survey conditional filters methods
        /// <summary>
        /// Loads the survey's filter, stamps it with the requested ids and converts it to a DTO. A
        /// missing filter and any exception during load or conversion both give null, so callers
        /// must test for null rather than catch errors.
        /// </summary>
        public RespondentFilterDTO GetRespondentFilter(int surveyId, int filterId)
        {
            RespondentFilterDTO dto = null;
            try
            {
                Evsano.Data.Respondent.RespondentFilter filter = Context.Survey.GetRespondentFilter(surveyId, filterId);
                if (filter != null)
                {
                    // The ids are set on the entity before conversion, so the DTO carries the
                    // requested client, survey and filter values whatever the lookup filled in.
                    filter.ClientId = ClientId;
                    filter.ProjectId = surveyId;
                    filter.FilterId = filterId;
                    dto = RespondentFilterConverter.Convert(filter);
                }
            }
            catch (Exception)
            {
            }
            return dto;
        }
        #endregion survey conditional filters methods

        #region distribution list methods
        /// <summary>
        /// Builds a deferred query of list summaries ordered by name, with Size computed in the
        /// query as the recipient count. Nothing runs until the caller enumerates it.
        /// </summary>
        public IQueryable<RecipientListDTO> GetDistributionLists(int? ownerId)
        {
            // The ownerId == null clause lets one expression serve both cases: null returns lists
            // of every creator, while ownerId 7 keeps only lists with CreatedBy 7.
            IQueryable<RecipientListDTO> lists = UnitOfWork.RecipientLists.Where(l => ownerId == null || l.CreatedBy == ownerId).OrderBy(l => l.Name).Select(l => new RecipientListDTO { Id = l.Id, Name = l.Name, Size = l.Recipients.Count(), CreatedOn = l.CreationDate, LastModifiedOn = l.ModificationDate });
            return lists;
        }

        /// <summary>
        /// Reuses the owner-filtered, name-ordered query and hands it to DataTableHelper still
        /// unexecuted, along with the grid parameters, the literal "Id" and two flags.
        /// </summary>
        public DataTableResultDTO GetDistributionLists(DataTableParamsDTO tableParams, int? ownerId = null)
        {
            IQueryable<RecipientListDTO> lists = GetDistributionLists(ownerId);

            return DataTableHelper.GetDataTableResult(tableParams, lists, false, "Id", true);
        }

        /// <summary>
        /// Returns the list with this id, or null when none exists.
        /// </summary>
        public RecipientList GetRecipientList(int listId)
        {
            return UnitOfWork.RecipientLists.Where(l => l.Id == listId).FirstOrDefault();
        }

        /// <summary>
        /// Creates a list after rejecting any name already used by another list, compared
        /// case-insensitively across all owners.
        /// </summary>
        public void CreateDistributionList(string name, IEnumerable<string> emailAddresses, int userId)
        {
            // Check if name already exists.
            if (UnitOfWork.RecipientLists.Any(l => l.Name.Equals(name, StringComparison.InvariantCultureIgnoreCase)))
            {
                throw new ItemAlreadyExistsException();
            }

            // Create list in database.
            RecipientList list = new RecipientList { Name = name, CreatedBy = userId, CreationDate = DateTime.UtcNow, ModifiedBy = userId, ModificationDate = DateTime.UtcNow };
            list.Recipients = emailAddresses.Distinct().Where(e => Validator.ValidateEmail(e, false)).Select(e => new Recipient { Email = e.Trim() }).ToArray();
            // The check runs before Add, so input with no valid address throws
            // InvalidEmailException and leaves the database untouched.
            if (list.Recipients.Count() == 0)
            {
                throw new InvalidEmailException();
            }
            // Adding the list and saving persists it together with its recipients.
            UnitOfWork.RecipientLists.Add(list);
            UnitOfWork.SaveChanges();
        }
		
		/// <summary>
		/// Renames an existing list and rebuilds its recipients from the given addresses. The
		/// uniqueness check excludes the list's own id, so keeping the current name is allowed.
		/// </summary>
		public void UpdateDistributionList(int recipientListId, string name, IEnumerable<string> emailAddresses, int userId)
        {
            if (UnitOfWork.RecipientLists.Any(l => l.Name.Equals(name, StringComparison.InvariantCultureIgnoreCase) && l.Id != recipientListId))
            {
                throw new ItemAlreadyExistsException();
            }

            // Update list in database.
            RecipientList list = UnitOfWork.RecipientLists.Where(l => l.Id == recipientListId).FirstOrDefault();
            // Clearing first means the new addresses replace the old ones entirely rather than
            // being merged with them.
            list.Recipients.Clear();
            foreach (Recipient recipient in emailAddresses.Distinct().Where(e => Validator.ValidateEmail(e, false)).Select(e => new Recipient { Email = e.Trim() }).ToArray())
                list.Recipients.Add(recipient);
            list.Name = name;
            list.ModificationDate = DateTime.UtcNow;
            // This check runs after the in-memory changes but before SaveChanges, so when it
            // throws, nothing from this call is saved.
            if (list.Recipients.Count() == 0)
            {
                throw new InvalidEmailException();
            }
            UnitOfWork.SaveChanges();
        }

        /// <summary>
        /// Deletes each id in turn through DeleteRecipientList, so every deletion is saved
        /// separately and unknown ids are skipped.
        /// </summary>
        public void DeleteRecipientLists(int[] itemIds)
        {
            foreach (int itemId in itemIds)
            {
                DeleteRecipientList(itemId);
            }
        }

        /// <summary>
        /// Removes the list with this id and saves; an unknown id does nothing.
        /// </summary>
        public void DeleteRecipientList(int listId)
        {
            RecipientList list = UnitOfWork.RecipientLists.Where(l => l.Id == listId).FirstOrDefault();
            if (list != null)
            {
                UnitOfWork.RecipientLists.Remove(list);
                UnitOfWork.SaveChanges();
            }
        }

        /// <summary>
        /// Deletes the first list whose name matches case-insensitively; when no name matches,
        /// nothing happens.
        /// </summary>
        public void DeleteRecipientList(string name, int userId)
        {
            RecipientList list = UnitOfWork.RecipientLists.Where(l => l.Name.Equals(name, StringComparison.InvariantCultureIgnoreCase)).FirstOrDefault();
            if (list != null)
            {
                UnitOfWork.RecipientLists.Remove(list);
                UnitOfWork.SaveChanges();
            }
        }
        #endregion distribution list methods

        #region distribution methods
        /// <summary>
        /// Chooses the status from the send time: a set SendDateTime gives InProgress and null
        /// gives Pending. The status goes to the invitation's first distribution, if one exists,
        /// and then to its tracking task.
        /// </summary>
        public void UpdateEmailInvitationAfterTest(int userId, EmailInvitation invitation)
        {
            TaskStatus status = invitation.SendDateTime != null ? TaskStatus.InProgress : TaskStatus.Pending;

            // Set distribution status
            EmailDistribution distribution = invitation.EmailDistributions.FirstOrDefault();
            if (distribution != null)
                UpdateDistributionStatus(userId, distribution.Id, status);

            // The tracking task is updated even when the invitation has no distribution.
            DataContext.SystemTask.UpdateTrackingTask(invitation.Id, ClientId, TaskApplication.Email, status);
        }

        /// <summary>
        /// Gives the distribution's invitation a new send date, marks it InProgress, saves, writes
        /// a change-log entry and updates the invitation status. Optimistic concurrency failures
        /// are logged and swallowed, and other exceptions propagate.
        /// </summary>
        public void RescheduleEmailInvitation(int distributionId, DateTime date)
        {
            try
            {
                EmailDistribution distribution = GetEmailDistribution(distributionId);
                if (distribution != null && distribution.EmailInvitation != null)
                {
                    EmailInvitation invitation = distribution.EmailInvitation;
                    invitation.Status = TaskStatus.InProgress.ToString();
                    invitation.SendDateTime = date;
                    UnitOfWork.SaveChanges();
                    DataContext.System.AppendChangeLogWithDescription(invitation.ProjectId, this.ClientId, 0, ChangeLogEventType.Update, ChangeLogObjectType.EmailDistribution, invitation.Id, invitation.Name, string.Format("##ChangeLog_EmailInvitationDistributionUpdate:{0}##", invitation.Name));
                    UpdateEmailInvitationStatus(distribution.EmailInvitation.Id, TaskStatus.InProgress);
                }
            }
            catch (System.Data.OptimisticConcurrencyException ex)
            {
                // The caller gets no signal of the concurrency failure; only the log records it,
                // keyed by distributionId.
                Logger.Error(distributionId, null, ex, "Concurrency exception for distribution");
            }
        }

        /// <summary>
        /// Deletes an invitation through a stored procedure, removes its tracking task and writes
        /// two change-log records. Returns false, having done nothing, when no email distribution
        /// references the invitation. Exceptions are logged and rethrown.
        /// </summary>
        public bool DeleteEmailInvitation(int emailInvitationId)
        {
            try
            {
                // OfType limits the lookup to email distributions among all distribution kinds.
                EmailDistribution distribution = UnitOfWork.Distributions.OfType<EmailDistribution>().Where(d => d.EmailInvitationId == emailInvitationId).FirstOrDefault();
                if (distribution != null && distribution.EmailInvitation != null)
                {
                    using (SqlConnection conn = DataContext.Config.CreateNewConnection(ClientId))
                    {
                        using (SqlCommand cmd = new SqlCommand("VEM_sp_DeleteEmailInvitation", conn))
                        {
                            conn.Open();
                            cmd.CommandType = System.Data.CommandType.StoredProcedure;
                            cmd.Parameters.AddWithValue("@iEmailInvitationId", emailInvitationId);
                            cmd.ExecuteNonQuery();
                        }
                        DataContext.SystemTask.DeleteTrackingTask(emailInvitationId, ClientId, TaskApplication.Email);
                    }

                    // The invitation was already loaded by the null check above, so its project id
                    // and name are still available for the change log after the stored procedure
                    // has run.
                    EmailInvitation emailInvitation = distribution.EmailInvitation;
                    Context.ChangeLog.AppendDeleteChangeLog(emailInvitation.ProjectId, 0, ChangeLogObjectType.EmailDistribution, emailInvitationId, emailInvitation.Name);
                    DataContext.System.AppendChangeLogWithDescription(emailInvitation.ProjectId, this.ClientId, 0, ChangeLogEventType.Delete, ChangeLogObjectType.EmailDistribution, emailInvitationId, emailInvitation.Name, string.Format("##ChangeLog_EmailInvitationDistributionDelete:{0}##", emailInvitation.Name));
                }
                return distribution != null;
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                // A bare throw rethrows the original exception with its stack trace intact.
                throw;
            }
        }

        /// <summary>
        /// Creates a bare notification, then links it to its source. For Email and QuotaTest,
        /// sourceId is a distribution; for any other task type, it identifies a task of that type.
        /// Finally recipients are attached and the new id is returned.
        /// </summary>
        public int CreateEmailNotification(int userId, int surveyId, int sourceId, IEnumerable<Recipient> recipients, TaskApplication taskType)
        {
            // Builds a notification with no custom text, no time zone, no sender and
            // ScheduleType.NotScheduled, so its send date stays null. A non-positive id skips the linking
            // and recipient steps.
            int id = CreateEmailNotification(surveyId, null, null, null, userId, null, ScheduleType.NotScheduled, null);

            if (id > 0)
            {
                // Link notification to distribution
                if (taskType == TaskApplication.Email || taskType == TaskApplication.QuotaTest)
                {
                    UpdateDistributionEmailNotificationId(sourceId, id);
                }
                else
                {
                    Context.Task.UpdateTaskEmailNotificationId(sourceId, taskType, id);
                }

                // Create recipient emails.
                if (recipients != null && recipients.Count() > 0)
                {
                    AddRecipientEmails(id, recipients.Where(x => !string.IsNullOrEmpty(x.Email)).Select(x => x.Email).ToArray());
                }
            }
            return id;
        }

        /// <summary>
        /// Saves a new SurveyNotification invitation, adds the creating user's own address as a
        /// recipient, creates its configuration and creates its tracking task. Returns the new
        /// invitation id.
        /// </summary>
        public int CreateEmailNotification(int surveyId, string customSubject, string customMessage, TimeZoneInfo userTimeZoneInfo, int userId, string fromEmailAddress, ScheduleType scheduleType, DateTime? sendDate)
        {
            UserDTO user = Context.User.GetUser(userId);
            EmailInvitation invitation = null;
            if (scheduleType == ScheduleType.ExecuteNow)
            {
                // ExecuteNow replaces any sendDate the caller passed with the current UTC time.
                sendDate = DateTime.UtcNow;

            }
            // Name is a fresh GUID string, so every invitation gets a distinct name. Status holds
            // the schedule type's name. When a time zone is given, the creation and modification
            // dates are stored in that zone's local time rather than UTC.
            invitation = new EmailInvitation
            {
                ProjectId = surveyId,
                InvitationType = EmailType.SurveyNotification.ToString(),
                Status = scheduleType.ToString(),
                CreatedBy = userId,
                CreationDate = userTimeZoneInfo != null ? TimeZoneInfo.ConvertTimeFromUtc(DateTime.UtcNow, userTimeZoneInfo) : DateTime.UtcNow,
                ReminderOfInvitationId = 0,
                UseExclusionList = false,
                Name = Guid.NewGuid().ToString(),
                FromName = string.Empty,
                FromEmailAddress = fromEmailAddress,
                DefaultTemplateId = 0,
                DefaultTemplateName = string.Empty,
                SendDateTime = sendDate,
                RespondentFilterCount = 0,
                RespondentFilterId = 0,
                ModifiedBy = userId,
                ModificationDate = userTimeZoneInfo != null ? TimeZoneInfo.ConvertTimeFromUtc(DateTime.UtcNow, userTimeZoneInfo) : DateTime.UtcNow,
                EmailClientId = 0,
                DeliveryThroughput = DeliveryThroughput.Slow.ToString(),
                BatchSize = null,
                WaitingPeriod = null,
                CustomSubject = customSubject,
                CustomMessage = customMessage
            };
            UnitOfWork.EmailInvitations.Add(invitation);
            // The save assigns invitation.Id, which every later step uses.
            UnitOfWork.SaveChanges();
            // A blank or whitespace user address leaves the invitation with no recipients added by
            // this method.
            if (!string.IsNullOrWhiteSpace(user.Email))
            {
                UpdateInvitationRecipients(invitation.Id, new string[] { user.Email });
            }

            // Create invitation configuration (Distribution method).
            CreateEmailInvitationConfiguration(invitation.ProjectId, invitation.EmailClientId, invitation.Id, invitation.Name, invitation.FromName);

            // Create a task for the email invitation, immediately set status to in-progress so that job service picks up the task.
            // The job service will assure that the notification is sent even when the application is restarted.
            DataContext.SystemTask.CreateTrackingTask(invitation.Id, ClientId, scheduleType, sendDate, TaskStatus.InProgress, TaskApplication.Email);

            return invitation.Id;
        }



        /// <summary>
        /// Builds a Survey invitation that is due immediately, with creator and modifier ids of 0,
        /// plus CC, reply-to addresses and an optional answers attachment. It then registers
        /// configuration and a tracking task, reloads the invitation and sends it at once.
        /// </summary>
        public int CreateSurveyEmail(int surveyId, string customSubject, string customMessage, IEnumerable<string> recipients, string fromEmailAddress, IEnumerable<string> replyTo, string cc, byte[] surveyAnswers, string surveyName = null, int respondentId = 0)
        {
            EmailInvitation invitation = null;
            invitation = new EmailInvitation
            {
                ProjectId = surveyId,
                InvitationType = EmailType.Survey.ToString(),
                Status = ScheduleType.ExecuteNow.ToString(),
                CreatedBy = 0,
                CreationDate = DateTime.UtcNow,
                ReminderOfInvitationId = 0,
                UseExclusionList = false,
                Name = Guid.NewGuid().ToString(),
                FromName = string.Empty,
                FromEmailAddress = fromEmailAddress,
                DefaultTemplateId = 0,
                DefaultTemplateName = string.Empty,
                SendDateTime = DateTime.UtcNow,
                RespondentFilterCount = 0,
                RespondentFilterId = 0,
                ModifiedBy = 0,
                ModificationDate = DateTime.UtcNow,
                EmailClientId = 0,
                DeliveryThroughput = DeliveryThroughput.Slow.ToString(),
                BatchSize = null,
                WaitingPeriod = null,
                CustomSubject = customSubject,
                CustomMessage = customMessage,
                EmailCC = cc
            };
            UnitOfWork.EmailInvitations.Add(invitation);
            UnitOfWork.SaveChanges();
            UpdateInvitationRecipients(invitation.Id, recipients);
            UpdateInvitationReplyToEmails(invitation, replyTo);

            // The attachment is created only when answer bytes are supplied.
            if (surveyAnswers != null)
            {
                CreateEmailResponsesAttachment(invitation.Id, surveyAnswers, surveyName, respondentId);
            }

            // Create invitation configuration (Distribution method).
            CreateEmailInvitationConfiguration(invitation.ProjectId, invitation.EmailClientId, invitation.Id, invitation.Name, invitation.FromName);

            // Create a task for the email invitation, immediately set status to in-progress so that job service picks up the task.
            // The job service will assure that the notification is sent even when the application is restarted.
            DataContext.SystemTask.CreateTrackingTask(invitation.Id, ClientId, ScheduleType.ExecuteNow, DateTime.UtcNow, TaskStatus.InProgress, TaskApplication.Email);
            // StoreWins reloads the invitation from the database and overwrites its in-memory
            // values, so what the stored procedures and helper calls wrote is seen before sending.
            UnitOfWork.Refresh(System.Data.Objects.RefreshMode.StoreWins, invitation);
            // The send is triggered within this call rather than left to the job service.
            SendEmailInvitationNow(invitation.Id);

            return invitation.Id;
        }

        /// <summary>
        /// Writes one history row through a stored procedure inside its own transaction. Null
        /// email, message or message id are sent as DBNull, and status is stored as its enum name.
        /// </summary>
        public void CreateInvitationHistory(int surveyId, int invitationId, int respondentId, string recipientEmail, EmailInvitationStatus status, string message, string messageId)
        {
            Logger.Trace(invitationId, null, "CreateInvitationHistory");
            using (SqlConnection conn = DataContext.Config.CreateNewConnection(ClientId))
            {
                conn.Open();
                using (SqlTransaction trans = conn.BeginTransaction())
                {
                    SqlCommand cmd = new SqlCommand("VEM_sp_CreateInvitationHistory", conn, trans);
                    // CommandTimeout is in seconds, so the default of 900 allows 15 minutes when
                    // the setting is absent.
                    cmd.CommandTimeout = ConfigManager.ApplicationConfig.GetInt("SqlLongOperationTimeout", 900);
                    cmd.CommandType = System.Data.CommandType.StoredProcedure;
                    cmd.Parameters.Add("@nvcRespondentId", System.Data.SqlDbType.Int).Value = respondentId;
                    // The cast to object lets the conditional expression choose between DBNull and
                    // a string.
                    cmd.Parameters.Add("@nvcRecipientEmail", System.Data.SqlDbType.NVarChar).Value = (recipientEmail == null ? (object)DBNull.Value : recipientEmail);
                    cmd.Parameters.Add("@nvcStatus", System.Data.SqlDbType.NVarChar).Value = status.ToString();
                    cmd.Parameters.Add("@iInvitationId", System.Data.SqlDbType.Int).Value = invitationId;
                    cmd.Parameters.Add("@iProjectId", System.Data.SqlDbType.Int).Value = surveyId;
                    cmd.Parameters.Add("@nvcMessage", System.Data.SqlDbType.NVarChar).Value = (message == null ? (object)DBNull.Value : message);
                    cmd.Parameters.Add("@nvcMessageId", System.Data.SqlDbType.NVarChar).Value = (messageId == null ? (object)DBNull.Value : messageId);
                    cmd.ExecuteNonQuery();
                    // If ExecuteNonQuery throws, Commit is never reached and disposing the
                    // transaction rolls it back.
                    trans.Commit();
                }
            }
        }

        /// <summary>
        /// Overwrites the invitation's filter count and saves; an unknown id is ignored.
        /// </summary>
        public void UpdateEmailInvitationFilterCount(int invitationId, int count)
        {
            EmailInvitation invitation = UnitOfWork.EmailInvitations.FirstOrDefault(x => x.Id == invitationId);
            if (invitation != null)
            {
                invitation.RespondentFilterCount = count;
                UnitOfWork.SaveChanges();
            }
        }

        /// <summary>
        /// Adds count to the filter count and returns the new total, or null when the invitation
        /// does not exist.
        /// </summary>
        public int? IncrementEmailInvitationFilterCount(int invitationId, int count)
        {
            EmailInvitation invitation = UnitOfWork.EmailInvitations.FirstOrDefault(x => x.Id == invitationId);
            if (invitation != null)
            {
                // The branch is needed because adding to a null nullable int gives null. With it,
                // null plus 5 gives 5, and 10 plus 5 gives 15.
                if (invitation.RespondentFilterCount.HasValue)
                    invitation.RespondentFilterCount += count;
                else
                    invitation.RespondentFilterCount = count;
                UnitOfWork.SaveChanges();
                return invitation.RespondentFilterCount;
            }
            return null;
        }

        /// <summary>
        /// Runs a stored procedure that records a respondent's survey status for an invitation,
        /// passing the status as its enum name. The finally block closes the connection whether or
        /// not the call succeeds.
        /// </summary>
        public void SetInvitationSurveyStatus(int surveyId, int invitationId, int respondentId, EmailInvitationStatus status)
        {
            Logger.Trace("SetInvitationStatusToStarted");

            var conn = new SqlConnection(DataContext.Config.GetClientDBConnectionString(this.ClientId));
            try
            {
                conn.Open();
                var cmd = new SqlCommand("VEM_sp_SetInvitationSurveyStatus", conn);
                cmd.CommandType = System.Data.CommandType.StoredProcedure;
                cmd.Parameters.AddWithValue("@nvcRespondentId", respondentId);
                cmd.Parameters.AddWithValue("@iProjectId", surveyId);
                cmd.Parameters.AddWithValue("@iInvitationId", invitationId);
                cmd.Parameters.AddWithValue("@nvcStatus", status.ToString());
                cmd.ExecuteNonQuery();
            }
            finally
            {
                if (conn.State == System.Data.ConnectionState.Open)
                    conn.Close();
            }
        }
        /// <summary>
        /// Records an SMS respondent's survey status with the phone number, opening and closing its
        /// own connection the same way as the email variant.
        /// </summary>
        public void SetSMSDistributionSurveyStatus(int surveyId, int distributionId, int respondentId, string phone, SMSMessageStatus status)
        {
            Logger.Trace("SetSMSDistributionSurveyStatus");

            var conn = new SqlConnection(DataContext.Config.GetClientDBConnectionString(this.ClientId));
            try
            {
                conn.Open();
                var cmd = new SqlCommand("VEM_sp_SetSMSDistributionSurveyStatus", conn);
                cmd.CommandType = System.Data.CommandType.StoredProcedure;
                cmd.Parameters.AddWithValue("@iRespondentId", respondentId);
                cmd.Parameters.AddWithValue("@nvcPhone", phone);
                cmd.Parameters.AddWithValue("@iProjectId", surveyId);
                cmd.Parameters.AddWithValue("@iDistributionId", distributionId);
                // The byte cast sends the enum's numeric value, whereas the email variant sends
                // the status name.
                cmd.Parameters.AddWithValue("@bStatus", (byte)status);
                cmd.ExecuteNonQuery();
            }
            finally
            {
                if (conn.State == System.Data.ConnectionState.Open)
                    conn.Close();
            }
        }

        /// <summary>
        /// Stores the answer bytes as an attachment of type "htm" on the invitation, named by
        /// GenerateAttachmentFileName from the survey name and respondent id.
        /// </summary>
        private void CreateEmailResponsesAttachment(int emailInvitationId, byte[] contents, string surveyName = null, int respondentId = 0)
        {
            Logger.Trace("CreateEmailResponsesAttachment");

            using (SqlConnection con = DataContext.Config.CreateNewConnection(ClientId))
            {
                con.Open();
                using (SqlCommand cmd = new SqlCommand("VEM_sp_CreateEmailAttachment", con))
                {
                    cmd.CommandType = System.Data.CommandType.StoredProcedure;
                    cmd.Parameters.Add(new SqlParameter("@iEmailId", emailInvitationId));
                    string fileName = GenerateAttachmentFileName(surveyName, respondentId);
                    cmd.Parameters.Add(new SqlParameter("@nvcName", fileName));
                    cmd.Parameters.Add(new SqlParameter("@nvcType", "htm"));
                    cmd.Parameters.Add(new SqlParameter("@imgData", contents));
                    cmd.ExecuteNonQuery();
                }
            }
        }

        #endregion distribution methods
    }
}
