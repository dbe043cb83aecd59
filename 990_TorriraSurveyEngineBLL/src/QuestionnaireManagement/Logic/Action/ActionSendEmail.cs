/*
 * Queues a survey email through the email service and traces the email id the service returns. The
 * email is built from the action's recall-expanded properties and can carry an HTML report of the
 * respondent's answers. The recipient and reply-to lists come from ';'-separated property values.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Evsano.API.Entities;
using Evsano.API.Enums;
using Evsano.API.Enums.Actions;
using Evsano.API.SurveyEngine;
using Torrira.SurveyEngine.BLL.Context;
using Torrira.SurveyEngine.BLL.Email;
using Evsano.Framework.Diagnostic.SurveyEngine;
using Torrira.SurveyEngine.BLL.Reports;

namespace Torrira.SurveyEngine.BLL.QuestionnaireManagement.Logic.Action
{
    public class ActionSendEmail : QuestionAction
    {
        #region Constructor

        public ActionSendEmail(IQuestionAction questionAction)
            : base(questionAction, typeof(SendEmailProperties))
        {
        }


        #endregion

        #region QuestionAction implementation

        public override QuestionActionType GetActionType()
        {
            return QuestionActionType.SendEmail;
        }

        public override void Execute(ActionExecutionSource source)
        {
            byte[] surveyAnswers = null;
            bool IsIncludeSurveyAnswers = false;

            // An absent or non-boolean AttachResponses value leaves attaching off instead of
            // throwing.
            bool.TryParse(TryGetProperty(SendEmailProperties.AttachResponses), out IsIncludeSurveyAnswers);
            // The report is generated only when a report provider instance exists; otherwise the
            // email is created with no answers attached.
            if (IsIncludeSurveyAnswers && AnswersReportProvider.Instance != null)
            {
                // The report is built in the respondent's language.
                AnswersReportOptions answerReportOption = new AnswersReportOptions(source.RespondentSession.Respondent.Language);


                surveyAnswers = AnswersReportProvider.Instance.GetHtmlFile(answerReportOption,null);

            }


            // From is read with GetProperty, while the subject, body and CC use TryGetProperty;
            // all of them pass through the recall evaluator.
            EmailData emailData = new EmailData()
            {
                SurveyId = source.Project.Settings.Id,
                SurveyName = source.Project.Settings.Name,
                RespondentId = source.RespondentSession.RespondentId,
                CustomSubject = TryGetProperty(SendEmailProperties.Subject, source.RecallEvaluator),
                CustomMessage = TryGetProperty(SendEmailProperties.Body, source.RecallEvaluator),
                Recipients = GetRecipients(source),
                FromEmailAddress = GetProperty(SendEmailProperties.From, source.RecallEvaluator),
                ReplyTo = GetReplyTo(source),
                Cc = TryGetProperty(SendEmailProperties.CC, source.RecallEvaluator),
                SurveyAnswers = surveyAnswers
            };

            int emailId = EmailServiceProvider.GetService().CreateSurveyEmail(emailData);

            if (Tracer.IsEnabled)
            {
                Tracer.Add(new GenericTrace(source.Question.Id, source.Question.Name, "ActionSendEmailMessage", emailId));
            }
        }

        /// <summary>
        /// Splits the To value on ';' without trimming, so entries keep any surrounding spaces and
        /// empty segments stay in the list; an empty or absent value gives an empty sequence.
        /// </summary>
        private IEnumerable<string> GetRecipients(ActionExecutionSource source)
        {
            IEnumerable<string> recipients = Enumerable.Empty<string>();

            string recipientAddresses = TryGetProperty(SendEmailProperties.To, source.RecallEvaluator);
            if (!string.IsNullOrEmpty(recipientAddresses))
            {
                recipients = recipientAddresses.Split(';');
            }
            return recipients;
        }

        /// <summary>
        /// Splits the same way as GetRecipients, but an empty or absent value gives null instead of
        /// an empty sequence.
        /// </summary>
        private IEnumerable<string> GetReplyTo(ActionExecutionSource source)
        {
            string replyTo = TryGetProperty(SendEmailProperties.ReplyTo, source.RecallEvaluator);
            string[] replyToAddresses = null;

            if (!string.IsNullOrEmpty(replyTo))
            {
                replyToAddresses = replyTo.Split(';');
            }

            return replyToAddresses;
        }

        #endregion

    }
}
