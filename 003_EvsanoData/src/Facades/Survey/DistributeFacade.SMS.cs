/*
 * Manages a survey's SMS distributions. It can update a distribution's settings, recipients and
 * sender configurations, and summarise delivery from its SMS history rows. It also picks sent
 * messages whose status should be refreshed, and pages respondents through a stored procedure.
 * Edits are made on UnitOfWork entity sets and saved in one SaveChanges call before the tracking
 * task and change log are touched. The status and refresh methods both read the distribution's
 * history rows and compare their numeric Status codes.
 */
using MessageStatus = Evsano.API.Enums.SMSMessageStatus;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;

using Evsano.API;
using Evsano.API.DTO;
using Evsano.API.Email;
using Evsano.API.Enums;
using Evsano.API.Survey;
using Evsano.Data.Converters;
using Evsano.Data.DataGrid;
using Evsano.Data.Respondent;
using Evsano.Framework.Utilities;
using Evsano.Model;
using Evsano.Model.EvsanoDatabase;
using Evsano.Model.Client;
using Evsano.Model.ClientDatabase;
using Evsano.Utilities;

namespace Evsano.Data.Facades.Survey
{
    public partial class DistributeFacade : DataContextFacade
    {
        /// <summary>
        /// Does nothing when no SMS distribution has this id. Otherwise it overwrites the scalar
        /// fields and then reconciles either the phone-number recipients or the respondent filter.
        /// It then reconciles the sender configuration links, saves, and updates the tracking task
        /// and change log.
        /// </summary>
        public void UpdateSMSDistribution(int surveyId, int userId, int distributionId, string name, string description, List<int> senderOutgoingConfigIds, string message, string image, DateTime? sendDate, SMSDistributionRecipientsDTO recipients, bool sendEmailsByBatch, int? batchSize, int? batchWaitingPeriod, bool useExclusionList, DistributionSetRespondentAccessExpirationOption accessExpiration, string accessExpirationValue)
        {
            SMS_Distribution distribution = UnitOfWork.Distributions.OfType<SMS_Distribution>().FirstOrDefault(d => d.Id == distributionId);
            if (distribution != null)
            {
                int? filterId = null;
                int respondentCount = 0;
                distribution.Name = InputSanitizer.SanitizeRequestInput(name);
                distribution.Description = InputSanitizer.SanitizeRequestInput(description);
                distribution.FromNumber = null;
                distribution.Message = message;
                distribution.Image = image;
                distribution.SurveyId = surveyId;
                distribution.SendDate = sendDate;
                // A send date makes the distribution Scheduled, otherwise New. The same status is
                // passed to UpdateTrackingTask after saving.
                distribution.Status = sendDate.HasValue ? (byte)TaskStatus.Scheduled : (byte)TaskStatus.New;
                // Batch size and waiting period are kept only when batching is on. Otherwise both
                // are cleared, even if values were passed.
                distribution.BatchSize = sendEmailsByBatch ? batchSize : null;
                distribution.WaitingPeriod = sendEmailsByBatch ? batchWaitingPeriod : null;
                distribution.UseExclusionList = useExclusionList;
                distribution.AccessExpiration = (byte)accessExpiration;
                // With the None option, any passed expiration value is replaced by an empty
                // string.
                distribution.AccessExpirationValue = accessExpiration == DistributionSetRespondentAccessExpirationOption.None ? string.Empty : accessExpirationValue;
                distribution.ModificationDate = DateTime.UtcNow;
                distribution.ModifiedBy = userId;

                // In the Numbers mode filterId stays null, so switching a distribution to numbers
                // clears its RespondentFilterId.
                if (recipients.RecipientType == SMSInvitationRecipientType.Numbers)
                {
                    Recipient[] previousRecipients = distribution.Recipients.ToArray();
                    // Numbers that fail Validator.ValidatePhone are dropped without error, and
                    // respondentCount counts only the numbers that pass.
                    Recipient[] newRecipients = recipients.Numbers.Where(r => Validator.ValidatePhone(r)).Select(r => new Recipient
                    {
                        Phone = r
                    }).ToArray();
                    respondentCount = newRecipients.Count();
                    // Recipients are matched by their Phone property, so an existing row whose
                    // number is still listed is kept as is rather than recreated.
                    IEqualityComparer<Recipient> comparer = new PropertyComparer<Recipient>("Phone", false, false);
                    // Example: stored {A, B} and new {B, C} give toAdd {C} and toRemove {A}, and B
                    // is untouched. Except also yields each matching phone once.
                    IEnumerable<Recipient> toAdd = newRecipients.Except(previousRecipients, comparer);
                    IEnumerable<Recipient> toRemove = previousRecipients.Except(newRecipients, comparer);
                    foreach (Recipient recipient in toAdd)
                    {
                        distribution.Recipients.Add(recipient);
                    }
                    foreach (Recipient recipient in toRemove)
                    {
                        distribution.Recipients.Remove(recipient);
                        // The recipient is also removed from the Recipients set, not just unlinked
                        // from the distribution's collection.
                        UnitOfWork.Recipients.Remove(recipient);
                    }
                }
                else
                {
                    RespondentFilter respondentFilter = RespondentFilterConverter.Convert(recipients.RespondentFilter, false);
                    filterId = respondentFilter.FilterId;
                    // A null or non-positive FilterId fails this test (null > 0 is false), so the
                    // filter is created instead of updated.
                    if (filterId > 0)
                    {
                        Context.Survey.UpdateRespondentFilter(filterId.Value, respondentFilter);
                    }
                    else
                    {
                        Context.Survey.CreateRespondentFilter(respondentFilter);
                    }
                    // FilterId is read again after the create or update call, so the stored id
                    // reflects any change those calls made to the filter object.
                    filterId = respondentFilter.FilterId;
                    // In filter mode the recipient count is the number of respondents the filter
                    // matches in this survey.
                    respondentCount = Context.Respondent[surveyId].GetRespondentCount(respondentFilter, false, true);
                }

                distribution.RespondentFilterCount = respondentCount;
                distribution.RespondentFilterId = filterId;

                Distributions_OutgoingSMSConfigurations[] previousSMSOutgoingConfigurations = distribution.Distributions_OutgoingSMSConfigurations.ToArray();
                // Distinct collapses repeated configuration ids, so passing the same id twice
                // creates one link row.
                Distributions_OutgoingSMSConfigurations[] newSMSOutgoingConfigurations = senderOutgoingConfigIds.Select(x => x).Distinct().Select(configId => new Distributions_OutgoingSMSConfigurations
                {
                    DistributionId = distribution.Id,
                    OutgoingConfigurationId = configId
                }).ToArray();

                // Links are matched on OutgoingConfigurationId only, with the same add/remove diff
                // as the recipients above.
                IEqualityComparer<Distributions_OutgoingSMSConfigurations> comparer2 = new PropertyComparer<Distributions_OutgoingSMSConfigurations>("OutgoingConfigurationId", false, false);
                IEnumerable<Distributions_OutgoingSMSConfigurations> toAdd2 = newSMSOutgoingConfigurations.Except(previousSMSOutgoingConfigurations, comparer2);
                IEnumerable<Distributions_OutgoingSMSConfigurations> toRemove2 = previousSMSOutgoingConfigurations.Except(newSMSOutgoingConfigurations, comparer2);
                foreach (Distributions_OutgoingSMSConfigurations recipient in toAdd2)
                {
                    distribution.Distributions_OutgoingSMSConfigurations.Add(recipient);
                }
                foreach (Distributions_OutgoingSMSConfigurations recipient in toRemove2)
                {
                    distribution.Distributions_OutgoingSMSConfigurations.Remove(recipient);
                    UnitOfWork.Distributions_OutgoingSMSConfigurations.Remove(recipient);
                }

                // Every change above is saved in this single call. The tracking task and change
                // log are written only after it succeeds.
                UnitOfWork.SaveChanges();
                DataContext.SystemTask.UpdateTrackingTask(distribution.Id, ClientId, TaskApplication.SMSDistribution, (TaskStatus)distribution.Status, distribution.SendDate);
                DataContext.System.AppendChangeLogWithDescription(surveyId, ClientId, userId, ChangeLogEventType.Survey_Changed, ChangeLogObjectType.Distribution, distribution.Id, name, $"##ChangeLog_SMSDistributionUpdate:{name}##");
            }
        }

        public SMSDistributionDTO GetSMSDistributionStatus(int distributionId)
        {
            // FirstOrDefault returns null for an unknown id, and the next line dereferences it
            // without a check.
            SMS_Distribution distribution = UnitOfWork.Distributions.OfType<SMS_Distribution>().Where(d => d.Id == distributionId).FirstOrDefault();
            List<Distributions_SMS_History> distributionsSMSHistory = distribution.Distributions_SMS_History.ToList();
            // Builds the latest history row per respondent, skipping rows with status 1, 4 or 5.
            // Rows are sorted newest first and GroupBy keeps that order within each group, so
            // FirstOrDefault picks the newest. Example: a respondent with status 6 at 10:00 and
            // status 2 at 11:00 counts as Bounced, not Delivered.
            List<Distributions_SMS_History> lastDistributionsSMSHistory = distributionsSMSHistory
                .Where(i => !new[] { 1, 4, 5 }.Any(x => x == i.Status))
                .OrderByDescending(i => i.TimeStamp)
                .GroupBy(i => i.RespondentId)
                .Select(i => i.FirstOrDefault())
                .ToList();

            // Sent counts distinct respondents with any history row. Delivered and Bounced use
            // only each respondent's latest row. Started (status 4) and Completed (status 5) count
            // every matching row, not distinct respondents.
            return new SMSDistributionDTO
            {
                Id = distribution.Id,
                Name = distribution.Name,
                SendDate = distribution.SendDate,
                Status = distribution.Status,
                StatusMessage = distribution.StatusMessage,
                Recipients = distribution.RespondentFilterCount,
                Sent = distributionsSMSHistory.Select(i => i.RespondentId).Distinct().Count(),
                Delivered = lastDistributionsSMSHistory.Count(i => i.Status == 6),
                Bounced = lastDistributionsSMSHistory.Count(i => new[] { 2, 7, 9, 8, 10 }.Any(x => x == i.Status)),
                Started = distributionsSMSHistory.Count(i => i.Status == 4),
                Completed = distributionsSMSHistory.Count(i => i.Status == 5)
            };
        }

        /// <summary>
        /// Returns null when the distribution is missing or the client has no
        /// SMSProviderType.Mailjet configuration, and in both cases the ref list is left unchanged.
        /// Otherwise it returns the Sent rows still awaiting a final status and replaces the ref
        /// list with the configurations those rows used.
        /// </summary>
        public List<Distributions_SMS_History> GetSMSDistributionRespondentToRefreshList(int distributionId, ref List<OutgoingSMSConfiguration> outgoingSMSConfigurations)
        {
            List<Distributions_SMS_History> refreshRespondentList = null;

            SMS_Distribution distribution = UnitOfWork.Distributions.OfType<SMS_Distribution>().Where(d => d.Id == distributionId).FirstOrDefault();
            if (distribution != null)
            {
                List<OutgoingSMSConfiguration> mailjetOutgoingSMSConfigurations = DataContext.System.GetOutgoingSMSConfigurationForClient(ClientId).Where(x => x.AccountType == SMSProviderType.Mailjet).ToList();
                List<Distributions_SMS_History> distributionsSMSHistory = distribution.Distributions_SMS_History.ToList();
                if (mailjetOutgoingSMSConfigurations?.Any() == true)
                {
                    // Candidate rows are in Sent status, carry a provider MessageId and name a
                    // positive outgoing configuration.
                    List<Distributions_SMS_History> lastDistributionsSMSHistory = distributionsSMSHistory
                        .Where(i => i.Status == (byte)MessageStatus.Sent 
                        && !string.IsNullOrWhiteSpace(i.MessageId) 
                        && i.OutgoingConfigurationId > 0).ToList();

                    // Respondents with any row in Delivered, Bounced, Error, Sending or
                    // Undelivered status already have a newer outcome and are excluded below.
                    List<int?> respondentWithNewDistributionStatuses = distributionsSMSHistory
                        .Where(i => new[] { (byte)MessageStatus.Delivered, (byte)MessageStatus.Bounced, (byte)MessageStatus.Error, (byte)MessageStatus.Sending, (byte)MessageStatus.Undelivered }.Any(x => x == i.Status))
                        .Select(x => x.RespondentId).ToList();

                    // Example: respondent 7 has a Sent row via config 3 and no later-status row,
                    // and config 3 is a Mailjet one, so the row is kept. If respondent 7 also had
                    // a Delivered row, it would be dropped.
                    refreshRespondentList = lastDistributionsSMSHistory.Where(a => !respondentWithNewDistributionStatuses.Any(x => x == a.RespondentId) && mailjetOutgoingSMSConfigurations.Select(r => r.Id).Any(t => t == a.OutgoingConfigurationId)).ToList();
                    // The ref list is narrowed to the Mailjet configurations that appear in the
                    // refresh rows, so the caller gets only the configurations it needs to query.
                    outgoingSMSConfigurations = mailjetOutgoingSMSConfigurations.Where(a => refreshRespondentList.Select(b => b.OutgoingConfigurationId).ToArray().Any(x => x == a.Id)).ToList();
                }
            }

            return refreshRespondentList;
        }

        public IEnumerable<Distributions_OutgoingSMSConfigurations> GetSMSDistributionOutgoingConfigurations(int distributionId)
        {
            // Returns the link rows for the distribution as a list. It is null only if the entity
            // set itself is null.
            return UnitOfWork.Distributions_OutgoingSMSConfigurations?.Where(d => d.DistributionId == distributionId)?.ToList();
        }

        /// <summary>
        /// Pages, sorts, searches and filters the distribution's respondents in the client database
        /// via the A4S_sp_GetSMSDistributionRespondents stored procedure.
        /// </summary>
        public DataTableResultDTO<SMSDistributionRespondentDTO> GetSMSDistributionRespondents(DataTableParamsDTO tableParams, int surveyId, int distributionId)
        {
            var result = new DataTableResultDTO<SMSDistributionRespondentDTO>()
            {
                Echo = tableParams.Echo
            };
            // Search text is sent only when the table request is flagged as a search, otherwise an
            // empty string.
            string search = tableParams.IsSearch ? tableParams.Search : string.Empty;
            // The status quick filter is passed through unchanged to the procedure's status
            // parameter.
            string status = DataTableHelper.GetQuickFilterParam<string>(tableParams, "status");

            // The client model and the A4S connection string are both resolved for the current
            // ClientId. The model goes to ExecuteSQLQuery together with the command.
            Evsano.Model.Client.IUnitOfWork clientDBContext = EFDataManager.Current.GetClientModel(ClientId);
            string connectionString = DataContext.Config.GetClientDBConnectionString(ClientId, AcuityDbTypes.A4S);

            using (SqlConnection connection = new SqlConnection(connectionString))
            {
                using (SqlCommand command = new SqlCommand("A4S_sp_GetSMSDistributionRespondents", connection))
                {
                    command.CommandType = CommandType.StoredProcedure;
                    command.Parameters.AddWithValue("surveyId", surveyId);
                    command.Parameters.AddWithValue("distributionId", distributionId);
                    command.Parameters.AddWithValue("search", search);
                    command.Parameters.AddWithValue("sort", DataTableHelper.GetSqlSort(tableParams));
                    // Start and end indexes come from the table paging parameters, so the
                    // procedure returns only the requested page.
                    command.Parameters.AddWithValue("startIndex", DataTableHelper.GetSqlIndexStart(tableParams));
                    command.Parameters.AddWithValue("endIndex", DataTableHelper.GetSqlIndexEnd(tableParams));
                    command.Parameters.AddWithValue("status", status);

                    // The connection must be open before ExecuteSQLQuery runs the command. Both
                    // connection and command are disposed by the using blocks.
                    connection.Open();
                    result = DataTableHelper.ExecuteSQLQuery<SMSDistributionRespondentDTO>(clientDBContext, command, tableParams);
                }
            }

            return result;
        }
    }
}
