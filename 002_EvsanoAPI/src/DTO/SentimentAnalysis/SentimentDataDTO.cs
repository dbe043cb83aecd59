/*
 * Describes a text analysis run for one survey variable. It holds the responses and topics, a
 * status with error text, and progress as completed against total responses. It also carries
 * survey and question names and flags for which analyses exist and whether the result was edited
 * by hand.
 */
using System.Collections.Generic;

namespace Evsano.API.DTO.SentimentAnalysis
{
    public class SentimentDataDTO
    {
        public int Id { get; set; }
        public int SurveyId { get; set; }
        public int VariableId { get; set; }
        public string Language { get; set; }
        public bool IsManuallyEdited { get; set; }
        public IEnumerable<ResponseDTO> ResponsesList { get; set; }
        public IEnumerable<TopicDataTable> TopicsList { get; set; }
        public int Status { get; set; }
        public string ErrorMessage { get; set; }
        public string SurveyMode { get; set; }
        public string Email { get; set; }
        public string QuestionName { get; set; }
        public string SurveyName { get; set; }
        public int CompletedResponses { get; set; }
        public int TotalResponses { get; set; }
        public string StateUpdate { get; set; }
        public bool HasSentimentAnalysis { get; set; }
        public bool HasTopicAnalysis { get; set; }
    }
}
