/*
 * Declares the sentiment and topic operations a facade offers for a survey's open-ended questions.
 * These cover saving and reading sentiment data; storing, renaming, rolling back, deactivating and
 * removing topics; recording dashboard, batch and language-detection status; per-respondent
 * license checks; and holding chart images for report generation. Most members take a survey id.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity.Validation;
using Evsano.API.DTO;
using Evsano.API.DTO.AdvancedAnalytics;
using Evsano.API.DTO.SentimentAnalysis;

namespace Evsano.API.Interfaces.Facades
{
    public interface ISentimentAnalysisFacade
    {
        void SaveSentimentData(SentimentDataDTO sentimentDataDTO);
        /// <summary>
        /// batchSize is 1000 when the caller omits it.
        /// </summary>
        void StoreTopicData(IEnumerable<TopicDataTable> topicsList, int surveyId, int batchSize = 1000);
        void RemoveTopicData(int surveyId, int variableId);
        void RemoveTopicDataById(int surveyId, int topicId);
        DataTableResultDTO<ResponseDTO> GetOpenEndedQuestionResponses(int surveyId, int questionId, int questionVersion);
        /// <summary>
        /// filter defaults to an empty string when omitted.
        /// </summary>
        SentimentDataDTO GetSentimentDataForQuestion(int surveyId, int variableId, string filter = "");
        SentimentDataDTO GetCombinedTopicData(int surveyId, int variableId);
        void SetDashboardStatus(int surveyId, string questionName, bool isDashboardCreated, string status, string errorMessage);
        void SetBatchStatus(int surveyId, string variableName, string status, bool hasSentimentAnalysis = false, bool hasTopicAnalysis = false);
        void SetLanguageDetect(int surveyId, int variableId, bool hasLanguageDetect);
        void EditTopicName(EditAdvancedAnalyticsModels editAdvancedAnalytics);
        void ModifySentimentFromDashboard(IEnumerable<ResponseAnalytics> responseList, int surveyId, int variableId, string questionName, bool isResponseEdited);
        void RollbackTopicCombination(int surveyId, int variableId, int topicId, string topicsKeywords);
        void DeactivateTopicById(int surveyId, int topicId);
        /// <summary>
        /// inputRequestId is nullable. The Guid returned has the same type that
        /// GetImagesForSentimentReportGeneration takes as requestId to read the images back.
        /// </summary>
        Guid SaveImagesForSentimentReportGeneration(int surveyId, int sentimentChartType, string imageContent, Guid? inputRequestId);
        SentimentReportImages GetImagesForSentimentReportGeneration(int surveyId, Guid requestId);
        bool DeleteSentimentReportImages(SentimentReportDTO sentimentReportInputInfo);
        bool CheckCurrentRespondentSentimentLicense(int surveyId, int respondentId, string questionName, int questionId);
        /// <summary>
        /// Only the ids, name, matrix, mention and language are required. responseText defaults to
        /// empty and both analysis flags default to false.
        /// </summary>
        void SaveSentimentWithEmptyResponses(int surveyId, int id, string name, int respondentId, int matrix, int mention, string defaultLanguage, string responseText = "", bool hasSentimentAnalysis = false, bool hasTopicsApi = false);
        List<bool> CheckRespondentHasSentiment(int surveyId, int respondentId, int varableId);
    }
}
