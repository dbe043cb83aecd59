/*
 * Builds the view model for an open-ended question: minimum and maximum answer lengths as raw
 * strings, and text-analysis flags in a SentimentModel. SentimentModel reads four boolean settings
 * through one of two constructors with identical bodies, one taking an IQuestion and the other any
 * ISettingProvider.
 */
using Evsano.API;
using Evsano.API.SAT;
using Evsano.API.Entities;


namespace A4Survey.Areas.Survey.Models
{
    public class OpenEndQuestionModel : QuestionModelBase
    {
        /// <summary>
        /// Public field filled in the constructor from the question's settings.
        /// </summary>
        public SentimentModel Sentiment;

        public OpenEndQuestionModel(IQuestionnaireContext context, IQuestion question, string language)
            : base(context, question, language)
        {
            this.MaxLength = question.GetSetting<string>("MaxAnswerLength");
            this.MinLength = question.GetSetting<string>("MinAnswerLength");
            this.Sentiment = new SentimentModel(question);
        }
        public string MaxLength { get; set; }
        public string MinLength { get; set; }

        /// <summary>
        /// The constructor leaves these four at false; the values read from settings are on
        /// Sentiment.
        /// </summary>
        public bool HasTextAndSentimentAnalysis { get; set; }
        public bool HasSentimentAnalysis { get; set; }
        public bool HasTopicAnalysis { get; set; }
        public bool HasMSA { get; set; }
    }

    public class SentimentModel
    {
        public bool HasTextAndSentimentAnalysis { get; set; }
        public bool HasSentimentAnalysis { get; set; }
        public bool HasTopicAnalysis { get; set; }
        public bool HasMSA { get; set; }
        /// <summary>
        /// Each flag reads false when the boolean setting is false.
        /// </summary>
        public SentimentModel(IQuestion question)
        {
            this.HasTextAndSentimentAnalysis = question.GetSetting<bool>("HasTextAndSentimentAnalysis");
            this.HasSentimentAnalysis = question.GetSetting<bool>("HasSentimentAnalysis");
            this.HasTopicAnalysis = question.GetSetting<bool>("HasTopicAnalysis");
            this.HasMSA = question.GetSetting<bool>("HasMSA");
        }
        /// <summary>
        /// Same reads as the IQuestion constructor, for any object that only provides settings.
        /// </summary>
        public SentimentModel(ISettingProvider question)
        {
            this.HasTextAndSentimentAnalysis = question.GetSetting<bool>("HasTextAndSentimentAnalysis");
            this.HasSentimentAnalysis = question.GetSetting<bool>("HasSentimentAnalysis");
            this.HasTopicAnalysis = question.GetSetting<bool>("HasTopicAnalysis");
            this.HasMSA = question.GetSetting<bool>("HasMSA");
        }
    }
}
