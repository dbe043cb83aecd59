/*
 * Sends one batch of an e-mail invitation per run and decides what follows. With a respondent
 * filter, the batch is the filtered respondents with an address that have no history for this
 * invitation yet; otherwise a batch of distribution-list addresses gets respondents created for
 * it. LoadSurveyVariables has to run before any message is built, since SendInvitation passes on
 * the fields it sets. Each send or refused address writes an invitation history, and a full batch
 * reschedules the invitation while a shorter one completes it.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Evsano.API.Entities;
using Evsano.API.Enums;
using Evsano.API.Survey;
using Evsano.Data;
using Evsano.Data.Respondent;
using Evsano.Model.ClientDatabase;
using Torrira.Diagnostic;
using Torrira.EmailManagement.Business;
using Torrira.EmailManagement.Business.Exceptions;
using Torrira.SAT.BLL;

namespace Torrira.EmailManagement.Task.Sender
{
    /// <summary>
    /// Sends one e-mail invitation, a batch of recipients a run: the respondents of its filter, or
    /// the addresses of its distribution list, each get the message of the invitation's templates
    /// through its outgoing mail server. The invitation is rescheduled until every recipient was
    /// sent to.
    /// </summary>
    public class EmailSenderTask : SenderTask
    {
        /// <summary>
        /// Recipients per run when the invitation sets no batch size; a batch this full triggers
        /// the reschedule at the end of ExecuteTask.
        /// </summary>
        private const int DEFAULT_BATCH_SIZE = 500;
        /// <summary>
        /// Minutes to wait before the next batch when the invitation sets no waiting period.
        /// </summary>
        private const int DEFAULT_WAIT_PERIOD = 1;

        private EmailInvitation Invitation { get; set; }
        private EmailMessageDefinition messageDefinition;
        private IEnumerable<IVariable> pipingQuestionVariables;
        private IEnumerable<SurveyPropertyDTO> customProperties;
        private string defaultLanguage;
        private EmailQuestionLoader questionLoader;

        public EmailSenderTask(Evsano.Model.EvsanoDatabase.Task task, EmailInvitation invitation, int distributionId, int? emailNotificationId)
            : base(task.TaskId, task.ClientId, invitation.ProjectId, task.ScheduleDateTime, distributionId, emailNotificationId, invitation.AccessExpiration, invitation.AccessExpirationValue)
        {
            Invitation = invitation;
        }

        public int InvitationId
        {
            get { return Invitation.Id; }
        }

        private int BatchSize
        {
            get { return Invitation.BatchSize ?? DEFAULT_BATCH_SIZE; }
        }

        /// <summary>
        /// The respondents of the invitation's filter that have an e-mail address; those already
        /// sent to are left out when they are read (see GetRecipients).
        /// </summary>
        protected override RespondentFilter GetRecipientFilter(bool excludeSentRespondents)
        {
            // A filter id of 0 or below returns null: the invitation then has no respondent
            // filter.
            if (Invitation.RespondentFilterId > 0)
            {
                // A filter id that is no longer found falls back to a new filter on the same
                // client and survey, so the e-mail condition below still applies.
                var filter = BLManager.GetRespondentFilter(ClientId, SurveyId, Invitation.RespondentFilterId) ?? new RespondentFilter(ClientId, SurveyId);
                // Appended with AND, so it narrows whatever the filter already selects to
                // respondents whose ResEmail is neither null nor empty.
                filter.AdditionnalSqlWhereClause += " AND ResEmail is not null AND ResEmail != ''";
                return filter;
            }
            return null;
        }

        private void LoadSurveyVariables()
        {
            messageDefinition = BLManager.CreateEmailDefinition(ClientId, Invitation.Id);
            var questionnaireContext = ContextProvider.GetQuestionnaireContextWithExtendedTimeout(ClientId, SurveyId);
            var template = messageDefinition.DefaultTemplate.Content;
            // Only the default template's subject, text body and HTML body are searched for piped
            // question names, which are then resolved against the questionnaire's variables.
            var lookupQuestionVariables = new LookupFieldParser().GetQuestionVariables(new[] { template.Subject, template.TextBody, template.HtmlBody });
            pipingQuestionVariables = questionnaireContext.Variables.GetByName(lookupQuestionVariables).ToList();
            defaultLanguage = questionnaireContext.QuestionnaireVersion.SurveyOption.DefaultLanguage;
            customProperties = DataContext.Current.Survey.GetSurveyCustomProperties(SurveyId);
            questionLoader = new EmailQuestionLoader(questionnaireContext);
        }

        private DataInfo[] GetRecipients()
        {
            if (RespondentFilter != null)
            {
                // Every respondent with a history for this invitation counts as done, sent or
                // bounced, so neither is picked again.
                var sent = new HashSet<int?>(DataContext.Config.GetClientEntities(ClientId).EmailInvitationHistories
                    .Where(h => h.InvitationId == Invitation.Id && h.RespondentId != null).Select(h => h.RespondentId));
                // Example: 1,200 respondents match, 500 already have a history and the batch is
                // 500, so this run takes 500 of the remaining 700 and a later run the last 200.
                return BLManager.GetRespondents(RespondentFilter).Rows.Cast<DataRow>().Select(row => new DataInfo(row))
                    .Where(r => !sent.Contains(Convert.ToInt32(r["ResRespondent"]))).Take(BatchSize).ToArray();
            }

            // Without a filter, up to a batch of distribution-list addresses is read, minus the
            // survey's excluded addresses when the invitation uses the exclusion list; respondents
            // are created for them with the access expiration date.
            string[] exclusions = Invitation.UseExclusionList ? DataContext.Current.Distribute.GetExcludedEmails(SurveyId) : new string[0];
            var addresses = BLManager.GetDistributionRecipients(ClientId, Invitation.Id, exclusions, BatchSize).ToArray();
            var respondents = BLManager.CreateRespondentsForDistribution(ClientId, SurveyId, GetAccessExpirationDate(), addresses);
            return BLManager.GetRespondentDataInfo(respondents).ToArray();
        }

        private bool SendInvitation(EmailSender sender, DataInfo recipient)
        {
            int respondentId = Convert.ToInt32(recipient["ResRespondent"]);
            // Stays null when building the message throws, hence the null-conditional address in
            // the bounce history.
            TorriraEmailMessage email = null;
            try
            {
                // Any exception other than the two refusal types leaves this method and ends the
                // whole run through the catch in ExecuteTask.
                email = BLManager.CreateEmailForRecipient(ClientId, SurveyId, Invitation.Id, DistributionId, respondentId, messageDefinition, recipient, pipingQuestionVariables, customProperties, defaultLanguage, new EmailTheme(), questionLoader);
                sender.SendEmail(email, respondentId);
                // This history row is what GetRecipients reads to skip the respondent in later
                // runs.
                DataContext.Current.Distribute.CreateInvitationHistory(SurveyId, Invitation.Id, respondentId, email.Header.ToEmail, EmailInvitationStatus.Sent, null, sender.MessageId);
                return true;
            }
            catch (Exception ex) when (ex is InvalidEmailAddress || ex is AddressBlackListed)
            {
                // The address is refused for good: it counts as a bounce and is not tried again.
                DataContext.Current.Distribute.CreateInvitationHistory(SurveyId, Invitation.Id, respondentId, email?.Header.ToEmail, EmailInvitationStatus.Bounced, ex.Message, null);
                BLManager.IncrementProjectBounceEmails(ClientId, SurveyId, 1);
                return false;
            }
        }

        protected override void ExecuteTask()
        {
            int totalSent = 0;
            string executionError = null;
            try
            {
                // An inactive survey stops the invitation unless AllowDistributionOnInactiveSurvey
                // is true; the return still runs the outer finally, where the set executionError
                // makes the task history Failed while the invitation is Stopped.
                if (DataContext.Current.Survey.GetSurveyStatus(SurveyId) != SurveyStatus.Active && !Evsano.Framework.Configuration.ConfigManager.ApplicationConfig.GetBoolean("AllowDistributionOnInactiveSurvey", false))
                {
                    executionError = global::Resources.BlockTexts.SurveyNotActivated;
                    DataContext.Current.Distribute.UpdateEmailInvitationStatus(Invitation.Id, TaskStatus.Stopped, executionError);
                    return;
                }

                LoadSurveyVariables();
                UpdateRespondentAccessExpirations();
                DataContext.Current.Distribute.UpdateEmailInvitationStatus(Invitation.Id, TaskStatus.Running);

                DataInfo[] recipients = GetRecipients();
                var outgoingMailConfiguration = DataContext.System.GetOutgoingMailConfigurationForClient(ClientId, Invitation.EmailClientId);
                var sender = new EmailSender(ClientId, outgoingMailConfiguration, Invitation.Id);
                try
                {
                    foreach (DataInfo recipient in recipients)
                    {
                        // Checked before each recipient, so a stop takes effect between two sends
                        // and the rest of the batch is not sent in this run.
                        if (mustBeStopped)
                        {
                            break;
                        }
                        if (SendInvitation(sender, recipient))
                        {
                            totalSent++;
                        }
                    }
                }
                finally
                {
                    // With no outgoing server the sender has no connection to close, and the
                    // invitation fails with the sender's own reason.
                    if (outgoingMailConfiguration != null)
                    {
                        sender.CloseConnection();
                    }
                    // Counted in the finally block, so sends done before an exception still reach
                    // the project's sent total.
                    BLManager.IncrementProjectSentEmails(ClientId, SurveyId, totalSent);
                }

                // A stop wins over the batch outcome. With a batch of 500, exactly 500 recipients
                // reschedule the invitation and a later run finding none completes it; 320
                // recipients complete it at once.
                if (mustBeStopped)
                {
                    DataContext.Current.Distribute.UpdateEmailInvitationStatus(Invitation.Id, TaskStatus.Stopped);
                }
                else if (recipients.Length >= BatchSize)
                {
                    // A full batch: the rest follows after the waiting period.
                    DataContext.Current.Distribute.RescheduleEmailInvitation(DistributionId, DateTime.UtcNow.AddMinutes(Invitation.WaitingPeriod ?? DEFAULT_WAIT_PERIOD));
                }
                else
                {
                    DataContext.Current.Distribute.UpdateEmailInvitationStatus(Invitation.Id, TaskStatus.Completed);
                }
            }
            catch (Exception ex)
            {
                // Any failure, from the recipient query, the server lookup or message building,
                // marks the invitation Failed with the exception's message.
                Logger.Error(Invitation.Id, Invitation.Name, ex, "Could not execute email invitation (name={0}, survey id={1}). Error message: {2}", Invitation.Name, SurveyId, ex.Message);
                executionError = ex.Message;
                DataContext.Current.Distribute.UpdateEmailInvitationStatus(Invitation.Id, TaskStatus.Failed, ex.Message);
            }
            finally
            {
                // Stopped outranks everything, otherwise any executionError means Failed, so a
                // rescheduled full batch is recorded as Completed in the task history.
                TaskStatus status = mustBeStopped ? TaskStatus.Stopped : (string.IsNullOrEmpty(executionError) ? TaskStatus.Completed : TaskStatus.Failed);
                DataContext.Current.Distribute.UpdateInvitationTaskHistory(DistributionId, status, totalSent, executionError);
                SendNotificationEmail(Invitation, messageDefinition, RespondentFilter, null, null, totalSent, status, executionError);
            }
        }
    }
}
