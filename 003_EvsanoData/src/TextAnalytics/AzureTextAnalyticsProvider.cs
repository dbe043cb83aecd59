/*
 * Produces document-level and sentence-level sentiment plus key phrases for a batch of texts using
 * the Azure Text Analytics SDK client. Analyze sends one sentiment batch and one key-phrase batch
 * for the whole input. It then walks the input, pairs each document with its results by Id, and
 * hands them to CreateResult to build the API model. Because Analyze is an iterator, both requests
 * happen only once the caller starts enumerating.
 */
namespace Evsano.Data.TextAnalytics
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Net;

    using Evsano.API.TextAnalytics;

    using Azure;
    using Azure.AI.TextAnalytics;

    public class AzureTextAnalyticsProvider : ITextAnalyticsProvider
    {
        private TextAnalyticsClient client;

        public AzureTextAnalyticsProvider(string endpoint, string azureKey)
        {
            // ServicePointManager.SecurityProtocol is process-wide, so this affects every
            // connection in the application, not only this client's.
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12;

            var endpointUri = new Uri(endpoint);
            var credentials = new AzureKeyCredential(azureKey);

            this.client = new TextAnalyticsClient(endpointUri, credentials);
        }

        public IEnumerable<TextAnalyticsDocument> Analyze(
            IEnumerable<TextAnalyticsInput> documents)
        {
            // Note: We create the array here so we don't enumerate it more than once.
            var documentInput = documents
                .Select(
                    r => new TextDocumentInput(r.Id, r.Text) { Language = r.Language })
                .ToArray();
            // Both batch calls complete before the first item is yielded, and each sends the whole
            // array in one request.
            Response<AnalyzeSentimentResultCollection> sentiments = this.client
                .AnalyzeSentimentBatch(documentInput);
            Response<ExtractKeyPhrasesResultCollection> keywords = this.client
                .ExtractKeyPhrasesBatch(documentInput);

            if (sentiments == null) yield break;

            foreach (TextAnalyticsInput document in documents)
            {
                // Matched by Id with FirstOrDefault, so documents sharing an Id all get the first
                // result.
                AnalyzeSentimentResult sentiment = sentiments.Value
                    .FirstOrDefault(s => s.Id == document.Id);
                ExtractKeyPhrasesResult keyPhrases = keywords.Value
                    .FirstOrDefault(k => k.Id == document.Id);

                yield return this.CreateResult(document, sentiment, keyPhrases);
            }
        }

        /// <summary>
        /// Builds the document model from the two results. Unlike the preview provider, sentences
        /// here carry only text and sentiment, with no offset, length or topics.
        /// </summary>
        private TextAnalyticsDocument CreateResult(
            TextAnalyticsInput document, AnalyzeSentimentResult sentiment,
            ExtractKeyPhrasesResult keyPhrases)
        {
            return new TextAnalyticsDocument
            {
                Id = document.Id,
                Text = document.Text,
                Sentiment = new TextAnalyticsSentiment
                {
                    Sentiment = this.ConvertSentiment(
                        sentiment.DocumentSentiment.Sentiment),
                    NegativeScore = sentiment.DocumentSentiment.ConfidenceScores
                        .Negative,
                    NeutralScore = sentiment.DocumentSentiment.ConfidenceScores
                        .Neutral,
                    PositiveScore = sentiment.DocumentSentiment.ConfidenceScores
                        .Positive,
                },
                Sentences = sentiment.DocumentSentiment.Sentences.Select(
                    s => new TextAnalyticsSentence
                    {
                        Text = s.Text,
                        Sentiment = new TextAnalyticsSentiment
                        {
#pragma warning disable SA1010 // Opening square brackets should be spaced correctly
                            Sentiment =
                                this
                                    .ConvertSentiment(
                                        s.Sentiment),
#pragma warning restore SA1010 // Opening square brackets should be spaced correctly
                        NegativeScore = s.ConfidenceScores.Negative,
                        NeutralScore = s.ConfidenceScores.Neutral,
                        PositiveScore = s.ConfidenceScores.Positive,
                    },
                }),
                KeyPhrases = keyPhrases.KeyPhrases.Select(k => k),
            };
        }

        /// <summary>
        /// A plain numeric cast: each TextSentiment value becomes the TextAnalyticsSentimentType
        /// member with the same underlying number, so the two enums must keep matching values.
        /// </summary>
        private TextAnalyticsSentimentType ConvertSentiment(TextSentiment sentiment)
        {
            return (TextAnalyticsSentimentType)sentiment;
        }
    }
}
