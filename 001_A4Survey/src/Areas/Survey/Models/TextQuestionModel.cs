/*
 * Builds the view model for a text question from its MaxAnswerLength setting, with its analysis
 * flags in a SentimentModel.
 */
using Evsano.API.SAT;
using Evsano.API.Entities;


namespace A4Survey.Areas.Survey.Models
{
    public class TextQuestionModel : QuestionModelBase
    {
        /// <summary>
        /// A public field rather than a property; it holds the four analysis flags read from the
        /// question's settings.
        /// </summary>
        public SentimentModel Sentiment;

        public TextQuestionModel(IQuestionnaireContext context, IQuestion question, string language)
            : base(context, question, language)
        {
            this.Maxlength = question.GetSetting<string>("MaxAnswerLength");
            this.Sentiment = new SentimentModel(question);
        }
        public string Maxlength { get; set; }

        /// <summary>
        /// The constructor leaves these four at false; the values read from settings are on
        /// Sentiment.
        /// </summary>
        public bool HasTextAndSentimentAnalysis { get; set; }
        public bool HasSentimentAnalysis { get; set; }
        public bool HasTopicAnalysis { get; set; }
        public bool HasMSA { get; set; }
    }
}
