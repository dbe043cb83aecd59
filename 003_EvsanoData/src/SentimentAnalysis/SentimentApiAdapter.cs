/*
 * Runs text sentiment and opinion analysis for survey responses through the Azure Text Analytics
 * client and saves the results. ExecuteSentimentAPI drives the whole run. It trims over-long
 * texts, detects each text's language in parallel chunks, groups the responses by detected
 * language, and splits each group into small batches. Each batch waits on one shared fixed-window
 * rate limiter before AnalyzeBatchAsync sends it. Results are gathered until a threshold is
 * reached and then handed to SaveBatchAsync. The run then sets batch and dashboard statuses,
 * optionally sends notification emails, and deducts license credits equal to the number of
 * responses queued for saving.
 */
using Evsano.API.DTO.AdvancedAnalytics;
using Evsano.API.DTO.Dashboard;
using Evsano.API.DTO.SentimentAnalysis;
using Evsano.API.Enums;
using Evsano.API.Enums.AdvancedAnalytics;
using Evsano.API.Enums.Client;
using Evsano.Framework.Configuration;
using Azure;
using Azure.AI.TextAnalytics;
using Azure.Core;
using Microsoft.SqlServer.Server;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading.RateLimiting;
using System.Threading.Tasks;
using Torrira.Diagnostic;
using Torrira.Notifications.Core.Interfaces.Repositories;
using Torrira.Notifications.Data.Repository;
using Torrira.Notifications.Services;
namespace Evsano.Data.SentimentAnalysis;
/// <summary>
/// Static adapter holding process-wide configuration, credentials and one rate limiter shared by
/// every concurrent run.
/// </summary>
public class SentimentAPIAdapter
{
    #region Constants
    /// <summary>
    /// Chunk size for the parallel language-detection step in ExecuteSentimentAPI, defaulting to
    /// 1000 responses per chunk.
    /// </summary>
    private static readonly int azureLanguageDetectionMaxAllowedBatchSize = ConfigManager.ApplicationConfig.GetInt("azureSentimentAnalysisMaxAllowedBatchSize", 1000);
    /// <summary>
    /// Number of responses in each sentiment call to AnalyzeBatchAsync, defaulting to 10.
    /// </summary>
    private static readonly int azureSentimentAnalysisMaxAllowedBatchSize = ConfigManager.ApplicationConfig.GetInt("azureSentimentAnalysisMaxAllowedBatchSize", 10);
    /// <summary>
    /// Once this many analyzed responses have been gathered (default 500), they are queued for
    /// saving and the license count grows by that number.
    /// </summary>
    private static readonly int azureSentimentAnalysisMaxAccumulatedBatchSize = ConfigManager.ApplicationConfig.GetInt("azureSentimentAnalysisMaxAccumulatedBatchSize", 500);
    /// <summary>
    /// Limit in text elements above which a response text is cut by TrimToMaxLength before any
    /// service call.
    /// </summary>
    private static readonly int azureSentimentAnalysisMaxAllowedDocumentSize = ConfigManager.ApplicationConfig.GetInt("azureSentimentAnalysisMaxAllowedDocumentSize", 12500);
    /// <summary>
    /// Permits per one-second window. Each sentiment batch takes one permit, so the default allows
    /// up to 1000 batch calls per second across all runs.
    /// </summary>
    private static readonly int azureSentimentAnalysisRateLimitPerSecond = ConfigManager.ApplicationConfig.GetInt("azureSentimentAnalysisRateLimitPerSecond", 1000);
    private static readonly string azureLanguageServiceEndPoint = ConfigManager.ApplicationConfig.GetString("azureLanguageServiceEndPoint", "https://language-service.example/");
    private static readonly string azureLanguageServiceKey = ConfigManager.ApplicationConfig.GetString("azureLanguageServiceKey", "<azure-language-service-key>");
    #endregion Constants

    #region Credentials
    private static readonly AzureKeyCredential credentials = new AzureKeyCredential(azureLanguageServiceKey);
    private static readonly Uri endpoint = new Uri(azureLanguageServiceEndPoint);

    #endregion Credentials

    #region Rate Limiting
    private static readonly TimeSpan azureSentimentAnalysisRateLimitWindow = TimeSpan.FromSeconds(1);
    /// <summary>
    /// Static, so every concurrent call to ExecuteSentimentAPI draws from the same per-second
    /// budget.
    /// </summary>
    private static readonly System.Threading.RateLimiting.RateLimiter rateLimiter = new FixedWindowRateLimiter(new FixedWindowRateLimiterOptions
    {
        Window = azureSentimentAnalysisRateLimitWindow,
        PermitLimit = azureSentimentAnalysisRateLimitPerSecond
    });
    #endregion Rate Limiting

    /// <summary>
    /// Counts user-perceived characters (grapheme clusters), so a multi-char emoji or a letter with
    /// a combining mark counts as one.
    /// </summary>
    private static int GetTextElementLength(string text)
    {
        StringInfo stringInfo = new StringInfo(text);
        return stringInfo.LengthInTextElements;
    }
    /// <summary>
    /// Each single UTF-16 char given to StringInfo counts as one element. The loop therefore stops
    /// after maxLength chars, and the result is the first min(text.Length, maxLength) chars; for
    /// example, "abcde" with maxLength 3 gives "abc".
    /// </summary>
    private static string TrimToMaxLength(string text, int maxLength)
    {
        int trimIndex = 0, currentLength = 0;

        while (trimIndex < text.Length && currentLength < maxLength)
        {
            StringInfo stringInfo = new StringInfo(text.Substring(trimIndex++, 1));
            currentLength += stringInfo.LengthInTextElements;
        }

        return text.Substring(0, trimIndex);
    }
    /// <summary>
    /// Groups items by index / chunkSize: 25 items with chunkSize 10 give chunks of 10, 10 and 5.
    /// An empty source gives an empty list, and a chunkSize of 0 throws DivideByZeroException.
    /// </summary>
    private static List<List<T>> ChunkList<T>(List<T> source, int chunkSize)
    {
        return source
            .Select((x, i) => new { Index = i, Value = x })
            .GroupBy(x => x.Index / chunkSize)
            .Select(x => x.Select(v => v.Value).ToList())
            .ToList();
    }
    /// <summary>
    /// BatchUpdate maps to Failed, RealTimeSA to Inactive, and any other mode to Error.
    /// ExecuteSentimentAPI uses this value only when recording a RealTimeSA failure.
    /// </summary>
    private static string GetErrorStatus(string surveyMode)
    {
        switch (surveyMode)
        {
            case nameof(SentimentMode.BatchUpdate):
                return DashboardStatus.Failed.ToString();
            case nameof(SentimentMode.RealTimeSA):
                return DashboardStatus.Inactive.ToString();
            default:
                return DashboardStatus.Error.ToString();
        }
    }
    /// <summary>
    /// Returns one ISO 639-1 code per input text. ExecuteSentimentAPI pairs these codes with the
    /// texts by position.
    /// </summary>
    public static async Task<List<string>> DetectLanguageBatchAsync(TextAnalyticsClient client, List<string> texts)
    {
        Response<DetectLanguageResultCollection> detectedLanguageResponse = await client.DetectLanguageBatchAsync(texts);
        return detectedLanguageResponse.Value.Select(detectedLanguage =>
        {
            if (!string.IsNullOrEmpty(detectedLanguage.PrimaryLanguage.Iso6391Name))
            {
                if (detectedLanguage.PrimaryLanguage.Iso6391Name != "(Unknown)")
                {
                    return detectedLanguage.PrimaryLanguage.Iso6391Name;
                }
            }
            // Falls back to "en" when the service gives no name or reports "(Unknown)", so every
            // text still ends up in some language group.
            return "en";
        }).ToList();
    }
    /// <summary>
    /// Sends one batch with lang as the language hint and opinion mining turned on. It builds one
    /// ResponseDTO per input response with the document sentiment and a JSON list of opinion
    /// targets. Any exception is logged and gives an empty sequence, so that batch is neither saved
    /// nor counted toward license use.
    /// </summary>
    public static async Task<IEnumerable<ResponseDTO>> AnalyzeBatchAsync(TextAnalyticsClient client, List<ResponsesDTO> responses, bool hasSentimentAnalysis, bool hasTopicAnalysis, string lang)
    {
        try
        {
            List<string> sentiments = new List<string>(responses.Count);
            List<List<(string FormattedTxt, string Sentiment)>> topics = new List<List<(string, string)>>(responses.Count);
            IEnumerable<string> texts = responses.Select(response => response.ResponseText);

            IEnumerable<ResponseDTO> analyzedResponses = Enumerable.Empty<ResponseDTO>();

            var result = await client.AnalyzeSentimentBatchAsync(texts, lang, new AnalyzeSentimentOptions()
            {
                IncludeOpinionMining = true
            });
            foreach (var academicResult in result.Value)
            {
                // Collects every opinion target across all sentences, lowercased and stripped of
                // chars that are neither word chars nor whitespace, each paired with that target's
                // sentiment name.
                List<(string FormattedTxt, string Sentiment)> currentSentenceTopics =
                    academicResult.DocumentSentiment.Sentences.SelectMany(
                        sentence => sentence.Opinions.Select(sentenceOpinion => (
                            Regex.Replace(sentenceOpinion.Target.Text, "[^\\w\\s]", "").ToLower(),
                            sentenceOpinion.Target.Sentiment.ToString()))).ToList();

                topics.Add(currentSentenceTopics);

                // A mixed overall sentiment is stored as neutral; any other value is stored as its
                // name.
                sentiments.Add(academicResult.DocumentSentiment.Sentiment.ToString() is nameof(SentimentType.mixed) ? nameof(SentimentType.neutral) : academicResult.DocumentSentiment.Sentiment.ToString());
            }

            // Results are matched to responses by position. If the service returned fewer results
            // than responses, the extra responses get a null sentiment and an empty "[]" topic
            // list.
            analyzedResponses = responses.Select((item, index) =>
            {
                string sentiment = index < sentiments.Count ? sentiments[index] : null;
                // Each target becomes a one-key object, so a text with targets "food" and "staff"
                // serializes as [{"food": …}, {"staff": …}], and duplicate targets are kept.
                string serializedTopics = JsonConvert.SerializeObject(
                (index < topics.Count ? topics[index] : Enumerable.Empty<(string FormattedTxt, string Sentiment)>())
                .Select(t => new Dictionary<string, string> { [t.FormattedTxt] = t.Sentiment })
                .ToList());
                return new ResponseDTO
                {
                    RespondentId = item.RespondentId,
                    ResponseMatrix = item.ResponseMatrix,
                    ResponseText = item.ResponseText,
                    ResponseMention = item.ResponseMention,
                    QuestionName = item.QuestionName,
                    SentimentAnalytics = sentiment,
                    TopicTableAnalytics = serializedTopics,
                    AspectAnalytics = string.Empty,
                    HasSentimentAnalysis = hasSentimentAnalysis,
                    HasTopicsApi = hasTopicAnalysis
                };
            }).ToList();
            return analyzedResponses;
        }
        catch (RequestFailedException err)
        {
            Logger.Error(err, "An error occurred while calling Azure Text Analytics API: " + err.Message);
        }
        catch (Exception ex)
        {
            Logger.Error(ex, "Unexpected Exception occurred while analyzing batch");
        }
        // Reached only after a logged exception.
        return Enumerable.Empty<ResponseDTO>();
    }
    /// <summary>
    /// Contains no await, so the save runs to completion before the returned task is handed back.
    /// SQL and other exceptions are logged and not rethrown, so a failed save does not stop the
    /// run.
    /// </summary>
    public static async Task SaveBatchAsync(SentimentRequest req, List<ResponseDTO> analyzedResponses, DataContext currentContext)
    {
        try
        {
            // Null or empty input writes nothing.
            if (analyzedResponses is not null && analyzedResponses.Count > 0)
            {
                var sentimentDataDto = new SentimentDataDTO
                {
                    SurveyId = req.SurveyId,
                    VariableId = req.QuestionId,
                    Language = req.Language,
                    ResponsesList = analyzedResponses,
                };

                currentContext.SentimentData.SaveSentimentData(sentimentDataDto);
            }
        }
        catch (System.Data.SqlClient.SqlException ex)
        {
            Logger.Error(ex, "SQL Exception occurred while saving batch");
        }
        catch (Exception ex)
        {
            Logger.Error(ex, "Unexpected Exception occurred while saving batch");
        }
    }
    /// <summary>
    /// Runs one full analysis request. Statuses, emails and license deduction depend on
    /// req.SurveyMode. On any exception, credits already counted are still deducted, and a failure
    /// status is written for batch and RealTimeSA modes.
    /// </summary>
    public static async Task ExecuteSentimentAPI(SentimentRequest req, int clientId, int userId = -1)
    {
        // Sets the protocol for the whole process, not only for this client.
        ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;

        TextAnalyticsClient client = null;
        DataContext currentContext = null;
        SentimentEmailNotificationHelper emailService = null;
        string language = null;
        bool isEmailNotification = false;
        string errorStatus = null;
        bool isBatchStatus = false;
        var totalLicenceDecrement = 0;
        try
        {
            Logger.Info($"Start Sentiment/Topic Analysis for SurveyId :{req.SurveyId}, QuestionId: {req.QuestionId}, QuestionName: {req.QuestionName}, Mode: {req.SurveyMode}, Number of Responses: {req.Responses.Count} HasSentimentAnalysis: {req.HasSentimentAnalysis}, HasTopicAnalysis: {req.HasTopicAPI}");
            client = new TextAnalyticsClient(endpoint, credentials);
            currentContext = DataContext.Get(clientId);

            language = req.Language;
            // Only InstantNotification mode builds an email helper. The emails sent later are
            // guarded by this flag or by a null check on emailService.
            isEmailNotification = req.SurveyMode.Equals(SentimentMode.InstantNotification.ToString());
            errorStatus = GetErrorStatus(req.SurveyMode.ToString());
            // BatchUpdate and TopicBatchUpdate runs record Initiated, Active or Failed batch
            // status around the work.
            isBatchStatus = req.SurveyMode.ToString().Equals(nameof(SentimentMode.BatchUpdate)) || req.SurveyMode.ToString().Equals(nameof(SentimentMode.TopicBatchUpdate));

            if (isEmailNotification)
            {
                string notificationContextKey = clientId.ToString();
                string notificationDbConnection = DataContext.Config.NotificationDBConnectionString;
                emailService = new SentimentEmailNotificationHelper(currentContext.User.GetSubscriberService(userId),
                                  new EmailService(new EmailRepository(notificationDbConnection), new ConfigurationRepository(notificationContextKey, notificationDbConnection)));
            }
            if (isBatchStatus)
            {
                if (isEmailNotification && !string.IsNullOrEmpty(req.Email))
                {
                    emailService.SendEmail(req.Email, req.CompletedResponsesCount, req.SurveyName, req.QuestionName, DashboardStatus.Initiated.ToString(), language);
                }
                currentContext.SentimentData.SetBatchStatus(req.SurveyId, req.QuestionName, DashboardStatus.Initiated.ToString(), req.HasSentimentAnalysis, req.HasTopicAPI);
            }
            var responses = req.Responses;
            // Language detection is chunked by its own size limit, and every chunk runs at once on
            // the thread pool.
            var chunks = ChunkList(responses, azureLanguageDetectionMaxAllowedBatchSize);
            var results = await Task.WhenAll(chunks.Select(chunk => Task.Run(async () =>
            {
                var trimmedChunk = chunk.Select(response =>
                {
                    if (GetTextElementLength(response.ResponseText) > azureSentimentAnalysisMaxAllowedDocumentSize)
                    {
                        // Writes the trimmed text back onto the request's response object, so the
                        // analysis and the saved ResponseText both use the shortened text.
                        response.ResponseText = TrimToMaxLength(response.ResponseText, azureSentimentAnalysisMaxAllowedDocumentSize);
                    }
                    return response;
                }).ToList();

                var detectedLanguages = await DetectLanguageBatchAsync(client, trimmedChunk.Select(res => res.ResponseText).ToList());

                // Pairs each response with its detected language by position, relying on detection
                // returning one code per text in input order.
                return trimmedChunk.Zip(detectedLanguages,
                    (response, lang) => (response, lang)).ToList();
            }
            ))).ConfigureAwait(false);

            // Flattens all chunks and groups responses by language, because each sentiment call
            // takes a single language hint.
            var languageGroupedResults = results
            .SelectMany(result => result)
            .ToList()
            .GroupBy(pair => pair.Item2);

            foreach (var group in languageGroupedResults)
            {
                string lang = group.Key;
                // Overwrites req.Language for each group, since SaveBatchAsync reads it. The
                // original value is kept in language for the emails.
                req.Language = lang;
                // For example, 1234 responses in one language with batch size 10 give 124 batches:
                // 123 of 10 and one of 4.
                var batches = ChunkList(group.Select(pair => pair.Item1).ToList(), azureSentimentAnalysisMaxAllowedBatchSize);

                var saveTasks = new List<Task>();
                var accumulatedResults = new List<ResponseDTO>(azureSentimentAnalysisMaxAccumulatedBatchSize);

                // Each batch loops until it gets a permit. Permits are not returned, so a denied
                // batch waits for the next window and tries again.
                var analyzeTasks = batches.Select(async batch =>
                {
                    while (true)
                    {
                        using (RateLimitLease lease = await rateLimiter.AcquireAsync(1))
                        {
                            if (lease.IsAcquired)
                            {
                                return await AnalyzeBatchAsync(client, batch, req.HasSentimentAnalysis, req.HasTopicAPI, lang);
                            }

                            // Waits the limiter's suggested delay when it supplies one, otherwise
                            // one full window.
                            if (!lease.TryGetMetadata(MetadataName.RetryAfter, out TimeSpan retryAfter))
                            {
                                retryAfter = azureSentimentAnalysisRateLimitWindow;
                            }

                            await Task.Delay(retryAfter);
                        }
                    }
                });

                // Process each context of analysis
                foreach (var itemContext in analyzeTasks.Interleaved())
                {
                    // Results are taken in the order the Interleaved sequence yields its tasks.
                    var analysisResults = await itemContext.ConfigureAwait(false);

                    accumulatedResults.AddRange(analysisResults);

                    // Saves are queued, not awaited, so analysis carries on while earlier batches
                    // save. With 10-response batches and the default 500, a save is queued after
                    // every 50 successful batches.
                    if (accumulatedResults.Count >= azureSentimentAnalysisMaxAccumulatedBatchSize)
                    {
                        SaveAccumulatedResults();
                    }
                }

                // Saves the remainder; in the 1234-response example, after saves of 500 and 500,
                // the last 234 are saved here.
                if (accumulatedResults.Count > 0)
                {
                    SaveAccumulatedResults();
                }

                // All saves for this language finish before the next language group starts.
                await Task.WhenAll(saveTasks).ConfigureAwait(false);

                // The license count grows by the responses queued for saving, not by
                // req.Responses.Count. Responses from failed batches are therefore not deducted.
                void SaveAccumulatedResults()
                {
                    // SaveBatchAsync finishes its synchronous work inside this call, so clearing
                    // the list right after does not empty what it saved.
                    Task Task = SaveBatchAsync(req, accumulatedResults, currentContext);
                    saveTasks.Add(Task);
                    totalLicenceDecrement += accumulatedResults.Count;
                    accumulatedResults.Clear();
                }
            }

            Logger.Info($"Completed Sentiment/Topic Analysis for SurveyId :{req.SurveyId}, QuestionId: {req.QuestionId}, QuestionName: {req.QuestionName}, Total License Deduction: {totalLicenceDecrement}");

            if (isBatchStatus)
            {
                currentContext.SentimentData.SetBatchStatus(req.SurveyId, req.QuestionName, DashboardStatus.Active.ToString(), req.HasSentimentAnalysis, req.HasTopicAPI);
            }
            if (isEmailNotification && !string.IsNullOrEmpty(req.Email))
            {
                emailService.SendEmail(req.Email, req.CompletedResponsesCount, req.SurveyName, req.QuestionName, "Completed", language);
            }

            // Deducts credits once per run, using the total counted over all language groups.
            currentContext.License.Decrement(LicenseCounterType.AdvancedAnalyticsCredits, totalLicenceDecrement, 0);
            // Marks the dashboard Active with no message for every mode on success.
            currentContext.SentimentData.SetDashboardStatus(req.SurveyId, req.QuestionName, true, DashboardStatus.Active.ToString(), null);
        }
        catch (Exception ex)
        {
            Logger.Error(ex, "An error occurred while processing the sentiment/topic analysis");
            // Deducts only what was counted before the failure, so credits for saves already
            // queued are still charged.
            currentContext.License.Decrement(LicenseCounterType.AdvancedAnalyticsCredits, totalLicenceDecrement, 0);

            string message = $"Error Message: {ex.Message}, StackTrace: {ex.StackTrace}";

            // Batch modes record Failed and may email. RealTimeSA records the GetErrorStatus value
            // with the exception message and stack trace. Other modes get no status update here.
            if (req.SurveyMode.ToString().Equals(nameof(SentimentMode.BatchUpdate)) || req.SurveyMode.ToString().Equals(nameof(SentimentMode.TopicBatchUpdate)))
            {
                currentContext.SentimentData.SetBatchStatus(req.SurveyId, req.QuestionName, DashboardStatus.Failed.ToString(), req.HasSentimentAnalysis, req.HasTopicAPI);
                if (emailService != null && !string.IsNullOrEmpty(req.Email))
                {
                    emailService.SendEmail(req.Email, req.CompletedResponsesCount, req.SurveyName, req.QuestionName, "Error", language);
                }
            }
            else if (req.SurveyMode.ToString().Equals(nameof(SentimentMode.RealTimeSA)))
            {
                currentContext.SentimentData.SetDashboardStatus(req.SurveyId, req.QuestionName, true, errorStatus, message);
            }
        }

    }
}
