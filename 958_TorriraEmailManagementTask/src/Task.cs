/*
 * Provides the shared base for background tasks. Each instance runs its ExecuteTask override on
 * its own thread, exposes IsRunning for a supervisor to poll, and ends cooperatively when
 * InvokeOnStopTask sets the mustBeStopped flag that overrides check. Execute starts the thread;
 * the thread routine sets a per-client principal and optionally records invitation history before
 * the override runs, and it resets IsRunning when the override returns or throws. The notification
 * overloads reduce email or SMS details to one common method, which builds a localized summary,
 * stores it on the notification invitation named by EmailNotificationId and sends it immediately.
 */
using System;
using System.Linq;
using System.Text;
using System.Threading;
using System.Security.Principal;
using Evsano.API.Enums;
using Evsano.Framework.Security;
using Evsano.Data.Helpers;
using Evsano.Data.Respondent;
using Evsano.Data.Converters;
using Evsano.Model.ClientDatabase;

using Evsano.API.Schedule;
using Evsano.API.Responses;
using Evsano.API.Surveys;
using Evsano.API.Survey;
using Evsano.API.Utilities;
using Evsano.API.Services;

using Evsano.Framework.Configuration;
using System.Globalization;
using System.Transactions;
using Evsano.Data;
using Torrira.EmailManagement.Business;
using Torrira.Diagnostic;
using Torrira.StateManagement;
using Evsano.Model.EvsanoDatabase;

namespace Torrira.EmailManagement.Task
{
    public abstract class Task
    {
        protected const int THREAD_SLEEP_TIME = 20000; // 20 seconds
        protected const int THREAD_MAX_SLEEP_TIME = 300000; // 5 minutes
        /// <summary>
        /// Written by StopTask from the caller's thread and read by the running task's loop; it is
        /// never reset, so a stopped instance stays stopped.
        /// </summary>
        protected bool mustBeStopped = false;

        private delegate void TaskStoppedEventHandler();
        /// <summary>
        /// Both constructors subscribe StopTask, so InvokeOnStopTask always reaches it.
        /// </summary>
        private TaskStoppedEventHandler TaskStoppedEvent;

        public int TaskId { get; private set; }
        public int ClientId { get; private set; }
        public DateTime? ScheduleDate { get; private set; }
        public int DistributionId { get; protected set; }
        public int? EmailNotificationId { get; private set; }
        public int CaseCount { get; private set; }
        /// <summary>
        /// Holds a resource key plus semicolon-separated arguments from the last notification
        /// built, with survey name placed before description, unlike the order in the localized
        /// text.
        /// </summary>
        public string NotificationContent { get; private set; }

        public bool IsRunning { get; private set; }


        #region Constructors

        /// <summary>
        /// Used by subclasses without ids of their own, such as the SMS dispatcher; ids stay 0 and
        /// ScheduleDate stays null.
        /// </summary>
        public Task()
        {
            this.TaskStoppedEvent += new TaskStoppedEventHandler(this.StopTask);
        }

        public Task(int taskId, int clientId, DateTime? scheduleDate, int distributionId, int? emailNotificationId)
        {
            this.TaskId = taskId;
            this.ClientId = clientId;
            if (scheduleDate != null)
            {
                // Unspecified kinds are relabeled Utc without shifting the clock value, so 08:00
                // unspecified becomes 08:00 UTC; Local values keep their kind.
                if (scheduleDate.Value.Kind == DateTimeKind.Unspecified)
                {
                    scheduleDate = DateTime.SpecifyKind(scheduleDate.Value, DateTimeKind.Utc);
                }
            }
            this.ScheduleDate = scheduleDate;
            this.DistributionId = distributionId;
            this.EmailNotificationId = emailNotificationId;
            this.TaskStoppedEvent += new TaskStoppedEventHandler(this.StopTask);
        }

        #endregion Constructors

        #region Task Management

        public void InvokeOnStopTask()
        {
            if (this.TaskStoppedEvent != null)
            {
                this.TaskStoppedEvent();
            }
        }

        private void StopTask()
        {
            this.mustBeStopped = true;
        }

        public bool Execute()
        {
            try
            {
                // set IsRunning = true before start the thread
                // to avoid synchronization issue
                this.IsRunning = true;
                this.taskRunner = new Thread(ExecuteTaskStart);
                this.taskRunner.Start();

                // True only means the thread started; the outcome of the override is not reported
                // here.
                return true;


            }
            catch (Exception ex)
            {
                Logger.Error(ex, null);
            }

            // Reached only if creating or starting the thread threw, so a supervisor never tracks
            // a task that did not start.
            this.IsRunning = false;
            return false;
        }

        private Thread taskRunner;
        private void ExecuteTaskStart()
        {
            try
            {
                // The principal carries ClientId, so code reached from this thread sees an
                // authenticated identity for that client.
                Thread.CurrentPrincipal = new GenericPrincipal(new AuthenticatedIdentity(ClientId, 0, String.Empty, TimeZoneInfo.Local), null);

                // Tasks created with distribution id 0, such as the SMS status fetch, skip history
                // creation.
                if (this.DistributionId > 0)
                {
                    Evsano.Data.DataContext.Current.Distribute.CreateInvitationTaskHistory(this.DistributionId);
                }

                this.ExecuteTask();

            }
            finally
            {
                // Reset in finally so that an override that throws still shows as not running and
                // gets pruned.
                this.IsRunning = false;
            }
        }

        protected virtual void ExecuteTask()
        {
        }

        /// <summary>
        /// Does nothing if the task never started or has already finished.
        /// </summary>
        public virtual void Join()
        {
            if (this.taskRunner != null && this.taskRunner.IsAlive)
            {
                this.taskRunner.Join();
            }
        }

        /// <summary>
        /// The Join result is discarded, so the caller cannot tell a timeout from completion.
        /// </summary>
        public virtual void Join(int _milisecondsTimeout)
        {
            if (this.taskRunner != null && this.taskRunner.IsAlive)
            {
                this.taskRunner.Join(_milisecondsTimeout);
            }
        }

        public virtual void Join(TimeSpan _timeout)
        {
            if (this.taskRunner != null && this.taskRunner.IsAlive)
            {
                this.taskRunner.Join(_timeout);
            }
        }

        #endregion Task Management

        #region Notification e-mail

        protected void SendNotificationEmail(EmailInvitation invite, EmailMessageDefinition message, RespondentFilter filter, ScheduleDefinition schedule, DateTime? nextExecutionDate, int sent, TaskStatus status, string errorMessage)
        {
           
            string subject = string.Empty;
            string body = string.Empty;
            if (message != null && message.DefaultTemplate != null && message.DefaultTemplate.Content != null)
            {
                subject = message.DefaultTemplate.Content.Subject;
                // The HTML body is preferred, falling back to text; a missing template leaves both
                // subject and body empty.
                body = message.DefaultTemplate.Content.HtmlBody ?? message.DefaultTemplate.Content.TextBody;
            }
            // The invitation's ProjectId serves as the survey id.
            this.SendNotificationEmail(invite.ProjectId, invite.Name, invite.Description, subject, body, filter, schedule, nextExecutionDate, sent, status, TaskApplication.EmailInvitation, errorMessage);
        }

        protected void SendNotificationEmail(SMS_Distribution dist, RespondentFilter filter, ScheduleDefinition schedule, DateTime? nextExecutionDate, int sent, TaskStatus status, string errorMessage)
        {
            // SMS has no subject, so the title is empty and the SMS text serves as the body.
            this.SendNotificationEmail(dist.SurveyId, dist.Name, dist.Description, string.Empty, dist.Message, filter, schedule, nextExecutionDate, sent, status, TaskApplication.SMSDistribution, errorMessage);
        }

        protected void SendNotificationEmail(int surveyId, string taskName, string description, string title, string body, RespondentFilter filter, ScheduleDefinition schedule, DateTime? nextExecutionDate, int sent, TaskStatus status, TaskApplication application, string errorMessage)
        {
            try
            {
                // Without a notification invitation nothing is built or sent, and
                // NotificationContent keeps its previous value.
                if (this.EmailNotificationId != null)
                {
                    EmailInvitation invite = DataContext.Current.Distribute.GetEmailInvitation(this.EmailNotificationId.Value); //For sending Email only
                    string mailLanguage = "en";
                    User user = null;
                    // Language defaults to en unless the invitation's creator is found; the
                    // creator also supplies the time zone used below.
                    if (invite.CreatedBy.HasValue)
                    {
                        user = DataContext.Current.User.GetUserEntity(invite.CreatedBy.Value);
                        if (user != null)
                        {
                            mailLanguage = user.Language;
                        }
                    }
                    System.Globalization.CultureInfo ci = new System.Globalization.CultureInfo(mailLanguage);
                    System.Threading.Thread.CurrentThread.CurrentCulture = ci;
                    // The culture is set on the running task thread and stays in effect for the
                    // rest of that thread's work.
                    System.Threading.Thread.CurrentThread.CurrentUICulture = ci;

                    SurveyDTO survey = DataContext.Current.Survey.GetSurvey(surveyId);
                    string text = string.Empty;
                    String applicationDisplayName = global::Torrira.StateManagement.ApplicationInformation.ResourceManager.Translate("Task_" + application.ToString(), mailLanguage);
                    string subject = global::Torrira.StateManagement.ApplicationInformation.ResourceManager.Translate("Message_TaskEmailSubject", mailLanguage);

                    String applicationTaskStatus = global::Torrira.StateManagement.ApplicationInformation.ResourceManager.Translate("Global_" + status.ToString(), mailLanguage);

                    // The subject template receives the translated application name, the task name
                    // and the survey name as arguments 0 to 2.
                    subject = string.Format(subject, applicationDisplayName, taskName, survey.Name);
                    string filterText = global::Torrira.StateManagement.ApplicationInformation.ResourceManager.Translate("Global_None", mailLanguage);

                    if (filter != null)
                    {
                        RespondentFilterDTO respondentFilter = RespondentFilterConverter.Convert(filter);
                        filterText = RespondentFilterHelper.GetRespondentFilterSummary(respondentFilter, null);
                    }

                    if (nextExecutionDate != null && user != null && !string.IsNullOrEmpty(user.TimeZoneName))
                    {
                        TimeZoneInfo userTimeZone = TimeZoneInfo.FindSystemTimeZoneById(user.TimeZoneName);
                        // Dates are treated as UTC and shown in the creator's zone only when both
                        // a date and a zone name exist; otherwise the UTC value is formatted.
                        nextExecutionDate = TimeZoneInfo.ConvertTimeFromUtc(nextExecutionDate.Value, userTimeZone);
                    }

                    String scheduleText = schedule != null ? schedule.GetSummary(ScheduleForType.Email) : global::Torrira.StateManagement.ApplicationInformation.ResourceManager.Translate("Global_None", mailLanguage);
                    String nexExecuteIn = nextExecutionDate != null ? DateHelper.GetLongDateFormat(nextExecutionDate.Value) : global::Torrira.StateManagement.ApplicationInformation.ResourceManager.Translate("Global_None", mailLanguage);
                    string descriptionText = description;
                    if (!string.IsNullOrEmpty(description))
                    {
                        // The line breaks go only into the HTML text; NotificationContent gets the
                        // raw description.
                        descriptionText = descriptionText + "<br/><br/>";
                    }
                    // SMS templates take eight arguments and email templates nine, the extra one
                    // being the title; failure templates put errorMessage where the sent count
                    // goes.
                    if (application == TaskApplication.SMSDistribution)
                    {
                        if (status == TaskStatus.Failed)
                        {
                            text = global::Torrira.StateManagement.ApplicationInformation.ResourceManager.Translate("Message_TaskSMSBodyFailure", mailLanguage);
                            text = string.Format(text, taskName, descriptionText, survey.Name, body, filterText, errorMessage, scheduleText, nexExecuteIn);

                            this.NotificationContent = string.Format("##Message_TaskSMSBodyFailure##:{0};{1};{2};{3};{4};{5};{6};{7}", taskName, survey.Name, description, body, filterText, errorMessage, scheduleText, nexExecuteIn);
                        }
                        else
                        {
                            text = global::Torrira.StateManagement.ApplicationInformation.ResourceManager.Translate("Message_TaskSMSBody", mailLanguage);
                            text = string.Format(text, taskName, descriptionText, survey.Name, body, filterText, sent, scheduleText, nexExecuteIn);

                            this.NotificationContent = string.Format("##Message_TaskSMSBody##:{0};{1};{2};{3};{4};{5};{6};{7}", taskName, survey.Name, description, body, filterText, sent, scheduleText, nexExecuteIn);
                        }
                    }
                    else
                    {
                        if (status == TaskStatus.Failed)
                        {
                            text = global::Torrira.StateManagement.ApplicationInformation.ResourceManager.Translate("Message_TaskEmailBodyFailure", mailLanguage);
                            text = string.Format(text, taskName, descriptionText, survey.Name, title, body, filterText, errorMessage, scheduleText, nexExecuteIn);

                            this.NotificationContent = string.Format("##Message_TaskEmailBodyFailure##:{0};{1};{2};{3};{4};{5};{6};{7};{8}", taskName, survey.Name, description, title, body, filterText, errorMessage, scheduleText, nexExecuteIn);
                        }
                        else
                        {
                            text = global::Torrira.StateManagement.ApplicationInformation.ResourceManager.Translate("Message_TaskEmailBody", mailLanguage);
                            text = string.Format(text, taskName, descriptionText, survey.Name, title, body, filterText, sent, scheduleText, nexExecuteIn);

                            this.NotificationContent = string.Format("##Message_TaskEmailBody##:{0};{1};{2};{3};{4};{5};{6};{7};{8}", taskName, survey.Name, description, title, body, filterText, sent, scheduleText, nexExecuteIn);
                        }
                    }

                    // The built subject and text overwrite the notification invitation's message
                    // before it is sent at once.
                    DataContext.Current.Distribute.UpdateEmailNotificationMessage(this.EmailNotificationId.Value, subject, text);
                    DataContext.Current.Distribute.SendEmailInvitationNow(this.EmailNotificationId.Value);
                }
            }
            catch (Exception ex)
            {
                // Errors are logged and swallowed, so a notification failure never changes the
                // calling task's outcome.
                Logger.Error(ex, "Could not send email notification (survey id={0} task name={1}). Error message: {2}", surveyId, taskName, ex.Message);
            }
        }

        #endregion Notification e-mail
    }
}
