/*
 * Declares open-end text analysis queries that extend ISurveyDataContextFacade: documents,
 * sentences, topics, key phrases and overall sentiment. Paged calls take a DataTableParamsDTO and
 * return a DataTableResultDTO of the item type, while GetTopics and GetKeyPhrases by variable
 * return plain sequences.
 */
using System.Collections.Generic;
using Evsano.API.DTO;
using Evsano.API.OpenEndAnalysis;
using Evsano.Data.Facades.Survey;

namespace Evsano.API.Interfaces.Facades
{
    public interface IOpenEndAnalysisFacade : ISurveyDataContextFacade
    {
        DataTableResultDTO<OpenEndAnalysisDocumentDTO> GetDocuments(
            DataTableParamsDTO tableParams, string variable, string[] keyPhrases);
        /// <summary>
        /// Overloaded: an int analysisId or a string topic selects the sentences.
        /// </summary>
        DataTableResultDTO<OpenEndAnalysisSentenceDTO> GetSentences(
            DataTableParamsDTO tableParams, int analysisId);
        DataTableResultDTO<OpenEndAnalysisSentenceDTO> GetSentences(
            DataTableParamsDTO tableParams, string topic);
        IEnumerable<OpenEndAnalysisTopicDTO> GetTopics(string variable);
        DataTableResultDTO<OpenEndAnalysisTopicDTO> GetTopics(
            DataTableParamsDTO tableParams, string variable);
        DataTableResultDTO<OpenEndAnalysisTopicDTO> GetDocumentTopics(
            DataTableParamsDTO tableParams, int documentId);
        DataTableResultDTO<OpenEndAnalysisTopicDTO> GetSentenceTopics(
            DataTableParamsDTO tableParams, int sentenceId);
        IEnumerable<OpenEndAnalysisKeyPhraseDTO> GetKeyPhrases(string variable);
        OpenEndSentimentDTO GetOverallSentiment(string variable);
    }
}
