/*
 * Reads a text highlighter question's advanced settings for one language: the short text, the
 * custom error message, a stop word list, and the title, text and delete label of the response
 * pop-up.
 */
using Evsano.API.Entities;
using Evsano.API.SAT;
using Newtonsoft.Json;
using Resources;

namespace A4Survey.Areas.Survey.Models
{
    public class TextHighlighterAdvanceModel
    {
        public TextHighlighterAdvanceModel(IQuestionnaireContext context, IQuestion question, IVariable variable, string language)
        {
            ShortText = question.GetShortText(language);
            CustomErrorMessage = question.GetTranslatableSetting<string>(language, "CustomErrorMessage");
            // ExcludeStopWords holds a JSON string array: a null or empty setting gives an empty
            // array, while ["the","a"] gives two stop words.
            Stopwords = string.IsNullOrEmpty(question.GetSetting<string>("ExcludeStopWords")) ? new string[0] : JsonConvert.DeserializeObject<string[]>(question.GetSetting<string>("ExcludeStopWords"));
            ResponsePopUpTitle = question.GetTranslatableSetting<string>(language, "ResponsePopUpTitle");
            ResponsePopUpText = question.GetTranslatableSetting<string>(language, "ResponsePopUpText");
            ResponsePopUpDelete = question.GetTranslatableSetting<string>(language, "ResponsePopUpDelete");
        }

        public string ShortText { get; set; }
        public string CustomErrorMessage { get; set; }
        public string[] Stopwords { get; set; }
        public string ResponsePopUpTitle { get; set; }
        public string ResponsePopUpText { get; set; }
        public string ResponsePopUpDelete { get; set; }
    }
}
