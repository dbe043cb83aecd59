/*
 * Reads a signature question's advanced settings into a view model: the custom error message, pen
 * color, size, the no-answer option with its label and value, and the back-button flag.
 */
using Evsano.API.Entities;
using Resources;

namespace A4Survey.Areas.Survey.Models
{
    public class SignatureAdvanceModel
    {
        public SignatureAdvanceModel(IQuestion question, string language)
        {
            // Only this read and NoAnswerLabel use the language argument; the other settings are
            // read without it.
            CustomErrorMessage = question.GetTranslatableSetting<string>(language, "CustomErrorMessage");
            
            // Style
            PenColor = question.GetSetting<string>("PenColor");
            Size = question.GetSetting<string>("Size");
            DisplayNoAnswer = question.GetSetting<bool>("DisplayNoAnswer");
            NoAnswerLabel = question.GetTranslatableSetting<string>(language, "NoAnswerLabel");
            NoAnswerValue = question.GetSetting<string>("NoAnswerValue");
            HideBackButton = question.GetSetting<bool>("HideBackButton");
        }

        public string CustomErrorMessage { get; set; }

        //Style
        public string PenColor { get; set; }
        public string Size { get; set; }
        public bool DisplayNoAnswer { get; set; }
        public string NoAnswerLabel { get; set; }
        public string NoAnswerValue { get; set; }
        public bool HideBackButton { get; set; }
        
    }
}
