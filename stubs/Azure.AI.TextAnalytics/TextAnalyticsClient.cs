// Stand-in for Azure.AI.TextAnalytics (the Azure Cognitive Services text analytics client, not served):
// the types and calls the code uses. The cloud service cannot be had here, so every call fails as an
// unreachable service does (RequestFailedException, status 503); the callers' error paths run.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Threading;
using System.Threading.Tasks;

namespace Azure.AI.TextAnalytics
{
    public class TextAnalyticsClient
    {
        private readonly Uri endpoint;

        public TextAnalyticsClient(Uri endpoint, AzureKeyCredential credential)
        {
            this.endpoint = endpoint ?? throw new ArgumentNullException(nameof(endpoint));
            if (credential == null)
                throw new ArgumentNullException(nameof(credential));
        }

        private RequestFailedException Unavailable()
        {
            return new RequestFailedException(503, "The text analytics service at " + endpoint + " is not available.");
        }

        public virtual Response<AnalyzeSentimentResultCollection> AnalyzeSentimentBatch(IEnumerable<TextDocumentInput> documents, AnalyzeSentimentOptions options = null, CancellationToken cancellationToken = default(CancellationToken))
        {
            // The documents, options and cancellation token are never read in this stub. A null or
            // empty batch, or a token already cancelled, still gives the 503 here, where the
            // library checks its arguments first and would raise an argument exception or a
            // cancellation instead.
            throw Unavailable();
        }

        /// <summary>
        /// As in AnalyzeSentimentBatch, no argument is checked or read; every call ends in the 503
        /// exception, whatever input it is given.
        /// </summary>
        public virtual Response<ExtractKeyPhrasesResultCollection> ExtractKeyPhrasesBatch(IEnumerable<TextDocumentInput> documents, TextAnalyticsRequestOptions options = null, CancellationToken cancellationToken = default(CancellationToken))
        {
            throw Unavailable();
        }

        public virtual Task<Response<DetectLanguageResultCollection>> DetectLanguageBatchAsync(IEnumerable<string> documents, string countryHint = null, TextAnalyticsRequestOptions options = null, CancellationToken cancellationToken = default(CancellationToken))
        {
            return Task.FromException<Response<DetectLanguageResultCollection>>(Unavailable());
        }

        public virtual Task<Response<AnalyzeSentimentResultCollection>> AnalyzeSentimentBatchAsync(IEnumerable<string> documents, string language = null, AnalyzeSentimentOptions options = null, CancellationToken cancellationToken = default(CancellationToken))
        {
            return Task.FromException<Response<AnalyzeSentimentResultCollection>>(Unavailable());
        }
    }

    public class TextAnalyticsRequestOptions
    {
        public bool IncludeStatistics { get; set; }
    }

    public class AnalyzeSentimentOptions : TextAnalyticsRequestOptions
    {
        public bool? IncludeOpinionMining { get; set; }
    }

    public class TextDocumentInput
    {
        public TextDocumentInput(string id, string text)
        {
            Id = id;
            Text = text;
        }

        public string Id { get; }

        public string Text { get; }

        public string Language { get; set; }
    }

    public enum TextSentiment
    {
        Positive,
        Neutral,
        Negative,
        Mixed
    }

    public enum TokenSentiment
    {
        Positive,
        Mixed,
        Negative
    }

    public class SentimentConfidenceScores
    {
        public double Positive { get; set; }
        public double Neutral { get; set; }
        public double Negative { get; set; }
    }

    public class TargetSentiment
    {
        public string Text { get; set; }
        public TokenSentiment Sentiment { get; set; }
    }

    public class SentenceOpinion
    {
        public TargetSentiment Target { get; set; }
    }

    public class SentenceSentiment
    {
        public string Text { get; set; }
        public TextSentiment Sentiment { get; set; }
        public SentimentConfidenceScores ConfidenceScores { get; set; }
        public IReadOnlyCollection<SentenceOpinion> Opinions { get; set; } = new SentenceOpinion[0];
    }

    public class DocumentSentiment
    {
        public TextSentiment Sentiment { get; set; }
        public SentimentConfidenceScores ConfidenceScores { get; set; }
        public IReadOnlyCollection<SentenceSentiment> Sentences { get; set; } = new SentenceSentiment[0];
    }

    public class TextAnalyticsResult
    {
        public string Id { get; set; }
    }

    public class AnalyzeSentimentResult : TextAnalyticsResult
    {
        public DocumentSentiment DocumentSentiment { get; set; }
    }

    public class ExtractKeyPhrasesResult : TextAnalyticsResult
    {
        public IReadOnlyCollection<string> KeyPhrases { get; set; } = new string[0];
    }

    public class DetectedLanguage
    {
        public string Name { get; set; }
        public string Iso6391Name { get; set; }
        public double ConfidenceScore { get; set; }
    }

    public class DetectLanguageResult : TextAnalyticsResult
    {
        public DetectedLanguage PrimaryLanguage { get; set; }
    }

    public class AnalyzeSentimentResultCollection : ReadOnlyCollection<AnalyzeSentimentResult>
    {
        public AnalyzeSentimentResultCollection(IList<AnalyzeSentimentResult> list) : base(list) { }
    }

    public class ExtractKeyPhrasesResultCollection : ReadOnlyCollection<ExtractKeyPhrasesResult>
    {
        public ExtractKeyPhrasesResultCollection(IList<ExtractKeyPhrasesResult> list) : base(list) { }
    }

    public class DetectLanguageResultCollection : ReadOnlyCollection<DetectLanguageResult>
    {
        public DetectLanguageResultCollection(IList<DetectLanguageResult> list) : base(list) { }
    }
}
