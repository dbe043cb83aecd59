using System;
using System.Linq;
using Evsano.Data.SurveyDataModel;

namespace Evsano.Data.Facades.Survey
{
    public partial class RespondentFacade : SurveyDataContextFacade
    {
        /// <summary>
        /// Adds to the respondent the history entry of a disposition change (RespondentFacade.2
        /// writes one whenever it changes a disposition): the next call number, the disposition as
        /// its result, now as the interview time, the previous entry's interview time and
        /// interviewer expression carried over. The same method stands in RespondentFacade.6.cs,
        /// which stays out of the build; this is the copy that is built.
        /// </summary>
        private Historic CreateRespondentHistoric(SurveyDataModel.Respondent respondent, API.Enums.DispositionCode disposition)
        {
            int callNumber = 1;
            DateTime? prevInterviewDateTime = null;
            string prevInterviewerExpression = string.Empty;
            // The call with the highest CallNumber is taken as the previous call, whatever the
            // list order.
            var history = respondent.Historics.OrderByDescending(h => h.CallNumber).FirstOrDefault();
            if (history != null)
            {
                callNumber = history.CallNumber + 1;
                prevInterviewDateTime = history.PreviousInterviewDateTime;
                prevInterviewerExpression = string.IsNullOrWhiteSpace(history.InterviewerExpression) ? string.Empty : history.InterviewerExpression;
            }

            var historic = new Historic
            {
                CallNumber = callNumber,
                Result = ((byte)disposition).ToString(),
                InterviewDateTime = DateTime.UtcNow,
                PreviousInterviewDateTime = prevInterviewDateTime,
                InterviewerExpression = prevInterviewerExpression,
                ProjectId = respondent.ProjectId
            };
            respondent.Historics.Add(historic);
            return historic;
        }
    }
}
