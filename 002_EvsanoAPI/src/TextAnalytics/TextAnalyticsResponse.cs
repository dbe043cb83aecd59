/*
 * Models text-analysis results as a document with an overall sentiment and key phrases, split into
 * sentences and sentence topics that each carry their own sentiment, offset and length. It also
 * defines an exception that keeps the vendor's raw request, response and HTTP status.
 */
using Evsano.API.TextAnalytics;
using System;
using System.Collections.Generic;
using System.Net;

namespace Evsano.API.TextAnalytics
{
    /// <summary>
    /// Only the default constructor exists, so Message keeps the base Exception text and the extra
    /// properties are set after creation.
    /// </summary>
    public class TextAnalyticsVendorException : Exception
    {
        public string Request { get; set; }
        public string Response { get; set; }
        public HttpStatusCode ResponseCode { get; set; }
        public string Vendor { get; set; }
    }


    public class TextAnalyticsSentiment
    {
        public TextAnalyticsSentimentType Sentiment { get; set; }
        public double NegativeScore { get; set; }
        public double NeutralScore { get; set; }
        public double PositiveScore { get; set; }
    }

    public class TextAnalyticsDocument
    {
        public string Id { get; set; }
        public string Text { get; set; }
        public TextAnalyticsSentiment Sentiment { get; set; }
        public IEnumerable<TextAnalyticsSentence> Sentences { get; set; }
        public IEnumerable<string> KeyPhrases { get; set; }
    }

    public class TextAnalyticsSentence
    {
        public string Text { get; set; }
        public TextAnalyticsSentiment Sentiment { get; set; }
        public Int64 Offset { get; set; }
        public Int64 Length { get; set; }
        public IEnumerable<TextAnalyticsTopic> Topics { get; set; }
    }

    public class TextAnalyticsTopic
    {
        public string Text { get; set; }
        public TextAnalyticsSentiment Sentiment { get; set; }
        public Int64 Offset { get; set; }
        public Int64 Length { get; set; }
    }
}
