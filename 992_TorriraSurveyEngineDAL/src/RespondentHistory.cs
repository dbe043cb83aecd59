/*
 * Mutable record of one respondent access. The constructor stamps AccessDate with the current UTC
 * time and sets StartQuestion and LastCompletedQuestion to empty strings. Other members keep their
 * defaults, such as zero, null or the default DispositionCode.
 */
using System;
using Evsano.API.Enums;
using Evsano.API.SurveyEngine;

namespace Torrira.SurveyEngine.DAL
{
    public class RespondentHistory : IRespondentHistory
    {
        public RespondentHistory()
        {
            AccessDate = DateTime.UtcNow;
            StartQuestion = string.Empty;
            LastCompletedQuestion = string.Empty;
        }

        public int LogCount { get; set; }
        public DateTime AccessDate { get; set; }
        public DateTime PreviousAccessDate { get; set; }
        public string StartQuestion { get; set; }
        public string LastCompletedQuestion { get; set; }
        public DispositionCode DispositionCode { get; set; }
        public string LastDisplayedQuestionName { get; set; }
        public int DistributionId { get; set; }
    }
}
