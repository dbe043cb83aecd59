/*
 * Reads a distribution's respondents through a stored procedure. Lists bounced email invitations
 * and failed SMS sends for a survey, and stops the distributions of deleted surveys. Copies chosen
 * distributions into another survey in two passes, so that copied reminders can point at the
 * copied invitations they remind about. Then rewrites each copied respondent filter's distribution
 * references from source ids to the new copy ids. A private helper turns a JSON schedule into a
 * UTC start date, or null for a past or missing schedule.
 */
using Evsano.API.DTO;
using Evsano.API.Enums;
using Evsano.API.Schedule;
using Evsano.API.Survey;
using Evsano.Data.DataGrid;
using Evsano.Data.Exceptions;
using Evsano.Data.Respondent;
using Evsano.Data.Schedule;
using Evsano.Model.ClientDatabase;
using Evsano.Resources;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using System.Transactions;

namespace Evsano.Data.Facades.Survey
{
    public partial class DistributeFacade:DataContextFacade
    {
        public DataTableResultDTO<DistributionRespondentDTO> GetDistributionRespondents(DataTableParamsDTO tableParams, int surveyId, int distributionId)
        {
            // Echo is sent back unchanged so the grid can match this response to the request that
            // produced it.
            var dto = new DataTableResultDTO<DistributionRespondentDTO>()
            {
                Echo = tableParams.Echo
            };

            // When the grid is not searching, the procedure gets an empty search string rather
            // than stale text.
            string search = tableParams.IsSearch ? tableParams.Search : string.Empty;

            // The "status" quick filter from the grid becomes the procedure's dispositionCode
            // parameter.
            var dispositionCode = DataTableHelper.GetQuickFilterParam<int?>(tableParams, "status");

            // The client model is passed to ExecuteSQLQuery together with the command.
            var unitOfWork = EFDataManager.Current.GetClientModel(ClientId);

            // The procedure runs against the client's A4S database, not the main data context.
            var connStr = DataContext.Config.GetClientDBConnectionString(ClientId, AcuityDbTypes.A4S);

            {
                using (var conn = new SqlConnection(connStr))
                {
                    using (var sqlCommand = new SqlCommand("A4S_sp_GetDistributionRespondents", conn))
                    {
                        sqlCommand.CommandType = System.Data.CommandType.StoredProcedure;

                        sqlCommand.Parameters.AddWithValue("surveyId", surveyId);
                        sqlCommand.Parameters.AddWithValue("distributionId", distributionId);
                        sqlCommand.Parameters.AddWithValue("search", search);
                        // Sort and the start/end row indexes come from the grid paging state, so
                        // paging and ordering happen inside the procedure.
                        sqlCommand.Parameters.AddWithValue("sort", DataTableHelper.GetSqlSort(tableParams));
                        sqlCommand.Parameters.AddWithValue("startIndex", DataTableHelper.GetSqlIndexStart(tableParams));
                        sqlCommand.Parameters.AddWithValue("endIndex", DataTableHelper.GetSqlIndexEnd(tableParams));

                        sqlCommand.Parameters.AddWithValue("dispositionCode", dispositionCode);

                        conn.Open();

                        // The using blocks dispose the command and connection as soon as
                        // ExecuteSQLQuery returns, so the result has to be fully read by then.
                        return DataTableHelper.ExecuteSQLQuery<DistributionRespondentDTO>(unitOfWork, sqlCommand, tableParams);
                    }
                }
            }
        }

        public bool HasDistributions(int surveyId)
        {
            // True if the survey has a distribution of any type, whatever its status.
            return UnitOfWork.Distributions.Any(d=>d.SurveyId == surveyId);
        }

        public IEnumerable<DistributionRespondentDTO> GetBounces(int surveyId)
        {
            // Yields one row per "Bounced" history entry, so an invitation that bounced twice
            // appears twice. ToArray runs the query before returning.
            return (from ei in UnitOfWork.EmailInvitations
                    join ih in UnitOfWork.EmailInvitationHistories on ei.Id equals ih.InvitationId
                    where ei.ProjectId == surveyId
                    && ih.Status == "Bounced"
                    select new DistributionRespondentDTO()
                    {
                        // A missing respondent id becomes 0 and a missing timestamp becomes
                        // DateTime.MinValue, so callers must treat those values as unknown.
                        RespondentId = (int)(ih.RespondentId ?? 0),
                        RespondentEmail = ih.RecipientEmail,
                        AccessDate = (DateTime)(ih.TimeStampGMT ?? DateTime.MinValue),
                        EmailInvitationMessage = ih.Message
                    }).ToArray();
        }

        public IEnumerable<SMSDistributionRespondentDTO> GetUndeliverables(int surveyId)
        {
            // Only SMS distributions are joined, so email failures never show up here.
            return (from d in UnitOfWork.Distributions.OfType<SMS_Distribution>()
                    join dh in UnitOfWork.Distributions_SMS_History on d.Id equals dh.DistributionId
                    where d.SurveyId == surveyId
                    && dh.Status == 2 /*fail*/
                    select new SMSDistributionRespondentDTO()
                    {
                        RespondentId = (int)(dh.RespondentId ?? 0),
                        RespondentPhone = dh.RecipientPhone,
                        AccessDate = (DateTime)(dh.TimeStamp ?? DateTime.MinValue),
                        Message = dh.Message
                    }).ToArray();
        }

        public void StopDeletedSurveyDistributions(int userId)
        {
            // Ids are materialized with ToList before any update, so the status changes do not run
            // while the query is still being read. Distributions that are already stopped are set
            // to Stopped again.
            foreach (var id in (from d in UnitOfWork.Distributions
                                join s in UnitOfWork.Surveys on d.SurveyId equals s.Id
                                where s.Status == (int)SurveyStatus.Deleted
                                select d.Id).ToList())
            {
                UpdateDistributionStatus(userId, id, TaskStatus.Stopped);
            }
        }

        public void CopyDistributions(IEnumerable<int> sourceDistributionIds, int destinationSurveyId, int userId, TimeZoneInfo timeZone)
        {
            // Ids for which GetDistribution returns null are skipped without error.
            var sourceDistributions = sourceDistributionIds.Select(i => GetDistribution(i)).Where(d=> d != null).ToArray();
            var copiedDistributions = new List<Tuple<Distribution, Distribution>>();

            //first copy Respondent and SMS distributions
            //and also email distributions which are not reminders
            foreach (var d in sourceDistributions.Where(d => d.DistributionType != DistributionType.Reminder))
            {
                Distribution copiedDistribution = null;

                switch (d.DistributionType)
                {
                    case DistributionType.Email:
                        copiedDistribution = CopyEmailDistribution(
                            (EmailDistribution)d
                            , destinationSurveyId
                            , userId
                            , timeZone);
                        break;
                    case DistributionType.SMS:
                        copiedDistribution = CopySMSDistribution(
                            (SMS_Distribution)d
                            , destinationSurveyId
                            , userId
                            , timeZone);
                        break;
                    case DistributionType.Respondent:
                        // Popup copies are not added to copiedDistributions, so filter references
                        // to popup distributions keep their source ids.
                        CopyPopupDistribution((PopUpDistribution)d, destinationSurveyId, userId);
                        break;
                }

                if (copiedDistribution != null)
                {
                    copiedDistributions.Add(new Tuple<Distribution, Distribution>(d, copiedDistribution));
                }
            }

            //second copy email reminder distributions
            //because it has reference to a email distribution
            //which we have added to queue for copying in first iteration
            foreach (var d in sourceDistributions.Where(d => d.DistributionType == DistributionType.Reminder))
            {
                var reminder = (EmailDistribution)d;

                int? reminderOfInvitationId = null;
                // A reminder whose target invitation was not among the copied distributions is
                // copied with a null reminder reference.
                if (reminder.EmailInvitation.ReminderOfInvitationId != null)
                {
                    // The "as" casts turn SMS pairs into nulls, which the FirstOrDefault predicate
                    // then excludes. Only copied email pairs can match.
                    var copiedReminderOf = copiedDistributions
                        .Select(t => new Tuple<EmailDistribution, EmailDistribution>(t.Item1 as EmailDistribution, t.Item2 as EmailDistribution))
                        .FirstOrDefault(t => t.Item1 != null && t.Item2 != null && t.Item1.EmailInvitationId == reminder.EmailInvitation.ReminderOfInvitationId);

                    if (copiedReminderOf != null)
                    {
                        reminderOfInvitationId = copiedReminderOf.Item2.EmailInvitationId;
                    }
                }

                var copiedReminder = CopyEmailDistribution((EmailDistribution)reminder, destinationSurveyId, userId, timeZone, reminderOfInvitationId);

                copiedDistributions.Add(new Tuple<Distribution, Distribution>(reminder, copiedReminder));
            }

            // Filters are rewritten only after both passes, so that references to reminders copied
            // in the second pass are mapped too.
            UpdateCopiedDistritbutionsFilters(copiedDistributions);
        }

        private void UpdateCopiedDistritbutionsFilters(IList<Tuple<Distribution, Distribution>> distributionsMap)
        {
            // Maps each source id to its copy id. The same source id passed twice makes
            // ToDictionary throw, after both copies have already been made.
            var distributionIdsMap = distributionsMap.ToDictionary(x => x.Item1.Id, y => y.Item2.Id);
            foreach (var t in distributionsMap)
            {
                var respondentFilterId = 0;

                // Email and reminder copies count a filter only when their recipient type is
                // FilterSet. SMS copies count any filter id that is set.
                if (t.Item2.DistributionType == DistributionType.Email || t.Item2.DistributionType == DistributionType.Reminder)
                {
                    var email = (EmailDistribution)t.Item2;
                    if (email != null && email.InvitationRecipientType == EmailInvitationRecipientType.FilterSet)
                    {
                        respondentFilterId = email.EmailInvitation.RespondentFilterId;
                    }
                } else if (t.Item2.DistributionType == DistributionType.SMS)
                {
                    var sms = (SMS_Distribution)t.Item2;
                    if (sms != null)
                    {
                        if(sms.RespondentFilterId.HasValue)
                        {
                            respondentFilterId = sms.RespondentFilterId.Value;
                        }
                    }
                }

                // Zero means the copy has no filter, so there is nothing to remap.
                if (respondentFilterId > 0)
                {
                    // The filter is looked up under the destination survey, the survey that owns
                    // the copy.
                    var respondentFilter = Context.Survey.GetRespondentFilter(t.Item2.SurveyId, respondentFilterId);

                    if (respondentFilter != null)
                    {

                        // With map {10→42}, a list [10, 7] becomes [42, 7]. Ids outside the copied
                        // set stay as they are.
                        respondentFilter.EmailSentDistributions = respondentFilter.EmailSentDistributions.Select(x => distributionIdsMap.ContainsKey(x) ? distributionIdsMap[x] : x).ToList();
                        respondentFilter.EmailReceivedDistributions = respondentFilter.EmailReceivedDistributions.Select(x => distributionIdsMap.ContainsKey(x) ? distributionIdsMap[x] : x).ToList();
                        respondentFilter.EmailNotReceivedDistributions = respondentFilter.EmailNotReceivedDistributions.Select(x => distributionIdsMap.ContainsKey(x) ? distributionIdsMap[x] : x).ToList();

                        // The remapped lists are saved back under the same filter id.
                        Context.Survey.UpdateRespondentFilter(respondentFilterId, respondentFilter);
                    }
                }
            }
        }

        private DateTime? FindDistributionSendDate(string schedule, TimeZoneInfo timeZone)
        {
            DateTime? startDate = null;
            // A null, empty or whitespace schedule yields null without deserializing.
            if (!string.IsNullOrWhiteSpace(schedule))
            {
                var scheduleDef = JsonConvert.DeserializeObject<ScheduleDefinition>(schedule);

                var initialOccurenceUTC = ScheduleHelper.GetInitialOccurence(scheduleDef, false, timeZone, null);
                if (initialOccurenceUTC != null)
                {
                    // An occurrence not marked UTC is taken as local to timeZone and converted
                    // with the DST-aware helper.
                    startDate = initialOccurenceUTC.Value.Kind == DateTimeKind.Utc ? initialOccurenceUTC.Value : initialOccurenceUTC.Value.DstSafeConvertTimeToUtc(timeZone);
                    // The test includes equality: an occurrence at 09:00 UTC checked at 10:00 UTC
                    // gives null, and one falling exactly on the current UTC instant does too.
                    if (startDate <= DateTime.UtcNow) //schedule will be in past
                    {
                        startDate = null; //start asap
                    }
                }
            }

            return startDate;
        }

    }
}
