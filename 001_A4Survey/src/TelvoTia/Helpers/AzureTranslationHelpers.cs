/*
 * Translates arrays of HTML text fragments into one or more target languages through the Azure
 * Translator REST service and charges the characters used against the license. TranslateAsync is
 * the entry point: GetChunkedDocument first splits the fragments into batches that respect the
 * configured request limits, then TranslateChunkAsync posts each batch and regroups the reply per
 * language. Limits, endpoint, key, region and API version are read once from application
 * configuration into static fields. UpdateTranslationLicense is separate, so callers decide when
 * to bill the counts that TranslateAsync returns.
 */
using Evsano.API.DTO;
using Evsano.API.Exceptions;
using Evsano.Data;
using Evsano.Framework.Configuration;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using System.Web;
using Torrira.Diagnostic;
using Evsano.API.Enums.Client;
using A4Survey.Helpers;

namespace TelvoTia.Helpers
{
    public static class AzureTranslationHelpers
    {
        private static readonly string subscriptionKey = ConfigManager.ApplicationConfig.GetString("AzureTranslationKey", "YOUR_AZURE_TRANSLATION_KEY");
        private static readonly string endpoint = ConfigManager.ApplicationConfig.GetString("AzureTranslationEndpoint", "https://api.cognitive.microsofttranslator.com/translate?");
        private static readonly string location = ConfigManager.ApplicationConfig.GetString("AzureTranslationInstanceRegion", "canadacentral");
        /// <summary>
        /// Built once when the type initializes, so configuration changes need a restart. With the
        /// defaults, an element may hold 50000 characters, a batch 1000 elements, and a request
        /// 50000 characters counted across all target languages.
        /// </summary>
        private static readonly AzureTranslationLimits limits = new AzureTranslationLimits(
            ConfigManager.ApplicationConfig.GetInt("AzureTranslationMaximumSizeOfArrayElement", 50000),
            ConfigManager.ApplicationConfig.GetInt("AzureTranslationMaximumNumberOfArrayElements", 1000),
            ConfigManager.ApplicationConfig.GetInt("AzureTranslationMaximumRequestSize", 50000));

        private static readonly string apiVersion = ConfigManager.ApplicationConfig.GetString("AzureTranslationApiVersion", "3.0");

        /// <summary>
        /// Shape of the per-sentence length arrays the service adds because
        /// includeSentenceLength=true is sent. Each list holds one entry per sentence.
        /// </summary>
        internal class SentenceLengths
        {
            [JsonProperty("srcSentLen")]
            public List<int> SourceSentenceLength { get; set; }

            [JsonProperty("transSentLen")]
            public List<int> TranslationSentenceLength { get; set; }
        }

        /// <summary>
        /// One entry per requested target language inside each translated element.
        /// </summary>
        internal class TranslatedSentence
        {
            [JsonProperty("sentLen")]
            public SentenceLengths SentenceLengths { get; set; }

            [JsonProperty("text")]
            public string TranslatedText { get; set; }

            [JsonProperty("to")]
            public string To { get; set; }
        }

        /// <summary>
        /// Filled by the service when it detects the source language itself, which happens here
        /// because no source language is sent.
        /// </summary>
        internal class DetectedLanguages
        {
            [JsonProperty("language")]
            public string DetectedLanguageCode { get; set; }

            [JsonProperty("score")]
            public float ConfidentScore { get; set; }
        }

        /// <summary>
        /// One entry per input element, in request order.
        /// </summary>
        internal class TranslatedDocument
        {
            [JsonProperty("detectedLanguage")]
            public DetectedLanguages DetectedLanguages { get; set; }

            [JsonProperty("translations")]
            public List<TranslatedSentence> TranslationResults { get; set; }
        }

        /// <summary>
        /// Body shape read only when the response status is not 200.
        /// </summary>
        internal class ErrorResponse
        {
            [JsonProperty("error")]
            public Error Error { get; set; }
        }

        internal class Error
        {
            [JsonProperty("code")]
            public int Code { get; set; }

            [JsonProperty("message")]
            public string Message { get; set; }
        }

        internal class AzureTranslationLimits
        {
            public AzureTranslationLimits(int maximumSizeOfArrayElement, int maximumNumberOfArrayElements, int maximumRequestSize)
            {
                MaximumSizeOfArrayElement = maximumSizeOfArrayElement;
                MaximumNumberOfArrayElements = maximumNumberOfArrayElements;
                MaximumRequestSize = maximumRequestSize;
            }

            public int MaximumSizeOfArrayElement { get; }

            public int MaximumNumberOfArrayElements { get; }

            public int MaximumRequestSize { get; }
        }

        /// <summary>
        /// Check if the target language code provided is supported by Azure
        /// </summary>
        /// <param name="languageCode"></param>
        /// <returns></returns>
        public static bool IsSupportedByAzure(string languageCode)
        {
            // Matches case-insensitively against the Value of each entry from the
            // translatable-language list. For example, "FR" matches a stored "fr".
            return LanguageHelpers.GetTranslatableLanguages().Any(lang => lang.Value.Equals(languageCode, StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>
        /// Update license with translated character count respecting the remaining limit
        /// </summary>
        /// <param name="translatedCharactersCount"></param>
        public static void UpdateTranslationLicense(int translatedCharactersCount)
        {
            // The remaining AutoTranslation allowance caps the decrement. With 300 remaining and
            // 500 translated, only 300 is taken.
            var remainingLimit = DataContext.Current.License.GetRemainingValue(LicenseCounterType.AutoTranslation, 0).Value;
            int count = remainingLimit >= translatedCharactersCount ? translatedCharactersCount : remainingLimit;

            try
            {
                DataContext.Current.License.Decrement(LicenseCounterType.AutoTranslation, count);
            }
            finally
            {
                // Notifications go out in finally, so they are still sent when Decrement throws.
                DataContext.Current.License.SendNotifications(LicenseCounterType.AutoTranslation);
            }
        }

        /// <summary>
        /// Method to write the document in chucks that will be sent to Azure for translation based on the limits that they provide.
        /// </summary>
        /// <param name="elements"></param>
        /// <param name="languages"></param>
        /// <returns></returns>
        public static IEnumerable<IEnumerable<string>> GetChunkedDocument(IEnumerable<string> elements, IEnumerable<string> languages)
        {
            // Each element's cost is its length multiplied by the number of target languages,
            // because the service counts every translated copy.
            var languageCount = languages.Count();
            var currentChunk = new List<string>();
            var currentSize = 0;

            foreach (var element in elements)
            {
                // Null elements skip the size checks and cost nothing. They still occupy a slot so
                // that output positions stay aligned with the input.
                if (element != null)
                {
                    if (element.Length > limits.MaximumSizeOfArrayElement)
                    {
                        throw new MaximumSizeOfArrayElementExceededException(element, limits.MaximumSizeOfArrayElement);
                    }

                    // An element that alone exceeds the request size can never fit any batch, so
                    // chunking stops with an exception instead of yielding an oversized request.
                    if (element.Length * languageCount > limits.MaximumRequestSize)
                    {
                        throw new MaximumRequestSizeExceededException(element, languages, limits.MaximumRequestSize);
                    }

                    // With 2 languages and the default 50000 limit, elements of 15000 and 10000
                    // cost 30000 + 20000 = 50000 and stay together. A following 5000 element would
                    // make 60000, so the first batch is yielded and a new one starts. This cannot
                    // yield an empty batch, because a single cost above the limit already threw.
                    if (currentSize + element.Length * languageCount > limits.MaximumRequestSize)
                    {
                        yield return currentChunk;
                        currentChunk = new List<string>();
                        currentSize = 0;
                    }
                }

                // Element-count split, checked after the size split, so one element can close a
                // batch either way.
                if (currentChunk.Count >= limits.MaximumNumberOfArrayElements)
                {
                    yield return currentChunk;
                    currentChunk = new List<string>();
                    currentSize = 0;
                }

                currentChunk.Add(element);

                if (element != null)
                {
                    currentSize += element.Length * languageCount;
                }
            }

            if (currentChunk.Count > 0)
            {
                yield return currentChunk;
            }
        }

        /// <summary>
        /// Send one chunk with one or more elements for translation, and get the translated result.
        /// </summary>
        /// <param name="chunk"></param>
        /// <param name="targetLanguageList"></param>
        /// <returns></returns>
        public static async Task<Tuple<List<List<string>>, List<int>>> TranslateChunkAsync(IEnumerable<string> chunk, string[] targetLanguageList)
        {
            UriBuilder builder = new UriBuilder(endpoint);
            NameValueCollection queryParamsCollection = HttpUtility.ParseQueryString(builder.Query);
            queryParamsCollection.Add("api-version", apiVersion);

            foreach (string targetLanguage in targetLanguageList)
            {
                queryParamsCollection.Add("to", targetLanguage);
            }

            queryParamsCollection.Add("includeSentenceLength", "true");
            queryParamsCollection.Add("textType", "html");

            builder.Query = queryParamsCollection.ToString();

            // Nulls become empty strings so the service still returns one result per position.
            var encodedChunk = chunk.Select(c => new { Text = c ?? string.Empty }).ToArray();

            // Sets the process-wide protocol for every ServicePointManager connection, not just
            // this request.
            System.Net.ServicePointManager.SecurityProtocol = System.Net.SecurityProtocolType.Tls12;
            // Serializes to an array of objects with a Text property, the body shape the translate
            // endpoint expects.
            string requestBody = JsonConvert.SerializeObject(encodedChunk);
            using (HttpClient client = new HttpClient())
            {
                using (HttpRequestMessage request = new HttpRequestMessage())
                {
                    request.Method = HttpMethod.Post;
                    request.RequestUri = builder.Uri;
                    request.Content = new StringContent(requestBody, Encoding.UTF8, "application/json");
                    request.Headers.Add("Ocp-Apim-Subscription-Key", subscriptionKey);
                    request.Headers.Add("Ocp-Apim-Subscription-Region", location);

                    HttpResponseMessage response = await client.SendAsync(request);
                    string responseBody = await response.Content.ReadAsStringAsync();

                    if (response.StatusCode == HttpStatusCode.OK)
                    {
                        var azureTranslationResult = JsonConvert.DeserializeObject<List<TranslatedDocument>>(responseBody);
                        List<List<string>> translatedDocuments = new List<List<string>>();
                        List<int> totalCharacterCounts = new List<int>();

                        // Regroups the element-major reply into one list per language. This relies
                        // on each element's translations being in the same order as the "to"
                        // parameters.
                        for (int i = 0; i < targetLanguageList.Length; i++)
                        {
                            var translatedDocument = azureTranslationResult.Select(x => x.TranslationResults[i].TranslatedText).ToList();

                            // Billed characters are the summed source sentence lengths. Elements
                            // without sentence lengths add 0, so a batch of empty strings counts
                            // 0.
                            var totalCharacterCount = azureTranslationResult.Where(x => x.TranslationResults[i].SentenceLengths != null).Select(x => x.TranslationResults[i].SentenceLengths.SourceSentenceLength.Sum()).Sum();

                            translatedDocuments.Add(translatedDocument);
                            totalCharacterCounts.Add(totalCharacterCount);
                        }
                        return new Tuple<List<List<string>>, List<int>>(translatedDocuments, totalCharacterCounts);
                    }
                    else
                    {
                        // Parsing the error body is best effort. A parse failure is only logged so
                        // that the status-based path below still runs.
                        ErrorResponse errorResponse = null;
                        try
                        {
                            errorResponse = JsonConvert.DeserializeObject<ErrorResponse>(responseBody);
                        }
                        catch (Exception ex)
                        {
                            Logger.Error(ex);
                        }

                        if (errorResponse != null && errorResponse.Error != null)
                        {
                            Logger.Error(errorResponse.Error.Code, "TranslateChunkAsync", ex: null, errorResponse.Error.Message);
                            throw new ApplicationException(errorResponse.Error.Message);
                        }
                        else
                        {
                            Logger.Error((int)response.StatusCode, "TranslateChunkAsync", ex: null, responseBody);
                            // Throws for non-2xx codes. The following throw covers 2xx codes other
                            // than 200, which this method also treats as failure.
                            response.EnsureSuccessStatusCode();
                            throw new HttpRequestException(response.ToString());
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Translate the document according to the target language(s) provided.
        /// </summary>
        /// <param name="document"></param>
        /// <param name="targetLanguageList"></param>
        /// <returns></returns>
        public static async Task<Tuple<List<List<string>>, List<int>>> TranslateAsync(string[] document, string[] targetLanguageList)
        {
            int numberOfTargetLang = targetLanguageList.Length;
            // Output holds one list per target language, in the order of targetLanguageList.
            var translatedDocuments = Enumerable.Range(0, numberOfTargetLang).Select(_ => new List<string>()).ToList();
            var totalCharacterCounts = Enumerable.Repeat(0, numberOfTargetLang).ToList();

            // ToList runs the whole chunking pass first, so size exceptions surface before any
            // request is sent or any text is translated.
            var chunkedDocument = GetChunkedDocument(document, targetLanguageList).ToList();

            foreach (var chunk in chunkedDocument)
            {
                // Batches are sent one after another, and their results are appended in order, so
                // each language list lines up with the input document.
                var (translatedChunk, countChunk) = await TranslateChunkAsync(chunk, targetLanguageList);
                for (int i = 0; i < numberOfTargetLang; i++)
                {
                    translatedDocuments[i].AddRange(translatedChunk[i]);
                    totalCharacterCounts[i] += countChunk.Sum();
                }
            }

            return new Tuple<List<List<string>>, List<int>>(translatedDocuments, totalCharacterCounts);
        }
    }
}
