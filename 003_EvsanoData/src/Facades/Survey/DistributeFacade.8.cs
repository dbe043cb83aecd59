/*
 * Provides data access for survey distributions: it records SMS send history, lists SMS
 * distributions for a data grid, manages email attachments, looks up email invitation history and
 * recipients, and queues an email invitation to be sent. Two access paths are mixed.
 * Stored-procedure calls open a fresh SqlConnection per call, built for the facade's ClientId,
 * while LINQ queries go through the shared UnitOfWork. Several procedure wrappers log any
 * exception and rethrow it unchanged. SendEmailInvitationNow must save the invitation through
 * UnitOfWork before it updates the system tracking task.
 */
using Evsano.API.DTO;
using Evsano.API.Enums;
using Evsano.API.Responses;
using Evsano.API.Survey;
using Evsano.Data.DataGrid;
using Evsano.Model.ClientDatabase;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using ScheduleType = Evsano.API.Enums.ScheduleType;
using TaskStatus = Evsano.API.Enums.TaskStatus;

namespace Evsano.Data.Facades.Survey
{
    public partial class DistributeFacade : Evsano.Data.Facades.DataContextFacade
    {
        /// <summary>
        /// Create SMS Distribution History
        /// </summary>
        public int CreateSMSDistributionHistory(int surveyId, int distributionId, int respondentId, string recipientPhone, Evsano.API.Enums.SMSMessageStatus status, string message, string messageId, int? outgoingConfigIdUsed = null)
        {
            // The distribution id is passed to the logger as the context id, so the trace is
            // grouped with that distribution.
            Torrira.Diagnostic.Logger.Trace(distributionId, null, "Create SMS History ");
            using (SqlConnection connection = Evsano.Data.DataContext.Config.CreateNewConnection(ClientId))
            {
                connection.Open();

                SqlCommand cmd = new SqlCommand("A4S_sp_CreateSMSHistory", connection);
                cmd.CommandType = CommandType.StoredProcedure;

                // The procedure writes the new history row's id into this output parameter; it is
                // read back after execution.
                SqlParameter idParameter = cmd.Parameters.Add("@id", SqlDbType.Int);
                idParameter.Direction = ParameterDirection.Output;
                cmd.Parameters.Add("@iRespondentId", SqlDbType.Int).Value = respondentId;
                // A null phone, message or message id is sent as DBNull, because a null parameter
                // value would not be sent as SQL NULL.
                cmd.Parameters.Add("@nvcRecipientPhone", SqlDbType.NVarChar).Value = (object)recipientPhone ?? DBNull.Value;
                cmd.Parameters.Add("@tiStatus", SqlDbType.NVarChar).Value = (byte)status;
                cmd.Parameters.Add("@iDistributionId", SqlDbType.Int).Value = distributionId;
                cmd.Parameters.Add("@iSurveyId", SqlDbType.Int).Value = surveyId;
                cmd.Parameters.Add("@nvcMessage", SqlDbType.NVarChar).Value = (object)message ?? DBNull.Value;
                cmd.Parameters.Add("@nvcMessageId", SqlDbType.NVarChar).Value = (object)messageId ?? DBNull.Value;
                // A null, zero or negative config id becomes NULL: null > 0 is false for a
                // nullable int. For example 7 is stored as 7, and both null and 0 are stored as
                // NULL.
                cmd.Parameters.Add("@iOutgoingConfigId", SqlDbType.Int).Value = outgoingConfigIdUsed > 0 ? (object)outgoingConfigIdUsed : DBNull.Value;

                cmd.ExecuteNonQuery();

                // The output value is only available once ExecuteNonQuery has returned. The cast
                // to int assumes the procedure always assigns @id.
                return (int)idParameter.Value;
            }
        }

        /// <summary>
        /// Get the SMS distributions
        /// </summary>
        public DataTableResultDTO GetSMSDistributions(DataTableParamsDTO tableParams, IEnumerable<int> panelSurveys)
        {

            DateTime? fromDate;
            DateTime? toDate;

            // Reads the grid's "period" quick filter into an optional from/to pair; either bound
            // may be absent.
            DataTableHelper.GetDateIntervalFromQuickFilter(tableParams, "period", out fromDate, out toDate);


            // Rows with no SendDate are skipped. Both date bounds are strict, so a distribution
            // sent exactly at fromDate or toDate is not included. Only surveys in panelSurveys are
            // kept, so an empty set returns no rows.
            IQueryable<SMS_Distribution> q = UnitOfWork.Distributions.OfType<SMS_Distribution>().Where(i =>
                   i.SendDate != null && ((!fromDate.HasValue || fromDate.Value < i.SendDate) && (!toDate.HasValue || i.SendDate < toDate.Value)) && panelSurveys.Contains(i.SurveyId)
                );

            // The projection stays an IQueryable, so the helper's sorting, filtering and paging
            // can still be composed onto it before it runs.
            IQueryable<SMSDistributionDTO> query = from i in q

                                                   select new SMSDistributionDTO
                                                   {
                                                       Id = i.Id,
                                                       Name = i.Name,
                                                       SurveyId = i.SurveyId,
                                                       SurveyName = i.Survey.Name,
                                                       SendDate = i.SendDate,
                                                       Status = i.Status,
                                                       StatusMessage = i.StatusMessage,
                                                       Recipients = i.RespondentFilterCount,
                                                       Type = (byte)TaskApplication.SMSDistribution
                                                   };

            // Applies the table parameters to the query and builds the grid result.
            return DataTableHelper.GetDataTableResult<SMSDistributionDTO>(tableParams, query);
        }

        /// <summary>
        /// Returns true when any SMS distribution outside status 4 and 5 uses the outgoing
        /// configuration. It counts as in use if its FromNumber contains the given number as a
        /// substring or it is linked to configuration id. Because the match is a substring, "555"
        /// matches a FromNumber of "+15551234", and an empty number matches every non-null
        /// FromNumber.
        /// </summary>
        public bool VerifyOutgoingConfigurationInUse(int id, string number)
        {
            return UnitOfWork.Distributions.OfType<SMS_Distribution>()
                                           .Where(i => (i.FromNumber.Contains(number) || i.Distributions_OutgoingSMSConfigurations.Any(x => x.OutgoingConfigurationId == id))
                                                       && i.Status != 4 && i.Status != 5)
                                           .Select(i => 1)
                                           .Any();
        }

        /// <summary>
        /// Creates an email attachment from completed task history
        /// </summary>
        /// <param name="emailId"></param>
        /// <param name="taskHistoryId"></param>
        public void CreateEmailAttachmentFromTaskHistory(int emailId, int taskHistoryId)
        {
            Torrira.Diagnostic.Logger.Trace("CreateEmailAttachmentFromTaskHistory");
            using (SqlConnection connection = DataContext.Config.CreateNewConnection(ClientId))
            {
                connection.Open();
                // The procedure does the copying from the task history into the email's
                // attachments; this method only passes the two ids.
                using (SqlCommand cmd = new SqlCommand("VEM_sp_CreateEmailAttachmentFromTaskHistory", connection))
                {
                    cmd.CommandType = System.Data.CommandType.StoredProcedure;
                    cmd.Parameters.Add(new SqlParameter("@iTaskHistoryId", taskHistoryId));
                    cmd.Parameters.Add(new SqlParameter("@iEmailId", emailId));

                    cmd.ExecuteNonQuery();
                }
            }
        }

        /// <summary>
        /// Deletes email attachments by email id
        /// </summary>
        /// <param name="emailId"></param>
        public void DeleteEmailAttachments(int emailId)
        {
            Torrira.Diagnostic.Logger.Trace("DeleteEmailAttachments");
            using (SqlConnection connection = DataContext.Config.CreateNewConnection(ClientId))
            {
                // Here the connection is opened after the command is built, and just before it
                // runs.
                using (SqlCommand cmd = new SqlCommand("VEM_sp_DeleteEmailAttachments", connection))
                {
                    cmd.CommandType = System.Data.CommandType.StoredProcedure;
                    cmd.Parameters.Add(new SqlParameter("@iEmailId", emailId));


                    connection.Open();
                    cmd.ExecuteNonQuery();
                }
            }
        }
        /// <summary>
        /// Finds a sent invitation history row by provider message id. It returns false and leaves
        /// the out values at 0, 0 and null when none matches.
        /// </summary>
        public bool GetInformationForMessageId(string messageId, out int invitationId, out int respondentId, out string respondentEmail)
        {
            invitationId = 0;
            respondentId = 0;
            respondentEmail = null;
            var sentStatus = Evsano.API.Enums.EmailInvitationStatus.Sent.ToString();
            // A message id can be stored with or without angle brackets, so both forms are tried:
            // "abc@host" also matches a stored "<abc@host>".
            string formattedMessageId = $"<{messageId}>";
            // Only rows whose status string equals the Sent enum name qualify. With several
            // matches, FirstOrDefault without ordering returns any one of them.
            var row = UnitOfWork.EmailInvitationHistories.FirstOrDefault(h => (h.MessageId == messageId || h.MessageId == formattedMessageId) && h.Status == sentStatus);
            if (row != null)
            {
                // A null InvitationId or RespondentId becomes 0, the same value used when no row
                // is found.
                invitationId = row.InvitationId.GetValueOrDefault();
                respondentId = row.RespondentId.GetValueOrDefault();
                respondentEmail = row.RecipientEmail;
                return true;
            }
            return false;
        }

        public int GetRecipientEmailCount(int invitationId)
        {
            Torrira.Diagnostic.Logger.Trace(invitationId, null, "GetRecipientEmailCount");

            try
            {
            using (SqlConnection connection = DataContext.Config.CreateNewConnection(ClientId))
            {
                using (SqlCommand cmd = new SqlCommand("VEM_sp_GetRecipientEmailCount", connection))
                {
                    connection.Open();
                    cmd.CommandType = System.Data.CommandType.StoredProcedure;
                    cmd.Parameters.AddWithValue("@iEmailInvitationId", invitationId);
                    // ExecuteScalar gives the first column of the first row. It returns null when
                    // there are no rows and DBNull when the value is SQL NULL; both cases return
                    // 0.
                    object result = cmd.ExecuteScalar();
                    if (result != null && result != DBNull.Value)
                    {
                        return Convert.ToInt32(result);
                    }
                    return 0;
                }
            }
            }
            catch(Exception ex)
            {
                Torrira.Diagnostic.Logger.Error(ex);
                // A bare throw rethrows the same exception with its stack trace after it has been
                // logged.
                throw;
            }
        }

        public DataTable GetReplyToEmail(int invitationId)
        {
            Torrira.Diagnostic.Logger.Trace(invitationId, null, "GetReplyToEmail");
            try
            {
            using (SqlConnection connection = DataContext.Config.CreateNewConnection(ClientId))
            {
                using (SqlCommand cmd = new SqlCommand("VEM_sp_GetReplyToEmail", connection))
                {
                    connection.Open();
                    cmd.CommandType = System.Data.CommandType.StoredProcedure;
                    cmd.Parameters.AddWithValue("@iEmailInvitationId", invitationId);

                    using (SqlDataAdapter adapter = new SqlDataAdapter(cmd))
                    {
                        DataTable resultTable = new DataTable();
                        // The table holds whatever columns the procedure returns. It is empty but
                        // not null when no row matches.
                        adapter.Fill(resultTable);
                        return resultTable;
                    }
                }
            }
            }
            catch (Exception ex)
            {
                Torrira.Diagnostic.Logger.Error(ex);
                throw;
            }
        }

        /// <summary>
        /// Returns the invitation's recipient addresses. The default empty excludeEmail turns
        /// exclusion off; otherwise that address is dropped without regard to case.
        /// </summary>
        public IEnumerable<string> GetRecipientEmails(int invitationId, string excludeEmail = "")
        {
            return UnitOfWork.EmailRecipients.Where(e => e.InvitationId == invitationId && (excludeEmail == "" || !e.Email.Equals(excludeEmail, StringComparison.OrdinalIgnoreCase)))
                .Select(e => e.Email).ToArray();
        }

        public void UpdateEmailNotificationMessage(int invitationId, string customSubject, string customMessage)
        {

            Torrira.Diagnostic.Logger.Trace(invitationId, null, "GetEmailInvitation");

            try
            {

                using (SqlConnection connection = DataContext.Config.CreateNewConnection(ClientId))
                {
                    using (SqlCommand cmd = new SqlCommand("VEM_sp_UpdateEmailNotificationMessage", connection))
                    {
                        connection.Open();
                        cmd.CommandType = System.Data.CommandType.StoredProcedure;
                        cmd.Parameters.AddWithValue("@iEmailInvitationId", invitationId);
                        // Both null and empty strings are stored as SQL NULL, so an empty custom
                        // message or subject clears the stored value.
                        if (string.IsNullOrEmpty(customMessage))
                            cmd.Parameters.AddWithValue("@nvcCustomMessage", System.DBNull.Value);
                        else
                            cmd.Parameters.AddWithValue("@nvcCustomMessage", customMessage);

                        if (string.IsNullOrEmpty(customSubject))
                            cmd.Parameters.AddWithValue("@nvcCustomSubject", System.DBNull.Value);
                        else
                            cmd.Parameters.AddWithValue("@nvcCustomSubject", customSubject);

                        cmd.ExecuteNonQuery();
                    }
                }
            }
            catch (Exception ex)
            {

                Torrira.Diagnostic.Logger.Error(ex);
                throw;
            }
        }

        /// <summary>
        /// Marks the invitation Pending, stamps the send time as now in UTC, and registers it with
        /// the system tracking task. Nothing happens if no invitation is found.
        /// </summary>
        public void SendEmailInvitationNow(int emailInvitationId)
        {
            EmailInvitation emailInvitationEntity = null;
            try
            {
                emailInvitationEntity = GetEmailInvitation(emailInvitationId);
                if (emailInvitationEntity != null)
                {
                    //If trying to update status from running to pending throw optimistic concurrency
                    if (emailInvitationEntity.Status.Equals(TaskStatus.Running.ToString()))
                    {
                        throw new System.Data.OptimisticConcurrencyException(
                            $"Trying to update running task to pending emailInvitationId {emailInvitationEntity.Id}, clientId {ClientId}");
                    }

                    emailInvitationEntity.Status = TaskStatus.Pending.ToString();
                    emailInvitationEntity.SendDateTime = DateTime.UtcNow;
                    // The Pending status is saved through the unit of work before the tracking
                    // task is updated.
                    UnitOfWork.SaveChanges();

                    //Send it to A4SVC to currently send this
                    DataContext.SystemTask.UpdateTrackingTask(emailInvitationEntity.Id, ClientId, TaskApplication.EmailDistribution, TaskStatus.Pending, DateTime.UtcNow, ScheduleType.Recurring, null);
                }
            }
            catch (OptimisticConcurrencyException ex)
            {
                Torrira.Diagnostic.Logger.Error(emailInvitationEntity.Id, null, ex, "Concurrency exception");
            }
        }

        public int GetRecipientPhoneCount(int distributionId, string[] exclusions)
        {

            Torrira.Diagnostic.Logger.Trace(distributionId, null, "GetRecipientPhoneCount");
            // Loads and filters the full phone list, then counts it, so the count always agrees
            // with GetRecipientPhones for the same exclusions.
            return GetRecipientPhones(distributionId, exclusions).Count();
        }

        public IEnumerable<RespondentDTO> GetRecipientPhones(int distributionId, string[] exclusions)
        {

            // Takes the distribution's recipients that have a non-empty phone and runs the query
            // at once with ToArray.
            var phones = (from d in UnitOfWork.Distributions
                          from r in d.Recipients
                          where d.Id == distributionId && !string.IsNullOrEmpty(r.Phone)
                          select new RespondentDTO
                          {
                              Id = r.Id,
                              Phone = r.Phone

                          }).ToArray();

            // With no exclusions the whole array is returned unchanged.
            if (exclusions == null || exclusions.Length == 0)
                return phones;

            // Each phone is normalized with StripPhone before the exclusion check. Entries in
            // exclusions only match when they are in that stripped form, and the comparison is
            // exact.
            return phones.Where(x => !exclusions.Contains(Evsano.Utilities.Validator.StripPhone(x.Phone)));
        }

        public int GetMonthlyEmailInvitationsCount()
        {
            // The month and year come from UTC, so the count follows the UTC calendar month, not
            // local time.
            int month = DateTime.UtcNow.Month;
            int year = DateTime.UtcNow.Year;
            // Counts history rows with status "Sent" whose TimeStampGMT falls in the current UTC
            // month and year; rows with no timestamp are skipped. Matching the year as well keeps
            // the same month of other years out of the count.
            return UnitOfWork.EmailInvitationHistories.Where(h => h.Status == "Sent" && h.TimeStampGMT.HasValue && h.TimeStampGMT.Value.Month == month && h.TimeStampGMT.Value.Year == year).Count();
        }

    }


}
