/*
 * Carries what a sentiment request needs about one question: its name, id and version, the
 * responses list, survey id, name and mode, language and source, the completed-response count, an
 * email, and flags for language detection, topic API and sentiment analysis.
 */
using System.Collections.Generic;

namespace Evsano.API.DTO.Dashboard
{
    public class SentimentRequest
    {
        #region Public Properties

        public string QuestionName { get; set; }

        public int QuestionId { get; set; }

        public int QuestionVersion { get; set; }

        public List<ResponsesDTO> Responses { get; set; }

        public int SurveyId { get; set; }

        public string Language { get; set; }

        public string Source { get; set; }

        public int CompletedResponsesCount { get; set; }

        public bool HasLanguageDetect { get; set; }

        public bool HasTopicAPI { get; set; }

        public string SurveyMode { get; set; }

        public bool HasSentimentAnalysis { get; set; }

        public string SurveyName { get; set; }

        public string Email { get; set; }

        #endregion Public Properties
    }
}
