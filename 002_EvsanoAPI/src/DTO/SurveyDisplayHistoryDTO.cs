/*
 * Logs one display of a survey question to a respondent, with the display type, time, session and
 * host address. Id is nullable, so it can stay unset.
 */
using Evsano.API.Enums;
using System;

namespace Evsano.API.DTO
{
    public class SurveyDisplayHistoryDTO
    {
        public int? Id { get; set; }

        public int SurveyId { get; set; }

        public int RespondentId { get; set; }

        public int QuestionId { get; set; }

        public string QuestionName { get; set; }

        public SurveyDisplayHistoryType DisplayType { get; set; }

        public DateTime CreatedOn { get; set; }

        public string SessionId { get; set; }

        public string UserHostAddress { get; set; }
    }
}
