/*
 * Runs one pass of an SMS distribution. ExecuteTask first checks that the survey is active.
 * InitializeTask then picks the batching mode, loads the survey variables that the message's
 * lookup fields refer to, and builds one sender per outgoing configuration. GetRecipientDataSource
 * fetches a batch of recipients, either through a respondent filter or from the distribution's
 * phone list minus phones already sent. Parallel.ForEach passes each recipient to SendSMS,
 * rotating through the senders by index, and every attempt writes history rows. FinalizeTask then
 * either reschedules the next batch or marks the distribution complete, working out the next
 * recurrence. The finally block records task history, keeps the recurring task and sends the
 * notification email.
 */
using Evsano.API.Email;
using Evsano.API.Entities;
using Evsano.API.Enums;
using Evsano.API.Responses;
using Evsano.API.SAT;
using Evsano.API.Schedule;
using Evsano.API.Survey;
using Evsano.Data;
using Evsano.Data.Facades.Licensing;
using Evsano.Data.Respondent;
using Evsano.Data.Schedule;
using Evsano.Data.SurveyDataModel;
using Evsano.Framework.Configuration;
using Evsano.Model;
using Evsano.Model.EvsanoDatabase;
using Evsano.Model.ClientDatabase;
using Evsano.Utilities;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using Twilio.Exceptions;
using Torrira.Diagnostic;
using Torrira.EmailManagement.Business;
using Torrira.SAT.BLL;
using Torrira.SAT.BLL.Interfaces;
using Torrira.SAT.BLL.SMS;
using Torrira.Util;
using Resources;
using TaskStatus = Evsano.API.Enums.TaskStatus;

namespace Torrira.EmailManagement.Task.Sender
{
    /// <summary>
    /// The inherited ExecuteTask override is the entry point. Fields filled by InitializeTask must
    /// be set before the filter, recipient and send helpers run.
    /// </summary>
    public class SMSSenderTask : SenderTask
    {
        /// <summary>
        /// Row limit for a batch when the distribution is not in SplitIntoBatch mode. In that mode
        /// BatchSize is non-null, so this value is only reached outside it.
        /// </summary>
        private const int DEFAULT_BATCH_SIZE = 500;
        /// <summary>
        /// Minutes to wait before the next batch, used when WaitingPeriod is null or batching is
        /// not split.
        /// </summary>
        private const int DEFAULT_WAIT_PERIOD = 1;
        private SMS_Distribution Distribution { get; set; }
        private ILicenseFacade LicenseFacade { get; set; }
        /// <summary>
        /// Set only in FinalizeTask's recurring branch; otherwise null when passed to
        /// SendNotificationEmail.
        /// </summary>
        private ScheduleDefinition Schedule { get; set; }
        /// <summary>
        /// Next recurrence in UTC, computed only when the schedule is recurring; null otherwise or
        /// when no occurrence remains.
        /// </summary>
        private DateTime? NextExecutionDate { get; set; }
        /// <summary>
        /// Lookup field names found in the message by LoadSurveyVariables; also added to the
        /// respondent filter's question aliases.
        /// </summary>
        private IEnumerable<string> LookupQuestionVariables;
        private IEnumerable<IVariable> PipingQuestionVariables;
        private IEnumerable<SurveyPropertyDTO> CustomProperties;
        private string defaultLanguage;
        /// <summary>
        /// Built in InitializeTask in the order of the configuration ids and never empty once
        /// built, because an empty id list throws first.
        /// </summary>
        private ISMSSenderService[] senders;
        /// <summary>
        /// Switched to SplitIntoBatch by InitializeTask when BatchSize is set; otherwise it keeps
        /// the enum's default value.
        /// </summary>
        private DeliveryThroughput DeliveryThroughput;
        /// <summary>
        /// Held only for the duration of ExecuteTask and cleared in its finally block.
        /// </summary>
        private IQuestionnaireContext questionnaireContext;
        public SMSSenderTask(Evsano.Model.EvsanoDatabase.Task task, SMS_Distribution distribution)
            : base(task.TaskId, task.ClientId, distribution.SurveyId, task.ScheduleDateTime, distribution.Id, distribution.EmailNotificationId, distribution.AccessExpiration, distribution.AccessExpirationValue)
        {
            DistributionId = distribution.Id;
            Distribution = distribution;
            LicenseFacade = DataContext.Current.License;
        }

        /// <summary>
        /// Builds the provider client for one outgoing configuration id. Ids of zero or below, and
        /// ids the lookup cannot find for this client, throw. The throw propagates through
        /// InitializeTask to ExecuteTask's catch, which stops the whole distribution.
        /// </summary>
        private ISMSSenderService CreateSender(int outConfigId)
        {
            OutgoingSMSConfiguration outgoingConfiguration = null;
            if (outConfigId > 0)
            {
                outgoingConfiguration = DataContext.System.GetOutgoingSMS(outConfigId, null, ClientId);
            }

            if (outgoingConfiguration == null)
            {
                // Throwing an error and fail the distribution if no outgoing configuration was specified
                throw new Exception(string.Format("Unknown source outgoing config id({0}) for client {1}", outConfigId, ClientId));
            }

            // Any provider type not listed falls through default into the Mailjet case. Twilio is
            // initialized with the configuration's Number, while the hub and Mailjet services get
            // its Name.
            switch (outgoingConfiguration.AccountType)
            {
                case SMSProviderType.Twilio:
                {
                    // The configured Unsubscribe_Url has its "A4S/Unsubscribe" segment replaced by
                    // "A4S/", ignoring case. The Twilio service therefore receives the URL's base
                    // path.
                    var instance = new TwilioSenderService(Regex.Replace(ConfigManager.ApplicationConfig.GetString("Unsubscribe_Url"), "A4S/Unsubscribe", "A4S/", RegexOptions.IgnoreCase), ClientId, Distribution.SurveyId, Distribution.Id);
                    instance.InitializeSenderService(outgoingConfiguration.Number, outgoingConfiguration.AuthenticationId, outgoingConfiguration.AuthenticationToken);
                    return instance;
                }
                case SMSProviderType.TorriraSmsHub:
                    {
                        var instance = new TorriraSmsHubSenderService(DataContext.Current.TorriraSmsHubFacade, Distribution.Id, Distribution.SurveyId);
                        instance.InitializeSenderService(outgoingConfiguration.Name, outgoingConfiguration.AuthenticationId, outgoingConfiguration.AuthenticationToken);
                        return instance;
                    }
                default:
                case SMSProviderType.Mailjet:
                {
                    var instance = new MailjetSenderService();
                    instance.InitializeSenderService(outgoingConfiguration.Name, outgoingConfiguration.AuthenticationToken, outgoingConfiguration.Id);
                    return instance;
                }
            }
        }

        /// <summary>
        /// Round-robin choice of sender by loop index. For example, with 3 senders, index 7 gives 7
        /// % 3 = 1, the second sender.
        /// </summary>
        private ISMSSenderService GetSender(long index)
        {
            var pos = index % senders.Length;
            return senders[pos];
        }

        /// <summary>
        /// Prepares the piping data that SendSMS passes to ReplaceLookupFields. It must run before
        /// GetRecipientFilter, which iterates LookupQuestionVariables.
        /// </summary>
        private void LoadSurveyVariables()
        {
            // The questionnaire context uses an extended timeout.
            questionnaireContext = ContextProvider.GetQuestionnaireContextWithExtendedTimeout(ClientId, Distribution.SurveyId);
            var lookupParser = new LookupFieldParser();
            LookupQuestionVariables = lookupParser.GetQuestionVariables(new[] { Distribution.Message });
            // Only questionnaire variables whose names appear as lookup fields in the message are
            // kept, materialized once so every parallel send reuses them.
            PipingQuestionVariables = questionnaireContext.Variables.GetByName(LookupQuestionVariables).ToList();
            defaultLanguage = questionnaireContext.QuestionnaireVersion.SurveyOption.DefaultLanguage;
            CustomProperties = DataContext.Current.Survey.GetSurveyCustomProperties(Distribution.SurveyId);
        }

        /// <summary>
        /// A null return means there is no stored filter, and recipients come from the
        /// distribution's phone list instead.
        /// </summary>
        protected override RespondentFilter GetRecipientFilter(bool excludeSentRespondents)
        {
            if (Distribution.RespondentFilterId.HasValue)
            {
                var filter = BLManager.GetRespondentFilter(ClientId, Distribution.SurveyId, Distribution.RespondentFilterId.Value);
                // If the stored filter id resolves to nothing, an empty filter for the survey is
                // used, so the filter path is still taken.
                if (filter == null)
                {
                    filter = new RespondentFilter(ClientId, Distribution.SurveyId);
                }

                foreach (var qAlias in LookupQuestionVariables)
                {
                    // The ContainsKey check keeps Add from being called twice for an alias the
                    // stored filter already has.
                    if (!filter.QuestionAlias.ContainsKey(qAlias))
                        filter.QuestionAlias.Add(qAlias, false);
                }
                // Respondents without a phone, or with an empty one, are never selected.
                filter.AdditionnalSqlWhereClause += " AND ResPhone is not null AND ResPhone != ''";
                if (excludeSentRespondents)
                {
                    // Drops respondents that already have any SMS history row for this
                    // distribution, so each new batch moves on to unsent respondents.
                    // GetAllRecipientsCount passes false to count the whole audience.
                    filter.AdditionnalSqlWhereClause += " AND (SELECT COUNT(*) FROM [Distributions_SMS_History] WITH(NOLOCK) WHERE [RespondentId] = [ResRespondent] AND [DistributionId]=" + Distribution.Id + ") = 0";
                }
                return filter;
            }

            return null;
        }

        /// <summary>
        /// Returns null when the phone list is empty or no respondents could be created. Example:
        /// in SplitIntoBatch mode with BatchSize 200, the filter query is limited to 200 rows;
        /// otherwise to 500. Only the filter path applies the limit.
        /// </summary>
        private IEnumerable<DataInfo> GetRecipientDataSource(int clientId)
        {
            IEnumerable<DataInfo> recipients = null;
            var batchSize = DeliveryThroughput == DeliveryThroughput.SplitIntoBatch ? Distribution.BatchSize ?? DEFAULT_BATCH_SIZE : DEFAULT_BATCH_SIZE;

            if (RespondentFilter != null)
            {
                RespondentFilter.AddSuffixToQuestions = true;
                recipients = BLManager.GetRespondents(RespondentFilter, batchSize).Rows.Cast<DataRow>().Select(row => new DataInfo(row)).ToArray();
            }
            else
            {
                var phones = DataContext.Current.Distribute.GetRecipientPhones(Distribution.Id, GetExclusions());
                if (phones.Any())
                {
                    // Phones are stripped so they compare equal to the stripped history phones in
                    // the Except below.
                    var numbers = phones.Select(x => Validator.StripPhone(x.Phone));

                    // Get previously sent phones to filter out
                    var sentRespondentsIds = DataContext.Config.GetClientEntities(clientId).Distributions_SMS_History.Where(x => x.DistributionId == Distribution.Id && x.RespondentId != null).Select(y => y.RecipientPhone).Distinct().ToArray();

                    if (sentRespondentsIds.Any())
                    {
                        // Enumerable.Except also removes duplicate numbers, so a number listed
                        // twice gets at most one respondent.
                        numbers = numbers.Except(sentRespondentsIds.Select(x => Validator.StripPhone(x)));
                    }

                    // Respondents are created for the remaining numbers with the task's access
                    // expiration date, then read back as DataInfo rows.
                    var respondents = BLManager.CreateSMSRespondentsForDistribution(ClientId, Distribution.SurveyId, GetAccessExpirationDate(), numbers);

                    if (respondents.Any())
                    {
                        recipients = BLManager.GetRespondentDataInfo(respondents);
                    }
                }
            }
            return recipients;
        }

        /// <summary>
        /// An empty array means no exclusions when the distribution does not use the exclusion
        /// list.
        /// </summary>
        private string[] GetExclusions()
        {
            if (!Distribution.UseExclusionList)
                return new string[0];

            return DataContext.Current.Distribute.GetExcludedPhones(Distribution.SurveyId);
        }

        /// <summary>
        /// Counts recipients from the same source GetRecipientDataSource uses. FinalizeTask uses it
        /// to decide whether another batch is needed.
        /// </summary>
        private int GetRecipientCount()
        {
            return RespondentFilter == null ?
                 DataContext.Current.Distribute.GetRecipientPhoneCount(Distribution.Id, GetExclusions()) :
                 BLManager.GetRespondentCount(RespondentFilter, false, true);
        }

        private int GetAllRecipientsCount()
        {
            // Builds its own filter with sent respondents kept. The total reported when the status
            // becomes Running therefore includes recipients of earlier batches.
            var respondentFilter = Distribution.RespondentFilterId.HasValue ? GetRecipientFilter(false) : null;

            return respondentFilter == null ?
                 DataContext.Current.Distribute.GetRecipientPhoneCount(Distribution.Id, GetExclusions()) :
                 BLManager.GetRespondentCount(respondentFilter, false, true);
        }

        /// <summary>
        /// Records a failed recipient with two history rows and increments the survey's bounce
        /// counter by 1. The first row is a Sent row carrying the outgoing config id; the second is
        /// an error row with the reason. A null recipient id is stored as 0.
        /// </summary>
        private void TrackInvalidNumber(int? recipientId, string recipientPhone, string reason, int? outgoingConfigId, int? errorCode = null, SMSProviderType providerType = SMSProviderType.Twilio)
        {
            var dataContext = DataContext.Get(ClientId);

            //To update the surveys broken date system when the type of distribution is SMS
            dataContext.Distribute.CreateSMSDistributionHistory(Distribution.SurveyId, Distribution.Id, recipientId ?? 0, recipientPhone, SMSMessageStatus.Sent, null, null, outgoingConfigId);

            // In case of Twilio we try to translate the error code into the descriptive text
            if (providerType == SMSProviderType.Twilio)
            {
                if (errorCode.HasValue)
                {
                    string twilioReason = string.Empty;
                    // TryGetValue leaves twilioReason null when the code is unknown, so the blank
                    // check below keeps the original reason.
                    TwilioStatusHandler.TwilioSMSErrors.TryGetValue(errorCode.Value, out twilioReason);
                    if (!string.IsNullOrWhiteSpace(twilioReason))
                    {
                        reason = twilioReason;
                    }
                }
            }

            // Twilio errors get a status derived from the error code; every other provider gets
            // Error.
            dataContext.Distribute.CreateSMSDistributionHistory(Distribution.SurveyId, Distribution.Id, recipientId ?? 0, recipientPhone, providerType == SMSProviderType.Twilio ? new TwilioStatusHandler().GetSMSMessageErrorStatus(errorCode) : SMSMessageStatus.Error,
                reason, null, null);
            dataContext.Survey.IncrementProjectBounceEmails(Distribution.SurveyId, 1);
        }

        private int? GetRespondentId(DataInfo recipient)
        {
            // A DBNull respondent id becomes null. Callers substitute 0 with res ?? 0.
            return recipient["ResRespondent"] != DBNull.Value ? Convert.ToInt32(recipient["ResRespondent"]) : (int?)null;
        }

        /// <summary>
        /// A recipient with a DBNull phone is skipped silently with no history row. An invalid
        /// phone goes to TrackInvalidNumber. Any exception during building or sending is also
        /// tracked there, so nothing propagates to the parallel loop.
        /// </summary>
        private void SendSMS(ISMSSenderService sender, DataInfo recipient)
        {
            var res = GetRespondentId(recipient);

            string recipientPhone = null;
            var senderProviderType = sender.ProviderType;

            if (recipient["ResPhone"] != DBNull.Value)
            {
                recipientPhone = recipient["ResPhone"].ToString().Trim();
            }

            if (recipientPhone != null)
            {
                if (!Validator.ValidatePhone(recipientPhone))
                {
                    TrackInvalidNumber(res, recipientPhone, "Invalid number", sender.OutgoingConfigurationId, null, senderProviderType);
                    return;
                }

                try
                {
                    // HTML is stripped from the template before lookup fields are replaced, so
                    // each recipient's message is plain text.
                    var strippedMsg = Html.StripHtmlTags(Distribution.Message, false, true);
                    var message = new LookupFieldParser().ReplaceLookupFields(strippedMsg, recipient, ClientId, Distribution.SurveyId, Distribution.Id, Distribution.Id, res ?? 0, PipingQuestionVariables, CustomProperties, defaultLanguage, true, false, false);
                    // Only these two entities are decoded. Because &nbsp; is replaced first,
                    // "&amp;nbsp;" becomes the literal text "&nbsp;".
                    message = message.Replace("&nbsp;", " ").Replace("&amp;", "&");

                    //Send to sms gateway provider service (twilio,mailjet etcc...)
                    string msgID = string.Empty, errorMessage = string.Empty;
                    SMSMessageStatus status = SMSMessageStatus.Sending;
                    // The provider reports the message id, error text and status back through the
                    // ref arguments. The status starts as Sending.
                    sender.SendMessage(recipientPhone, message, res ?? 0, ref msgID, ref errorMessage, ref status, Distribution.Image);

                    // Update individual smshistory and track bounces
                    DataContext.Get(ClientId).Distribute.CreateSMSDistributionHistory(Distribution.SurveyId, Distribution.Id, res ?? 0, recipientPhone, SMSMessageStatus.Sent, null, msgID, sender.OutgoingConfigurationId);

                    // A second history row is written only when the provider returned a message id
                    // and a status beyond Sending or Sent. A Delivered row stores no error text;
                    // any other such status stores the provider's error message.
                    if (!string.IsNullOrWhiteSpace(msgID) && (status != SMSMessageStatus.Sending && status != SMSMessageStatus.Sent))
                        DataContext.Get(ClientId).Distribute.CreateSMSDistributionHistory(Distribution.SurveyId, Distribution.Id, res ?? 0, recipientPhone, status, status == SMSMessageStatus.Delivered ? null : errorMessage,
                            msgID, sender.OutgoingConfigurationId);
                }
                catch (ApiException twilioException)
                {
                    // Twilio API errors carry a numeric code, which TrackInvalidNumber turns into
                    // descriptive text and a matching status.
                    TrackInvalidNumber(res, recipientPhone, twilioException.Message, sender.OutgoingConfigurationId, twilioException.Code, senderProviderType);
                }
                catch (Exception exp)
                {
                    TrackInvalidNumber(res, recipientPhone, exp.Message, sender.OutgoingConfigurationId, null, senderProviderType);
                }
            }
        }

        /// <summary>
        /// Checks the stop flag before each send. ParallelLoopState.Break stops iterations with
        /// higher indices from starting, while lower ones may still run. The counter is incremented
        /// atomically because iterations run concurrently, and it counts every processed recipient,
        /// including failed sends.
        /// </summary>
        private void ProcessRecipient(DataInfo recipient, ParallelLoopState state, long index, ref int totalSent)
        {
            if (mustBeStopped)
            {
                state.Break();
                return;
            }
            var sender = GetSender(index);
            SendSMS(sender, recipient);
            Interlocked.Increment(ref totalSent);
        }

        /// <summary>
        /// The order matters: batching mode, then survey variables, then senders. It returns true
        /// only when the distribution's status is Scheduled; otherwise ExecuteTask skips sending
        /// and finalizing, but its finally block still runs.
        /// </summary>
        private bool InitializeTask()
        {
            // A configured batch size switches to SplitIntoBatch, which enables the distribution's
            // own batch size and waiting period.
            if (Distribution.BatchSize != null)
            {
                DeliveryThroughput = DeliveryThroughput.SplitIntoBatch;
            }

            LoadSurveyVariables();

            // Initialize the sender api service
            List<int> senderIds = DataContext.Current.Distribute.GetSMSDistributionOutgoingConfigurations(Distribution.Id)?.Select(x => x.OutgoingConfigurationId).ToList() ?? new List<int>();

            // Check if there is a match found from the from number specified in distribution
            DataContext.Current.Distribute.GetSMSDistributionProviderConfigIds(Distribution.FromNumber, ref senderIds);

            if (senderIds.Count == 0)
            {
                throw new Exception($"No SMS Sender config for distribution {Distribution.Id} for client {ClientId}");
            }

            // One sender per id; a single unknown id throws and aborts the run before any SMS is
            // sent.
            senders = senderIds.Select(CreateSender).ToArray();

            return Distribution.Status == (byte)TaskStatus.Scheduled;
        }

        protected override void ExecuteTask()
        {
            int totalSent = 0;
            string executionError = null;

            try
            {
                // An inactive survey blocks the run unless AllowDistributionOnInactiveSurvey is
                // true in the application config.
                if (Distribution != null && Distribution.SurveyId > 0 && DataContext.Current.Survey.GetSurveyStatus(Distribution.SurveyId) != SurveyStatus.Active && (!ConfigManager.ApplicationConfig.GetBoolean("AllowDistributionOnInactiveSurvey", false)))
                {
                    FinalizeTask(null, true);
                    Logger.Info(string.Format("SMS distribution was not executed because survey id {0} is inactive", Distribution.SurveyId), Distribution.Id, Distribution.Name);
                    // Setting the error makes the finally block record Stopped rather than
                    // Completed, unless a stop was requested.
                    executionError = BlockTexts.SurveyNotActivated;
                }
                else
                {
                    if (InitializeTask())
                    {
                        Logger.Info("SMS distribution started", Distribution.Id, Distribution.Name);
                        UpdateRespondentAccessExpirations();
                        var recipients = GetRecipientDataSource(ClientId);
                        // Counted after the batch is fetched, with sent respondents included.
                        var allRecipientListCount = GetAllRecipientsCount();
                        DataContext.Current.Distribute.UpdateSMSDistributiontionStatus(Distribution.Id, TaskStatus.Running, allRecipientListCount);

                        if (recipients != null)
                        {
                            var parallelOptions = new ParallelOptions
                            {
                                // Default To System Configured MAX DegreeOfParallelism
                                MaxDegreeOfParallelism = ConfigManager.ApplicationConfig.GetInt("SMSDistributionMaxDegreeOfParallelism", -1)
                            };

                            // totalSent is captured by the lambda, so every iteration increments
                            // the same variable through Interlocked.
                            Parallel.ForEach(recipients, parallelOptions, (recipient, state, index) => ProcessRecipient(recipient, state, index, ref totalSent));
                        }
                        // Runs even when no recipients were fetched, so that FinalizeTask can
                        // complete or reschedule the distribution.
                        FinalizeTask(recipients);
                    }
                }
            }
            catch (OptimisticConcurrencyException ex)
            {
                Logger.Warning(ex.Message);
                executionError = ex.Message;
            }
            catch (Exception ex)
            {
                Logger.Error(Distribution.Id, Distribution.Name, ex, "Could not execute SMS invitation (name={0}, survey id={1}). Error message: {2}", Distribution.Name, Distribution.SurveyId, ex.Message);
                executionError = ex.Message;
                // The nested try keeps a failure to save the Stopped status from replacing the
                // original error; the finally block still runs.
                try
                {
                    DataContext.Current.Distribute.UpdateSMSDistributiontionStatus(Distribution.Id, TaskStatus.Stopped, message: ex.Message);
                }
                catch (Exception e)
                {
                    Logger.Error(e);
                }
            }
            finally
            {
                questionnaireContext = null;
                // Precedence is: a stop request gives Suspended, any execution error gives
                // Stopped, and anything else gives Completed. Completed is also recorded when a
                // batch was only rescheduled, or when InitializeTask returned false.
                TaskStatus status = mustBeStopped ? TaskStatus.Suspended : (String.IsNullOrEmpty(executionError) ? TaskStatus.Completed : TaskStatus.Stopped); //Task paused if stopped by user, Task executed if everything goes normal
                DataContext.Current.Distribute.UpdateInvitationTaskHistory(Distribution.Id, status, totalSent, executionError);

                // When the status is Completed, the recurring task is created if none exists;
                // otherwise the first existing one is reset to Scheduled.
                if (status == TaskStatus.Completed)
                {
                    //check if the last distribution is recurring distribution
                    var recurrTasks = DataContext.System.GetAllRecurringTaskForApplicationType(Distribution.Id, ClientId, Distribution.SurveyId, TaskApplication.SMSDistribution);
                    if (!recurrTasks.Any())
                    {
                        //if there is no recurring task already exist for current distribution and has recurring schedule then create recurring task
                        DataContext.System.CreateRecurringTask(ClientId, Distribution.SurveyId, Distribution.Id, TaskApplication.SMSDistribution, TaskStatus.Scheduled.ToString(), RecurrenceTypeEnum.RecurBasedOnClientConfiguration, true);
                    }
                    else
                    {
                        //if there is already recurring task exist for current distribution and has recurring schedule then update existing recurring task's status and reaming date time to run next distribution
                        int rid = recurrTasks.Select(x => x.Id).FirstOrDefault();
                        DataContext.System.UpdateRecurringTaskStatusById(rid, TaskStatus.Scheduled.ToString(), string.Empty, false, false, true);
                    }
                }

                SendNotificationEmail(Distribution, null, Schedule, NextExecutionDate, totalSent, status, executionError);
            }
        }

        /// <summary>
        /// Sets the distribution's final or next state. When a stop was requested it suspends. When
        /// recipients remain it reschedules the next batch. Otherwise it completes, and for
        /// recurring schedules it also schedules the next occurrence.
        /// </summary>
        private void FinalizeTask(IEnumerable<DataInfo> recipients, bool failedBecauseSurveyIsInactive = false)
        {
            try
            {
                if (failedBecauseSurveyIsInactive)
                {
                    DataContext.Current.Distribute.UpdateSMSDistributiontionStatus(Distribution.Id, TaskStatus.Stopped, message: BlockTexts.SurveyNotActivated);
                }
                else if (mustBeStopped)
                {
                    DataContext.Current.Distribute.UpdateSMSDistributiontionStatus(Distribution.Id, TaskStatus.Suspended);
                    Logger.Info("SMS Distribution stopped", Distribution.Id, Distribution.Name);
                }
                else
                {
                    // Execute until all the respondents has been covered by the relevant distribution  
                    if (GetRecipientCount() > 0 &&
                        (RespondentFilter != null || (recipients != null && recipients.Count() > 0)))
                    {
                        // Example: in SplitIntoBatch mode with WaitingPeriod 15, the next batch is
                        // scheduled 15 minutes after now in UTC; otherwise it is scheduled after 1
                        // minute.
                        int waitIngForMints = Distribution.WaitingPeriod != null && DeliveryThroughput == DeliveryThroughput.SplitIntoBatch ? Distribution.WaitingPeriod.Value : DEFAULT_WAIT_PERIOD;
                        DataContext.Current.Distribute.RescheduleSMSDistribution(Distribution.Id, DateTime.UtcNow.AddMinutes(waitIngForMints));
                        Logger.Info("SMS distribution batch completed. Next batch rescheduled.", Distribution.Id, Distribution.Name);
                    }
                    else
                    {
                        //  We check if the distribution was scheduled to be sent multiple times
                        //  if yes, we set its next execution date
                        if (Distribution != null && !String.IsNullOrEmpty(Distribution.Schedule)
                            && (Schedule = JsonConvert.DeserializeObject<ScheduleDefinition>(Distribution.Schedule)) != null && Schedule.ScheduleType == Evsano.API.Schedule.ScheduleType.Recurring)
                        {
                            UserLogin usr = null;
                            TimeZoneInfo timeZone = null;
                            // The time zone comes from the user who last modified the
                            // distribution. It stays null when there is no such user. An unknown
                            // zone name makes FindSystemTimeZoneById throw, which the catch below
                            // turns into Stopped.
                            if(Distribution.ModifiedBy != null && (usr = DataContext.System.GetUser(ClientId, Distribution.ModifiedBy.Value)) != null)
                            {
                                timeZone = TimeZoneInfo.FindSystemTimeZoneById(usr.TimeZoneName);
                            }

                            // The next occurrence is computed from the schedule and the base
                            // ScheduleDate.
                            NextExecutionDate = ScheduleHelper.FindNextOccurence(Schedule, ScheduleDate, timeZone);
                            Logger.Info (string.Format("Rescheduling sms distribution {0} to {1} (UTC). User TimeZone:{2}.", Distribution.Name, this.NextExecutionDate, timeZone == null ? "None" : timeZone.StandardName), Distribution.Id, Distribution.Name);
                            // The distribution is marked Completed first. If another occurrence
                            // exists, it is then set back to Scheduled as a one-time run at that
                            // date.
                            DataContext.Current.Distribute.UpdateSMSDistributiontionStatus(Distribution.Id, TaskStatus.Completed);
                            if (NextExecutionDate != null)
                            {
                                DataContext.Current.Distribute.UpdateDistributionStatus(0, Distribution.Id, TaskStatus.Scheduled, NextExecutionDate, Evsano.API.Enums.ScheduleType.OneTimeOnly);
                            }

                            if (!failedBecauseSurveyIsInactive)
                            {
                                Logger.Info("SMS distribution completed", Distribution.Id, Distribution.Name);
                            }
                        }
                        else
                        {
                            DataContext.Current.Distribute.UpdateSMSDistributiontionStatus(Distribution.Id, TaskStatus.Completed);
                            Logger.Info("SMS Distribution completed", Distribution.Id, Distribution.Name);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                DataContext.Current.Distribute.UpdateSMSDistributiontionStatus(Distribution.Id, TaskStatus.Stopped, message: string.Format("Could not finalize task. Error message: {0}", ex.Message));
                Logger.Error(Distribution.Id, "Error finalize send SMS " + Distribution.Name, ex, "Could not finalize task. Error message: {0}", ex.Message);
            }
        }
    }
}
