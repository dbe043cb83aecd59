/*
 * Reads a heat-map question's text, error message and image size settings, keeping each size both
 * as stored and without its unit suffix.
 */
namespace A4Survey.Areas.Survey.Models
{
    using System.Linq;

    using Evsano.API.Entities;
    using Evsano.API.SAT;

    public class HeatMapQuestionAdvanceModel
    {
        public HeatMapQuestionAdvanceModel(IQuestionnaireContext context, IQuestion question, string language)
        {
            this.ShortText = question.GetShortText(language);
            this.CustomErrorMessage = question.GetTranslatableSetting<string>(language, "CustomErrorMessage");
            this.WidthProperty = "ImageWidth";
            // A missing Width setting becomes an empty string, so the Contains and Substring calls
            // below always have a string to work on.
            this.WidthValue = question.GetSetting<string>("Width") == null ? "" : question.GetSetting<string>("Width").ToString();
            // Number of trailing characters to cut: 1 when the value contains '%', otherwise 2
            // when it contains "px", else 0. For example "60%" gives "60", "400px" gives "400",
            // and "400" or "" stays as is.
            var lenghtoffset = WidthValue.Contains('%') ? 1 : WidthValue.Contains("px") ? 2 : 0;
            this.WidthValueNoUnit = WidthValue.Substring(0, WidthValue.Length - lenghtoffset);
            this.HeightProperty = "ImageHeight";
            this.HeightValue = question.GetSetting<string>("Height") == null ? "" : question.GetSetting<string>("Height").ToString();
            lenghtoffset = HeightValue.Contains('%') ? 1 : HeightValue.Contains("px") ? 2 : 0;
            this.HeightValueNoUnit = HeightValue.Substring(0, HeightValue.Length - lenghtoffset);
            this.HideBackButton = question.GetSetting<bool>("HideBackButton");
        }

        public string ShortText { get; set; }

        public string CustomErrorMessage { get; set; }

        public string WidthProperty { get; set; }

        public string WidthValue { get; set; }

        public string WidthValueNoUnit { get; set; }

        public string HeightProperty { get; set; }

        public string HeightValue { get; set; }

        public string HeightValueNoUnit { get; set; }

        public bool HideBackButton { get; set; }
    }
}
