/*
 * Abstract base for sender tasks tied to a survey, adding respondent access expiration to the
 * shared task base. Subclasses supply the recipient filter. The base caches the filter that
 * excludes already-sent respondents and uses it only as a gate before pushing an expiration date,
 * computed from AccessExpiration and AccessExpirationValue, to the respondents of a freshly built
 * filter.
 */
using System;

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
using Torrira.SAT.BLL.SMS;
using Torrira.Diagnostic;
using Evsano.Data;


namespace Torrira.EmailManagement.Task.Sender
{
    public abstract class SenderTask : global::Torrira.EmailManagement.Task.Task
    {
        #region Declarations

        private RespondentFilter respondentFilter;

        #endregion

        #region Properties

        public int SurveyId { get; internal set; }
        public DistributionSetRespondentAccessExpirationOption AccessExpiration { get; internal set; }
        public string AccessExpirationValue { get; internal set; }

        #endregion Properties

        #region Constructors

        public SenderTask(int taskId, int clientId, int surveyId, DateTime? scheduleDate, int distributionId, int? emailNotificationId, byte? accessExpiration, string accessExpirationValue)
            : base(taskId, clientId, scheduleDate, distributionId, emailNotificationId)
        {
            SurveyId = surveyId;
            // A null option is cast from 0, so the enum's zero member applies.
            AccessExpiration = (DistributionSetRespondentAccessExpirationOption)(accessExpiration.HasValue ? accessExpiration.Value : 0);
            AccessExpirationValue = accessExpirationValue;
        }

        #endregion Constructors

        // Avoid multiple DB trip
        protected RespondentFilter RespondentFilter
        {
            get
            {
                // Only a non-null result is cached; a null filter is rebuilt on every access.
                return respondentFilter ?? (respondentFilter = this.GetRecipientFilter(true));
            }
        }

        #region Respondents

        protected abstract RespondentFilter GetRecipientFilter(bool excludeSentRespondents);

        #endregion Respondents.

        #region Update Respondent Access

        /// <summary>
        /// Update AccessExpiration date to respondennts
        /// </summary>
        public void UpdateRespondentAccessExpirations()
        {
            if (AccessExpiration != DistributionSetRespondentAccessExpirationOption.Never && RespondentFilter != null)
            {
                var respondentFacade = DataContext.Current.Respondent.Get(SurveyId);
                // The update uses a filter built with excludeSentRespondents false, so
                // already-sent respondents get the new expiration too, while the cached filter
                // only decided whether to run.
                respondentFacade.UpdateAccessExpirationToFilteredRespondents(this.GetRecipientFilter(false), this.GetAccessExpirationDate(), 0, null);
            }
        }

        protected DateTime? GetAccessExpirationDate()
        {
            DateTime? accessExpirationDate = null;
            if (AccessExpiration != DistributionSetRespondentAccessExpirationOption.Never)
            {
                // AbsoluteDate reads the value as a date through AccessExpirationDate.TryParse;
                // any other non-Never option reads it as a day count from now in UTC.
                if (AccessExpiration == DistributionSetRespondentAccessExpirationOption.AbsoluteDate)
                {
                    DateTime expirationDate;
                    if (!AccessExpirationDate.TryParse(AccessExpirationValue, out expirationDate))
                    {
                        accessExpirationDate = null;
                    }
                    else accessExpirationDate = expirationDate;
                }
                else
                {
                    Int32 days;
                    // Example: "30" gives UtcNow plus 30 days; a value that does not parse yields
                    // null, as does a failed date parse.
                    if (!Int32.TryParse(AccessExpirationValue, out days))
                    {
                        accessExpirationDate = null;
                    }
                    else accessExpirationDate = DateTime.UtcNow.AddDays(days);
                }
            }
            return accessExpirationDate;
        }

        #endregion Update Respondent Access
    }
}
