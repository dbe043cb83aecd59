/*
 * Produces sentiment, per-sentence opinion topics and key phrases for a batch of texts by
 * combining two Azure Text Analytics calls. Each text is trimmed to 5000 characters. The batch is
 * posted as raw JSON to the preview opinion-mining REST endpoint through a shared static
 * HttpClient, and is also sent to the SDK key-phrase batch call. Results from both calls are
 * matched back to each input by Id and merged into TextAnalyticsDocument objects. The private
 * nested classes mirror the opinion-mining JSON so Newtonsoft can deserialize it. Analyze is an
 * iterator, so no request is made until the caller starts enumerating.
 */
namespace Evsano.Data.TextAnalytics
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Net;
    using System.Net.Http;
    using System.Text;

    using Evsano.API.TextAnalytics;

    using Azure;
    using Azure.AI.TextAnalytics;

    using Microsoft.Rest;

    using Newtonsoft.Json;

    public class AzurePreviewTextAnalyticsProvider : ITextAnalyticsProvider
    {
        private readonly TextAnalyticsClient textAnalyticsClient;
        /// <summary>
        /// Static, so one HttpClient and its default headers are shared by every instance of this
        /// provider; the constructor adds its headers to this shared client.
        /// </summary>
        private static readonly HttpClient httpClient = new HttpClient();
        private readonly Uri opinionMiningUri;
        /// <summary>
        /// Upper bound on characters sent per document; longer texts are cut to this length before
        /// both calls.
        /// </summary>
        protected const int MAX_CHARACTER_LENGTH = 5000;

        public AzurePreviewTextAnalyticsProvider(string endpoint, string azureKey)
        {
            // ServicePointManager.SecurityProtocol is process-wide, so this setting affects every
            // connection in the application, not only this provider's.
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12;

            var endpointUri = new Uri(endpoint);
            var credentials = new AzureKeyCredential(azureKey);

            this.textAnalyticsClient = new TextAnalyticsClient(endpointUri, credentials);
            // Resolved relative to the endpoint: an endpoint ending in a slash gets this path and
            // query appended, while an endpoint whose path does not end in a slash has its last
            // segment replaced.
            this.opinionMiningUri = new Uri(endpointUri, "text/analytics/v3.1-preview.1/sentiment?opinionMining=true");

            
            // Default headers go on every request from the shared client; the subscription-key
            // header authenticates the raw REST call, while the SDK client uses the
            // AzureKeyCredential.
            httpClient.DefaultRequestHeaders.Add("Accept", "application/json");
            httpClient.DefaultRequestHeaders.Add("Ocp-Apim-Subscription-Key", azureKey);
        }

        public IEnumerable<TextAnalyticsDocument> Analyze(IEnumerable<TextAnalyticsInput> documents)
        {
            // Documents stays a deferred query, so serialization, the key-phrase request and the
            // loop below each rerun this projection over the caller's input. Truncation uses >, so
            // a 5000-character text passes unchanged and a 6000-character one keeps its first
            // 5000.
            var opinionMiningInput = new TextAnalyticsOpinionMiningInput
            {
                Documents = documents.Cast<TextAnalyticsInput>().Select(d => new TextAnalyticsInput
                {
                    Id = d.Id,
                    Text = d.Text.Length > MAX_CHARACTER_LENGTH ? d.Text.Substring(0,MAX_CHARACTER_LENGTH) : d.Text,
                    Language = d.Language,
                })
            };
            // Note, that the current key phrases api endpoint
            // inside the c# wrapper is not able to set the offset or addationl
            // 'opinionMining' properties.
            // As the resulting Response will not have any custom properties
            // https://github.com/Azure/azure-sdk-for-net/issues/12538

            //For now call both
            var opinionMiningResult = this.ExtractOpinions(opinionMiningInput);
            // ExtractOpinions throws on a non-success status, so null here comes only from a body
            // that deserializes to null; in that case nothing is yielded and key phrases are never
            // requested.
            if (opinionMiningResult == null) yield break;
            // Each TextDocumentInput reuses the input's Id and truncated text, so these results
            // can be matched to the same documents below; null options means the SDK defaults
            // apply.
            var sentimentsAndKeyPhrases = this.textAnalyticsClient.ExtractKeyPhrasesBatch(
                opinionMiningInput.Documents.Select(d=>new TextDocumentInput(d.Id,d.Text){Language = d.Language}),
                null);

            foreach (var document in opinionMiningInput.Documents)
            {
                // Text is the truncated text rather than the caller's original, so sentence
                // offsets and lengths refer to it.
                var textDocument = new TextAnalyticsDocument
                {
                    Id = document.Id,
                    Text = document.Text,
                };
                // Lookup is by Id with FirstOrDefault, so duplicate Ids all receive the first
                // match. A document missing from the opinion-mining result keeps null Sentiment
                // and Sentences but still gets key phrases.
                var sentiment = opinionMiningResult?.Documents?.FirstOrDefault(d=>d.Id == document.Id);
                if (sentiment != null)
                {
                    textDocument.Sentiment = new TextAnalyticsSentiment
                    {
                        Sentiment = this.ConvertSentiment(sentiment.Sentiment),
                        NegativeScore = sentiment.ConfidenceScores.Negative,
                        NeutralScore = sentiment.ConfidenceScores.Neutral,
                        PositiveScore = sentiment.ConfidenceScores.Positive,
                    };

                    // Sentences is a lazy projection, so the conversion runs again each time a
                    // consumer enumerates it.
                    textDocument.Sentences = sentiment.Sentences.Select(
                        this.GetTextAnalyticsSentence);
                }

                textDocument.KeyPhrases = sentimentsAndKeyPhrases.Value.FirstOrDefault(
                    k => k.Id == document.Id).KeyPhrases.AsEnumerable();
                yield return textDocument;
            }
        }

        /// <summary>
        /// Serializes the input, posts it, and blocks on .Result for both the response and its
        /// body, so the call runs synchronously on the calling thread. Any non-success status
        /// becomes a TextAnalyticsVendorException carrying the formatted request, the status code
        /// and the formatted response, tagged with the vendor name.
        /// </summary>
        private TextAnalyticsOpinionMiningResult ExtractOpinions(TextAnalyticsOpinionMiningInput opinionMiningInput)
        {
            var json = JsonConvert.SerializeObject(opinionMiningInput);
            var data = new StringContent(json, Encoding.UTF8, "application/json");
            var request = httpClient.PostAsync(this.opinionMiningUri, data);
            var response = request.Result;

            if (response.IsSuccessStatusCode)
            {
                var result = response.Content.ReadAsStringAsync();
                return JsonConvert.DeserializeObject<TextAnalyticsOpinionMiningResult>(result.Result);
            }

            throw new TextAnalyticsVendorException()
            {
                Request = response.RequestMessage.AsFormattedString(),
                ResponseCode = response.StatusCode,
                Response = response.AsFormattedString(),
                Vendor = "Azure",
            };
        }

        /// <summary>
        /// Maps one opinion-mining sentence to the API model, copying its sentiment, scores, offset
        /// and length, and turning each aspect into a topic with its own sentiment and position.
        /// </summary>
        private TextAnalyticsSentence GetTextAnalyticsSentence(
            TextAnalyticsOpinionMiningSentence sentence)
        {
            var sentiment = new TextAnalyticsSentiment
            {
                Sentiment = this.ConvertSentiment(sentence.Sentiment),
                NegativeScore = sentence.ConfidenceScores.Negative,
                NeutralScore = sentence.ConfidenceScores.Neutral,
                PositiveScore = sentence.ConfidenceScores.Positive,
            };

            // Null-conditional: when the JSON has no aspects, Topics ends up null rather than an
            // empty sequence.
            var aspects = sentence.Aspects?.Select(aspect => new TextAnalyticsTopic
            {
                Text = aspect.Text,
                Offset = aspect.Offset,
                Length = aspect.Length,
                Sentiment = new TextAnalyticsSentiment
                 {
                    Sentiment = this.ConvertSentiment(aspect.Sentiment),
                    NegativeScore = aspect.ConfidenceScores.Negative,
                    NeutralScore = aspect.ConfidenceScores.Neutral,
                    PositiveScore = aspect.ConfidenceScores.Positive,
                 },
            });

            var topics = aspects as IEnumerable<TextAnalyticsTopic>;
            return new TextAnalyticsSentence
                       {
                           Text = sentence.Text,
                           Offset = sentence.Offset,
                           Length = sentence.Length,
                           Sentiment = sentiment,
                           Topics = topics,
                       };
        }

        /// <summary>
        /// Parses the service's label case-insensitively against the TextAnalyticsSentimentType
        /// member names; a null or unmatched label falls back to Neutral instead of failing.
        /// </summary>
        private TextAnalyticsSentimentType ConvertSentiment(string sentiment)
        {
            if (!Enum.TryParse(sentiment, true, out TextAnalyticsSentimentType result))
            {
                return TextAnalyticsSentimentType.Neutral;
            }

            return result;
        }

        /// <summary>
        /// Request body shape: one Documents collection, which Newtonsoft serializes under this
        /// property name.
        /// </summary>
        private class TextAnalyticsOpinionMiningInput
        {
            public IEnumerable<TextAnalyticsInput> Documents { get; set; }
        }

        /// <summary>
        /// Top-level shape of the opinion-mining response; Errors is kept as untyped objects.
        /// </summary>
        private class TextAnalyticsOpinionMiningResult
        {
            public IEnumerable<TextAnalyticsOpinionMiningDocument> Documents { get; set; }

            public IEnumerable<object> Errors { get; set; }

            public string ModelVersion { get; set; }
        }

        /// <summary>
        /// Per-document result; Analyze uses Id to match it back to the input.
        /// </summary>
        private class TextAnalyticsOpinionMiningDocument
        {
            public string Id { get; set; }

            public string Sentiment { get; set; }

            public TextAnalyticsOpinionMiningConfidenceScore ConfidenceScores { get; set; }

            public IEnumerable<TextAnalyticsOpinionMiningSentence> Sentences { get; set; }

            public IEnumerable<object> Warnings { get; set; }
        }

        /// <summary>
        /// Offset and Length locate the sentence within the submitted, possibly truncated, text.
        /// </summary>
        private class TextAnalyticsOpinionMiningSentence
        {
            public string Sentiment { get; set; }

            public TextAnalyticsOpinionMiningConfidenceScore ConfidenceScores { get; set; }

            public long Offset { get; set; }

            public long Length { get; set; }

            public string Text { get; set; }

            public IEnumerable<TextAnalyticsOpinionMiningAspect> Aspects { get; set; }

            public IEnumerable<TextAnalyticsOpinionMiningOpinion> Opinions { get; set; }
        }

        /// <summary>
        /// Negative, neutral and positive confidence values, copied directly into the matching
        /// TextAnalyticsSentiment scores.
        /// </summary>
        private class TextAnalyticsOpinionMiningConfidenceScore
        {
            public double Negative { get; set; }

            public double Neutral { get; set; }

            public double Positive { get; set; }
        }

        private class TextAnalyticsOpinionMiningRelation
        {
            public string RelationType { get; set; }

            public string Ref { get; set; }
        }

        /// <summary>
        /// Aspect found within a sentence; GetTextAnalyticsSentence maps each one to a
        /// TextAnalyticsTopic.
        /// </summary>
        private class TextAnalyticsOpinionMiningAspect
        {
            public string Sentiment { get; set; }

            public TextAnalyticsOpinionMiningConfidenceScore ConfidenceScores { get; set; }

            public long Offset { get; set; }

            public long Length { get; set; }

            public string Text { get; set; }

            public IEnumerable<TextAnalyticsOpinionMiningRelation> Relations { get; set; }
        }

        private class TextAnalyticsOpinionMiningOpinion
        {
            public string Sentiment { get; set; }

            public TextAnalyticsOpinionMiningConfidenceScore ConfidenceScores { get; set; }

            public long Offset { get; set; }

            public long Length { get; set; }

            public string Text { get; set; }

            public bool IsNegated { get; set; }
        }
    }
}
