/*
 * Collects an image area selector question's advanced settings: text, error message, image width
 * and height with and without unit, highlight color and opacity, elimination rules and the
 * back-button flag. The size handling matches the heat-map model, and the names ImageWidth and
 * ImageHeight are stored alongside the values.
 */
namespace A4Survey.Areas.Survey.Models
{
    using System.Linq;

    using Evsano.API.Entities;
    using Evsano.API.SAT;

    public class ImageAreaSelectorQuestionAdvanceModel
    {
        public ImageAreaSelectorQuestionAdvanceModel(IQuestionnaireContext context, IQuestion question, string language)
        {
            this.ShortText = question.GetShortText(language);
            this.CustomErrorMessage = question.GetTranslatableSetting<string>(language, "CustomErrorMessage");
            this.WidthProperty = "ImageWidth";
            // Missing Width or Height settings are turned into empty strings before unit
            // stripping, so the stripped values are also empty rather than null.
            this.WidthValue = question.GetSetting<string>("Width") == null ? "" : question.GetSetting<string>("Width").ToString();
            // Strips one character when '%' appears and two when "px" appears, checking '%' first:
            // "75%" becomes "75", "320px" becomes "320", and a bare "320" is kept whole.
            var lenghtoffset = WidthValue.Contains('%') ? 1 : WidthValue.Contains("px") ? 2 : 0;
            this.WidthValueNoUnit = WidthValue.Substring(0, WidthValue.Length - lenghtoffset);
            this.HeightProperty = "ImageHeight";
            this.HeightValue = question.GetSetting<string>("Height") == null ? "" : question.GetSetting<string>("Height").ToString();
            lenghtoffset = HeightValue.Contains('%') ? 1 : HeightValue.Contains("px") ? 2 : 0;
            this.HeightValueNoUnit = HeightValue.Substring(0, HeightValue.Length - lenghtoffset);
            this.HighlightColor = question.GetSetting<string>("HighlightColor");
            this.HighlightOpacity = question.GetSetting<string>("HighlightOpacity");

            // The three elimination settings are passed in answered, not-answered, excluded order,
            // the same order the choice model uses.
            this.EliminateIf = new EliminateIfModel(
                question.GetSetting<string>("EliminateChoicesIfVariablesAnswered"),
                question.GetSetting<string>("EliminateChoicesIfVariablesNotAnswered"),
                question.GetSetting<string>("EliminationExcludedFields"));

            this.HideBackButton = question.GetSetting<bool>("HideBackButton");

            this.UseS2 = context.UseS2;
        }

        public string ShortText { get; set; }

        public string CustomErrorMessage { get; set; }

        public string WidthProperty { get; set; }

        public string WidthValue { get; set; }

        public string WidthValueNoUnit { get; set; }

        public string HeightProperty { get; set; }

        public string HeightValue { get; set; }

        public string HeightValueNoUnit { get; set; }

        public string HighlightColor { get; set; }

        public string HighlightOpacity { get; set; }

        public EliminateIfModel EliminateIf { get; set; }

        public bool HideBackButton { get; set; }

        public bool UseS2 { get; set; }
    }
}
